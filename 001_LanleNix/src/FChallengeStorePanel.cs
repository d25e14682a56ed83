/*
 * Drives the challenge-store screen. It switches between a weekly list and a daily list, each held
 * by a child view, and passes detail, refresh and data-update calls on to them. The panel
 * registers itself on FFrontEndHUD in Awake and starts hidden. Show then clears the refresh
 * cooldown, updates the currency and refresh-button widgets and opens one tab. curTog is the
 * shared state that decides which view gets ShowDetail and what the refresh button does. A daily
 * refresh sends a request through FBusinessMgr and starts a two-second cooldown that Update counts
 * down. FToggleBtn is a small two-state switch that keeps an on object and an off object in
 * opposite visibility.
 */
using UnityEngine;
using protocol;
using FightShop;

public class FToggleBtn : MonoBehaviour
{
    public GameObject openGo;
    public GameObject offGo;

    public bool isOpened;

    void Awake()
    {
    }

    void Start()
    {
    }

    public bool Toggle()
    {
        // Flips the state and mirrors it onto both objects, returning the new state. Either object
        // may be unassigned and is then skipped. For example, going from false to true shows
        // openGo and hides offGo.
        isOpened = !isOpened;

        if (openGo)
        {
            openGo.SetActive(isOpened);
        }

        if (offGo)
        {
            offGo.SetActive(!isOpened);
        }
        return isOpened;
    }

    public void SetToggle(bool open)
    {
        // Does the same display update as Toggle but takes an explicit state, so calling it twice
        // with the same value changes nothing.
        isOpened = open;

        if (openGo)
        {
            openGo.SetActive(isOpened);
        }

        if (offGo)
        {
            offGo.SetActive(!isOpened);
        }
    }
}

public class FChallengeStorePanel : MonoBehaviour
{
    /// <summary>
    /// 显示状态
    /// </summary>
    public EShowType togState = EShowType.Weekly;

    public FChlgWeeklyView weeklyView;
    public FChlgDailyView daylyView;

    public GameObject togWeekly;
    public GameObject togDayly;
    public GameObject refreshBtn;
    public GameObject disRefreshBtn;

    public FPVPEnSureRefresh enSureRefreshView;

    public UISprite bgLeft;
    public UISprite bgRight;
    public UILabel PVPLabel;

    public GameObject refreshNoticeObj;
    public UILabel refreshNumLabel;
    public UILabel freeLabel;
    public UISprite moneyIcon;

    [Tooltip("挑战商城new")]
    public GameObject newPoint;
    [Tooltip("挑战商城hot")]
    public GameObject hotPoint;

    /// <summary>
    /// The tab button currently selected. OnRefresh and ShowDetail compare it by reference with
    /// togWeekly and togDayly, so any other object makes both of them do nothing.
    /// </summary>
    private GameObject curTog;

    /// <summary>
    /// Refresh cooldown. While isRefreshCD is set, refresh clicks are ignored, and interCDTime adds
    /// up in Update until it reaches cdTime seconds.
    /// </summary>
    private bool isRefreshCD = false;
    private float interCDTime = 0f;
    private float cdTime = 2f;

    void Awake()
    {
        FFrontEndHUD.Instance.storeChlgPanel = this;

        UIEventListener.Get(togWeekly).onClick = OnToggleClick;
        UIEventListener.Get(togDayly).onClick = OnToggleClick;

        UIEventListener.Get(refreshBtn).onClick = OnRefresh;
        UIEventListener.Get(disRefreshBtn).onClick = OnDisRefresh;

        // Weekly is the default tab. Its UIToggle is left off here and turned on when Show reaches
        // ShowOnToggle.
        curTog = togWeekly;
        togState = EShowType.Weekly;
        curTog.GetComponent<UIToggle>().value = false;

        // The panel starts hidden once it is wired up; only Show makes it visible.
        gameObject.SetActive(false);
    }

    void Update()
    {
        if(isRefreshCD)
        {
            // Example: after a refresh at t=0, clicks are dropped until about 2 s of
            // RealTime.deltaTime has added up; then the flag and the counter reset.
            interCDTime += RealTime.deltaTime;

            if(interCDTime >= cdTime)
            {
                isRefreshCD = false;
                interCDTime = 0f;
            }
        }
    }

