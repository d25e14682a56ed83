/*
 * Two shop widgets share this file: the PVP daily shop list and its refresh confirmation dialog.
 * Show requests data only on first activation. RequestData then either queries the server and
 * clears isBuild, or builds the list from the cached shop data. RefreshData builds the list once
 * and refreshes it in place afterwards, and isRefresh, set by RefreshDailyReqCallBack, makes cells
 * fade in until RefreshData clears it. FPVPEnSureRefresh stores a price, currency and store type
 * in Show and sends them with the refresh request when confirmed.
 */
using UnityEngine;

public class FPVPDailyView : MonoBehaviour
{

    public FPVPPropWeaponDetail weaponDetail;
    public FPVPPropRoleDetail roleDetail;
    public FPVPPropConsumDetail consumDetail;

    public UILabel refreshTimesLabel;

    public FScrollView itemSVList;

    System.Collections.Generic.List<FShopItemInfo> curList;
    /// <summary>
    /// True once BuildData has bound the scroll view; RequestData clears it before each server
    /// query so the next RefreshData builds rather than refreshes.
    /// </summary>
    bool isBuild = false;
    [HideInInspector]
    public bool isRefresh = false;


	void Awake ()
    {
        InitSelfAdaption();
        Hide();
	}

    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetTilte(FTableMgr.Instance.GetPopMsgStr(1000031), null);
        }
    }


    public void Hide()
    {
        this.gameObject.SetActive(false);
    }


    public void Show()
    {
        // Data is requested only when the panel goes from inactive to active, not on repeated Show
        // calls.
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
            RequestData();
        }
    }

    public void  ShowDetail(FShopItemInfo info)
    {
        // The shop type comes from the first non-null of cfg, idip and dailyCfg; with none,
        // nothing opens, and types not listed below are ignored.
        int type = -1;
        if (null != info.cfg)
        {
            type = info.cfg.chShopType;
        }
        else if (null != info.idip)
        {
            type = info.idip.chShopType;
        }
        else if (null != info.dailyCfg)
        {
            type = info.dailyCfg.chShopType;
        }
        else
        {
            return;
        }

        switch ((tdrStruct.ShopType)type)
        {
            case tdrStruct.ShopType.PVP_WEAPON:
                weaponDetail.Show(info, (int)tdrStruct.CommodityStatus.CS_EQUIP, (int)tdrStruct.CommodityStatus.CS_SELL, (int)tdrStruct.CommodityStatus.CS_LIMIT);
                break;
            case tdrStruct.ShopType.PVP_ACTOR:
                roleDetail.Show(info, (int)tdrStruct.CommodityStatus.CS_EQUIP, (int)tdrStruct.CommodityStatus.CS_SELL, (int)tdrStruct.CommodityStatus.CS_LIMIT);
                break;
            case tdrStruct.ShopType.PVP_ATTRIBUTE:
            case tdrStruct.ShopType.PVP_SKILL:
            case tdrStruct.ShopType.PVP_BUFF:
            case tdrStruct.ShopType.PVP_EQUIP_SLOT:
                consumDetail.Show(info, (int)tdrStruct.CommodityStatus.CS_EQUIP, (int)tdrStruct.CommodityStatus.CS_SELL, (int)tdrStruct.CommodityStatus.CS_LIMIT);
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
    /// <summary>
    ///  做一个标记，在请求回来后再对数据进行buildView
    /// </summary>
    public void RefreshDailyReqCallBack()
    {
        isRefresh = true;
    }

    
    public void RequestData()
    {
        // A server query is needed if the daily shop is not downloaded yet or no list has been
        // cached here; otherwise the cached list is rebuilt at once.
        if (!FBusinessMgr.Instance.IsDownPVPDailyShop || null == curList)
        {
            isBuild = false;
            FBusinessMgr.Instance.HandQueryDailyShopInfoReq((int)tdrStruct.ShopType.PVP_DAILY);
        }
        else
        {
            BuildData();
            RefreshShowRefTimes();
        }
    }

    void BuildData()
    {
        curList = FBusinessMgr.Instance.GetPVPShopItemDailyList();
        BuildScrollView(curList);
        isBuild = true;
    }

    public void RefreshData()
    {
        RefreshShowRefTimes();
        if (!isBuild)
        {
            BuildData();
        }
        else
        {
            RefreshShowData();
        }
        // The fade flag is cleared after the list is built or refreshed, so later cell updates
        // skip the fade.
        isRefresh = false;
    }

    public void BuildScrollView(System.Collections.Generic.List<FShopItemInfo> info)
    {
        FFrontEndHUD.Instance.storePVPPanel.RefreshShowPVP();

        // The item count comes from curList, not from the info parameter; a null list binds zero
        // items.
        int itemCount = (null != curList)? curList.Count : 0;
        itemSVList.BindDataSource(itemCount, UpdateItemByIndex);
    }

    void UpdateItemByIndex(Transform item, int dataIndex)
    {
        // Cells beyond the current list are left untouched.
        if (null == curList || dataIndex >= curList.Count)
            return;
        FStoreDailyItem temp = item.GetComponent<FStoreDailyItem>();
        temp.SetData(curList[dataIndex], ShowDetail);
        if (isRefresh)
        {
            temp.OnFadeIn();
        }
        else
        {
            temp.DisableTweens();
        }
    }

    public void RefreshShowData()
    {
        if (roleDetail.gameObject.activeSelf)
        {
            roleDetail.RefreshData();
        }
        if (weaponDetail.gameObject.activeSelf)
        {
            weaponDetail.RefreshData();
        }
        if (consumDetail.gameObject.activeSelf)
        {
            consumDetail.RefreshData();
        }
        // The list is fetched again, and RefreshCurrent updates the visible cells with the new
        // count without rebinding the data source.
        curList = FBusinessMgr.Instance.GetPVPShopItemDailyList();
        if (null == curList)
        {
            return;
        }
        itemSVList.RefreshCurrent(curList.Count);
    }

    public void RefreshShowRefTimes()
    {
        if (refreshTimesLabel)
        {
            // Remaining refreshes are 10 minus those used, floored at 0; for example, 12 used
            // shows 0 of 10.
            int maxRefTimes = 10;
            int times = FBusinessMgr.Instance.GetPVPDailyRefreshTimes();
            int remainTimes = maxRefTimes - times; 
            if(remainTimes < 0)
            {
                remainTimes = 0;
            }
            refreshTimesLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000030), remainTimes, maxRefTimes);
        }
    }
    
    void InitSelfAdaption()
    {
        Vector4 vecUIRegion = itemSVList.panel.baseClipRegion;
        // Widens the clip region's z component, its width, by offsetW on each side.
        vecUIRegion.z += FLayoutConst.offsetW * 2;
        itemSVList.panel.baseClipRegion = vecUIRegion;
    }
}

