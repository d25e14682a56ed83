/*
 * Runs the competition main panel. When enabled, it asks FCompetitionMgr for the current
 * competition's config, the player's detail, the self rank list and the marquee. It then redraws
 * from whatever data the manager already holds, and redraws again as the dispatcher fires the
 * matching events. Shared fields hold the selected rank tab, the two rank lists the scroll views
 * are bound to, the current time state with its countdown, and the cached config. Update ticks two
 * countdowns every frame: the phase countdown, which re-queries the time state when it runs out,
 * and the countdown to the daily refresh of the top rank lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using tdrStruct;

/// <summary>
/// 赛事界面
/// </summary>
public class FUICompetitionMainPanel : MonoBehaviour,IEventListener
{
    /// <summary>
    /// 未开始倒计时
    /// </summary>
    public UILabel timeBeforeStartValue = null;

    /// <summary>
    /// 未结束倒计时
    /// </summary>
    public UILabel timeBeforeEndValue = null;

    /// <summary>
    /// 开始时间的文字
    /// </summary>
    public UILabel timeBeforeStartLabel = null;

    /// <summary>
    /// 结束时间的文字
    /// </summary>
    public UILabel timeBeforeEndLabel = null;

    /// <summary>
    /// 赛事已结束
    /// </summary>
    public UILabel timeEndLabel = null;

    /// <summary>
    /// 赛事再某段的倒计时名字
    /// </summary>
    public UILabel timeInMatchLabel = null;

    /// <summary>
    /// 赛事再某段的倒计时数值
    /// </summary>
    public UILabel timeInMatchValue = null;

    /// <summary>
    /// 赛事未开始隐藏节点
    /// </summary>
    public GameObject timeBeforeStartGo = null;

    /// <summary>
    /// 赛事未结束隐藏节点
    /// </summary>
    public GameObject timeBeforeEndGo = null;

    /// <summary>
    /// 赛事已结束
    /// </summary>
    public GameObject timeEndGo = null;

    /// <summary>
    /// 赛事某段内
    /// </summary>
    public GameObject timeInMatchGo = null;

    /// <summary>
    /// 我的胜利场数
    /// </summary>
    public UILabel myWinNumLabel = null;

    /// <summary>
    /// 我的胜率
    /// </summary>
    public UILabel myWinPercLabel = null;

    /// <summary>
    /// 我的等级
    /// </summary>
    public UILabel myGrade = null;

    /// <summary>
    /// 我的等级的icon
    /// </summary>
    public UITexture LevelIcon = null;

    /// <summary>
    /// 我的等级的空icon
    /// </summary>
    public GameObject levelIconEmpty = null;

    /// <summary>
    /// 申请按钮
    /// </summary>
    public GameObject btnApply = null;

    /// <summary>
    /// 灰色申请按钮
    /// </summary>
    public GameObject btnApplyGray = null;

    /// <summary>
    /// 规则按钮
    /// </summary>
    public GameObject btnRule = null;

    /// <summary>
    /// 战甲按钮
    /// </summary>
    public GameObject btnZhanJia = null;

    /// <summary>
    /// 战报按钮
    /// </summary>
    public GameObject btnRecord = null;

    /// <summary>
    /// 开始匹配按钮
    /// </summary>
    public GameObject btnMatch = null;

    /// <summary>
    /// 灰色匹配按钮
    /// </summary>
    public GameObject btnMatchGray = null;

    /// <summary>
    /// 战斗准备按钮
    /// </summary>
    public GameObject btnFightprepare = null;

    /// <summary>
    /// 奖励按钮
    /// </summary>
    public GameObject btnAward = null;

    /// <summary>
    /// 我的排行按钮
    /// </summary>
    public GameObject myRankToggleGo = null;

    /// <summary>
    /// 区域排行按钮
    /// </summary>
    public GameObject areaRankToggleGo = null;

    /// <summary>
    ///  左边我的排行
    /// </summary>
    public FToggleBtn myRankToggle = null;

    /// <summary>
    /// 左边区域排行
    /// </summary>
    public FToggleBtn areaRankToggle = null;

    /// <summary>
    /// 右边我的排行上的等级
    /// </summary>
    public UILabel myRankToggleUpGradeLabel = null;

    /// <summary>
    /// 右边我的排行下的等级
    /// </summary>
    public UILabel myRankToggleDownGradeLabel = null;

    /// <summary>
    /// 右边我的排行上的军区
    /// </summary>
    public UILabel myRankToggleUpBattleZoneLabel = null;

    /// <summary>
    /// 右边我的排行下的军区
    /// </summary>
    public UILabel myRankToggleDownBattleZoneLabel = null;

    /// <summary>
    /// 右边我的排行上的等待定级
    /// </summary>
    public UILabel myRankToggleUpWaitDingJiLabel = null;

    /// <summary>
    /// 右边我的排行下的等待定级
    /// </summary>
    public UILabel myRankToggleDownWaitDingJiLabel = null;

    /// <summary>
    /// 最佳排行
    /// </summary>
    public GameObject bestRankGo = null;

    /// <summary>
    /// 我的排行列表
    /// </summary>
    public GameObject myRankListGo = null;

    /// <summary>
    /// 我的排行列表的滚动控件
    /// </summary>
    public FScrollView myRankScrollView = null;

    /// <summary>
    /// 我的排行列表的滚动控件的刷新功能
    /// </summary>
    public FScrollViewDragRefresh myRankDargRefresh = null;

    /// <summary>
    /// 区域排行列表
    /// </summary>
    public GameObject areaRankListGo = null;

    /// <summary>
    /// 区域排行列表的滚动控件
    /// </summary>
    public FScrollView areaRankScrollView = null;

    /// <summary>
    /// 区域排行列表的滚动控件的刷新功能
    /// </summary>
    public FScrollViewDragRefresh areaRankDargRefresh = null;

    /// <summary>
    /// 没有排行数据显示
    /// </summary>
    public GameObject noMyRankDataShowGo = null;

    /// <summary>
    /// 没有排行数据显示
    /// </summary>
    public GameObject noAreaRankDataShowGo = null;

    /// <summary>
    /// 没有LM详细信息
    /// </summary>
    public GameObject noLMDetailInfoGo = null;

    /// <summary>
    /// 已有LM详细信息
    /// </summary>
    public GameObject lMDetailInfoGo = null;

    /// <summary>
    /// 未报名提示语
    /// </summary>
    public UILabel notSignDescLabel = null;

    /// <summary>
    /// 报名界面
    /// </summary>
    public FCompetitionSignPanel signPanel = null;

    /// <summary>
    /// 奖励界面
    /// </summary>
    public FCompetitionAwardPanel awardPanel = null;

    /// <summary>
    /// lm标题
    /// </summary>
    public UILabel lmTitleLabel = null;

    /// <summary>
    /// 集别组
    /// </summary>
    public GameObject showJiBieGo = null;

    /// <summary>
    /// 段位组
    /// </summary>
    public GameObject showDuanWeiGo = null;

    /// <summary>
    /// 定级组
    /// </summary>
    public GameObject dingJiGo = null;

    /// <summary>
    /// 定级文字，格式为1/10
    /// </summary>
    public UILabel dingJiLabel = null;

    /// <summary>
    /// 晋级组
    /// </summary>
    public GameObject jinJiGo = null;

    /// <summary>
    /// 晋级3个item
    /// </summary>
    public FCompetitionJinJiItem[] lmJinJiItemList = null;

    /// <summary>
    /// 正常显示组
    /// </summary>
    public GameObject normalGo = null;

    /// <summary>
    /// 特殊显示组
    /// </summary>
    public GameObject highestGo = null;

    /// <summary>
    /// 特殊显示说明
    /// </summary>
    public UILabel highestGradeDesc = null;

    /// <summary>
    /// 段位积分
    /// </summary>
    public UILabel winPointLabel = null;

    /// <summary>
    /// 段位积分进度条
    /// </summary>
    public UISlider winPointSlider = null;

    /// <summary>
    /// 赛事时间
    /// </summary>
    public UILabel matchTime = null;

    /// <summary>
    /// Labels for the countdown to the next daily refresh of the area rank list, written each frame
    /// by UpdateGodRankRefreshTime.
    /// </summary>
    public UILabel areaRankRefreshUpLabel = null;
    public UILabel areaRankRefreshDownLabel = null;
    /// <summary>
    /// Labels for the same refresh countdown shown on the best-rank group, fed from the same value
    /// as the area rank labels.
    /// </summary>
    public UILabel bestRankRefreshUpLabel = null;
    public UILabel bestRankRefreshDownLabel = null;


    /// <summary>
    /// 测试数据区域开关
    /// </summary>
    public GameObject testLmDataPart;
    /// <summary>
    /// 测试的elo分数
    /// </summary>
    public UILabel eloValue;
    /// <summary>
    /// 匹配等待时间
    /// </summary>
    public UILabel matchCountValue;

    /// <summary>
    /// Lists currently bound to the two scroll views. UpdateMyRankItem and UpdateAreaRankItem index
    /// into these, so each must be the list that was passed to BindDataSource.
    /// </summary>
    private List<CSLMRankTopItem> myRankListData = new List<CSLMRankTopItem>();
    private List<CSLMRankTopItem> areaRankListData = new List<CSLMRankTopItem>();

    /// <summary>
    /// The toggle object of the selected rank tab. It survives disable and enable, so the panel
    /// reopens on the last tab; it falls back to the my-rank tab when null.
    /// </summary>
    private GameObject curTabGo = null;
    private LmDetail myLmDetail = null;

    /// <summary>
    /// Time state last reported by the manager. It starts as TimeMatchAlreadyEnd and is reset to
    /// that in InitData, so the panel treats the competition as ended until the manager reports
    /// otherwise.
    /// </summary>
    private LmTimeState timeState = LmTimeState.TimeMatchAlreadyEnd;
    /// <summary>
    /// Seconds left in the current phase, counted down by UpdateLMTimeState. When true, the next
    /// flag stops that countdown entirely.
    /// </summary>
    private float remainTime = 0;
    private bool remainTimeCoutIsEnd = false;

    /// <summary>
    /// Set once an empty area rank list has triggered a request, so the request goes out at most
    /// once per enable; OnEnable clears it.
    /// </summary>
    private bool isGettedAreaRank = false;
    /// <summary>
    /// When true, the first my-rank binding scrolls to the player's own entry rather than the top
    /// of the list.
    /// </summary>
    private bool isFirstShowMyRank = false;

    /// <summary>
    /// True when the panel was re-entered from the friend-info or team state; the rank lists then
    /// scroll back to the item the player had clicked.
    /// </summary>
    private bool isReturnByPlayerDetail = false;

    /// <summary>
    /// Seconds until the next daily refresh of the top rank lists, rebuilt by
    /// ResetGodRankRefreshRemainTime whenever it drops below zero.
    /// </summary>
    private float godRankRefreshRemainTime = 0;

    /// <summary>
    /// Config of the selected competition. The duan-wei display and the refresh countdown both need
    /// it and bail out or fall back to zero when it is null.
    /// </summary>
    private LmCommCfg lmCfg = null;


    /// <summary>
    /// Registers the panel with the HUD, wires every button and both rank toggles, and hooks the
    /// pull-to-refresh callbacks. The panel then hides itself, and data loading happens only in
    /// OnEnable when something activates it.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.competitionPanel = this;

        UIEventListener.Get(btnApply).onClick = this.OnApplyClick;
        UIEventListener.Get(btnApplyGray).onClick = this.OnApplyGrayClick;
        UIEventListener.Get(btnRule).onClick = this.OnRuleClick;
        UIEventListener.Get(btnMatch).onClick = this.OnMatchClick;
        UIEventListener.Get(btnMatchGray).onClick = this.OnMatchGrayClick;
        UIEventListener.Get(btnFightprepare).onClick = this.OnFightPrepareClick;
        UIEventListener.Get(btnZhanJia).onClick = this.OnZhanJiaClick;
        UIEventListener.Get(btnRecord).onClick = this.OnRecordClick;
        UIEventListener.Get(btnAward).onClick = this.OnAwardClick;


        UIEventListener.Get(this.areaRankToggleGo).onClick = this.OnRankToggle;
        UIEventListener.Get(this.myRankToggleGo).onClick = this.OnRankToggle;

        // Starts hidden; the HUD reference set above is how the rest of the front end reaches this
        // panel to show it.
        this.gameObject.SetActive(false);

        if (myRankDargRefresh)
        {
            this.myRankDargRefresh.InitScrollViewRefreshData(DragMyRanklRefreshCallBack);
        }
        if (areaRankDargRefresh)
        {
            this.areaRankDargRefresh.InitScrollViewRefreshData(DragAreaRanklRefreshCallBack);
        }
    }


    /// <summary>
    /// Runs both countdowns every frame while the panel is active: the phase countdown first, then
    /// the daily rank-refresh countdown.
    /// </summary>
    void Update()
    {
        UpdateLMTimeState();
        UpdateGodRankRefreshTime();
    }

    /// <summary>
    /// Detaches in case the panel is destroyed while still listening; OnDisable already detaches on
    /// every hide.
    /// </summary>
    void OnDestroy()
    {
        this.DetachEvent();
    }

    void Start()
    {

    }

    /// <summary>
    /// Returns -1 for every event key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    /// <summary>
    /// Subscribes to config, detail, both rank lists, test data and web user-info responses.
    /// OnEnable calls this after issuing the requests, and OnDisable removes the subscriptions, so
    /// events are handled only while the panel is shown.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EEVT_COMPETITIONS_CONFIG_INFO);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EEVT_COMPETITIONS_DETAIL_INFO);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EEVT_COMPETITIONS_RETURN_AREA_RANK_INFO);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EEVT_COMPETITIONS_RETURN_MY_RANK_INFO);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EEVT_LM_TESTDATA);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EEVT_WEB_GET_USER_INFO_RESPONSE);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EEVT_COMPETITIONS_CONFIG_INFO);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EEVT_COMPETITIONS_DETAIL_INFO);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EEVT_COMPETITIONS_RETURN_AREA_RANK_INFO);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EEVT_COMPETITIONS_RETURN_MY_RANK_INFO);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EEVT_LM_TESTDATA);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EEVT_WEB_GET_USER_INFO_RESPONSE);
    }

    /// <summary>
    /// Routes each subscribed event to its redraw. Config and detail changes both re-run the
    /// time-state update, because the apply and match buttons depend on the config times and the
    /// sign-up state together. Returns false for every key.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.EEVT_COMPETITIONS_CONFIG_INFO:
                {
                    this.UpdateLMConfigInfo();
                    this.UpdateLeftTimeState();
                    break;
                }
            case FEventDefine.EEVT_COMPETITIONS_DETAIL_INFO:
                {
                    this.UpdateLMDetailInfo();
                    this.UpdateLeftTimeState();
                    break;
                }
            case FEventDefine.EEVT_COMPETITIONS_RETURN_MY_RANK_INFO:
                {
                    this.RefreshRankInfo(true);
                    break;
                }
            case FEventDefine.EEVT_COMPETITIONS_RETURN_AREA_RANK_INFO:
                {
                    this.RefreshRankInfo(false);
                    break;
                }
            case FEventDefine.EEVT_LM_TESTDATA:
                {
                    this.RefreshTestInfo();
                    break;
                }
            case FEventDefine.EEVT_WEB_GET_USER_INFO_RESPONSE:
                {
                    RefreshHeadInfo();
                    break;
                }
        }
        return false;
    }

    /// <summary>
    /// Called when the web user-info response arrives. It redraws the head image on every item held
    /// by both scroll views, so heads that loaded late replace the placeholders.
    /// </summary>
    private void RefreshHeadInfo()
    {
        RefreshHeadInfoByTransformList(myRankScrollView.GetItemList());
        RefreshHeadInfoByTransformList(areaRankScrollView.GetItemList());
    }

    /// <summary>
    /// Assumes every transform in the list carries an FCompetitionRankItem; the result of
    /// GetComponent is used without a null check.
    /// </summary>
    private void RefreshHeadInfoByTransformList(List<Transform> transformList)
    {
        FCompetitionRankItem competitionRankItem = null;
        for (int i = 0; i < transformList.Count; i++)
        {
            competitionRankItem = transformList[i].GetComponent<FCompetitionRankItem>();
            competitionRankItem.UpdateHead();
        }
    }

    /// <summary>
    /// Ends the pull-to-refresh animation for the list that answered, then rebinds that list. A
    /// my-rank answer also redraws the grade block, since UpdateMyGradeInfo reads the same self
    /// rank list from the manager.
    /// </summary>
    private void RefreshRankInfo(bool isMyRank)
    {
        if (isMyRank)
        {
            if (this.myRankDargRefresh)
            {
                this.myRankDargRefresh.RefreshEndCallBack();
            }
        }
        else
        {
            if (this.areaRankDargRefresh)
            {
                this.areaRankDargRefresh.RefreshEndCallBack();
            }
        }

        this.UpdateRankInfo(isMyRank);
        if (isMyRank)
        {
            this.UpdateMyGradeInfo();
        }
    }

    /// <summary>
    /// Order matters here. The selected id is set before the config is read, the detail request is
    /// forced only if OnMatchClick asked for it and the flag is then cleared, and InitData wipes
    /// the previous session's state before ShowCompetitionPanel draws from the manager's cached
    /// data. The events attached in between deliver the fresh answers later.
    /// </summary>
    void OnEnable()
    {
        FCompetitionMgr.Instance.CurSelectLmID = FCompetitionMgr.Instance.GetLMID();
        this.lmCfg = FCompetitionMgr.Instance.GetCurLmConfigInfo();
        // Passes the force flag that OnMatchClick sets, so the player's detail is fetched again
        // after a match; it is cleared straight away so later openings use the normal request.
        FCompetitionMgr.Instance.HandleGetCompetionDetailInfoReq(FCompetitionMgr.Instance.needForceGetDetail);
        FCompetitionMgr.Instance.needForceGetDetail = false;
        FCompetitionMgr.Instance.HandleGetMyRanksReq(false);
        FCompetitionMgr.Instance.HandleGetLmMarqueeReq(0);

        //退出房间连接
        FPVPManger.Instance.JoinManager.DisconnectPVPServer();

        if (FFrontEndHUD.Instance.leftTopPanel != null)
            FFrontEndHUD.Instance.leftTopPanel.SetData(this.BtnPreClicked, FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.SYSTOM_GAME_COMPETITION_TITLE));

        // Resets the countdowns, the lists and the drag-refresh state before anything is drawn or
        // any event is attached.
        InitData();

        if (this.signPanel)
        {
            this.signPanel.Hide();
        }

        if (this.awardPanel)
        {
            this.awardPanel.Hide();
        }

        if (this.btnZhanJia)
        {
            // Shows the armor button only when the server allows the armor system; the click
            // handler checks the same condition again.
            this.btnZhanJia.SetActive(FGlobalMiscData.Instance.IsServerAllowArmor());
        }

        AttachEvent();

        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        FGlobalMiscData.Instance.isFreeMoveMode = false;
        isGettedAreaRank = false;

        // Coming back from the friend-info or team state means the player opened a rank entry, so
        // the lists keep their position on that entry. Any other entry path scrolls my rank to the
        // player's own row instead.
        if (FFEStateManager.Instance.GetLastState() == typeof(FFEFriendInfoState)
		|| FFEStateManager.Instance.GetLastState() == typeof(FFETeamState))
        {
            isReturnByPlayerDetail = true;
            isFirstShowMyRank = false;
        }
        else
        {
            isReturnByPlayerDetail = false;
            isFirstShowMyRank = true;
        }
        ShowCompetitionPanel();

        //请求测试数据
        ShowTestInfo();
    }


    /// <summary>
    /// 测试信息请求
    /// </summary>
    void ShowTestInfo()
    {
        // Hidden first, so the section only appears after RefreshTestInfo has real data to put in
        // it.
        if (testLmDataPart)
            testLmDataPart.SetActive(false);

        if (FTestCasePanel.EnableGM)
            FCompetitionMgr.Instance.HandleGetLmTestDataReq(0);
    }

    /// <summary>
    /// 更新测试节点信息
    /// </summary>
    public void RefreshTestInfo()
    {
        // Nothing is shown if the manager has no test data yet; the section stays hidden.
        CSLmTestResData data = FCompetitionMgr.Instance.GetLmTestData();
        if (data == null) return;

        if (eloValue)
        {
            eloValue.text = data.iElo.ToString();
        }

        if (matchCountValue)
        {
            matchCountValue.text = data.iMatchCount.ToString();
        }

        if (testLmDataPart)
            testLmDataPart.SetActive(true);
    }

    /// <summary>
    /// Puts the panel back to its "no data" state. The time state counts as ended and both
    /// countdowns read zero, so Update does not count down stale values before UpdateLeftTimeState
    /// runs. The drag-refresh controls are reset so no old refresh stays pending.
    /// </summary>
    void InitData()
    {
        myLmDetail = null;
        remainTime = 0;
        godRankRefreshRemainTime = 0;
        timeState = LmTimeState.TimeMatchAlreadyEnd;

        // Fresh empty lists replace the old ones, so the item callbacks cannot index into the
        // previous session's data.
        myRankListData = new List<CSLMRankTopItem>();
        areaRankListData = new List<CSLMRankTopItem>();

        remainTimeCoutIsEnd = false;

        if (myRankDargRefresh)
        {
            this.myRankDargRefresh.ResetScrollViewRefreshData();
        }
        if (areaRankDargRefresh)
        {
            this.areaRankDargRefresh.ResetScrollViewRefreshData();
        }
    }

    /// <summary>
    /// Stops listening when hidden and asks the game root to unload unused assets, such as icons
    /// loaded for the rank items.
    /// </summary>
    void OnDisable()
    {
        DetachEvent();
        FGameRoot.UnloadUnusedAssets();
    }

    /// <summary>
    /// Draws everything from the manager's cached data in dependency order. The config comes first
    /// because the detail display and the time state both read lmCfg. Both rank lists are drawn,
    /// area first, and the remembered tab is applied last so only its list is visible.
    /// </summary>
    void ShowCompetitionPanel()
    {
        if (null == curTabGo)
        {
            curTabGo = this.myRankToggleGo;
        }

        UpdateLMConfigInfo();
        UpdateLMDetailInfo();
        UpdateLeftTimeState();
        this.RefreshRankInfo(false);
        this.RefreshRankInfo(true);
        OnRankToggle(curTabGo);
    }

    /// <summary>
    /// Re-reads the config from the manager on each call, so the cached lmCfg follows any config
    /// event. It also restarts the rank-refresh countdown, which depends on the config's refresh
    /// time.
    /// </summary>
    void UpdateLMConfigInfo()
    {
        this.lmCfg = FCompetitionMgr.Instance.GetCurLmConfigInfo();
        if (this.lmCfg != null)
        {
            if (lmTitleLabel)
            {
                lmTitleLabel.text = FTableMgr.BytesToString(ref lmCfg.szLmName);
            }
            if (matchTime)
            {
                // Converts the config's Unix-second begin and end times into local dates and shows
                // them as month.day-month.day, without leading zeros or a year.
                DateTime time1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
                time1 = time1.AddSeconds(lmCfg.dwBeginTime);

                DateTime time2 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
                time2 = time2.AddSeconds(lmCfg.dwEndTime);

                matchTime.text = time1.Month + "." + time1.Day + "-" + time2.Month + "." + time2.Day;
            }

            if (this.notSignDescLabel)
            {
                // The sign-up hint is filled with the rank name of the config's military rank
                // level through FPVPResultManger.GetRankString.
                this.notSignDescLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_NOT_SIGN_TIP), FPVPResultManger.GetRankString(lmCfg.iMilitaryRankLevel));
            }


            this.ResetGodRankRefreshRemainTime();
        }
        else
        {
            FFileLogger.Log("FCompetitionAwardPanel::UpdateLMConfigInfo() lmcfg is null");
        }
    }

    /// <summary>
    /// With no detail for the selected competition, only the "no detail" group is shown, and the
    /// win labels and duan-wei display keep whatever they held before.
    /// </summary>
    void UpdateLMDetailInfo()
    {
        myLmDetail = FCompetitionMgr.Instance.GetCurLmDetail();
        if (myLmDetail == null)
        {
            //这个地方因为之前有判断是否报名不用显示
            noLMDetailInfoGo.SetActive(true);
            lMDetailInfoGo.SetActive(false);
            return;
        }

        noLMDetailInfoGo.SetActive(false);
        lMDetailInfoGo.SetActive(true);

        if (myWinNumLabel)
        {
            myWinNumLabel.text = myLmDetail.iWinMatchCount.ToString();
        }
        if (myWinPercLabel)
        {
            // Win rate is an integer percentage truncated toward zero, with a guard for zero
            // matches. Example: 7 wins out of 9 matches gives 700 / 9 = 77, shown as 77%.
            myWinPercLabel.text = (myLmDetail.iTotalMatchCount == 0 ? 0 : myLmDetail.iWinMatchCount * 100 / myLmDetail.iTotalMatchCount) + "%";
        }

        ShowDetailLmDuanWeiInfo(myLmDetail);
    }

    /// <summary>
    /// Shows exactly one state for the player. All four groups are hidden first, then one branch
    /// turns its groups back on. Nothing changes if the config has not arrived, because the
    /// placement count comes from it.
    /// </summary>
    void ShowDetailLmDuanWeiInfo(LmDetail myLmDetail)
    {
        if (this.lmCfg == null)
        {
            return;
        }

        if (this.dingJiGo)
        {
            this.dingJiGo.SetActive(false);
        }
        if (this.jinJiGo)
        {
            this.jinJiGo.SetActive(false);
        }
        if (this.showDuanWeiGo)
        {
            this.showDuanWeiGo.SetActive(false);
        }
        if (this.showJiBieGo)
        {
            this.showJiBieGo.SetActive(false);
        }

        // Placement phase: the player has played fewer matches than the config's iPlaceCount.
        // Example: iPlaceCount 10 with 3 matches played shows the placement group with 3 over 10,
        // together with the level group.
        if (this.lmCfg.iPlaceCount > myLmDetail.iTotalMatchCount)
        {
            if (this.dingJiGo)
            {
                this.dingJiGo.SetActive(true);
            }

            if (this.dingJiLabel)
            {
                this.dingJiLabel.text = myLmDetail.iTotalMatchCount + "/" + this.lmCfg.iPlaceCount + "]";
            }

            if (this.showJiBieGo)
            {
                this.showJiBieGo.SetActive(true);
            }
        }
        else
        {
            // A non-zero bIsPromoting selects the promotion display; otherwise the player is shown
            // in the normal duan-wei group.
            if (myLmDetail.bIsPromoting != 0)
            {
                if (this.jinJiGo)
                {
                    this.jinJiGo.SetActive(true);
                }

                // Fills every promotion slot. Slots at or beyond iPromoMatchResultNum show "not
                // started", and the rest take the byte from szPromoMatchResultList. Example: with
                // 3 slots and a count of 2, slots 0 and 1 show their results and slot 2 shows not
                // started.
                for (int i = 0; i < this.lmJinJiItemList.Length; ++i)
                {
                    if (i > myLmDetail.iPromoMatchResultNum - 1)
                    {
                        this.lmJinJiItemList[i].SetJinJiResult(LmPromotionMatchResult.LM_PROMOMATCH_NO_START);
                    }
                    else
                    {
                        this.lmJinJiItemList[i].SetJinJiResult((LmPromotionMatchResult)myLmDetail.szPromoMatchResultList[i]);
                    }
                }

                if (this.showJiBieGo)
                {
                    this.showJiBieGo.SetActive(true);
                }
            }
            else
            {
                if (this.showDuanWeiGo)
                {
                    this.showDuanWeiGo.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Picks between the unranked and the ranked look of the grade area. The player counts as
    /// unranked when the manager has no current rank info, the self rank list is missing or empty,
    /// or the grade is zero or below.
    /// </summary>
    void UpdateMyGradeInfo()
    {
        CurRankInfo currRankInfo = FCompetitionMgr.Instance.GetCurRankInfo();
        // This local list only serves the emptiness test; the rank list field used by the scroll
        // view is left untouched.
        List<CSLMRankTopItem> myRankListData = FCompetitionMgr.Instance.GetCurSelfRankList();
        if (currRankInfo == null || myRankListData == null || myRankListData.Count <= 0 || currRankInfo.grade <= 0)
        {
            //未定级
            if (this.myGrade)
            {
                this.myGrade.gameObject.SetActive(false);
            }


            // The six toggle labels are only touched when all of them are assigned; the unranked
            // state shows the "waiting for placement" text and hides the grade and battle-zone
            // labels.
            if (this.myRankToggleUpGradeLabel
             && this.myRankToggleDownGradeLabel
             && this.myRankToggleUpBattleZoneLabel
             && this.myRankToggleDownBattleZoneLabel
             && this.myRankToggleUpWaitDingJiLabel
             && this.myRankToggleDownWaitDingJiLabel)
            {
                this.myRankToggleUpWaitDingJiLabel.text = FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_NOT_END_DIN_JI);
                this.myRankToggleDownWaitDingJiLabel.text = FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_NOT_END_DIN_JI);

                this.myRankToggleUpWaitDingJiLabel.gameObject.SetActive(true);
                this.myRankToggleDownWaitDingJiLabel.gameObject.SetActive(true);
                this.myRankToggleUpGradeLabel.gameObject.SetActive(false);
                this.myRankToggleDownGradeLabel.gameObject.SetActive(false);
                this.myRankToggleUpBattleZoneLabel.gameObject.SetActive(false);
                this.myRankToggleDownBattleZoneLabel.gameObject.SetActive(false);
            }

            if (this.LevelIcon)
            {
                this.LevelIcon.gameObject.SetActive(false);
            }
            if (this.levelIconEmpty)
            {
                this.levelIconEmpty.SetActive(true);
            }

            if (this.bestRankGo)
            {
                this.bestRankGo.SetActive(false);
            }

            // Unranked players always see both rank tabs.
            if (this.myRankToggle && this.areaRankToggle)
            {
                this.myRankToggle.gameObject.SetActive(true);
                this.areaRankToggle.gameObject.SetActive(true);
            }
        }
        else
        {
            //已经定级
            //这个变量默认显示是第26集别的文字
            if (this.normalGo)
            {
                this.normalGo.SetActive(false);
            }
            if (this.highestGo)
            {
                this.highestGo.SetActive(false);
            }

            // Grades below 25 show the normal group, with points and a slider that treats 100
            // points as full. Example: 45 points fills the slider to 0.45. Grades of 25 and up
            // show the special group, whose text differs for grades above 25 and exactly 25.
            if (currRankInfo.grade < 25)
            {
                if (this.normalGo)
                {
                    this.normalGo.SetActive(true);
                }

                if (this.winPointLabel)
                {
                    this.winPointLabel.text = currRankInfo.winPoint.ToString() + "]";
                }
                if (this.winPointSlider)
                {
                    this.winPointSlider.value = currRankInfo.winPoint / 100f;
                }
            }
            else
            {
                if (this.highestGradeDesc)
                {
                    this.highestGradeDesc.text = currRankInfo.grade > 25 ? FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_GRADE_MAX_JU) : FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_GRADE_MAX_DUAN);
                }

                if (this.highestGo)
                {
                    this.highestGo.SetActive(true);
                }
            }

            //等级icon
            ResLmLevelConfig lmLevelCfg = FTableMgr.Instance.resLMLevelCfg.FindRecord(currRankInfo.grade);
            if (lmLevelCfg != null)
            {
                string battleZoneStr = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Battle_Zone_Tips_ID), currRankInfo.battleZone);//参战区域
                string lmLevelStr = FTableMgr.BytesToString(ref lmLevelCfg.szName); //等级名称
                if (this.myRankToggleUpGradeLabel
                 && this.myRankToggleDownGradeLabel
                 && this.myRankToggleUpBattleZoneLabel
                 && this.myRankToggleDownBattleZoneLabel
                 && this.myRankToggleUpWaitDingJiLabel
                 && this.myRankToggleDownWaitDingJiLabel)
                {
                    this.myRankToggleUpGradeLabel.text = lmLevelStr;
                    this.myRankToggleDownGradeLabel.text = lmLevelStr;
                    this.myRankToggleUpBattleZoneLabel.text = battleZoneStr;
                    this.myRankToggleDownBattleZoneLabel.text = battleZoneStr;

                    this.myRankToggleUpWaitDingJiLabel.gameObject.SetActive(false);
                    this.myRankToggleDownWaitDingJiLabel.gameObject.SetActive(false);
                    this.myRankToggleUpGradeLabel.gameObject.SetActive(true);
                    this.myRankToggleDownGradeLabel.gameObject.SetActive(true);
                    this.myRankToggleUpBattleZoneLabel.gameObject.SetActive(true);
                    this.myRankToggleDownBattleZoneLabel.gameObject.SetActive(true);
                }

                if (this.myGrade)
                {
                    this.myGrade.text = FTableMgr.BytesToString(ref lmLevelCfg.szName);
                    this.myGrade.gameObject.SetActive(true);
                }
                if (this.LevelIcon)
                {
                    FUICommon.SetItemIconByPath(this.LevelIcon, FCompetitionMgr.Instance.DefaultIconPath(FTableMgr.BytesToString(ref lmLevelCfg.szGradeIcon)));
                    this.LevelIcon.gameObject.SetActive(true);
                }
                if (this.levelIconEmpty)
                {
                    this.levelIconEmpty.SetActive(false);
                }
            }
            else
            {
                FFileLogger.LogError("FUICompetitionMainPanel::UpdateMyGradeInfo() lmLevelCfg is null, grade:" + currRankInfo.grade);
            }

            // Grade 26 swaps the two rank tabs for the best-rank group; every other grade shows
            // the tabs and hides it.
            if (this.bestRankGo)
            {
                this.bestRankGo.SetActive(currRankInfo.grade == 26);
            }

            if (this.myRankToggle && this.areaRankToggle)
            {
                this.myRankToggle.gameObject.SetActive(currRankInfo.grade != 26);
                this.areaRankToggle.gameObject.SetActive(currRankInfo.grade != 26);
            }
        }
    }

	/// <summary>
    /// 左上角状态的更新
    /// </summary>
    void UpdateLeftTimeState()
    {
        // Asks the manager for the current phase, its seconds left and the in-phase label texts.
        // Everything shown here derives from that phase and from whether the player has signed up.
        // The apply buttons appear only for players who have not signed up, outside the ended and
        // pre-award phases.
        uint time = 0;
        string timeLabelStr = string.Empty;
        string timeValueStr = string.Empty;
        FCompetitionMgr.Instance.GetLmTimeState(lmCfg, ref timeState, ref time, ref timeLabelStr, ref timeValueStr);
        bool isSigned = FCompetitionMgr.Instance.CheckIsSign(FCompetitionMgr.Instance.CurSelectLmID);
        // Example: a player who has not signed up, before sign-up opens, gets isShowApply true, so
        // only the gray apply button is shown and both match buttons are hidden. A signed-up
        // player in TimeBeforeMatchEnd gets isShowApply false, so the active match button is
        // shown.
        bool isShowApply = (isSigned) ? false : (timeState != LmTimeState.TimeMatchAlreadyEnd && timeState != LmTimeState.TimeBeforeAward);
        remainTime = time;
        // Counting stops in the ended phase and in TimeBeforeMatchDuanEnd. In the latter the value
        // label shows the manager's timeValueStr, not a countdown from this panel.
        remainTimeCoutIsEnd = timeState == LmTimeState.TimeMatchAlreadyEnd || timeState == LmTimeState.TimeBeforeMatchDuanEnd;

        if (this.timeBeforeStartGo)
        {
            // One countdown group covers the four "before something starts" phases, and its
            // caption is picked per phase below.
            this.timeBeforeStartGo.SetActive(timeState == LmTimeState.TimeBeforeSignStart || timeState == LmTimeState.TimeBeforeMatchStart || timeState == LmTimeState.TimeBeforeMatchDuanStart || timeState == LmTimeState.TimeBeforeAward);
            if (this.timeBeforeStartLabel)
            {
                switch (timeState)
                {
                    case LmTimeState.TimeBeforeSignStart:
                        this.timeBeforeStartLabel.text = FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_TIME_STATE_SIGN);
                        break;
                    case LmTimeState.TimeBeforeMatchStart:
                        this.timeBeforeStartLabel.text = FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_TIME_STATE_MATCH);
                        break;
                    case LmTimeState.TimeBeforeMatchDuanStart:
                        this.timeBeforeStartLabel.text = FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_TIME_STATE_MATCH_DUAN);
                        break;
                    case LmTimeState.TimeBeforeAward:
                        this.timeBeforeStartLabel.text = FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_TIME_STATE_AWARD);
                        break;
                }
            }
        }

        if (this.timeBeforeEndGo)
        {
            this.timeBeforeEndGo.SetActive(timeState == LmTimeState.TimeBeforeMatchEnd);
            if (this.timeBeforeEndLabel)
            {
                switch (timeState)
                {
                    case LmTimeState.TimeBeforeMatchEnd:
                        this.timeBeforeEndLabel.text = FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_TIME_END_AWARD);
                        break;
                }
            }
        }

        if (this.timeInMatchGo)
        {
            this.timeInMatchGo.SetActive(timeState == LmTimeState.TimeBeforeMatchDuanEnd);
            if (this.timeInMatchLabel)
            {
                this.timeInMatchLabel.text = timeLabelStr;
            }
            if (this.timeInMatchValue)
            {
                this.timeInMatchValue.text = timeValueStr;
            }
        }

        if (this.timeEndGo)
        {
            this.timeEndGo.SetActive(timeState == LmTimeState.TimeMatchAlreadyEnd);
            if (this.timeEndLabel)
            {
                this.timeEndLabel.text = FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_TIME_STATE_END);
            }
        }

        if (this.btnApply)
        {
            this.btnApply.SetActive(isShowApply && timeState != LmTimeState.TimeBeforeSignStart);
        }

        if (this.btnApplyGray)
        {
            this.btnApplyGray.SetActive(isShowApply && timeState == LmTimeState.TimeBeforeSignStart);
        }

        // For players who are not showing the apply buttons, the active match button appears only
        // in TimeBeforeMatchDuanEnd or TimeBeforeMatchEnd, and the gray match button appears in
        // every other phase.
        if (this.btnMatch && this.btnMatchGray)
        {
            this.btnMatch.SetActive(!isShowApply);

            this.btnMatch.SetActive(!isShowApply && (timeState == LmTimeState.TimeBeforeMatchDuanEnd || timeState == LmTimeState.TimeBeforeMatchEnd));
            this.btnMatchGray.SetActive(!isShowApply && timeState != LmTimeState.TimeBeforeMatchDuanEnd && timeState != LmTimeState.TimeBeforeMatchEnd);
        }

        // Writes the new countdown at once, so the label is right before the next Update tick.
        SetRemainTime((int)remainTime, this.timeBeforeStartValue, this.timeBeforeEndValue);
    }

    /// <summary>
    /// Shared click handler for both rank toggles. The clicked object becomes the current tab, and
    /// each toggle and list is switched on only when it matches that tab. Any other object passed
    /// in would leave both lists hidden.
    /// </summary>
    public void OnRankToggle(GameObject go)
    {
        this.curTabGo = go;

        if (this.myRankToggle)
        {
            this.myRankToggle.SetToggle(this.curTabGo == this.myRankToggleGo);
        }
        if (this.areaRankToggle)
        {
            this.areaRankToggle.SetToggle(this.curTabGo == this.areaRankToggleGo);
        }

        if (this.myRankListGo)
        {
            this.myRankListGo.SetActive(this.curTabGo == this.myRankToggleGo);
        }

        if (this.areaRankListGo)
        {
            this.areaRankListGo.SetActive(this.curTabGo == this.areaRankToggleGo);
        }
    }

    /// <summary>
    /// 排行数据更新,isMyRank=true我的排行数据的更新 =false区域排行数据的更新
    /// </summary>
    /// <param name="isMyRank"></param>
    public void UpdateRankInfo(bool isMyRank)
    {
        // The my-rank list is always taken from the manager. The area list triggers a fetch only
        // the first time it is found empty after enabling, so an empty server answer does not
        // cause repeated requests.
        if (isMyRank)
        {
            myRankListData = FCompetitionMgr.Instance.GetCurSelfRankList();
            this.RefreshRankScrollView(this.myRankScrollView, this.noMyRankDataShowGo, this.myRankListData, true);
        }
        else
        {
            areaRankListData = FCompetitionMgr.Instance.GetCurAreaRankList();
            if (!isGettedAreaRank)
            {
                if (areaRankListData == null || areaRankListData.Count == 0)
                {
                    isGettedAreaRank = true;
                    FCompetitionMgr.Instance.HandleGetAreaRanksReq(false);
                }
            }

            this.RefreshRankScrollView(this.areaRankScrollView, this.noAreaRankDataShowGo, this.areaRankListData, false);
        }
    }

    /// <summary>
    /// Binds a list to its scroll view, or shows the "no data" object when the list is null or
    /// empty. The start index comes from the clicked entry when returning from a player detail,
    /// then from the player's own row on the first my-rank display, and is finally pushed two rows
    /// further down.
    /// </summary>
    private void RefreshRankScrollView(FScrollView rankScrollView, GameObject noRankDataShowGo, List<CSLMRankTopItem> rankListData, bool isMyRank)
    {
        if (rankListData != null && rankListData.Count != 0)
        {
            if (rankScrollView)
            {
                rankScrollView.gameObject.SetActive(true);
                int index = 0;
                if (isReturnByPlayerDetail)
                {
                    // Uses the item id the player clicked before leaving for the detail screen, so
                    // the list reopens near that entry.
                    index = GetIndexByID(isMyRank ? FCompetitionMgr.Instance.ClickMyRankItemId : FCompetitionMgr.Instance.ClickAreaRankItemId, rankListData);
                }

                index = index < 0 ? 0 : index;
                if (isFirstShowMyRank && isMyRank)
                {
                    // Example: if the player's own id sits at row 10 of 50, index becomes 10, the
                    // flag is cleared so later refreshes keep their position, and GetAdjustIndex
                    // then turns the index into 12.
                    int tempIndex = this.GetIndexByID(FGlobalPlayerData.Instance.PlayerGid, rankListData);
                    if (tempIndex != -1)
                    {
                        index = tempIndex;
                        isFirstShowMyRank = false;
                    }
                }

                index = GetAdjustIndex(index, rankListData.Count - 1);

                if (isMyRank)
                {
                    rankScrollView.BindDataSource(rankListData.Count, this.UpdateMyRankItem, index);
                }
                else
                {
                    rankScrollView.BindDataSource(rankListData.Count, this.UpdateAreaRankItem, index);
                }
            }
            if (noRankDataShowGo)
            {
                noRankDataShowGo.SetActive(false);
            }
        }
        else
        {
            if (noRankDataShowGo)
            {
                noRankDataShowGo.SetActive(true);
            }
            if (rankScrollView)
            {
                rankScrollView.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the row whose ullRoleId matches the id. A null list or an id that is not present
    /// both give 0, the top row.
    /// </summary>
    private int GetIndexByID(ulong id, List<CSLMRankTopItem> list)
    {
        if (list == null)
        {
            return 0;
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].ullRoleId == id)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Moves the target two rows down, capped at the last row. Example: index 5 with maxIndex 20
    /// gives 7, index 19 gives 20, and a 3-item list with index 0 gives 2.
    /// </summary>
    private int GetAdjustIndex(int index, int maxIndex)
    {
        return (index + 2 > maxIndex) ? maxIndex : (index + 2);
    }

    /// <summary>
    /// Scroll view callback for a my-rank row. It reads the field list, so it depends on
    /// UpdateRankInfo having stored the same list it bound.
    /// </summary>
    public void UpdateMyRankItem(Transform tran, int index)
    {
        FCompetitionRankItem competitionRankItem = tran.GetComponent<FCompetitionRankItem>();
        if (null == competitionRankItem)
        {
            FFileLogger.LogError("FUICompetitionMainPanel::UpdateRankItem() competitionRankItem is null");
            return;
        }
        competitionRankItem.SetItemInfo(myRankListData[index], index, false);
    }

    /// <summary>
    /// Scroll view callback for an area-rank row; it passes true as the last argument where the
    /// my-rank callback passes false.
    /// </summary>
    public void UpdateAreaRankItem(Transform tran, int index)
    {
        FCompetitionRankItem competitionRankItem = tran.GetComponent<FCompetitionRankItem>();
        if (null == competitionRankItem)
        {
            FFileLogger.LogError("FUICompetitionMainPanel::UpdateRankItem() competitionRankItem is null");
            return;
        }
        competitionRankItem.SetItemInfo(areaRankListData[index], index, true);
    }


    /// <summary>
    /// 设置时间描述
    /// 大于一天按天数显示
    /// 小于一天返回格式：hh:mm:ss
    /// </summary>
    void SetRemainTime(int remainTime, UILabel remainTimelabel, UILabel remainTimeLabel2 = null)
    {
        // A negative value leaves both labels unchanged, so whatever they showed before stays
        // visible.
        if (remainTime < 0)
        {
            return;
        }

        string temp = string.Empty;

		// One day or more is shown as a whole day count through a pop-message template. Example:
		// 90000 seconds gives 90000 / 86400 = 1. Less than a day is shown as hh:mm:ss, so 3725
		// seconds becomes 01:02:05.
		if (remainTime / 86400 > 0)
        {
            temp = string.Format(FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.SYSMSG_1000005), remainTime / 86400);
        }
        else
        {
            temp = string.Format("{0:D2}", remainTime / 3600) + ":"
                + string.Format("{0:D2}", (remainTime % 3600) / 60) + ":"
                + string.Format("{0:D2}", (remainTime % 3600) % 60);
        }
        

        if (remainTimelabel)
        {
            remainTimelabel.text = temp;
        }

        if (null != remainTimeLabel2)
        {
            remainTimeLabel2.text = temp;
        }
    }

    public void BtnPreClicked()
    {
        FFEStateManager.Instance.ExitState();
    }

    /// <summary>
    /// Checks the server permission again, so a stale button state cannot open the armor screen.
    /// </summary>
    public void OnZhanJiaClick(GameObject go)
    {
        if (FGlobalMiscData.Instance.IsServerAllowArmor())
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEArmorSystemState));
        }
    }

    public void OnRecordClick(GameObject go)
    {

    }

    /// <summary>
    /// Replaces the current front-end state rather than stacking on it, so this panel's state is
    /// left.
    /// </summary>
    public void OnFightPrepareClick(GameObject go)
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));
    }

    /// <summary>
    /// 申请
    /// </summary>
    public void OnApplyClick(GameObject go)
    {
        FCompetitionMgr.Instance.HandleApplyCompetitionReq();
    }

    public void OnApplyGrayClick(GameObject go)
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_GRAY_APPLY));
    }

    /// <summary>
    /// 匹配
    /// </summary>
    public void OnMatchClick(GameObject go)
    {
        // Matching is refused, in order, if the low-power dialog needs showing, if not all armor
        // is equipped, or if the network delay is at or above the team PVE ban threshold; only the
        // delay case shows a tip here.
        if (FGlobalMiscData.Instance.CheckNeedShowLowPowerModeDialog())
            return;

        if (!ArmorDataSource.Instance.CheckAllEquiped()) return;
        if (FPVPManger.Instance.GetNetDelay() >= FTeamPVEMgr.Instance.netDelayBan)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.TEAM_BANNED2));
            return;
        }

        // Forces a fresh detail fetch the next time this panel is enabled, so win counts and grade
        // reflect the finished match. The PVP mode, sub-type and room type are set before the
        // match request is sent.
        FCompetitionMgr.Instance.needForceGetDetail = true;
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        FPVPManger.Instance.matchSubType = PVPMatchSubType.Match;
        FPVPManger.Instance.roomType = RoomType.PVPRoom;
        FCompetitionMgr.Instance.HandleMatchCompetitionReq(true);
    }

    /// <summary>
    /// The gray match button explains itself. In the pre-award and ended phases it gives the
    /// "competition ended" tip, and in any other phase the generic "cannot match now" tip.
    /// </summary>
    public void OnMatchGrayClick(GameObject go)
    {
        if (timeState == LmTimeState.TimeBeforeAward || timeState == LmTimeState.TimeMatchAlreadyEnd)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_TIME_STATE_END));
        }
        else
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int)POPMSG_ID.LM_GRAY_MATCH));
        }
    }


    /// <summary>
    /// 规则
    /// </summary>
    public void OnRuleClick(GameObject go)
    {
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel)
        {
            FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.Competition);
        }
    }

    /// <summary>
    /// 奖励
    /// </summary>
    public void OnAwardClick(GameObject go)
    {
        if (this.awardPanel)
        {
            this.awardPanel.Show();
        }
    }

    /// <summary>
    /// 更新倒计时
    /// </summary>
    void UpdateLMTimeState()
    {
        // Stops the countdown in the phases where UpdateLeftTimeState set the end flag; it stays
        // stopped until that method clears the flag.
        if (remainTimeCoutIsEnd)
        {
            return;//无变更
        }

        // Counts down in real time and redraws the labels. Once the time reaches zero it asks the
        // manager for the new phase, which also refreshes all buttons and reloads remainTime.
        if (remainTime > 0)
        {
            remainTime -= RealTime.deltaTime;
            SetRemainTime((int)remainTime, this.timeBeforeStartValue, this.timeBeforeEndValue);
        }
        else
        {
            UpdateLeftTimeState();
        }
    }

    /// <summary>
    /// 拖动刷新我的排行
    /// </summary>
    public void DragMyRanklRefreshCallBack()
    {
        // Clears the remembered clicked item, so the refreshed list is not scrolled back to an old
        // entry, then requests the self rank list with the refresh flag set.
        FCompetitionMgr.Instance.ClickMyRankItemId = 0;
        FCompetitionMgr.Instance.HandleGetMyRanksReq(true);
    }

	
	
    /// <summary>
    /// Pull-to-refresh for the area list: it clears the remembered area item, then requests the
    /// area ranks with the refresh flag set.
    /// </summary>
    public void DragAreaRanklRefreshCallBack()
    {
        FCompetitionMgr.Instance.ClickAreaRankItemId = 0;
		
        FCompetitionMgr.Instance.HandleGetAreaRanksReq(true);
    }

    /// <summary>
    /// 更新神级排行刷新时间
    /// </summary>
    public void UpdateGodRankRefreshTime()
    {
        // Counts down in real time and recomputes as soon as the value drops below zero, so both
        // sets of refresh labels always show the time to the next daily refresh.
        godRankRefreshRemainTime -= RealTime.deltaTime;
        if (godRankRefreshRemainTime < 0)
        {
            ResetGodRankRefreshRemainTime();
        }

        this.SetRemainTime((int)godRankRefreshRemainTime, this.areaRankRefreshUpLabel, this.areaRankRefreshDownLabel);
        this.SetRemainTime((int)godRankRefreshRemainTime, this.bestRankRefreshUpLabel, this.bestRankRefreshDownLabel);

    }

    /// <summary>
    /// 重置神级排行刷新时间
    /// </summary>
    void ResetGodRankRefreshRemainTime()
    {
        // Without a config the time is set to 0, which is shown as 00:00:00.
        if (this.lmCfg == null)
        {
            godRankRefreshRemainTime = 0;
            return;
        }

        // Builds the day start from the server time, shifted by eight hours as the existing
        // comment notes. Today's and tomorrow's refresh moments are that start, or the next day's
        // start, plus iFreshGodTime seconds.
        uint nowTime = FGlobalPlayerData.Instance.NowServerTime;//当前的时间

        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime nowdt = dt.AddSeconds(nowTime);//当前的时间

        //0点时间
        DateTime start_dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(nowdt.Year, nowdt.Month, nowdt.Day, 0, 0, 0));
        start_dt = start_dt.AddHours(-8f);//东八区
        //明日零点
        DateTime nextDayStart_dt = start_dt.AddDays(1);

        //今天刷新时间(服务器UTC时间，需要时区截取)
        DateTime todayRefresh_dt = start_dt.AddSeconds(lmCfg.iFreshGodTime);

        //明日刷新时间(服务器UTC时间，需要时区截取)
        DateTime nextDayRefresh_dt = nextDayStart_dt.AddSeconds(lmCfg.iFreshGodTime);


        // Picks today's refresh if it is still ahead, otherwise tomorrow's. Example: if
        // iFreshGodTime puts today's refresh two hours after now, the countdown becomes 7200
        // seconds.
        if (todayRefresh_dt > nowdt)
        {
            godRankRefreshRemainTime = (uint)(todayRefresh_dt - nowdt).TotalSeconds;
        }
        else
        {
            godRankRefreshRemainTime = (uint)(nextDayRefresh_dt - nowdt).TotalSeconds;
        }
    }
}
