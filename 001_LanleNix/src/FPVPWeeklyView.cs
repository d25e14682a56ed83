/*
 * Lists the normal PVP shop items in a recycled scroll view and opens the detail popup that fits
 * the tapped item's shop type. The list is fetched and bound the first time the view is shown.
 * Later refreshes fetch it again and redraw only the visible cells. Each cell is given ShowDetail
 * as its tap callback, and hide and refresh requests reach all four popups together.
 */
using UnityEngine;
using System.Collections.Generic;


///PVP 商城 排行榜卖点  类似竞技场的卖点
public class FPVPWeeklyView : MonoBehaviour
{
    public FPVPPropWeaponDetail weaponDetail;
    public FPVPPropRoleDetail roleDetail;
    public FPVPPropConsumDetail consumDetail;
    public FPVPPropLeaseWeaponDetail leaseWeaponDetail;

    public FScrollView itemSVList;

    List<FShopItemInfo> curList = null;
    /// <summary>
    /// Set after the first bind. RefreshData builds the list while this is false and otherwise only
    /// redraws.
    /// </summary>
    private bool isBuild = false;
    void Awake()
    {
        InitSelfAdaption();
        Hide();
    }

    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetTilte(FTableMgr.Instance.GetPopMsgStr(1000031));
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        // Data is built only when the view goes from inactive to active, so repeated Show calls do
        // not rebind the list.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            BuildData();
        }
    }

    public void ShowDetail(FShopItemInfo info)
    {
        // The shop type comes from cfg, then idip, then the daily record; an item with none of
        // them opens nothing.
        int shopType = 0;
        if (info.cfg != null)
        {
            shopType = info.cfg.chShopType;
        }
        else if (info.idip != null)
        {
            shopType = info.idip.chShopType;
        }
        else if (info.dailyCfg != null)
        {
            shopType = info.dailyCfg.chShopType;
        }
        else
        {
            return;
        }
        
        switch ((tdrStruct.ShopType)shopType)
        {
            case tdrStruct.ShopType.ARMORY:
                {
                    // Armory items whose first granted item has a lease revision id get the lease
                    // popup.
                    if (CheckIsLeaseWeapon(info))
                        leaseWeaponDetail.Show(info, (int)FightShop.EShowType.Weekly, (int)EStoreType.Pvp, (int)ShopPriceType.PVP);
                    else
                        weaponDetail.Show(info, (int)FightShop.EShowType.Weekly, (int)EStoreType.Pvp, (int)ShopPriceType.PVP);
                    break;
                }
            case tdrStruct.ShopType.PVP:
                {
                    roleDetail.Show(info, (int)FightShop.EShowType.Weekly, (int)EStoreType.Pvp, (int)ShopPriceType.PVP);
                    break;
                }
            case tdrStruct.ShopType.BIG_SKILLBOOK:
            case tdrStruct.ShopType.SMALL_SKILLBOOK:
            case tdrStruct.ShopType.DIAMOND:
            case tdrStruct.ShopType.GOLD:
                {
                    consumDetail.Show(info, (int)FightShop.EShowType.Weekly, (int)EStoreType.Pvp, (int)ShopPriceType.PVP);
                    break;
                }
            // Shop types not listed here open no popup.
            default:
                break;
        }
    }

    bool CheckIsLeaseWeapon(FShopItemInfo info)
    {
        // Here idip is checked before cfg, and only the first entry of astItems is read.
        if (info != null && info.idip != null)
        {
            return FWeaponUtil.Instance.IsLeaseWeaponByRevID(info.idip.astItems[0].iRevID);
        }
        else if (info != null && info.cfg != null)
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
        curList = FBusinessMgr.Instance.GetPVPShopItemNormalList();
        BuildScrollView(curList);
        isBuild = true;
    }

    public void RefreshData()
    {
        if (!isBuild)
            BuildData();
        else
        {
            RefreshShowData();
        }
    }

    public void BuildScrollView(List<FShopItemInfo> info)
    {
        FFrontEndHUD.Instance.storePVPPanel.RefreshShowPVP();
        int count = (curList == null) ? 0 : curList.Count;
        // The cell count comes from curList. The scroll view calls UpdateItemByIndex to fill each
        // cell it shows.
        itemSVList.BindDataSource(count, UpdateItemByIndex);
    }

    void UpdateItemByIndex(Transform item, int dataIndex)
    {
        // Cells past the end of the list are left as they were.
        if (curList != null && dataIndex < curList.Count)
        {
            FPVPPropItem xItem = item.GetComponent<FPVPPropItem>();
            xItem.SetData(curList[dataIndex], (int)FightShop.EShowType.Weekly, (int)EStoreType.Pvp, (int)ShopPriceType.PVP, ShowDetail);
        }
    }

    //更新前界面可显示的内容
    public void RefreshShowData()
    {
        FDebug.Log("FPVPWeeklyView RefreshData!");
        curList = FBusinessMgr.Instance.GetPVPShopItemNormalList();
        // A null list leaves the cells showing the old data.
        if (curList == null)
        {
            return;
        }
        itemSVList.RefreshCurrent(curList.Count);
    }

    //因为美术加的原内容都加在了panel 下层，scrollview 会根据相对层级做剪裁，
    //导致 未展示出的scrollview内容仍旧显示，此方法重置显示区域大小给ScrollView
    private void InitSelfAdaption()
    {
        Vector4 region = itemSVList.panel.baseClipRegion;
        // z is the width of NGUI's clip region, widened by offsetW on each side.
        region.z += FLayoutConst.offsetW * 2;
        itemSVList.panel.baseClipRegion = region;
    }
}
