/*
 * Shows the challenge store's weekly (normal) item list and opens a detail panel for a picked
 * item. Unlike the daily view, it requests nothing from the server. Show builds the rows from
 * GetChlgShopItemNormalList the first time the view opens, and RefreshData later either binds or
 * redraws, depending on isBuild. Weapons that are lease weapons get their own detail panel.
 */
using protocol;
using System.Collections.Generic;
using FightShop;
using UnityEngine;

public class FChlgWeeklyView : MonoBehaviour
{
    public FPVPPropWeaponDetail weaponDetail;
	public FPVPPropRoleDetail roleDetail;
    public FPVPPropConsumDetail consumDetail;
	public FPVPPropLeaseWeaponDetail leaseWeaponDetail;

    public FScrollView itemSVList;

    private List<FShopItemInfo> curList;

	private bool isBuild = false;

	void Awake()
	{
        InitSelfAdaption();
		Hide();
	}

    void OnEnable()
    {
        if(FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetTilte(FTableMgr.Instance.GetPopMsgStr(488));
        }
    }

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		// Building only on the change from hidden to shown keeps repeated Show calls from binding
		// the scroll view again.
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
			BuildData();
		}
	}

    public void ShowDetail(FShopItemInfo info)
    {
        int type;

		// The type is looked up in the same order as in the daily view: cfg, then idip, then
		// dailyCfg. With none of them, the call does nothing.
		if(info.cfg != null)
            type = info.cfg.chShopType;
        else if (info.idip != null)
            type = info.idip.chShopType;
		else if(info.dailyCfg != null)
            type = info.dailyCfg.chShopType;
        else return;

        switch((tdrStruct.ShopType)type)
        {
            case tdrStruct.ShopType.Weapon:
				// CheckIsLeaseWeapon decides whether a weapon opens the lease panel or the normal
				// weapon panel.
				if(CheckIsLeaseWeapon(info))
					leaseWeaponDetail.Show(info, (int)tdrStruct.eShopGoodsType.ESGI_TYPE_NORMAL, (int)tdrStruct.eShopStoreType.STORE_TYPE_CHALLENGE, (int)tdrStruct.ShopType.Weapon);
				else
                	weaponDetail.Show(info, (int)tdrStruct.eShopGoodsType.ESGI_TYPE_NORMAL, (int)tdrStruct.eShopStoreType.STORE_TYPE_CHALLENGE, (int)tdrStruct.ShopType.Weapon);
                break;
            case tdrStruct.ShopType.Role:
                    roleDetail.Show(info, (int)tdrStruct.eShopGoodsType.ESGI_TYPE_NORMAL, (int)tdrStruct.eShopStoreType.STORE_TYPE_CHALLENGE, (int)tdrStruct.ShopType.Weapon);
                break;
            case tdrStruct.ShopType.FateCost:
            case tdrStruct.ShopType.StrBall:
            case tdrStruct.ShopType.MoneyCost:
			case tdrStruct.ShopType.SoulCost:
                consumDetail.Show(info, (int)tdrStruct.eShopGoodsType.ESGI_TYPE_NORMAL, (int)tdrStruct.eShopStoreType.STORE_TYPE_CHALLENGE, (int)tdrStruct.ShopType.Weapon);
                break;
        }
    }

	bool CheckIsLeaseWeapon(FShopItemInfo info)
	{
		// idip is checked before cfg, and only the iRevID of the first astItems entry is tested.
		// An item with neither returns false.
		if(info != null && info.idip != null)
		{
			return FWeaponUtil.Instance.IsLeaseWeaponByRevID(info.idip.astItems[0].iRevID);
		}
		else if(info != null && info.cfg != null)
		{
			return FWeaponUtil.Instance.IsLeaseWeaponByRevID(info.cfg.astItems[0].iRevID);
		}
		return false;
	}

	public void HideDetail()
    {
		weaponDetail.Hide();
		roleDetail.Hide();
        consumDetail.Hide();
		leaseWeaponDetail.Hide();
    }

    public void RefreshDetail()
    {
		weaponDetail.RefreshData();
		roleDetail.RefreshData();
        consumDetail.RefreshData();
		leaseWeaponDetail.RefreshData();
    }

	public void ShowData()
	{
	}

	private void BuildData()
	{
		curList = FBusinessMgr.Instance.GetChlgShopItemNormalList();
		BuildScrollView(curList);
		isBuild = true;
	}
	
	public void RefreshData()
	{
		// The first call binds the scroll view; later calls only redraw the current rows with the
		// new count.
		if(!isBuild)
		{
			BuildData();
		}
		else
		{
			RefreshShowData();
		}
	}

	public void BuildScrollView(List<FShopItemInfo> info)
	{
        FFrontEndHUD.Instance.storeChlgPanel.RefreshShowPVP();
        // A null curList binds zero rows.
        var count = curList == null ? 0 : curList.Count;
		itemSVList.BindDataSource(count, UpdateItemByIndex);
	}
	
	void UpdateItemByIndex (Transform item, int dataIndex)
    {
        // Rows past the end of the list are left alone. Each row is set up as normal goods of the
        // challenge store, with ShowDetail as its click handler.
        if (curList != null && dataIndex < curList.Count)
            item.GetComponent<FPVPPropItem>().SetData(curList[dataIndex], (int)tdrStruct.eShopGoodsType.ESGI_TYPE_NORMAL, (int)tdrStruct.eShopStoreType.STORE_TYPE_CHALLENGE, (int)tdrStruct.ShopType.Weapon, ShowDetail);
    }
	
	public void RefreshShowData()
	{
	    FDebug.Log("FPVPWeeklyView RefreshData!");
        curList = FBusinessMgr.Instance.GetChlgShopItemNormalList();
        // A null list from the manager leaves the rows as they were.
        if (curList == null)
            return;

        itemSVList.RefreshCurrent(curList.Count);
	}

    void InitSelfAdaption()
    {
        UIPanel panel = itemSVList.panel;
        Vector4 clip = panel.baseClipRegion;
        // Adds offsetW to each side of the clip width, which is held in z.
        clip.z = clip.z + 2.0f * FLayoutConst.offsetW;
        panel.baseClipRegion = clip;
    }
}
