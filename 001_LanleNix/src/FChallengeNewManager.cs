/*
 * Runs the client side of a multi-level challenge run. It keeps one SubLevelInfo per level in the
 * server's list and tracks position with CurrentLevelIndex for all levels and
 * CurrentBattleLevelIndex for non-award levels only. Server replies arrive through
 * HandleChallengeMessage, which checks the reply against waitRspOp and then calls an On...Rsp
 * method that starts the next step: enter reply, then level-list request, then
 * DoEnterChallengeMode; start reply, then DoEnterChallengeLevel; report reply, then loading the
 * next level. On level exit it snapshots stats into ChallengeLevelSaveData and global player data,
 * sends an end or report request, and advances the indices, possibly jumping ahead for a skip. It
 * also holds client-side drop rolls, revive requests, timeout retries and reward aggregation, with
 * listeners attached in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using protocol;
using PathologicalGames;

/// <summary>
/// Members are often read through the static Instance, which resolves to
/// FGameRoot.Instance.challengeNewMgr, rather than through this component, so both must refer to
/// the same object for the shared state to stay consistent.
/// </summary>
public class FChallengeNewManager : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Reset to false by every start response, so a test-mode flag never carries into a new run.
    /// </summary>
    public bool IsAutoTestMode = false;

    /// <summary>
    /// When true, a report reply loads the next level at once, with the result shown during
    /// loading. When false, the report reply shows the result panel instead, and
    /// DoEnterChallengeLevel loads award levels with a scene change through LoadSection without
    /// entering the game.
    /// </summary>
    public static bool Is_Show_Level_Result_When_Loading = true;

    /// <summary>
    /// One entry per level in the server's level list. mSubLevel and mUnitRandomPoolID come from
    /// OnGetLevelListRsp. Drop data and the super-soldier count are written only for the level
    /// about to be played, by the start and report replies, and mLevelBaseGrade is overwritten by
    /// the start reply.
    /// </summary>
    public class SubLevelInfo
    {
        public FSubLevel mSubLevel;
        public int mUnitRandomPoolID;
        public int mSuperSoldierNum;
        public protocol.ChlgDropList mLevelDropItems;
        public protocol.ChlgGoblinDrop mChlgGoblinDrop;
        public protocol.ChlgEliteDrop mChlgEliteDrop;
        /// <summary>
        /// Same default as the fallback in GetLevelBaseGrade, so a level without server data and an
        /// out-of-range index both yield 300.
        /// </summary>
        public int mLevelBaseGrade = 300;
    };

    /// <summary>
    /// Null until the first level-list reply. Most accessors below index it without a null check,
    /// so they are only valid after that reply.
    /// </summary>
    private SubLevelInfo[] levelInfos = null;

    public float BotAliveMaxTime = 60f;
    public string CurrentBattleMapName = string.Empty;

    /// <summary>
    /// Op code stored when a request is sent and compared with the reply's chOp in
    /// HandleChallengeMessage. The report, end and revive replies reset it to 0.
    /// </summary>
    private int waitRspOp;

    private Dictionary<int, int> dicHasReqChapter = new Dictionary<int, int>();

    public SubLevelInfo[] GetLevelInfos()
    {
        return levelInfos;
    }

    /// <summary>
    /// AttachEvent and DetachEvent both walk this array, so a key added here is registered and
    /// released together.
    /// </summary>
    private uint[] eventKeyArray = new[]
    {
		FEventDefine.StartGame, //新闯关模式开始
        FEventDefine.RefreshNewChallenge,
		FEventDefine.IS_CHLG_SKIP_OPEN_REQ
    };

    /// <summary>
    /// Selects an index into a level's astDropUnit in GetLevelDropItems: Level reads entry 0 and
    /// SuperSoldier reads entry 1.
    /// </summary>
    public enum eDropItemsType
    {
        Level,
        SuperSoldier,
    }

    /// <summary>
    /// CurrentLevelIndex indexes levelInfos and counts award levels too. CurrentBattleLevelIndex
    /// counts only non-award levels. StartLevelIndex is where the run began after any server skip.
    /// WantSkipToLevelIndex is a pending skip target in battle-level terms.
    /// </summary>
    public int CurrentLevelIndex { get; set; }
    public int LastLevelIndex { get; set; }
    public int WantSkipToLevelIndex { get; set; }
    public int CurrentBattleLevelIndex { get; set; }
    public int StartLevelIndex { get; set; }

    /// <summary>
    /// Both flags are cleared when DoEnterChallengeLevel begins. In this class they are set again
    /// only on the same-scene path, after the in-place reload succeeds.
    /// </summary>
    public bool IsLoadLevelFinish { get; set; }
    public bool IsTaskLevelLoadFinish { get; set; }

    /// <summary>
    /// Destroyed and nulled by InitGameUI once the loading view gives way to the game view.
    /// </summary>
    private GameObject _loadingUIRoot = null;
    public GameObject LoadingUIRoot
    {
        get { return _loadingUIRoot; }
        set { _loadingUIRoot = value; }
    }

    private bool _isSendSkipLvTest = false;
    public bool isSendSkipLvTest
    {
        get { return _isSendSkipLvTest; }
        set { _isSendSkipLvTest = value; }
    }

    private float skipChlgScoreCrit = 1f;

    /// <summary>
    /// 跳关后的奖励会乘以此倍数的评分
    /// 新关卡模式：大于1是跳关之后计分有加成
    /// </summary>
    public float SkipChlgScoreCrit
    {
        // Set by OnStartGameRsp from the server's integer crit divided by 1000, clamped so it
        // never falls below 1.
        get { return skipChlgScoreCrit; }
        set { skipChlgScoreCrit = value; }
    }

    private GameObject _gameUIRoot = null;
    public GameObject GameUIRoot
    {
        get { return _gameUIRoot; }
        set { _gameUIRoot = value; }
    }

    /// <summary>
    /// Cleared by OnStartLevelLoading and set by OnEndLevelLoading, so bots may spawn only between
    /// the end of one load and the start of the next.
    /// </summary>
    public bool CanSpawnBotWaves = false;
    private bool _needHideGameUI = false;
    public bool NeedHideGameUI
    {
        get
        {
            // The first level never hides the game UI, whatever was stored. After a skip the
            // landing level also counts as first. For example, with CurrentLevelIndex 0 and
            // StartLevelIndex 0, setting true still reads false.
            return (Instance.IsCurrentFirstLevel() || !_needHideGameUI) ? false : true;
        }
        set
        {
            _needHideGameUI = value;
        }
    }

    /// <summary>
    /// 关卡进度界面切换到游戏界面后调用
    /// </summary>
    public void InitGameUI()
    {
        // Destroys the loading UI right away, then unloads unused assets 0.1 s later through
        // Invoke. The string must match the UnloadUnusedAssets method name.
        if (Instance.LoadingUIRoot != null)
        {
            DestroyImmediate(Instance.LoadingUIRoot);
            Instance.LoadingUIRoot = null;
            Invoke("UnloadUnusedAssets", 0.1f);
        }

		// A cached game UI is re-enabled and the reference dropped so it is shown only once. With
		// nothing cached, the hide flag is cleared instead.
		if ( Instance.GameUIRoot != null)
		{
			Instance.GameUIRoot.SetActive( true );
			Instance.GameUIRoot = null;
		}
		else
		{
			NeedHideGameUI = false;
		}
    }

    public int HistoricHighestScoreLevelIdx { get; set; }
    private int _historicMaxLevelIdx = 0;
    public int HistoricMaxLevelIdx
    {
        get
        {
            // Stored on the Instance object, not necessarily this one, and reads 0 when there is
            // no instance.
            FChallengeNewManager cur = Instance;
            if (cur == null)
            {
                return 0;
            }
            return cur._historicMaxLevelIdx;
        }
        set
        {
            FChallengeNewManager cur = Instance;
            if (cur == null)
            {
                return;
            }
            // Any change re-evaluates access via RefreshAccessByTutorial, because unlocks can
            // depend on the furthest level reached.
            cur._historicMaxLevelIdx = value;

            if (FSysAccessController.Instance != null)
            {
                FSysAccessController.Instance.RefreshAccessByTutorial();
            }
        }
    }
    public int ChallengeTodayGold { get; set; }
    public int ChallengeTodayMoney { get; set; }
    /// <summary>
    /// The backing fields for these totals are TssSdtInt, converted implicitly to and from int by
    /// the property accessors.
    /// </summary>
    private TssSdtInt totalScore = 0;
    public int ServerConfirmTotalScore
    {
        get { return totalScore; }
        set { totalScore = value; }
    }
    private TssSdtInt totalGold = 0;
    public int ServerConfirmTotalGold
    {
        get { return totalGold; }
        set { totalGold = value; }
    }
    private TssSdtInt totalChlgMoney = 0;
    public int ServerConfirmTotalChlgMoney
    {
        get { return totalChlgMoney; }
        set { totalChlgMoney = value; }
    }
    public int ServerConfirmLevelGainScore { get; set; }
    public int ServerConfirmLevelGainGold { get; set; }
    public int ServerConfirmLevelGainChlgMoney { get; set; }
    private bool reachGoldBound = false;
    public bool IsReachGoldBound
    {
        get { return reachGoldBound; }
        set { reachGoldBound = value; }
    }
    private bool reachChlgMoneyBound = false;
    public bool IsReachChlgMoneyBound
    {
        get { return reachChlgMoneyBound; }
        set { reachChlgMoneyBound = value; }
    }

    private TssSdtInt chlgDeathTimes = 0;
    public int ChlgDeathTimes
    {
        get { return chlgDeathTimes; }
        set { chlgDeathTimes = value; }
    }
    private TssSdtInt chlgReviveTimes = 0;
    public int ChlgReviveTimes
    {
        get { return chlgReviveTimes; }
        set { chlgReviveTimes = value; }
    }
    public int ChlgLeftReviveTimes
    {
        get
        {
            // Remaining revives are the VIP level's iChlgRebornMaxTimes minus revives already
            // used, for example 3 - 1 = 2. Without a VIP record it returns 0, and the difference
            // is not clamped.
            tdrStruct.ResVipCfg cfg = FTableMgr.Instance.vipcfg.FindRecord(FGlobalPlayerData.Instance.VipLevel);
            if (cfg != null)
            {
                return cfg.iChlgRebornMaxTimes - ChlgReviveTimes;
            }
            return 0;
        }
    }

    /// <summary>
    /// 要发送给服务器的累计数据表
    /// </summary>
    private ChallengeLevelSaveData levelSaveData = new ChallengeLevelSaveData();
    /// <summary>
    /// Accumulates the current level's data for the end or report request. OnStartGameRsp replaces
    /// the whole object at the start of every run.
    /// </summary>
    public ChallengeLevelSaveData LevelSaveData
    {
        get { return levelSaveData; }
        set { levelSaveData = value; }
    }

    private EExitGameType _lastExitGameType;
    public EExitGameType lastExitGameType { get { return _lastExitGameType; } set { _lastExitGameType = value; } }

    /// <summary>
    /// Recomputed at the end of OnExitChallengeLevel by comparing the finished and next scene
    /// paths, and reset to false by each start reply.
    /// </summary>
    public bool IsSameSceneWithLastLevel = false; // 本关与上一关是否使用相同的场景，是则跳过OnEnd和OnStart的"等待"逻辑

    public static FChallengeNewManager Instance
    {
        get { return FGameRoot.Instance.challengeNewMgr; }
    }

    /// <summary>
    /// Init has an empty body, so this call performs no work.
    /// </summary>
    public void InstanceInit()
    {
        // 之前由Awake调用的逻辑放到这里
        Init();
    }

    #region IEventListener Members
    // ====关卡相关=============================================================
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        // StartGame is a no-op. RefreshNewChallenge re-initialises challenge settings on each
        // lansquenet pawn and non-skill weapon. The skip-open query goes to this manager when
        // eChallengeV2 is neither locked nor forbidden, and to FChallengeManager otherwise. Always
        // returns true.
        switch (key)
        {
            case FEventDefine.StartGame:
                {
                    break;
                }
            case FEventDefine.RefreshNewChallenge:
                {
                    // 刷新兰斯动画设置
                    if (FPlayerController.Instance.LansqunetMgr != null)
                    {
                        for (int i = 0; i < FPlayerController.Instance.LansqunetMgr.LansquenetList.Count; ++i)
                        {
                            FAIController item = FPlayerController.Instance.LansqunetMgr.LansquenetList[i];
                            // Empty controller slots and controllers without a pawn are skipped.
                            if (item == null || item.MyPawn == null)
                            {
                                continue;
                            }
                            FLansquenetPawn lans = item.MyPawn as FLansquenetPawn;
                            lans.InitChallengeNew();
                        }
                    }
                    // 刷新武器动画设置
                    UpdateChallengeWeaponData();
                    break;
                }
            case FEventDefine.IS_CHLG_SKIP_OPEN_REQ:
                {
                    if ((!FGlobalMiscData.Instance.CheckFuncLock((int)EFuncType.eChallengeV2)) && (!FGlobalMiscData.Instance.CheckFuncForbid((int)EFuncType.eChallengeV2)))
                    {
                        HandleSkipChlgIsOpenReq();
                    }
                    else
                    {

                        FChallengeManager.Instance.HandleSkipChlgIsOpenReq();
                    }
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// All keys register at the same priority, 0.
    /// </summary>
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion

    #region Unity Methods

    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            // Paired one-to-one with DetachListenerNow in DetachEvent over the same key array.
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, this.eventKeyArray[i]);
        }
    }

    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, this.eventKeyArray[i]);
        }
    }

    private void AttachNetEvent()
    {
        // HandleChallengeMessage is the single entry point for every new-challenge reply.
        // DetachNetEvent removes the same delegate.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_NEW_CHLG_RES, HandleChallengeMessage);
        FFileLogger.Log("FChallengeNewManager::AttachNetEvent");
    }

    private void DetachNetEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_NEW_CHLG_RES, HandleChallengeMessage);
        FFileLogger.Log("FChallengeNewManager::DetachNetEvent");
    }

    protected virtual void Start()
    {
        // Listeners go up in Start, not Awake, and come down in OnDestroy, which also stops
        // coroutines so none outlive the component.
        AttachEvent();
        AttachNetEvent();
    }

    protected virtual void OnDestroy()
    {
        DetachEvent();
        DetachNetEvent();

		StopAllCoroutines();
    }

    #endregion

    #region new challenge level operation

    private void Init()
    {
    }

    // 考虑到和服务器之间的数据传送，这里的Score指的是只考虑玩兰斯匹配奖励星星前的成绩
    public int GetRealtimeTotalScore()
    {
        // Adds the server-confirmed run total to the unconfirmed in-level score, for example 1200
        // + 350 = 1550. OnGameEndRsp_Report zeroes PlayerScore when it replaces the total, so a
        // level is never counted twice.
        int cur_game_score = FGameManager.Instance.PlayerScore;
        return ServerConfirmTotalScore + cur_game_score;
    }


    public int AllocSuperSoldierIndex()
    {
        // Post-increment returns the current counter, then advances it, so successive calls yield
        // 0, 1, 2 within the same save-data object.
        return levelSaveData.SuperSoldierIndexAlloc++;
    }

    public protocol.DropItem GetSuperSoldierDropItem(int index)
    {
        // Indices outside the elite drop array give null rather than throwing. CurrentLevelIndex
        // itself is not range-checked here.
        if (index < 0 || index >= levelInfos[CurrentLevelIndex].mChlgEliteDrop.astEliteDrop.Length)
        {
            return null;
        }
        return levelInfos[CurrentLevelIndex].mChlgEliteDrop.astEliteDrop[index];
    }

    public int AllocGoblinIndex()
    {
        return levelSaveData.GoblinIndexAlloc++;
    }

    public protocol.DropItem GetGoblinDropItem(int index)
    {
        // Same bounds rule as GetSuperSoldierDropItem, applied to the goblin drop array of the
        // current level.
        if (index < 0 || index >= levelInfos[CurrentLevelIndex].mChlgGoblinDrop.astGoblinDrop.Length)
        {
            return null;
        }
        return levelInfos[CurrentLevelIndex].mChlgGoblinDrop.astGoblinDrop[index];
    }

    public protocol.ChlgGoblinDrop GetGoblinDropItems()
    {
        // Only the upper bound and levelInfos are checked. Null means the level list has not
        // arrived or the index ran past the end.
        if (levelInfos != null && CurrentLevelIndex < levelInfos.Length)
        {
            return levelInfos[CurrentLevelIndex].mChlgGoblinDrop;
        }
        return null;
    }

    public protocol.ChlgEliteDrop GetSuperSoldierDropItems()
    {
        if (levelInfos != null && CurrentLevelIndex < levelInfos.Length)
        {
            return levelInfos[CurrentLevelIndex].mChlgEliteDrop;
        }
        return null;
    }
    public protocol.ChlgDropUnit GetLevelDropItems(int levelIndex, eDropItemsType dropItemsType)
    {
        // Gives null for an out-of-range level or a missing or empty drop list. Otherwise the type
        // picks unit 0 or unit 1.
        if (levelIndex < 0 || levelIndex >= levelInfos.Length)
        {
            return null;
        }

        if (levelInfos[levelIndex].mLevelDropItems == null || levelInfos[levelIndex].mLevelDropItems.astDropUnit == null ||
            levelInfos[levelIndex].mLevelDropItems.astDropUnit.Length <= 0)
        {
            return null;
        }

        switch (dropItemsType)
        {
            case eDropItemsType.Level: return levelInfos[levelIndex].mLevelDropItems.astDropUnit[0];
            case eDropItemsType.SuperSoldier: return levelInfos[levelIndex].mLevelDropItems.astDropUnit[1];
            default: return null;
        }
    }

    public int GetLevelSuperSoldierNum()
    {
        // Filled from the elite drop wCnt of the start or report reply for this level.
        return levelInfos[CurrentLevelIndex].mSuperSoldierNum;
    }

    private void DoEnterChallengeMode()
    {
        // The state machine decides the sub-mode, so nothing happens until it exists.
        if (null == FFEStateManager.Instance)
        {
            return;
        }
        System.Type fsmStateType = FFEStateManager.Instance.GetCurrentStateType();
        // In the plain challenge state the run starts at level 0 in normal type and opens the
        // level panel. In the chlg-fight state the type becomes vs and control passes to fight
        // preparation.
        if (fsmStateType == typeof(FFEChallengeNewState))
        {
            // 取第一关ID
            CurrentLevelIndex = 0;

            FGlobalMiscData.Instance.chlgType = EChlgType.normal;
            FFrontEndHUD.Instance.challengeLevelPanel.Show();

            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.NEW_CHLG_ENTER, null);
        }
        else if (fsmStateType == typeof(FFEChlgFightState))
        {
            FGlobalMiscData.Instance.chlgType = EChlgType.vs;
            FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));
        }
    }

    public void DoEnterChallengeLevel(bool isEnterFromFrontEnd = true)
    {
        // Cleared first, so any observer waiting on them blocks until a load path below sets them
        // again.
        IsLoadLevelFinish = false;
        IsTaskLevelLoadFinish = false;
        
        // The current level's id is published before the task system is rebuilt for it.
        FGlobalMiscData.ProgressInfo.CurLevelID = levelInfos[CurrentLevelIndex].mSubLevel.subLevelId;
        FTaskManager.ClearAndInitTasksWith( FGlobalMiscData.ProgressInfo.CurLevelID );
        FFriendSysManager.Instance.ResortBeyondFriendList();

        if (FShareManager.Instance != null && FShareManager.Instance.CheckIsAppleReviewOrGuest() == false)
        {
            FShareManager.Instance.ResetChlgInfo();
        }

        FGameRoot.GC();

        // Runs the loading start hook on every path, which disables bot waves and, past the first
        // level, hides the game UI.
        OnStartLevelLoading(levelInfos[CurrentLevelIndex].mSubLevel.subLevelId);

        // There are four routes. The first level always enters the game normally. A later level
        // sharing the scene reloads in place. A later award level with results not shown during
        // loading only loads its section. Anything else does a full game entry.
        if (!IsCurrentFirstLevel())
        {
            if (IsSameSceneWithLastLevel)
            {
                if (LoadLevelWithSameScene(CurrentLevelIndex))
                {
                    // Successful in-place reloads skip the usual scene-load completion, so the
                    // flags are set here and OnEndLevelLoading is called directly.
                    Instance.IsLoadLevelFinish = true;
                    Instance.IsTaskLevelLoadFinish = true;
                    OnEndLevelLoading(levelInfos[CurrentLevelIndex].mSubLevel.subLevelId);
                    // Music for the new level is restarted by hand, because no scene load occurs
                    // to trigger it.
                    FSenceMusicManager tmpMusicMgr = Camera.main.GetComponent<FSenceMusicManager>();
                    if (tmpMusicMgr != null)
                    {
                        tmpMusicMgr.OnLevelStarted();
                    }
                }
            }
            else
            {
                if (!FChallengeNewManager.Is_Show_Level_Result_When_Loading && IsCurrentAwardLevel())
                {
                    FSectionMgr.Instance.LoadSection(levelInfos[CurrentLevelIndex].mSubLevel.subLevelId);//加载不显示UI的资源

                    // Section assets load without UI, and the level is marked loaded at once.
                    OnEndLevelLoading(levelInfos[CurrentLevelIndex].mSubLevel.subLevelId);
                }
                else
                {
                    FGlobalMiscData.Instance.EnterGameInner( isEnterFromFrontEnd );
                }
            }
        }
        else
        {
            FGlobalMiscData.Instance.EnterGameInner( isEnterFromFrontEnd );
        }
    }

    public bool SkipToLevelIndex(int levelIndex)
    {
        // Always returns true and changes no state.
        return true;
    }

    public bool GMSkipLevel(int levelIndex)
    {
        // Accepts targets from 1 to levelInfos.Length - 1. Zero, negative or out-of-range ids
        // leave WantSkipToLevelIndex unchanged and return false.
        if (levelIndex > 0 && levelIndex < levelInfos.Length)
        {
            WantSkipToLevelIndex = levelIndex;
            return true;
        }
        return false;
    }

    private bool ProcessSkipLevel()
    {
        // Converts a battle-level target into a levelInfos index by adding one slot for every
        // three battle levels, matching the 3-challenge-plus-1-award grouping used in
        // AddSkipAwards. For example, target 7 gives battle index 6 and level index 6/3 + 6 = 8.
        if (WantSkipToLevelIndex > CurrentBattleLevelIndex)
        {
            CurrentBattleLevelIndex = WantSkipToLevelIndex - 1;
            CurrentLevelIndex = CurrentBattleLevelIndex / 3 + CurrentBattleLevelIndex;
            // Setting -1 clears the request, because it can never exceed a battle index of 0 or
            // more.
            WantSkipToLevelIndex = -1;
            return true;
        }
        return false;
    }

    public bool IsCurrentFirstLevel()
    {
        // Uses <= rather than ==, so after a skip the landing level counts as first, and so does
        // any index below it.
        return CurrentLevelIndex <= StartLevelIndex;
    }

    public bool IsCurrentAwardLevel()
    {
        // Award status applies only in new-challenge mode, and an out-of-range index counts as
        // non-award.
        if (FGlobalMiscData.Instance.IsChallengeNewMode()
            && CurrentLevelIndex >= 0 && CurrentLevelIndex < levelInfos.Length)
        {
            return levelInfos[CurrentLevelIndex].mSubLevel.levelType == ELevelType.Award;
        }
        return false;
    }

    public bool IsAwardLevel(int levelIndex)
    {
        if (FGlobalMiscData.Instance.IsChallengeNewMode()
            && levelIndex >= 0 && levelIndex < levelInfos.Length)
        {
            return levelInfos[levelIndex].mSubLevel.levelType == ELevelType.Award;
        }
        return false;
    }

    public int GetLevelUnitRandomPoolID()
    {
        // Returns -1 when the index is out of range, but does not check levelInfos for null.
        if (CurrentLevelIndex >= 0 && CurrentLevelIndex < levelInfos.Length)
        {
            return levelInfos[CurrentLevelIndex].mUnitRandomPoolID;
        }
        return -1;
    }

    public int GetLevelBaseGrade()
    {
        if (CurrentLevelIndex >= 0 && CurrentLevelIndex < levelInfos.Length)
        {
            return levelInfos[CurrentLevelIndex].mLevelBaseGrade;
        }
        return 300;
    }

    public bool GetCurrentLevelBackgroundMusic(ref string outPath)
    {
        // Looks up the level description by sub-level id. A missing record gives an empty path and
        // false.
        tdrStruct.ResSubLevelDesc desc = FTableMgr.Instance.subLevelDescTable.FindRecord(levelInfos[CurrentLevelIndex].mSubLevel.subLevelId);
        if (desc != null)
        {
            outPath = FTableMgr.BytesToString(ref desc.szBGM);
            return true;
        }
        outPath = string.Empty;
        return false;
    }

    /// <summary>
    /// Snapshots the finished level into levelSaveData and adds to run totals in global player
    /// data. It runs from OnExitChallengeLevel before OnGameEndReq, which reads these values.
    /// </summary>
    void SaveChallengeLevelData()
    {
        levelSaveData.SetPlayerHealth(FPlayerController.Instance.MyPawn.Health);
        levelSaveData.SetPlayerMaxHealth(FPlayerController.Instance.MyPawn.maxHealth);

        if (FPlayerController.Instance.LansqunetMgr != null)
        {
            for (int i = 0; i < FPlayerController.Instance.LansqunetMgr.LansquenetList.Count; ++i)
            {
                FAIController item = FPlayerController.Instance.LansqunetMgr.LansquenetList[i];
                if (item == null || item.MyPawn == null)
                {
                    continue;
                }
                FLansquenetPawn lans = item.MyPawn as FLansquenetPawn;

                // A dead lansquenet is recorded with 0 HP, not its last health value.
                int cur_hp = lans.isDead ? 0 : lans.Health;
                levelSaveData.OnLansquenetHpChange(lans.lansquenetGID, cur_hp, lans.maxHealth, lans.IsFriend);
            
                if (lans.isDead)
                {
                    int lansGID = 0;
                    // For a dead lansquenet whose in-game state is inactive, the GID from
                    // GetLegalLanGID at list position i is reported again, with current and max
                    // both set to the floored calculated max health and the friend flag false.
                    lansGID = FLansquenetManager.Instance.GetLegalLanGID(i);
                    LansquenetInGameState lanGameInSta = FLansquenetManager.Instance.GetLanGameInState(lansGID);
                    if (lanGameInSta != null && !lanGameInSta.isActive)
                    {
                        FTempLansquenetData lansData = FLansquenetManager.Instance.FindLansquenetData(lansGID);
                        if (lansData != null)
                        {
                            levelSaveData.OnLansquenetHpChange(lansGID, Mathf.FloorToInt(lansData.attrCalculator.maxHealth), Mathf.FloorToInt(lansData.attrCalculator.maxHealth), false);
                        }
                    }
                }

            }
        }

        {
            // Task counters are copied here because the win path of OnGameEndReq sends these
            // fields, not the live counters.
            levelSaveData.ShootHeadNum = FTaskManager.Instance.HitHeadNum;
            levelSaveData.MaxMultiKillNum = FTaskManager.Instance.MaxMultiKill;
            levelSaveData.TotalKillCount = FTaskManager.Instance.TotalKillCount;
        }

        int score = 0;
        int gold = 0;
        // Uses the battle index, which feeds the grade table's ChlgLevels lookup in
        // CalculateLevelScoreAndGold.
        CalculateLevelScoreAndGold(CurrentBattleLevelIndex, out score, out gold, false);

        levelSaveData.LevelGainScore = score;
        levelSaveData.LevelGainGold = gold;

        // Game time is added for every level, award levels included, rounded to whole seconds.
        FGlobalPlayerData.Instance.ChlgTotalGameTime += Mathf.RoundToInt(FGlobalMiscData.Instance.GameLogicTime);

        // Award levels add nothing to combat totals, so headshots, kills and damage reflect battle
        // levels only.
        if (!IsCurrentAwardLevel())
        {
            FGlobalPlayerData.Instance.ChlgTotalShotHeadNum += FTaskManager.Instance.HitHeadNum;

            // Multi-kill is kept as the run's maximum, not a sum.
            if (FGlobalPlayerData.Instance.ChlgTotalMaxMultiKillNum < FTaskManager.Instance.MaxMultiKill)
            {
                FGlobalPlayerData.Instance.ChlgTotalMaxMultiKillNum = FTaskManager.Instance.MaxMultiKill;
            }

            FGlobalPlayerData.Instance.ChlgTotalKillCount += levelSaveData.TotalKillCount;
            FGlobalPlayerData.Instance.ChlgTotalDamageOutput += FPlayerController.Instance.MyPawn.DamageOutput;
            // Run totals accumulate with +=, while the Level fields are overwritten, so they hold
            // only the latest battle level.
            FGlobalPlayerData.Instance.ChlgLevelDamageOutput = FPlayerController.Instance.MyPawn.DamageOutput;
            FGlobalPlayerData.Instance.ChlgTotalDamageInput += FPlayerController.Instance.MyPawn.DamageInput;

            FInGameLansquenetManager lansMgr = FPlayerController.Instance.LansqunetMgr;
            Dictionary<int, TssSdtFloat> lansDmgOutputDic = FGlobalPlayerData.Instance.ChlgLansDamageOutputs;
            Dictionary<int, TssSdtFloat> levelLansDmgOutputDic = FGlobalPlayerData.Instance.ChlgLevelLansDamageOutputs;
            Dictionary<int, TssSdtFloat> lansDmgInputDic = FGlobalPlayerData.Instance.ChlgLansDamageInputs;

            for (int i = 0; i < lansMgr.LansquenetList.Count; ++i)
            {
                FLansquenetPawn lans = lansMgr.LansquenetList[i].MyPawn as FLansquenetPawn;
                if (lans != null)
                {
                    // A hired friend's damage goes to the friend fields. Owned lansquenets are
                    // tracked per GID, with run totals added to and per-level values replaced.
                    if (lans.IsFriend)
                    {
                        FFileLogger.Log(string.Format("CHALLENGE: Friend GID {0} {1} IsDead {2}", lans.lansquenetGID, lans.Health, lans.isDead));
                        FGlobalPlayerData.Instance.ChlgFriendDamageOutput += lans.DamageOutput;
                        FGlobalPlayerData.Instance.ChlgLevelFriendDamageOutput = lans.DamageOutput;
                        FGlobalPlayerData.Instance.ChlgFriendDamageInput += lans.DamageInput;
                    }
                    else
                    {
                        if (lansDmgOutputDic.ContainsKey(lans.lansquenetGID))
                        {
                            lansDmgOutputDic[lans.lansquenetGID] += lans.DamageOutput;
                        }
                        else
                        {
                            lansDmgOutputDic.Add(lans.lansquenetGID, lans.DamageOutput);
                        }

                        if (levelLansDmgOutputDic.ContainsKey(lans.lansquenetGID))
                        {
                            // Goes through float to reach TssSdtFloat, replacing the stored
                            // per-level value.
                            levelLansDmgOutputDic[lans.lansquenetGID] = (TssSdtFloat)(float)(lans.DamageOutput);
                        }
                        else
                        {
                            levelLansDmgOutputDic.Add(lans.lansquenetGID, lans.DamageOutput);
                        }

                        if (lansDmgInputDic.ContainsKey(lans.lansquenetGID))
                        {
                            lansDmgInputDic[lans.lansquenetGID] += lans.DamageInput;
                        }
                        else
                        {
                            lansDmgInputDic.Add(lans.lansquenetGID, lans.DamageInput);
                        }
                    }
                }
            }
        }

        protocol.CSItemList list = FGlobalPlayerData.Instance.ChlgDropItemList;
        // Rewrites the drop list from the pickup dictionary in enumeration order. The preallocated
        // astItem array must have a slot for every pickup type.
        list.wCnt = (ushort)FGlobalPlayerData.Instance.itemPickup.Count;

        int i2 = 0;
        foreach (KeyValuePair<int, TssSdtInt> kv in FGlobalPlayerData.Instance.itemPickup)
        {
            list.astItem[i2].wResID = (ushort)kv.Key;
            list.astItem[i2].wNum = (ushort)(int)kv.Value;
            ++i2;
        }
    }

    private void SaveChallengeWeaponData()
    {
        // Award levels leave the last battle level's weapon snapshot untouched, so ammo and reload
        // state carry across them.
        if (IsCurrentAwardLevel())
            return;
        if (levelSaveData != null)
        {
            // Clearing first keeps one entry per weapon instead of piling up entries across
            // levels.
            levelSaveData.gameWeaponSaveDataList.Clear();
        }
        if (FPlayerController.Instance.MyPawn && FPlayerController.Instance.MyPawn.weaponManager)
        {
            FWeaponKeyBinder[] gunList = FPlayerController.Instance.MyPawn.weaponManager.guns;
            FWeaponKeyBinder tmpWpnBinder = null;
            if (gunList != null || gunList.Length > 0)
            {
                for (int i = 0; i < gunList.Length; ++i)
                {
                    tmpWpnBinder = gunList[i];
                    if (tmpWpnBinder != null && tmpWpnBinder.gun != null && !tmpWpnBinder.bSkillWeapon)
                    {
                        // Only non-skill guns are snapshotted.
                        AddWeaponGameData(tmpWpnBinder.gun);
                    }
                }
            }
        }
    }

    private void UpdateChallengeWeaponData()
    {
		// Outside new-challenge mode the weapons keep their current settings.
		if (!FGlobalMiscData.Instance.IsChallengeNewMode())
			return;

		if (FPlayerController.Instance.MyPawn && FPlayerController.Instance.MyPawn.weaponManager)
        {
            FWeaponKeyBinder[] gunList = FPlayerController.Instance.MyPawn.weaponManager.guns;
            FWeaponKeyBinder tmpWpnBinder = null;
            if (gunList != null || gunList.Length > 0)
            {
                for (int i = 0; i < gunList.Length; ++i)
                {
                    tmpWpnBinder = gunList[i];
                    if (tmpWpnBinder != null && tmpWpnBinder.gun != null && !tmpWpnBinder.bSkillWeapon)
                    {
                        tmpWpnBinder.gun.InitChallengeNew();
                    }
                }
            }
        }
    }
    private void AddWeaponGameData(FWeapon weapon)
    {
        ChallengeLevelSaveData.GameWeaponSaveData weaponData = new ChallengeLevelSaveData.GameWeaponSaveData();
        weaponData.targetDetail = weapon.Detail;
        // Times are stored in whole milliseconds, floored: Time.time 12.3456 gives 12345, and 0.75
        // s of reload left gives 750.
        weaponData.iSaveTime = Mathf.FloorToInt(Time.time * 1000);
        weaponData.iWeaponReloadLeftTime = Mathf.FloorToInt(weapon.GetLeftReloadTime() * 1000);
        weaponData.iWeaponCurAmmoInCharge = weapon.curAmmoInCharge;
        weaponData.iSubWeaponCurAmmoInCharge = Mathf.FloorToInt(weapon.GetSubWeaponCurAmmoInCharge());
        weaponData.iSubWeaponReloadLeftTime = Mathf.FloorToInt(weapon.GetSubLeftReloadTime() * 1000);

        LevelSaveData.gameWeaponSaveDataList.Add(weaponData);
    }

    public ChallengeLevelSaveData.GameWeaponSaveData GetWeaponChallengeGameData(WeaponDetail_TssSdt detail)
    {
        // Returns the first saved entry whose weapon detail iId matches, or null when the detail
        // is null or nothing matches.
        if (detail == null)
            return null;
        int len = LevelSaveData.gameWeaponSaveDataList.Count;
        ChallengeLevelSaveData.GameWeaponSaveData weaponData = null;
        ChallengeLevelSaveData.GameWeaponSaveData targetData = null;
        for (int i = 0; i < len; i++)
        {
            weaponData = LevelSaveData.gameWeaponSaveDataList[i];
            if (weaponData == null || weaponData.targetDetail == null)
                continue;
            if (weaponData.targetDetail.iId == detail.iId)
            {
                targetData = weaponData;
                break;
            }
        }
        return targetData;
    }

    private void SaveChallengetPawnData()
    {
    }

    private void UnloadUnusedAssets()
    {
        // Called only through Invoke with its name string, so renaming it breaks both delayed
        // calls.
        Resources.UnloadUnusedAssets();
    }

    private bool LoadLevelWithSameScene(int levelIndex)
    {
        // 重置玩家终点等相关数据
        FPlayerController.Instance.OnRestartGame();
        // Rebuilds the level inside the loaded scene. It resets player, end flags and route data,
        // restarts lansquenets, empties the unit pool, destroys the old task level and
        // instantiates the new prefab. Each failure logs and returns false, so the caller never
        // marks the level loaded.
        FGameManager.Instance.bGameHasEnd = false;
        FGlobalMiscData.Instance.bGameEnd = false;
        FBunkerRouteDataManager.Instance.ClearData();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.NEW_CHLG_LOAD_SAME_SCENE, null);

        //兰斯
        for (int i = 0; i < FPlayerController.Instance.LansqunetMgr.LansquenetList.Count; ++i)
        {
            // Only entries that are FLansquenetController get restarted. Other controller types in
            // the list are left as they are.
            if (FPlayerController.Instance.LansqunetMgr.LansquenetList[i] != null)
            {
                FLansquenetController lansquenet = FPlayerController.Instance.LansqunetMgr.LansquenetList[i] as FLansquenetController;
                if (lansquenet != null)
                {
                    lansquenet.OnRestartGame();
                }
            }
        }
        //单位
        PathologicalGames.SpawnPool unitPool = FPoolUtils.GetPool(EPoolType.Unit);
        // All spawned units from the previous level go back to the pool before the new level
        // spawns.
        if (unitPool != null)
        {
            unitPool.RemoveAll();
        }

        FTaskLevel level = FGameManager.Instance.GameLevel as FTaskLevel;
        if (level != null)
        {
            // DestroyImmediate removes the old level now, so it cannot coexist with the new
            // instance in this frame.
            DestroyImmediate(level.gameObject);
        }

        Invoke("UnloadUnusedAssets", 0.1f);

        string Path = levelInfos[levelIndex].mSubLevel.prefabPath;
        FLoadReq loadReq2 = FResourceMgr.CreateLoadReq(Path);
        // The load is treated as synchronous: asset is checked straight after Load returns.
        FResourceMgr.Instance.Load(loadReq2);
        if (loadReq2.asset == null)
        {
            FDebug.LogForDebug("FChallengeNewManager::LoadLevelWithSameScene, loadReq2.asset == null");
            return false;
        }
        GameObject subLevelObj = Instantiate(loadReq2.asset) as GameObject;
        if (subLevelObj == null)
        {
            FDebug.LogForDebug("FChallengeNewManager::LoadLevelWithSameScene, subLevelObj == null");
            return false;
        }

        FGameManager.Instance.LoadParallelEffect(subLevelObj);

        FTaskLevel taskLevel = subLevelObj.GetComponent<FTaskLevel>();
        if (taskLevel == null)
        {
            FDebug.LogForDebug("FChallengeNewManager::LoadLevelWithSameScene, taskLevel == null");
            return false;
        }
        // Disabling the wait lets the level begin without the normal start handshake, then spawn
        // items and the spawn pool are prepared.
        taskLevel.IsWaitStartGame = false;
        taskLevel.AutoGenSpawnItems(0);
        taskLevel.InitSpawnPool();

        // 恢复游戏
        FGameRoot.ResumeGame(EPauseSource.CHLG_REVIVE);

        // Resumes the CHLG_REVIVE pause source, then fires the enter-level event synchronously
        // despite the method's name.
        DelayNotifyEnterLevel();

        // taskLevel is already known to be non-null here, so this branch always returns true.
        if (taskLevel != null)
        {
            return true;
        }
        return false;
    }

    private void DelayNotifyEnterLevel()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.NEW_CHLG_ENTER_LEVEL, null);
    }

    /// <summary>
    /// Per-level setup, reached through OnEndLevelLoading. It stops coroutines, starts the logic
    /// timer, re-inits game state on same-scene loads, resets per-level counters and damage,
    /// rebuilds drop limits, and then announces the level.
    /// </summary>
    public void OnEnterChallengeLevel(int levelId)
    {
        StopAllCoroutines();

        FGlobalMiscData.Instance.OnGameLogicStart();

        if (IsSameSceneWithLastLevel)
        {
            if (FGameManager.Instance != null)
            {
                // The same-scene path skips the normal scene start, so the game manager is
                // re-initialised by hand here.
                FGameManager.Instance.InitDesertStar();
                FGameManager.Instance.Init();
            }

            if (FPlayerController.Instance != null && FPlayerController.Instance.MyPawn != null)
            {
                // Marks the player and living lansquenets to send their born message again,
                // because they were not respawned by a scene load.
                FPlayerController.Instance.MyPawn.needSendBornMsg = true;
            }

            if (FPlayerController.Instance.LansqunetMgr != null)
            {
                for (int i = 0; i < FPlayerController.Instance.LansqunetMgr.LansquenetList.Count; ++i)
                {
                    FAIController item = FPlayerController.Instance.LansqunetMgr.LansquenetList[i];
                    if (item == null || item.MyPawn == null)
                    {
                        continue;
                    }
                    if (item.MyPawn.isDead == false)
                    {
                        item.MyPawn.needSendBornMsg = true;
                    }
                }
            }
        }
        // Per-level values reset at every entry, so figures reported for this level start at zero.
        levelSaveData.OnEnterLevel();

        ServerConfirmLevelGainScore = 0;
        ServerConfirmLevelGainGold = 0;
        ServerConfirmLevelGainChlgMoney = 0;

        if (FPlayerController.Instance)
        {
            FPawn pawn = FPlayerController.Instance.MyPawn;
            if (pawn)
            {
                pawn.DamageOutput = 0f;
                pawn.DamageInput = 0f;
            }
            FInGameLansquenetManager lans = FPlayerController.Instance.LansqunetMgr;
            if (lans)
            {
                for (int i = 0; i < lans.LansquenetList.Count; ++i)
                {
                    FLansquenetPawn p = lans.LansquenetList[i].MyPawn as FLansquenetPawn;
                    if (p != null)
                    {
                        p.DamageOutput = 0f;
                        p.DamageInput = 0f;
                    }
                }
            }
        }

		
        FGlobalPlayerData.Instance.InitLevelItems();
        // Must follow level item init. DropItem draws against the per-item limits rebuilt here for
        // this level.
        InitLevelMaxCanDropItemCount();

        // Carries this level's goblin drop table, which the start or report reply stored for
        // CurrentLevelIndex.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.NEW_CHLG_GOBLIN_DROP_ITEMS, levelInfos[CurrentLevelIndex].mChlgGoblinDrop);
        //关卡开始消息供特效用
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.NEW_CHLG_ENTER_LEVEL_END, null);

        if ((FGameRoot.Instance.debugPanel != null && FTestCasePanel.CanShowGMPanel()))
        {
            // The GM panel is flagged for init only when a debug panel exists and GM display is
            // allowed.
            FGameRoot.Instance.debugPanel.InitGMPanel = true;
        }
    }

    /// <summary>
    /// Order matters: stats are saved, end or report is sent while CurrentLevelIndex still names
    /// the finished level, and only then do indices advance. The daily-task event passes
    /// CurrentLevelIndex + 1 as a 1-based progress count.
    /// </summary>
    public void OnExitChallengeLevel(int levelId, bool isWin)
    {
        // 每日任务：新战斗界面轻按结算界面确定/退出当前进度
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify,
                new FTaskSysEvent(TASKMODE.DAILY, (int)TaskFuncType.ChallengeLevel, FChallengeNewManager.Instance.CurrentLevelIndex + 1));

        levelSaveData.OnExitLevel();

        FGlobalMiscData.Instance.OnGameLogicEnd();

        SaveChallengeLevelData();
        SaveChallengeWeaponData();

        // Buffs are stripped only when the root exists and the PVP update-frequency optimisation
        // is not disabled.
        if (FGameRoot.Instance != null && !FGameRoot.IsDisablePVPUpdateFrequencyOptimize)
        {
            OnCleanLevelPawnBuff();
            OnCleanLevelWeaponBuff();
        }

        OnGameEndReq(isWin);

        // Award levels do not advance the battle counter, so battle indices skip over them.
        if (!IsCurrentAwardLevel())
        {
            CurrentBattleLevelIndex++;
        }

        LastLevelIndex = CurrentLevelIndex;

        string lastScenePath = levelInfos[CurrentLevelIndex].mSubLevel.scenePath;

        // A pending skip jumps the indices. Otherwise the level advances by one, for example a
        // finished non-award level 2 with battle index 2 gives battle 3 and level 3.
        if (!ProcessSkipLevel())
        {
            CurrentLevelIndex = CurrentLevelIndex + 1;
        }

        // Past the last level the next path is empty, so the flag reflects whether the finished
        // scene path equals the empty string.
        string nextScenePath = CurrentLevelIndex < levelInfos.Length ? levelInfos[CurrentLevelIndex].mSubLevel.scenePath : string.Empty;
        IsSameSceneWithLastLevel = (lastScenePath == nextScenePath);
    }
    /// <summary>
    /// Waits t seconds, then activates the pre-load background only if the whole HUD chain down to
    /// it exists.
    /// </summary>
    private IEnumerator DelayShowPreLoadBackground(float t)
    {
        yield return new WaitForSeconds(t);

        // 高画质下背景模糊页面延迟显示，避免higher Unity-ui batch bug
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null &&
            FPlayerController.Instance.myHUD.obleRoUIRoot != null && FPlayerController.Instance.myHUD.obleRoUIRoot.PreLoadBackground != null)
        {
            FPlayerController.Instance.myHUD.obleRoUIRoot.PreLoadBackground.SetActive(true);
        }
        yield return null;
    }

    /// <summary>
    ///  战斗结束后，需要重置战斗中，加注与被加注Buff。
    /// </summary>
    protected void OnCleanLevelPawnBuff()
    {
        // Removes every buff on the player pawn whose source info exists and whose source type is
        // not BST_TAG. Tag-sourced buffs and those without source info survive into the next
        // level.
        if (FPlayerController.Instance == null)
        {
            return;
        }
        List<FBuffBase> fList = null;
        FBuffBase fBuffObj = null;
        if (FPlayerController.Instance.MyPawn)
        {
            fList = FBuffMgr.Instance.GetBuffListOnTarget(FPlayerController.Instance.MyPawn);
            if (fList != null)
            {
                for (int i = 0; i < fList.Count; i++)
                {
                    fBuffObj = fList[i];
                    if (fBuffObj == null)
                    {
                        continue;
                    }
                    if (fBuffObj.BuffSrcInfo != null && fBuffObj.BuffSrcInfo.buffSrcType != BuffSrcType.BST_TAG)
                    {
                        FBuffMgr.Instance.RemoveBuff(fBuffObj.buffID, FPlayerController.Instance.MyPawn);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies the same removal filter to buffs on the player's non-skill guns and on guns of
    /// living lansquenets. Dead lansquenets and those without a weapon manager are skipped.
    /// </summary>
    protected void OnCleanLevelWeaponBuff()
    {
        if (FPlayerController.Instance == null)
        {
            return;
        }
        List<FBuffBase> fList = null;
        FBuffBase fBuffObj = null;

        if (FPlayerController.Instance.MyPawn && FPlayerController.Instance.MyPawn.weaponManager)
        {
            FWeaponKeyBinder[] gunList = FPlayerController.Instance.MyPawn.weaponManager.guns;
            FWeaponKeyBinder fKeybinder = null;
            if (gunList != null || gunList.Length > 0)
            {
                for (int i = 0; i < gunList.Length; ++i)
                {
                    fKeybinder = gunList[i];
                    if (fKeybinder != null && fKeybinder.gun != null && !fKeybinder.bSkillWeapon)
                    {
                        fList = FBuffMgr.Instance.GetBuffListOnTarget(fKeybinder.gun);
                        if (fList == null)
                        {
                            continue;
                        }
                        for (int j = 0; j < fList.Count; j++)
                        {
                            fBuffObj = fList[j];
                            if (fBuffObj == null)
                            {
                                continue;
                            }
                            if (fBuffObj.BuffSrcInfo != null && fBuffObj.BuffSrcInfo.buffSrcType != BuffSrcType.BST_TAG)
                            {
                                FBuffMgr.Instance.RemoveBuff(fBuffObj.buffID, fKeybinder.gun);
                            }
                        }
                    }
                }
            }
        }

        //Buff on lansquenet's weapon
        FLansquenetController lc = null;
        for (int i = 0; i < FPlayerController.Instance.lansquenets.Count; ++i)
        {
            lc = FPlayerController.Instance.lansquenets[i] as FLansquenetController;
            if (lc == null || lc.MyPawn == null || lc.MyPawn.isDead)
            {
                continue;
            }
            if (lc.MyWeaponManager)
            {
                FWeaponKeyBinder[] gunList = lc.MyWeaponManager.guns;
                FWeaponKeyBinder fKeybinder = null;
                if (gunList != null || gunList.Length > 0)
                {
                    for (int n = 0; n < gunList.Length; ++n)
                    {
                        fKeybinder = gunList[n];
                        if (fKeybinder != null && fKeybinder.gun != null && !fKeybinder.bSkillWeapon)
                        {
                            fList = FBuffMgr.Instance.GetBuffListOnTarget(fKeybinder.gun);
                            if (fList == null)
                            {
                                continue;
                            }
                            for (int j = 0; j < fList.Count; j++)
                            {
                                fBuffObj = fList[j];
                                if (fBuffObj == null)
                                {
                                    continue;
                                }
                                if (fBuffObj.BuffSrcInfo != null && fBuffObj.BuffSrcInfo.buffSrcType != BuffSrcType.BST_TAG)
                                {
                                    FBuffMgr.Instance.RemoveBuff(fBuffObj.buffID, fKeybinder.gun);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    public void OnStartLevelLoading(int levelId)
    {
        // Start of a load. Bot waves stop until OnEndLevelLoading, and the game UI is hidden after
        // the first level.
        FGlobalMiscData.Instance.OnRecvGameStartRsp();

        CanSpawnBotWaves = false;
        if (!Instance.IsCurrentFirstLevel())
        {
            //关卡结算显示添加loading界面会体验不好，不予显示这个界面
            NeedHideGameUI = true;
        }
    }

    public void OnEndLevelLoading(int levelId)
    {
        // A second call without a new OnStartLevelLoading is only logged. The level is still
        // entered again below.
        if (CanSpawnBotWaves == true)
        {
            FDebug.LogError("####### OnEndLevelLoading call twice!!!");
        }

        CanSpawnBotWaves = true;

        // Passes the current level's sub-level id to the per-level setup.
        OnEnterChallengeLevel(levelInfos[CurrentLevelIndex].mSubLevel.subLevelId);
    }

    public void HandleSkipChlgIsOpenReq()
    {
        // Leaves waitRspOp unchanged. HandleChallengeMessage lets the skip-open reply through
        // whatever else is pending.
        FDebug.Log("---HandleSkipChlgIsOpenReq");
        var csChlgReq = new protocol.CSChlgReq();
        csChlgReq.chOp = (int)protocol.EOpType.CHLG_IS_SKIPCHLG_OPEN_REQ;
        FNetMsgManager.Instance.SendMsgToServer((ushort)ProtoMsgID.INFO_REQ_SVR_FRONTED, csChlgReq);
    }

    /// <summary>
    /// 计算一个关卡能获得的分数和金币
    /// </summary>
    public void CalculateLevelScoreAndGold(int levelIndex, out int outScore, out int outGold, bool isIncludeTime = true)
    {
        // Battle levels use the grade table row for the pawn level to get the sub-level id at
        // levelIndex, then compute gold as base + headshots × per-headshot + multi-kill gold,
        // capped. For example, 100 + 12×5 + 40 = 200, capped to 150. The branch is chosen by
        // IsCurrentAwardLevel, not by levelIndex.
        outScore = 0;
        outGold = 0;

        // 新的战斗统计得分算法
        if (!IsCurrentAwardLevel())
        {
            int level = FPlayerController.Instance.MyPawn.level;
            tdrStruct.ResNewClgLevelGrade have_Lv = FTableMgr.Instance.newChlgLevelGradeTable.FindRecord(level);
            if (have_Lv == null)
            {
                return;
            }
            // levelIndex is used as a position in the row's ChlgLevels, which is why callers pass
            // the battle index.
            int subLevelId = have_Lv.ChlgLevels[levelIndex];
            tdrStruct.ResClgLevelAward result = FTableMgr.Instance.clgLevelAwardTable.FindRecord(subLevelId);
            if (result == null)
            {
                return;
            }
            outScore = FGameManager.Instance.PlayerScore;
            // Product truncates toward zero: 12 headshots × 2.5 gives 30, and 3 × 0.9 gives 2.
            int cbtj = (int)(FTaskResult.HeadShotNum * result.fBaoTouJinBi);
            int lscbtj = FGameManager.Instance.ChlgMultiKillGold(result.fLianShaJiChuJinBi, result.fLianShaJinBiJiaCheng);
            int sjcbtj = (int)(result.fJiChuJinBi + cbtj + lscbtj);
            if (sjcbtj > result.fJinBiShangXian)
                sjcbtj = (int)result.fJinBiShangXian;
            outGold = sjcbtj;
        }
        else
        {
            tdrStruct.ResSubLevelDesc level = FTableMgr.Instance.subLevelDescTable.FindRecord(levelInfos[CurrentLevelIndex].mSubLevel.subLevelId);
            if (level != null)
            {
                // Award levels cap in-game score and gold by the description's limits, for example
                // score 900 with limit 600 gives 600.
                outScore = Mathf.Min(FGameManager.Instance.PlayerScore, level.stScoreAndMoney.iScoreUpLimit);
                outGold = Mathf.Min(FGameManager.Instance.GoldCount, level.stScoreAndMoney.iMoneyUpLimit);
            }
            else
            {
                outScore = 0;
                outGold = 0;
                FDebug.LogError("CalculateLevelScoreAndGold failed, invalid subLevelId=" + levelInfos[CurrentLevelIndex].mSubLevel.subLevelId);
            }
        }
    }

    /// <summary>
    /// The accept flag is ignored, and the player always leaves to mode entry.
    /// </summary>
    private void OnReturn(bool accept)
    {
        //超时重连，返回前台
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }

    private bool HandleSkipChlgIsOpenRes(protocol.CSChlgDisableItemsFlagRes flag)
    {
        // Three bits of the server mask each set one skip or DNA flag. A null flag leaves them as
        // they were.
        if (FGlobalMiscData.Instance != null && flag != null)
        {
            FGlobalMiscData.Instance.IsSkipChlgLock = (flag.ullDisableItemsFlag & (ulong)protocol.EDisableItemsFlag.DIF_DISABLE_CHLG_LOCK) != 0;
            FGlobalMiscData.Instance.IsSkipChlgTimesDisable = (flag.ullDisableItemsFlag & (ulong)protocol.EDisableItemsFlag.DIF_DISABLE_CHLG_TIMES) != 0;
            FGlobalMiscData.Instance.IsTodayDnaChlg = (flag.ullDisableItemsFlag & (ulong)protocol.EDisableItemsFlag.DIF_DISABLE_TODAY_DNA_LEVEL) != 0;
        }
		// Access-update fires even when the flag was null, so UI refreshes in both cases.
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.SYS_ACCESS_UPDATE, null);
        return true;
    }

    private bool HandleChallengeMessage(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        // Replies are ignored while the v2 challenge feature is locked or forbidden.
        if (FGlobalMiscData.Instance == null || FGlobalMiscData.Instance.CheckFuncLock((int)EFuncType.eChallengeV2) || FGlobalMiscData.Instance.CheckFuncForbid((int)EFuncType.eChallengeV2))
        {
            return false;
        }

        protocol.CSChlgRes res = pkg.stNewChlgRes;
        if (res == null)
        {
            // A missing reply body sends the player back to the front end.
            FDebug.LogError("FChallengeNewManager::HandleChallengeMessage, res == null");
            OnReturn(false);
            return false;
        }
        // Any non-zero error number goes to OnError and is not dispatched.
        if (res.iEno != 0)//!=0为错误情况
        {
            OnError(res.iEno, res);
            return false;
        }
        // A mismatch is tolerated only for the skip-open reply, or while the skip-open request is
        // pending.
        if (res.chOp != waitRspOp && res.chOp != (int)protocol.EOpType.CHLG_IS_SKIPCHLG_OPEN_RES && waitRspOp != (int)protocol.EOpType.CHLG_IS_SKIPCHLG_OPEN_REQ)
        {
            FFileLogger.LogError(string.Format("FChallengeNewManager::HandleMessage, chOp not match, res.chOp:{0}, waitRspOp:{1}", res.chOp, waitRspOp));
            return false;
        }

        switch (res.chOp)
        {
            // Both enter replies refresh stats and then ask for the level list.
            case (int)protocol.EOpType.CHLG_START_RES:
                OnEnterChallengeRsp(res.stDataRes.stGetStat);
                break;
            case (int)protocol.EOpType.CHLG_ENTER_EX_RES:
                OnEnterChallengeRsp(res.stDataRes.stChlgStateExRes);
                break;
            case (int)protocol.EOpType.CHLG_LEVEL_LIST_RES:
                OnGetLevelListRsp(res.stDataRes.stGetLevelList);
                break;
            case (int)protocol.EOpType.CHLG_REPORT_RES:
                OnGameEndRsp_Report(res.stDataRes.stChlgReportRes);
                break;
            case (int)protocol.EOpType.CHLG_SUCC_END_RES:
                OnGameEndRsp_GameEnd(res.stDataRes.stChlgEndRes);
                break;
            case (int)protocol.EOpType.CHLG_START_RES2:
                OnStartGameRsp(res.stDataRes.stChlgStartGame2);
                // The start reply's TCP sequence becomes BattleId, which OnGameEndReq later feeds
                // into the end-request sequence.
                FGlobalMiscData.Instance.BattleId = res.stDataRes.stChlgStartGame2.ullTCPSequency;
                break;
            case (int)protocol.EOpType.CHLG_ONCEONLIFE_REVIVE_RES:
                OnReviveRsp(res.stDataRes.stChlgReBornRes);
                break;
            case (int)protocol.EOpType.CHLG_IS_SKIPCHLG_OPEN_RES:
                HandleSkipChlgIsOpenRes(res.stDataRes.stChlgGetDisableItemsFlag);
                break;
        }
        // Always returns false, including after a handled reply.
        return false;
    }

    void OnError_Callback(bool confirmed)
    {
        // Outside the in-game state the front-end state machine resets. Inside a game the player
        // exits with type None.
        if (FGlobalMiscData.Instance.gameState != JalvoLiaState.GameInner)
        {
            FFEStateManager.Instance.ResetState();
        }
        else
        {
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.None);
        }
    }

    bool OnError(int errNo, protocol.CSChlgRes rspMsg)
    {
		// The server-error event fires for every error, including those ignored or returned early
		// below.
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.Event_Chlg_Server_Error, null);
        // An already-in-game error is silently ignored after the event.
        if (errNo == protocolMacros.PVE_ERR_ALREADY_IN_GAME)
        {
            return false;
        }

        FFileLogger.LogError("FChallengeNewManager::OnError, errNo:" + errNo);
        // The not-login skip lock clears the carried jump-level marker in storage.
        if (errNo == (int)ERROR_CHLG.CHLG_SKIP_NOT_LOGIN_LOCK
            && StorageModule.Instance != null)
        {
            StorageModule.Instance.SetChlgJumpLvCarried(false);
        }

        // The no-VIP lock error appears in both checks, so it sets the skip lock and disables skip
        // times.
        if (errNo == (int)ERROR_CHLG.CHLG_SKIP_COST_LOCK || errNo == (int)ERROR_CHLG.CHLG_SKIP_COST_NO_VIP_LOCK)
        {
            if (FGlobalMiscData.Instance != null)
            {
                FGlobalMiscData.Instance.IsSkipChlgLock = true;
            }
        }

        if (errNo == (int)ERROR_CHLG.CHLG_SKIP_COST_FAILED || errNo == (int)ERROR_CHLG.CHLG_SKIP_COST_NO_VIP_LOCK)
        {
            if (FGlobalMiscData.Instance != null)
            {
                FGlobalMiscData.Instance.IsSkipChlgTimesDisable = true;
            }
        }

        if (errNo == (int)ERROR_CHLG.CHLG_SKIP_CARRY_NOT_ENOUGH
            && StorageModule.Instance != null)
        {
            StorageModule.Instance.IsChlgJumpTimesCarried = false;
        }

        // Expired weapon errors show a formatted popup whose OK handler deals with the expired
        // main-actor weapon, then stop.
        if (errNo == (int)ERROR_CHLG.CHLG_WEAPON_EXPIRED || errNo == (int)ERROR_CHLG.CHLG_WEAPON_EXPIRED_SUBGUN)
        {
            string text = FTableMgr.Instance.GetPopMsgStr((int)POPMSG_IDX.UIMSG_CHLG_WEAPON_EXPIRED);
            text = string.Format(text, FTableMgr.Instance.GetPopMsgStr((int)POPMSG_IDX.UIMSG_WEAPON));
            FPopMsgMgr.Instance.Show(text, POPMSG_TYPE.OK, string.Empty, FUIActorUtil.Instance.OnMainActorWeaponExpired);
            return true;
        }

        // A reborn time limit shows a popup that quits the game, unless the player is already on
        // the main page.
        if (errNo == (int)ERROR_CHLG.CHLG_REBORN_TIME_LIMIT)
        {
            if (FFEStateManager.Instance != null)
            {
                FFEStateBase curSta = FFEStateManager.Instance.GetCurrentState();
                if (curSta is FFEMainPageState)
                {
                    return true;
                }
            }
            FPopMsgMgr.Instance.Show(errNo, POPMSG_TYPE.OK, string.Empty, FGameRoot.Instance.CallBackQuitGame);
            return true;
        }

        // Any error answering a revive request offers a retry instead of the generic popup.
        if (rspMsg.chOp == (int)protocol.EOpType.CHLG_ONCEONLIFE_REVIVE_REQ)
        {
            ChlgReviveRetry();
            return true;
        }

        FFileLogger.Log("new chlg, errorNo:" + errNo);

        // On the main page generic errors show no popup.
        if (FFEStateManager.Instance != null)
        {
            FFEStateBase curSta = FFEStateManager.Instance.GetCurrentState();
            if (curSta is FFEMainPageState)
            {
                return true;
            }
        }

        // The generic popup's callback resets the front end or exits the game, depending on state.
        FPopMsgMgr.Instance.Show(errNo, POPMSG_TYPE.OK, string.Empty, OnError_Callback);

        // 关卡套餐开关出错，刷新下
        if (errNo == (int)ERROR_CHLG.CHLG_SKIP_TYPEC_NOT_OPEN || errNo == (int)ERROR_CHLG.CHLG_SKIP_UACARD_NOT_OPEN)
        {
            if (FGlobalMiscData.Instance != null)
            {
                FGlobalMiscData.Instance.HandleGlobaFuncSwitchReq();
            }
        }
        // Re-enables popup UI, which OnStartGameReq disabled before sending.
        FGameRoot.Instance.popUIMgr.Enable();
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.PopMsgLight, null);

        return false;
    }

    /////////////////////新异常逻辑代码
    //重试请求回调
    public void CallBack_ReqMsgTimeout(bool confirmed)
    {
        // Retry resends the stored request with the same timeout handler and three false options.
        // Declining clears it and resets or exits like OnError_Callback.
        if (confirmed == true)
        {
            FNetMsgManager.Instance.SendMsgToServer((ushort)ProtoMsgID.INFO_REQ_SVR_FRONTED, lastSendChlgReq, HandleEndMsgTimeOut, false, false, false);
        }
        else
        {
            lastSendChlgReq = null;
            if (FGlobalMiscData.Instance.gameState != JalvoLiaState.GameInner)
            {
                FFEStateManager.Instance.ResetState();
            }
            else
            {
                FGlobalMiscData.Instance.ExitGameInner(EExitGameType.None);
            }
        }
    }
    //超时异常处理
    private CSChlgReq lastSendChlgReq = null; //记录最后一次发送的Request
    /// <summary>
    /// Only end, report and revive requests register this handler and set lastSendChlgReq. On
    /// timeout it logs the pending op, closes the connection and offers retry through
    /// CallBack_ReqMsgTimeout.
    /// </summary>
    public void HandleEndMsgTimeOut(FTimeOutType timeOutType, ushort msgID)
    {
        if (timeOutType == FTimeOutType.TimeOut)//超时
        {
            string exceptionName = string.Empty;

            if (lastSendChlgReq == null)
            {
                exceptionName += "lastSendChlgReq == null";
            }
            else
            {
                exceptionName += string.Empty + lastSendChlgReq.chOp;
            }
            FFileLogger.Log(string.Format("FChallengeNewManager::HandleEndMsgTimeOut, msgID:{0}, {1}", msgID, exceptionName));

            FGameRoot.Instance.gcpConnection.CloseConnection();
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr((int)POPMSG_IDX.UIMSG_TIMEOUT_REQ), POPMSG_TYPE.OK_NO, null, CallBack_ReqMsgTimeout,
                FTableMgr.Instance.GetPopMsgStr((int)POPMSG_IDX.UIMGS_RETRY), FTableMgr.Instance.GetPopMsgStr((int)POPMSG_IDX.UIMSG_OK));
        }
        else if (timeOutType == FTimeOutType.FrontEnd)//本地返回  正常情况下不该出现这种情况
        {
            // A local front-end return drops the stored request, so no retry is possible
            // afterwards.
            lastSendChlgReq = null;
        }
    }

    public bool OnEnterChallengeReq()
    {
        // First link of the entry chain: enter reply, then level-list request, then level-list
        // reply, then DoEnterChallengeMode.
        var csChlgReq = new protocol.CSChlgReq();
        csChlgReq.chOp = (int)protocol.EOpType.CHLG_ENTER_EX_REQ; // 关卡模式开始
        FNetMsgManager.Instance.SendMsgToServer((ushort)ProtoMsgID.INFO_REQ_SVR_FRONTED, csChlgReq);
        waitRspOp = (int)protocol.EOpType.CHLG_ENTER_EX_REQ;
        return true;
    }

    private bool OnEnterChallengeRsp(protocol.CSChlgStateExRes chlgState)
    {
        if (chlgState == null)
        {
            FDebug.LogError("FChallengeNewManager::OnEnterChallengeRsp, chlgState == null");
            return false;
        }

        FGlobalMiscData.Instance.chlgWeeklyHighestScore = chlgState.iChlgCurWkScore;
        FGlobalMiscData.Instance.chlghistoricHighestScore = chlgState.iMaxScore;
        // Server numbers are 1-based, so they become 0-based with a floor at 0: iMaxNo 5 gives 4,
        // and 0 or 1 gives 0.
        HistoricHighestScoreLevelIdx = chlgState.iMaxScoreNo > 1 ? chlgState.iMaxScoreNo - 1 : 0;
        HistoricMaxLevelIdx = chlgState.iMaxNo > 1 ? chlgState.iMaxNo - 1 : 0;
        ChallengeTodayGold = chlgState.iTodayGold;
        ChallengeTodayMoney = chlgState.iTodayChlgMoney;
        OnGetLevelListReq();
        return true;
    }

    private bool OnEnterChallengeRsp(protocol.ChlgState chlgState)
    {
        if (chlgState == null)
        {
            FDebug.LogError("FChallengeNewManager::OnEnterChallengeRsp, chlgState == null");
            return false;
        }

        FGlobalMiscData.Instance.chlgWeeklyHighestScore = chlgState.iChlgCurWkScore;
        FGlobalMiscData.Instance.chlghistoricHighestScore = chlgState.iMaxScore;
        // In this overload the score index is built from chapter and sub-level, three per chapter.
        // For example, chapter 3 with sub-level 2 gives 2×3 + 2 = 8, with no floor at 0.
        HistoricHighestScoreLevelIdx =  (chlgState.iMaxScoreNo - 1) * 3 + chlgState.iMaxScoreSubLv;
        HistoricMaxLevelIdx = chlgState.iMaxNo > 1 ? chlgState.iMaxNo - 1 : 0;
        ChallengeTodayGold = chlgState.iTodayGold;
        ChallengeTodayMoney = chlgState.iTodayChlgMoney;
        OnGetLevelListReq();
        return true;
    }

    public bool OnGetLevelListReq()
    {
        // waitRspOp is set after the send, the same order the other requests use.
        var csChlgReq = new protocol.CSChlgReq();
        csChlgReq.chOp = (int)protocol.EOpType.CHLG_LEVEL_LIST_REQ; // 获得本周挑战关卡列表
        FNetMsgManager.Instance.SendMsgToServer((ushort)ProtoMsgID.INFO_REQ_SVR_FRONTED, csChlgReq);
        waitRspOp = (int)protocol.EOpType.CHLG_LEVEL_LIST_REQ;
        return true;
    }

    private bool OnGetLevelListRsp(protocol.ChlgLevelList chlgLevelList)
    {
        // A count above 128 is treated as corrupt and replaced by the real Levels array length.
        if (chlgLevelList.bCnt > 128)
        {
            FFileLogger.LogError(string.Format("FChallengeNewManager::OnGetLevelListRsp, ChlgLevelList Length Field Error, bCnt:{0}", chlgLevelList.bCnt));
            chlgLevelList.bCnt = (byte)chlgLevelList.Levels.Length;
        }

        // The array is sized by the count before entries are filled. An unknown level id stops the
        // loop, leaving that entry and all later ones null.
        levelInfos = new SubLevelInfo[chlgLevelList.bCnt];
        for (int i = 0; i < chlgLevelList.bCnt; i++)
        {
            FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(chlgLevelList.Levels[i]);
            if (subLevel == null)
            {
                FFileLogger.LogError(string.Format("### Error: FChallengeNewManager::OnGetLevelListRsp, Incorrect Level ID, levelIndex:{0}, levelID:{1}", i, chlgLevelList.Levels[i]));
                break;
            }
            
            levelInfos[i] = new SubLevelInfo();
            levelInfos[i].mSubLevel = subLevel;
            // SpawnBotResID is read at the same position, as a parallel array to Levels.
            levelInfos[i].mUnitRandomPoolID = chlgLevelList.SpawnBotResID[i];
        }

        // Level data must exist before the mode is entered, because DoEnterChallengeMode reads
        // levelInfos through the panel it shows.
        DoEnterChallengeMode();
        return true;
    }

    bool OnFriendLevelRsp()
    {
        return true;
    }

    public void OnClickStartButton()
    {
        // The tutorial start event fires before any check, so it is sent even when power is
        // lacking.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.DNA_Level_Start, TutorialClick.BUTTON_Chalg_Level_Start);

        // The record's iValue is the power amount required. Without it, the click is logged and
        // ignored.
        tdrStruct.ResGlobalCfg powerInfo = FTableMgr.Instance.globalCfg.FindRecord(50012);
        if (powerInfo == null)
        {
            FFileLogger.LogError("FChallengeNewManager::OnClickStart, powerInfo is null");
            return;
        }

        FGlobalMiscData.Instance.BeaconUploadVigorType = "Challenge";

        // 体力不足情况下
        if (FFrontEndHUD.Instance.leftTopPanel == null || !FFrontEndHUD.Instance.leftTopPanel.CheckIsEnoughPower(powerInfo.iValue))
        {
            // A missing top panel counts the same as not enough power.
            return;
        }
		
        FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));
		FGameRoot.GC();
    }

    public bool StartGame(ulong friendUid)
    {
        // With a friend the hire request goes out instead. A uid of 0 starts directly.
        if (friendUid > 0)
        {
            FFriendSysManager.Instance.ReqHireFriend(friendUid);
        }
        else
        {
            OnStartGameReq(friendUid);
        }

        return true;
    }


    public bool OnStartGameReq(ulong friendUid)
    {
        // Builds and sends the start request: the play list, skip choice, level, friend, carried
        // items and lansquenet list. It also resets per-run item state and disables popups until
        // the reply or an error.
        StorageModule storage = StorageModule.Instance;
        if (storage == null)
        {
            FDebug.LogError("FChallengeNewManager::OnStartGameReq, storage is null");
            return false;
        }

        PlayListDetail mainRoleData = storage.GetPlayerWeaponTakenInfo(storage.GetMainRoleGID());
        if (mainRoleData == null)
        {
            FDebug.LogError("FChallengeNewManager::OnStartGameReq, main role is null");
            return false;
        }

        var csChlgReq = new protocol.CSChlgReq();
        csChlgReq.chOp = (int)protocol.EOpType.CHLG_START_REQ2; // 关卡模式开始

        protocol.CSChlgStartGameReq chlgStartReq = new protocol.CSChlgStartGameReq();
        csChlgReq.stDataReq.stChlgStartGameReq = chlgStartReq;

        chlgStartReq.astPlayList[0] = mainRoleData;

        List<int> lanList = FLansquenetManager.Instance.GetActiveLansList();
        PlayListDetail lanData = null;

        // Slot 0 holds the main role, so counting starts at 1. Lansquenets without weapon info
        // take no slot.
        int playListCount = 1;
        for (int i = 0; i < lanList.Count; i++)
        {
            lanData = storage.GetPlayerWeaponTakenInfo(lanList[i]);
            if (lanData == null)
                continue;

            chlgStartReq.astPlayList[playListCount++] = lanData;
        }
        chlgStartReq.iPlayListCount = playListCount;

        // 关卡召回功能
        // “1”代表解锁，“2”代表有余量，“3”代表选择
        chlgStartReq.bSkipChlgIsChoose = 0;
        // The login-gift skip adds 1 and purchased skip times add 2, so both available gives 3 and
        // neither gives 0.
        if (!FGlobalMiscData.Instance.IsSkipChlgLock && StorageModule.Instance.IsChlgCarriedJumpLevel)
        {
            chlgStartReq.bSkipChlgIsChoose ++;
        }

        if (!FGlobalMiscData.Instance.IsSkipChlgTimesDisable && StorageModule.Instance.IsChlgJumpTimesCarried)
        {
            chlgStartReq.bSkipChlgIsChoose += 2;
        }

        chlgStartReq.iNo = CurrentLevelIndex;
        chlgStartReq.iLevelId = levelInfos[CurrentLevelIndex].mSubLevel.subLevelId;
        // Client start time is converted to server time before sending.
        chlgStartReq.dwClientStartTime = Utility.LocalTimeToServerTime(System.DateTime.Now);

        // Friend GID is reset on every start, so a run without a friend reports 0.
        FGlobalPlayerData.Instance.ChlgFriendGid = 0;

        if (friendUid > 0)
        {
            chlgStartReq.ullFriendGid = friendUid;
            levelSaveData.SetFriendGid(friendUid);
            FGlobalPlayerData.Instance.ChlgFriendGid = friendUid;
        }

        FFileLogger.Log(string.Format("FChallengeNewManager::OnStartGameReq,  {0} {1} {2}", chlgStartReq.iNo, chlgStartReq.iLevelId, chlgStartReq.ullFriendGid));

        FGlobalPlayerData.Instance.ClearLevelItems();
        FGlobalPlayerData.Instance.InitCarriedItems();
        FGlobalPlayerData.Instance.ClearPickupItems();

        FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        if (roleData != null)
        {
            FGlobalPlayerData.Instance.ChlgInitCharacterLevel = roleData.level;
            FGlobalPlayerData.Instance.ChlgInitExp = roleData.curExp;
        }

        protocol.CSItemList itemList = FGlobalPlayerData.Instance.ChlgItemList;

        // The carried item list is written in dictionary enumeration order, and its count comes
        // from the dictionary size.
        itemList.wCnt = (ushort)FGlobalPlayerData.Instance.itemCarried.Count;

        int i2 = 0;
        foreach (KeyValuePair<int, TssSdtInt> kv in FGlobalPlayerData.Instance.itemCarried)
        {
            itemList.astItem[i2].wResID = (ushort)kv.Key;
            itemList.astItem[i2].wNum = (ushort)(int)kv.Value;
            ++i2;
        }

        // The drop list starts each run empty, and SaveChallengeLevelData refills it.
        FGlobalPlayerData.Instance.ChlgDropItemList.wCnt = 0;

        chlgStartReq.stItemList = itemList;

        List<int> tempLansList = StorageModule.Instance.GetLansquenetTaken();
        chlgStartReq.iLansquenetNum = 0;
        for (i2 = 0; i2 < tempLansList.Count; ++i2)
        {
            // Zero GIDs mark empty slots and are skipped. Substitutes follow the taken lansquenets
            // in the same array.
            if (tempLansList[i2] != 0)
            {
                chlgStartReq.LansquenetList[chlgStartReq.iLansquenetNum] = tempLansList[i2];
                chlgStartReq.iLansquenetNum++;
            }
        }
        for (i2 = 0; i2 < FLansquenetManager.Instance.subLansList.Count; ++i2)
        {
            SubstituteLansquentInfo sli = FLansquenetManager.Instance.subLansList[i2];
            if (sli.lansGid != 0)
            {
                chlgStartReq.LansquenetList[chlgStartReq.iLansquenetNum] = sli.lansGid;
                chlgStartReq.iLansquenetNum++;
            }
        }

        // Removing before adding keeps exactly one subscription across repeated starts.
        storage.onWeaponAdded -= FTaskManager.GiveTaskWeapon;
        storage.onWeaponAdded += FTaskManager.GiveTaskWeapon;

        FGameRoot.Instance.popUIMgr.Disable();
        FNetMsgManager.Instance.SendMsgToServer((ushort)ProtoMsgID.INFO_REQ_SVR_FRONTED, csChlgReq);
        waitRspOp = (int)protocol.EOpType.CHLG_START_RES2;
        return true;
    }

    bool OnStartGameRsp(protocol.CSChlgStartGame2Res chlgStartRsp)
    {
        // A missing drop list rejects the whole reply, with no state reset.
        if (chlgStartRsp == null || chlgStartRsp.stChlgDropList == null)
        {
			FFileLogger.Log("OnStartGameRsp: chlgStartRsp.stChlgDropList is null");
            return false;
        }

        // Missing singletons are only logged. The following line still dereferences them.
        if (FGlobalPlayerData.Instance == null)
        {
            FFileLogger.Log("OnStartGameRsp, FGlobalPlayerData.Instance == null");
        }
        FGlobalPlayerData.Instance.ChlgStageRewardDataList.Clear();
        FGlobalPlayerData.Instance.ChlgTotalRewardItems.Clear();

        if (FGlobalMiscData.Instance == null)
        {
            FFileLogger.Log("OnStartGameRsp, FGlobalMiscData.Instance == null");
        }
        FGlobalMiscData.Instance.InitPlayerGameWeaponInfo();

        if (FLansquenetManager.Instance == null)
        {
            FFileLogger.Log("OnStartGameRsp, FLansquenetManager.Instance == null");
        }
        FLansquenetManager.Instance.InitLansGameStateData();

        this.ClearChallengeData();

        // 测试模式标记初始化
        IsAutoTestMode = false;

        // Resets run indices, revive counts and confirmed totals to their starting values before
        // the server skip is applied.
        StartLevelIndex = 0;
        CurrentLevelIndex = 0;
        LastLevelIndex = -1;
        CurrentBattleLevelIndex = 0;
        ChlgDeathTimes = 0;
        ChlgReviveTimes = 0;
        IsSameSceneWithLastLevel = false;

        levelSaveData = new ChallengeLevelSaveData(); // 清空数据
        ServerConfirmTotalScore = 0; // 全都从0开始
        ServerConfirmTotalGold = 0; // 全都从0开始
        ServerConfirmTotalChlgMoney = 0;

        isSendSkipLvTest = false;
        dicDropBox.Clear();
        // A server skip id of 0 is rejected by GMSkipLevel, so no skip happens. Id 4 gives battle
        // index 3 and level index 3/3 + 3 = 4, which then becomes StartLevelIndex.
        GMSkipLevel(chlgStartRsp.iSkipChlgLevelID);
        if(ProcessSkipLevel())
        {
			StartLevelIndex = CurrentLevelIndex;
        }

        // A mismatch is only logged. The loop below still runs to the server's count.
        if (levelInfos.Length != chlgStartRsp.bLevelCnt)
        {
            FFileLogger.Log(string.Format("OnStartGameRsp, levelInfos.Length({0}) != chlgStartRsp.bLevelCnt({1})", levelInfos.Length, chlgStartRsp.bLevelCnt));
        }

        for (int i = 0; i < chlgStartRsp.bLevelCnt; ++i)
        {
            if (levelInfos[i] == null)
            {
                FFileLogger.Log(string.Format("OnStartGameRsp, levelInfos[{0}] == null", i));
            }
            // Every level's base grade is overwritten from the server array.
            levelInfos[i].mLevelBaseGrade = chlgStartRsp.LevelBaseGrade[i];
        }

        if (CurrentLevelIndex < 0 || CurrentLevelIndex >= levelInfos.Length)
        {
            FFileLogger.Log("OnStartGameRsp, CurrentLevelIndex:" + CurrentLevelIndex);
        }

        // Drop data is stored only for the starting level. Later levels receive theirs from each
        // report reply.
        levelInfos[CurrentLevelIndex].mLevelDropItems = chlgStartRsp.stChlgDropList;
        levelInfos[CurrentLevelIndex].mSuperSoldierNum = chlgStartRsp.stChlgEliteDrop.wCnt;
        levelInfos[CurrentLevelIndex].mChlgEliteDrop = chlgStartRsp.stChlgEliteDrop;
        levelInfos[CurrentLevelIndex].mChlgGoblinDrop = chlgStartRsp.stChlgGoblinDrop;

        FGlobalPlayerData.Instance.ChlgCurRewardItems = chlgStartRsp.stChlgDropList;

        // The crit is in thousandths: 1500 gives 1.5, while 800 gives 0.8 and is raised to 1.
        float crit = chlgStartRsp.iSkipChlgScoreCrit/1000.0f;
        if (crit <= 1f)
        {
            crit = 1f;
        }
        SkipChlgScoreCrit = crit;
        // Skipped levels' score, scaled by crit and truncated, seeds the run total: 2000 × 1.5 =
        // 3000.
        ServerConfirmTotalScore = (int)(chlgStartRsp.iSkipChlgScore*crit);

        AddSkipAwards(chlgStartRsp.astSkipChlgInfo);

        // Skip id minus one is the battle index of the landing level. It is 0 or less when nothing
        // was skipped.
        EnterNewChlgGame(chlgStartRsp.iSkipChlgLevelID - 1, crit);

        return true;
    }

    /// <summary>
    /// 如果有新跳过关卡的方式进入游戏，进入vip3开宝箱特效， 播放结束后进入新关卡模式
    /// </summary>
    private void EnterNewChlgGame(int jumpIdx, float critNum)
    {
        // The skip effect screen is shown only when a skip option is usable and a real jump
        // happened. Otherwise the level loads right away.
        if (CheckIsNewChlgSkip() && jumpIdx > 0)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeSkipLvEffectState));
            FFrontEndHUD.Instance.ChlgSkipLvEffectPanel.Show(jumpIdx, critNum, true);
        }
        else
        {
            DoEnterChallengeLevel(false);
        }
    }

    public bool CheckIsNewChlgSkip()
    {
        // Outside new-challenge mode no skip counts.
        if (!FGlobalMiscData.Instance.IsChallengeNewMode())
            return false;

        //如果登录获赠跳关可以用，则新关卡模式跳关不进入缓冲页面，直接进入游戏
        if (!FGlobalMiscData.Instance.IsSkipChlgLock && StorageModule.Instance.IsChlgCarriedJumpLevel)
        {
            return true;
        }

        //如果用购买获赠跳关可以用，则新关卡模式跳关不进入缓冲页面，直接进入游戏
        if (!FGlobalMiscData.Instance.IsSkipChlgTimesDisable && StorageModule.Instance.IsChlgJumpTimesCarried)
        {
            return true;
        }
        return false;
    }

    private void AddSkipAwards(protocol.SkipChlgInfo[] astSkipChlgInfo)
    {
        // Builds one reward entry per skipped level, grants its item drops, and merges its drop
        // units into run totals.
        if (astSkipChlgInfo == null)
            return;
        if (astSkipChlgInfo.Length <= 0)
            return;

        for (int i = 0; i < astSkipChlgInfo.Length; ++i)
        {
            if (astSkipChlgInfo[i].Scores == null || astSkipChlgInfo[i].Scores.Length <= 0)
            {
                FDebug.LogError("FChallengeNewManager::AddSkipAwards() Scores is error");
                continue;
            }
            if (astSkipChlgInfo[i].Scores == null || astSkipChlgInfo[i].Scores.Length <= 0)
            {
                FDebug.LogError("FChallengeNewManager::AddSkipAwards() Scores is error");
                continue;
            }
            if (astSkipChlgInfo[i].stChlgDropList == null)
            {
                FDebug.LogError("FChallengeNewManager::AddSkipAwards() stChlgDropList is error");
                continue;
            }

            FChallengeStageRewardData data = new FChallengeStageRewardData();
            data.iScore = astSkipChlgInfo[i].Scores[0];

            // Skipped levels come in groups of four, where position 3 is the award level. For
            // example, i = 5 gives group 1, position 1, display index 4, and i = 7 is an award
            // level.
            int levelGroup = i / 4;
            int tempIdx = i - (i / 4) * 4;
            if (tempIdx == 3)
            {
                data.levelType = ELevelType.Award;
            }
            else
            {
                data.levelType = ELevelType.Challenge;
                data.levelIdx4Show = levelGroup * 3 + tempIdx;
            }

            data.gold = astSkipChlgInfo[i].iGoldNum;
            data.chlgMoney = astSkipChlgInfo[i].iChlgMoney;
            data.astItemsDropUnit = astSkipChlgInfo[i].astItemsDropUnit;

            //将3类掉道具类型合并
            ChlgDropUnit dropUnit = GetDragUnit(astSkipChlgInfo[i].stChlgDropList.astDropUnit);
            
            // May be null when the drop units fail validation. AddChlgSkipItemToTotalData then
            // logs and adds nothing.
            data.rewardItems = dropUnit;
            FGlobalPlayerData.Instance.ChlgStageRewardDataList.Add(data);

            // 掉落道具
            for (int j = 0; j < astSkipChlgInfo[i].astItemsDropUnit.Length; j++)
            {
                int resId = astSkipChlgInfo[i].astItemsDropUnit[j].iResId;
                int count = astSkipChlgInfo[i].astItemsDropUnit[j].nCnt;
                // Only positive resource ids become pickup items.
                if (resId > 0)
                {
                    FGlobalPlayerData.Instance.AddPickupItem(resId, count);
                }
            }

            AddChlgSkipItemToTotalData(dropUnit);
        }
    }

    /// <summary>
    /// 计算被跳过的关卡奖励掉落道具统计
    /// </summary>
    /// <param name="astDropUnit">跳过的一个关卡的3类掉落</param>
    private ChlgDropUnit GetDragUnit(ChlgDropUnit[] astDropUnit)
    {
        // Merges the first three drop units into one unit, concatenating items and qualities in
        // order. Fewer than three units, or a count exceeding an array length, returns null.
        if (astDropUnit == null || astDropUnit.Length < 3)
        {
            FDebug.LogError("FChallengeNewManager::GetDragUnit() astDropUnit is error");
            return null;
        }
        int sumCount = 0;
        for (int i = 0; i < astDropUnit.Length; i++)
        {
            if (astDropUnit[i].wCnt > astDropUnit[i].astItem.Length || astDropUnit[i].wCnt > astDropUnit[i].szQuality.Length)
            {
                FDebug.LogError("FChallengeNewManager::AddSkipAwards() astItem or szQuality is error, length:" + astDropUnit[i].wCnt);
                return null;
            }
            sumCount += astDropUnit[i].wCnt;
        }
        ChlgDropUnit dropUnit = new ChlgDropUnit();
        dropUnit.wCnt = (ushort)sumCount;
        dropUnit.astItem = new PropItem[sumCount];
        // For counts 2, 1 and 3, the total is 6. Index 2 takes unit 1's item 0, and index 4 takes
        // unit 2's item 1.
        for (int i = 0; i < sumCount; i++)
        {
            if (i < astDropUnit[0].wCnt)
            {
                dropUnit.astItem[i] = astDropUnit[0].astItem[i];
            }
            else if (i < astDropUnit[0].wCnt + astDropUnit[1].wCnt)
            {
                dropUnit.astItem[i] = astDropUnit[1].astItem[i - astDropUnit[0].wCnt];
            }
            else
            {
                dropUnit.astItem[i] = astDropUnit[2].astItem[i - astDropUnit[0].wCnt - astDropUnit[1].wCnt];
            }
        }

        dropUnit.szQuality = new byte[sumCount];
        for (int i = 0; i < sumCount; i++)
        {
            if (i < astDropUnit[0].wCnt)
            {
                dropUnit.szQuality[i] = astDropUnit[0].szQuality[i];
            }
            else if (i < astDropUnit[0].wCnt + astDropUnit[1].wCnt)
            {
                dropUnit.szQuality[i] = astDropUnit[1].szQuality[i - astDropUnit[0].wCnt];
            }
            else
            {
                dropUnit.szQuality[i] = astDropUnit[2].szQuality[i - astDropUnit[0].wCnt - astDropUnit[1].wCnt];
            }
        }
        return dropUnit;
    }

    private void AddChlgSkipItemToTotalData(ChlgDropUnit dropUnit)
    {
        // Merges by resource id. Repeats add to count and keep the quality of the first
        // occurrence.
        if (dropUnit == null)
        {
            FDebug.LogError("FChallengeNewManager::AddChlgSkipItemToTotalData() dropUnit is error");
            return;
        }
        Dictionary<int, FChallengeRewardItem> dropDic = FGlobalPlayerData.Instance.ChlgTotalRewardItems;
        for (int i = 0; i < dropUnit.wCnt; i++)
        {
            int id = dropUnit.astItem[i].wResID;
            if (dropDic.ContainsKey(id))
            {
                dropDic[id].count += dropUnit.astItem[i].wNum;
            }
            else
            {
                FChallengeRewardItem item = new FChallengeRewardItem(id, dropUnit.szQuality[i], dropUnit.astItem[i].wNum);
                dropDic.Add(id, item);
            }
        }
    }

    private void FillPickupEliteAndGoblinItem(PickupEliteAndGoblinItem dropInfo)
    {
        // Each index list is truncated to CHLG_MAX_ELITGOBLINDROP entries, and the count is stored
        // as a byte.
        int len = Mathf.Min(GlobalDefinition.CHLG_MAX_ELITGOBLINDROP, LevelSaveData.SuperSoldierDropItems.Count);
        dropInfo.bEliteCnt = (byte)len;
        for (int i = 0; i < len; ++i)
        {
            dropInfo.EliteIndex[i] = LevelSaveData.SuperSoldierDropItems[i];
        }

        len = Mathf.Min(GlobalDefinition.CHLG_MAX_ELITGOBLINDROP, LevelSaveData.GlobinDropItems.Count);
        dropInfo.bGoblinCnt = (byte)len;
        for (int i = 0; i < len; ++i)
        {
            dropInfo.GlobinIndex[i] = LevelSaveData.GlobinDropItems[i];
        }
    }

    public bool OnGameEndReq(bool isWin)
    {
        // Win sends a report built from levelSaveData. Loss sends an end request with live task
        // counters. Both store the request for retry and send it with the timeout handler.
        FGlobalMiscData.Instance.CalcuSendDelayTime();

        FLansquenetManager.Instance.ClearParallelAttrState();
        FGameManager.Instance.SendRestShootData();
        FGameManager.Instance.SendRestShootCountData();

        var csChlgReq = new protocol.CSChlgReq();

        if (isWin)
        {
            int subLevelId = levelInfos[CurrentLevelIndex].mSubLevel.subLevelId;
            csChlgReq.chOp = (int)protocol.EOpType.CHLG_REPORT_REQ; // 关卡模式
            protocol.CSChlgReportReq chlgEndReq = new protocol.CSChlgReportReq();
            csChlgReq.stDataReq.stChlgReportReq = chlgEndReq;

            // The sequence is derived from the start reply's BattleId.
            chlgEndReq.ullTCPSequency = FAntiCheatUtil.GenerateDesertStarID(FGlobalMiscData.Instance.BattleId);
            chlgEndReq.dwClientStartTime = Utility.LocalTimeToServerTime(System.DateTime.Now);
            chlgEndReq.iGoldNum = levelSaveData.LevelGainGold;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iLevelId = subLevelId;
            FDebug.Log(string.Format("---FChallengeNewManager::OnGameEndReq winner iLevelId {0}", chlgEndReq.stChlgBattlInfo.stBattleBrief.iLevelId));
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iScore = levelSaveData.LevelGainScore;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iHeadShot = levelSaveData.ShootHeadNum;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iMultiKill = levelSaveData.MaxMultiKillNum;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iKillCount = levelSaveData.TotalKillCount;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iGameTime = Mathf.RoundToInt(FGlobalMiscData.Instance.GameLogicTime);
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iPauseTime = Mathf.RoundToInt(FGlobalMiscData.Instance.PauseTime);
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iLoadingAndDelaySendTime = Mathf.RoundToInt(FGlobalMiscData.Instance.LoadingTime + FGlobalMiscData.Instance.SendDelayTime);
            // This sits inside the win branch, so bPass is always 1 here.
            chlgEndReq.stChlgBattlInfo.stBattleBrief.bPass = (byte)(isWin ? 1 : 0);
            FGameManager.Instance.FillPVEMapName(ref chlgEndReq.stChlgBattlInfo.stBattleBrief.szPVEMapName, CurrentBattleMapName);

            FGameManager.Instance.LogGameTime(chlgEndReq.stChlgBattlInfo.stBattleBrief.iGameTime);

            int itemID = 0;
            // The item count is cast to ushort, and the preallocated astItems array must hold
            // every used item type.
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iItemUseCnt = (ushort)FGlobalPlayerData.Instance.itemUsedAll.Count;
            foreach (KeyValuePair<int, TssSdtInt> kv in FGlobalPlayerData.Instance.itemUsedAll)
            {
                chlgEndReq.stChlgBattlInfo.stBattleBrief.astItems[itemID].wResID = (ushort)kv.Key;
                chlgEndReq.stChlgBattlInfo.stBattleBrief.astItems[itemID].wNum = (ushort)(int)kv.Value;
                ++itemID;
            }

            itemID = 0;
            chlgEndReq.stChlgItemInfo.iDropItemNum = FGlobalPlayerData.Instance.pickupItemAccum;
            chlgEndReq.stChlgItemInfo.stDropList.wCnt = (ushort)FGlobalPlayerData.Instance.itemPickup.Count;
            foreach (KeyValuePair<int, TssSdtInt> kv in FGlobalPlayerData.Instance.itemPickup)
            {
                chlgEndReq.stChlgItemInfo.stDropList.astItem[itemID].wResID = (ushort)kv.Key;
                chlgEndReq.stChlgItemInfo.stDropList.astItem[itemID].wNum = (ushort)(int)kv.Value;
                ++itemID;
            }

            itemID = 0;
            chlgEndReq.stChlgItemInfo.stUseBagItemList.wCnt = (ushort)FGlobalPlayerData.Instance.itemUsedBag.Count;
            foreach (KeyValuePair<int, TssSdtInt> kv in FGlobalPlayerData.Instance.itemUsedBag)
            {
                chlgEndReq.stChlgItemInfo.stUseBagItemList.astItem[itemID].wResID = (ushort)kv.Key;
                chlgEndReq.stChlgItemInfo.stUseBagItemList.astItem[itemID].wNum = (ushort)(int)kv.Value;
                ++itemID;
            }

            chlgEndReq.stUnitInfo.iSelfHpPricent = levelSaveData.GetPlayerHealth();
            chlgEndReq.stUnitInfo.iFriendHpPricent = levelSaveData.GetFriendHealth();
            chlgEndReq.stUnitInfo.ullFriendGid = levelSaveData.GetFriendGid();
            FDebug.Log("###### 上报好友ID: " + chlgEndReq.stUnitInfo.ullFriendGid.ToString());
            itemID = 0;
            chlgEndReq.stUnitInfo.iNum = 0;

            // iNum counts one per saved lansquenet HP entry, in dictionary order.
            Dictionary<int, LansquenetMaxHps> hps = levelSaveData.GetLansquenetHps();
            foreach (KeyValuePair<int, LansquenetMaxHps> kv in hps)
            {
                chlgEndReq.stUnitInfo.iNum++;
                chlgEndReq.stUnitInfo.astList[itemID].iId = kv.Value.iId;
                chlgEndReq.stUnitInfo.astList[itemID].iHp = kv.Value.iHp;
                ++itemID;
            }

            chlgEndReq.stChlgBattlInfo.stBattleRecord = FEndGameReport.Instance.GetBattleRecord();
            chlgEndReq.stChlgBattlInfo.stBattleRecord.iLevel_id = subLevelId;

            FDebug.Log("###### stBattleRecord关卡ID: " + chlgEndReq.stChlgBattlInfo.stBattleRecord.iLevel_id.ToString());

			FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify,
                new FTaskSysEvent(TASKMODE.DAILY, (int)TaskFuncType.OfflineChallenge, true));
            FillPickupEliteAndGoblinItem(chlgEndReq.stItemPickup);

            // Set after the request is filled but before it is sent below.
            waitRspOp = (int)protocol.EOpType.CHLG_REPORT_REQ;
        }
        else
        {
            // 战斗失败
            if (FGlobalMiscData.Instance.IsChlgVS())
            {
                // VS runs record their result id before the end request.
                FGameRoot.Instance.gamebleMgr.SetGetChlgResultId();
            }

            if (FGlobalPlayerData.Instance != null)
            {
                FGlobalPlayerData.Instance.ClearBlessingInfoOfCurrentLevel();
            }

            csChlgReq.chOp = (int)protocol.EOpType.CHLG_SUCC_END_REQ; // 关卡模式
            protocol.CSChlgEndReq chlgEndReq = new protocol.CSChlgEndReq();
            csChlgReq.stDataReq.stChlgEndReq = chlgEndReq;

            int subLevelId = levelInfos[CurrentLevelIndex].mSubLevel.subLevelId;
            FDebug.Log(string.Format("---FChallengeNewManager::OnGameEndReq failed, iLevelId {0}", subLevelId));

            chlgEndReq.ullTCPSequency = FAntiCheatUtil.GenerateDesertStarID(FGlobalMiscData.Instance.BattleId);
            chlgEndReq.iGoldNum = levelSaveData.LevelGainGold;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iLevelId = subLevelId;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iScore = levelSaveData.LevelGainScore;
            // The loss path reads task counters directly, because SaveChallengeLevelData copied
            // them into levelSaveData only for the win fields.
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iHeadShot = FTaskManager.Instance.HitHeadNum;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iMultiKill = FTaskManager.Instance.MaxMultiKill;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iKillCount = FTaskManager.Instance.TotalKillCount;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iGameTime = Mathf.RoundToInt(FGlobalMiscData.Instance.GameLogicTime);
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iPauseTime = Mathf.RoundToInt(FGlobalMiscData.Instance.PauseTime);
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iLoadingAndDelaySendTime = Mathf.RoundToInt(FGlobalMiscData.Instance.LoadingTime + FGlobalMiscData.Instance.SendDelayTime); FGameManager.Instance.LogGameTime(FGlobalPlayerData.Instance.ChlgGameTime);
            chlgEndReq.stChlgBattlInfo.stBattleBrief.bPass = (byte)(isWin ? 1 : 0);
            FGameManager.Instance.FillPVEMapName(ref chlgEndReq.stChlgBattlInfo.stBattleBrief.szPVEMapName, CurrentBattleMapName);
            chlgEndReq.stChlgBattlInfo.stBattleRecord = FEndGameReport.Instance.GetBattleRecord();
            chlgEndReq.stChlgBattlInfo.stBattleRecord.iLevel_id = subLevelId;

            int itemID = 0;
            chlgEndReq.stChlgBattlInfo.stBattleBrief.iItemUseCnt = (ushort)FGlobalPlayerData.Instance.itemUsedAll.Count;
            foreach (KeyValuePair<int, TssSdtInt> kv in FGlobalPlayerData.Instance.itemUsedAll)
            {
                chlgEndReq.stChlgBattlInfo.stBattleBrief.astItems[itemID].wResID = (ushort)kv.Key;
                chlgEndReq.stChlgBattlInfo.stBattleBrief.astItems[itemID].wNum = (ushort)(int)kv.Value;
                ++itemID;
            }

            itemID = 0;
            chlgEndReq.stChlgItemInfo.iDropItemNum = FGlobalPlayerData.Instance.pickupItemAccum;
            chlgEndReq.stChlgItemInfo.stDropList.wCnt = (ushort)FGlobalPlayerData.Instance.itemPickup.Count;
            foreach (KeyValuePair<int, TssSdtInt> kv in FGlobalPlayerData.Instance.itemPickup)
            {
                chlgEndReq.stChlgItemInfo.stDropList.astItem[itemID].wResID = (ushort)kv.Key;
                chlgEndReq.stChlgItemInfo.stDropList.astItem[itemID].wNum = (ushort)(int)kv.Value;
                ++itemID;
            }

            itemID = 0;
            chlgEndReq.stChlgItemInfo.stUseBagItemList.wCnt = (ushort)FGlobalPlayerData.Instance.itemUsedBag.Count;
            foreach (KeyValuePair<int, TssSdtInt> kv in FGlobalPlayerData.Instance.itemUsedBag)
            {
                chlgEndReq.stChlgItemInfo.stUseBagItemList.astItem[itemID].wResID = (ushort)kv.Key;
                chlgEndReq.stChlgItemInfo.stUseBagItemList.astItem[itemID].wNum = (ushort)(int)kv.Value;
                ++itemID;
            }

            // The lansquenet HP list count is zeroed on a loss.
            FGlobalPlayerData.Instance.ChlgLansquenetHpList.iNum = 0;
            
            FFileLogger.Log(string.Format("CHALLENGE: ChlgGameEndReq Data LevelId {0} Score {1} Gold {2}", chlgEndReq.stChlgBattlInfo.stBattleBrief.iLevelId, FGlobalPlayerData.Instance.ChlgCurScore, FGlobalPlayerData.Instance.ChlgCurGold));

            FillPickupEliteAndGoblinItem(chlgEndReq.stItemPickup);

            waitRspOp = (int)protocol.EOpType.CHLG_SUCC_END_REQ;
        }
        if (FGameManager.Instance.DesertStar != null)
        {
            FGameManager.Instance.DesertStar.SummaryStat(isWin);
        }

        // Kept so a timeout can resend this exact request.
        lastSendChlgReq = csChlgReq;
        FNetMsgManager.Instance.SendMsgToServer((ushort)ProtoMsgID.INFO_REQ_SVR_FRONTED, csChlgReq, HandleEndMsgTimeOut);

        if (FGlobalPlayerData.Instance.ChlgCurWillBeyondFrd != null)
        {
            // The pending beyond-friend target is cleared after every end.
            FGlobalPlayerData.Instance.ChlgCurWillBeyondFrd = null;
        }
        return true;
    }

    private bool OnGameEndRsp_Report(protocol.CSChlgReportRes chlgReportRsp)
    {
        // Applies the server's verdict on a won level, records its reward, stores the next level's
        // drops, then shows the result or loads the next level.
        FGlobalMiscData.Instance.OnRecvGameStartRsp();

        // In-game score is zeroed because the server total now includes it. Without this,
        // GetRealtimeTotalScore would count the level twice.
        FGameManager.Instance.PlayerScore = 0;
        FGameManager.Instance.GoldCount = 0;

        ServerConfirmLevelGainScore = chlgReportRsp.iScore;
        // The score total is replaced by the server's figure, while gold and chlg money totals are
        // accumulated on the client.
        ServerConfirmTotalScore = chlgReportRsp.iTotalScore;
        ServerConfirmLevelGainGold = chlgReportRsp.iGoldNum;
        ServerConfirmTotalGold += chlgReportRsp.iGoldNum;
        IsReachGoldBound = (chlgReportRsp.bIsGoldNumMax != 0);
        ServerConfirmLevelGainChlgMoney = chlgReportRsp.iChlgMoney;
        ServerConfirmTotalChlgMoney += chlgReportRsp.iChlgMoney;
        IsReachChlgMoneyBound = (chlgReportRsp.bIsChlgMoneyMax != 0);

        // Exit has already advanced the indices. With a plain +1 step, CurrentLevelIndex - 1 is
        // the finished level, and the drops below belong to the level about to start.
        AddAwardToRewardDataList(CurrentLevelIndex - 1, CurrentBattleLevelIndex, ServerConfirmLevelGainGold, ServerConfirmLevelGainChlgMoney);
        levelInfos[CurrentLevelIndex].mLevelDropItems = chlgReportRsp.stChlgDropList;
        levelInfos[CurrentLevelIndex].mSuperSoldierNum = chlgReportRsp.stChlgEliteDrop.wCnt;
        levelInfos[CurrentLevelIndex].mChlgEliteDrop = chlgReportRsp.stChlgEliteDrop;
        levelInfos[CurrentLevelIndex].mChlgGoblinDrop = chlgReportRsp.stChlgGoblinDrop;

        FFileLogger.Log("####### server confirm score：" + chlgReportRsp.iScore.ToString());
        FFileLogger.Log("####### server confirm gold：" + chlgReportRsp.iGoldNum.ToString());
        FFileLogger.Log(string.Format("FChallengeNewManager::OnGameEndRsp_Report, TotalScore:{0} TotalGold:{1}, TotalChlgMoney:{2}"
            , ServerConfirmTotalScore, ServerConfirmTotalGold,
            ServerConfirmTotalChlgMoney));

        // Same-scene levels show the result panel for 2.3 s. Otherwise the flag picks loading
        // straight away or showing the panel.
        if (IsSameSceneWithLastLevel)
        {
             FPlayerController.Instance.MyHUD.newChlgLevelResult.Show(2.3f, false);
        }
        else
        {
            if (FChallengeNewManager.Is_Show_Level_Result_When_Loading)
            {
                DoEnterChallengeLevel(false);
            }
            else
            {
                FPlayerController.Instance.MyHUD.newChlgLevelResult.Show(2.3f, false);
            }
        }
        waitRspOp = 0;
        return true;
    }
    private void AddAwardToRewardDataList(int levelIndex, int battleLevelIndex, int gold, int chlgMoney)
    {
        // Award levels record only gold and chlg money. Battle levels also record the display
        // index, drop unit 0 and opened drop boxes, then merge items into run totals. Stored
        // amounts come from the ServerConfirm fields.
        if (IsAwardLevel(levelIndex))
        {
            FChallengeStageRewardData data = new FChallengeStageRewardData();
            data.levelType = ELevelType.Award;
            data.gold = ServerConfirmLevelGainGold;
            data.chlgMoney = ServerConfirmLevelGainChlgMoney;
            FGlobalPlayerData.Instance.ChlgStageRewardDataList.Add(data);
        }
        else
        {
            FChallengeStageRewardData data = new FChallengeStageRewardData();
            data.gold = ServerConfirmLevelGainGold;
            // The battle index was incremented on exit, so subtracting one names the finished
            // battle level.
            data.levelIdx4Show = battleLevelIndex - 1;
            data.levelType = ELevelType.Challenge;

            protocol.ChlgDropUnit rewardItems = GetLevelDropItems(levelIndex, FChallengeNewManager.eDropItemsType.Level);
            data.rewardItems = rewardItems;

            List<protocol.DropItem> dropItems = GetLevelDropBoxItems(levelIndex);
            data.dropItems = dropItems;

            FGlobalPlayerData.Instance.ChlgStageRewardDataList.Add(data);

            if (rewardItems == null)
            {
                return;
            }

            Dictionary<int, FChallengeRewardItem> dropDic = FGlobalPlayerData.Instance.ChlgTotalRewardItems;
            int dropCount = rewardItems.wCnt;

            for (int i = 0; i < dropCount; ++i)
            {
                // Stops at wCnt but skips slots beyond the array or null slots. A repeat id adds
                // its count, and the first quality is kept.
                if (rewardItems.astItem != null && i < rewardItems.astItem.Length && rewardItems.astItem[i] != null)
                {
                    int id = rewardItems.astItem[i].wResID;
                    if (dropDic.ContainsKey(id))
                    {
                        dropDic[id].count += rewardItems.astItem[i].wNum;
                    }
                    else
                    {
                        FChallengeRewardItem item = new FChallengeRewardItem(id, rewardItems.szQuality[i], rewardItems.astItem[i].wNum);
                        dropDic.Add(id, item);
                    }
                }
            }
        }
    }

    private bool OnGameEndRsp_GameEnd(protocol.CSChlgEndRes chlgEndRsp)
    {
        // Applies the final run result after a loss: it clears weapon info, copies server totals
        // and refreshes the weekly max level with the last completed battle index.
        FGlobalMiscData.Instance.ClearPlayerGameWeaponInfo();

        FGameManager.Instance.PlayerScore = 0;
        FGlobalPlayerData.Instance.ChlgTotalScore = chlgEndRsp.iTotalScore;
        FGlobalMiscData.Instance.chlgWeeklyHighestScore = chlgEndRsp.iWeekMaxScore;
        FGlobalMiscData.Instance.chlghistoricHighestScore = chlgEndRsp.iMaxScore;
        FGameManager.Instance.GoldCount = chlgEndRsp.iGoldNum;
        ServerConfirmTotalGold = chlgEndRsp.iTotalGold;
        FGlobalPlayerData.Instance.ChlgTotalGold = chlgEndRsp.iTotalGold;
        ServerConfirmTotalChlgMoney = chlgEndRsp.iChlgMoney;
        FGlobalPlayerData.Instance.ChlgTotalChlgMoney = chlgEndRsp.iChlgMoney;
        FGlobalMiscData.Instance.RefreshWeekMaxLevel(CurrentBattleLevelIndex - 1);

        FFileLogger.Log(string.Format("CHALLENGE: ChlgGameEndRes Data TotalScore {0} TotalGold {1}", FGlobalPlayerData.Instance.ChlgTotalScore, FGlobalPlayerData.Instance.ChlgTotalGold));

        if (FGlobalMiscData.Instance.IsChlgVS())
        {
            FGameRoot.Instance.gamebleMgr.HandleResultReq(0, true);
        }

        if (FPlayerController.Instance.myHUD.fightFailChlg != null)
        {
            // In review mode the VIP share factor is zeroed before the failure panel reads it.
            if (FGlobalMiscData.Instance.isAppleReview)
            {//审核或者游客环境不显示vip分享参与比例
                chlgEndRsp.bPlatVip = 0;
            }

            FPlayerController.Instance.myHUD.fightFailChlg.Show(chlgEndRsp.bPlatVip, FGlobalPlayerData.Instance.GameCenterLogin, chlgEndRsp.bAddFacor, chlgEndRsp.bPlatLoginAddFactor);
        }

        // The rank-up panel shows only when a friend was overtaken, outside review or guest, and
        // with the panel present.
        if (FShareManager.Instance != null && FShareManager.Instance.CheckIsUpFriend() && FShareManager.Instance.CheckIsAppleReviewOrGuest() == false && FPlayerController.Instance.myHUD.rankUpChlg != null)
        {
            FPlayerController.Instance.myHUD.rankUpChlg.Show();
        }

        waitRspOp = 0;
        return true;
    }

    // 复活相关
    public bool OnReviveReq()
    {
        // Stored for retry and sent with the timeout handler, like the end requests.
        var csChlgReq = new protocol.CSChlgReq();
        csChlgReq.chOp = (int)protocol.EOpType.CHLG_ONCEONLIFE_REVIVE_REQ;
        lastSendChlgReq = csChlgReq;
        FNetMsgManager.Instance.SendMsgToServer((ushort)ProtoMsgID.INFO_REQ_SVR_FRONTED, csChlgReq, HandleEndMsgTimeOut);
        waitRspOp = (int)protocol.EOpType.CHLG_ONCEONLIFE_REVIVE_REQ;
        FFileLogger.Log("FChallenegeNewManager::OnReviveReq");
        return true;
    }

    /// <summary>
    /// Cleared by both ChlgRevive and ChlgReviveFailure, so either outcome ends the pause.
    /// </summary>
    public bool IsInChlgRevivePause { get; set; }   // 可能发生复活失败的复活暂停，如果复活失败需要恢复游戏

    public void ChlgRevive(int invincibleTime = 15)
    {
        // Resumes the revive pause, shows player UI and reborns the player at the current bunker.
        // The invincibility defaults to 15, and the server's iInvincibleTime is used when a reply
        // arrives.
        FFileLogger.Log(string.Format("FChallengeNewManager::ChlgRevive, DeathTimes {0} ReviveTimes {1}", ChlgDeathTimes, ChlgReviveTimes));
        FGameRoot.ResumeGame(EPauseSource.CHLG_REVIVE);
        IsInChlgRevivePause = false;
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true));
        FPlayerController.Instance.PlayerReborn(FPlayerController.Instance.CurBunker, invincibleTime);
    }

    public void ChlgReviveRetry()
    {
        FFileLogger.Log("FChallengeNewManager::ChlgReviveRetry");
        // Confirm hides the popup and resends the revive request. Decline runs ChlgReviveFailure.
        FPopMsgMgr.Instance.Show((int)POPMSG_IDX.UIMGS_RETRY_CONNECT, POPMSG_TYPE.OK_NO, string.Empty, ChlgReviveRetry_Callback);
    }

    void ChlgReviveRetry_Callback(bool isConfirmed)
    {
        if (isConfirmed)
        {
            FPopMsgMgr.Instance.Hide( POPMSG_TYPE.NONE );
            OnReviveReq();
        }
        else
        {
            ChlgReviveFailure();
        }
    }

    public void ChlgReviveFailure()
    {
        // On failure the game resumes and the player pawn is reported as killed to the task
        // system.
        FGameRoot.ResumeGame(EPauseSource.CHLG_REVIVE);
        IsInChlgRevivePause = false;
        FTaskManager.NotifyKillOf(new FTaskTarget() { obj = FPlayerController.Instance.MyPawn });
    }

    private bool OnReviveRsp(protocol.CSChlgReBornRes chlgRebornRsp)
    {
        // Diamond cost is looked up by reborn count minus one. Death and revive counts then come
        // from the server.
        FGameManager.Instance.DesertStar.OnPlayerRevive(FFightChlgRevive.GetRevieveNeedDiamond(chlgRebornRsp.iRebornTimes - 1), chlgRebornRsp.iRebornTimes);
        ChlgDeathTimes = chlgRebornRsp.iDeathTimes;
        ChlgReviveTimes = chlgRebornRsp.iRebornTimes;
        ChlgRevive(chlgRebornRsp.iInvincibleTime);
        waitRspOp = 0;
        return true;
    }

    public int GetCurLevelID()
    {
        // Fully guarded, so it returns 0 before the list arrives or for an unknown level.
        if (CurrentLevelIndex >= 0 && levelInfos != null && levelInfos.Length > CurrentLevelIndex
            && levelInfos[CurrentLevelIndex] != null
            && levelInfos[CurrentLevelIndex].mSubLevel != null)
        {
            return levelInfos[CurrentLevelIndex].mSubLevel.subLevelId;
        }
        return 0;
    }

    public int GetCurPreLevelID()
    {
        // Same guard for the previous level, so it returns 0 on level 0.
        if (CurrentLevelIndex >= 1 && levelInfos != null && levelInfos.Length > CurrentLevelIndex
            && levelInfos[CurrentLevelIndex - 1] != null
            && levelInfos[CurrentLevelIndex - 1].mSubLevel != null)
        {
            return levelInfos[CurrentLevelIndex - 1].mSubLevel.subLevelId;
        }
        return 0;
    }

    /// <summary>
    /// 用击杀数计算额外掉落等级
    /// </summary>
    public ChlgGoldLV GetChlgGoldLV(int killCount)
    {
        // Rates kills against the previous level's bunkerDrumLv: 19/20 = 0.95 is PERFECT, 17/20 is
        // GOOD, 12/20 is NICE and 11/20 is NULL. A count of 0 or less also gives NULL.
        if (CurrentLevelIndex < 1)
        {
            return ChlgGoldLV.NULL;
        }
        if (levelInfos.Length < CurrentLevelIndex)
        {
            return ChlgGoldLV.NULL;
        }

        FSubLevel curSubLevel = FSectionMgr.Instance.GetSublevel(levelInfos[CurrentLevelIndex - 1].mSubLevel.subLevelId);
        if (curSubLevel == null)
        {
            return ChlgGoldLV.NULL;
        }

        int badLvNum = curSubLevel.bunkerDrumLv;
        if (badLvNum <= 0)
        {
            return ChlgGoldLV.NULL;
        }
        if (killCount / (float)badLvNum >= 0.95f)
        {
            return ChlgGoldLV.PERFECT;
        }
        if (killCount / (float)badLvNum >= 0.8f)
        {
            return ChlgGoldLV.GOOD;
        }
        if (killCount / (float)badLvNum >= 0.6f)
        {
            return ChlgGoldLV.NICE;
        }
        return ChlgGoldLV.NULL;
    }

    /// <summary>
    /// 存放每个被打开的宝箱的掉落背包物品
    /// Dictionary:每个关卡对应一个宝箱列表
    /// 列表：每个泡泡对应一个dropItem
    /// </summary>
    Dictionary<int, List<protocol.DropItem>> dicDropBox = new Dictionary<int, List<DropItem>>();
    /// <summary>
    /// Keyed by the level index current when each box opened, and cleared per run by
    /// OnStartGameRsp. The returned list is the stored one, not a copy.
    /// </summary>
    public List<protocol.DropItem> GetLevelDropBoxItems(int levelIndex)
    {
        if (null != dicDropBox)
        {
            if (dicDropBox.ContainsKey(levelIndex))
            {
                return dicDropBox[levelIndex];
            }
            else
            {
                return null;
            }
        }
        return null;
    }
    public void AddDropBoxInCurLevelIndex(protocol.DropItem dropItem)
    {
        // The list is created on the first box for the current level.
        if (dicDropBox.ContainsKey(CurrentLevelIndex))
        {
            dicDropBox[CurrentLevelIndex].Add(dropItem);
        }
        else
        {
            dicDropBox.Add(CurrentLevelIndex, new List<DropItem>());
            dicDropBox[CurrentLevelIndex].Add(dropItem);
        }
    }
    public Dictionary<int, List<protocol.DropItem>> GetAllDropBoxItems()
    {
        return dicDropBox;
    }
    public int GetListDropBoxCntInCurLevelIndex()
    {
        if (dicDropBox.ContainsKey(CurrentLevelIndex))
        {
            return dicDropBox[CurrentLevelIndex].Count;
        }
        return 0;
    }
    /// <summary>
    /// 把Dictionary里面的宝箱，DropList中每个泡泡对应的掉落物，取出来
    /// 作为掉落物列表显示在结算界面
    /// </summary>
    /// <param name="dropItems">某个关卡的宝箱</param>
    public List<FChallengeRewardItem> ListDropItemToListChlgItem(List<protocol.DropItem> dropItems)
    {
        // Flattens every box's items into reward items. Quality defaults to 0 when szQuality is
        // shorter, then is corrected by ResetQuality. Null or empty input returns null.
        if (dropItems == null || dropItems.Count <= 0)
        {
            return null;
        }
        List<FChallengeRewardItem> chlgItem = new List<FChallengeRewardItem>();

        for (int i = 0; i < dropItems.Count; ++i)
        {
            if (dropItems[i] == null || dropItems[i].wCnt <= 0
              || dropItems[i].astItem == null)
            {
                continue;
            }
            for (int j = 0; j < dropItems[i].wCnt; ++j)
            {
                if (j < dropItems[i].astItem.Length && dropItems[i].astItem[j] != null)
                {
                    PropItem dropItem = dropItems[i].astItem[j];
                    int qual = 0;
                    if (j < dropItems[i].szQuality.Length)
                    {
                        qual = dropItems[i].szQuality[j];
                    }
                    FChallengeRewardItem item = new FChallengeRewardItem(dropItem.wResID, qual, dropItem.wNum);
                    item.quality = ResetQuality(item.resId, item.quality);
                    chlgItem.Add(item);
                }
            }
        }
        return chlgItem;
    }

    int ResetQuality(int resId, int qual)
    {
        // An unknown item keeps the given quality.
        tdrStruct.ResItemInfo itemDes = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        if (itemDes == null)
        {
            return qual;
        }
        int theQuality = qual;

        switch (itemDes.iType)
        {
            //武器和装备就按原来逻辑
            case TableDefine.ITEM_TYPE_WEAPON:
            case TableDefine.ITEM_TYPE_ACTOR_EQUIPEMENT:
                break;
            //其他道具就是通过color获取
            default:
                // Weapons and equipment keep their quality. Other types take the quality mapped
                // from the item's colour.
                theQuality = StorageModule.Instance.GetItemQualityByColor(itemDes.iColor);
                break;
        }
        //如果是由图纸合成的道具， 则品质有合成过程决定
        if (itemDes.iType == TableDefine.ITEM_TYPE_ITEM && itemDes.iComposeRevID != 0)
        {
            // Compose-based items take the recipe's quality, overriding the colour result.
            tdrStruct.ResItemRevInfo revItem = FTableMgr.Instance.itemIDRevTable.FindRecord(itemDes.iComposeRevID);
            if (revItem != null)
            {
                theQuality = revItem.iQuality;
            }
        }
        return theQuality;
    }

    /// <summary>
    /// Rebuilds the per-level drop limits for five skill items from the level description. With no
    /// description the dictionary stays empty, and DropItem then returns -1.
    /// </summary>
    void InitLevelMaxCanDropItemCount()
    {
        CurrentLevelCanDropDict.Clear();
        tdrStruct.ResSubLevelDesc subLvDes = FTableMgr.Instance.subLevelDescTable.FindRecord(levelInfos[CurrentLevelIndex].mSubLevel.subLevelId);
        if (subLvDes != null)
        {
            CurrentLevelCanDropDict.Add(SkillResID.HEAL, subLvDes.iMaxDropYiLiaoBao);
            CurrentLevelCanDropDict.Add(SkillResID.RPG, subLvDes.iMaxDropHuoJianTong);
            CurrentLevelCanDropDict.Add(SkillResID.GRENADE, subLvDes.iMaxDropShouLei);
            CurrentLevelCanDropDict.Add(SkillResID.FOCUS_ATK, subLvDes.iMaxDropJiHuo);
            CurrentLevelCanDropDict.Add(SkillResID.UAV, subLvDes.iMaxDropWuRenJi);
        }
    }

    //奇怪的客户端掉落逻辑
    private Dictionary<int, int> CurrentLevelCanDropDict = new Dictionary<int, int>();
    //@return itemId<0则表示无掉落 ， >0表示掉落的itemId
    public int DropItem(tdrStruct.ResInGameDropItemCfg dropItemCfg, bool isBoss)
    {
        #region 统计玩家携带物品数
        // Remaining drops per item id for the current level, decremented on each drop. It picks an
        // item id by weighted random among those allowed, or returns -1.
        bool isCarryFull = false;
        FGlobalPlayerData gbData = FGlobalPlayerData.Instance;
        List<int> combinedItemResId = new List<int>();
        // Each dictionary has unique keys, so the distinct union is needed only when the sum
        // reaches the limit. With a limit of 4, {A,B} and {B,C} sum to 4 but give a union of 3, so
        // the bag is not full.
        if (gbData.itemCarried.Count + gbData.itemPickup.Count >= GlobalDefinition.PLAYER_BAG_MAX_ITEMTYPE_COUNT)
        {
            //将两个字典都加载，计算出种类数
            foreach (KeyValuePair<int, TssSdtInt> kv in gbData.itemCarried)
            {
                if (!combinedItemResId.Contains(kv.Key))
                {
                    combinedItemResId.Add(kv.Key);
                }
            }
            foreach (KeyValuePair<int, TssSdtInt> kv in gbData.itemPickup)
            {
                if (!combinedItemResId.Contains(kv.Key))
                {
                    combinedItemResId.Add(kv.Key);
                }
            }
            //判断是否有宝箱可掉落
            if (combinedItemResId.Count >= GlobalDefinition.PLAYER_BAG_MAX_ITEMTYPE_COUNT)
            {
                isCarryFull = true;
            }
        }
        #endregion
        List<int> itemIdList = new List<int>();
        foreach (KeyValuePair<int, int> kv in CurrentLevelCanDropDict)
        {
            // With a full bag only items already held can drop.
            if (isCarryFull && !gbData.itemCarried.ContainsKey(kv.Key) && !gbData.itemPickup.ContainsKey(kv.Key))//如果宝箱坑满了，即携带物为4个且已包含宝箱种类
            {
                continue;
            }
            // The focus-attack item drops only while a lansquenet is in battle.
            if (kv.Key == SkillResID.FOCUS_ATK && !FLansquenetManager.Instance.IsLansquentInBattle())
            {
                continue; //特攻药剂不能出现在其他兰斯关卡
            }
            // Bosses ignore the remaining limit, so the count can go below zero.
            if (isBoss || kv.Value > 0)//新关卡模式boss关必掉落，普通关受限制
            {
                for (int j = dropItemCfg.iBuffNum; j < dropItemCfg.iDropTypeNum; ++j)
                {
                    tdrStruct.DropItemDesc item = dropItemCfg.astDropDescs[j];
                    if (item.iItemID == kv.Key)
                    {
                        // The id is repeated by its weight: weights 3 and 1 give a list of 4, so
                        // the odds are 75% and 25%.
                        for (int k = 0; k < item.iItemWeight; ++k)
                        {
                            itemIdList.Add(item.iItemID);
                        }
                    }
                }
            }
        }

        if (itemIdList.Count == 0)
        {
            return -1;
        }
        // The int Range excludes the upper bound, so every list position is reachable.
        int randomRes = UnityEngine.Random.Range(0, itemIdList.Count);
        int targetId = itemIdList[randomRes];
        CurrentLevelCanDropDict[targetId]--;
        return targetId;
    }

    //@return itemId<0则表示无掉落 ， >0表示掉落的itemId
    public int DropBuff(tdrStruct.ResInGameDropItemCfg dropItemCfg)
    {
        // The total counts buff entries among the first iBuffNum that have a positive id and
        // weight. The roll is then matched against a running sum over iDropTypeNum entries,
        // returning the first positive id with roll <= sum.
        int count = 0;
        for (int i = 0; i < dropItemCfg.iBuffNum; ++i)
        {
            if (dropItemCfg.astDropDescs[i].iItemID > 0 && dropItemCfg.astDropDescs[i].iItemWeight > 0)
            {
                count += dropItemCfg.astDropDescs[i].iItemWeight;
            }
        }
        int randomRes = UnityEngine.Random.Range(0, count);
        int weightSum = 0;
        for (int i = 0; i < dropItemCfg.iDropTypeNum; ++i)
        {
            weightSum += dropItemCfg.astDropDescs[i].iItemWeight;
            if (dropItemCfg.astDropDescs[i].iItemID > 0
                && weightSum > 0
                && randomRes <= weightSum)
            {
                return dropItemCfg.astDropDescs[i].iItemID;
            }
        }
        return -1;
    }

    private void ClearChallengeData()
    {
        // Zeroes every run total in global player data, then records the starting character level.
        // With no role data it logs and stops, leaving that level unchanged.
        FGlobalPlayerData.Instance.ChlgDeathTimes = 0;
        FGlobalPlayerData.Instance.ChlgReviveTimes = 0;
        FGlobalPlayerData.Instance.ChlgTotalScore = 0;
        FGlobalPlayerData.Instance.ChlgTotalGold = 0;
        FGlobalPlayerData.Instance.ChlgTotalPower = 0;
        FGlobalPlayerData.Instance.ChlgTotalShotHeadNum = 0;
        FGlobalPlayerData.Instance.ChlgTotalMaxMultiKillNum = 0;
        FGlobalPlayerData.Instance.ChlgTotalKillCount = 0;
        FGlobalPlayerData.Instance.ChlgTotalGameTime = 0;

        FGlobalPlayerData.Instance.ChlgTotalDamageOutput = 0;
        FGlobalPlayerData.Instance.ChlgLevelDamageOutput = 0;
        FGlobalPlayerData.Instance.ChlgTotalDamageInput = 0;
        FGlobalPlayerData.Instance.ChlgFriendDamageOutput = 0;
        FGlobalPlayerData.Instance.ChlgLevelFriendDamageOutput = 0;
        FGlobalPlayerData.Instance.ChlgFriendDamageInput = 0;

        FGlobalPlayerData.Instance.ChlgLansquenetHpList.iNum = 0;

        FGlobalPlayerData.Instance.ChlgBeyondFriendList.Clear();

        FGlobalPlayerData.Instance.ChlgStageRewardDataList.Clear();
        FGlobalPlayerData.Instance.ChlgTotalRewardItems.Clear();

        FGlobalPlayerData.Instance.ChlgLevelLansDamageOutputs.Clear();
        FGlobalPlayerData.Instance.ChlgLansDamageOutputs.Clear();
        FGlobalPlayerData.Instance.ChlgLansDamageInputs.Clear();

        FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        if (roleData == null)
        {
            FFileLogger.LogError("New Challenge Mode: ClearChallengeData Role Data Null");
            return;
        }
        FGlobalPlayerData.Instance.ChlgInitCharacterLevel = roleData.level;
    }

    #endregion
}
