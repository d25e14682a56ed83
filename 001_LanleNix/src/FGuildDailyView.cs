/*
 * Runs the guild daily shop page: a recycled scroll view of daily items and a detail panel chosen
 * by shop type. Show activates the page and calls RequestData. RequestData rebuilds from cached
 * data when the business manager reports the shop as downloaded and a list is already held;
 * otherwise it sends a query. RefreshData updates the refresh count, then either builds the list
 * or refreshes it in place. isRefresh, set by RefreshDailyReqCallBack, makes rows fade in during
 * rebinding and is cleared at the end of RefreshData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public class FGuildDailyView : MonoBehaviour
{
	public FPVPPropWeaponDetail weaponDetail;
	public FPVPPropRoleDetail roleDetail;
	public FPVPPropConsumDetail consumDetail;
	
	public UILabel refreshTimesLabel;
	
	public FScrollView itemSVList;
	
	private List<FShopItemInfo> curList;
	/// <summary>
	/// Stays false until BuildData binds the list. RequestData resets it before querying so the
	/// next RefreshData rebuilds.
	/// </summary>
	private bool isBuild = false;
	
	[HideInInspector]
	public bool isRefresh = false;
	
	private void Awake()
    {
		InitSelfAdaption();
		Hide();
    }
    
    void OnEnable()
	{
		if(FFrontEndHUD.Instance.leftTopPanel != null)
		{
			FFrontEndHUD.Instance.leftTopPanel.SetTilte(FTableMgr.Instance.GetPopMsgStr(700291), null);
		}
	}
    #region UIShow
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void Show()
	{
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
			RequestData();
		}
	}
	
	public void ShowDetail(FShopItemInfo info)
	{
		// The shop type comes from the first non-null of cfg, idip and dailyCfg. If all three are
		// null, nothing opens, and types outside the switch also open no panel.
		int shopType;
		if(info.cfg != null)
		{
			shopType = info.cfg.chShopType;
		}
		else if(info.idip != null)
		{
			shopType = info.idip.chShopType;
		}
		else if(info.dailyCfg != null)
		{
			shopType = info.dailyCfg.chShopType;
		}
		else
		{
			return;
		}
	
		switch((ShopType)shopType)
		{
		case ShopType.DAREN_WEAPON:
			weaponDetail.Show(info, 1, 4, 6);
			break;
		case ShopType.DAREN_ROLE:
			roleDetail.Show(info, 1, 4, 6);
			break;
		case ShopType.DAREN_ITEM:
		case ShopType.FIRE_CRYSTAL_ITEM:
		case ShopType.ICE_CRYSTAL_ITEM:
		case ShopType.ELECTRIC_ITEM:
			consumDetail.Show(info, 1, 4, 6);
			break;
		}		
	}
	
	public void HideDetail()
	{
		weaponDetail.Hide();
		roleDetail.Hide();
		consumDetail.Hide();
	}
	
	public void RefreshDetail()
	{
		weaponDetail.RefreshData();
		roleDetail.RefreshData();
		consumDetail.RefreshData();
	}
    #endregion
    
    public void RefreshDailyReqCallBack()
    {
    	isRefresh = true;	
    }
    
    #region DataInfo
   	public void RequestData()
	{
		// curList is non-null only after BuildData or RefreshShowData has run.
		if(FBusinessMgr.Instance.IsDownGuildDailyShop && curList != null)
		{
			BuildData();
			RefreshShowRefTimes();
		}
		else
		{
			isBuild = false;
			FBusinessMgr.Instance.HandQueryDailyShopInfoReq((sbyte)ShopType.GUILD_DAILY_RECOMMOND);
		}
	}
	
	private void BuildData()
	{
		curList = FBusinessMgr.Instance.GetGuildShopItemDailyList();
		BuildScrollView(curList);
		isBuild = true;
	}
	
	public void RefreshData()
	{
		RefreshShowRefTimes();
		
		if(!isBuild)
		{
			BuildData();
		}
		else
		{
			RefreshShowData();
		}
		isRefresh = false;
	}
  
 	public void BuildScrollView(List<FShopItemInfo> info)
    {
    	FFrontEndHUD.Instance.storeGuildPanel.RefreshShowPVP();
    	
    	// The count comes from the curList field, not the parameter. BuildData passes the same
    	// list, so the two match.
    	int count = curList == null ? 0 :curList.Count;
        itemSVList.BindDataSource(count, UpdateItemByIndex, 0);
    }
    
     void UpdateItemByIndex(Transform item, int dataIndex)
	{
		// Rows past the end of the list are left untouched. isRefresh chooses between a fade-in
		// and disabled tweens.
		if(curList != null && dataIndex < curList.Count)
		{
			FStoreDailyItem itemInfo = item.GetComponent<FStoreDailyItem>();
			itemInfo.SetData(curList[dataIndex], ShowDetail);
			if(isRefresh)
			{
				itemInfo.OnFadeIn();
			}
			else
			{
				itemInfo.DisableTweens();
			}
		}
	}
	
    public void RefreshShowData()
    {
    	// Only detail panels that are currently open refresh before the list reloads.
    	if(roleDetail.gameObject.activeSelf)
		{
			roleDetail.RefreshData();
		}
		if(weaponDetail.gameObject.activeSelf)
		{
			weaponDetail.RefreshData();
		}
		if(consumDetail.gameObject.activeSelf)
		{
			consumDetail.RefreshData();
		}
    	
    	curList = FBusinessMgr.Instance.GetGuildShopItemDailyList();
    	if(curList == null) return;
    	
    	itemSVList.RefreshCurrent(curList.Count);
    }
    
    public void RefreshShowRefTimes()
    {
    	if(refreshTimesLabel)
    	{
    		// The total is a fixed 10 and the remainder is clamped at 0. For example, 3 refreshes
    		// used shows 7 of 10.
    		int allTimes = 10;
    		int alreadyTimes = FBusinessMgr.Instance.GetGuildDailyRefreshTimes();
    		int notTimes = allTimes - alreadyTimes;
    		if(notTimes < 0)
    		{
    			notTimes = 0;
    		}
			refreshTimesLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000030), notTimes, allTimes);
    	}
    }
    #endregion
    
     void InitSelfAdaption()
	{	
		Vector4 region = itemSVList.panel.baseClipRegion;
		// The clip region is widened by twice offsetW, presumably one offset for each side.
		region.z += FLayoutConst.offsetW * 2f;
		itemSVList.panel.baseClipRegion = region;
	}
}
