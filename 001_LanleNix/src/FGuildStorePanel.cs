/*
 * Guild shop screen with a weekly tab and a daily tab, each backed by its own view. Awake
 * registers the panel on the HUD, wires the two tabs and the normal and greyed refresh buttons,
 * then deactivates the panel. A later Show activates it, updates the guild money label and refresh
 * button, and selects a tab. Only one view is visible at a time, and curTog and togState record
 * which one. On the daily tab, a refresh sends a request through FBusinessMgr and then blocks
 * further refreshes for a 2-second cooldown counted in Update, with a cap of 10 refreshes.
 */
using UnityEngine;
using FightShop;

/// <summary>
/// 冒险公会store panel
/// </summary>
public class FGuildStorePanel : MonoBehaviour
{
    public GameObject togWeekly;
    public GameObject togDayly;
    public GameObject refreshBtn;
    public GameObject disRefreshBtn;//灰色刷新按钮
    public FGuildWeeklyView weeklyView; //item page
    public FGuildDailyView daylyView;//daily page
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
    /// Not serialized, so the Inspector never overrides it; ShowOnToggle and OnToggleClick keep it
    /// in step with curTog.
    /// </summary>
    [System.NonSerialized]
    public EShowType togState = EShowType.Weekly; //标记当前tog状态
    private GameObject curTog;//记录当前选中的tog物体
    /// <summary>
    /// isRefreshCD and interCDTime work with this value: OnRefresh starts the cooldown, and Update
    /// clears it after cdTime seconds.
    /// </summary>
    private float cdTime = 2f;//刷新cd
    private bool isRefreshCD = false;
    private float interCDTime = 0f;

    void Awake()
    {
        FFrontEndHUD.Instance.storeGuildPanel = this;
        UIEventListener.Get(togWeekly).onClick = OnToggleClick;
        UIEventListener.Get(togDayly).onClick = OnToggleClick;
        UIEventListener.Get(refreshBtn).onClick = OnRefresh;
        UIEventListener.Get(disRefreshBtn).onClick = OnDisRefresh;

        // Starts on the weekly tab, so a first Show with EShowType.None reopens the weekly view
        // through curTog.
        curTog = togWeekly;
        togState = EShowType.Weekly;
        curTog.GetComponent<UIToggle>().value = false;
        // The panel stays hidden until Show; because Awake deactivates it, Start, and with it
        // InitPos, only runs on the first Show.
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (isRefreshCD)
        {
            // Accumulates NGUI real time. For example, two frames of 1.0s reach cdTime 2, which
            // clears the flag and zeroes the counter.
            interCDTime += RealTime.deltaTime;
            if (interCDTime >= cdTime)
            {
                isRefreshCD = false;
                interCDTime = 0f;
            }
        }
    }

