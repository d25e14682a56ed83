/*
 * Hosts the PVP store screen with a weekly tab and a daily tab, each a separate view, and forwards
 * detail show, hide and refresh calls to them. Awake registers the panel with FFrontEndHUD and
 * hides it. Show activates it, refreshes the PVP currency label and the refresh button, and opens
 * a tab. Only the daily tab can be refreshed. A tap is refused during a two-second cooldown or
 * once ten daily refreshes are used; otherwise it sends the request with the cost held by
 * FBusinessMgr. The new and hot markers reflect the weekly tab's state in the store tips manager.
 */
using UnityEngine;
using FightShop;

///rank in store tier Store 进入的界面
public class FPVPStorePanel : MonoBehaviour
{

    public GameObject togWeekly;
    public GameObject togDayly;
    public GameObject refreshBtn;
    public GameObject disRefreshBtn;
    public FPVPWeeklyView weeklyView;
    public FPVPDailyView daylyView;
    public FPVPEnSureRefresh enSureRefreshView;
    public UISprite bgLeft;
    public UISprite bgRight;
    public UILabel PVPLabel;

    public GameObject refreshNoticeObj;
    public UILabel refreshNumLabel;
    public UILabel freeLabel;
    public UISprite moneyIcon;
    [Tooltip("PVP商城new")]
    public GameObject newPoint;
    [Tooltip("PVP商城hot")]
    public GameObject hotPoint;

    /// <summary>
    /// Tab last opened. Show with no tab reopens it, and ShowDetail routes to its view.
    /// </summary>
    private GameObject curTog;
    /// <summary>
    /// Cooldown state: Update counts interCDTime up to cdTime and then clears the flag.
    /// </summary>
    bool isRefreshCD = false;
    public EShowType togState = EShowType.Weekly;
    float interCDTime = 0;
    private float cdTime = 2f;

    void Awake()
    {
        // The weekly view reads this reference when it builds its list, to update the currency
        // label.
        FFrontEndHUD.Instance.storePVPPanel = this;
        UIEventListener.Get(togWeekly).onClick = OnToggleClick;
        UIEventListener.Get(togDayly).onClick = OnToggleClick;

        UIEventListener.Get(refreshBtn).onClick = OnRefresh;
        UIEventListener.Get(disRefreshBtn).onClick = OnDisRefresh;
        curTog = togWeekly;
        togState = EShowType.Weekly;
        // The toggle starts unchecked; ShowOnToggle checks the right tab when the panel is shown.
        curTog.GetComponent<UIToggle>().value = false;
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (isRefreshCD)
        {
            // NGUI's RealTime clock is used, so the cooldown ignores the game time scale.
            interCDTime += RealTime.deltaTime;
            if (interCDTime >= cdTime)
            {
                isRefreshCD = false;
                interCDTime = 0;
            }
        }
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
            FFrontEndHUD.Instance.storePVPPanel = null;
    }

