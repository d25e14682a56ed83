/*
 * Runs the daily list of the common day-limit store together with its own refresh button,
 * refresh-count label and cost display. Show opens the view, clears the refresh cooldown and asks
 * FBusinessMgr for the list unless it is already downloaded and cached. RefreshData then builds or
 * redraws the rows and updates the labels. A refresh click sends a request with the cost from
 * PVEDailyShopRemain, marks the rows to fade in, and blocks further clicks for two seconds,
 * counted down in Update. The button state, the tip and the label all use a fixed cap of 10.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FDailyView : MonoBehaviour
{
    public FScrollView  itemSVList;

    public FPVPEnSureRefresh enSureRefreshView;

    public GameObject refreshBtn;
    public GameObject disRefreshBtn;

    public UILabel refreshTimesLabel;

    public GameObject refreshNoticeObj;
    public UILabel refreshNumLabel;
    public UILabel freeLabel;
    public UISprite moneyIcon;

    private List<FShopItemInfo> curList;

    private bool isBuild = false;

    private bool isRefresh = false;

    private bool isRefreshCD = false;
    private float interCDTime = 0f;
    private float cdTime = 2f;

    void Awake()
    {
        // Either button may be unassigned; its click is then simply not hooked up.
        if (refreshBtn)
        {
            UIEventListener.Get(refreshBtn).onClick = OnRefresh;
        }

        if (disRefreshBtn)
        {
            UIEventListener.Get(disRefreshBtn).onClick = OnDisRefresh;
        }
        Hide();
    }

    void Update()
    {
        if (isRefreshCD)
        {
            // Counted in RealTime. With 0.5 s frames, for example, the fourth frame reaches cdTime
            // and clears the flag.
            interCDTime += RealTime.deltaTime;
            if (interCDTime >= cdTime)
            {
                isRefreshCD = false;
                interCDTime = 0f;
            }
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    void OnRefresh(GameObject btn)
    {
        // Clicks during the cooldown or at the cap are dropped, and the cap check also shows its
        // tip.
        if (isRefreshCD)
            return;

        if (CheckIsFullTimes())
            return;

        FPVPDailyShopRemainInfo shopInfo = FBusinessMgr.Instance.PVEDailyShopRemain;
        int iUpdateCostMoneyValue = shopInfo.iUpdateCostMoneyValue;
        int iUpdateCostMoneyType = shopInfo.iUpdateCostMoneyType;
        FBusinessMgr.Instance.HandleRefreshDailyShopReq(iUpdateCostMoneyValue, iUpdateCostMoneyType, (int)tdrStruct.eShopStoreType.STORE_TYPE_COMMON_DAY_LIMIT);

        // isRefresh is set just after sending, before any reply comes, so the next RefreshData
        // pass fades the rows in.
        RefreshDailyReqCallBack();
        isRefreshCD = true;
        interCDTime = 0f;
    }

    void RefreshDailyReqCallBack()
    {
        isRefresh = true;
    }

    void OnDisRefresh(GameObject btn)
    {
        // The disabled button only shows the cap tip once the limit has been reached.
        if (CheckIsFullTimes())
            return;
    }

    /// <summary>
    /// 刷新按钮显示更新
    /// </summary>
    public void RefreshBtnRefresh()
    {
        FPVPDailyShopRemainInfo shopInfo = FBusinessMgr.Instance.PVEDailyShopRemain;
        int iUpdateCostMoneyValue = shopInfo.iUpdateCostMoneyValue;
        int iUpdateCostMoneyType = shopInfo.iUpdateCostMoneyType;

        // At the cap, the disabled button is shown and the cost notice is hidden. A zero cost
        // shows the free label; any other cost shows its amount and the money-type icon.
        if (CheckIsFullTimes(false))
        {
            refreshNoticeObj.SetActive(false);
            disRefreshBtn.SetActive(true);
            refreshBtn.SetActive(false);
        }
        else
        {
            refreshNoticeObj.SetActive(true);
            disRefreshBtn.SetActive(false);
            refreshBtn.SetActive(true);
        }

        if (iUpdateCostMoneyValue == 0)
        {
            refreshNumLabel.gameObject.SetActive(false);
            moneyIcon.gameObject.SetActive(false);
            freeLabel.gameObject.SetActive(true);
        }
        else
        {
            refreshNumLabel.gameObject.SetActive(true);
            moneyIcon.gameObject.SetActive(true);
            freeLabel.gameObject.SetActive(false);

            moneyIcon.spriteName = FBusinessMgr.Instance.GetMoneyTypeName(iUpdateCostMoneyType);
            refreshNumLabel.text = iUpdateCostMoneyValue.ToString();
        }
    }

    /// <summary>
    /// The count from GetPVEDailyRefreshTimes counts as full at 10 or more. The tip is optional, so
    /// RefreshBtnRefresh can check without showing it.
    /// </summary>
    private bool CheckIsFullTimes(bool isShowTips = true)
    {
        int vipRefTimes = 10;
        int remainRefTimes = FBusinessMgr.Instance.GetPVEDailyRefreshTimes();
        if (remainRefTimes >= vipRefTimes)
        {
            if (isShowTips)
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700147), 2f);

            return true;
        }
        return false;
    }

    void OnEnable()
    {
        // Enabling the view again clears any cooldown left from before it was hidden.
        isRefreshCD = false;
        interCDTime = 0f;
    }

    public void Show()
    {
        // Data is requested only on the change from hidden to shown, but the refresh button is
        // updated on every call.
        if (!gameObject.activeSelf)
        {

            isRefreshCD = false;
            interCDTime = 0f;
            gameObject.SetActive(true);
            RequestData();
        }

        RefreshBtnRefresh();

    }

    public void RequestData()
    {
        // A server query goes out when the day-limit shop is not downloaded or nothing has been
        // built. isBuild is cleared so the next RefreshData does a full bind.
        if (!FBusinessMgr.Instance.IsDownPVEDailyShop || curList == null)
        {
            isBuild = false;
            FBusinessMgr.Instance.HandQueryDailyShopInfoReq((int)tdrStruct.eShopStoreType.STORE_TYPE_COMMON_DAY_LIMIT);
        }
        else
        {
            BuildData();
            RefreshShowRefTimes();
        }
    }

    private void BuildData()
    {
        curList = FBusinessMgr.Instance.GetPVEShopItemDailyList();
        // A null list binds zero rows.
        var count = curList == null ? 0 : curList.Count;
        itemSVList.BindDataSource(count, UpdateItemByIndex);
        isBuild = true;
    }

    void UpdateItemByIndex(Transform item, int dataIndex)
    {
        if (curList != null && dataIndex < curList.Count)
        {
            FStoreDailyItem itemCompnent = item.GetComponent<FStoreDailyItem>();
            // Rows get no click callback here, unlike those in the challenge daily view.
            itemCompnent.SetData(curList[dataIndex], null);
            if (isRefresh)
            {
                itemCompnent.OnFadeIn();
            }
            else
            {
                itemCompnent.DisableTweens();
            }
        }
    }

    public void RefreshData()
    {
        // Ignored while hidden; the next Show goes through RequestData again.
        if (!gameObject.activeSelf)
            return;

        RefreshShowRefTimes();
        RefreshBtnRefresh();

        if(!isBuild)
        {
            BuildData();
        }
        else
        {
            RefreshShowData();
        }

        // Cleared after this pass, so rows bound later call DisableTweens instead of fading in.
        isRefresh = false;
    }

    public void RefreshShowData()
    {
        // A null list keeps the current rows. Otherwise the scroll view is redrawn with the new
        // count through RefreshCureentEx.
        curList = FBusinessMgr.Instance.GetPVEShopItemDailyList();
        if (curList == null)
            return;

        itemSVList.RefreshCureentEx(curList.Count);
    }

    public void RefreshShowRefTimes()
    {
        if (refreshTimesLabel)
        {
            int vipRefTimes = 10;
            int remyRefTimes = FBusinessMgr.Instance.GetPVEDailyRefreshTimes();

            // Remaining is 10 minus the used count, clamped at 0; for example, 4 used shows 6 of
            // 10.
            int remainRefTimes = vipRefTimes - remyRefTimes;
            if (remainRefTimes < 0)
            {
                remainRefTimes = 0;
            }
            refreshTimesLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000030), remainRefTimes, vipRefTimes);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ShowDetail(FShopItemInfo info, int listType)
    {
        if (info == null)
            return;
        // Only money, soul and destiny buy types open the HUD's shared consumable detail. Any
        // other type, or a null info, does nothing.
        switch ((BuyType)listType)
        {
            case BuyType.ESBT_MONEY:
            case BuyType.ESBT_SOUL:
            case BuyType.ESBT_DESTINY:
                FFrontEndHUD.Instance.PropConsumDetail.Show(info);
                break;
        }
    }

    public void HideDetail()
    {
        FFrontEndHUD.Instance.PropConsumDetail.Hide();
    }

    public void HideEnsurePanel()
    {
    }

    void InitSelfAdaption()
    {
        UIPanel panel = itemSVList.panel;
        Vector4 clip = panel.baseClipRegion;
        clip.z = clip.z + 2.0f * FLayoutConst.offsetW;
        panel.baseClipRegion = clip;
    }
}