    void OnDestroy()
    {
        // The HUD singleton may already be gone during teardown, so the panel only clears its
        // registration if the HUD still exists.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.storeGuildPanel = null;
        }
    }

    private void OnRefresh(GameObject btn)
    {
        if (isRefreshCD)
            return;

        // The weekly tab cannot be refreshed, so the button only shows message 487 here.
        if (curTog == togWeekly)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(487)
                , 2f, 0f, 0.0f);
        }
        else if (curTog == togDayly)
        {
            // Stops at the daily limit; CheckIsFullTimes also shows the limit tip.
            if (CheckIsFullTimes())
                return;

            FPVPDailyShopRemainInfo info = FBusinessMgr.Instance.GuildDailyShopRemain;
            int cost = info.iUpdateCostMoneyValue;
            int type = info.iUpdateCostMoneyType;

            // Cost and money type come from the current remaining-info record. The view callback
            // runs right after the request is sent and does not wait for a reply.
            FBusinessMgr.Instance.HandleRefreshDailyShopReq(cost, type, 4);
            daylyView.RefreshDailyReqCallBack();

            // Blocks repeated clicks until Update has counted 2 seconds.
            isRefreshCD = true;
            interCDTime = 0f;
        }
    }

    /// <summary>
    /// The greyed button only reacts by showing the limit tip when the cap is reached; otherwise
    /// the click does nothing.
    /// </summary>
    private void OnDisRefresh(GameObject btn)
    {
        if (CheckIsFullTimes())
            return;
    }

    /// <summary>
    /// Swaps between the greyed and normal button by limit state, then shows either the free label
    /// (cost 0) or a money icon with the cost. For example, cost 50 shows "50" next to the icon for
    /// its money type.
    /// </summary>
    public void RefreshBtnRefresh()
    {
        FPVPDailyShopRemainInfo info = FBusinessMgr.Instance.GuildDailyShopRemain;
        int cost = info.iUpdateCostMoneyValue;
        int type = info.iUpdateCostMoneyType;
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

        if (cost == 0)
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

            moneyIcon.spriteName = FBusinessMgr.Instance.GetMoneyTypeName(type, 0);
            refreshNumLabel.text = cost.ToString();
        }
    }

    /// <summary>
    /// The limit is fixed at 10: 9 refreshes returns false and 10 returns true. RefreshBtnRefresh
    /// passes false so that laying out the button never pops a tip.
    /// </summary>
    private bool CheckIsFullTimes(bool isShowTips = true)
    {
        int limitTimes = 10;
        int times = FBusinessMgr.Instance.GetGuildDailyRefreshTimes();
        if (times >= limitTimes)
        {
            if (isShowTips)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700147), 2f);
            }
            return true;
        }

        return false;
    }

    void Start()
    {
        InitPos();
    }

    // 外部调用show逻辑
    public void Show(FightShop.EShowType tab = EShowType.None)
    {
        // Reopening clears any running cooldown, so a refresh is allowed right away.
        isRefreshCD = false;
        interCDTime = 0f;

        gameObject.SetActive(true);

        RefreshShowPVP();
        RefreshBtnRefresh();

        // None reopens the last selected tab. Any other value except Weekly or Dayly changes no
        // tab.
        if (tab == EShowType.None)
        {
            ShowOnToggle(curTog);
        }
        else
        {
            switch (tab)
            {
                case EShowType.Weekly:
                    {
                        ShowOnToggle(togWeekly);
                        break;
                    }

                case EShowType.Dayly:
                    {
                        ShowOnToggle(togDayly);
                        break;
                    }

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Routes the item detail to the view of the current tab; it does nothing if curTog matches
    /// neither tab.
    /// </summary>
    public void ShowDetail(FShopItemInfo info)
    {
        if (curTog == togWeekly)
        {
            weeklyView.ShowDetail(info);
        }
        else if (curTog == togDayly)
        {
            daylyView.ShowDetail(info);
        }
    }

    /// <summary>
    /// Hides the details of both views regardless of which tab is active.
    /// </summary>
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

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void HideEnsurePanel()
    {
        enSureRefreshView.Hide();
    }

    /// <summary>
    /// 刷新normal shop数据
    /// </summary>
    public void RefreshNormalData()
    {
        //若有打开，则刷新
        weeklyView.RefreshData();
    }

    /// <summary>
    /// 刷新daily shop数据
    /// </summary>
    public void RefreshDailyData()
    {
        // After new daily data arrives, the refresh button is laid out again because the count and
        // cost may have changed.
        daylyView.RefreshData();
        RefreshBtnRefresh();
    }

    /// <summary>
    /// 打开后做的刷新处理
    /// </summary>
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
        // Prefixes the amount with "x"; for example, GuildMoney 120 shows "x120".
        PVPLabel.text = "x" + FGlobalPlayerData.Instance.GuildMoney.ToString();
    }

    void OnEnable()
    {
        // Runs on each activation and hands the top-left bar this panel's return handler and
        // title.
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(700291));
        }
    }

    private void OnReturn()
    {
        // Going back leaves the current front-end state instead of only hiding this panel.
        FFEStateManager.Instance.ExitState(null, null);
    }

    /// <summary>
    /// 设置当前选中tog
    /// </summary>
    private void ShowOnToggle(GameObject btn)
    {
        // Both views are hidden first so that only the chosen one ends up visible. OnToggleClick
        // repeats these steps for clicks.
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
        // Marks the chosen tab's UIToggle on, which Awake had set off.
        curTog.GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    ///当点击两个按钮
    /// </summary>
    /// <param name="btn"></param>
    private void OnToggleClick(GameObject btn)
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

    private void InitPos()
    {
        // Widens both backgrounds by offsetSpriteW and moves them apart by half of offsetW each.
        // For example, offsetW 80 moves right +40 and left -40, and the parent moves down by
        // offsetH.
        float spWidth = FLayoutConst.offsetSpriteW;
        float width = FLayoutConst.offsetW * 0.5f;

        bgLeft.width += (int)spWidth;
        bgRight.width += (int)spWidth;

        // 根据图片宽度加载
        FLayoutConst.Translate(bgRight.transform, width, 0);
        FLayoutConst.Translate(bgLeft.transform, -width, 0);
        FLayoutConst.Translate(bgRight.transform.parent, 0, -FLayoutConst.offsetH);
    }
}
