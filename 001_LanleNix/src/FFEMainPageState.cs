/*
 * Runs the front-end main page: entry resets game-mode and challenge flags, then picks one of
 * three display paths from the stored page type. The EnterInit path fills a static queue of
 * startup steps. HandleInitProgress pops these steps one at a time until a step handler returns
 * true, and curProgress then holds that step. A POP_ACTOK event resets curProgress and carries on
 * with the steps still queued. When no step stops the walk, the main panel, side panels and avatar
 * are shown. OnFireEvent does nothing unless this state is the state manager's current state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;

public class FFEMainPageState : FFEStateBase
{
    public FFEMainPageState()
    {
    }

    /// <summary>
    /// Queue of startup steps still to run, consumed from the front by HandleInitProgress. It is
    /// static, so steps left over after a stop survive until the next resume. HandleEnterInit
    /// refills it, and the UIENTER_USAGE tutorial phase empties it.
    /// </summary>
    [HideInInspector]
    public static List<EInitProgress> listProgress = new List<EInitProgress>();
    /// <summary>
    /// The step that last stopped the queue walk. None means no step is pending and the walk may
    /// continue. It is static, so it is shared with every instance of this state.
    /// </summary>
    public static EInitProgress curProgress = EInitProgress.None;

    /// <summary>
    /// Declaration order here does not set run order; the Add calls in HandleEnterInit do.
    /// </summary>
    public enum EInitProgress : int
    {
        None,
        PopPveTeamReconnect,
        PopUI,
        Story,
        Tutorial,
        Notice,
        YeasFestival,
        SpringFestival,
        WeekSign,
        MonthSign,
        ChlgRankAward,
        MultPVERankAward,
        NewTitle,
        CancelCode,
        ExitGameType,
    }

    /// <summary>
    /// Stored as an int in FGlobalMiscData.MainPageType and cast back in SetShowType, so these
    /// values must keep their positions (0, 1, 2).
    /// </summary>
    public enum EShowType : int
    {
        MainMenu,
        Active,
        EnterInit,
    }

    /// <summary>
    /// Returns false only when the HUD is missing, and the game-mode flags are already reset by
    /// then. paramEnter, when given, must unbox to int and overrides the stored page type before
    /// SetShowType reads it.
    /// </summary>
    public override bool OnEnter()
    {
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.None;
        FGlobalMiscData.Instance.isFreeMoveMode = false;

        if (null == FFrontEndHUD.Instance)
        {
            FFileLogger.Log("Error MainPageState");
            return false;
        }
        if (paramEnter != null)
        {
            FGlobalMiscData.MainPageType = (int)paramEnter;
        }

        // Hidden up front so the Active path leaves it hidden. The MainMenu path and a finished
        // queue walk show it again through ShowMainPagePanel.
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);

        SetShowType();
        // 挑战模式
        FChallengeManager.Clear();
        FLansquenetManager.Instance.ClearLansInfo();
        FChallengeManager.IsChlging = false;

        // 周年庆活动
        FFestivalManager.IsFestivaling = false;

        return true;
    }

    /// <summary>
    /// Hides the main page group, then the task, goal and chat panels, each only if it exists.
    /// Nothing is hidden when the HUD is gone.
    /// </summary>
    public override void OnExit()
    {
        if (null == FFrontEndHUD.Instance)
        {
            FDebug.Log("Error MainPageState OnExit");
            return;
        }

        HideMainPagePanel();
        if (FFrontEndHUD.Instance._taskSysPanel != null)
        {
            FFrontEndHUD.Instance._taskSysPanel.Hide();
        }

        if (FFrontEndHUD.Instance._newerGoalSys != null)
        {
            FFrontEndHUD.Instance._newerGoalSys.Hide();
        }

        if (FFrontEndHUD.Instance._chatPanel)
        {
            FFrontEndHUD.Instance._chatPanel.Hide();
        }
    }

    /// <summary>
    /// An int outside the three EShowType values matches no case, so nothing is shown and no
    /// requests are sent.
    /// </summary>
    private void SetShowType()
    {
        switch ((EShowType)FGlobalMiscData.MainPageType)
        {
            case EShowType.MainMenu:
                {
                    ShowMainPagePanel();
                    HandleMainMenuType();
                }
                break;
            case EShowType.Active:
                {
                    HandleActiveType();
                }
                break;
            case EShowType.EnterInit:
                HandleEnterInit();
                break;
        }
    }

    /// <summary>
    /// Writes MainMenu back to the page type, which lets HandleInitProcessRefresh proceed later. It
    /// then sends the tips config, weapon exchange and rank refresh requests.
    /// </summary>
    private void HandleMainMenuType()
    {
        FGlobalMiscData.MainPageType = (int)EShowType.MainMenu;

        // idip
        FGameRoot.Instance.idipTipsMgr.HandleIDIPTipsCfgReq();

        // 武器养成   
        FWeaponUtil.Instance.OnOtherReqDaliyExchangeInfo(0);

        // 周连胜排行榜
        FRankManager.Instance.UpdateSelfAreaChgleRank();

        // 周pvp排行
        FRankManager.Instance.UpdateSelfAreaPVPRank();
        FRankManager.Instance.UpdateSelfAreaFreePVPRank();
        // 周组队PVE排名
        FRankManager.Instance.UpdateSelfAreaMultPVERank();

        // 好友争锋0收入排行榜
        FRankManager.Instance.UpdateZeroIncomeFriendRank();

        // Each tutorial tip is either shown or destroyed by its flag, so a tip from an earlier
        // entry does not linger when its flag is off.
        if (FGlobalMiscData.Instance.IsShowUITutorialTips)
        {
            FFrontEndHUD.Instance.mainPagePanel.ShowTutorialTips();
        }
        else
        {
            FFrontEndHUD.Instance.mainPagePanel.DestroyTutorialTips();
        }

        if (FGlobalMiscData.Instance.IsShowUIFreeMoveTutorialTips)
        {
            FFrontEndHUD.Instance.mainPagePanel.ShowTutorialFreeMoveNewTips();
        }
        else
        {
            FFrontEndHUD.Instance.mainPagePanel.DestroyTutorialFreeMoveNewTips();
        }
    }

    /// <summary>
    /// Sets the page type back to MainMenu so the next entry takes the normal path, but does not
    /// show the main panel itself. The reset happens before the login check, so it holds even when
    /// loginRetInfo is null.
    /// </summary>
    private void HandleActiveType()
    {
        FGlobalMiscData.MainPageType = (int)EShowType.MainMenu;

        if (MSDK.Instance.loginRetInfo == null)
        {
            FFileLogger.Log("[FChannelPanel]::SetPR3ChnList loginRetInfo is null!");
            return;
        }
        // QQ and Weixin logins keep the left-top panel hidden; Guest and any other platform leave
        // it as OnEnter set it.
        switch (MSDK.Instance.loginRetInfo.platform)
        {
            case PlatformType.Guest:
                break;
            case PlatformType.QQ:
                FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
                break;
            case PlatformType.Weixin:
                FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
                break;
        }
    }

    /// <summary>
    /// The Add order is the run order. For example, WeekSign and MonthSign run before Notice, and
    /// ExitGameType always runs last.
    /// </summary>
    private void HandleEnterInit()
    {
        listProgress.Clear();
        listProgress.Add(EInitProgress.PopPveTeamReconnect);
        listProgress.Add(EInitProgress.PopUI);
        listProgress.Add(EInitProgress.Story);
        listProgress.Add(EInitProgress.Tutorial);
        listProgress.Add(EInitProgress.WeekSign);
        listProgress.Add(EInitProgress.MonthSign);
        listProgress.Add(EInitProgress.ChlgRankAward);
        listProgress.Add(EInitProgress.MultPVERankAward);
        listProgress.Add(EInitProgress.NewTitle);
        listProgress.Add(EInitProgress.Notice);
        listProgress.Add(EInitProgress.YeasFestival);
        listProgress.Add(EInitProgress.SpringFestival);
        listProgress.Add(EInitProgress.CancelCode);
        listProgress.Add(EInitProgress.ExitGameType);

        // Must run before HandleInitProcessRefresh. It changes the page type from EnterInit (2) to
        // MainMenu (0), and the refresh only walks the queue when the type is MainMenu. Without
        // it, the queue would never start.
        HandleMainMenuType();
        HandleInitProcessRefresh();
    }

    /// <summary>
    /// Every listener is attached with AttachListenerNow except UI_ENTERED, which uses
    /// AttachListenerNext. DetachEvent removes all eight with DetachListenerNow.
    /// </summary>
    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.IDIPBackInfo);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.POP_ACTOK);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.IDIP_HP);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FRIEND_HEALTH_NTF);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.ShareSuccess);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FestivalOpenEvt);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FestivalEndEvt);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.UI_ENTERED);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.IDIPBackInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.POP_ACTOK);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.IDIP_HP);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FRIEND_HEALTH_NTF);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ShareSuccess);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FestivalOpenEvt);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FestivalEndEvt);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UI_ENTERED);
    }

    /// <summary>
    /// Events are dropped when the current state is not exactly FFEMainPageState. The check
    /// compares exact types, so a subclass does not pass. The return value is false on every path.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        if (FFEStateManager.Instance == null)
        {
            return false;
        }

        FFEStateBase state = FFEStateManager.Instance.GetCurrentState();
        if (state == null || state.GetType() != typeof(FFEMainPageState))
        {
            return false;
        }
        switch (key)
        {
            case FEventDefine.IDIPBackInfo:
                {
                    FGameRoot.Instance.idipTipsMgr.HandleIDIPTipsCfgReq();
                    break;
                }
            case FEventDefine.POP_ACTOK:
                {
                    // This is the resume point for the startup queue. It clears curProgress and
                    // runs the next queued steps; OnCancelCodeOk fires it after the cancel-code
                    // popup.
                    HandleInitProcessRefresh();
                    break;
                }
            case FEventDefine.IDIP_HP:
                {
                    // Refreshes the login gift panel only while it exists and is active.
                    if (FFrontEndHUD.Instance._loginGiftPanel && FFrontEndHUD.Instance._loginGiftPanel.gameObject.activeSelf)
                    {
                        FFrontEndHUD.Instance._loginGiftPanel.RefreshIDIP();
                    }
                    break;
                }
            case FEventDefine.FRIEND_HEALTH_NTF:
                {
                    // The check reads the backing field _mainPagePanel, but the refresh call goes
                    // through the mainPagePanel property.
                    if (FFrontEndHUD.Instance._mainPagePanel)
                    {
                        FFrontEndHUD.Instance.mainPagePanel.RefreshRankFriendHealthTime();
                    }

                    break;
                }
            case FEventDefine.ShareSuccess:
                {
                    // Re-checks sharing only while the rank award panel is visible and the share
                    // manager's current panel is the weekly account one.
                    if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.ChgleRankAwardPanel != null && FFrontEndHUD.Instance.ChgleRankAwardPanel.gameObject.activeSelf == true
                        && FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.WEEKACOUNT)
                    {
                        FFrontEndHUD.Instance.ChgleRankAwardPanel.CheckIsShowShare();
                    }
                }
                break;
            // Opening and ending a festival both refresh the festival button and its red dot the
            // same way.
            case FEventDefine.FestivalOpenEvt:
            case FEventDefine.FestivalEndEvt:
                {
                    if (FFrontEndHUD.Instance._mainPagePanel)
                    {
                        FFrontEndHUD.Instance._mainPagePanel.RefreshFestivalBtnShow();
                        FFrontEndHUD.Instance._mainPagePanel.RefreshFestivalDotShow();
                    }
                }
                break;
            case FEventDefine.UI_ENTERED:
                if (FFrontEndHUD.Instance._mainPagePanel != null)
                {
                    FFrontEndHUD.Instance._mainPagePanel.SetAlarmShow();
                }
                break;
            default:      
                break;
        }

        return false;
    }

    //  刷新主界面初始化处理
    private void HandleInitProcessRefresh()
    {
        curProgress = EInitProgress.None;
        if (FGlobalMiscData.MainPageType == (int)EShowType.MainMenu)
        {
            HandleInitProgress();
        }
    }

    //根据当前流程，设置界面显示处理
    private void HandleInitProgress()
    {
        // Within this class the method is only called right after curProgress is set to None, so
        // here an empty queue is what leads to just showing the main panel.
        if (listProgress.Count <= 0 || curProgress != EInitProgress.None)
        {
            ShowMainPagePanel();
            FFileLogger.Log("FFEMainPageState::HandleInitProgress() curProgress:" + curProgress + " listProgress.Count:" + listProgress.Count);
            return;
        }
        
        bool hasProgress = false;
        // The count is read once and each pass removes the front item, so the loop runs at most
        // that many times. The step is removed before its handler runs, so a step that stops the
        // walk is not repeated on resume. For example, from the full queue of 14: if the PVE
        // reconnect step returns false and PopUI returns true, the loop stops with 12 steps left
        // and curProgress set to PopUI.
        for (int i = 0, cnt = listProgress.Count; i < cnt; ++i)
        {
            curProgress = listProgress[0];
            listProgress.RemoveAt(0);
            switch (curProgress)
            {
                case EInitProgress.PopPveTeamReconnect:
                    hasProgress = HandlePopPVeTeamReconnectUI();
                    break;
                case EInitProgress.PopUI:
                    hasProgress = HandlePopUI();
                    break;
                case EInitProgress.Story:
                    hasProgress = HandleStory();
                    break;
                case EInitProgress.Tutorial:
                    hasProgress = HandleTutorial();
                    break;
                case EInitProgress.Notice:
                    hasProgress = HandleNotice();
                    break;
                case EInitProgress.YeasFestival:
                    hasProgress = HandleYearFestival();
                    break;
                case EInitProgress.SpringFestival:
                    hasProgress = HandleSpringFestival();
                    break;
                case EInitProgress.WeekSign:
                    hasProgress = HandleWeekSign();
                    break;
                case EInitProgress.MonthSign:
                    hasProgress = HandleMonthSign();
                    break;
                case EInitProgress.ChlgRankAward:
                    hasProgress = HandleChlgRankAward();
                    break;
                case EInitProgress.MultPVERankAward:
                    hasProgress = HandleMultPVERankAward();
                    break;
                case EInitProgress.NewTitle:
                    hasProgress = HandleNewTitle();
                    break;
                case EInitProgress.CancelCode:
                    hasProgress = HandleCancelCodePanel();
                    break;
                case EInitProgress.ExitGameType:
                    hasProgress = HandleExitGameType();
                    break;
            }

            // A step that opened nothing resets curProgress so the walk moves on to the next step.
            if (!hasProgress)
            {
                curProgress = EInitProgress.None;
            }
            else
            {
                FFileLogger.Log("FFEMainPageState::HandleInitProgress() curProgress:" + curProgress);
                break;
            }
        }

        // Reached as None only when every handler tried returned false. A step that returns true
        // stops the walk without showing the main panel here; some handlers show it themselves.
        if (curProgress == EInitProgress.None)
        {
            ShowMainPagePanel();
        }
    }

    /// <summary>
    /// Opens the PVE team reconnect windows when a reconnect is waiting and the feature is on.
    /// Otherwise it sets handlePopUIEnd to true and lets the walk continue.
    /// </summary>
    private bool HandlePopPVeTeamReconnectUI()
    {
        if (FMultiPVEConnectMgr.Instance.isWaitPopPveTeamReconnectUI && FMultiPVEConnectMgr.Instance.FUNC_PVE_TEAM_RECONNECT_ENABLE)
        {
            FMultiPVEConnectMgr.Instance.ShowMultiPveReconnectWins();
            return true;
        }
        else
        {
            FMultiPVEConnectMgr.Instance.handlePopUIEnd = true;
            FFileLogger.Log("FGameRoot::HandlePopPVeTeamReconnectUI() set FMultiPVEConnectMgr.Instance.handlePopUIEnd to true");
        }
        return false;
    }
    //  处理各种弹框
    private bool HandlePopUI()
    {
        FGameRoot.Instance.popUIMgr.Enable();
        FGameRoot.Instance.popUIMgr.Update();
        return true;
    }
    //  剧情对话
    private bool HandleStory()
    {
        if (FGlobalMiscData.ProgressInfo.IsLevelStoryShow(false, FGlobalMiscData.ProgressInfo.CurLevelID))
        {
            HideMainPagePanel();
            FFrontEndHUD.Instance.storyPanel.gameObject.SetActive(true);
            FFrontEndHUD.Instance.storyPanel.ShowStory(FGlobalMiscData.ProgressInfo.CurLevelID);
            return true;
        }
        return false;
    }
    //  新手教程
    private bool HandleTutorial()
    {
        if (FGlobalMiscData.TutorialPhase < TutorialPhase.TUTORIAL_MAX)
        {
            FFileLogger.Log("[FFEMainPageState]:HandleTutorial Phase=" + FGlobalMiscData.TutorialPhase + " Disabel=" + FGlobalMiscData.TutorialDisabled);
        }
        // In the PVE inner wait phase the tutorial is marked disabled, which sends control to the
        // else branch. There HandleTutorialBranch loads the prefab and sets the flag back to
        // false.
        if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PVEINNERWAIT)
        {
            FGlobalMiscData.TutorialDisabled = true;
        }
        if (!FGlobalMiscData.TutorialDisabled && FGlobalMiscData.TutorialPhase != TutorialPhase.TUTORIAL_END)
        {
            if (FGlobalMiscData.TutorialPhase != TutorialPhase.TUTORIAL_END)
            {
                // In the UIENTER_USAGE phase the main page is hidden and the rest of the queue is
                // dropped, so no later startup step runs after this tutorial.
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.UIENTER_USAGE)
                {
                    HideMainPagePanel();

                    listProgress.Clear();
                    FGlobalMiscData.TutorialPhase = TutorialPhase.UIENTER_USAGE;
                }
                else
                {
                    ShowMainPagePanel();
                }

                // Clears the state manager's data and sets the tutorial status to PROCESSING
                // before loading the prefab.
                FFEStateManager.Instance.ClearData();
                FGlobalMiscData.TutorialStatus = TutorialStatus.PROCESSING;

                FLoadReq req = FResourceMgr.CreateLoadReq(FDefaultValues.Instance.GetString("DefaultTutorialPrefab"), ELoadResType.Default);
                FResourceMgr.Instance.Load(req, false);
                if (req != null && req.asset != null)
                {
                    // Any existing child named Tutorial is destroyed before a new one is made, so
                    // only one Tutorial child is kept.
                    Transform tutorial = this.transform.FindChild("Tutorial");
                    if (tutorial != null)
                    {
                        GameObject.DestroyObject(tutorial.gameObject);
                    }

                    GameObject newTutorial = GameObject.Instantiate(req.asset) as GameObject;
                    newTutorial.transform.parent = this.transform;
                    newTutorial.name = "Tutorial";

                    // Clears the exit-game type and the UI tutorial tip, so the ExitGameType step
                    // does no navigation while the tutorial runs.
                    FGlobalMiscData.Instance.ExitGameType = EExitGameType.None;
                    FGlobalMiscData.Instance.IsShowUITutorialTips = false;
                    FFrontEndHUD.Instance.mainPagePanel.DestroyTutorialTips();
                }
                else
                {
                    FFileLogger.LogError("[FFELoginState]: HandleLoginLogicProcess Initalize Tutorial Mode is Failed!");
                    FFileLogger.LogError("[FFELoginState]: HandleLoginLogicProcess Tutorial path=" + FDefaultValues.Instance.GetString("DefaultTutorialPrefab"));
                    // When the tutorial prefab fails to load, an OK popup is shown, and its
                    // callback OnTutorialError resumes the queue.
                    FPopMsgMgr.Instance.Show(
                        FTableMgr.Instance.GetPopMsgStr(700027),
                        POPMSG_TYPE.OK,
                        string.Empty,
                        OnTutorialError);
                }

            }
            return true;
        }
        else
        {
            HandleTutorialBranch();

            // This compares enum values, so every phase ordered at or before TUTORIAL_PVP shows
            // the main page and stops the walk.
            if (FGlobalMiscData.TutorialPhase <= TutorialPhase.TUTORIAL_PVP)
            {
                ShowMainPagePanel();
                FFEStateManager.Instance.ClearData();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Marks the tutorial as disabled, done and ended, then resumes the queue. The Tutorial step
    /// was already removed from the queue, so the walk goes on to WeekSign.
    /// </summary>
    private void OnTutorialError(bool isConfirmed)
    {
        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.DONE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_END;
        HandleInitProcessRefresh();
    }

    /// <summary>
    /// Only acts on the listed wait phases while the tutorial is disabled. It creates the Tutorial
    /// child only if none exists; HandleTutorial, by contrast, replaces an existing one.
    /// </summary>
    private void HandleTutorialBranch()
    {
        if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYGRENADESWAIT ||
            FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT ||
            FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT ||
            FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT ||
            FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WAITGRENADES ||
            FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_FOCUSATTACKWAIT ||
            FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_HEALSKILLWAIT ||
            FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_RPGSKILLWAIT ||
            FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PVEINNERWAIT)
        {
            if (FGlobalMiscData.TutorialDisabled)
            {
                FLoadReq req = FResourceMgr.CreateLoadReq(FDefaultValues.Instance.GetString("DefaultTutorialPrefab"), ELoadResType.Default);
                FResourceMgr.Instance.Load(req, false);
                if (req != null && req.asset != null && this.transform.FindChild("Tutorial") == null)
                {
                    GameObject newTutorial = GameObject.Instantiate(req.asset) as GameObject;
                    newTutorial.transform.parent = this.transform;
                    newTutorial.name = "Tutorial";
                }
                // Sets TutorialDisabled back to false, undoing what HandleTutorial set for this
                // same phase.
                if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PVEINNERWAIT)
                {
                    FGlobalMiscData.TutorialDisabled = false;
                }
            }
        }
    }

    /// <summary>
    /// isNotice is set before the panel opens, so the notice appears at most once while that flag
    /// stays true. It is skipped when active web is disabled or the Apple review flag is set.
    /// </summary>
    private bool HandleNotice()
    {
        //公告优先于新春活动
        if (!FGlobalMiscData.Instance.isNotice && !FGlobalMiscData.Instance.isDisableActiveWeb && !FGlobalMiscData.Instance.isAppleReview)
        {
            FGlobalMiscData.Instance.isNotice = true;

            if (AmsManager.isUseNewNoticePanel)
            {
                AmsNoticePanelMgr.Instance.ShowNoticePanel();
            }
            else
            {
                FFrontEndHUD.Instance.noticePanel.ShowPanel();
            }
            ShowMainPagePanel();
            return true;
        }
        return false;
    }

    //年度活动
    private bool HandleYearFestival()
    {
        if (FTutorialManager.Instance.IsIntutorial())
        {
            return false;
        }
        FestivalStage festivalStage = FYearFestivalMgr.Instance.GetYearFestivalStage();
        if (festivalStage == FestivalStage.InvalidOrEnd)
        {
            return false;
        }
        if (((festivalStage == FestivalStage.One && !FGlobalMiscData.IsYearFestivalOneOpened)
            || (festivalStage == FestivalStage.Two && !FGlobalMiscData.IsYearFestivalTwoOpened)
            || (festivalStage == FestivalStage.Three && !FGlobalMiscData.IsYearFestivalThreeOpened))
            && FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) != FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FYearFestivalMgr.Instance.OpenYearActPanel(festivalStage);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Skipped during a tutorial, and once springPanelShowed is true. It opens only while the
    /// festival is open and some spring gift is still unclaimed.
    /// </summary>
    private bool HandleSpringFestival()
    {

        if (FTutorialManager.Instance.IsIntutorial())
        {
            return false;
        }
        if (!FSpringFestivalMgr.Instance.springPanelShowed)
        {
            if (FSpringFestivalMgr.Instance.IsSpringFestivalOpen() && !FGlobalMiscData.IsSpringGiftAllGet)
            {
                FSpringFestivalMgr.Instance.ShowSpringPanel();
                return true;
            }
        }

        return false;
    }

    //周签到
    private bool HandleWeekSign()
    {
        if (FGameRoot.Instance.loginMgr.weekSignData != null
            && FGameRoot.Instance.loginMgr.weekSignData.iReceived == 0
            && FGameRoot.Instance.loginMgr.weekSignData.iLoginDay >= 1
            && FGameRoot.Instance.loginMgr.weekSignReward != null)
        {
            FFrontEndHUD.Instance.loginGiftPanel.Show();
            ShowMainPagePanel();
            return true;
        }

        return false;
    }

    //月签到
    private bool HandleMonthSign()
    {
        if (FGameRoot.Instance.loginMgr.monthSignInfo != null
            && FGameRoot.Instance.loginMgr.IsMonthSignToday != 1
            && FGameRoot.Instance.loginMgr.IsShowMonthSign == false)
        {
            FGameRoot.Instance.loginMgr.IsShowMonthSign = true;
            FFrontEndHUD.Instance.uiMonthAwardPanel.ShowPanel();
            ShowMainPagePanel();
            return true;
        }
        return false;
    }
    //排行榜周奖励
    private bool HandleChlgRankAward()
    {
        if (FRankManager.Instance.IsShowChgleRankAward == true)
        {
            ShowMainPagePanel();
            FFrontEndHUD.Instance.ChgleRankAwardPanel.Show(true);
            return true;
        }
        return false;
    }
    //联机PVE排行榜周奖励
    private bool HandleMultPVERankAward()
    {
        if (FRankManager.Instance.IsShowMultPVERankAward == true)
        {
            ShowMainPagePanel();
            FFrontEndHUD.Instance.ChgleRankAwardPanel.Show(false);
            return true;
        }
        return false;
    }
    //新称号获取
    private bool HandleNewTitle()
    {
        List<int> titleList = FTitleManager.Instance.GetAllTitleList();
        for (int i = 0; i < titleList.Count; ++i)
        {
            // 新解锁的先提示
            if (!FTitleManager.Instance.IsNewTipsTitleByID(titleList[i]))
            {
                continue;
            }
            FTitleManager.Instance.SetNewTipsTitleByID(titleList[i]);
            FTitleManager.Instance.RefreshAllTitleNewState();
            if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.titleGetViewBoxPanel)
            {
                FFrontEndHUD.Instance.titleGetViewBoxPanel.SetData(titleList[i]);
                FFrontEndHUD.Instance.titleGetViewBoxPanel.Show(true);
                return true;
            }
            return false;
        }
        return false;
    }
    //取消兑换码
    private bool HandleCancelCodePanel()
    {
        if (FTreasureCodeManager.Instance == null)
        {
            return false;
        }

        SecondCodeState secCodeState = FTreasureCodeManager.Instance.GetSecCodeState();
        if (secCodeState == SecondCodeState.CancelingCode && !FTreasureCodeManager.Instance.isOpenTipsCancelPanel)
        {
            FPopMsgMgr.Instance.Show(
                         FTableMgr.Instance.GetPopMsgStr(700643),
                         POPMSG_TYPE.OK,
                         string.Empty,
                         OnCancelCodeOk);

            FTreasureCodeManager.Instance.isOpenTipsCancelPanel = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fires POP_ACTOK synchronously whatever isConfirmed is, so closing the popup always resumes
    /// the startup queue.
    /// </summary>
    public void OnCancelCodeOk(bool isConfirmed)
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.POP_ACTOK);
    }

    // 处理大厅返回游戏流程
    private bool HandleExitGameType()
    {
        FFileLogger.Log("FFEMainPageState::HandleExitGameType() ExitGameType:" + FGlobalMiscData.Instance.ExitGameType);
        // 进入主界面直接结束流程
        if (FGlobalMiscData.Instance.ExitGameType == EExitGameType.None ||
            FGlobalMiscData.Instance.ExitGameType == EExitGameType.PlayAgain ||
            FGlobalMiscData.Instance.ExitGameType == EExitGameType.EnterMode)
        {
            FFEStateManager.Instance.ClearData();
            return false;
        }

        // Kinds that navigate fall through to reset ExitGameType and return true, which keeps the
        // main page hidden. OpenRanking and a closed multi PVE return false early and leave
        // ExitGameType as it was. Kinds not listed here still get the reset and true, with no
        // navigation.
        switch (FGlobalMiscData.Instance.ExitGameType)
        {
            case EExitGameType.EnterLevel:
            case EExitGameType.PlayLevelAgain:
            case EExitGameType.UpgradeWeapon:
            case EExitGameType.UpgradeLansquenet:
            case EExitGameType.UpgradeBazooka:
            case EExitGameType.UpgradeCarrier:
                {
                    FFEStateManager.Instance.RollBack(typeof(FFELevelSelectState));
                }
                break;
            case EExitGameType.EnterChlg:
            case EExitGameType.PlayChlgAgain:
                {
                    // The exit kind is saved on the challenge manager before rolling back.
                    // IsChlgNormal then decides between the challenge state and the challenge
                    // fight state.
                    FChallengeManager.lastExitGameType = FGlobalMiscData.Instance.ExitGameType;
                    if (FGlobalMiscData.Instance.IsChlgNormal())
                    {
                        FFEStateManager.Instance.RollBack(typeof(FFEChallengeState));
                    }
                    else
                    {
                        FFEStateManager.Instance.RollBack(typeof(FFEChlgFightState));
                    }
                }
                break;
            // 新离岛进入
            case EExitGameType.EnterNewChlg:
            case EExitGameType.PlayNewChlgAgain:
                {
                    // The Unity object check guards only the saved exit kind; the rollback happens
                    // either way.
                    if (FChallengeNewManager.Instance)
                    {
                        FChallengeNewManager.Instance.lastExitGameType = FGlobalMiscData.Instance.ExitGameType;
                    }
                    if (FGlobalMiscData.Instance.IsChlgNormal())
                    {
                        FFEStateManager.Instance.RollBack(typeof(FFEChallengeNewState));
                    }
                    else
                    {
                        FFEStateManager.Instance.RollBack(typeof(FFEChlgFightState));
                    }
                }
                break;

            case EExitGameType.EnterPVP:
            case EExitGameType.PlayPVPAgain:
                {
                    FFEStateManager.Instance.RollBack(typeof(FFEPVPEntranceState));
                }
                break;

            case EExitGameType.ReturnPVPFriendTeamPanel:
                {
                    FFEStateManager.Instance.ResetState(typeof(FPVPUIRoomteamState));
                }
                break;
            case EExitGameType.ReturnTeamPVEFriendTeamPanel:
                {
                    FFEStateManager.Instance.ResetState(typeof(FPVETeamMemberPanelState));
                }
                break;

            case EExitGameType.PlayerRoomGameAgain:
                {
                    FFEStateManager.Instance.RollBack(typeof(FPVPUICreateRoomPanelState));
                }
                break;
            case EExitGameType.OpenDailyTask:
                {
                    // Room data and PVP data are cleared before switching to the task state. The
                    // match connection is dropped only if it is not already disconnected.
                    FPVPManger.Instance.RoomMgr.ClearRoomData();
                    FPVPManger.Instance.ResetPvpData(false, true);
                    FFEStateManager.Instance.ResetState(typeof(FFETaskSysState));
                    if (FMatchGCPConnection.Instance.GetNetState() != NetState.Disconnected)
                    {
                        FPVPManger.Instance.JoinManager.DisconnectPVPServer();
                    }
                }
                break;
            case EExitGameType.OpenRanking:
                {
                    return false;
                }
            case EExitGameType.EnterTeamPVE:
            case EExitGameType.PlayTeamPVEAgain:
                {
                    // When multi PVE is closed, false is returned with ExitGameType still set, and
                    // the main page is shown.
                    if (FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState())
                    {
                        return false;
                    }
                    FFEStateManager.Instance.RollBack(typeof(FPVETeamEntrancePanelState));
                }
                break;
            case EExitGameType.EnterFestival:
            case EExitGameType.FestivalUpgradeWeapon:
            case EExitGameType.FestivalUpgradeLansquenet:
                {
                    FFEStateManager.Instance.RollBack(typeof(FFEFestivalBattleNewState));
                }
                break;
            case EExitGameType.Competition:
                {
                    FFEStateManager.Instance.ResetState(typeof(FFECompetitionState));
                    if (FMatchGCPConnection.Instance.GetNetState() != NetState.Disconnected)
                    {
                        FPVPManger.Instance.JoinManager.DisconnectPVPServer();
                    }
                }
                break;
            case EExitGameType.Bounty:
                {
                    FFEStateManager.Instance.ResetState(typeof(FFECompetitionTotalState));
                    if (FMatchGCPConnection.Instance.GetNetState() != NetState.Disconnected)
                    {
                        FPVPManger.Instance.JoinManager.DisconnectPVPServer();
                    }
                }
                break;
            case EExitGameType.OpenAchievePanel:
                {
                    // Without an achievement panel nothing happens, but ExitGameType is still
                    // reset and true is returned.
                    if (FFrontEndHUD.Instance.achievementPanel)
                    {
                        FFrontEndHUD.Instance.achievementPanel.curShowType = 0;
                        FFrontEndHUD.Instance.achievementPanel.isFriend = false;
                        FFEStateManager.Instance.ResetState(typeof(FFEAchievementState));
                    }
                }
                break;
            case EExitGameType.EnterExpedition:
            case EExitGameType.PlayExpeditionAgain:
            case EExitGameType.UpgradeWeaponExpt:
            case EExitGameType.UpgradeLansquenetExpt:
                {
                    FFEStateManager.Instance.RollBack(typeof(FFELevelExpeditionState));
                }
                break;
        }

        // Reset so that a later walk of the queue does not repeat the same navigation.
        FGlobalMiscData.Instance.ExitGameType = EExitGameType.None;
        return true;
    }

    /// <summary>
    /// Checks each backing field before hiding its part, and does nothing at all when the HUD is
    /// null.
    /// </summary>
    private void HideMainPagePanel()
    {
        if (null == FFrontEndHUD.Instance)
        {
            return;
        }
        if (null != FFrontEndHUD.Instance._mainPagePanel)
        {
            FFrontEndHUD.Instance._mainPagePanel.gameObject.SetActive(false);
        }

        if (FFrontEndHUD.Instance._leftTopPanel)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance._leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.SetActiveState(false);
        }
        if (FFrontEndHUD.Instance._uiShowCharacterCtrl != null)
        {
            FFrontEndHUD.Instance._uiShowCharacterCtrl.HideCharacter();
        }
    }

    /// <summary>
    /// Activates only parts that are currently inactive. The displayed character is the equipped
    /// avatar, or DEFAULT_AVATAR_ID when no avatar info is returned.
    /// </summary>
    private void ShowMainPagePanel()
    {
        if (null == FFrontEndHUD.Instance)
        {
            return;
        }
        if (null != FFrontEndHUD.Instance.mainPagePanel &&
            !FFrontEndHUD.Instance.mainPagePanel.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance.mainPagePanel.gameObject.SetActive(true);
        }
        if (null != FFrontEndHUD.Instance.leftTopPanel &&
            !FFrontEndHUD.Instance.leftTopPanel.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        }
        if (null != FFrontEndHUD.Instance.leftBottomPanel &&
            !FFrontEndHUD.Instance.leftBottomPanel.gameObject.activeSelf)
        {
            FFrontEndHUD.Instance.leftBottomPanel.SetActiveState (true );
        }
        if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
        {
            SkinOne avatar = StorageModule.Instance.GetEquipAvatarInfo();
            if (avatar == null)
            {
                FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Left, FGlobalPlayerData.DEFAULT_AVATAR_ID);
            }
            else
            {
                FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Left, avatar.iAvatarID);
            }
        }
    }
}