public class FPVPEnSureRefresh : MonoBehaviour
{
    public GameObject btnEnsure;
    public GameObject btnCancel;
    public GameObject btnClose;
    public GameObject btnCloseCollider;
    public UILabel contentLabel;
	
    public UILabel contentBeforeLab;
    public UILabel contentAfterLab;
    public UISprite moneySpr;
    public GameObject useMoneyObj;

    public delegate void OnRefreshCallBack();

    /// <summary>
    /// Stored by Show and passed unchanged to HandleRefreshDailyShopReq when the player confirms.
    /// </summary>
    int price;
    int priceType;
    int storeType;
    OnRefreshCallBack onRefreshCallBack;


	void Awake () 
    {
        UIEventListener.Get(btnEnsure).onClick = OnEnsure;
        UIEventListener.Get(btnCancel).onClick = OnBtnCloseClick;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        if (null != btnCloseCollider)
        {
            UIEventListener.Get(btnCloseCollider).onClick = OnBtnCloseClick;
        }
	}

    void Start()
    {

    }

	
    /// <summary>
    /// Sends the refresh request, then runs the optional callback; the dialog stays open until
    /// RefreshCallback or a close button hides it.
    /// </summary>
    void OnEnsure(GameObject btn)
    {
        FBusinessMgr.Instance.HandleRefreshDailyShopReq(price, priceType, storeType);
        if (null != onRefreshCallBack)
        {
            onRefreshCallBack();
        }
    }

    public void Show(int priceType, int price, int storeType)
    {
        this.gameObject.SetActive(true);
        this.price = price;
        this.priceType = priceType;
        this.storeType = storeType;
        RefreshContent();
    }

    public void SetRefreshCallBack(OnRefreshCallBack callBack)
    {
        onRefreshCallBack = callBack;
    }

    void RefreshContent()
    {
        // A zero price shows only the plain message; otherwise the cost text and the currency
        // sprite are shown instead.
        if (price == 0)
        {
            contentLabel.gameObject.SetActive(true);
            useMoneyObj.gameObject.SetActive(false);
            contentLabel.text = FTableMgr.Instance.GetPopMsgStr(700301);
        }
        else
        {
            contentLabel.gameObject.SetActive(false);
            useMoneyObj.gameObject.SetActive(true);
            contentBeforeLab.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700302), price);
            moneySpr.spriteName = FBusinessMgr.Instance.GetMoneyTypeName(priceType, (int)tdrStruct.CurrencyStatus.CS_LESS);
        }
    }
    
    public void RefreshCallback()
    {
        Hide();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void OnBtnCloseClick(GameObject btn)
    {
        Hide();
    }
}