    void OnRefresh(GameObject btn)
    {
        if (isRefreshCD)
            return;

        if (curTog == togWeekly)
        {
            //每周不可用 刷新按钮
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(487), 2f);
        }
        else if(curTog == togDayly)
        {
            //每日可用 每日刷新
            if (CheckIsFullTimes())
                return;

            FPVPDailyShopRemainInfo reInfo = FBusinessMgr.Instance.PVPDailyShopRemain;
            int iPrice = reInfo.iUpdateCostMoneyValue;
            int iType = reInfo.iUpdateCostMoneyType;

            // The daily view is notified right after the request is sent, and the two-second
            // cooldown starts here. A second tap one second later is ignored.
            FBusinessMgr.Instance.HandleRefreshDailyShopReq(iPrice, iType, 2);
            daylyView.RefreshDailyReqCallBack();
            isRefreshCD = true;
            interCDTime = 0;
        }
    }

    void OnDisRefresh(GameObject btn)
    {
        // The disabled button only explains itself: at the cap it shows the limit tip, and
        // otherwise nothing happens.
        if (CheckIsFullTimes())
            return;
    }

    public void RefreshBtnRefresh()
    {
        FPVPDailyShopRemainInfo reInfo = FBusinessMgr.Instance.PVPDailyShopRemain;
        int iPrice = reInfo.iUpdateCostMoneyValue;
        int iType = reInfo.iUpdateCostMoneyType;

        // At the cap, the disabled button replaces the active one and the notice is hidden. Tips
        // are suppressed because this is a passive update.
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

        // A cost of zero shows the free label instead of the amount and the currency icon.
        if (iPrice == 0)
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
            moneyIcon.spriteName = FBusinessMgr.Instance.GetMoneyTypeName(iType,0);
            refreshNumLabel.text = iPrice.ToString();
        }
    }

    bool CheckIsFullTimes(bool isShowTips = true)
    {
        // A daily refresh count of 10 or more returns true, for example after the tenth refresh of
        // the day.
        int iMaxTimes = 10;
        int iRefreshped = FBusinessMgr.Instance.GetPVPDailyRefreshTimes();
        if (iRefreshped >= iMaxTimes)
        {
            if (isShowTips)
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700147), 2f);
            return true;
        }
        return false;
    }

    void Start()
    {
        InitPos();
    }

    public void Show(EShowType tab = EShowType.None)
    {
        // Opening the panel clears any cooldown left from the last visit.
        isRefreshCD = false;
        interCDTime = 0;
        gameObject.SetActive(true);
        RefreshShowPVP();
        RefreshBtnRefresh();

        // None reopens the last tab; any value other than Weekly or Dayly opens nothing.
        if (tab == EShowType.None)
        {
            ShowOnToggle(curTog);
            return;
        }
        switch (tab)
        {
            case EShowType.Weekly:
                ShowOnToggle(togWeekly);
                break;
            case EShowType.Dayly:
                ShowOnToggle(togDayly);
                break;
            default:
                break;
        }
    }

    public void HideDetail()
    {
        daylyView.HideDetail();
        weeklyView.HideDetail();
    }

    public void RefreshDetail()
    {
        daylyView.RefreshDetail();
        weeklyView.RefreshDetail();
    }

    public void ShowDetail(FShopItemInfo info)
    {
        if (curTog == togWeekly)
        {
            weeklyView.ShowDetail(info);
            return;
        }
        if (curTog == togDayly)
        {
            daylyView.ShowDetail(info);
            return;
        }

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void HideEnsurePanel()
    {
        enSureRefreshView.Hide();
    }

    public void RefreshNormalData()
    {
        weeklyView.RefreshData();
    }

    public void RefreshDailyData()
    {
        daylyView.RefreshData();
        RefreshBtnRefresh();
    }

    public void RefreshWeeklyShowData()
    {
        weeklyView.RefreshShowData();
        RefreshShowPVP();
    }

    public void RefreshDailyShowData()
    {
        daylyView.RefreshShowData();
        RefreshShowPVP();
    }

    public void RefreshShowData()
    {
        weeklyView.RefreshShowData();
        daylyView.RefreshShowData();
        RefreshShowPVP();
    }

    public void RefreshShowPVP()
    {
        PVPLabel.text ="x" + FGlobalPlayerData.Instance.PVPMoney.ToString();
    }

    #region
    //回调
    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(1000031));
        }

        SetPVPShopTips();
    }

    void OnReturn()
    {
        // Back from the top-left panel leaves the current front-end state.
        FFEStateManager.Instance.ExitState(null, null);
    }

    void ShowOnToggle(GameObject btn)
    {
        weeklyView.Hide();
        daylyView.Hide();
        if (btn == togWeekly)
        {
            weeklyView.Show();
            togState = EShowType.Weekly;
        }
        else if (btn == togDayly)
        {
            daylyView.Show();
            togState = EShowType.Dayly;
        }
        curTog = btn;
        curTog.GetComponent<UIToggle>().value = true;
    }

    void OnToggleClick(GameObject btn)
    {
        // Same switch as ShowOnToggle. It also clears the weekly new marker when the player opens
        // that tab while the marker is showing.
        weeklyView.Hide();
        daylyView.Hide();
        if (btn == togWeekly)
        {
            weeklyView.Show();
            togState = EShowType.Weekly;
            if (newPoint && newPoint.activeSelf)
            {
                FGameRoot.Instance.storeTipsMgr.RemoveNew(EStoreTipsType.StorePVP, (int)togState);
                SetPVPShopTips();
            }
        }
        else if (btn == togDayly)
        {
            daylyView.Show();
            togState = EShowType.Dayly;
        }

        curTog = btn;
        curTog.GetComponent<UIToggle>().value = true;
    }

    void SetPVPShopTips()
    {
        if (newPoint) newPoint.SetActive(false);
        if (hotPoint) hotPoint.SetActive(false);

        // Only the weekly tab is checked. New takes priority over hot, and both stay hidden
        // otherwise.
        if (newPoint && FGameRoot.Instance.storeTipsMgr.CheckIsNew(EStoreTipsType.StorePVP, (int)EShowType.Weekly))
        {
            newPoint.SetActive(true);
            return;
        }
        if (hotPoint && FGameRoot.Instance.storeTipsMgr.CheckIsHot(EStoreTipsType.StorePVP, (int)EShowType.Weekly))
        {
            hotPoint.SetActive(true);
            return;
        }
    }
    #endregion

    #region
    void InitPos()
    {
        // Both backgrounds grow by offsetSpriteW and move apart by half of offsetW each; an
        // offsetW of 100 moves them 50 left and 50 right. The right background's parent drops by
        // offsetH. Start runs this once, so it is not repeated on later shows.
        float y = FLayoutConst.offsetSpriteW;
        float x = FLayoutConst.offsetW * 0.5f;
        bgLeft.width += (int)y;
        bgRight.width += (int)y;
        FLayoutConst.Translate(bgRight.transform, x, 0);
        FLayoutConst.Translate(bgLeft.transform, -x, 0);
        FLayoutConst.Translate(bgRight.transform.parent, 0, -FLayoutConst.offsetH);
    }
    #endregion
}