    void OnDestroy()
    {
        // The HUD may already be gone when this panel is destroyed, so it is checked before the
        // reference is cleared.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.storeChlgPanel = null;
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    void OnRefresh(GameObject btn)
    {
        if (isRefreshCD)
            return;

        // On the weekly tab the refresh button only shows message 487 as a tip; no request is
        // sent.
        if (curTog == togWeekly)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(487), 2f);
        }
        else if (curTog == togDayly)
        {
            // At the refresh cap, CheckIsFullTimes shows its tip and no request is made.
            if (CheckIsFullTimes())
                return;

            FPVPDailyShopRemainInfo shopInfo = FBusinessMgr.Instance.ClgDailyShopRemain;
            int iUpdateCostMoneyValue = shopInfo.iUpdateCostMoneyValue;
            int iUpdateCostMoneyType = shopInfo.iUpdateCostMoneyType;

            // The cost amount and money type are read from the cached daily remain info of the
            // challenge store and sent with the request.
            FBusinessMgr.Instance.HandleRefreshDailyShopReq(iUpdateCostMoneyValue, iUpdateCostMoneyType, (int)tdrStruct.eShopStoreType.STORE_TYPE_CHALLENGE);
            // Marks the daily view so its rows fade in on the next RefreshData pass. The cooldown
            // starts right away, not when a reply arrives.
            daylyView.RefreshDailyReqCallBack();
            isRefreshCD = true;
            interCDTime = 0f;
        }
    }

    void OnDisRefresh(GameObject btn)
    {
        // The disabled refresh button only shows the cap tip once the limit is reached; below the
        // cap, a click does nothing.
        if (CheckIsFullTimes())
            return;
    }

    /// <summary>
    /// 刷新按钮显示更新
    /// </summary>
    public void RefreshBtnRefresh()
    {
        FPVPDailyShopRemainInfo shopInfo = FBusinessMgr.Instance.ClgDailyShopRemain;
        int iUpdateCostMoneyValue = shopInfo.iUpdateCostMoneyValue;
        int iUpdateCostMoneyType = shopInfo.iUpdateCostMoneyType;

        // Checked without a tip, because this is only a display update. At the cap, the disabled
        // button replaces the live one and the cost notice is hidden.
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

        // A zero cost shows the free label in place of the amount and the icon. Any other cost
        // shows its amount, with the icon sprite picked by money type.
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
    /// The count from GetCLGDailyRefreshTimes is compared with a fixed cap of 10, and 10 or more
    /// counts as full: 9 returns false, 10 returns true. isShowTips decides whether message 700147
    /// pops up.
    /// </summary>
    private bool CheckIsFullTimes(bool isShowTips = true)
    {
        int vipRefTimes = 10;
        int remainRefTimes = FBusinessMgr.Instance.GetCLGDailyRefreshTimes();

        if (remainRefTimes >= vipRefTimes)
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

    void InitPos()
    {
        // Both backgrounds are stretched by the sprite offset and moved apart by half of offsetW
        // each, so the gap between them grows by offsetW in all. The right background's parent is
        // also moved down by offsetH.
        float spriteOffset = FLayoutConst.offsetSpriteW;
        float offsetW = FLayoutConst.offsetW * 0.5f;

        bgLeft.width += (int)spriteOffset;
        bgRight.width += (int)spriteOffset;

        FLayoutConst.Translate(bgRight.transform, offsetW, 0);
        FLayoutConst.Translate(bgLeft.transform, -offsetW, 0);

        FLayoutConst.Translate(bgRight.transform.parent, 0, -FLayoutConst.offsetH);
    }

    public void Show(EShowType tab = EShowType.None)
    {
        // Reopening the panel clears any cooldown still running from before.
        isRefreshCD = false;
        interCDTime = 0f;

        gameObject.SetActive(true);

        RefreshShowPVP();
        RefreshBtnRefresh();

        // With no tab given, the last selected tab is shown again. A tab value the switch does not
        // handle leaves both views as they are.
        if (tab == EShowType.None)
        {
            ShowOnToggle(curTog);
        }
        else
        {
            switch (tab)
            {
                case EShowType.Weekly:
                    ShowOnToggle(togWeekly);
                    break;
                case EShowType.Dayly:
                    ShowOnToggle(togDayly);
                    break;
            }
        }
    }

    public void ShowDetail(FShopItemInfo info)
    {
        // Passed to whichever view matches the current tab.
        if (curTog == togWeekly)
        {
            weeklyView.ShowDetail(info);
        }
        else if (curTog == togDayly)
        {
            daylyView.ShowDetail(info);
        }
    }

    public void HideDetail()
    {
        // Hide and refresh calls go to both views, whichever tab is active.
        daylyView.HideDetail();
        weeklyView.HideDetail();
    }

    public void RefreshDetail()
    {
        daylyView.RefreshDetail();
        weeklyView.RefreshDetail();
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
        // Daily data also updates the refresh button, because the refresh count and the cost can
        // change along with the list.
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
        FDebug.Log("RefreshPVP!!!!!!!!!!!!!");
        // Shows the challenge currency with an x prefix; for example, 250 becomes x250.
        PVPLabel.text = "x" + FGlobalPlayerData.Instance.ChlgMoney;
    }

    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            // Each time the panel is enabled, the shared top-left bar gets this panel's back
            // callback and title 488, and the tab markers are checked again.
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(488));
        }

        SetChlgShopTips();
    }

    void OnReturn()
    {
        FFEStateManager.Instance.ExitState();
    }


    private void ShowOnToggle(GameObject btn)
    {
        // Hides both views, shows the one for btn, records btn as current and turns its UIToggle
        // on. Show uses this path, so no marker is cleared here.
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
        weeklyView.Hide();
        daylyView.Hide();

        if (btn == togWeekly)
        {
            weeklyView.Show();
            togState = EShowType.Weekly;

            // Clicking the weekly tab while its new marker is visible removes that marker from the
            // store tips manager. The markers are then checked again, which may show the hot
            // marker instead.
            if (newPoint && newPoint.activeSelf)
            {
                FGameRoot.Instance.storeTipsMgr.RemoveNew(EStoreTipsType.StoreCHLG, (int)togState);
                SetChlgShopTips();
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

    void SetChlgShopTips()
    {
        // Both markers are reset first. New takes priority over hot, and only the weekly tab's
        // state is checked.
        if(newPoint)
            newPoint.SetActive(false);

        if(hotPoint)
            hotPoint.SetActive(false);

        if (newPoint && FGameRoot.Instance.storeTipsMgr.CheckIsNew(EStoreTipsType.StoreCHLG, (int)EShowType.Weekly))
        {
            newPoint.SetActive(true);
        }
        else if (hotPoint && FGameRoot.Instance.storeTipsMgr.CheckIsHot(EStoreTipsType.StoreCHLG, (int)EShowType.Weekly))
        {
            hotPoint.SetActive(true);
        }
    }
}
