/*
 * Holds client-wide state behind one lazily created instance, together with static helpers. The
 * state covers the current game mode and where an exit leads, tutorial progress, server feature
 * switches, timing of loading, play and pauses, and many small settings kept in PlayerPrefs.
 * EnterGameInner and ExitGameInner drive scene changes: each guards on isLoadingLevel, resets
 * other managers, records gameState and loads the "Level_loading" scene asynchronously.
 * InitProgressInfo runs when role data arrives; it fills MaxPassedLevelID, and
 * InitTutorialProgress then derives the tutorial phase from that value and a per-role prefs key.
 * Server-side user data sits in svrDataDic and can only be uploaded after InitUserSvrDataDic has
 * run, while the BeaconUpload methods build string dictionaries for UserAction.UploadUserAction.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using LitJson;
using protocol;
using tdrStruct;

/// <summary>
/// Instance members are reached through the Instance singleton. The static tutorial, login and
/// settings properties read or write PlayerPrefs on every access, so each getter costs a prefs
/// lookup and sees changes at once without any cache, except IsPlaySound.
/// </summary>
public class FGlobalMiscData
{
    /// <summary>
    /// Backing store for IsGuestBind; nothing else in this class reads it.
    /// </summary>
    private bool mIsGuestBinding = false;
    public const int SHOW_LANS_SKILL_USE_FINGER_MAX_TIMES = 3;//自动技能教程最多出现次数
    public const int SHOW_TEAM_PVE_RELIVE_TEAMMATE_FINGER_MAX_TIMES = 3;//组队局中复活队友教程最多出现次数
    public const float SHOW_TEAM_PVE_RELIVE_TEAMMATE_FINGER_CD = 10;//组队局中复活队友教程出现CD
    public const int GREAT_NET_DELAY = 200;
    public const int GOOD_NET_DELAY = 500;
    public const int BAD_NET_DELAY = 2000;
    public const int SKIP_CHLG_TIMES_CARD_SHOP_ID = 50015;
    public const int UNLOCK_LANSQUENET_SLOT_3_SHOP_ID = 50017;
    public const int UNLOCK_LANSQUENET_SLOT_3_ITEM_ID = 3185;
    private const string _CDNUrl = "http://files.example/";
    public static int MAX_LEVEL = 70;
    private static FGlobalMiscData m_pInstance = null;
    /// <summary>
    /// Seeds the cached phase from PlayerPrefs when the type is first initialized.
    /// InitTutorialProgress overwrites it once gTutorialGIDStr has been rebuilt for the logged-in
    /// role, so code that reads TutorialPhase before role login sees this early value.
    /// </summary>
    public static TutorialPhase tutorialPhase = (TutorialPhase)PlayerPrefs.GetInt("TutorialPhase" + gTutorialGIDStr);
    public static bool gIsUseNewUIStorage = true;
    public static bool gIsUseNewStorageSelect = true;
    /// <summary>
    /// Suffix appended to the "TutorialPhase" and "TutorialDisabled" prefs keys.
    /// InitTutorialProgress replaces it with a platform prefix plus the role GID, so two roles on
    /// one device keep separate tutorial progress.
    /// </summary>
    public static string gTutorialGIDStr = "pc0";
    public bool IsInShowTeamPveReliveCD = false;//是否在显示复活队友CD
    public bool IsInitUsrData = false;
    #region  Server Flags
    public bool isAppleReview = false;
    public bool isFreeMoveMode = false;
    public uint FreeMoveSetting = 0;
    /// <summary>
    /// In-memory only, unlike TutorialDisabled and most phases: it starts as NA on every launch and
    /// is rebuilt by InitTutorialProgress.
    /// </summary>
    static TutorialStatus mTutorialStatus = TutorialStatus.NA;
    static bool useTaskAsWinCond = false;
    public bool bEnterFromFrontEnd = false;
    public uint GuidTipSoundIndex0 = 0;   // 教学音效转发
    public uint GuidTipSoundIndex1 = 1;
    public bool isMSDKReLogin = false;  // MSDK很多异步回调，可能会在切换账号登录之后回调，保存数据的时候要确保是同一个账号。
    public bool isMSDKSwitchUser = false;  // MSDK很多异步回调，可能会在切换账号登录之后回调，保存数据的时候要确保是同一个账号。
    public bool isNotice = false;    // 提示WAP出现
    public bool isDisableActiveWeb = false;  //活动WAP的出现开关
    public bool IsDisableExpensiveLottery = false;  //服务器是否关闭了炸弹率大于万分之一的商品
    public bool IsDisableMiddleBunker = false;  //服务器是否关闭了河中监狱
    public bool IsDisableNewBunkerRouteMove = false;  //服务器是否关闭了监狱自动
    public bool IsDisableTeamPVEBreakMove = false;  //服务器是否关闭了局外自动
    public bool IsDisableUDPPPing = false;  //服务器是否关闭了UDP连通性检测功能
    public bool IsDisableModbileNetDelayDisplay = false;  //服务器是否关闭了移动网络下Ping值统计功能
    public bool IsDisableFestival = false;  //服务器是否关闭节日活动功能
    public bool IsDisableGuild = false;  //服务器是否关闭工会功能
    public bool IsDisableShake = false;  //服务器是否关闭陀螺仪功能
    public bool IsDisableAmendTeamPVEMoveSpeeed = false;    //服务器是否关闭了组队战斗中摸地快速矫正开关
    public bool isLogin = false;    // 在Login中
    public bool isLoadingLevel = false;  //载入新场景中的标志
    public bool isFreeMoveTutorial = false;
    public bool isShowFreeMovePauseEffect = false;  //变态游戏中暂停按钮出现匹配态
    public bool IsLowMemUnitPoolOptimize = true;
    public bool IsServerOpenRouteMove = true;
    // 以下boss战专用
    #region progress
    // 每个位代表一个boss，第一次弱点显示的动画。
    public ulong BossIntroFlags = 0;
    #endregion
    #endregion
    //关卡相关状态参数
    #region LEVEL_PARAM
    public JalvoLiaMode _gameMode = JalvoLiaMode.Level;
    /// <summary>
    /// Target that the front end reads after leaving a game. ExitGameInner stores the caller's type
    /// here first, and the Handle methods may then replace it with a mode-specific value.
    /// </summary>
    public EExitGameType exitGameType = EExitGameType.EnterMode;


    /// <summary>
    /// Sub-type of a challenge game, queried through IsChlgNormal and IsChlgVS.
    /// </summary>
    EChlgType _chlgType = EChlgType.normal;
	/// <summary>
	/// Only takes effect in Level mode; IsUseNewOptMode hides it in every other mode.
	/// </summary>
	bool _isNewOptMode = false;
    public bool bGameEnd = false;
    public bool isUnlockLevel = false;  // 关卡内的设置信息
    /// <summary>
    /// 是否需要添加防止把握抓取定时上传工具：防作弊组
    /// </summary>
    public bool needAntiDataUpLoad = false;

    //fps统计
    public DateTime RecvGameStartRspTime;    // 资源的载入在GameLogic的前面，所以在Logic开始之前，记录资源开始载入的时间，用以计算资源载入的时间
    /// <summary>
    /// DateTime.MinValue serves as "game not ended yet": OnRecvGameStartRsp resets it to MinValue,
    /// and CalcuSendDelayTime refuses to compute while it holds that value.
    /// </summary>
    DateTime GameLogicEndTime = DateTime.MinValue;   // 游戏结束之后，才能得到此变量
    /// <summary>
    /// Unity Time.time in seconds at the moment OnGameLogicStart ran, so GameLogicTime counts
    /// scaled game time and not wall-clock time.
    /// </summary>
    float GameLogicStartTime = 0; // 游戏逻辑的开始时间
    public float GameLogicTime = 0; // 游戏逻辑的执行时间
    public float LoadingTime = 0;   // 资源载入时间
    /// <summary>
    /// Seconds between OnGameLogicEnd and the call to CalcuSendDelayTime, measured with
    /// DateTime.Now.
    /// </summary>
    public float SendDelayTime = 0; // 游戏结束<send>数据的时间
    public ulong BattleId = 0;

    #region pause
    // 暂停时间计算

    DateTime PauseStartTime;
    /// <summary>
    /// Sum of all completed pauses in seconds for the current game; OnRecvGameStartRsp sets it back
    /// to zero.
    /// </summary>
    public float PauseTime = 0;
    /// <summary>
    /// True between OnGamePause and the matching CalcuPauseTime, so each pause is added to
    /// PauseTime once.
    /// </summary>
    bool isRecordPauseStartTime = false;

    #endregion

    #endregion

    // 活动的相关参数
    /// <summary>
    /// 当前服务器的名字
    /// </summary>
    public string ActiveServerName = string.Empty;

    #region 活动最新获取的数据
    /// <summary>
    /// 当前的活动索引
    /// </summary>
    public FActiveIndex ActiveIdx = null;

    /// <summary>
    /// 当前活动的详细信息
    /// </summary>
    public FActiveDetasIndex ActiveDetalIdx = null;

    /// <summary>
    /// Format string with one {0} placeholder, to be filled with an index name by the caller.
    /// </summary>
    public string ActiveIdxUrl = "http://files.example/{0}.json";
    #endregion

    // 后门参数
    #region BackDoor
   

    public int addScoreTest=0;
    public int addMoneyTest=0;

    #endregion

    /// <summary>
    /// Created on first access by ProgressInfo. ShowUITutorialLevelID reads this field directly, so
    /// it relies on ProgressInfo having been touched first.
    /// </summary>
    private static PlayerProgress progressInfo;
    /// <summary>
    /// Cached copy of the "IsPlaySound" pref, filled on the first get of IsPlaySound and refreshed
    /// by its setter.
    /// </summary>
    private static bool _isPlaySound;
    private static bool _isFirstGetPlaySound = true;
    /// <summary>
    /// Set once the low-effect prompt has been shown, so EnterGameInner offers it at most once per
    /// process.
    /// </summary>
    private bool _isShowLowEffect;
    /// <summary>
    /// Raised by SetInGameAvgFPS after two slow games in a row and never cleared in this class.
    /// </summary>
    private bool _needShowLowEffect;
    /// <summary>
    /// In-memory value of IsLowEffect, used instead of PlayerPrefs when the level-2 optimize switch
    /// is set.
    /// </summary>
    private bool isLowEffect;

    public bool hasSpecialVersionUpdate;
    public bool isSpecialVersionClicked;
    public int specialVersionBuildCode;
    public string specialVersionUrl;
    public string specialVersionDesc;

    private bool isPopMailEnable = true;
    /// <summary>
    /// Keys are ServerSetUsrConfig values written as decimal strings. The whole dictionary is
    /// serialized to JSON and uploaded as szBuffData by UploadUserSetting.
    /// </summary>
    public Dictionary<string, System.Object> svrDataDic = new Dictionary<string, System.Object>();
    public int[] SKILL_ITEM = new int[] { SkillResID.HEAL, SkillResID.RPG, SkillResID.GRENADE, SkillResID.FOCUS_ATK, SkillResID.UAV };
    public int vehicleUnlockLevel = 4001002;
    public bool isPlayPVPSound = true;
    public bool isLmGradeShow = true;
    /// <summary>
    /// Bitmask with one bit per named layer, suitable for raycast filters. For example, if
    /// "PvpSence" is layer 8 and "Floor" is layer 9, the value is 0x100 | 0x200 = 0x300.
    /// </summary>
    private int _hitPVPSenceLayers = 1 << LayerMask.NameToLayer("PvpSence") | 1 << LayerMask.NameToLayer("Floor");
    private bool _isShowUITutorial = true;
    private bool _isShowUIFreeMoveTutorial = true;
    public string BeaconUploadVigorType = string.Empty;

    /// <summary>
    /// Creates the shared instance on the first access and returns that same object from then on.
    /// </summary>
    public static FGlobalMiscData Instance
    {
        get
        {
            if (m_pInstance == null)
            {
                m_pInstance = new FGlobalMiscData();
            }
            return m_pInstance;
        }
    }

    public bool IsPopMailEnable
    {
        get { return isPopMailEnable; }
        // Every change is written to the file log, so mail popup toggling can be traced.
        set
        {
            isPopMailEnable = value;
            FFileLogger.Log("FGlobalMiscData::IsPopMailEnable Set Mail Pop Func：" + value);
        }
    }

    public JalvoLiaState gameState { get; set; }

    public JalvoLiaMode gameMode
    {
        get { return _gameMode; }
        set { _gameMode = value; }
    }

    public EExitGameType ExitGameType
    {
        get { return exitGameType; }
        set { exitGameType = value; }
    }

    public EChlgType chlgType
    {
        get { return _chlgType; }
        set { _chlgType = value; }
    }

    public bool IsChlgNormal()
    {
        return _chlgType == EChlgType.normal;
    }

    public bool IsChlgVS()
    {
        return _chlgType == EChlgType.vs;
    }

    /// <summary>
    /// Reports false outside Level mode even when _isNewOptMode was set, so a value set during a
    /// level has no effect in other modes.
    /// </summary>
    public bool IsUseNewOptMode
    {
        get
        {
            if (!IsLevelMode())
                return false;
            return _isNewOptMode;
        }
        set { _isNewOptMode = value; }
    }

    public string CDNUrl
    {
        get { return GMSDK_FenbeVo.Instance.ActiveIdxUrl; }
    }

    /// <summary>
    /// Loads the asset through FResourceMgr, using the load call's return, and instantiates a new
    /// clone. It returns null when the request or its asset is missing, so callers must null-check
    /// the result.
    /// </summary>
    public static GameObject LoadPrefab(string prefabName)
    {
        FLoadReq req = FResourceMgr.CreateLoadReq(prefabName, ELoadResType.Default, null, null);
        FResourceMgr.Instance.Load(req, false);
        if (req != null && req.asset != null)
        {
            return UnityEngine.Object.Instantiate(req.asset) as GameObject;
        }
        return null;
    }

    public int HitPVPSenceLayers
    {
        get { return _hitPVPSenceLayers; }
    }

    /// <summary>
    /// PVP and team PVE both count as team games; every other mode, including None and Replay, does
    /// not.
    /// </summary>
    public bool IsTeamGame()
    {
        return gameMode == JalvoLiaMode.Pvp || gameMode == JalvoLiaMode.TeamPVE;
    }

    public bool IsPVPMode()
    {
        return gameMode == JalvoLiaMode.Pvp;
    }

    /// <summary>
    /// Free-move PVP and fixed PVP split Pvp mode on isFreeMoveMode, which ExitGameInner clears on
    /// leaving.
    /// </summary>
    public bool IsFreeMovePVP()
    {
        return gameMode == JalvoLiaMode.Pvp && isFreeMoveMode;
    }

    public bool IsFixPVP()
    {
        return gameMode == JalvoLiaMode.Pvp && !isFreeMoveMode;
    }

    public bool IsReplayMode()
    {
        return gameMode == JalvoLiaMode.Replay;
    }

    /// <summary>
    /// Every mode other than Pvp and TeamPVE counts as standalone, including None, Replay, Chlg and
    /// Expedition.
    /// </summary>
    public bool IsStandalonePVEMode()
    {
        return gameMode != JalvoLiaMode.Pvp && gameMode != JalvoLiaMode.TeamPVE;
    }

    public bool IsTeamPVEMode()
    {
        return gameMode == JalvoLiaMode.TeamPVE;
    }

    public bool IsActivityMode()
    {
        return false;
    }

    public bool IsChlgMode()
    {
        return gameMode == JalvoLiaMode.Chlg;
    }

    public bool IsLevelMode()
    {
        return gameMode == JalvoLiaMode.Level;
    }

    public bool IsFestivalMode()
    {
        return gameMode == JalvoLiaMode.Festival;
    }

    /// <summary>
    /// Looks up the sub-level of ProgressInfo.CurLevelID only in standalone modes. An unknown level
    /// id gives a null sub-level and therefore false.
    /// </summary>
    public bool IsAwardLevel()
    {
        if (IsStandalonePVEMode())
        {
            FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(ProgressInfo.CurLevelID);
            if (subLevel != null && subLevel.levelType == ELevelType.Award)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Challenge, PVP, team PVE and the new challenge mode never count as vehicle levels. Otherwise
    /// the answer comes from the configured type of the current level.
    /// </summary>
    public bool IsVehicleLevel()
    {
        if (Instance.IsPVPMode() || FChallengeManager.IsChlging || Instance.IsTeamPVEMode() || Instance.IsChallengeNewMode())
            return false;
        if (FSectionMgr.Instance != null)
        {
            FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(ProgressInfo.CurLevelID);
            if (subLevel != null)
                return subLevel.levelType == ELevelType.Vehicle;
        }
        return false;
    }

    /// <summary>
    /// ExitGameInner sets gameMode to None, so this also reports true from leaving a game until the
    /// next mode is assigned.
    /// </summary>
    public bool IsEditorMode()
    {
        return gameMode == JalvoLiaMode.None;
    }

    /// <summary>
    /// Unlike IsAwardLevel, this checks the current level's type in every mode, without first
    /// checking the mode.
    /// </summary>
    public bool IsTutorialLevel()
    {
        FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(ProgressInfo.CurLevelID);
        if (subLevel != null && subLevel.levelType == ELevelType.Tutorial)
            return true;
        return false;
    }

    public bool IsExpeditionMode()
    {
        return gameMode == JalvoLiaMode.Expedition;
    }

    public bool IsChallengeNewMode()
    {
        return gameMode == JalvoLiaMode.ChallengeNew;
    }

    public int GetUseLansSkillTutorialTimes()
    {
        // GetUserSvrData stores the default 0 and triggers an upload when the key is missing, so
        // the first query creates the server entry.
        int times = (int)Instance.GetUserSvrData(((int)ServerSetUsrConfig.UseLansZhuDongSkillTutorialTime).ToString(), 0);
        return times;
    }

    public int GetTeamPVEReliveTeammateTutorialTimes()
    {
        int times = (int)Instance.GetUserSvrData(((int)ServerSetUsrConfig.TeamPVEReliveTeammateTutorialTime).ToString(), 0);
        return times;
    }

    /// <summary>
    /// Armor is allowed unless function switch 22 is locked or forbidden; an id with no switch
    /// entry counts as allowed.
    /// </summary>
    public bool IsServerAllowArmor()
    {
        return !(CheckFuncLock(22) || CheckFuncForbid(22));
    }

    public bool IsUserAllowMultiTalk()
    {
        return false;
    }

    public bool IsServerAllowHighFrame()
    {
        return false;
    }

    public bool IsUserAllowHighFrame()
    {
        return false;
    }

    public void SetInGameFrameRateBySetting()
    {
        // Picks 45 fps only when the server allows it, the graphics level is HIGH and the user
        // allows it; any failed check gives 30.
        if (IsServerAllowHighFrame() && FSystemSetting.GetGraphicLevel() == EGraphicLevel.HIGH && IsUserAllowHighFrame())
        {
            FSystemSetting.SetTargetFrameRate(45);
            FFileLogger.Log("FGlobalMiscData::SetInGameFrameRateBySetting\tFSystemSetting.SetTargetFrameRate(45)");
        }
        else
        {
            FSystemSetting.SetTargetFrameRate(30);
            FFileLogger.Log("FGlobalMiscData::SetInGameFrameRateBySetting\tFSystemSetting.SetTargetFrameRate(30)");
        }
    }

    public void SetLobbyFrameRate()
    {
        FSystemSetting.SetTargetFrameRate(30);
        FFileLogger.Log("FGlobalMiscData::SetLobbyFrameRate\tFSystemSetting.SetTargetFrameRate(30)");
    }

    public bool IsUserAllowMultiTalk_SingleMatch()
    {
        return false;
    }

    public bool IsServerAllowMultiTalk()
    {
        return false;
    }

    /// <summary>
    /// Enters a game scene. It returns at once while a level load is already in flight, and
    /// otherwise resets lobby timers and per-game results before switching state and loading
    /// "Level_loading".
    /// </summary>
    public void EnterGameInner(bool isEnterFromFrontEnd = true)
    {
        // isLoadingLevel is set further down and is not cleared in this class, so a second call
        // during the same load is ignored.
        if (isLoadingLevel)
            return;

        FFileLogger.Log("EnterGameInner gameMode:" + gameMode);
        // The shop, welfare and lottery timers belong to the lobby and are stopped before the game
        // scene replaces it.
        FGameRoot.Instance.businessMgr.StopShopItemStateTimer();
        FWelfareMgr.Instance.StopUpdateIdipByTenMin();
        FGameRoot.Instance.lotteryMgr.StopFreeLotteryCD();
        FGlobalPlayerData.Instance.InitCarriedBlessing();
        // Clears the previous competition and bounty results so the new game cannot report stale
        // battle ids.
        if (FCompetitionMgr.Instance != null)
        {
            FCompetitionMgr.Instance.CompetitionResult = null;
            FCompetitionMgr.Instance.BattleID = 0;
        }
        if (FBountyMgr.Instance != null)
        {
            FBountyMgr.Instance.bountyResult = null;
            FBountyMgr.Instance.BattleID = 0;
        }
        // Resets extra weapon attributes and then reprocesses them with null, so the new game
        // starts from base values.
        FWeaponUtil.Instance.ResetExParallelAttrs();
        FWeaponUtil.Instance.ProcessWeaponExParralles(null);
        if (FPVPManger.Instance != null && FPVPManger.Instance.ResultMgr != null)
            FPVPManger.Instance.ResultMgr.ResetGuildChange();

        // The voice-activation request goes out only when team PVE is active, all multi-talk
        // checks pass and no team reconnect is under way.
        if (IsTeamPVEMode() && !IsGuestLogin && IsServerAllowMultiTalk() && IsUserAllowMultiTalk()
            && IsUserAllowMultiTalk_SingleMatch() && !FMultiPVEConnectMgr.Instance.isPveTeamReconnectting)
        {
            if (FPVPManger.Instance == null)
            {
                FFileLogger.LogError("FGlobalMiscData::EnterGameInner\tnull == FPVPManger.Instance");
            }
            else
            {
                CSMatchReq req = new CSMatchReq();
                req.stMatchCommon.wCharacterId = FPVPManger.Instance.CharactorId;
                req.stMatchCommon.dwCurTime = 0;
                req.chOperation = 125;
                // construct takes the operation code assigned just before, so chOperation must be
                // set before the voice sub-request is filled.
                req.stMatchDataReq.construct(req.chOperation);
                req.stMatchDataReq.stVoipOneGameActiveReq.wCharacterId = FPVPManger.Instance.CharactorId;
                req.stMatchDataReq.stVoipOneGameActiveReq.chIsActive = (sbyte)(IsUserAllowMultiTalk_SingleMatch() ? 1 : 0);
                FMatchMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MATCH_REQ, req);
                FFileLogger.Log("FGlobalMiscData::EnterGameInner send CSMatchVoipOneGameActiveReq chIsActive:" + req.stMatchDataReq.stVoipOneGameActiveReq.chIsActive);
            }
        }

        // Starts load timing only for games that report their own timing. Challenge award levels,
        // challenge entries not coming from the front end, and new-challenge games skip the reset
        // here.
        if (FChallengeManager.IsChlging)
        {
            if (isEnterFromFrontEnd && !FChallengeManager.Instance.IsAwardLevel())
                OnRecvGameStartRsp();
        }
        else if (!Instance.IsChallengeNewMode())
        {
            OnRecvGameStartRsp();
        }

        // Pop-up managers are disabled and cleared before the state flips to GameInner, so lobby
        // pop-ups do not carry into the game scene.
        FGameRoot.Instance.popUIMgr.Disable();
        FGameRoot.Instance.popInnerUIMgr.Disable();
        FGameRoot.Instance.popInnerUIMgr.ClearAll();
        FBunkerRouteDataManager.Instance.isInit = false;
        gameState = JalvoLiaState.GameInner;
        // Set before any load begins; this is the flag that makes a repeated EnterGameInner or
        // ExitGameInner return early.
        isLoadingLevel = true;

        // Sends a one-time player report the first time each of the first eight levels is entered;
        // other level ids send nothing.
        if (FGameRoot.Instance.levelMgr.IsFirstIn(ProgressInfo.CurLevelID))
        {
            int curLevelID = ProgressInfo.CurLevelID;
            if (curLevelID == 1001001)
                FPlayerReportMgr.SendPlayerReport(4101);
            else if (curLevelID == 1001002)
                FPlayerReportMgr.SendPlayerReport(4201);
            else if (curLevelID == 1001003)
                FPlayerReportMgr.SendPlayerReport(5101);
            else if (curLevelID == 1001004)
                FPlayerReportMgr.SendPlayerReport(7101);
            else if (curLevelID == 1001005)
                FPlayerReportMgr.SendPlayerReport(20101);
            else if (curLevelID == 1001006)
                FPlayerReportMgr.SendPlayerReport(40101);
            else if (curLevelID == 1001007)
                FPlayerReportMgr.SendPlayerReport(50101);
            else if (curLevelID == 1001008)
                FPlayerReportMgr.SendPlayerReport(60101);
        }

        // Saves the carried skill items before the lobby scene unloads.
        StorageModule.Instance.StoreCarriedSkillItem();
        FFileLogger.Important("loadlevel Level_loading");
        FTeamPVEMgr.Instance.IsFinishLastGame = false;
        // The in-game frame rate is applied before the scene load begins.
        SetInGameFrameRateBySetting();

        // When two slow games in a row have been seen and the prompt has not been shown yet, the
        // load is deferred. The prompt's callback, LoadLevelLoadingByChoosEffect, then loads
        // "Level_loading".
        if (NeedShowLowEffect && !_isShowLowEffect && FFrontEndHUD.Instance != null)
        {
            if (FFrontEndHUD.Instance._PVPMatchingLayer != null)
                FFrontEndHUD.Instance._PVPMatchingLayer.gameObject.SetActive(false);
            _isShowLowEffect = true;
            FFrontEndHUD.Instance.LowEffectTipsPanel.Show(LoadLevelLoadingByChoosEffect);
        }
        else
        {
            // Without the prompt the loading scene starts at once.
            Application.LoadLevelAsync("Level_loading");
        }
    }

    /// <summary>
    /// Runs after the low-effect prompt closes. It can turn on low effects, can suppress the prompt
    /// for good through a persisted pref, and then always loads the loading scene.
    /// </summary>
    private void LoadLevelLoadingByChoosEffect(bool isLowEffect, bool isNeverShow)
    {
        if (isLowEffect)
            FSettingsPanel.ApplyToggleLowEffect(true);
        if (isNeverShow)
            _userDisableShowLowEffect = true;
        Application.LoadLevelAsync("Level_loading");
    }

    /// <summary>
    /// Leaves the game scene. It stores the requested exit type, lets the Handle methods refine it
    /// by the mode being left, and only then resets gameMode to None and loads "Level_loading" at
    /// the lobby frame rate.
    /// </summary>
    public void ExitGameInner(EExitGameType type = EExitGameType.EnterMode)
    {
        if (isLoadingLevel)
            return;

        // Team PVE exits turn off the per-game voice flag and clear the reconnect flag, so the
        // next game starts without them.
        if (Instance.IsTeamPVEMode())
        {
            MultiTalkMgr.SingleGameUseMultiTalk = false;
            FMultiPVEConnectMgr.Instance.isPveTeamReconnectting = false;
        }
        // When the player will return to a friend team panel, a breath message is sent to keep the
        // team link alive.
        if (FTeamPVEMgr.Instance.ShouldReturnPVPFriendTeamPanel(true) || FTeamPVEMgr.Instance.ShouldReturnTeamPVEFriendTeamPanel(true))
            FTeamPVEMgr.Instance.NetDataMgr.SendBreath();

        // Tasks are cleared and background running is turned off before the front-end state is
        // set.
        FTaskManager.Instance.ClearTasks();
        Application.runInBackground = false;
        gameState = JalvoLiaState.FrontEnd;
        ExitGameType = type;
        isLoadingLevel = true;
        FGameRoot.Instance.popInnerUIMgr.Disable();
        FGameRoot.Instance.popInnerUIMgr.ClearAll();
        FFriendSysManager.Instance.OnResetHireFriendDeatil();

        // ReturnToLogin also logs out of the network layer. For the types not listed here,
        // ExitGameType keeps the caller's value.
        switch (type)
        {
            case EExitGameType.ReturnToLogin:
                isLogin = false;
                FNetMsgManager.Instance.OnLogout();
                break;
            case EExitGameType.EnterMode:
                HandleEnterModeType();
                break;
            case EExitGameType.PlayAgain:
                HandlePlayAgainType();
                break;
            case EExitGameType.UpgradeWeapon:
                HandleUpgradeWeapon();
                break;
            case EExitGameType.UpgradeLansquenet:
                HandleUpgradeLansquenet();
                break;
        }

        // Must follow the switch, because the Handle methods read gameMode to pick the exit
        // target.
        gameMode = JalvoLiaMode.None;
        Instance.isFreeMoveMode = false;
        FFileLogger.Important("loadlevel Level_loading2");
        SetLobbyFrameRate();
        Application.LoadLevelAsync("Level_loading");
    }

    /// <summary>
    /// Maps a plain EnterMode exit to the entry screen of the mode being left. For PVP a manual
    /// room comes before a friend-team return; modes not listed keep EnterMode.
    /// </summary>
    private void HandleEnterModeType()
    {
        switch (gameMode)
        {
            case JalvoLiaMode.Level:
                ExitGameType = EExitGameType.EnterLevel;
                break;
            case JalvoLiaMode.Chlg:
                ExitGameType = EExitGameType.EnterChlg;
                break;
            case JalvoLiaMode.ChallengeNew:
                ExitGameType = EExitGameType.EnterNewChlg;
                break;
            // This check order is shared with HandlePlayAgainType: a manual room wins, then the
            // friend-team panel, then a new match.
            case JalvoLiaMode.Pvp:
                if (FPVPManger.Instance.RoomMgr.IsInManualRoom())
                    ExitGameType = EExitGameType.PlayerRoomGameAgain;
                else if (FTeamPVEMgr.Instance.ShouldReturnPVPFriendTeamPanel(true))
                    ExitGameType = EExitGameType.ReturnPVPFriendTeamPanel;
                else
                    ExitGameType = EExitGameType.PlayPVPAgain;
                break;
            case JalvoLiaMode.TeamPVE:
                if (FTeamPVEMgr.Instance.ShouldReturnTeamPVEFriendTeamPanel(true))
                    ExitGameType = EExitGameType.ReturnTeamPVEFriendTeamPanel;
                else
                    ExitGameType = EExitGameType.EnterTeamPVE;
                break;
            case JalvoLiaMode.Festival:
                ExitGameType = EExitGameType.EnterFestival;
                break;
            case JalvoLiaMode.Expedition:
                ExitGameType = EExitGameType.EnterExpedition;
                break;
        }
    }

    /// <summary>
    /// Maps PlayAgain to a replay of the mode being left. Festival maps to the same entry target as
    /// EnterMode, and modes not listed keep PlayAgain.
    /// </summary>
    private void HandlePlayAgainType()
    {
        switch (gameMode)
        {
            case JalvoLiaMode.Level:
                ExitGameType = EExitGameType.PlayLevelAgain;
                break;
            case JalvoLiaMode.Chlg:
                ExitGameType = EExitGameType.PlayChlgAgain;
                break;
            case JalvoLiaMode.ChallengeNew:
                ExitGameType = EExitGameType.PlayNewChlgAgain;
                break;
            case JalvoLiaMode.Pvp:
                if (FPVPManger.Instance.RoomMgr.IsInManualRoom())
                    ExitGameType = EExitGameType.PlayerRoomGameAgain;
                else if (FTeamPVEMgr.Instance.ShouldReturnPVPFriendTeamPanel(true))
                    ExitGameType = EExitGameType.ReturnPVPFriendTeamPanel;
                else
                    ExitGameType = EExitGameType.PlayPVPAgain;
                break;
            case JalvoLiaMode.TeamPVE:
                if (FTeamPVEMgr.Instance.ShouldReturnTeamPVEFriendTeamPanel(true))
                    ExitGameType = EExitGameType.ReturnTeamPVEFriendTeamPanel;
                else
                    ExitGameType = EExitGameType.PlayTeamPVEAgain;
                break;
            case JalvoLiaMode.Festival:
                ExitGameType = EExitGameType.EnterFestival;
                break;
            case JalvoLiaMode.Expedition:
                ExitGameType = EExitGameType.PlayExpeditionAgain;
                break;
        }
    }

    /// <summary>
    /// Only Expedition changes the target to its own upgrade screen; other modes keep
    /// UpgradeWeapon.
    /// </summary>
    private void HandleUpgradeWeapon()
    {
        if (gameMode == JalvoLiaMode.Expedition)
            ExitGameType = EExitGameType.UpgradeWeaponExpt;
    }

    /// <summary>
    /// Same rule as HandleUpgradeWeapon, for the lansquenet upgrade.
    /// </summary>
    private void HandleUpgradeLansquenet()
    {
        if (gameMode == JalvoLiaMode.Expedition)
            ExitGameType = EExitGameType.UpgradeLansquenetExpt;
    }

    public bool IsGuestLogin { get { return false; } }

    public bool IsGuestBind { get { return mIsGuestBinding; } set { mIsGuestBinding = value; } }

    private LoginRetInfo _guestLoginInfo;
    public LoginRetInfo GuestLoginInfo { get { return _guestLoginInfo; } set { _guestLoginInfo = value; } }

    //===================相关页面操作=======================//
    public void ShowGuestBuyDiamondTips()
    {
        // The OK button runs OnGuestBuyDiamond.
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_ACCOUNT_RECHARGE), POPMSG_TYPE.OK, string.Empty, OnGuestBuyDiamond);
    }

    /// <summary>
    /// Switches the front end to the recharge state whatever isConfirmed holds.
    /// </summary>
    private void OnGuestBuyDiamond(bool isConfirmed)
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), null, null);
    }


    //---------本地存储相关--------------------
    /// <summary>
    ///状态是否可用（使用本地存储）
    /// </summary>
    /// <value>
    /// 状态是否可用
    ///     true/false,
    /// </value>
    public static bool TutorialDisabled
    {
        get
        {
            // An absent key reads as 0 in PlayerPrefs, so a role with no saved value counts as
            // enabled.
            int value = PlayerPrefs.GetInt("TutorialDisabled" + gTutorialGIDStr);
            return (1 == value) ? true : false;
        }

        set
        {
            // Stored as 1 or 0 under the per-role key.
            if (value == true)
            {
                PlayerPrefs.SetInt("TutorialDisabled" + gTutorialGIDStr, 1);
            }
            else
            {
                PlayerPrefs.SetInt("TutorialDisabled" + gTutorialGIDStr, 0);
            }
        }
    }

    /// <summary>
    /// 查询教程状态（不使用本地存储）
    /// </summary>
    /// <value>The tutorial status.</value>
    public static TutorialStatus TutorialStatus
    {
        get
        {
            return mTutorialStatus;
        }
        set
        {
            // Only PROCESSING, PAUSE and DONE are accepted. Any other value, NA included, resets
            // the status to NA.
            TutorialStatus mNewTutorialStatus = TutorialStatus.NA;
            switch (value)
            {
                case TutorialStatus.PROCESSING:
                case TutorialStatus.PAUSE:
                case TutorialStatus.DONE:
                    mNewTutorialStatus = value;
                    break;
                default:
                    break;
            }
            // mTutorialStatus is never saved to disk, so it must be rebuilt after each launch.
            mTutorialStatus = mNewTutorialStatus;
        }
    }

    /// <summary>
    /// 教程的执行Phase
    /// </summary>
    /// <value>教程的执行Phase</value>.
    public static TutorialPhase TutorialPhase
    {
        get
        {
            TutorialPhase mNowPhase = tutorialPhase;
            // Clamps a stored or cached phase to the enum range 0..TUTORIAL_END. For example, a
            // corrupted pref of -5 reads back as TUTORIAL_START.
            if ((int)mNowPhase >= 0 && (int)mNowPhase <= (int)TutorialPhase.TUTORIAL_END)
            {
                return mNowPhase;
            }
            else
            {
                return TutorialPhase.TUTORIAL_START;
            }
        }
        set
        {
            // Starts from the current cached phase, so a value matched by no case leaves the phase
            // unchanged.
            TutorialPhase mNowPhase = tutorialPhase;

            // Every listed value becomes the current phase. Only some of them are also written to
            // PlayerPrefs; the rest, such as GUN_USAGE or TUTORIAL_BUYGRENADES, exist only in
            // memory and are lost on restart.
            switch (value)
            {
                case TutorialPhase.GUN_USAGE:
                case TutorialPhase.GUNCOMBAT_USAGE:
                case TutorialPhase.SNIPER_USAGE:
                    mNowPhase = value;
                    break;

                case TutorialPhase.UIENTER_USAGE:
                    mNowPhase = value;
                    break;

                // Of the four UI usage phases, only this one is saved to disk.
                case TutorialPhase.UIGETDIAMOND_USAGE:
                    mNowPhase = value;
                    PlayerPrefs.SetInt("TutorialPhase" + gTutorialGIDStr, (int)mNowPhase);
                    break;
                case TutorialPhase.UIHIREFRIENDS_USAGE:
                    mNowPhase = value;
                    break;

                case TutorialPhase.TUTORIAL_PLAYERUPGRADEWAIT:
                case TutorialPhase.TUTORIAL_PLAYERUPGRADE:
                    mNowPhase = value;
                    PlayerPrefs.SetInt("TutorialPhase" + gTutorialGIDStr, (int)mNowPhase);
                    break;

                case TutorialPhase.TUTORIAL_WEAPONUPGRADEWAIT:
                case TutorialPhase.TUTORIAL_WEAPONUPGRADE:
                    mNowPhase = value;
                    PlayerPrefs.SetInt("TutorialPhase" + gTutorialGIDStr, (int)mNowPhase);
                    break;

                case TutorialPhase.TUTORIAL_BUYGRENADESWAIT:
                case TutorialPhase.TUTORIAL_WAITGRENADES:
                    mNowPhase = value;
                    PlayerPrefs.SetInt("TutorialPhase" + gTutorialGIDStr, (int)mNowPhase);
                    break;

                case TutorialPhase.TUTORIAL_BUYGRENADES:
                case TutorialPhase.GRENADES_USAGE:
                    mNowPhase = value;
                    break;

                case TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT:
                case TutorialPhase.TUTORIAL_FOCUSATTACKWAIT:
                    mNowPhase = value;
                    PlayerPrefs.SetInt("TutorialPhase" + gTutorialGIDStr, (int)mNowPhase);
                    break;

                case TutorialPhase.TUTORIAL_BUYFOCUSATTACK:
                case TutorialPhase.TUTORIAL_FOCUSATTACK:
                    mNowPhase = value;
                    break;

                case TutorialPhase.TUTORIAL_TASKSYSWAIT:
                case TutorialPhase.TUTORIAL_TASKSYS:
                    mNowPhase = value;
                    PlayerPrefs.SetInt("TutorialPhase" + gTutorialGIDStr, (int)mNowPhase);
                    break;

                case TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT:
                case TutorialPhase.TUTORIAL_HEALSKILLWAIT:
                    mNowPhase = value;
                    PlayerPrefs.SetInt("TutorialPhase" + gTutorialGIDStr, (int)mNowPhase);
                    break;

                case TutorialPhase.TUTORIAL_BUYHEALSKILL:
                case TutorialPhase.TUTORIAL_HEALSKILL:
                    mNowPhase = value;
                    break;

                case TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT:
                case TutorialPhase.TUTORIAL_RPGSKILLWAIT:
                    mNowPhase = value;
                    PlayerPrefs.SetInt("TutorialPhase" + gTutorialGIDStr, (int)mNowPhase);
                    break;

                case TutorialPhase.TUTORIAL_BUYRPGSKILL:
                case TutorialPhase.TUTORIAL_RPGSKILL:
                    mNowPhase = value;
                    break;

                // Sniper acquisition, weapon selection and the wait before sniper combat are all
                // saved, so a restart resumes from them.
                case TutorialPhase.UIGETSNIPER_USAGE:
                case TutorialPhase.TUTORIAL_WEAPONSELECT:
                case TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT:
                    mNowPhase = value;
                    PlayerPrefs.SetInt("TutorialPhase" + gTutorialGIDStr, (int)mNowPhase);
                    break;
                // Start, end and every wait or active phase of the later tutorials are saved under
                // the per-role key.
                case TutorialPhase.TUTORIAL_START:
                case TutorialPhase.TUTORIAL_WAITHIREFRIENDS:
                case TutorialPhase.TUTORIAL_WAITGETSNIPER:
                case TutorialPhase.TUTORIAL_FREEMOVEWAIT:
                case TutorialPhase.TUTORIAL_FREEMOVE:
                case TutorialPhase.TUTORIAL_CHALLENGEWAIT:
                case TutorialPhase.TUTORIAL_CHALLENGE:
                case TutorialPhase.TUTORIAL_PKWAIT:
                case TutorialPhase.TUTORIAL_PK:
                case TutorialPhase.TUTORIAL_HARDWAIT:
                case TutorialPhase.TUTORIAL_HARD:
                case TutorialPhase.TUTORIAL_PVEWAIT:
                case TutorialPhase.TUTORIAL_PVE:
                case TutorialPhase.TUTORIAL_PVEINNERWAIT:
                case TutorialPhase.TUTORIAL_PVEINNER:
                case TutorialPhase.TUTORIAL_END:
                    mNowPhase = value;
                    PlayerPrefs.SetInt("TutorialPhase" + gTutorialGIDStr, (int)mNowPhase);
                    break;
                default:
                    break;
            }

            // The cached static is updated last, after any PlayerPrefs write.
            tutorialPhase = mNowPhase;
        }
    }

    public static int PlayerLevel
    {
        get
        {
            // Treats a missing or non-positive stored level as 1.
            int value = PlayerPrefs.GetInt("PlayerLevel");
            if (value <= 0)
                value = 1;
            return value;
        }
        set
        {
            // Values below 1 are raised to 1 before saving; for example, -3 is saved as 1.
            int newValue = 1;
            if (value > newValue)
                newValue = value;
            PlayerPrefs.SetInt("PlayerLevel", newValue);
        }
    }

    public static int MaxPassedLevelID
    {
        get
        {
            // Negative stored ids read as 0; the setter also never saves a negative value.
            int value = PlayerPrefs.GetInt("MaxPassedLevelID");
            if (value < 0)
                value = 0;
            return value;
        }
        set
        {
            int newValue = 0;
            if (value > newValue)
                newValue = value;
            PlayerPrefs.SetInt("MaxPassedLevelID", newValue);
        }
    }

    public static int CurSelectedMapID
    {
        get
        {
            int value = PlayerPrefs.GetInt("CurSelectedMapID");
            if (value < 0)
                value = 0;
            return value;
        }
        set
        {
            // Same clamp as MaxPassedLevelID: anything not above 0 is saved as 0.
            int newValue = 0;
            if (value > newValue)
                newValue = value;
            PlayerPrefs.SetInt("CurSelectedMapID", newValue);
        }
    }

    public static int CurChapterID
    {
        get
        {
            // Reads raise any value below 1001, including a missing key that reads 0, to 1001. The
            // setter saves values as given, without this floor.
            int value = PlayerPrefs.GetInt("CurChapterID");
            if (value < 1001)
                value = 1001;
            return value;
        }
        set
        {
            PlayerPrefs.SetInt("CurChapterID", value);
        }
    }

    public static PlayerProgress ProgressInfo
    {
        get
        {
            // Created on first access and kept for the whole process.
            if (progressInfo == null)
                progressInfo = new PlayerProgress();
            return progressInfo;
        }
    }

    public static bool UseTaskAsWinCond
    {
        get { return useTaskAsWinCond; }
        set { useTaskAsWinCond = value; }
    }

    public static bool SwitchTipsDisplayed
    {
        get
        {
            // Any value above 0 reads as true.
            int value = PlayerPrefs.GetInt("SwitchTipsDisplayed");
            if (value <= 0)
                return false;
            return true;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("SwitchTipsDisplayed", 1);
            else
                PlayerPrefs.SetInt("SwitchTipsDisplayed", 0);
        }
    }

    public static int NormalLevelFailRecored
    {
        get { return PlayerPrefs.GetInt("NormalLevelFailRecored"); }
        set { PlayerPrefs.SetInt("NormalLevelFailRecored", value); }
    }

    public static int HardLevelFailRecored
    {
        get { return PlayerPrefs.GetInt("HardLevelFailRecored"); }
        set { PlayerPrefs.SetInt("HardLevelFailRecored", value); }
    }

    public static int NightmareLevelFailRecored
    {
        get { return PlayerPrefs.GetInt("NightmareLevelFailRecored"); }
        set { PlayerPrefs.SetInt("NightmareLevelFailRecored", value); }
    }

    public static int MainPageType
    {
        get
        {
            // The HasKey check returns the same 0 that a missing key would read, so callers see 0
            // either way.
            if (!PlayerPrefs.HasKey("MainPageType"))
                return 0;
            return PlayerPrefs.GetInt("MainPageType");
        }
        set { PlayerPrefs.SetInt("MainPageType", value); }
    }

    public static string CurLoginOpenId
    {
        get { return PlayerPrefs.GetString("LoginOpenId"); }
        set { PlayerPrefs.SetString("LoginOpenId", value); }
    }

    public static string LastLoginOpenId
    {
        get { return PlayerPrefs.GetString("LastLoginOpenId"); }
        set { PlayerPrefs.SetString("LastLoginOpenId", value); }
    }

    public static uint LastLoginId
    {
        get
        {
            // The last login id has one key per login platform. Platforms not listed read a shared
            // fallback key.
            switch (MSDK.Instance.loginRetInfo.platform)
            {
                case PlatformType.QQ:
                case PlatformType.QQHall:
                    return (uint)PlayerPrefs.GetInt("LastLoginQQAndroidId");
                case PlatformType.Weixin:
                    return (uint)PlayerPrefs.GetInt("LastLoginWeiXinAndroidId");
                case PlatformType.Guest:
                    return (uint)PlayerPrefs.GetInt("LastLoginGuesiAndroidId");
                default:
                    return (uint)PlayerPrefs.GetInt("LastLoginId");
            }
        }
        set
        {
            // Platforms not listed save nothing here, while the getter reads the shared fallback
            // key for them.
            switch (MSDK.Instance.loginRetInfo.platform)
            {
                case PlatformType.QQ:
                case PlatformType.QQHall:
                    PlayerPrefs.SetInt("LastLoginQQAndroidId", (int)value);
                    break;
                case PlatformType.Weixin:
                    PlayerPrefs.SetInt("LastLoginWeiXinAndroidId", (int)value);
                    break;
                case PlatformType.Guest:
                    PlayerPrefs.SetInt("LastLoginGuesiAndroidId", (int)value);
                    break;
            }
        }
    }

    public static int LastLoginZoneId
    {
        get
        {
            switch (MSDK.Instance.loginRetInfo.platform)
            {
                case PlatformType.QQ:
                case PlatformType.QQHall:
                    return PlayerPrefs.GetInt("LastLoginQQAndroidZoneId");
                case PlatformType.Weixin:
                    return PlayerPrefs.GetInt("LastLoginWeiXinAndroidZoneId");
                case PlatformType.Guest:
                    return PlayerPrefs.GetInt("LastLoginGuesiAndroidZoneId");
                default:
                    return PlayerPrefs.GetInt("LastLoginZoneId");
            }
        }
        set
        {
            switch (MSDK.Instance.loginRetInfo.platform)
            {
                case PlatformType.QQ:
                case PlatformType.QQHall:
                    PlayerPrefs.SetInt("LastLoginQQAndroidZoneId", value);
                    break;
                case PlatformType.Weixin:
                    PlayerPrefs.SetInt("LastLoginWeiXinAndroidZoneId", value);
                    break;
                case PlatformType.Guest:
                    PlayerPrefs.SetInt("LastLoginGuesiAndroidZoneId", value);
                    break;
            }
        }
    }

    public static int[] AryLocalChn
    {
        get
        {
            // Same per-platform key split as LastLoginId, stored as an int array through
            // PlayerPrefsEX.
            switch (MSDK.Instance.loginRetInfo.platform)
            {
                case PlatformType.QQ:
                case PlatformType.QQHall:
                    return PlayerPrefsEX.GetIntArray("AryRoleQQAndroidChn");
                case PlatformType.Weixin:
                    return PlayerPrefsEX.GetIntArray("AryRoleWeiXinAndroidChn");
                case PlatformType.Guest:
                    return PlayerPrefsEX.GetIntArray("AryRoleGuesiAndroidChn");
                default:
                    return PlayerPrefsEX.GetIntArray("AryRoleChn");
            }
        }
        set
        {
            // A null array is ignored, so the stored array can only be replaced.
            if (value == null)
                return;
            switch (MSDK.Instance.loginRetInfo.platform)
            {
                case PlatformType.QQ:
                case PlatformType.QQHall:
                    PlayerPrefsEX.SetIntArray("AryRoleQQAndroidChn", value);
                    break;
                case PlatformType.Weixin:
                    PlayerPrefsEX.SetIntArray("AryRoleWeiXinAndroidChn", value);
                    break;
                case PlatformType.Guest:
                    PlayerPrefsEX.SetIntArray("AryRoleGuesiAndroidChn", value);
                    break;
            }
        }
    }

    public static int[] AryLocalReadImportMail
    {
        get { return PlayerPrefsEX.GetIntArray("AryLocalReadImportMail"); }
        set
        {
            // Null is ignored here too.
            if (value != null)
                PlayerPrefsEX.SetIntArray("AryLocalReadImportMail", value);
        }
    }

    public static bool IsYearFestivalOneOpened
    {
        get { return PlayerPrefs.GetInt("YearFestivalOne") > 0; }
        set { PlayerPrefs.SetInt("YearFestivalOne", value ? 1 : 0); }
    }

    public static bool IsYearFestivalTwoOpened
    {
        get { return PlayerPrefs.GetInt("YearFestivalTwo") > 0; }
        set { PlayerPrefs.SetInt("YearFestivalTwo", value ? 1 : 0); }
    }

    public static bool IsYearFestivalThreeOpened
    {
        get { return PlayerPrefs.GetInt("YearFestivalThree") > 0; }
        set { PlayerPrefs.SetInt("YearFestivalThree", value ? 1 : 0); }
    }

    public static int YearFestivalWishTimes
    {
        get
        {
            // A missing key returns 0, the same as PlayerPrefs' own default.
            if (!PlayerPrefs.HasKey("YearFestivalWishTimes"))
                return 0;
            return PlayerPrefs.GetInt("YearFestivalWishTimes");
        }
        set { PlayerPrefs.SetInt("YearFestivalWishTimes", value); }
    }

    public static bool IsSpringGiftAllGet
    {
        get { return PlayerPrefs.GetInt("SpringGiftAllGet") > 0; }
        set { PlayerPrefs.SetInt("SpringGiftAllGet", value ? 1 : 0); }
    }

    public static float MoveInputFactor
    {
        get
        {
            // Defaults to 0.5 before the user changes it.
            if (!PlayerPrefs.HasKey("MoveInputFactor"))
                return 0.5f;
            return PlayerPrefs.GetFloat("MoveInputFactor");
        }
        set { PlayerPrefs.SetFloat("MoveInputFactor", value); }
    }

    public static float CameraUpSpeed
    {
        get
        {
            if (!PlayerPrefs.HasKey("CameraUpSpeed"))
                return 0.5f;
            return PlayerPrefs.GetFloat("CameraUpSpeed");
        }
        set { PlayerPrefs.SetFloat("CameraUpSpeed", value); }
    }

    public void UploadUserSetting()
    {
        // The server data dictionary must be loaded by InitUserSvrDataDic first. Otherwise an
        // upload would replace the server copy with an empty or partial one, so the call logs and
        // returns.
        if (!IsInitUsrData)
        {
            FFileLogger.LogError("FGlobalMiscData::UploadUserSetting() want upload usersetting before init");
            return;
        }
        FFileLogger.Log("FGlobalMiscData::UploadUserSetting");
        // Nothing is sent when there is no server connection.
        if (FGameRoot.Instance.gcpConnection != null)
        {
            FUserSetting setting = new FUserSetting();
            setting.togMusic = IsPlayBGMusic;
            setting.togAssist = GetIsAssist();
            setting.togJoystick = GetUseJoystick();
            setting.moveInputFactor = FSystemSetting.MoveInputFactor;
            setting.cameraUpSpeed = FSystemSetting.CameraUpSpeed;
            setting.freeMoveOperateID = Instance.CurOperateID;
            // Six push toggles, indexes 0..5, each resolved through GetIsPushMsg and its table
            // default.
            setting.togPushMsgs = new bool[6];
            for (int i = 0; i < setting.togPushMsgs.Length; i++)
            {
                setting.togPushMsgs[i] = GetIsPushMsg(i);
            }
            // Any serialization or send failure is caught and logged, so the upload is dropped
            // instead of throwing to the caller.
            try
            {
                string settingJson = JsonMapper.ToJson(setting);
                CSUsrSettingUploadReq req = new CSUsrSettingUploadReq();
                // The settings object and the server data dictionary travel as two separate UTF-8
                // JSON byte arrays.
                req.stUsrUploadSetting.szUsrSettingItem = Encoding.UTF8.GetBytes(settingJson);
                string dataJson = JsonMapper.ToJson(svrDataDic);
                req.stUsrUploadSetting.szBuffData = Encoding.UTF8.GetBytes(dataJson);
                // A buffer over 512 bytes is only logged; it is still sent, and iBuffLen is set to
                // its real length.
                if (req.stUsrUploadSetting.szBuffData.Length > 512)
                {
                    FFileLogger.LogError("FGlobalMiscData::UploadUserSetting() iBuffLen is out of range");
                }
                req.stUsrUploadSetting.iBuffLen = req.stUsrUploadSetting.szBuffData.Length;
                // The boss intro bits go up with the settings, in the same message.
                req.stUsrUploadSetting.ullBossShowBit = BossIntroFlags;
                FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_USER_SETTING_UPLOAD_REQ, req);

                // Logs the two keys it checks after sending; the casts assume IsOpenAutoAnim holds
                // an int and the lansquenet tutorial key holds a bool.
                string key = ((int)ServerSetUsrConfig.IsOpenAutoAnim).ToString();
                if (svrDataDic.ContainsKey(key))
                    FFileLogger.Log("FGlobalMiscData::UploadUserSetting() IsOpenAutoAnim:" + ((int)svrDataDic[key]).ToString());
                else
                    FFileLogger.Log("FGlobalMiscData::UploadUserSetting() with no IsOpenAutoAnim");

                key = ((int)ServerSetUsrConfig.IsGetZhuDongSkillLansTutorialShowed).ToString();
                if (svrDataDic.ContainsKey(key))
                    FFileLogger.Log("FGlobalMiscData::UploadUserSetting() IsGetZhuDongSkillLansTutorialShowed:" + ((bool)svrDataDic[key]).ToString());
                else
                    FFileLogger.Log("FGlobalMiscData::UploadUserSetting() with no IsGetZhuDongSkillLansTutorialShowed");
            }
            catch (Exception e)
            {
                // Only logs the exception; nothing is retried.
                FFileLogger.LogError("FGlobalMiscData::UploadUserSetting() error" + e.ToString());
            }
        }
    }

    public static bool IsPlaySound
    {
        get
        {
            // Reads PlayerPrefs once per process and then serves the cached value; a missing key
            // means sound on.
            if (_isFirstGetPlaySound)
            {
                _isFirstGetPlaySound = false;
                if (!PlayerPrefs.HasKey("IsPlaySound"))
                    _isPlaySound = true;
                else
                    _isPlaySound = PlayerPrefs.GetInt("IsPlaySound") == 1;
            }
            return _isPlaySound;
        }
        set
        {
            // Updates the cache and the pref together, so later gets stay in sync without a
            // reread.
            _isPlaySound = value;
            PlayerPrefs.SetInt("IsPlaySound", value ? 1 : 0);
        }
    }

    public static bool IsPlayBGMusic
    {
        get
        {
            // Background music is on by default; classic music below is off by default.
            if (!PlayerPrefs.HasKey("IsPlayBGMusic"))
                return true;
            return PlayerPrefs.GetInt("IsPlayBGMusic") == 1;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("IsPlayBGMusic", 1);
            else
                PlayerPrefs.SetInt("IsPlayBGMusic", 0);
        }
    }

    public static bool IsPlayClassicMusic
    {
        get
        {
            if (!PlayerPrefs.HasKey("IsPlayClassicMusic"))
                return false;
            return PlayerPrefs.GetInt("IsPlayClassicMusic") == 1;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("IsPlayClassicMusic", 1);
            else
                PlayerPrefs.SetInt("IsPlayClassicMusic", 0);
        }
    }

    public static bool IsAtGameShowTitle
    {
        get
        {
            if (!PlayerPrefs.HasKey("IsAtGameShowTitle"))
                return true;
            return PlayerPrefs.GetInt("IsAtGameShowTitle") == 1;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("IsAtGameShowTitle", 1);
            else
                PlayerPrefs.SetInt("IsAtGameShowTitle", 0);
        }
    }

    private float _lastGameAvgFPS
    {
        get
        {
            // A missing record reads as 30 fps, above the 20 fps threshold used by
            // SetInGameAvgFPS.
            if (!PlayerPrefs.HasKey("LastGameAvgFPS"))
                return 30f;
            return PlayerPrefs.GetFloat("LastGameAvgFPS");
        }
        set { PlayerPrefs.SetFloat("LastGameAvgFPS", value); }
    }

    /// <summary>
    /// Raises the low-effect prompt after two games in a row under 20 fps, then stores the current
    /// value. For example, a previous 18 with a current 15 sets the flag, while 25 followed by 15
    /// only saves 15, so the next slow game triggers it.
    /// </summary>
    public void SetInGameAvgFPS(float inGameAvgFps)
    {
        if (_lastGameAvgFPS < 20f && inGameAvgFps < 20f)
            _needShowLowEffect = true;
        _lastGameAvgFPS = inGameAvgFps;
    }

    private bool _userDisableShowLowEffect
    {
        get
        {
            if (!PlayerPrefs.HasKey("UserDisableShowLowEffect"))
                return false;
            return PlayerPrefs.GetInt("UserDisableShowLowEffect") == 1;
        }
        set { PlayerPrefs.SetInt("UserDisableShowLowEffect", value ? 1 : 0); }
    }

    public bool NeedShowLowEffect
    {
        get
        {
            // Checked in order: the optimize switch, the user's "never show" choice, then
            // low-level machines. Any one of them hides the prompt, whatever the fps history.
            if (FPVPManger.DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_3)
                return false;
            if (_userDisableShowLowEffect)
                return false;
            if (FSystemSetting.IsLowLevelMachine())
                return false;
            return _needShowLowEffect;
        }
    }

    public bool IsLowEffect
    {
        get
        {
            // With the level-2 optimize switch set, the value lives only in memory; otherwise it
            // comes from PlayerPrefs and defaults to false.
            if (FPVPManger.DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_2)
                return isLowEffect;
            if (!PlayerPrefs.HasKey("SaveIsLowEffect"))
                return false;
            return PlayerPrefs.GetInt("SaveIsLowEffect") == 1;
        }
        set
        {
            // The in-memory value is always updated, but it is saved to PlayerPrefs only when the
            // level-2 switch is off.
            isLowEffect = value;
            if (!FPVPManger.DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_2)
                PlayerPrefs.SetInt("SaveIsLowEffect", value ? 1 : 0);
        }
    }

    public static int MultiPveBuyReliveBiTypeId
    {
        get
        {
            if (!PlayerPrefs.HasKey("MultiPveBuyReliveBiTypeId"))
                return 0;
            return PlayerPrefs.GetInt("MultiPveBuyReliveBiTypeId");
        }
        set { PlayerPrefs.SetInt("MultiPveBuyReliveBiTypeId", value); }
    }

    public static bool GetIsPushMsg(int i)
    {
        // Key per message index. Before the user chooses, the push table's iIsOpened gives the
        // default, and an index missing from the table reads as off.
        string key = "NewIsPushMsg_" + i;
        if (!PlayerPrefs.HasKey(key))
        {
            ResPushMsgCfg cfg = FTableMgr.Instance.pushMsgCfg.FindRecord(i);
            if (cfg == null)
                return false;
            return cfg.iIsOpened != 0;
        }
        return PlayerPrefsEX.GetBool(key);
    }

    public static void SetIsPushMsg(int i, bool isOpened)
    {
        string key = "NewIsPushMsg_" + i;
        PlayerPrefsEX.SetBool(key, isOpened);
    }

    public static bool GetIsShowRedPoint(int i)
    {
        // Red points default to the table's iDefaultValue; an index with no record defaults to
        // shown, the opposite of GetIsPushMsg.
        string key = "RedPointCfg_" + i;
        if (!PlayerPrefs.HasKey(key))
        {
            ResLobbyRedPointCfg cfg = FTableMgr.Instance.lobbyRedPointCfg.FindRecord(i);
            if (cfg == null)
                return true;
            return cfg.iDefaultValue == 1;
        }
        return PlayerPrefsEX.GetBool(key);
    }

    public static void SetIsShowRedPoint(int i, bool isShow)
    {
        PlayerPrefsEX.SetBool("RedPointCfg_" + i, isShow);
    }

    public static bool GetIsAssist()
    {
        string key = "IsAssist";
        // Assist defaults to off; joystick use below defaults to on.
        if (!PlayerPrefs.HasKey(key))
            return false;
        return PlayerPrefsEX.GetBool(key);
    }

    public static void SetIsAssist(bool isOpened)
    {
        string key = "IsAssist";
        PlayerPrefsEX.SetBool(key, isOpened);
    }

    public static bool GetUseJoystick()
    {
        string key = "UseJoystick";
        if (!PlayerPrefs.HasKey(key))
            return true;
        return PlayerPrefsEX.GetBool(key);
    }

    public static void SetUseJoystick(bool isOpened)
    {
        string key = "UseJoystick";
        PlayerPrefsEX.SetBool(key, isOpened);
    }

    public static int MonthSignDay
    {
        get
        {
            // A missing key reads as day 1, not 0.
            if (!PlayerPrefs.HasKey("MonthSignDay"))
                return 1;
            return PlayerPrefs.GetInt("MonthSignDay");
        }
        set { PlayerPrefs.SetInt("MonthSignDay", value); }
    }

    public bool IsShowUITutorialTips
    {
        // The UI tutorial tips show only while the furthest passed level is below 2001003 and the
        // flag has not been turned off.
        get { return ProgressInfo.MaxPassedLevelID < 2001003 && _isShowUITutorial; }
        set { _isShowUITutorial = value; }
    }

    public int ShowUITutorialLevelID
    {
        get
        {
            // After 1001008 the next level is 2001001; nothing passed gives 1001001; any other
            // value just adds 1, so 1001003 gives 1001004.
            if (progressInfo.MaxPassedLevelID == 1001008)
                return 2001001;
            if (progressInfo.MaxPassedLevelID <= 0)
                return 1001001;
            return progressInfo.MaxPassedLevelID + 1;
        }
    }

    public bool IsShowUIFreeMoveTutorialTips
    {
        get { return false; }
        set { _isShowUIFreeMoveTutorial = value; }
    }

    /// <summary>
    /// Rebuilds progress from the server's level scores, then recomputes tutorial and story state
    /// from the result. A null role record or missing table manager leaves all state as it was.
    /// </summary>
    public static void InitProgressInfo(CSRoleEnterData roleEnterData)
    {
        if (roleEnterData == null)
            return;
        FTableMgr tableMgr = FTableMgr.Instance;
        if (tableMgr == null)
            return;

        ResSubLevelDesc levelConf = null;
        int maxLevelID = 0;
        // Keeps the highest non-elite level id that has a table entry; unknown or elite ids are
        // skipped.
        for (int i = 0, count = roleEnterData.stLevelScore.nCnt; i < count; i++)
        {
            levelConf = tableMgr.GetLevelConf(roleEnterData.stLevelScore.astLeves[i].iLevelId);
            if (levelConf == null)
                continue;
            if (levelConf.iIsElite != 0)
                continue;
            if (levelConf.iID > maxLevelID)
                maxLevelID = levelConf.iID;
        }
        // Reset to 0 first, so a role with no qualifying scores ends up with nothing passed.
        ProgressInfo.MaxPassedLevelID = 0;
        if (maxLevelID > 0)
            ProgressInfo.MaxPassedLevelID = maxLevelID;
        // A current level above the furthest passed one, or below the default first level, is
        // moved back to the default first level.
        if (ProgressInfo.CurLevelID > ProgressInfo.MaxPassedLevelID || ProgressInfo.CurLevelID < ProgressInfo.DefaultFirstLevelID)
            ProgressInfo.CurLevelID = ProgressInfo.DefaultFirstLevelID;
        // Must follow the MaxPassedLevelID update, since the tutorial and story groups are derived
        // from it.
        InitTutorialProgress(ProgressInfo.MaxPassedLevelID, roleEnterData.ullGID);
        InitStoryGroup(ProgressInfo.MaxPassedLevelID);
    }

    /// <summary>
    /// Only moves the story marker forward; a lower value leaves it as it is.
    /// </summary>
    public static void InitStoryGroup(int maxPassedLevelID)
    {
        if (maxPassedLevelID > ProgressInfo.MaxPassedStoryLevelID)
            ProgressInfo.MaxPassedStoryLevelID = maxPassedLevelID;
    }

    /// <summary>
    /// Builds the per-role key suffix and restores the saved phase. It then forces tutorial flags,
    /// status and phase into line with the band that the furthest passed level falls in.
    /// </summary>
    public static void InitTutorialProgress(int maxPassedLevelID, ulong roleGID)
    {
        // A platform-specific prefix replaces "pc" when login info exists. For example, role GID
        // 123 on the Weixin platform gives "wxa123".
        gTutorialGIDStr = "pc" + roleGID;
        if (MSDK.Instance.loginRetInfo != null)
        {
            switch (MSDK.Instance.loginRetInfo.platform)
            {
                case PlatformType.QQ:
                case PlatformType.QQHall:
                    gTutorialGIDStr = "qqa" + roleGID;
                    break;
                case PlatformType.Weixin:
                    gTutorialGIDStr = "wxa" + roleGID;
                    break;
                case PlatformType.Guest:
                    gTutorialGIDStr = "ga" + roleGID;
                    break;
            }
        }
        FFileLogger.Log("[Tutorial]:SaveGIDString: " + gTutorialGIDStr + " MaxPassLevelID=" + maxPassedLevelID);
        // Reloads the phase under the new per-role key. This runs before the CDN check so the
        // check sees the saved value.
        TutorialPhase = (TutorialPhase)PlayerPrefs.GetInt("TutorialPhase" + gTutorialGIDStr);

        // A CDN-level disable ends the tutorial for this role: disabled, DONE and TUTORIAL_END,
        // all saved.
        if (GMSDK.Instance.cdnConfig.tutorialDisabled)
        {
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.DONE;
            TutorialPhase = TutorialPhase.TUTORIAL_END;
            return;
        }

        FDebug.LogWarning("RoleGID = " + roleGID);
        FDebug.LogWarning("[Tutorial]Save TutorialPhase:" + TutorialPhase);
        FDebug.LogWarning("[Tutorial]Save TutorialDisable:" + TutorialDisabled);
        FFileLogger.Log("RoleGID = " + roleGID);
        FFileLogger.Log("[Tutorial]Save TutorialPhase:" + TutorialPhase);
        FFileLogger.Log("[Tutorial]Save TutorialDisable:" + TutorialDisabled);

        // Nothing passed yet: the tutorial runs, and any saved phase other than the four early
        // ones is restarted at TUTORIAL_START.
        if (maxPassedLevelID == 0)
        {
            TutorialDisabled = false;
            TutorialStatus = TutorialStatus.PROCESSING;
            if (TutorialPhase != TutorialPhase.TUTORIAL_START && TutorialPhase != TutorialPhase.UIGETDIAMOND_USAGE
                && TutorialPhase != TutorialPhase.TUTORIAL_WAITHIREFRIENDS && TutorialPhase != TutorialPhase.TUTORIAL_TASKSYSWAIT)
            {
                TutorialPhase = TutorialPhase.TUTORIAL_START;
            }
            // Waiting for the task system means the tutorial pauses until level 1001001 ends,
            // where RefreshTutorialPhaseAtLevelEnd resumes it.
            if (TutorialPhase == TutorialPhase.TUTORIAL_TASKSYSWAIT)
            {
                TutorialDisabled = true;
                TutorialStatus = TutorialStatus.PAUSE;
            }
        }
        else if (maxPassedLevelID > 0 && maxPassedLevelID < 1001002)
        {
            // Each of the following bands first pauses and disables the tutorial, then corrects a
            // saved phase the band does not accept to that band's wait phase.
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.PAUSE;
            if (TutorialPhase != TutorialPhase.TUTORIAL_TASKSYS && TutorialPhase != TutorialPhase.TUTORIAL_WEAPONUPGRADEWAIT)
                TutorialPhase = TutorialPhase.TUTORIAL_WEAPONUPGRADEWAIT;
            // A saved active task-system phase resumes at once instead of staying paused.
            if (TutorialPhase == TutorialPhase.TUTORIAL_TASKSYS)
            {
                TutorialDisabled = false;
                TutorialStatus = TutorialStatus.PROCESSING;
                TutorialPhase = TutorialPhase.TUTORIAL_TASKSYS;
            }
        }
        else if (maxPassedLevelID >= 1001002 && maxPassedLevelID < 1001003)
        {
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.PAUSE;
            if (TutorialPhase != TutorialPhase.TUTORIAL_WEAPONUPGRADE && TutorialPhase != TutorialPhase.TUTORIAL_PLAYERUPGRADEWAIT)
                TutorialPhase = TutorialPhase.TUTORIAL_PLAYERUPGRADEWAIT;
            // A saved active weapon-upgrade phase resumes at once.
            if (TutorialPhase == TutorialPhase.TUTORIAL_WEAPONUPGRADE)
            {
                TutorialDisabled = false;
                TutorialStatus = TutorialStatus.PROCESSING;
            }
        }
        else if (maxPassedLevelID >= 1001003 && maxPassedLevelID < 1001004)
        {
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.PAUSE;
            if (TutorialPhase != TutorialPhase.TUTORIAL_PLAYERUPGRADE && TutorialPhase != TutorialPhase.TUTORIAL_BUYGRENADESWAIT
                && TutorialPhase != TutorialPhase.TUTORIAL_WAITGRENADES && TutorialPhase != TutorialPhase.TUTORIAL_WAITGETSNIPER)
            {
                TutorialPhase = TutorialPhase.TUTORIAL_WAITGETSNIPER;
            }
            // A saved active player-upgrade phase resumes at once.
            if (TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADE)
            {
                TutorialDisabled = false;
                TutorialStatus = TutorialStatus.PROCESSING;
                TutorialPhase = TutorialPhase.TUTORIAL_PLAYERUPGRADE;
            }
        }
        else if (maxPassedLevelID >= 1001004 && maxPassedLevelID < 1001005)
        {
            // Both branches apply the same rule: the three sniper steps resume as active, and any
            // other phase except the focus-attack wait is forced to that wait.
            if (Instance.IsGuestLogin)
            {
                if (TutorialPhase != TutorialPhase.UIGETSNIPER_USAGE && TutorialPhase != TutorialPhase.TUTORIAL_WEAPONSELECT
                    && TutorialPhase != TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT && TutorialPhase != TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT)
                {
                    TutorialDisabled = true;
                    TutorialStatus = TutorialStatus.PAUSE;
                    TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
                }
                if (TutorialPhase == TutorialPhase.UIGETSNIPER_USAGE || TutorialPhase == TutorialPhase.TUTORIAL_WEAPONSELECT
                    || TutorialPhase == TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT)
                {
                    TutorialDisabled = false;
                    TutorialStatus = TutorialStatus.PROCESSING;
                }
            }
            else
            {
                if (TutorialPhase != TutorialPhase.UIGETSNIPER_USAGE && TutorialPhase != TutorialPhase.TUTORIAL_WEAPONSELECT
                    && TutorialPhase != TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT && TutorialPhase != TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT)
                {
                    TutorialDisabled = true;
                    TutorialStatus = TutorialStatus.PAUSE;
                    TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
                }
                if (TutorialPhase == TutorialPhase.UIGETSNIPER_USAGE || TutorialPhase == TutorialPhase.TUTORIAL_WEAPONSELECT
                    || TutorialPhase == TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT)
                {
                    TutorialDisabled = false;
                    TutorialStatus = TutorialStatus.PROCESSING;
                }
            }
        }
        else if (maxPassedLevelID >= 1001005 && maxPassedLevelID < 1001006)
        {
            // From here through 1001007 no phase resumes as active; the tutorial stays paused on
            // the band's wait phase.
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.PAUSE;
            if (TutorialPhase != TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT && TutorialPhase != TutorialPhase.TUTORIAL_FOCUSATTACKWAIT
                && TutorialPhase != TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT)
            {
                TutorialPhase = TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT;
            }
        }
        else if (maxPassedLevelID >= 1001006 && maxPassedLevelID < 1001007)
        {
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.PAUSE;
            if (TutorialPhase != TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT && TutorialPhase != TutorialPhase.TUTORIAL_HEALSKILLWAIT
                && TutorialPhase != TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT)
            {
                TutorialDisabled = true;
                TutorialStatus = TutorialStatus.PAUSE;
                TutorialPhase = TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT;
            }
        }
        else if (maxPassedLevelID >= 1001007 && maxPassedLevelID < 1001008)
        {
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.PAUSE;
            if (TutorialPhase != TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT && TutorialPhase != TutorialPhase.TUTORIAL_RPGSKILLWAIT
                && TutorialPhase != TutorialPhase.TUTORIAL_CHALLENGEWAIT)
            {
                TutorialPhase = TutorialPhase.TUTORIAL_CHALLENGEWAIT;
            }
        }
        else if (maxPassedLevelID >= 1001008 && maxPassedLevelID < 2001003)
        {
            // Guest logins are steered to the hard-mode wait and other logins to the PK wait,
            // unless the saved phase is the active challenge step, which resumes.
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.PAUSE;
            if (Instance.IsGuestLogin)
            {
                if (TutorialPhase != TutorialPhase.TUTORIAL_CHALLENGE && TutorialPhase != TutorialPhase.TUTORIAL_HARDWAIT)
                    TutorialPhase = TutorialPhase.TUTORIAL_HARDWAIT;
            }
            else if (TutorialPhase != TutorialPhase.TUTORIAL_CHALLENGE && TutorialPhase != TutorialPhase.TUTORIAL_PKWAIT)
            {
                TutorialPhase = TutorialPhase.TUTORIAL_PKWAIT;
            }
            if (TutorialPhase == TutorialPhase.TUTORIAL_CHALLENGE)
            {
                TutorialDisabled = false;
                TutorialStatus = TutorialStatus.PROCESSING;
                TutorialPhase = TutorialPhase.TUTORIAL_CHALLENGE;
            }
        }
        else if (maxPassedLevelID >= 2001003 && maxPassedLevelID < 3001005)
        {
            // When the PVE tutorial is disabled, this band steers straight to the hard-mode wait;
            // otherwise it waits for PVE unless the saved phase is the active PK step.
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.PAUSE;
            if (Instance.IsDisableTutorialPVE)
            {
                if (TutorialPhase != TutorialPhase.TUTORIAL_HARDWAIT)
                    TutorialPhase = TutorialPhase.TUTORIAL_HARDWAIT;
            }
            else
            {
                if (TutorialPhase != TutorialPhase.TUTORIAL_PK && TutorialPhase != TutorialPhase.TUTORIAL_PVEWAIT)
                    TutorialPhase = TutorialPhase.TUTORIAL_PVEWAIT;
                if (TutorialPhase == TutorialPhase.TUTORIAL_PK)
                {
                    TutorialDisabled = false;
                    TutorialStatus = TutorialStatus.PROCESSING;
                    TutorialPhase = TutorialPhase.TUTORIAL_PK;
                }
            }
        }
        else if (maxPassedLevelID >= 3001005 && maxPassedLevelID < 4001001)
        {
            // From 3001005 up to 4001000 the status defaults to DONE. Only an unfinished, allowed
            // PVE tutorial reopens it.
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.DONE;
            // At exactly 3001005 a saved TUTORIAL_PVE is kept; any other phase goes to the inner
            // PVE wait.
            if (maxPassedLevelID == 3001005)
            {
                if (!Instance.isTutorialPVEUnLock && !Instance.IsDisableTutorialPVE)
                {
                    TutorialDisabled = false;
                    TutorialStatus = TutorialStatus.PROCESSING;
                    if (TutorialPhase == TutorialPhase.TUTORIAL_PVE)
                        TutorialPhase = TutorialPhase.TUTORIAL_PVE;
                    else
                        TutorialPhase = TutorialPhase.TUTORIAL_PVEINNERWAIT;
                }
                else
                {
                    TutorialPhase = TutorialPhase.TUTORIAL_HARDWAIT;
                }
            }
            else if (!Instance.isTutorialPVEUnLock && !Instance.IsGuestLogin)
            {
                // Above 3001005 in this band the guest check replaces the PVE-disable check used
                // at 3001005.
                TutorialDisabled = false;
                TutorialStatus = TutorialStatus.PROCESSING;
                TutorialPhase = TutorialPhase.TUTORIAL_PVEINNERWAIT;
            }
            else
            {
                TutorialPhase = TutorialPhase.TUTORIAL_HARDWAIT;
            }
        }
        else if (maxPassedLevelID == 4001001)
        {
            // At 4001001 the tutorial ends unless the hard step is saved as active; failing that,
            // an unfinished, allowed PVE tutorial takes over.
            TutorialDisabled = true;
            TutorialStatus = TutorialStatus.DONE;
            if (TutorialPhase != TutorialPhase.TUTORIAL_HARD && TutorialPhase != TutorialPhase.TUTORIAL_END)
                TutorialPhase = TutorialPhase.TUTORIAL_END;
            if (TutorialPhase == TutorialPhase.TUTORIAL_HARD)
            {
                TutorialDisabled = false;
                TutorialStatus = TutorialStatus.PROCESSING;
                TutorialPhase = TutorialPhase.TUTORIAL_HARD;
            }
            else if (!Instance.isTutorialPVEUnLock && !Instance.IsDisableTutorialPVE)
            {
                TutorialDisabled = false;
                TutorialStatus = TutorialStatus.PROCESSING;
                TutorialPhase = TutorialPhase.TUTORIAL_PVEINNERWAIT;
            }
        }
        else if (maxPassedLevelID > 4001001)
        {
            // Past 4001001 only the PVE tutorial can still run; otherwise the tutorial is finished
            // for good.
            if (!Instance.isTutorialPVEUnLock && !Instance.IsDisableTutorialPVE)
            {
                TutorialDisabled = false;
                TutorialStatus = TutorialStatus.PROCESSING;
                TutorialPhase = TutorialPhase.TUTORIAL_PVEINNERWAIT;
            }
            else
            {
                TutorialDisabled = true;
                TutorialStatus = TutorialStatus.DONE;
                TutorialPhase = TutorialPhase.TUTORIAL_END;
            }
        }

        FFileLogger.Log("[Tutorial]Check TutorialPhase:" + TutorialPhase);
        FFileLogger.Log("[Tutorial]Check TutorialDisable:" + TutorialDisabled);
        FDebug.LogWarning("[Tutorial]Check TutorialPhase:" + TutorialPhase);
        FDebug.LogWarning("[Tutorial]Check TutorialDisable:" + TutorialDisabled);
        // System access depends on the tutorial state, so it is refreshed after the state is
        // decided.
        if (FSysAccessController.Instance != null)
            FSysAccessController.Instance.RefreshAccessByTutorial();
    }

    /// <summary>
    /// Called when a level ends. It promotes a wait phase to its active step when the level just
    /// played is also the furthest passed one and the saved phase is the matching wait. The first
    /// matching branch wins.
    /// </summary>
    public void RefreshTutorialPhaseAtLevelEnd()
    {
        // The enum comparison uses the underlying values, so logging stops once the phase reaches
        // TUTORIAL_END.
        if (TutorialPhase < TutorialPhase.TUTORIAL_END)
        {
            FFileLogger.Log("[FGlobalMiscData]:RefreshTutorialPhaseAtLevelEnd CurLevel=" + ProgressInfo.CurLevelID + " MAX=" + ProgressInfo.MaxPassedLevelID
                + "Phase=" + TutorialPhase + " Disabel=" + TutorialDisabled);
        }

        // For example, finishing 1001002 for the first time while in TUTORIAL_WEAPONUPGRADEWAIT
        // matches the second branch and turns on TUTORIAL_WEAPONUPGRADE with PROCESSING.
        if (ProgressInfo.CurLevelID == 1001001 && ProgressInfo.MaxPassedLevelID == 1001001 && TutorialPhase == TutorialPhase.TUTORIAL_TASKSYSWAIT)
        {
            TutorialDisabled = false;
            TutorialStatus = TutorialStatus.PROCESSING;
            TutorialPhase = TutorialPhase.TUTORIAL_TASKSYS;
        }
        else if (ProgressInfo.CurLevelID == 1001002 && ProgressInfo.MaxPassedLevelID == 1001002 && TutorialPhase == TutorialPhase.TUTORIAL_WEAPONUPGRADEWAIT)
        {
            TutorialDisabled = false;
            TutorialStatus = TutorialStatus.PROCESSING;
            TutorialPhase = TutorialPhase.TUTORIAL_WEAPONUPGRADE;
        }
        else if (ProgressInfo.CurLevelID == 1001003 && ProgressInfo.MaxPassedLevelID == 1001003 && TutorialPhase == TutorialPhase.TUTORIAL_PLAYERUPGRADEWAIT)
        {
            TutorialDisabled = false;
            TutorialStatus = TutorialStatus.PROCESSING;
            TutorialPhase = TutorialPhase.TUTORIAL_PLAYERUPGRADE;
        }
        else if (ProgressInfo.CurLevelID == 1001004 && ProgressInfo.MaxPassedLevelID == 1001004 && TutorialPhase == TutorialPhase.TUTORIAL_WAITGETSNIPER)
        {
            TutorialDisabled = false;
            TutorialStatus = TutorialStatus.PROCESSING;
            TutorialPhase = TutorialPhase.UIGETSNIPER_USAGE;
        }
        else if (ProgressInfo.CurLevelID == 1001008 && ProgressInfo.MaxPassedLevelID == 1001008 && TutorialPhase == TutorialPhase.TUTORIAL_CHALLENGEWAIT)
        {
            TutorialDisabled = false;
            TutorialStatus = TutorialStatus.PROCESSING;
            TutorialPhase = TutorialPhase.TUTORIAL_CHALLENGE;
        }
        else if (ProgressInfo.CurLevelID == 2001003 && ProgressInfo.MaxPassedLevelID == 2001003 && TutorialPhase == TutorialPhase.TUTORIAL_PKWAIT)
        {
            TutorialDisabled = false;
            TutorialStatus = TutorialStatus.PROCESSING;
            TutorialPhase = TutorialPhase.TUTORIAL_PK;
        }
        else if (ProgressInfo.CurLevelID == 3001005 && progressInfo.MaxPassedLevelID == 3001005 && !Instance.isTutorialPVEUnLock && !Instance.IsDisableTutorialPVE)
        {
            // At 3001005 the PVE wait moves to the active PVE step, and any other phase moves to
            // the inner PVE wait.
            TutorialDisabled = false;
            TutorialStatus = TutorialStatus.PROCESSING;
            if (TutorialPhase == TutorialPhase.TUTORIAL_PVEWAIT)
                TutorialPhase = TutorialPhase.TUTORIAL_PVE;
            else
                TutorialPhase = TutorialPhase.TUTORIAL_PVEINNERWAIT;
        }
        else if (ProgressInfo.CurLevelID == 4001001 && ProgressInfo.MaxPassedLevelID == 4001001 && TutorialPhase == TutorialPhase.TUTORIAL_HARDWAIT)
        {
            TutorialDisabled = false;
            TutorialStatus = TutorialStatus.PROCESSING;
            TutorialPhase = TutorialPhase.TUTORIAL_HARD;
        }
        else if (ProgressInfo.MaxPassedLevelID > 3001005 && !Instance.isTutorialPVEUnLock && !Instance.IsDisableTutorialPVE)
        {
            // A fallback for any later progress: the inner PVE tutorial restarts as long as it is
            // neither unlocked nor disabled.
            TutorialDisabled = false;
            TutorialStatus = TutorialStatus.PROCESSING;
            TutorialPhase = TutorialPhase.TUTORIAL_PVEINNERWAIT;
        }
    }

    /// <summary>
    /// Resets every timing value for a new game. It must run before OnGameLogicStart, whose loading
    /// time is measured from RecvGameStartRspTime.
    /// </summary>
    public void OnRecvGameStartRsp()
    {
        RecvGameStartRspTime = DateTime.Now;
        GameLogicEndTime = DateTime.MinValue;
        LoadingTime = 0;
        SendDelayTime = 0;
        PauseStartTime = DateTime.Now;
        PauseTime = 0;
        isRecordPauseStartTime = false;
    }

    /// <summary>
    /// The GAME_START event fires for every game, but award levels in either challenge system
    /// return before the timers are touched.
    /// </summary>
    public void OnGameLogicStart()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.GAME_START, null, null);
        if (FChallengeManager.IsChlging && FChallengeManager.Instance.IsAwardLevel())
            return;
        if (Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsCurrentAwardLevel())
            return;
        // DateTime ticks are 100 ns, so dividing by 1e7 gives seconds; for example, 25,000,000
        // ticks becomes 2.5 s.
        LoadingTime = (DateTime.Now - RecvGameStartRspTime).Ticks / 10000000f;
        GameLogicStartTime = Time.time;
    }

    /// <summary>
    /// Award levels skip this too, so their GameLogicEndTime stays at MinValue and no send delay is
    /// computed for them.
    /// </summary>
    public void OnGameLogicEnd()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.GAME_END, null, null);
        if (FChallengeManager.IsChlging && FChallengeManager.Instance.IsAwardLevel())
            return;
        if (Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsCurrentAwardLevel())
            return;
        GameLogicEndTime = DateTime.Now;
        // Game time in seconds on Unity's scaled clock, matching the start value taken in
        // OnGameLogicStart.
        GameLogicTime = Time.time - GameLogicStartTime;
    }

    public void CalcuSendDelayTime()
    {
        // MinValue means OnGameLogicEnd has not run since the last OnRecvGameStartRsp.
        if (GameLogicEndTime <= DateTime.MinValue)
        {
            FDebug.Log("Game NotEnded! don't calcu SendDelayTime");
            return;
        }
        SendDelayTime = (DateTime.Now - GameLogicEndTime).Ticks / 10000000f;
    }

    public void OnGamePause()
    {
        // Pauses before the task manager reports the game as started are not recorded.
        if (!FTaskManager.Instance.gameStarted)
            return;
        PauseStartTime = DateTime.Now;
        isRecordPauseStartTime = true;
        if (FGameManager.Instance != null)
            FGameManager.Instance.DesertStar.OnGamePause(true, 0f);
    }

    public void CalcuPauseTime()
    {
        // Accepts only a pause opened by OnGamePause while the game has started. A clock that
        // moved backwards is logged and ignored.
        if (!isRecordPauseStartTime)
            return;
        if (!FTaskManager.Instance.gameStarted)
            return;
        if (DateTime.Now < PauseStartTime)
        {
            FFileLogger.LogError("Invalid paseTime, Now=" + DateTime.Now + ",PauseStartTime=" + PauseStartTime);
            return;
        }
        if (Instance.IsChlgMode() && FChallengeManager.Instance.IsAwardLevel())
            return;
        if (Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsCurrentAwardLevel())
            return;
        // For example, a pause opened at 10:00:00 and closed at 10:00:03.5 adds 3.5 to PauseTime
        // and passes 3.5 to the game manager.
        TimeSpan pauseSpan = DateTime.Now - PauseStartTime;
        PauseTime += pauseSpan.Ticks / 10000000f;
        if (FGameManager.Instance != null)
            FGameManager.Instance.DesertStar.OnGamePause(false, pauseSpan.Ticks / 10000000f);
        // Cleared last, so a second call without a new pause adds nothing.
        isRecordPauseStartTime = false;
    }

    //其他教程
    public bool IsFreeMoveTutorialPassed
    {
        get { return isFreeMoveTutorialPassed; }
        set 
        {
            isFreeMoveTutorialPassed = value;
            // Changing this flag changes which systems are open, so access is refreshed on every
            // set.
            if (FSysAccessController.Instance != null)
                FSysAccessController.Instance.RefreshAccessByTutorial();
        }
    }
    bool isFreeMoveTutorialPassed = false;

    public bool IsTutorialPVEUnLock
    {
        get { return isTutorialPVEUnLock; }
        set
        {
            // Same refresh as IsFreeMoveTutorialPassed. InitTutorialProgress reads the backing
            // field directly.
            isTutorialPVEUnLock = value;
            if (FSysAccessController.Instance != null)
                FSysAccessController.Instance.RefreshAccessByTutorial();
        }
    }
    bool isTutorialPVEUnLock = false;

    public bool IsTutorialRoomUnlock
    {
        get { return isTutorialRoomUnlock; }
        set { isTutorialRoomUnlock = value; }
    }
    bool isTutorialRoomUnlock = false;

    public bool IsTutorialArmorEquipUnlock
    {
        get { return isTutorialArmorEquipUnlock; }
        set { isTutorialArmorEquipUnlock = value; }
    }
    bool isTutorialArmorEquipUnlock = false;

    public bool IsTutorialPKWatchUnlock
    {
        get { return isTutorialPKWatchUnlock; }
        set { isTutorialPKWatchUnlock = value; }
    }
    bool isTutorialPKWatchUnlock = false;

    public bool IsTutorialVoiceUnlock
    {
        get { return isTutorialVoiceUnlock; }
        set { isTutorialVoiceUnlock = value; }
    }
    bool isTutorialVoiceUnlock = false;
    
    public bool IsTutorialVoiceUnLockInner
    {
        get { return isTutorialVoiceUnLockInner; }
        set { isTutorialVoiceUnLockInner = value; }
    }
    bool isTutorialVoiceUnLockInner = false;

    public bool IsTutorialExpeditionPlayAgain
    {
        get { return isTutorialExpeditionPlayAgain; }
        set { isTutorialExpeditionPlayAgain = value; }
    }
    bool isTutorialExpeditionPlayAgain = false;

    public bool IsCreateTutorialRoom
    {
        get { return isCreateTutorialRoom; }
        set { isCreateTutorialRoom = value; }
    }
    bool isCreateTutorialRoom = false;

    public bool IsSkipChlgLock
    {
        get { return isSkipChlgLock; }
        set { isSkipChlgLock = value; }
    }
    bool isSkipChlgLock = false;

    public bool IsSkipChlgTimesDisable
    {
        get { return isSkipChlgTimesDisable; }
        set { isSkipChlgTimesDisable = value; }
    }
    bool isSkipChlgTimesDisable = false;

    public bool IsTodayDnaChlg
    {
        get { return isTodayDnaChlg; }
        set { isTodayDnaChlg = value; }
    }
    bool isTodayDnaChlg = false;

    public bool IsAllowedShare
    {
        set { isAllowedShare = value; }
        get { return isAllowedShare; }
    }

    bool isAllowedShare = false;

    public bool IsDisableTutorialPVE
    {
        get
        {
            // Function switch 9, locked or forbidden, disables the PVE tutorial; the same check
            // backs PVETeamLock.
            return Instance.IsGuestLogin || Instance.CheckFuncForbid(9) || Instance.CheckFuncLock(9);
        }
    }
    /// <summary>
    /// 显示平台vip图标
    /// </summary>
    /// <returns>是否显示平台vip图标</returns>
    public bool IsShowPlatVip()
    {
        // The platform VIP icon needs login info, a positive "IsShowPlatVip" default value and a
        // session that is not an Apple review.
        if (MSDK.Instance.loginRetInfo == null) return false;
        int value = FDefaultValues.Instance.GetInt("IsShowPlatVip");
        if (value <= 0) return false;
        if (Instance.isAppleReview) return false;
        return true;
    }
    /// <summary>
    /// 获取字符为Emoji表情，如果为emoji转为替换字符，用于解决emojiVS修改
    /// </summary>
    /// <param name="hs">需要检测的字符</param>
    /// <param name="strText">检查的字符串</param>
    /// <param name="index">字符串检索位置</param>
    /// <returns>1;returns 1 if the char is an EmojiVS;
    ///  0: returns 0 if the char is an alternative Unicode symbol that can also be represented as emoji.
    ///  -1: this is not an emoji character 非emoji字符，css或js调用判定</returns> 
    private static int isEmoji(char hs, string strText, int index)
    {
        // A NUL char, a null or empty string, or an index at the string's end all give -1 (not an
        // emoji).
        if (hs == '\0' || string.IsNullOrEmpty(strText) || index == strText.Length)
        {
            return -1;
        }
        // A high surrogate is combined with the next char into a code point, using the standard
        // UTF-16 formula. For example, 0xD83D then 0xDE00 gives 0x3D*0x400 + 0x200 + 0x10000 =
        // 0x1F600, which lies in 0x1D000..0x1F77F and returns 1.
        if (0xD800 <= hs && hs <= 0xDBFF)
        {
            if (strText.Length > 1)
            {
                char lowSurrogate = '\0';
                if (index < (strText.Length - 1))
                {
                    lowSurrogate = strText[index + 1];
                }
                if (lowSurrogate != '\0')
                {
                    // A high surrogate at the last index has no next char, so it falls through to
                    // -1.
                    int codePoint = ((hs - 0xD800) * 0x400) + (lowSurrogate - 0xDC00) + 0x10000;
                    if (0x1D000 <= codePoint && codePoint <= 0x1F77F)
                    {
                        return 1;
                    }
                }
            }
        }
        else
        {
            // A BMP char followed by one of the listed joiner or selector chars counts as part of
            // an emoji (1). Otherwise it is checked against the symbol ranges that can render as
            // emoji (0).
            if (strText.Length > 1)
            {
                char lowSurrogate = '\0';
                if (index < strText.Length - 1)
                {
                    lowSurrogate = strText[index + 1];
                }
                // that's the variation selector converts the preceding
                // Unicode character into an emoji - so we won't treat it as a separate 'emoji'.
                if (lowSurrogate == '\u20e3' || lowSurrogate == '\ufe0f' ||
                    lowSurrogate == '\u200D' || lowSurrogate == '\u270c' ||
                    hs == '\ufe0f')
                {
                    return 1;
                }
                //these unicode symbols are not displayed as separate emoji...unless there's a variation selector after them.
                else if (0x2100 <= hs && hs <= 0x27ff) { return 0; }
                else if (0x2B05 <= hs && hs <= 0x2b07) { return 0; }
                else if (0x2934 <= hs && hs <= 0x2935) { return 0; }
                else if (0x3297 <= hs && hs <= 0x3299) { return 0; }
                else if (hs == 0xa9 || hs == 0xae || hs == 0x303d || hs == 0x3030 ||
                        hs == 0x2b55 || hs == 0x2b1c || hs == 0x2b1b || hs == 0x2b50 || hs == 0x200d) { return 0; }
            }
            else
            {
                // A one-char string has no next char to look at, so only the symbol ranges are
                // checked.
                if (0x2100 <= hs && hs <= 0x27ff) { return 0; }
                else if (0x2B05 <= hs && hs <= 0x2b07) { return 0; }
                else if (0x2934 <= hs && hs <= 0x2935) { return 0; }
                else if (0x3297 <= hs && hs <= 0x3299) { return 0; }
                else if (hs == 0xa9 || hs == 0xae || hs == 0x303d || hs == 0x3030 ||
                        hs == 0x2b55 || hs == 0x2b1c || hs == 0x2b1b || hs == 0x2b50 || hs == 0x200d) { return 0; }
            }
        }
        return -1;
    }

	/// <summary>
	/// Replaces each char that is a UTF-16 surrogate, or that isEmoji rates 0 or 1, with 'þ'. A
	/// surrogate pair therefore becomes two 'þ', and "a" followed by U+2122 becomes "aþ".
	/// </summary>
	public static string RemoveNonBmpUnicode(string str)
	{
        Regex regex = new Regex(@"\p{Cs}");
        char[] chars = str.ToCharArray();
        StringBuilder stringBuilder = new StringBuilder();

        for (int i = 0; i < str.Length; i++)
        {
            char chart = str[i];
            // Both halves of a surrogate pair match \p{Cs} on their own, so each one is replaced
            // even when isEmoji gives -1 for the low half.
            if (regex.IsMatch(chart.ToString()) || isEmoji(chart, str, i) >= 0)
            {
                stringBuilder.Append('þ');
            }
            else
            {
                stringBuilder.Append(chart);
            }
        }
        return stringBuilder.ToString();
	}

    /// <summary>
    /// Cuts a string to a display width, counting chars above 0xFF as 2 unless isAllOne is set. A
    /// null or empty input gives an empty string.
    /// </summary>
    public static string GetSubString(string strIn, int length, bool isAllOne = false)
    {
        if (strIn == null || strIn.Length <= 0)
        {
            return string.Empty;
        }
        // Matches any char outside 0x00..0xFF, which is counted as double width.
        Regex regex = new Regex(@"[^\x00-\xff]", RegexOptions.None);
        char[] chars = strIn.ToCharArray();
        StringBuilder stringBuilder = new StringBuilder();
        int sum = 0;
        for (int i = 0; i < chars.Length; i++)
        {
            // With isAllOne every char costs 1, so the result has at most length chars. A length
            // of 0 or less still keeps the first char, because the check follows the append.
            if (isAllOne)
            {
                stringBuilder.Append(chars[i]);
                sum += 1;
                if (sum >= length)
                {
                    break;
                }
            }
            else
            {
                // The char is appended before the width check, so the char that crosses the limit
                // is kept. For example, length 5 with "ab中文c" sums 1, 2, 4, 6 and returns "ab中文".
                if (regex.IsMatch(chars[i].ToString()))
                {
                    stringBuilder.Append(chars[i]);
                    sum += 2;
                }
                else
                {
                    stringBuilder.Append(chars[i]);
                    sum += 1;
                }
                if (sum >= length)
                {
                    break;
                }
            }
        }
        return stringBuilder.ToString();
    }

    #region Movement System
    public int CurOperateID
    {
        get
        {
            // Negative stored ids read as 0, and the setter saves negatives as 0.
            int value = PlayerPrefs.GetInt("FreeMove_OperateID", 0);
            return value < 0 ? 0 : value;
        }
        set
        {
            int newValue = value < 0 ? 0 : value;
            PlayerPrefs.SetInt("FreeMove_OperateID", newValue);
        }
    }

    #endregion

    public int MaxChlgVSSignupEndTime
    {
        get
        {
            // A missing key returns 0, the same as PlayerPrefs' own default.
            if (!PlayerPrefs.HasKey("MaxChlgVSSignupEndTime"))
                return 0;
            return PlayerPrefs.GetInt("MaxChlgVSSignupEndTime");
        }
        set
        {
            PlayerPrefs.SetInt("MaxChlgVSSignupEndTime", value);
        }
    }

    public long BeaconUploadTime { get { return beaconUploadTime; } set { beaconUploadTime = value; } }
    /// <summary>
    /// These write-only setters stage price and currency type for the next purchase report. The
    /// reporting methods that read them reset both to 0 afterwards.
    /// </summary>
    public int BeaconUploadPrice { set { beaconUploadPrice = value; } }
    public int BeaconUploadPriceType { set { beaconUploadPriceType = value; } }
    long beaconUploadTime;
    int beaconUploadPrice;
    int beaconUploadPriceType;
    //Service_Buygold
    public void BeaconUploadBuyGoldInfo(int time, string eno = "null")
    {
        // Every purchase report starts with the login openid, or "unknown" when there is no login
        // info or openid.
        var templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");

        // Price type 2 is reported as the diamond channel; any other value, including the reset
        // value 0, is reported as gold.
        if (beaconUploadPriceType == 2)
            templist.Add("buy_gold_channel", "diamond");
        else
            templist.Add("buy_gold_channel", "gold");

        templist.Add("buy_quantity", beaconUploadPrice.ToString());
        templist.Add("buy_gold_id_result", eno);
        templist.Add("buy_gold_id_time", time.ToString());
        bool uploaded = UserAction.UploadUserAction("Service_Buygold", true, -1, -1, templist, true);
        // Clearing after the upload makes the next report default to gold and quantity 0 unless it
        // is staged again.
        beaconUploadPrice = 0;
        beaconUploadPriceType = 0;
    }
    //Service_Buymanual
    public void BeaconUploadBuyTili(int id, int time, string eno = "null")
    {
        var templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");
        // The vigor channel comes from BeaconUploadVigorType and not from the staged price type;
        // the quantity field holds the id argument.
        templist.Add("bug_manual_channel", BeaconUploadVigorType);
        templist.Add("buy_quantity", id.ToString());
        templist.Add("buy_manual_id_result", eno);
        templist.Add("buy_manual_id_time", time.ToString());
        bool uploaded = UserAction.UploadUserAction("Service_Buymanual", true, -1, -1, templist, true);
        if (!uploaded)
        {
            FFileLogger.Log("[Beacon]:BeaconUploadBuyTili result:failed eno=" + eno + " time=" + time);
        }
        // Cleared after sending, so the next vigor report needs a fresh type.
        BeaconUploadVigorType = string.Empty;
    }
    //Service_Buyprop
    /// <summary>
    /// 购买商品上报
    /// </summary>
    /// <param name="shopId"> 商品id</param>
    /// <param name="time">通用时间戳</param>
    /// <param name="eno">执行结果错误码</param>
    public void BeaconUploadBuyPropInfo(int shopId,int time, string eno = "null")
    {
        var templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");

        // Same channel rule as the other purchase reports: type 2 means diamond, anything else
        // gold.
        if (beaconUploadPriceType == 2)
            templist.Add("buy_prop_id_channel", "diamond");
        else
            templist.Add("buy_prop_id_channel", "gold");

        templist.Add("buy_quantity", beaconUploadPrice.ToString());
        templist.Add("buy_prop_id", shopId.ToString());
        templist.Add("buy_prop_id_time", time.ToString());
        templist.Add("buy_prop_id_result", eno);
        bool uploaded = UserAction.UploadUserAction("Service_Buyprop", true, -1, -1, templist, true);
        if (!uploaded)
        {
            FFileLogger.Log("[Beacon]:BeaconUploadRefreshDiscountInfo result:failed eno=" + eno + " time=" + time);
        }
        // Staged price values are cleared after the upload whatever its result.
        beaconUploadPrice = 0;
        beaconUploadPriceType = 0;
    }
    //Service_Buygifts
    /// <summary>
    /// 购买商品上报
    /// </summary>
    /// <param name="shopId"> 商品id</param>
    /// <param name="time">通用时间戳</param>
    /// <param name="eno">执行结果错误码</param>
    public void BeaconUploadBuyGiftInfo(int shopId, int time, string eno = "null")
    {
        var templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");

        // The gift report uses the same staging and channel rule as the prop report, with its own
        // key names.
        if (beaconUploadPriceType == 2)
            templist.Add("buy_gifts_id_channel", "diamond");
        else
            templist.Add("buy_gifts_id_channel", "gold");

        templist.Add("buy_quantity", beaconUploadPrice.ToString());
        templist.Add("buy_gifts_id", shopId.ToString());
        templist.Add("buy_gifts_id_time", time.ToString());
        templist.Add("buy_gifts_id_result", eno);
        bool uploaded = UserAction.UploadUserAction("Service_Buygifts", true, -1, -1, templist, true);
        if (!uploaded)
        {
            FFileLogger.Log("[Beacon]:BeaconUploadRefreshDiscountInfo result:failed eno=" + eno + " time=" + time);
        }
        // Cleared after the upload whatever its result.
        beaconUploadPrice = 0;
        beaconUploadPriceType = 0;
    }
    //Service_Buyfirearms
    public void BeaconUploadBuyFireArmsInfo(int type,int time, string eno = "null")
    {
        var templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");

        // The firearms id field receives the type argument, not a shop id.
        if (beaconUploadPriceType == 2)
            templist.Add("buy_firearms_id_channel", "diamond");
        else
            templist.Add("buy_firearms_id_channel", "gold");

        templist.Add("buy_quantity", beaconUploadPrice.ToString());
        templist.Add("buy_firearms_id", type.ToString());
        templist.Add("buy_firearms_id_time", time.ToString());
        templist.Add("buy_firearms_id_result", eno);
        bool uploaded = UserAction.UploadUserAction("Service_Buyfirearms", true, -1, -1, templist, true);
        // Staged price values are cleared after the upload.
        beaconUploadPrice = 0;
        beaconUploadPriceType = 0;
    }
    //Service_Buydiscount
    public void BeaconUploadBuyDiscountInfo(int shopId, int time, string eno = "null")
    {
        var templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");

        // Same staging and channel rule, with discount key names.
        if (beaconUploadPriceType == 2)
            templist.Add("buy_discount_id_channel", "diamond");
        else
            templist.Add("buy_discount_id_channel", "gold");

        templist.Add("buy_quantity", beaconUploadPrice.ToString());
        templist.Add("buy_discount_id", shopId.ToString());
        templist.Add("buy_discount_id_time", time.ToString());
        templist.Add("buy_discount_id_result", eno);
        bool uploaded = UserAction.UploadUserAction("Service_Buydiscount", true, -1, -1, templist, true);
        // Staged price values are cleared after the upload.
        beaconUploadPrice = 0;
        beaconUploadPriceType = 0;
    }
    //Service_Refreshdiscount
    public void BeaconUploadRefreshDiscountInfo(int time, string eno = "null")
    {
        var templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");

        // A discount refresh report carries a price and channel but no item id.
        if (beaconUploadPriceType == 2)
            templist.Add("discount_refresh_channel", "diamond");
        else
            templist.Add("discount_refresh_channel", "gold");

        templist.Add("buy_quantity", beaconUploadPrice.ToString());
        templist.Add("discount_refresh_time", time.ToString());
        templist.Add("discount_refresh_result", eno);
        bool uploaded = UserAction.UploadUserAction("Service_Refreshdiscount", true, -1, -1, templist, true);
        // Staged price values are cleared after the upload.
        beaconUploadPrice = 0;
        beaconUploadPriceType = 0;
    }


    public void BeaconUploadPayInfo(int error,int extErrorCode,float time)
    {
        Dictionary<string, string> templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");
        templist.Add("call_back_time", time.ToString());
        templist.Add("pay_type_result", error.ToString());
        templist.Add("callback_result", extErrorCode.ToString());

        // An empty or null channel is reported as "formal".
        if(!string.IsNullOrEmpty(Instance.CurBuyGemChannel))
        {
            templist.Add("buy_dia_channel", Instance.CurBuyGemChannel);
        }
        else
        {
            templist.Add("buy_dia_channel", "formal");
        }

        // The quantity is read from the payment module's current paying amount, not from the
        // staged price.
        templist.Add("buy_quantity", MidasMessage.Instance.PayingNum.ToString());
        bool uploaded = UserAction.UploadUserAction("Service_Buydia", true, -1, -1, templist, true);
        FFileLogger.Log("[Beacon]:BeaconUploadPayInfo result:" + (uploaded ? "success" : "failed") + " error=" + error + " time=" + time);
    }
    public void BeaconUploadOpenGemPanel()
    {
        Dictionary<string, string> templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");
        templist.Add("openpage_channel", Instance.CurBuyGemChannel);
        // The open-page time uses "yyyy-MM-dd HH:mm:ss", while the close-page time below uses the
        // compact "yyyyMMddHHmmss".
        templist.Add("openpage_time", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
        bool uploaded = UserAction.UploadUserAction("Service_Openpage", true, -1, -1, templist, true);
        if (!uploaded)
        {
            FFileLogger.Log("[Beacon]:BeaconUploadOpenGemPanel result:failed");
        }
    }
    public void BeaconUploadCloseGemPanel()
    {
        Dictionary<string, string> templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");
        templist.Add("closepage_channel", Instance.CurBuyGemChannel);
        // Compact timestamp; both page reports take the channel from CurBuyGemChannel as it stands
        // at call time.
        templist.Add("closepage_time", string.Format("{0:yyyyMMddHHmmss}", DateTime.Now));
        bool uploaded = UserAction.UploadUserAction("Service_Closepage", true, -1, -1, templist, true);
        if (!uploaded)
        {
            FFileLogger.Log("[Beacon]:BeaconUploadCloseGemPanel result:failed");
        }
    }

    public void BeaconUploadUpdateDia(float time)
    {
        Dictionary<string, string> templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");
        templist.Add("callback_time", time.ToString());
        bool uploaded = UserAction.UploadUserAction("Service_Callback", true, -1, -1, templist, true);
        FFileLogger.Log("[Beacon]:BeaconUploadUpdateDia result:" + (uploaded ? "success" : "failed") + " time=" + time);
    }

    /// <summary>
    /// Reports an authorization result. Error codes other than 0, 2005, 2002 and 1001 also resolve
    /// a fixed host and attach its IP, or "unknown" when resolution fails.
    /// </summary>
    public void BeaconUploadMSDKAuthorize(int error, float time)
    {
        Dictionary<string, string> templist = new Dictionary<string, string>();
        templist.Add("errorCode", error.ToString());
        templist.Add("param_FailCode", error.ToString());
        templist.Add("time", time.ToString());
        templist.Add("username", "none");
        if (error != 0 && error != 2005 && error != 2002 && error != 1001)
        {
            string ip = "unknown";
            IPAddress ad = Utility.HostNameToIpAdd("auth.example");
            if (ad != null)
            {
                ip = ad.ToString();
            }
            templist.Add("ipAddr", ip);
        }
        bool uploaded = UserAction.UploadUserAction("MSDKEvent", true, -1, -1, templist, true);
        FFileLogger.Log("[Beacon]:BeaconUploadMSDKAuthorize result:" + (uploaded ? "success" : "failed") + " error=" + error + " time=" + time);
    }

    //智能诊断
    public void BeaconUpLoadTCLS(int error, float time, string url)
    {
        Dictionary<string, string> templist = new Dictionary<string, string>();
        templist.Add("errorCode", error.ToString());
        templist.Add("param_FailCode", error.ToString());
        templist.Add("time", time.ToString());
        // Colons in the url are replaced with spaces before it is stored.
        if (string.IsNullOrEmpty(url))
            templist.Add("url", "unknown");
        else
            templist.Add("url", url.Replace(':', ' '));
        templist.Add("username", "none");
        // On a non-zero error the host of the given url is resolved; a url equal to "unknown"
        // skips the lookup.
        if (error != 0)
        {
            string ip = "unknown";
            if (url != "unknown")
            {
                IPAddress ad = Utility.HostNameToIpAdd(Utility.SimplifyUrl(url));
                if (ad != null)
                {
                    ip = ad.ToString();
                }
            }
            templist.Add("ipAddr", ip);
        }
        bool uploaded = UserAction.UploadUserAction("TCLSEvent", true, -1, -1, templist, true);
        FFileLogger.Log("[Beacon]:BeaconUpLoadTCLS result:" + (uploaded ? "success" : "failed") + " error=" + error);
    }
    //登录的账户接口进行beacon账号错误上报
    public void BeaconUploadLogin(int tgcpError = 0, int loginError = 0)
    {
        // Dictionary keys are case-sensitive here, so "userName" (the openid) and "username"
        // ("none") are two separate fields.
        Dictionary<string, string> templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("userName", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("userName", "unknown");
        templist.Add("tgcpError", tgcpError.ToString());
        templist.Add("loginError", loginError.ToString());
        templist.Add("username", "none");
        // The IP of the current main server connection is attached only when one of the two error
        // codes is non-zero.
        if (tgcpError != 0 || loginError != 0)
        {
            string ip = "unknown";
            IPAddress ad = Utility.HostNameToIpAdd(Utility.SimplifyUrl(FGameRoot.Instance.gcpConnection.GetCurrentConnectionURL()));
            if (ad != null)
            {
                ip = ad.ToString();
            }
            templist.Add("ipAddr", ip);
        }
        bool uploaded = UserAction.UploadUserAction("LoginEvent", true, -1, -1, templist, true);
        FFileLogger.Log("[Beacon]:BeaconUploadLogin result:" + (uploaded ? "success" : "failed") + " tgcpError=" + tgcpError + " loginError=" + loginError);
    }
    //登录的账户接口进行beacon账号错误上报
    public void BeaconUploadPvpLogin(int tgcpError = 0, int loginError = 0)
    {
        Dictionary<string, string> templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("userName", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("userName", "unknown");
        templist.Add("tgcpError", tgcpError.ToString());
        templist.Add("loginError", loginError.ToString());
        templist.Add("username", "none");
        if (tgcpError != 0 || loginError != 0)
        {
            string ip = "unknown";
            // Same report as BeaconUploadLogin, but it resolves the match server connection and
            // sends "PVPLoginEvent".
            IPAddress ad = Utility.HostNameToIpAdd(Utility.SimplifyUrl(FGameRoot.Instance.matchGCPConnection.GetCurrentConnectionURL()));
            if (ad != null)
            {
                ip = ad.ToString();
            }
            templist.Add("ipAddr", ip);
        }
        bool uploaded = UserAction.UploadUserAction("PVPLoginEvent", true, -1, -1, templist, true);
        FFileLogger.Log("[Beacon]:BeaconUploadPvpLogin result:" + (uploaded ? "success" : "failed") + " tgcpError=" + tgcpError + " loginError=" + loginError);
    }
    //上传Log。不能使用HTTP时不一定有效。
    public void BeaconUploadLog(string logText, int totalPart, int curPart)
    {
        // Sends one part of a split log. totalPart and curPart let the receiver reassemble the
        // parts; the os field is fixed to "Android".
        Dictionary<string, string> templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");
        templist.Add("os", "Android");
        templist.Add("graphicLevel", FSystemSetting.GetGraphicLevel().ToString());
        templist.Add("platformType", MSDK.Instance.loginRetInfo != null ? MSDK.Instance.loginRetInfo.platform.ToString() : "null");
        templist.Add("totalPart", totalPart.ToString());
        templist.Add("curPart", curPart.ToString());
        templist.Add("text", logText);
        bool uploaded = UserAction.UploadUserAction("FileLog", true, -1, -1, templist,true);
        FFileLogger.Log("[Beacon]:BeaconUploadLog result:" + (uploaded ? "success" : "failed"));

    }

    public void BeaconUploadDownload(string beginTime, string oldVer, string newVer, int errorCode,
        int gameErrorcode, string errorInfo, int totalTime, uint fileSize, string url)
    {
        FFileLogger.Log("BeaconUploadDownload: + beginTime: " + beginTime + "  gameErrorCode: " + gameErrorcode + "  errorInfo" + errorInfo +
                             "   totalTime: " + totalTime + "  fileSize: " + fileSize);
        var templist = new Dictionary<string, string>();
        if (MSDK.Instance.loginRetInfo != null && MSDK.Instance.loginRetInfo.openid != null)
            templist.Add("openid", MSDK.Instance.loginRetInfo.openid);
        else
            templist.Add("openid", "unknown");
        templist.Add("begintime", beginTime);
        templist.Add("oldversion", oldVer);
        templist.Add("version", newVer);
        templist.Add("errorcode", errorCode.ToString());
        templist.Add("gameerrorcode", gameErrorcode.ToString());
        templist.Add("errorinfo", errorInfo);
        templist.Add("totaltime", totalTime.ToString());
        templist.Add("fileSize", fileSize.ToString());
        // 预发布上报
        templist.Add("url", url.Replace(':', ' '));
        string ip = "unknown";
        // final_url holds the resolved IP of a fixed download host, or "unknown" when resolution
        // fails, not the url argument.
        IPAddress ad = Utility.HostNameToIpAdd("download.example");
        if (ad != null)
        {
            ip = ad.ToString();
        }
        templist.Add("final_url", ip);

        bool uploaded = UserAction.UploadUserAction("Service_DownloadEvent", true, -1, -1, templist, true);
    }


    public bool showMainVersionUpdateNew
    {
        get
        {
            // The update notice is shown only after level 2001003 has a score record.
            FLevelMgr mLevelMgr = FGameRoot.Instance.levelMgr;
            if (!mLevelMgr.HasScoreRecord(2001003)) return false;
            return hasSpecialVersionUpdate;
        }
    }

    public int GetTeamPVEAutoReviveTime()
    {
        // Relive settings come from record 0 of the relive table; a missing record gives 0.
        var cfg = FTableMgr.Instance.resMultiPveReliveCfg.GetRecord(0);
        if (cfg != null)
            return cfg.iAutoReliveTickTime;
        return 0;
    }

    /// <summary>
    /// Picks the immediate relive cost by relive count.
    /// </summary>
    public int GetTeamPVEImmNeedRebornCoin(int rebornCount)
    {
        var cfg = FTableMgr.Instance.resMultiPveReliveCfg.GetRecord(0);
        if (cfg != null)
        {
            // Counts 0 and 1 both use the first cost, and 2 to 4 use their own fields. Any other
            // count, such as 7 or -1, uses the fifth cost.
            if (rebornCount == 1 || rebornCount == 0)
                return cfg.iFisrtCostNum;
            if (rebornCount == 2)
                return cfg.iSecondCostNum;
            if (rebornCount == 3)
                return cfg.iThirdCostNum;
            if (rebornCount == 4)
                return cfg.iForthCostNum;
            return cfg.iFifthCostNum;
        }
        // Without a relive record the cost is 0 and the miss is logged.
        FFileLogger.Log("[FGlobalMiscData]:GetImmNeedRebornCoin ResMultiPveReliveCfg is null.");
        return 0;
    }

    public int GetTeamPVEAllDeadEndTime()
    {
        var cfg = FTableMgr.Instance.resMultiPveReliveCfg.GetRecord(0);
        if (cfg != null)
            return cfg.iAllDeadTickTime;
        FFileLogger.Log("[FGlobalMiscData]:GetTeamPVEAllDeadEndTime ResMultiPveReliveCfg is null.");
        return 0;
    }

    public int GetTeamPVERevivedGiftScore()
    {
        var cfg = FTableMgr.Instance.resMultiPveReliveCfg.GetRecord(0);
        if (cfg != null)
            return cfg.iCostReliveGiftScore;
        FFileLogger.Log("[FGlobalMiscData]:GetTeamPVERevivedScore ResMultiPveReliveCfg is null.");
        return 0;
    }

    public bool ShowMultPVENetTips(POPMSG_CALLBACK callBack)
    {
        // On a local-area connection no popup is shown and false is returned. Otherwise the
        // network tip is shown with two buttons, true is returned, and the caller waits for
        // callBack.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            return false;
        FPopMsgMgr.Instance.Show(700145, POPMSG_TYPE.OK_NO, string.Empty, callBack, FTableMgr.Instance.GetPopMsgStr(100), FTableMgr.Instance.GetPopMsgStr(101));
        return true;
    }

    public void InitUserSvrDataDic(string data)
    {
        // The old entries are cleared and the dictionary is then replaced by the parsed one. An
        // empty or null string leaves it empty, which still counts as initialized.
        Instance.svrDataDic.Clear();
        if (!string.IsNullOrEmpty(data))
        {
            Instance.svrDataDic = LitJson.JsonMapper.ToObject<Dictionary<string, System.Object>>(data);
        }
        // This flag is what lets UploadUserSetting send.
        IsInitUsrData = true;
    }

    /// <summary>
    /// Inserts or overwrites the key and uploads the whole dictionary on every call.
    /// </summary>
    public void SetUserSvrDataDic(string keyname, System.Object value)
    {
        if (svrDataDic.ContainsKey(keyname))
        {
            svrDataDic[keyname] = value;
        }
        else
        {
            svrDataDic.Add(keyname, value);
        }
        UploadUserSetting();

        FFileLogger.Log("FGlobalMiscData::SetUserSvrDataDic() keyname:" + keyname);

        // The logging casts value to bool for the lansquenet tutorial key and to int for the other
        // three listed keys, so those keys must be given values of those types.
        if (keyname.Equals(((int)ServerSetUsrConfig.IsGetZhuDongSkillLansTutorialShowed).ToString()))
        {
            FFileLogger.Log("FGlobalMiscData::SetUserSvrDataDic() IsGetZhuDongSkillLansTutorialShowed:" + ((bool)value).ToString());
        }
        else if (keyname.Equals(((int)ServerSetUsrConfig.UseLansZhuDongSkillTutorialTime).ToString()))
        {
            FFileLogger.Log("FGlobalMiscData::SetUserSvrDataDic() UseLansZhuDongSkillTutorialTime:" + ((int)value).ToString());
        }
        else if (keyname.Equals(((int)ServerSetUsrConfig.IsOpenAutoAnim).ToString()))
        {
            FFileLogger.Log("FGlobalMiscData::SetUserSvrDataDic() IsOpenAutoAnim:" + ((int)value).ToString());
        }
        else if (keyname.Equals(((int)ServerSetUsrConfig.IsSideShowDamageNumber).ToString()))
        {
            FFileLogger.Log("FGlobalMiscData::SetUserSvrDataDic() IsSideShowDamageNumber:" + ((int)value).ToString());
        }
    }

    /// <summary>
    /// Returns the stored value. A missing key is inserted with defaultValue and uploaded right
    /// away, so even a read can change server data.
    /// </summary>
    public System.Object GetUserSvrData(string keyname, System.Object defaultValue = null)
    {
        if (svrDataDic.ContainsKey(keyname))
        {
            return svrDataDic[keyname];
        }
        else
        {
            // A null default is stored too. The later log casts need a bool or int default for the
            // four listed keys.
            svrDataDic.Add(keyname, defaultValue);
            UploadUserSetting();
            
            FFileLogger.Log("FGlobalMiscData::GetUserSvrData() keyname:" + keyname);

            if (keyname.Equals(((int)ServerSetUsrConfig.IsGetZhuDongSkillLansTutorialShowed).ToString()))
            {
                FFileLogger.Log("FGlobalMiscData::GetUserSvrData() IsGetZhuDongSkillLansTutorialShowed:" + ((bool)defaultValue).ToString());
            }
            else if (keyname.Equals(((int)ServerSetUsrConfig.UseLansZhuDongSkillTutorialTime).ToString()))
            {
                FFileLogger.Log("FGlobalMiscData::GetUserSvrData() UseLansZhuDongSkillTutorialTime:" + ((int)defaultValue).ToString());
            }
            else if (keyname.Equals(((int)ServerSetUsrConfig.IsOpenAutoAnim).ToString()))
            {
                FFileLogger.Log("FGlobalMiscData::GetUserSvrData() IsOpenAutoAnim:" + ((int)defaultValue).ToString());
            }
            else if (keyname.Equals(((int)ServerSetUsrConfig.IsSideShowDamageNumber).ToString()))
            {
                FFileLogger.Log("FGlobalMiscData::GetUserSvrData() IsSideShowDamageNumber:" + ((int)defaultValue).ToString());
            }

            return defaultValue;
        }
    }

    #region 各玩法条件editor
    /// <summary>
    /// A bound of 0 or less means no limit. For example, minVip 3 with maxVip 0 accepts VIP 5 but
    /// rejects VIP 2.
    /// </summary>
    public static bool CheckVipAndLevelEnable(int minVip, int maxVip, int minLevel, int maxLevel)
    {
        int roleLv = FRoleManager.Instance.curLvInfo.lv;
        int vipLv = FGlobalPlayerData.Instance.VipLevel;
        if (minVip > 0 && vipLv < minVip)
            return false;
        if (maxVip > 0 && vipLv > maxVip)
            return false;
        if (minLevel > 0 && roleLv < minLevel)
            return false;
        if (maxLevel > 0 && roleLv > maxLevel)
            return false;
        return true;
    }

    /// <summary>
    /// A zero maximum with a positive minimum is replaced by the game's highest VIP or role level,
    /// so "no upper bound" becomes an explicit one.
    /// </summary>
    public static void SetMaxForVipAndLevel(ref sbyte maxVip
            , sbyte minVip, ref sbyte maxLevel, sbyte minLevel)
    {
        if (maxVip == 0 && minVip > 0)
            maxVip = (sbyte)FGlobalPlayerData.Instance.MaxVipLevel;
        if (maxLevel == 0 && minLevel > 0)
            maxLevel = (sbyte)FGlobalPlayerData.Instance.MaxRoleLevel;
    }
    #endregion

    /// <summary>
    /// 是否显示带队标志
    /// </summary>
    /// <returns></returns>
    public bool IsShowTeamMark() 
    {
        if (!Instance.IsPVPMode() || FPVPManger.Instance == null)
        {
            return false;
        }
        else if (FPVPManger.Instance.roomType == RoomType.ROOMTYPE_8VS8_MANUAL_PVE ||
			 FPVPManger.Instance.roomType == RoomType.ROOMTYPE_4VS4_MANUAL)
        {
            // The team mark shows only in PVP games in one of the two manual room types.
            return true;
        }
        return false;
    }


    //功能开放==
    //幸福模式入口-所有功能都新
    public bool IsHappyModeNew
    {
        // The happy-mode badge stays while any of its three sub-modes still counts as new.
        get { 
            return IsBigHeadNew || IsGetResNew || IsYongBing4V4New;
        }
    }

    //幸福爆炸头
    public bool IsBigHeadNew
    {
        get { 
            // A locked or forbidden sub-mode never counts as new; otherwise it is new until its
            // pref is set.
            if((CheckFuncForbid(48) || CheckFuncLock(48))){
                return false;
            }
            return PlayerPrefs.GetInt("BigHead_New") == 0; 
        }
        set { 
            // Any assignment, true or false, marks the mode as seen.
            PlayerPrefs.SetInt("BigHead_New", 1);
            // While the PVP entrance screen is open, its happy-mode badge is hidden once no
            // sub-mode is new any more.
            if (FFEStateManager.Instance.GetCurrentState() is FFEPVPEntranceState)
            {
                if (IsHappyModeNew == false)
                {
                    if (FFrontEndHUD.Instance.pvpEntrancePanel != null)
                        FFrontEndHUD.Instance.pvpEntrancePanel.HappyModeNew.SetActive(false);
                }
            }
        }
    }
    //随机获得方式
    public bool IsGetResNew
    {
        get {
            if ((CheckFuncForbid(49) || CheckFuncLock(49)))
            {
                return false;
            }
            return PlayerPrefs.GetInt("GetRes_New") == 0; 
        }
        set {
            PlayerPrefs.SetInt("GetRes_New", 1);
            if (FFEStateManager.Instance.GetCurrentState() is FFEPVPEntranceState)
            {
                if (IsHappyModeNew == false)
                {
                    if (FFrontEndHUD.Instance.pvpEntrancePanel != null)
                        FFrontEndHUD.Instance.pvpEntrancePanel.HappyModeNew.SetActive(false);
                }
            }
        }
    }
    //勇幻四排
    public bool IsYongBing4V4New
    {
        get
        {
            if ((CheckFuncForbid(51) || CheckFuncLock(51)))
            {
                return false;
            }
            return PlayerPrefs.GetInt("YongBing4V4_New") == 0;
        }
        set
        {
            PlayerPrefs.SetInt("YongBing4V4_New", 1);
            if (FFEStateManager.Instance.GetCurrentState() is FFEPVPEntranceState)
            {
                if (IsHappyModeNew == false)
                {
                    if (FFrontEndHUD.Instance.pvpEntrancePanel != null)
                        FFrontEndHUD.Instance.pvpEntrancePanel.HappyModeNew.SetActive(false);
                }
            }
        }
    }

    //摇一摇
    public int ShakeNew
    {
        get 
        {
            // A forbidden shake function reports 1, the same as already seen. The setter stores 1
            // whatever value it gets.
            if (CheckFuncForbid(4))
            {
                return 1;
            }
            return PlayerPrefs.GetInt("Shake_New"); 
        }
        set { PlayerPrefs.SetInt("Shake_New", 1); }
    }

    //附近人
    public int NearPersonNew
    {
        get 
        {
            // A locked nearby-person function reports 1, the same as already seen.
            if (CheckFuncLock(6))
            {
                return 1;
            }
            return PlayerPrefs.GetInt("NearPerson_New"); 
        }
        set { PlayerPrefs.SetInt("NearPerson_New", 1); }
    }

    //组队PVE
    public bool PVETeamLock
    {
        // Same switch 9 check as IsDisableTutorialPVE, without the guest condition.
        get { return Instance.CheckFuncLock(9) || Instance.CheckFuncForbid(9); }
    }
    //房间链接PVE
    public bool RoomLinkPveNew
    {
        // New until its setter has run once; the setter stores 1 whatever value it gets.
        get { return PlayerPrefs.GetInt("RoomLinkPve_New") == 0; }
        set { PlayerPrefs.SetInt("RoomLinkPve_New", 1); }
    }

    //房间链接PVP
    public bool RoomLinkPvpNew
    {
        get { return PlayerPrefs.GetInt("RoomLinkPvp_New") == 0; }
        set { PlayerPrefs.SetInt("RoomLinkPvp_New", 1); }
    }

    //主界面音乐
    public bool FrondEndMusicNew
    {
        get { return false; }
        set { }
    }

    //远征
    public bool ExpedtionNew
    {
        get 
        {
            // Expedition is new only when switch 55 allows it, access control does not disable it
            // and its pref is still unset.
            if (Instance.CheckFuncForbid(55) || Instance.CheckFuncLock(55))
            {
                return false;
            }
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_Expedition) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                return false;
            }
            return PlayerPrefs.GetInt("Expedtion_New") == 0; 
        }
        set { PlayerPrefs.SetInt("Expedtion_New", 1); }
    }

    //二级密码
    public bool SecondCodeNew
    {
        get 
        {
            // The second-code badge needs a score on 2001003, a code manager and the Input state,
            // before the pref check.
            FLevelMgr mLevelMgr = FGameRoot.Instance.levelMgr;
            if (!mLevelMgr.HasScoreRecord(2001003)) return false;
            if(FTreasureCodeManager.Instance == null)return false;
            SecondCodeState m_state = FTreasureCodeManager.Instance.GetSecCodeState();
            if (m_state != SecondCodeState.Input) return false; 
            return PlayerPrefs.GetInt("SecondCode_new") == 0; 
        }
        set { PlayerPrefs.SetInt("SecondCode_new", 1); }
    }

    //起床闹钟
    public bool AlarmSysNew
    {
        get
        {
            // The alarm badge needs a score on 2001003 and a visible alarm icon, before the pref
            // check.
            FLevelMgr mLevelMgr = FGameRoot.Instance.levelMgr;
            if (!mLevelMgr.HasScoreRecord(2001003)) return false;
            if (FAlarmMgr.Instance == null) return false;
            if(!FAlarmMgr.Instance.IsShowAlarmIcon())return false;
            return PlayerPrefs.GetInt("AlarmSys_new") == 0;
        }
        set { PlayerPrefs.SetInt("AlarmSys_new", 1); }
    }

    //追踪导弹
    public bool BountyNew
    {
        get
        {
            // The bounty badge is hidden when there is no bounty manager or the bounty system is
            // locked.
            if (FBountyMgr.Instance == null) return false;
            if (FBountyMgr.Instance.CheckBountyLock()) return false;
            return PlayerPrefs.GetInt("Bounty_New") == 0;
        }
        set { PlayerPrefs.SetInt("Bounty_New", 1); }
    }

    //个人称号系统
    public bool TitleSystemNew
    {
        get { return false; }
        set {  }
    }

    public void HandleGlobaFuncSwitchReq()
    {
        // Sends an empty request for the function switch table.
        CSGlobalFuncSwitchReq req = new CSGlobalFuncSwitchReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_GLOBALFUNC_SWITCH_REQ, req);
    }

    /// <summary>
    /// bSwitchType 2 means locked, 1 forbidden and 3 open. An id with no entry matches none of the
    /// three checks.
    /// </summary>
    public bool CheckFuncLock(int funcId)
    {
        if (dicFuncSwitchCfg.ContainsKey(funcId) && dicFuncSwitchCfg[funcId].bSwitchType == 2)
            return true;
        return false;
    }

    public bool CheckFuncForbid(int funcId)
    {
        if (dicFuncSwitchCfg.ContainsKey(funcId) && dicFuncSwitchCfg[funcId].bSwitchType == 1)
            return true;
        return false;
    }

    public bool CheckFuncOpen(int funcId)
    {
        if (dicFuncSwitchCfg.ContainsKey(funcId) && dicFuncSwitchCfg[funcId].bSwitchType == 3)
            return true;
        return false;
    }


    /// <summary>
    /// Switch entries keyed by function id, read by every CheckFunc method.
    /// </summary>
    public Dictionary<int, GlobalFuncSwitchInfo> dicFuncSwitchCfg = new Dictionary<int, GlobalFuncSwitchInfo>();
    public Dictionary<int, GlobalCfg> dicGlobalCfg = new Dictionary<int, GlobalCfg>();

    public string CurBuyGemChannel
    {
        set { _CurBuyGemChannel = value; }
        get { return _CurBuyGemChannel; }
    }
    private string _CurBuyGemChannel;

    public bool IsAllowLook = true;
    protected int playerGameMainWeapon;
    protected int playerGameSubWeapon;
    public int PlayerGameMainWeapon
    {
        get { return playerGameMainWeapon; }
        set { playerGameMainWeapon = value; }
    }
    public int PlayerGameSubWeapon
    {
        get { return playerGameSubWeapon; }
        set { playerGameSubWeapon = value; }
    }
    /// <summary>
    /// Swaps main and sub weapon. Nothing happens without a sub weapon, and a main weapon of 0 is
    /// first loaded from storage. For example, main 101 and sub 202 become main 202 and sub 101.
    /// </summary>
    public void OnPlayerSwitchWeapon()
    {
        if (playerGameSubWeapon == 0)
            return;
        if (playerGameMainWeapon == 0)
            InitPlayerGameWeaponInfo();
        int temp = playerGameMainWeapon;
        playerGameMainWeapon = playerGameSubWeapon;
        playerGameSubWeapon = temp;
    }
    /// <summary>
    /// Takes the main role's hand ids from storage; with no taken info, fixed default ids are used.
    /// </summary>
    public void InitPlayerGameWeaponInfo()
    {
        var role = StorageModule.Instance.GetMainRoleGID();
        var weaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(role);
        if (weaponInfo != null)
        {
            playerGameMainWeapon = weaponInfo.iMainHandID;
            playerGameSubWeapon = weaponInfo.iOffHandID;
        }
        else
        {
            playerGameMainWeapon = 101001;
            playerGameSubWeapon = 102001;
        }
    }
    /// <summary>
    /// Zeroing both makes the next OnPlayerSwitchWeapon return early until the weapons are set
    /// again.
    /// </summary>
    public void ClearPlayerGameWeaponInfo()
    {
        playerGameMainWeapon = 0;
        playerGameSubWeapon = 0;
    }
    #region 低电量弹框
    bool _isUserKnowLowPower = false;
    /// <summary>
    /// Shows the low-power dialog once per low-power period, and never during a tutorial. It
    /// returns true only on the call that shows the dialog.
    /// </summary>
    public bool CheckNeedShowLowPowerModeDialog()
    {
        if (FTutorialManager.Instance != null && FTutorialManager.Instance.IsIntutorial())
            return false;

        bool isLowPower = Utility.IsLowPowerModeEnabled();
        // Leaving low-power mode re-arms the dialog for the next time the mode turns on.
        if (!isLowPower)
            _isUserKnowLowPower = false;
        if (isLowPower)
        {
            // For example, the first call in low power shows the dialog and returns true, later
            // calls return false, and after power mode turns off and on again it shows once more.
            if (!_isUserKnowLowPower)
            {
                _isUserKnowLowPower = true;
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(1001008), POPMSG_TYPE.OK_NO, string.Empty, OnLowPowerDialogEnd);
            }
            else
                return false;
        }
        return isLowPower;
    }

    /// <summary>
    /// Only logs the choice; confirming or declining has no other effect.
    /// </summary>
    void OnLowPowerDialogEnd(bool isConfirmed)
    {
        FDebug.LogError("FGlobalMiscData::OnLowPowerDialogEnd\tisConfirmed:" + isConfirmed);
    }

    #endregion

    #region 2017新排行榜相关

    /// <summary>
    /// Starts at -1, so the first RefreshWeekMaxLevel with any level of 0 or more is stored.
    /// </summary>
    int _weekMaxLevelIdx = -1;
    /// <summary>
    /// Only raises the stored value. The weekMaxLevelIdx setter can lower or reset it.
    /// </summary>
    public void RefreshWeekMaxLevel(int level)
    {
        if (_weekMaxLevelIdx < level)
        {
            _weekMaxLevelIdx = level;
        }
    }

    public int weekMaxLevelIdx
    {
        get
        {
            return _weekMaxLevelIdx;
        }
        set
        {
            _weekMaxLevelIdx = value;
        }
    }

    private int _weeklyHighestScore;

    public int chlgWeeklyHighestScore
    {
        get { return _weeklyHighestScore; }
        set { _weeklyHighestScore = value; }
    }
    private int _chlghistoricHighestScore;

    public int chlghistoricHighestScore
    {
        get { return _chlghistoricHighestScore; }
        set { _chlghistoricHighestScore = value; }
    }
    #endregion

    #region 经验加成相关
    /// <summary>
    /// Finds the first experience-bonus record whose inclusive level range holds level. Its title
    /// and text are returned through the ref parameters.
    /// </summary>
    public void CheckHasExpAdd(int level, ref bool hasExpAdd, ref string expAddTitle, ref string expAddDesc)
    {
        RecordTable<ResExpAdditionCfg> recordTable = FTableMgr.Instance.expAdditionCfg;
        // A missing table, or function switch 47 being forbidden or locked, clears all three
        // outputs.
        if (recordTable == null || CheckFuncForbid(47) || CheckFuncLock(47))
        {
            hasExpAdd = false;
            expAddTitle = string.Empty;
            expAddDesc = string.Empty;
            return;
        }

        for (int i = 0; i < recordTable.Count; i++)
        {
            ResExpAdditionCfg record = recordTable.GetRecord(i);
            // Both ends are inclusive, so with a range of 10..20 both level 10 and level 20 match.
            if (level >= record.iBeginLevel && level <= record.iEndLevel)
            {
                expAddTitle = FTableMgr.BytesToString(ref record.szTitle);
                expAddDesc = FTableMgr.BytesToString(ref record.szContent);
                hasExpAdd = true;
                return;
            }
        }
        // When no range matches, only hasExpAdd is reset; the title and description keep whatever
        // the caller passed in.
        hasExpAdd = false;
    }
    #endregion
}
