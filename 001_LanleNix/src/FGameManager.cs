/*
 * Runs one game session as the manager object that lives in the scene. Awake publishes the static
 * instance and attaches or reuses helper components on the same GameObject according to the game
 * mode (team PVE, PVP, challenge, standalone), loads the level where needed and warms object
 * pools. Start then runs Init to stamp the start time, bind the HUD and reopen task and damage
 * state. During play, Killed turns each death into task notifications, streaks, score and HUD
 * feedback, and Update sends a challenge heartbeat. At the end, EndGame and one of the end-request
 * builders report the result, with timeout popups offering a resend, and OnDestroy clears the
 * shared state.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using tdrStruct;
using protocol;
using PathologicalGames;

/// <summary>
/// FGameManager,游戏管理器，整个游戏最顶层的单件，管理游戏关卡运行时的资源生命周期和其它几个顶层外部管理器
/// 接收来自其它顶层管理器的消息以及来自其它功能模块发出的消息
/// 这个类管理的功能包括：
/// 1、在游戏关卡第一次运行时生成需要的资源和全局数据
/// 2、接收来自功能层消息，并将消息转发到具体功能模块做处理
/// 3、接收消息回调，将消息转发到具体功能模块做处理
///
/// 注意：该类要放置在场景中，这样可以直接对资源管理器等GameObject资源单件实例进行实例化
/// 这个类所属的GameObject在游戏的整个生命周期里不会被销毁重建，且保留所有游戏运行时访问的数据
/// 两次资源访问之间的部分需要跨场景页引用的数据需要通过生命周期全局的单件实例对象来进行保存
/// 使用场景禁用而不是销毁的方法来切换的页面对象也不需要保存数据
/// 通过这样方式，来管理整个周期的数据。。。
/// </summary>
public class FGameManager : MonoBehaviour
{
    /// <summary>
    /// Classification returned by GetVictimTypeOf. The numeric values are explicit, so reordering
    /// the members does not change the integers other code may store or compare.
    /// </summary>
    public enum VictimType
    {
        UNKNOWN = 0,
        AVATAR = 1,
        LANSQUENET = 2,
        HOSTAGE = 3,
        NPC = 4,
    }
    /// <summary>
    /// Accumulator used only inside PreLoad. There is one entry per pickup ID, holding the pool it
    /// loads into, the prefab path taken from the pickup info table, and the summed maximum count
    /// over every spawn record on this map that can produce that pickup.
    /// </summary>
    private class PreLoadParam
    {
         public EPoolType PoolType;
         public string path;
         public int Count;
    }
    /// <summary>
    /// Process-wide switches read by the static helpers below. Being static, they keep their values
    /// across scene reloads, unlike the instance fields. IsOptimizeShoot returns this flag in PVP
    /// mode and USE_OPTIMIZE_SHOOT in team PVE.
    /// </summary>
    public static bool USE_PVPOPMIZE_SHOOT = false;
    public static bool USE_TEAM_PVE_NOT_RECONN_IN_SHORT_TIME = true;
    public static bool USE_OPTIMIZE_SHOOT = true;
    /// <summary>
    /// Combined with FGlobalMiscData.isFreeMoveMode in IsUseNewFreeMoveAdjustType. While this stays
    /// false, that method returns false whatever the mode.
    /// </summary>
    public static bool USE_DISABLE_PVPCOORDINATES_OPTIMIZE = false;
    public bool bDebugMode = false;
    /// <summary>
    /// Taken from FPlayerController in Init, so it is null until Start has run and again after
    /// OnDestroy. Most uses below test it before calling into the HUD.
    /// </summary>
    private FHUD mainHUD;
	/// <summary>
	/// Set by GiveUpLeveLReq and GiveUpPVPReq. GiveUpPVPReq reads it to refuse a second give-up in
	/// the same session.
	/// </summary>
	public bool isGiveUp = false;
    /// <summary>
    /// Backing fields for the team score properties. Writes should go through OurTeamScore and
    /// EnemyTeamScore so that the PVP panel is refreshed.
    /// </summary>
    private int ourTeamScore = 0;
    private int enemyTeamScore = 0;
	public bool bEnableAutoAim = true;
	public bool bEnableAutoCrouch = true;
	public int winExp = 15;
	public int loseExp = 5;
    /// <summary>
    /// Window in seconds within which another kill raises the streak (see IsMultiKill). With the
    /// default of 7 and a last kill at t=100, a kill before t=107 counts as a multi-kill. Init
    /// raises the window to 12 for real free-move PVP rooms.
    /// </summary>
    public float mutiKillInterval = 7f;
    /// <summary>
    /// Guard that lets EndGame summarize and broadcast only once per session. It also stops Update
    /// from sending further challenge heartbeats after the end.
    /// </summary>
    private bool _bGameHasEnd = false;
    /// <summary>
    /// Held as TssSdtInt and converted to int by the properties. Killed adds base plus reward score
    /// here, and Restart sets both counters back to zero.
    /// </summary>
    private TssSdtInt playerScore = 0;
    private TssSdtInt goldCount = 0;
    /// <summary>
    /// Threshold used by IsOfflinePvpWin. The WinScore setter also pushes it to the PVP panel.
    /// </summary>
    private int winScore = 10;
    /// <summary>
    /// Overwritten with the map table's reborn time by InitPVPMap, which Init calls only in PVP
    /// mode.
    /// </summary>
    public float pvpRebornInterval = 3;
    /// <summary>
    /// The last end requests are kept so that the timeout popup callbacks can resend the identical
    /// message. HandleEndMsgTimeOut drops the normal and challenge requests once a reply arrives.
    /// </summary>
    private CSGameEndReq lastGameEndReq;
    private CSChlgReq lastChlgEndReq;
    private FTempCacheGameEnd lastChlgGameEndRspCache;  //挑战模式下记录最后一次的回复报文
    private FTempCacheGameEnd lastGameEndRspCache;      //普通模式下记录最后一次的回复报文
    /// <summary>
    /// The stored revive request is resent by CALLBACK_Revive and dropped by
    /// HandleChlgReviveTimeOut when the reply comes.
    /// </summary>
    private CSChlgReq lastChlgReviceReq;
    private CSFestivalEndChlgReq lastFestivalEndReq;
    public bool bGameHasEnd
    {
        set { _bGameHasEnd = value; }
        get { return _bGameHasEnd; }
    }
    public bool RunInBackground
    {
        set { Application.runInBackground = value;}
        get { return Application.runInBackground; }
    }
    /// <summary>
    /// Time.time of the most recent heartbeat send. Init resets it, so the first beat goes out
    /// about 30 seconds into the game.
    /// </summary>
    private float lastChlgBeatTime = 0f;
    /// <summary>
    /// True while a heartbeat or revive request is waiting for its reply. Update sends no further
    /// heartbeat until a timeout callback reports NoTimeOut and clears it.
    /// </summary>
    public bool isChlgMsgTrying = false;
    /// <summary>
    /// Marks that the heartbeat timeout paused the game. Only that pause is undone when a later
    /// heartbeat succeeds.
    /// </summary>
    public bool isPausedByTick = false;
    public bool hasSentAntiCheatReprort = false;   // 玩家是否已经上报过反外挂，主要是在游戏结束时
    public bool isTeamPVEOver = false;
    public FTask GameFailTask; //多人PVE任务失败时候自动失败的任务
    /// <summary>
    /// Set true by LoadDynamicGameLevel once a level prefab has been loaded, and exposed through
    /// IsLoadTaskLevelNormal.
    /// </summary>
    protected bool isLoadTaskLevelNormal = false;
    
    // _hostageDeathCount :  期望死亡的人质数量≤0的时候（之前的人死亡+本次死亡任务被挂起的人数）<=0的时候， 这个值表示挂起人质走引导
    //但是如果下一个人质是本次挂起的，需要特殊处理。统计本次挂起的人数，如果是最后一次挂起，需要减1后人员数量（人质总走引导数量只在这里+1）
    public int hostageDeathCount = 0;

    /// <summary>
    /// Reads and writes the protected TssSdtInt value through its int conversions.
    /// FestivalGameEndReq_C2S and award-level scoring in ChlgCalcCurScoreAux read it as the session
    /// score.
    /// </summary>
    public int PlayerScore
    {
        get { return (int)playerScore; }
        set { playerScore = value; }
    }

    public int GoldCount
    {
        get { return (int)goldCount; }
        set { goldCount = value; }
    }

    /// <summary>
    /// The setter refreshes the PVP panel with false as the side flag. OfflinePVPKillHandler
    /// increments the score through this setter, so the HUD follows every offline kill.
    /// </summary>
    public int OurTeamScore
    {
        get
        {
            return ourTeamScore;
        }

        set
        {
            ourTeamScore = value;
            if (mainHUD != null && mainHUD.pvpMainPanel != null)
            {
                mainHUD.pvpMainPanel.SetScore(ourTeamScore,false);//分数显示
            }
        }
    }

    /// <summary>
    /// Works like OurTeamScore but passes true to SetScore where OurTeamScore passes false, so the
    /// panel can tell the two scores apart.
    /// </summary>
    public int EnemyTeamScore
    {
        get
        {
            return enemyTeamScore;
        }

        set
        {
            enemyTeamScore = value;
            if (mainHUD != null && mainHUD.pvpMainPanel != null)
            {
                mainHUD.pvpMainPanel.SetScore(enemyTeamScore,true); // 分数显示
            }
        }
    }

    /// <summary>
    /// Writing the target also pushes it to the PVP panel when the HUD is bound.
    /// </summary>
    public int WinScore
    {
        get { return winScore; }
        set
        {
            winScore = value;
            if (mainHUD != null && mainHUD.pvpMainPanel != null)
            {
                mainHUD.pvpMainPanel.SetWinScore(winScore); // 分数显示
            }
        }
    }

    public bool IsLoadTaskLevelNormal
    {
        set { isLoadTaskLevelNormal = value; }
        get { return isLoadTaskLevelNormal; }
    }

    /// <summary>
    /// Static handle set at the start of Awake and cleared in OnDestroy. GetGameManager and
    /// Instance both return it as-is, so they yield null before Awake and after destruction.
    /// </summary>
    private static FGameManager gameManager;
    public static FGameManager GetGameManager()
    {
        return gameManager;
    }

    public static FGameManager Instance
    {
        get
        {
            return gameManager;
        }
    }
     
    //尽量少使用这个接口，因为查找gameObject的效率比较低
    public static FGameManager GetGameManagerSlow()
    {
        // The scene is searched for an object named GameManager only while the static handle is
        // unset, and the component found is cached. After one successful lookup, later calls cost
        // the same as Instance.
        if ( gameManager == null )
        {
            GameObject gameO = GameObject.Find("GameManager");
            if (gameO != null)
            {
                gameManager = gameO.GetComponent<FGameManager>();
            }
            else
            {
                FDebug.LogError("gameManager is not exits!");
            }
        }
        return gameManager;
    }

    // FStagelManager, needed to process level logic
    private FGameLevelBase gameLevel = null;
    /// <summary>
    /// Level logic object assigned from outside. ChlgGameEndReq_C2S and SaveChlgStageResult cast it
    /// to FTaskLevel to read CurrentStage, and OnDestroy drops it.
    /// </summary>
    public FGameLevelBase GameLevel
    {
        get { return gameLevel; }
        set { gameLevel = value; }
    }
    /// <summary>
    /// The buff manager is created in Awake and reset and released in OnDestroy, so it is null
    /// afterwards.
    /// </summary>
    public FBuffMgr BuffMgr{get{return buffMgr;}}
    private FMatchMsgDispatcher matchMsgDispatcher = null;
    /// <summary>
    /// Present only in team games, where Awake gets or adds it. OnDestroy uses it to stop in-game
    /// reconnect before releasing it.
    /// </summary>
    public FMatchMsgDispatcher MatchMsgDispatcher
    {
        get { return matchMsgDispatcher; }
    }

    private FPVPModeMsgDispatcher pvpModeMsgDispatcher = null;
    public FPVPModeMsgDispatcher PVPModeMsgDispatcher
    {
        get { return pvpModeMsgDispatcher; }
    }

    private FPVPNotifyCenter pvpNotifyCenter = null;
    public FPVPNotifyCenter PVPNotifyCenter
    {
        get { return pvpNotifyCenter; }
    }

    private FPVPMsgCache pvpMsgCache = null;
    public FPVPMsgCache PvpMsgCache
    {
        get { return pvpMsgCache; }
    }

    /// <summary>
    /// Created by InitDesertStar during Awake, so it exists before other components run their
    /// Start. Update, Killed, EndGame, the revive reply and the end requests all feed statistics
    /// into it.
    /// </summary>
    private FDesertStar desertStar = null;
    public FDesertStar DesertStar
    {
        get { return desertStar; }
    }

    private FPVEWidgetMgr pveWidgetMgr = null;                //管理已释放点的技能点
    public FPVEWidgetMgr PVEWidgetMgr
    {
        get { return pveWidgetMgr; }
    }

    private FTeamPVEBotMgr teamPVEBotMgr = null;    // 组队PVE Bot管理器单例 ； 也提供全局获取buff的接口；
    public FTeamPVEBotMgr TeamPVEBotMgr
    {
        get { return teamPVEBotMgr; }
    }

    /// <summary>
    /// Delegates to the team PVE bot manager, so it returns null in modes that never created one.
    /// Awake creates one in team PVE, or outside team games when the protobuf debug switch is on.
    /// </summary>
    public FEffectManager EffectManager
    {
        get
        {
            if (teamPVEBotMgr != null)
            {
                return teamPVEBotMgr.EffectManager;
            }
            return null;
        }
    }

    private FPVEPlayerMoveMgr pvePlayerMoveMgr = null; //单机PVE中玩家角色移动路上的逻辑对象
    public FPVEPlayerMoveMgr PVEPlayerMoveMgr
    {
        get { return pvePlayerMoveMgr; }
        set { pvePlayerMoveMgr = value; }
    }

    //远古之力 buff管理器
    private FBuffMgr buffMgr = null;
    public bool IsCloseCachedShot = false;  //是否关闭射击数据上报的缓存
    
    /// <summary>
    /// The three ObleRoLook components exist only in PVP mode. Awake hands the simulate manager the
    /// match dispatcher as its msgdispatcher.
    /// </summary>
    private ObleRoLookUpLoadMgr gameLookUpLoadMgr = null;
    public ObleRoLookUpLoadMgr GameLookUpLoadMgr
    {
        get { return gameLookUpLoadMgr; }
    }

    private ObleRoLookSimulateMgr gamelookSimMgr = null;
    public ObleRoLookSimulateMgr GamelookSimMgr
    {
        get { return gamelookSimMgr; }
    }

    private ObleRoLookNetMgr gamelookNetMgr = null;
    public ObleRoLookNetMgr GamelookNetMgr
    {
        get { return gamelookNetMgr; }
    }
    /// <summary>
    /// Built together with the instance rather than in Awake. That lets ClearPVPInfo ask
    /// IsFestivalMode even in sessions where the PVP setup never ran.
    /// </summary>
    private FPVPFestivalManager pvpFestivalMgr = new FPVPFestivalManager();
    public FPVPFestivalManager PvpFestivalMgr
    {
        get { return pvpFestivalMgr; }
    }
    /// <summary>
    /// 是否无敌
    /// </summary>
    public bool IsTurnOffHurt
    {
        // Writing forwards the flag to the player pawn's cut-scene invincibility with the
        // wait-reborn reason. When there is no player pawn, only the stored flag changes.
        set
        {
            isTurnOffHurt = value;
            SetPlayerCutSenceInvincible(isTurnOffHurt,EInvincibleReason.INVINCIBLE_REASON_WAIT_REBORN);
        }
        get
        {
            return isTurnOffHurt;
        }
    }
    private bool isTurnOffHurt = false;

    /// <summary>
    /// Same pattern with the path-move reason. Each property passes its own reason, so the pawn can
    /// tell the two sources of invincibility apart.
    /// </summary>
    public bool IsPlayerTurnOffHurt
    {
        set
        {
            isPlayerTurnOffHurt = value;
            SetPlayerCutSenceInvincible(isPlayerTurnOffHurt,EInvincibleReason.INVINCIBLE_REASON_PLAYER_PATH_MOVE);
        }
        get
        {
            return isPlayerTurnOffHurt;
        }
    }

    /// <summary>
    /// Does nothing when there is no controller, no pawn, or the pawn is not an FPlayerPawn. A true
    /// value sets the given reason and a false value clears only that reason.
    /// </summary>
    private void SetPlayerCutSenceInvincible(bool bInvincible,EInvincibleReason reason)
    {
        FPlayerController playerController = FPlayerController.Instance;
        if (playerController != null && playerController.MyPawn != null)
        {
            FPlayerPawn playerPawn = playerController.MyPawn as FPlayerPawn;
            if (playerPawn != null)
            {
                if (bInvincible)
                {
                    playerPawn.SetCutSenseInvincible(reason);
                }
                else
                {
                    playerPawn.ClearCutSenseInvincible(reason);
                }
                
            }
        }
    }
    private bool isPlayerTurnOffHurt = false;

    /// <summary>
    /// The state lives in FChallengeNewManager. Without that manager, reads return false and writes
    /// are dropped, but each write is still logged.
    /// </summary>
    public bool IsInChlgRevivePause
    {
        get
        {
            if (null == FChallengeNewManager.Instance)
            {
                return false;
            }

            return FChallengeNewManager.Instance.IsInChlgRevivePause;
        }
        set
        {
            if (null != FChallengeNewManager.Instance)
            {
                FChallengeNewManager.Instance.IsInChlgRevivePause = value;
            }
            FFileLogger.Log("CHALLENGE: IsInChlgRevivePause is set to " + value);
        }
    }

    /// <summary>
    /// Every change is written to the file log with the CHALLENGE prefix, which makes end-result
    /// transitions traceable.
    /// </summary>
    public bool IsInChlgEndResult
    {
        get { return isInChlgEndResult; }
        set { isInChlgEndResult = value; FFileLogger.Log("CHALLENGE: IsInChlgEndResult is set to " + value); }
    }

    private bool isInChlgEndResult = false;

    private float gameStartTime = 0;                                        //记录游戏开始的时间

    public float GameStartTime
    {
        get { return gameStartTime; }
        set { gameStartTime = value; }
    }

    /// <summary>
    /// Filled once in InitDesertStar from the result of CheckNewYearBanger, when FGameRoot and its
    /// IDIP activity manager exist. Otherwise it keeps its default of false.
    /// </summary>
    public bool IsIDIPFestivalActive
    {
        get;
        set;
    }

    /// <summary>
    /// Picks a flag by mode: team PVE returns USE_OPTIMIZE_SHOOT and PVP returns
    /// USE_PVPOPMIZE_SHOOT. Every other mode, and a missing FGlobalMiscData, give false. Team PVE
    /// is tested first, so it wins if both checks would pass.
    /// </summary>
    static public bool IsOptimizeShoot()
    {
        if (FGlobalMiscData.Instance != null)
        {
            if (FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                return USE_OPTIMIZE_SHOOT;
            }
            else if(FGlobalMiscData.Instance.IsPVPMode())
            {
                return USE_PVPOPMIZE_SHOOT;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Static access to IsCloseCachedShot that answers false when no manager instance exists, for
    /// example before Awake or after OnDestroy.
    /// </summary>
    public static bool IsCloseCachedShotData()
    {
        FGameManager mgr = FGameManager.Instance;
        if(mgr != null)
        {
            return mgr.IsCloseCachedShot;
        }
        return false;
    }
    
    /// <summary>
    /// True only when the static switch is on and the current session is in free-move mode. A
    /// missing FGlobalMiscData gives false.
    /// </summary>
    static public bool IsUseNewFreeMoveAdjustType()
    {
        if (FGlobalMiscData.Instance != null)
        {
            return USE_DISABLE_PVPCOORDINATES_OPTIMIZE && FGlobalMiscData.Instance.isFreeMoveMode;
        }

        return false;
    }
    
    //创建必须的功能模块。。。
    private void Awake()
    {
        // Awake sets up every helper the session needs, in an order that later steps depend on.
        // The static handle is published first, so code created further down that asks for
        // Instance already finds this object.
        gameManager = this;
        
        // The buff manager is added unconditionally rather than fetched, and Reset puts it in its
        // starting state. OnDestroy resets it again.
        buffMgr = this.gameObject.AddComponent<FBuffMgr>();
        if(buffMgr)
        {
            buffMgr.Reset();
        }

        //这里创建desertStar,而不是在start创建。。。防止Init函数之前调用该单例，而创建多个
        InitDesertStar();

        // Get-or-add pattern used for most helpers here. A component already placed on the object
        // is reused instead of adding a second one.
        pvpMsgCache = this.GetComponent<FPVPMsgCache>();
        if (pvpMsgCache == null)
        {
            pvpMsgCache = this.gameObject.AddComponent<FPVPMsgCache>();
        }

        // Team games first reset the per-match score, timer and heartbeat data held by singletons
        // outside this scene, then attach the match dispatcher. The PVP and team PVE extras
        // follow.
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            //这里需要清空每局游戏比赛的数据
            FPVPManger.Instance.ClearPlayerScoreData();
            FMatchTimerMgr.Instance.ClearTime();
            FMatchMsgManager.Instance.ResetHeartBearter();
            matchMsgDispatcher = this.GetComponent<FMatchMsgDispatcher>();
            if (matchMsgDispatcher == null)
            {
                matchMsgDispatcher = this.gameObject.AddComponent<FMatchMsgDispatcher>();
            }

            if(FGlobalMiscData.Instance.IsPVPMode())
            {
                pvpModeMsgDispatcher = this.GetComponent<FPVPModeMsgDispatcher>();
                if (pvpModeMsgDispatcher == null)
                {
                    pvpModeMsgDispatcher = this.gameObject.AddComponent<FPVPModeMsgDispatcher>();
                }
            }

            if (FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                // 创建全局所有Bot的管理器
                pveWidgetMgr = this.GetComponent<FPVEWidgetMgr>();
                if (pveWidgetMgr == null)
                {
                    pveWidgetMgr = this.gameObject.AddComponent<FPVEWidgetMgr>();
                }

                // Added directly. LoadDynamicGameLevel, called further down in Awake, takes its
                // team PVE branch only when this reference is set.
                teamPVEBotMgr = this.gameObject.AddComponent<FTeamPVEBotMgr>();
            }

            //联网游戏所用的消息分发器
            pvpNotifyCenter = new FPVPNotifyCenter();
        }
        else
        {
            // Outside team games, the bot manager exists only when
            // FTeamPVEBotMgr.USE_PROTOBUF_DEBUG is on.
            if (FTeamPVEBotMgr.USE_PROTOBUF_DEBUG)
            {
                teamPVEBotMgr = this.gameObject.AddComponent<FTeamPVEBotMgr>();
            }
        }

        // The level is loaded here for every non-zero game mode except PVP. This must come after
        // the bot manager is created, because the team PVE loading path depends on it.
        if (FGlobalMiscData.Instance.gameMode != 0 && !FGlobalMiscData.Instance.IsPVPMode())
        {
            //创建游戏加载的动态场景，动态模型和游戏关卡控制逻辑
            LoadDynamicGameLevel();
        }

        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            gameLookUpLoadMgr = this.gameObject.AddComponent<ObleRoLookUpLoadMgr>();
            gamelookSimMgr = this.gameObject.AddComponent<ObleRoLookSimulateMgr>();
            gamelookNetMgr = this.gameObject.AddComponent<ObleRoLookNetMgr>();
            gamelookSimMgr.msgdispatcher = matchMsgDispatcher;

            // The festival variant is chosen from the match sub type. EnterGame here is paired
            // with ExitGame and ClearData in ClearPVPInfo when the manager is destroyed.
            pvpFestivalMgr.InitFestivalMode(FPVPManger.Instance.matchSubType);
            if (pvpFestivalMgr.IsFestivalMode())
            {
                pvpFestivalMgr.curFestivalMode.EnterGame();
            }
        }

        // Pool warm-up runs last, after the mode-dependent components exist.
        PreLoad();
    }

    /// <summary>
    /// First resets the end-game report according to the challenge variant and records the battle
    /// map name. It then attaches FDesertStar and chooses the ClientSecRoundEnd record it writes
    /// into: a fresh one for PVP and for award levels of either challenge mode, otherwise the
    /// battle record held by FEndGameReport, so statistics build up in that shared record. Returns
    /// true on every path.
    /// </summary>
    public bool InitDesertStar()
    {
        if(FGlobalMiscData.Instance.IsChlgMode())
        {
            // In the old challenge mode, the report is reset and the map name stored only on
            // non-award levels. On an award level neither happens, so the earlier battle's report
            // stays intact.
            if(!FChallengeManager.Instance.IsAwardLevel())
            {
                //在创建报告之前提前清理掉报告，这里应该在外层.IsChallengeMode中处理，上面判断的目的是此类报告的最外层挑战关卡里面调用添加报告事件
                //这类报告需要进入了第一个子战斗关卡再清理，并统一获取挑战模式下的默认
                FEndGameReport.Instance.ResetGameReport();
                FGlobalPlayerData.Instance.chlgBattleMapName = GetPVEMapName();      //记录本次战役地图名称
            }
        }
        else if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            FEndGameReport.Instance.ResetGameReport();
            FChallengeNewManager.Instance.CurrentBattleMapName = GetPVEMapName();
        }
        else
        {
            FEndGameReport.Instance.ResetGameReport();
        }
        
        //创建战斗报告生成runtime组件，无论是单点还是多机，都需要生成。。。
        desertStar = this.GetComponent<FDesertStar>();
        if (desertStar == null)
        {
            desertStar = this.gameObject.AddComponent<FDesertStar>();
        }

        //多人模式下每一局开始都创建一个结束战报，在结算界面使用。。。
        //但是单机模式下的结束战报始终一局一局的保存，在GameManner中开始创建
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            desertStar.SecRoundEnd = new protocol.ClientSecRoundEnd();
        }
        else if (FGlobalMiscData.Instance.IsChlgMode() && FChallengeManager.Instance.IsAwardLevel()) //挑战模式打开关卡时清空
        {
            desertStar.SecRoundEnd = new protocol.ClientSecRoundEnd();
        }
        else if(FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsCurrentAwardLevel()) //快速挑战模式打开关卡时清空
        {
            desertStar.SecRoundEnd = new protocol.ClientSecRoundEnd();
        }
        else
        {
            desertStar.SecRoundEnd = FEndGameReport.Instance.GetBattleRecord().stClientSecRoundEnd;
        }
        // Only queried when both FGameRoot and its IDIP activity manager exist. Otherwise
        // IsIDIPFestivalActive keeps its previous value.
        if (null != FGameRoot.Instance
            && FGameRoot.Instance.idipActiveMgr != null
            )
        {
            IsIDIPFestivalActive = FGameRoot.Instance.idipActiveMgr.CheckNewYearBanger();
        }
        return true;
    }

    /// <summary>
    /// True from creation until 20 seconds after Start. Invoke follows scaled time, so a zero
    /// timeScale postpones the switch.
    /// </summary>
    private bool isFirst20Seconds = true;
    void Start()
    {
        Init();

        // Scheduled by name through Invoke, so renaming SetNotFirst20Seconds silently breaks the
        // switch.
        Invoke("SetNotFirst20Seconds", 20);
    }
    
    private void SetNotFirst20Seconds()
    {
        isFirst20Seconds = false;
    }
    public bool IsFirst20Seconds()
    {
        return isFirst20Seconds;
    }
    /// <summary>
    /// Public so that it can be run again. It stamps both the game start time and the heartbeat
    /// reference time, binds the HUD when the player controller has one, notifies tasks that the
    /// game started, and reopens the game by clearing the end flag and enabling damage.
    /// </summary>
    public void Init()
    {
        GameStartTime = Time.time;
        lastChlgBeatTime = Time.time;

        if(FPlayerController.Instance != null)
        {
            if (FPlayerController.Instance.myHUD != null)
            {
                mainHUD = FPlayerController.Instance.myHUD;
            }
        }

        //将所有的Task注册消息接受处理：通知将在整局游戏都有效的Task对象
        FTaskManager.NotifyGameStart(null);

        //游戏结束的标志
        FGlobalMiscData.Instance.bGameEnd = false;
        //解除Avatar受伤
        FSystemSetting.EnableAllDamage();

        // PVP sessions discard any tasks loaded so far before reading the map's reborn time.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            FTaskManager.Instance.ClearTasks();
            //初始换PVP地图注册附加任务
            InitPVPMap();
        }
        
        // Free-move PVP rooms widen the multi-kill window to 12 seconds. Init runs after Awake, so
        // this replaces whatever value the field held before.
        if(FGlobalMiscData.Instance.IsPVPMode() && FPVPManger.Instance.roomType == RoomType.RoomType_RealFreeMove)
        {
            mutiKillInterval = 12;
        }
    }
    
    /// <summary>
    /// Warms object pools so that the first spawns do not have to load on demand. In PVP and team
    /// PVE it preloads every pickup that can appear on the current map, sized by the summed per-map
    /// caps, plus two effect prefabs sized by player count. The enemy health bar UI is loaded in
    /// every mode.
    /// </summary>
    private void PreLoad()
    {
        if (FGlobalMiscData.Instance.IsPVPMode() || FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            Dictionary<int, PreLoadParam> dicPrefabsPath = new Dictionary<int, PreLoadParam>();
            int mapId = FPVPManger.Instance.PVPMapId;
            var pickSpawnTable = FTableMgr.Instance.pickupSpawnTable;
            var pickInfoTable = FTableMgr.Instance.pickupInfoTable;
            if (pickSpawnTable != null)
            {
                for(int i = 0,_cnt = pickSpawnTable.Count; i < _cnt; ++i)
                {
                    ResPickupSpawn sPickUp = pickSpawnTable.GetRecord(i);
                    // Rows for other maps, and rows with a zero per-map cap, contribute nothing.
                    if(sPickUp == null || sPickUp.iMapId != mapId || sPickUp.iMaxNumPerMap == 0) continue;
                    
                    ResSpawnConfig[] spawnConfigs = sPickUp.astSpawnConfig;
                    if(spawnConfigs == null || spawnConfigs.Length == 0) continue;
                    
                    for(int j = 0,_len = spawnConfigs.Length; j < _len; ++j)
                    {
                        ResSpawnConfig spawnConfig = spawnConfigs[j];
                        if(spawnConfig.iProbability == 0) continue;
                        
                        PreLoadParam pLoadParam;
                        int pickID = spawnConfig.iPickupId;
                        // The first time an ID is seen, its entry is created and added before the
                        // info lookup. If the pickup has no info record, the entry keeps a null
                        // path, the continue skips the count for this occurrence, and the
                        // empty-path check below never loads it.
                        if(!dicPrefabsPath.ContainsKey(pickID))
                        {
                            pLoadParam = new PreLoadParam();
                            // IDs below 100 go to the Unit pool and the rest to the Effect pool.
                            // For example, 42 goes to Unit and 150 goes to Effect.
                            pLoadParam.PoolType = pickID < 100 ? EPoolType.Unit : EPoolType.Effect;
                            dicPrefabsPath.Add(pickID,pLoadParam);
                            
                            ResPickupInfo pickInfo = pickInfoTable.FindRecord(pickID);
                            if(pickInfo == null) continue;

                            pLoadParam.path = FTableMgr.BytesToString(ref pickInfo.szPrefabPath);
                        }
                        else
                        {
                            pLoadParam = dicPrefabsPath[pickID];
                        }
                        // Counts add up across rows. If pickup 7 appears in two spawn records
                        // capped at 3 and 5 for this map, 8 instances are preloaded.
                        pLoadParam.Count += sPickUp.iMaxNumPerMap;
                    }
                }

                foreach (KeyValuePair<int,PreLoadParam> dicPair in dicPrefabsPath)
                {
                    PreLoadParam pLoadParam = dicPair.Value;

                    // Entries with no resolved path are skipped rather than passed to the pool
                    // loader.
                    if (string.IsNullOrEmpty(pLoadParam.path)) continue;

                    FPoolUtils.LoadPrefab(pLoadParam.path, pLoadParam.PoolType, pLoadParam.Count);
                }
            }
            
            // Team PVE uses 4. PVP doubles the single-side maximum with a left shift by one, so a
            // side maximum of 5 gives 10. That preloads 5 Buff_Wudi effects (half of playerNum)
            // and 10 Addbloodgreen effects.
            int playerNum = FGlobalMiscData.Instance.IsTeamPVEMode() ? 4 : FPVPManger.Instance.GetSingleMaxPlayerNum(FPVPManger.Instance.roomType) << 1;
            //prefab.Buff_Wudi
            FPoolUtils.LoadPrefab(FDefaultValues.Instance.GetString("Buff_Wudi"), EPoolType.Effect, playerNum/2);

            // Free-move PVP skips the Addbloodgreen preload.
            if (!FGlobalMiscData.Instance.IsFreeMovePVP())
            {
                //prefab.Addbloodgreen
                FPoolUtils.LoadPrefab(FDefaultValues.Instance.GetString("Addbloodgreen"), EPoolType.Effect, playerNum);
            }
        }

        // PVP uses its own key for the enemy health bar icon. Every other mode uses the plain key.
        string sPath = FGlobalMiscData.Instance.IsPVPMode() ? "HealthBarEnemyIcon_PVP" : "HealthBarEnemyIcon";
        FLoadReq heBar = FResourceMgr.CreateLoadReq(FDefaultValues.Instance.GetString(sPath), ELoadResType.UI_InGame);
        FResourceMgr.Instance.Load(heBar, true);
    }
    
    //游戏加载第一个动态场景
    private void InitPVPMap()
    {
        // Requires a multiplayer map record for PVPMapId, since the record is read without a null
        // check.
        ResMultiPlayerMap mapInfo = FTableMgr.Instance.multiplayerMapTable.FindRecord(FPVPManger.Instance.PVPMapId);
        pvpRebornInterval = mapInfo.iRebornTime;
    }

    /// <summary>
    /// Tears down session state. It stops in-game reconnect, drops the bot list and static handles,
    /// clears route and PVP data, prints network statistics when enabled, handles expired avatars,
    /// resets the buff manager, and clears per-game weapon info outside the challenge modes.
    /// </summary>
    private void OnDestroy()
    {
        if(matchMsgDispatcher != null)
        {
            matchMsgDispatcher.InGameReconnectMgr.IsGaming = false;   // 停止网路重连任务
        }
        // Static bot bookkeeping is cleared here as well as in EndGame, so a session that ends
        // without EndGame still leaves an empty list.
        FBotPawn.ClearBotList();

        gameManager = null;
        mainHUD = null;
        gameLevel = null;
        matchMsgDispatcher = null;
        pvpNotifyCenter = null;

        FBunkerRouteDataManager.Instance.ClearData();
        ClearPVPInfo();
        
        if (FGameRoot.Instance != null && FGameRoot.Instance.matchGCPConnection &&
            FGameRoot.Instance.matchGCPConnection.ENABLE_MSG_STATISTIC)
        {
            FGameRoot.Instance.matchGCPConnection.PrintNetStatistic();
        }

        if (FGameRoot.Instance != null)
        {
            // The status picks the handling. 2 shows a confirm popup whose callback processes the
            // expiry, 1 processes it at once with true, and any other value does nothing.
            int userStatus = FUIActorUtil.Instance.CheckPlayerOwnAvatarExpired();
            if (userStatus == 2)
            {
                string msg = FTableMgr.Instance.GetPopMsgStr(50071);
                FPopMsgMgr.Instance.Show(msg, POPMSG_TYPE.OK, string.Empty, FUIActorUtil.Instance.OnAvatarExpiredProcess);
            }
            else if (userStatus == 1)
            {
                FUIActorUtil.Instance.OnAvatarExpiredProcess(true);
            }
        }

        if(buffMgr)
        {
            buffMgr.Reset();
            buffMgr = null;
        }

        // Both challenge modes leave the player's game weapon info untouched here. Every other
        // mode clears it.
        if (FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsChallengeNewMode())
        {

        }
        else
        {
            FGlobalMiscData.Instance.ClearPlayerGameWeaponInfo();
        }
        
        FGlobalPlayerData.Instance.ResetArmorSysAddItem();
    }

    /// <summary>
    /// Public, so it can also run outside destruction. The PVP data reset is skipped while
    /// FPVPManger.isChangeObPlayer is set. Festival mode is exited and cleared only if it was
    /// entered.
    /// </summary>
    public void ClearPVPInfo()
    {
        FMatchMapMgr.Instance.ClearAll();
        FMatchTimerMgr.Instance.ClearTime();
        FPickupManager.Instance.ClearAll();    // 清除模拟拾取物散布到全局的信息。
        FPVPManger.Instance.nowClearBombPawn = null;
        FPVPManger.Instance.buriedBombPawn = null;

        if (!FPVPManger.Instance.isChangeObPlayer)
        {
            FPVPManger.Instance.ResetPvpData(false, true);
        }
        
        //退出节日联赛模式
        if(pvpFestivalMgr.IsFestivalMode())
        {
            pvpFestivalMgr.curFestivalMode.ExitGame();
            pvpFestivalMgr.ClearData();           
        }
    }

    //复位该GameManager对象
    public void Restart()
    {
        // Resets task start, score and gold. It then replaces the first child of TempObjects with
        // a freshly loaded TempSoldiers instance at the same position and rotation, parented back
        // under TempObjects and left inactive.
        FTaskManager.NotifyGameStart(null);

        playerScore = 0;
        goldCount = 0;

        GameObject gameO = GameObject.Find("TempObjects");
        if (gameO != null)
        {
            Transform childT = gameO.transform.GetChild(0);
            //destroy and create a new temp soldier
            if (childT != null)
            {
                Vector3 pos = childT.position;
                Quaternion rot = childT.rotation;

                // GameObject.Destroy takes effect at the end of the frame, so the old child still
                // exists while its replacement is created.
                GameObject.Destroy(childT.gameObject);
                FLoadReq soldierReq = FResourceMgr.CreateLoadReq("LevelAsset/Infinite/TempSoldiers",ELoadResType.Default );
                // The asset is read right after Load returns, so this path relies on Load filling
                // soldierReq.asset before it returns.
                FResourceMgr.Instance.Load(soldierReq, false);
                if (soldierReq != null && soldierReq.asset != null)
                {
                    GameObject prefab = GameObject.Instantiate( soldierReq.asset, pos, rot  ) as GameObject;
                    prefab.transform.parent = gameO.transform;
                    prefab.SetActive( false );
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only in old or new challenge play, where the heartbeat also samples game speed and,
        // in challenge VS, checks whether the session must be forced to end.
        if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            //服务器要求10到60秒为区间
            if ( Time.time - lastChlgBeatTime >= 30f && !isChlgMsgTrying && !bGameHasEnd)
            {
                //记录上次发送心跳持续游戏时间的原因是，无法准确获取发送心跳的准确时间
                lastChlgBeatTime = Time.time;
                // A beat goes out when at least 30 seconds have passed, none is in flight, and the
                // game has not ended. With the last beat at t=40, the next is sent on the first
                // frame with t>=70, or later if the previous reply is still pending.
                isChlgMsgTrying = true;
                FNetMsgManager.Instance.SendHeartBeat(false, HandleChlgHeartBeatTimeOut);
                FFileLogger.Log("Send MSGID_HEART_BEAT_REQ");

                // Only challenge VS sessions ask the gamble manager whether the current session
                // must be ended.
                if (FGlobalMiscData.Instance.IsChlgVS())
                {
                    FGameRoot.Instance.gamebleMgr.CheckCurSessionForceGameEnd();
                }

                //心跳中添加时我速值用以判断客户端是否有加速
                //心跳发送时记录并累加timeScale(注意，此时间变更可能向临界区间靠拢，需要采集策略进行降低影响)
                if (DesertStar != null)
                {
                    DesertStar.OnRecordGamePlaySpeed(Time.timeScale);
                }
            }
        }
    }
    
    /// <summary>
    /// On a timeout in standalone PVE, the handler pauses the game, marks the pause as its own,
    /// closes the connection and offers retry or quit. isChlgMsgTrying stays set, so Update sends
    /// nothing meanwhile. On a reply, it clears the flag and resumes only a pause it caused itself.
    /// </summary>
    private void HandleChlgHeartBeatTimeOut(FTimeOutType timeOutType,ushort msgID)
    {
        if (timeOutType == FTimeOutType.TimeOut)
        {
            if (FGlobalMiscData.Instance.IsStandalonePVEMode())
            {
                isPausedByTick = true;
                FGameRoot.PauseGame(GameResumeType.Type_Idle);
                FGameRoot.Instance.gcpConnection.CloseConnection();
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700028), POPMSG_TYPE.OK_NO,
                    FTableMgr.Instance.GetPopMsgStr(235),
                    CALLBACK_HEARTBEAT, FTableMgr.Instance.GetPopMsgStr(236), FTableMgr.Instance.GetPopMsgStr(237));
            }
        }
        else if (timeOutType == FTimeOutType.NoTimeOut)
        {
            isChlgMsgTrying = false;
            if (isPausedByTick)
            {
                // The resume is skipped while the player's own pause menu is open, so a manual
                // pause is not lifted by a late heartbeat reply.
                if (mainHUD == null || mainHUD.gamePause == null || !mainHUD.gamePause.GetPaused())
                {
                    isPausedByTick = false;
                    FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
                    FGameRoot.ResumeGame(GameResumeType.Type_Idle);
                }
            }
        }
    }

    /// <summary>
    /// Retry resends the heartbeat with this same timeout handler, so a further timeout brings the
    /// popup back. Declining returns to login.
    /// </summary>
    private void CALLBACK_HEARTBEAT(bool confirmed)
    {
        if (confirmed)
        {
            FNetMsgManager.Instance.SendHeartBeat(false, HandleChlgHeartBeatTimeOut, false);
        }
        else
        {
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.ReturnToLogin);
        }
    }

    /// <summary>
    /// Mirrors the heartbeat handler for revive requests, but without pausing. On a reply, it hides
    /// the popup and drops the stored request.
    /// </summary>
    private void HandleChlgReviveTimeOut(FTimeOutType timeOutType, ushort msgID)
    {
        if (timeOutType == FTimeOutType.TimeOut)
        {
            if (FGlobalMiscData.Instance.IsStandalonePVEMode())
            {
                FGameRoot.Instance.gcpConnection.CloseConnection();
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700029), POPMSG_TYPE.OK_NO,
                    FTableMgr.Instance.GetPopMsgStr(235),
                    CALLBACK_Revive, FTableMgr.Instance.GetPopMsgStr(236), FTableMgr.Instance.GetPopMsgStr(237));
            }
        }
        else if (timeOutType == FTimeOutType.NoTimeOut)
        {
            isChlgMsgTrying = false;
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
            lastChlgReviceReq = null;
        }
    }

    /// <summary>
    /// Retry resends the stored revive request with the same handler. Declining returns to login.
    /// </summary>
    private void CALLBACK_Revive(bool confirmed)
    {
        if (confirmed)
        {
            FNetMsgManager.Instance.SendMsgToServer((ushort)CSPkgCmdID.CMD_CHLG, lastChlgReviceReq,HandleChlgReviveTimeOut,false);
        }
        else
        {
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.ReturnToLogin);
        }
    }

    /// <summary>
    /// Counts both the on-foot player pawn and the player vehicle as the player.
    /// </summary>
    private bool IsPlayer(FPawn pawn)
    {
        return pawn is FPlayerPawn || pawn is FPlayerVehicle;
    }

    private bool IsTargetPawn(FPawn pawn)
    {
        return pawn is FTargetPawn;
    }

    /// <summary>
    /// Grades the kill count as a ratio of the sub-level's bunkerDrumLv, testing the highest band
    /// first: 0.95 or more is PERFECT, 0.8 or more is GOOD, 0.6 or more is NICE, anything lower is
    /// NULL. A missing sub-level or a non-positive bunkerDrumLv gives NULL before any division. For
    /// example, 17 of 20 is 0.85, which is GOOD, and 13 of 20 is 0.65, which is NICE.
    /// </summary>
    public ChlgGoldLV GetChlgGoldLV(int num, FSubLevel fSubLevel)
    {
        if (fSubLevel == null)
        {
            return ChlgGoldLV.NULL;
        }

        int bunkerDrumLv = fSubLevel.bunkerDrumLv;
        if (bunkerDrumLv <= 0)
        {
            return ChlgGoldLV.NULL;
        }

        if ((float)num / bunkerDrumLv >= 0.95f)
        {
            return ChlgGoldLV.PERFECT;
        }

        if ((float)num / bunkerDrumLv >= 0.8f)
        {
            return ChlgGoldLV.GOOD;
        }

        if ((float)num / bunkerDrumLv >= 0.6f)
        {
            return ChlgGoldLV.NICE;
        }

        return ChlgGoldLV.NULL;
    }

    /// <summary>
    /// Shows a grade only when it is higher than the value remembered in ChlgCurGoldPawnShowLv. The
    /// shown grade therefore never steps down, and each grade appears at most once until that value
    /// is reset. The grade is recorded even when the HUD banner is missing.
    /// </summary>
    public void CheckAndShowChlgTargetPawnLv(int num, FSubLevel fSubLevel)
    {
        ChlgGoldLV targetPawnLv = GetChlgGoldLV(num, fSubLevel);

        if (targetPawnLv == ChlgGoldLV.NULL)
        {
            return;
        }

        //当前击杀目标个数达到状态并且高于之前的的级别时触发
        if (FGlobalPlayerData.Instance != null && FGlobalPlayerData.Instance.ChlgCurGoldPawnShowLv < (int)targetPawnLv)
        {
            if (mainHUD != null && mainHUD.goldLevelInfo != null)
            {
                mainHUD.goldLevelInfo.Show(targetPawnLv);
            }

            FGlobalPlayerData.Instance.ChlgCurGoldPawnShowLv = (int)targetPawnLv;
        }
    }

    // 根据task，和记录的数据添加PK。。。
    public void Killed(FPawn killer, FPawn victim, DamageType damageType)
    {
        // Central kill handler. It counts hostage deaths, stops for victims that give no score,
        // remaps the killer, and feeds task kill and headshot counters. It then decides whether
        // the kill counts for the local avatar. Avatar kills outside online PVP update the
        // avatar's streaks. Every credited kill adds score, shows HUD feedback and reports the
        // multi-kill to tasks, and offline PVP also updates per-player score data.
        if (victim == null)
        {
            FDebug.Log("invalid killed function call!");
            return;
        }
        if (victim.pawnType == EPawnType.EPawnType_Hostage && damageType != DamageType.DAMAGETYPE_SUICIDE)
        {
            hostageDeathCount++;
        }

        // Victims flagged as giving no score stop here, after the hostage count and before any
        // task or score work.
        if (!victim.isGivenSocre)
        {
            return;
        }
        // ss合作模式下的好友，经常存在这种情况，击杀来自于Lansquinet的控制器，所有需要做下处理。。。
        if (killer != null && killer.controller is FAIController_SnowFox)
        {
            // A kill by a SnowFox-controlled lansquenet with a partner is credited to that partner
            // and treated as a bullet kill. Later checks then see the partner's controller.
            FLansquenetPawn lkiller = killer as FLansquenetPawn;
            if (lkiller != null && lkiller.partnerPawn != null)
            {
                killer = lkiller.partnerPawn;
                damageType = DamageType.DAMAGETYPE_BULLET;
            }
        }
        // tank的killer就是tank自己
        else if (killer != null && killer.ParentPawn != null)
        {
            killer = killer.ParentPawn;
        }
        // for level complete tasks 任务检查判定
        if(!IsPlayer( victim ) || ( !FChallengeManager.IsChlging && !FFestivalManager.IsFestivaling && !FGlobalMiscData.Instance.IsChallengeNewMode() ))
        {
            // Task counters run for every non-player victim, and for the player's own death only
            // outside challenge, festival and new-challenge play. Daily task notifications fire
            // only on non-award new-challenge levels or on old-challenge battle levels.
            FTaskTarget target = new FTaskTarget();
            target.obj = victim;
            FTaskManager.Instance.OnKillCount(target);
            FTaskManager.NotifyKillOf(target);
            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                if (!FChallengeNewManager.Instance.IsCurrentAwardLevel())
                {
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, (int)TaskFuncType.Kill,  FTaskManager.Instance.TotalKillCount), null);
                }
            }
            else if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
            {
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, (int)TaskFuncType.Kill,  FTaskManager.Instance.TotalKillCount), null);
            }
        
            if (victim.isHeadShoot)
            {
                FTaskManager.NotifyShootHeadOf(target);
                FTaskManager.Instance.OnHitHeadOf(target);
                if (FGlobalMiscData.Instance.IsChallengeNewMode())
                {
                    if (!FChallengeNewManager.Instance.IsCurrentAwardLevel())
                    {
                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, (int)TaskFuncType.HeadShot,  FTaskManager.Instance.HitHeadNum), null);
                    }
                }
                else if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
                {
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, (int)TaskFuncType.HeadShot,  FTaskManager.Instance.HitHeadNum), null);
                }
            }
        }
        

        // From here on a kill needs a killer other than the victim. Suicides and kills with no
        // killer stop after the task updates.
        if (killer == null || killer == victim)
        {
            return;
        }
            
        if (mainHUD)
        {
            mainHUD.ShowExtraKillInfo(killer, victim, damageType);
        }

        // isKilledByAvatar decides whether streaks, score and multi-kill tasks are credited. Kills
        // by the player or player-vehicle controller count, and so do lansquenet or mercenary
        // kills, except in PVP when the killer is not on the local team or lansquenet PK is
        // selected. An FPlayerPawn killer without those controllers does not count, and any other
        // killer ends the method.
        bool isKilledByAvatar = false;  //是否为Avatar击杀
        FPawn avatar = FPlayerController.Instance.MyPawn;
        if (killer.controller is FPlayerController)
        {
            isKilledByAvatar = true;
        }
        else if (killer.controller is FPlayerVehicleController)
        {
            isKilledByAvatar = true;
        }
        else if (killer is FLansquenetPawn || killer.controller is FMercenaryController)
        {
            // A lansquenet whose parent pawn runs on FSimulateController ends the method here,
            // before the kill sound and without any credit.
            if (killer.ParentPawn && killer.ParentPawn.controller is FSimulateController)
                return;// 离场合作伙伴
            if (damageType != DamageType.DAMAGETYPE_AVATAR_DAMAGE)
            {
                killer.PlaykillSound();
            }
            isKilledByAvatar = true;

            if(isKilledByAvatar)// 确定to IsPVPMode
            {
                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    if (!FHUD.IsLocalPlayerFriend(killer.teamNum))
                    {
                        //靠战友击杀是不计入统计
                        isKilledByAvatar = false;
                    }
                    //如果选择了lansPk,PowerBar甚至计数器都计数
                    else if (FPVPManger.Instance.IsSelectLansPK())
                    {
                        isKilledByAvatar = false;
                    }
                }
            }
        }
        else if (killer is FPlayerPawn)
        {
            isKilledByAvatar = false;
        }
        else
        {
            return;
        }

        bool isFirstKill = false;
        // Online PVP leaves statistics to the server. The target-pawn counters and streak updates
        // below run only offline or outside PVP.
        if (FGlobalMiscData.Instance.IsPVPMode() && !FPVPOfflineManager.instance.IsInOfflinePvp())
        {
            // 联机模式下统计由服务器统一控制。。。
        }
        else
        {
            // Old challenge mode: each target pawn killed raises the gold pawn count, and the
            // grade banner is checked against the current sub-level.
            if (FGlobalMiscData.Instance.IsChlgMode() && IsTargetPawn(victim) && FGlobalPlayerData.Instance != null)
            {
                //一关需要杀挑战模式的总数量，每杀一定数量数据发生变化。。。
                FGlobalPlayerData.Instance.ChlgCurGoldPawnNum++;
                FSubLevel fSubLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);

                CheckAndShowChlgTargetPawnLv(FGlobalPlayerData.Instance.ChlgCurGoldPawnNum, fSubLevel);
            }

            // New challenge mode keeps its own target kill count in the level save data and checks
            // the banner against its current level.
            if (FGlobalMiscData.Instance.IsChallengeNewMode() && IsTargetPawn(victim))
            {
                FChallengeNewManager.Instance.LevelSaveData.KillTargetCount++;

                if (null != FChallengeNewManager.Instance)
                {
                    FSubLevel fSubLevel = FSectionMgr.Instance.GetSublevel(FChallengeNewManager.Instance.GetCurLevelID());
                    CheckAndShowChlgTargetPawnLv(FChallengeNewManager.Instance.LevelSaveData.KillTargetCount, fSubLevel);
                }
            }

            if (isKilledByAvatar)//计入表现数据
            {
                // The avatar's streak is used even when a lansquenet made the kill. Inside the
                // window the level rises by one, otherwise it resets to 0, so 0 means a single
                // kill. With a 7 second window, kills at t=10, 14 and 30 give levels 0, 1 and 0.
                // The headshot streak rises on a headshot inside the window, restarts at 1 on one
                // outside it, and any non-headshot zeroes it.
                if (IsMultiKill(avatar))//联斩
                {
                    isFirstKill = false;

                    avatar.mutiKillLevel++;

                    if (victim.isHeadShoot)
                    {
                        avatar.mutiHeadShotLevel++;
                    }
                }
                else//sigel kill
                {
                    isFirstKill = true;
                    avatar.mutiKillLevel = 0;
                    if (victim.isHeadShoot)
                    {
                        avatar.mutiHeadShotLevel = 1;
                    }
                }
                if(avatar.weaponManager)
                {
                    avatar.weaponManager.OnAvatarSkillEffect(killer,victim,damageType);
                }
                if (!victim.isHeadShoot)
                {
                    avatar.mutiHeadShotLevel = 0;
                }
                // The time is stamped after the check, so the window is always measured from the
                // previous credited kill.
                avatar.lastKillTime = Time.time;
            }
        }
        
        // Fired for every kill that passed the killer checks, whether or not the avatar is
        // credited.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGAME_EVENT_KEY_LAST_TARGET_POS, new LastTargetPositionEvent(victim), null);

        if (isKilledByAvatar)
        {
            bool isshowKilledSound = false;
            // No kill sound when the task manager reports that the level is about to end.
            // Otherwise the victim's own setting decides.
            if (FTaskManager.Instance.PreCheckIfLevelEnd())
            {
				isshowKilledSound = false;
			}
			else {
				isshowKilledSound = victim.isShowKilledSound;
			}
			
            if(mainHUD)
            {
                mainHUD.ShowMutiKill(avatar.mutiKillLevel, victim.isHeadShoot, avatar.mutiHeadShotLevel, damageType,victim.isShowKilled,isshowKilledSound);
            }

            // Score is the victim's base score plus a reward that depends on the current streak
            // level. It is added to playerScore in every mode, including online PVP, where the
            // streak level is not updated here.
            int baseScore = victim.GetBaseScore();
            int rewardScore = victim.GetRewardScore(avatar.mutiKillLevel);

            playerScore += baseScore + rewardScore;

            // The floating score number is created only in standalone PVE. It is marked for
            // display when the victim's soldier data has a non-empty head icon ID.
            if (victim.isShowKilledScore && FGlobalMiscData.Instance.IsStandalonePVEMode())
            {
                bool willDasplay = false;
                if (victim.GetController() != null && victim.GetController().MySoldierBase != null)
                {
                    string headIconId = FTableMgr.BytesToString(ref victim.GetController().MySoldierBase.szHeadIconID);
                    willDasplay = headIconId != string.Empty;
                }
                if(mainHUD && mainHUD.mutiKillMenu != null)
                {
                    mainHUD.mutiKillMenu.CreateOneKillNumberObj(victim.isHeadShoot,killer.mutiKillLevel, victim.GetHeadPostion(), (baseScore+rewardScore), willDasplay);
                }
                if(FGlobalMiscData.Instance.IsChlgMode())
                {   
                     // 积分分布，挑战模式需要实时保留每一项
                     DesertStar.OnPlayerChlgGainScore(baseScore + rewardScore, victim.IsBoss());
                }
            }

            // In free-move rooms the voice line plays half a second later. PlaySoundBank_Speech
            // reads the HUD's speech level at that moment, after ShowMutiKill above has run.
            if (FPVPManger.Instance.roomType == RoomType.RoomType_RealFreeMove)
            {
                Invoke("PlaySoundBank_Speech", 0.5f);
            }
            // Only the reward part, not the base score, is split. Headshot kills add to the
            // headshot score and other kills to the multi-kill score, in either challenge mode.
            // SaveChlgStageResult later differences these totals per stage.
            if (FChallengeManager.IsChlging)
            {
                if (victim.isHeadShoot)
                {
                    FGlobalPlayerData.Instance.ChlgCurShotHeadScore += rewardScore;
                    //记录爆头统计
                }
                else
                {
                    FGlobalPlayerData.Instance.ChlgCurMultiKillScore += rewardScore;
                    //记录联斩统计
                }
            }
            else if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                if (victim.isHeadShoot)
                {
                    FChallengeNewManager.Instance.LevelSaveData.ShootHeadScore += rewardScore;
                }
                else
                {
                    FChallengeNewManager.Instance.LevelSaveData.MultiKillScore += rewardScore;
                }
            }

            // The level is reported one-based, so the first kill of a streak is 1 and a double is
            // 2. startNewMultiKill is true when the streak has just reset.
            FTaskTargetMultiKill taskMultiTarget = new FTaskTargetMultiKill();
            taskMultiTarget.obj = victim;
            taskMultiTarget.startNewMultiKill = isFirstKill;
            taskMultiTarget.multiKillLevel = avatar.mutiKillLevel + 1;
            FTaskManager.NotifyMultiKillOf(taskMultiTarget);
            FTaskManager.Instance.OnMultiKillOf(taskMultiTarget);
            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                if (!FChallengeNewManager.Instance.IsCurrentAwardLevel())
                {
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, (int)TaskFuncType.ContinuousKill,  FTaskManager.Instance.MaxMultiKill), null);
                }
            }
            else if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
            {
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, (int)TaskFuncType.ContinuousKill,  FTaskManager.Instance.MaxMultiKill), null);
            }
        }
        
        // 可能终结了胜局，通知玩家有线通知友军
        if ( FPVPManger.Instance.roomType == RoomType.RoomType_RealFreeMove && ourTeamScore == 20 )
        {
            // Runs for every kill that reaches this point, not only credited ones, while
            // ourTeamScore is exactly 20 in a free-move room. The team line plays 1.5 seconds
            // later.
            Invoke("InstantPlaySoundBank_TeamWillWin", 1.5f);
        }
        // Offline PVP also updates per-player kill, headshot and death counts and the team scores.
        if(FPVPManger.Instance.IsOfflinePVP())
        {
            OfflinePVPKillHandler(killer,victim);
        }
    }

    /// <summary>
    /// Runs through Invoke and maps the HUD's speech level to one avatar voice line. For
    /// multi-kills the streak level picks the line: 1 double, 2 triple, 3 quadra, 4 penta, and 5 or
    /// more hexa; level 0 plays nothing. The speech level is then reset to none, so a later call
    /// without a new kill plays nothing.
    /// </summary>
    private void PlaySoundBank_Speech()
    {
        if (mainHUD.mutiKillMenu == null)
        {
            FDebug.LogForDebug("PlaySoundBank_Speech failed! mainHUD.mutiKillMenu == null!");
            return;
        }
        FPawn avatar = FPlayerController.Instance.MyPawn;
        switch (mainHUD.mutiKillMenu.SpeechLevel)
        {
            case ESpeechLevel.Speech_Level_FirstBlood:
                avatar.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Speech_FirstBlood);
                break;
            case ESpeechLevel.Speech_Level_Ace:
                avatar.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Speech_Ace);
                break;
            case ESpeechLevel.Speech_Level_HeadShot:
                avatar.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Speech_HeadShot);
                break;
            case ESpeechLevel.Speech_Level_MultiKill:
            {
                switch (avatar.mutiKillLevel)
                {
                    case 1:
                        avatar.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Speech_DoubleKill);
                        break;
                    case 2:
                        avatar.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Speech_TripleKill);
                        break;
                    case 3:
                        avatar.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Speech_QuatraKill);
                        break;
                    case 4:
                        avatar.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Speech_PentaKill);
                        break;
                    default:
                        break;
                }
                if (avatar.mutiKillLevel >= 5)
                {
                    avatar.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Speech_HexaKill);
                }
            }
                break;
            case ESpeechLevel.Speech_Level_Revenge:
                avatar.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Speech_Revenge);
                break;
            default:
                break;
        }
        if (mainHUD.mutiKillMenu != null)
        {
            mainHUD.mutiKillMenu.SpeechLevel = ESpeechLevel.Speech_Level_None;
        }
    }

    /// <summary>
    /// Plays through the controller rather than the avatar pawn, and does nothing when no
    /// controller exists.
    /// </summary>
    private void InstantPlaySoundBank_TeamWillWin()
    {
        FPlayerController ctrller = FPlayerController.Instance;
        if (ctrller)
        {
            ctrller.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Speech_TeamWillWin);
        }
    }

    /// <summary>
    /// The comparison is strict. With lastKillTime 100 and a 7 second window, a kill at 106.9
    /// continues the streak and one at exactly 107 does not.
    /// </summary>
    public bool IsMultiKill(FPawn killer)
    {
        //MutiKillInterval
        if (Time.time < killer.lastKillTime + mutiKillInterval)
        {
            return true;
        }

        return false;
    }

    // 雇佣兵血量发生变化的事件处理,需要更新雇佣兵的信息，同时也存在阵亡事件处理。。。
    public void LansquenetHpChange(FLansquenetPawn pawn)
    {
        // In challenge play, the lansquenet's health is copied into global player data, into the
        // friend slot or under its GID. At zero or below, the death is reported to the lansquenet
        // manager and, in expedition mode, to the expedition manager. The HUD update runs in every
        // case.
        if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if (pawn.IsFriend)
            {
                FGlobalPlayerData.Instance.SetFriendHp(pawn.Health);
            }
            else
            {
                FGlobalPlayerData.Instance.SetLansquenetHp(pawn.lansquenetGID, pawn.Health);
            }
        }
        if (pawn.Health <= 0)
        {
            FLansquenetManager.Instance.OnLansInGameDied(pawn.lansquenetGID);
            
            if (FGlobalMiscData.Instance.IsExpeditionMode())
            {
                FGameRoot.Instance.expeditionMgr.SetDeadLansquenet(pawn.lansquenetGID);
            }
        }

        if (mainHUD)
        {
            mainHUD.LansquenetHpCHange(pawn);
        }
    }

    // 通知游戏逻辑结束（有可能游戏还没有视觉上结束的情况下可能会多次调用）
    public void EndGame(bool bPlayerWin)
    {
        // Challenge shot counts, the game-logic end signal and the camera unlock run on every
        // call, including repeats. Only the first call summarizes statistics, sets bGameHasEnd,
        // fires the end event, clears bots and broadcasts OnGameEnd.
        if (FGlobalMiscData.Instance.IsChlgMode())
        {
            SendRestShootCountData();
        }

        FGlobalMiscData.Instance.OnGameLogicEnd();
        FPlayerController.Instance.CameraController.LockCamera(false);

        if (bGameHasEnd)
        {
            FDebug.LogError("EndGame Twice!!");
            return;
        }

        // 生成整个战局的相关数据包，这里是战后结算的页面。。。
        desertStar.SummaryStat(bPlayerWin);
        FFileLogger.Log("OnGameEnd: bPlayerWin= " + bPlayerWin);

        bGameHasEnd = true;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Event_PlayerGameEnd_State, new PlayerGameEnd(bPlayerWin), null);

        // On a win, every remaining bot gets ClearOnGameEnd first. The bot list is cleared whether
        // or not the player won.
        if (bPlayerWin)
        {
            IList<FBotPawn> tempSoldiers = FBotPawn.BotList;
            for (int i = 0, _cnt = tempSoldiers.Count;i< _cnt;++i)
            {
                FBotPawn child = tempSoldiers[i];

                if (child == null)
                {
                    continue;
                }

                child.ClearOnGameEnd();
            }
        }

        FBotPawn.ClearBotList();

        // Reaches every root object found and, through BroadcastMessage, their children, so scene
        // scripts can react to OnGameEnd with the win flag.
        BroadcastMessageAll( "OnGameEnd", bPlayerWin );
    }


    // 向场景下所有的GameObject广播参数为param的消息,方法定义为fun
    private void BroadcastMessageAll(string fun, object param)
    {
        // Only root objects are messaged, because BroadcastMessage already walks each root's
        // children. This way a child is not reached once for itself and again through its parent.
        // Objects without a receiver are ignored.
        GameObject[] tempList = FindObjectsOfType<GameObject>();

        for(int i = 0,_cnt = tempList.Length;i < _cnt ; ++i)
        {
            GameObject g = tempList[i];
            if (g && g.transform.parent == null)
            {
                g.gameObject.BroadcastMessage(fun, param, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// 加载关卡
    /// </summary>
    private void LoadDynamicGameLevel()
    {
        //加载任务
        FTaskManager.ClearAndInitTasksWith(FSectionMgr.Instance.GetCurSublevel());

	    // Loading starts by initializing tasks from the current sub-level. Team PVE with a bot
	    // manager then instantiates the sub-level and effect pool prefabs and has the bot manager
	    // load the scene and tasks. Every other mode instantiates the sub-level at the origin,
	    // adds the effect pool, and starts the level's task component and parallel effects.
	    if (FGlobalMiscData.Instance.IsTeamPVEMode() && teamPVEBotMgr)
	    {
            // In team PVE the app keeps running when it loses focus, through the RunInBackground
            // property that writes Application.runInBackground.
            if (Instance != null)
            {
                Instance.RunInBackground = true;
                FFileLogger.Log("LoadDynamicGameLevel, RunInBackground=" + Instance.RunInBackground);
            }

            IsLoadTaskLevelNormal = true;
            
            //加载关卡预设
            FSubLevel fSubLvl = FSectionMgr.Instance.GetSublevel(FSectionMgr.Instance.GetCurSublevel());
            int curSecId = FSectionMgr.Instance.GetCurSecion();
            if (fSubLvl != null)
            {
                // The resource group argument is the section ID divided by 1000 with integer
                // truncation, so section 12034 gives 12.
                FLoadReq subLevelReq = FResourceMgr.CreateLoadReq(fSubLvl.prefabPath,ELoadResType.Section_Prefab,curSecId / 1000);
                FResourceMgr.Instance.Load(subLevelReq, false);
                if (subLevelReq != null && subLevelReq.asset != null)
                {
                    GameObject prefab = Instantiate(subLevelReq.asset) as GameObject;
                    if (prefab == null)
                    {
                        FDebug.LogError("Instantiate sublevel failed:" + fSubLvl.prefabPath);
                    }
                    else
                    {
                        prefab.transform.position = Vector3.zero;
                    }
                }
            }

            FLoadReq poolReq = FResourceMgr.CreateLoadReq(FDefaultValues.Instance.GetString("EffectPoolPrefab"), ELoadResType.Default);
            FResourceMgr.Instance.Load(poolReq, false);
            if (poolReq != null && poolReq.asset != null)
            {
                Instantiate(poolReq.asset);
            }

            // 加载关卡任务逻辑
            FMultiPVEConnectMgr instMultiPveConnectMgr = FMultiPVEConnectMgr.Instance;
            // When reconnecting to a team PVE game, loading resumes from the sub-level index the
            // connect manager recorded. Otherwise it starts at index 0.
            int reconnectSubLevel = 0;
            if (null == instMultiPveConnectMgr)
            {
                reconnectSubLevel = 0;
            }
            else
            {
                reconnectSubLevel = instMultiPveConnectMgr.isPveTeamReconnectting ? instMultiPveConnectMgr.reconnectSubLevel : 0;
                FFileLogger.Log("FGameManager::LoadDynamicGameLevel\tisPveTeamReconnectting = " + instMultiPveConnectMgr.isPveTeamReconnectting + ", subLevelId = " + reconnectSubLevel);
            }

            int curLevelId = FSectionMgr.Instance.GetCurSublevel();
            // The operator short-circuits: if the scene load fails, the task load is not
            // attempted. Either failure is only logged.
            if (!teamPVEBotMgr.LoadSubLevelSence(curLevelId, reconnectSubLevel) || !teamPVEBotMgr.LoadSubTaskLevel(curLevelId, reconnectSubLevel))
            {
                FFileLogger.LogError("MultiPVE, load sublevel failed!, levelId" + curLevelId + " idx=" + reconnectSubLevel);
            }
        }
        else            // 单人PVE or 联网PVP/NewPVP
        {
            //加载动态场景
            FSubLevel fSubLvl = FSectionMgr.Instance.GetSublevel(FSectionMgr.Instance.GetCurSublevel());
            int curSecId = FSectionMgr.Instance.GetCurSecion();
            if (fSubLvl != null)
            {
                FLoadReq subLevelReq = FResourceMgr.CreateLoadReq(fSubLvl.prefabPath, ELoadResType.Section_Prefab, curSecId/1000);
                FResourceMgr.Instance.Load(subLevelReq, false);
                if (subLevelReq != null && subLevelReq.asset != null)
                {
                    GameObject prefab = Instantiate(subLevelReq.asset) as GameObject;
                    if (prefab == null)
                    {
                        FDebug.LogError("Instantiate sublevel failed:" + fSubLvl.prefabPath);
                    }
                    else
                    {
                        prefab.transform.position = Vector3.zero;
                    }
                    
                    // In this branch the effect pool is instantiated only when the level prefab
                    // itself was instantiated.
                    FLoadReq poolReq = FResourceMgr.CreateLoadReq(FDefaultValues.Instance.GetString("EffectPoolPrefab"), ELoadResType.Default);
                    FResourceMgr.Instance.Load(poolReq, false);
                    if (prefab != null && poolReq != null && poolReq.asset != null)
                    {
                        Instantiate(poolReq.asset);
                    }

                    // Set once the asset has loaded, even if instantiating it failed.
                    IsLoadTaskLevelNormal = true;
                    // 初始化关卡任务逻辑
                    if (prefab != null)
                    {
                        // An FMultiTaskLevel takes precedence. Otherwise a plain FTaskLevel
                        // generates its spawn items and spawn pool for stage 0.
                        FMultiTaskLevel multiTaskComponent = prefab.GetComponent<FMultiTaskLevel>();
                        if (multiTaskComponent != null)
                        {
                            multiTaskComponent.runWithTaskLevel(0);
                        }
                        else
                        {
                            FTaskLevel taskComponent = prefab.GetComponent<FTaskLevel>();
                            if (taskComponent != null)
                            {
                                taskComponent.AutoGenSpawnItems(0);
                                taskComponent.InitSpawnPool();                                
                            }
                        }
                    }
                    
                    LoadParallelEffect(prefab);
                }
                else
                {
                    FDebug.LogError("Load sublevel prefab failed:" + fSubLvl.prefabPath);
                }
            }
        }
    }
    
    /// <summary>
    /// For each buff effect collected from the carried weapons, it preloads the prefab of every
    /// type-1 entry. It then attaches an inactive instance under the first FParallelAttachment of
    /// each pooled unit, recorded in DicEffect by path, so each attachment holds at most one object
    /// per path. Returns early when the level, the unit pool, pooled pawns or effects are missing.
    /// </summary>
    public void LoadParallelEffect(GameObject levelInstance)
    {
        if( levelInstance == null )
        {
            return;
        }
        var pool = FPoolUtils.GetPool(EPoolType.Unit);
        if(pool == null)
        {
            return;
        }
        // Passing true includes inactive pawns, so pooled units that are not currently spawned are
        // also covered.
        FPawn[] pawns = pool.gameObject.GetComponentsInChildren<FPawn>( true );
        if(pawns == null || pawns.Length == 0)
        {
            return;
        }
        List<tdrStruct.BuffEffect> datas;
        if(!GetBuffEffects(out datas))
        {
            return;
        }
        int _cnt = datas.Count;
        if(_cnt <= 0)
        {
            return;
        } 
        
        FPawn pawn = null;
        FParallelAttachment[] ps = null;
        tdrStruct.BuffEffect effect;
        string path;
        for(int i = 0; i < _cnt; ++i)
        {
            effect = datas[i];
            if(effect == null)continue;
             
            // Only the first iNum effect slots are read, and only entries of type 1 are attached.
            for(int j = 0; j < effect.iNum; j++)
            {
                if( effect.astEffects[j].iEffectType != 1)
                    continue;
                
                path = FTableMgr.BytesToString(ref effect.astEffects[j].szEffectPath);
                GameObject prefabPool = FPoolUtils.LoadPrefab(path, EPoolType.Effect);
                if(prefabPool == null)
                    continue;
                
                GameObject effectObj;
                for(int k = 0; k < pawns.Length; k++)
                {
                    pawn = pawns[k];
                    if(pawn == null)continue;
                     
                    ps = pawn.gameObject.GetComponentsInChildren<FParallelAttachment>(true);
                    if(ps == null || ps.Length <= 0)
                        continue;
                    
                    // The instance is spawned and hidden before the path check, and it is parented
                    // under the attachment only when that path is not yet recorded.
                    effectObj = FPoolUtils.Spawn(prefabPool, EPoolType.Effect);
                    if(effectObj == null)
                        continue;

                    effectObj.SetActive(false);
                    if(!ps[0].DicEffect.ContainsKey(path))
                    {
                        effectObj.transform.parent = ps[0].gameObject.transform;
                        effectObj.transform.localPosition = Vector3.zero;
                        effectObj.transform.localRotation = ps[0].gameObject.transform.localRotation;

                        ps[0].DicEffect.Add(path, effectObj);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects the buff effects to show on the wearer. It covers the main role's main and off-hand
    /// weapons plus the main-hand weapon of each carried lansquenet with a positive GID. For each
    /// weapon, every buff in the parallel attributes of its quality row, and each direct
    /// dependence, is added when its target type is 1. Returns false when the main role has no
    /// weapon info, otherwise true, possibly with an empty list.
    /// </summary>
    private bool GetBuffEffects(out List<tdrStruct.BuffEffect> efffects)
    {
        //遍历所有出手武器的Buff
        efffects = new List<BuffEffect>();
        if(efffects == null)
            return false;
        
        int mainRoleGid = StorageModule.Instance.GetMainRoleGID();
        PlayListDetail choiceList = StorageModule.Instance.GetPlayerWeaponTakenInfo(mainRoleGid);
        if(choiceList == null)
            return false;

        List<int> weaponIDs = new List<int>();
        if(weaponIDs == null)
            return false;
        
        weaponIDs.Add(choiceList.iMainHandID);
        weaponIDs.Add(choiceList.iOffHandID);

        List<int> gIDs = StorageModule.Instance.GetLansquenetTaken();
        for(int i = 0; i < gIDs.Count; i++)
        {
            if(gIDs[i] <= 0)continue;

            choiceList = StorageModule.Instance.GetPlayerWeaponTakenInfo(gIDs[i]);
            if(choiceList == null)continue;
            
            weaponIDs.Add(choiceList.iMainHandID);
        }

        for(int i = 0; i < weaponIDs.Count; i++)
        {
            var weaponTsf4g = FWeaponUtil.Instance.GetWeaponDetail(weaponIDs[i]);
            if(weaponTsf4g == null)
                continue;
            // Quality selects the parallel row: qualities 0 and 1 both use index 0, and quality 3
            // uses index 2. Weapons whose quality exceeds the record's iTotal are skipped.
            var resParallel = FTableMgr.Instance.parallelTable.FindRecord(weaponTsf4g.iResId);
            if(resParallel == null)
                continue;
            //出手武器的平行资源因为强化提升需要取数据中的合法值
            if(weaponTsf4g.bQuality > resParallel.iTotal)
                continue; 
            //同一武器达到相应的平行链接阶数，需要携带buff特效，具体影响看服务端逻辑
            Parallels row = resParallel.astParallels[Mathf.Max(1, weaponTsf4g.bQuality) - 1];
            if(row == null)
                continue;
            ResParallelAttr attr = null;
            // Each attribute ID in the row is looked up. Missing attributes and missing buffs are
            // skipped rather than ending the scan.
            for(int j = 0; j < row.iParallelNum; j++)
            {
                attr = FTableMgr.Instance.parallelAttrTable.FindRecord(row.ParallelIDs[j]);
                if(attr == null)
                    continue;

                ResBuffCfg buff;
                for(int k = 0; k < attr.iBuffNum; k++)
                {
                    buff = FTableMgr.Instance.buffCfgTable.FindRecord(attr.Buffs[k]);
                    if(buff == null)continue;
                    //自己本身需要显示该特效
                    if(buff.iTargetType == 1)
                        efffects.Add(buff.stEffect);

                    // Dependent buffs are scanned from the dependence list of the buff currently
                    // being looked at, and each dependence is read into its own variable.
                    for(int n = 0; n < buff.stDependences.iDependenceNum; n++)
                    {
                        ResBuffCfg depBuff = FTableMgr.Instance.buffCfgTable.FindRecord(buff.stDependences.IDs[n]);
                        if(depBuff == null)continue;
                        //自己本身需要显示该特效
                        if(depBuff.iTargetType == 1)
                            efffects.Add(depBuff.stEffect);
                    }
                }
            }
        }
        
        return true;
    }

    /// <summary>
    /// 挑战模式结束请求
    /// </summary>
    /// <param name="win"></param>
    /// <param name="handleRsp"></param>
    public void ChlgGameEndReq_C2S(bool win, bool handleRsp = true)
    {
        // Builds one CSChlgReq for old challenge mode. A win sends CS_CHLG_REPORT with the level
        // cleared, score, kills, times, used, picked and bag items, and lansquenet health. A loss
        // sends CS_CHLG_END with the current or last level, the stage index and the same counters.
        // With handleRsp set, a fresh response cache is registered. The request is kept for resend
        // and sent with HandleEndMsgTimeOut.
        FFileLogger.Log("---ChlgGameEndReq_C2S win = " + win + " handleRsp = " + handleRsp);

        FGlobalMiscData.Instance.CalcuSendDelayTime();

        FLansquenetManager.Instance.ClearParallelAttrState();

        SendRestShootData();
        SendRestShootCountData(); //发送单次挑战的射击数据统计
        
        CSChlgReq req = new CSChlgReq();
        if (win)
        {
            // The reported level is the entry at levels4Show.passedIdx, which SaveChlgStageResult
            // advances after each battle stage.
            int curLevelID = FChallengeManager.levels4Show.levels[FChallengeManager.levels4Show.passedIdx].subLevelId;
            req.chOp = (sbyte) CSChlgEnum.CS_CHLG_REPORT;

            CSChlgReportReq csChlgReportReq = new CSChlgReportReq();
            req.stDataReq.stChlgReportReq = csChlgReportReq;
            
            csChlgReportReq.ullTCPSequency = FAntiCheatUtil.GenerateDesertStarID(FGlobalMiscData.Instance.BattleId);

            csChlgReportReq.dwClientStartTime = Utility.LocalTimeToServerTime(System.DateTime.Now);
            csChlgReportReq.iGoldNum = FGlobalPlayerData.Instance.ChlgCurGold;
            csChlgReportReq.stChlgBattlInfo.stBattleBrief.iLevelId = curLevelID;
            FDebug.Log("---FGameManager.ChlgGameEndReq_C2S iLevelId " + csChlgReportReq.stChlgBattlInfo.stBattleBrief.iLevelId);
            float score = FGlobalPlayerData.Instance.ChlgCurScore;
            csChlgReportReq.stChlgBattlInfo.stBattleBrief.iScore = (int)score;
            csChlgReportReq.stChlgBattlInfo.stBattleBrief.iHeadShot = FGlobalPlayerData.Instance.ChlgShotHeadNum;
            csChlgReportReq.stChlgBattlInfo.stBattleBrief.iMultiKill = FGlobalPlayerData.Instance.ChlgMaxMultiKillNum;
            csChlgReportReq.stChlgBattlInfo.stBattleBrief.iKillCount = FGlobalPlayerData.Instance.ChlgKillCount;
            csChlgReportReq.stChlgBattlInfo.stBattleBrief.iGameTime = FGlobalPlayerData.Instance.ChlgGameTime;
            // Times are rounded to whole seconds. The loading field adds the loading time and the
            // send delay computed by CalcuSendDelayTime at the top.
            csChlgReportReq.stChlgBattlInfo.stBattleBrief.iPauseTime = Mathf.RoundToInt(FGlobalMiscData.Instance.PauseTime);
            csChlgReportReq.stChlgBattlInfo.stBattleBrief.iLoadingAndDelaySendTime = Mathf.RoundToInt(FGlobalMiscData.Instance.LoadingTime + FGlobalMiscData.Instance.SendDelayTime);
            csChlgReportReq.stChlgBattlInfo.stBattleBrief.bPass = (byte)(win ? 1 : 0);

            FillPVEMapName(ref csChlgReportReq.stChlgBattlInfo.stBattleBrief.szPVEMapName, FGlobalPlayerData.Instance.chlgBattleMapName);

            LogGameTime(FGlobalPlayerData.Instance.ChlgGameTime);
            int itemUsedCount = 0;
            // The count is taken from the dictionary size and the array is filled in enumeration
            // order, so astItems must have room for every entry.
            csChlgReportReq.stChlgBattlInfo.stBattleBrief.iItemUseCnt = (ushort)FGlobalPlayerData.Instance.itemUsedAll.Count;
            foreach (KeyValuePair<int, TssSdtInt> pair in FGlobalPlayerData.Instance.itemUsedAll)
            {
                csChlgReportReq.stChlgBattlInfo.stBattleBrief.astItems[itemUsedCount].wResID = (ushort)pair.Key;//可以定义在GlobalSetting表中，避免常驻
                csChlgReportReq.stChlgBattlInfo.stBattleBrief.astItems[itemUsedCount].wNum = (ushort)pair.Value;
                itemUsedCount++;
            }

            itemUsedCount = 0;
            csChlgReportReq.stChlgItemInfo.iDropItemNum = FGlobalPlayerData.Instance.pickupItemAccum;
            csChlgReportReq.stChlgItemInfo.stDropList.wCnt = (ushort)FGlobalPlayerData.Instance.itemPickup.Count;
            foreach (KeyValuePair<int, TssSdtInt> pair in FGlobalPlayerData.Instance.itemPickup)
            {
                csChlgReportReq.stChlgItemInfo.stDropList.astItem[itemUsedCount].wResID = (ushort)pair.Key;//可以定义在GlobalSetting表中，避免常驻
                csChlgReportReq.stChlgItemInfo.stDropList.astItem[itemUsedCount].wNum = (ushort)pair.Value;
                itemUsedCount++;
            }

            itemUsedCount = 0;
            csChlgReportReq.stChlgItemInfo.stUseBagItemList.wCnt = (ushort) FGlobalPlayerData.Instance.itemUsedBag.Count;
            foreach (KeyValuePair<int, TssSdtInt> pair in FGlobalPlayerData.Instance.itemUsedBag)
            {
                csChlgReportReq.stChlgItemInfo.stUseBagItemList.astItem[itemUsedCount].wResID = (ushort)pair.Key;
                csChlgReportReq.stChlgItemInfo.stUseBagItemList.astItem[itemUsedCount].wNum = (ushort)pair.Value;
                itemUsedCount++;
            }

            csChlgReportReq.stUnitInfo.iSelfHpPricent = FGlobalPlayerData.Instance.ChlgCurHealthPercent;
            csChlgReportReq.stUnitInfo.iFriendHpPricent = FGlobalPlayerData.Instance.ChlgCurFriendHealthPercent;
            csChlgReportReq.stUnitInfo.ullFriendGid = FGlobalPlayerData.Instance.ChlgFriendGid;
            FDebug.Log("###### 上报好友ID: " + FGlobalPlayerData.Instance.ChlgFriendGid);
            itemUsedCount = 0;
            // Only lansquenets with a non-zero ID are copied, packed to the front. IDs 5, 0, 9
            // become two entries, 5 and 9, with iNum 2.
            csChlgReportReq.stUnitInfo.iNum = 0;
            for (int i = 0; i < FGlobalPlayerData.Instance.ChlgLansquenetHpList.iNum; i++)
            {
                if (FGlobalPlayerData.Instance.ChlgLansquenetHpList.astList[i].iId != 0)
                {
                    csChlgReportReq.stUnitInfo.iNum++;
                    csChlgReportReq.stUnitInfo.astList[itemUsedCount].iId = FGlobalPlayerData.Instance.ChlgLansquenetHpList.astList[i].iId;
                    csChlgReportReq.stUnitInfo.astList[itemUsedCount].iHp = FGlobalPlayerData.Instance.ChlgLansquenetHpList.astList[i].iHp;
                    itemUsedCount++;
                }
            }
            // The battle record's level ID is overwritten with the reported level before sending.
            csChlgReportReq.stChlgBattlInfo.stBattleRecord = FEndGameReport.Instance.GetBattleRecord();
            csChlgReportReq.stChlgBattlInfo.stBattleRecord.iLevel_id = curLevelID;
            FDebug.Log("###### stBattleRecord关卡ID: " + csChlgReportReq.stChlgBattlInfo.stBattleRecord.iLevel_id);

            // 胜利时通知任务系统离线挑战完成
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, (int)TaskFuncType.OfflineChallenge,  true), null);
        }
        else
        {
            //游戏结束逻辑
            if (FGlobalMiscData.Instance.IsChlgVS())
            {
                FGameRoot.Instance.gamebleMgr.SetGetChlgResultId();
            }

            if (FGlobalPlayerData.Instance != null)
            {
                FGlobalPlayerData.Instance.ClearBlessingInfoOfCurrentLevel();
            }
            int levelID = 0;
            // On a loss, battle levels report curLevelID and other levels report lastLevelID.
            if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
            {
                levelID = FChallengeManager.curLevelID;
            }
            else
            {
                levelID = FChallengeManager.lastLevelID;
            }
            req.chOp = (sbyte)CSChlgEnum.CS_CHLG_END;

            CSChlgEndReq csChlgEndReq = new CSChlgEndReq();
            req.stDataReq.stChlgEndReq = csChlgEndReq;
            FDebug.Log(string.Format("---FGameManager.ChlgGameEndReq_C2S curLevelID {0}", FChallengeManager.curLevelID));
            csChlgEndReq.ullTCPSequency = FAntiCheatUtil.GenerateDesertStarID(FGlobalMiscData.Instance.BattleId);
            csChlgEndReq.iGoldNum = FGlobalPlayerData.Instance.ChlgCurGold;
            FTaskLevel taskLevel = gameLevel as FTaskLevel;

            // The stage index is CurrentStage on battle levels and 3 on other levels. When no
            // FTaskLevel is set, it is 0 and the case is logged.
            if (taskLevel != null)
            {
                if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
                {
                    csChlgEndReq.iSubLevelId = taskLevel.CurrentStage;
                }
                else
                {
                    csChlgEndReq.iSubLevelId = 3;
                }
            }
            else
            {
                csChlgEndReq.iSubLevelId = 0;
                FFileLogger.LogError("CHALLENGE: ChlgGameEndReq Null TaskLevel");
            }
            float score = FGlobalPlayerData.Instance.ChlgCurScore;
            csChlgEndReq.stChlgBattlInfo.stBattleBrief.iLevelId = levelID;
            csChlgEndReq.stChlgBattlInfo.stBattleBrief.iScore = (int)score;
            csChlgEndReq.stChlgBattlInfo.stBattleBrief.iHeadShot = FGlobalPlayerData.Instance.ChlgShotHeadNum;
            csChlgEndReq.stChlgBattlInfo.stBattleBrief.iMultiKill = FGlobalPlayerData.Instance.ChlgMaxMultiKillNum;
            csChlgEndReq.stChlgBattlInfo.stBattleBrief.iKillCount = FGlobalPlayerData.Instance.ChlgKillCount;
            csChlgEndReq.stChlgBattlInfo.stBattleBrief.iGameTime = FGlobalPlayerData.Instance.ChlgGameTime;
            csChlgEndReq.stChlgBattlInfo.stBattleBrief.iPauseTime = Mathf.RoundToInt(FGlobalMiscData.Instance.PauseTime);
            csChlgEndReq.stChlgBattlInfo.stBattleBrief.iLoadingAndDelaySendTime = Mathf.RoundToInt(FGlobalMiscData.Instance.LoadingTime + FGlobalMiscData.Instance.SendDelayTime);
            LogGameTime(FGlobalPlayerData.Instance.ChlgGameTime);
            csChlgEndReq.stChlgBattlInfo.stBattleBrief.bPass = (byte)(win ? 1 : 0);

            FillPVEMapName(ref csChlgEndReq.stChlgBattlInfo.stBattleBrief.szPVEMapName, FGlobalPlayerData.Instance.chlgBattleMapName);
            csChlgEndReq.stChlgBattlInfo.stBattleRecord = FEndGameReport.Instance.GetBattleRecord();
            csChlgEndReq.stChlgBattlInfo.stBattleRecord.iLevel_id = levelID;

            int itemUsedCount = 0;
            csChlgEndReq.stChlgBattlInfo.stBattleBrief.iItemUseCnt = (ushort)FGlobalPlayerData.Instance.itemUsedAll.Count;
            foreach (KeyValuePair<int, TssSdtInt> pair in FGlobalPlayerData.Instance.itemUsedAll)
            {
                csChlgEndReq.stChlgBattlInfo.stBattleBrief.astItems[itemUsedCount].wResID = (ushort)pair.Key;//可以定义在GlobalSetting表中，避免常驻
                csChlgEndReq.stChlgBattlInfo.stBattleBrief.astItems[itemUsedCount].wNum = (ushort)pair.Value;
                itemUsedCount++;
            }
            itemUsedCount = 0;
            csChlgEndReq.stChlgItemInfo.iDropItemNum = FGlobalPlayerData.Instance.pickupItemAccum;
            csChlgEndReq.stChlgItemInfo.stDropList.wCnt = (ushort) FGlobalPlayerData.Instance.itemPickup.Count;
            foreach (KeyValuePair<int, TssSdtInt> pair in FGlobalPlayerData.Instance.itemPickup)
            {
                csChlgEndReq.stChlgItemInfo.stDropList.astItem[itemUsedCount].wResID = (ushort)pair.Key;//可以定义在GlobalSetting表中，避免常驻
                csChlgEndReq.stChlgItemInfo.stDropList.astItem[itemUsedCount].wNum = (ushort)pair.Value;
                itemUsedCount++;
            }

            itemUsedCount = 0;
            csChlgEndReq.stChlgItemInfo.stUseBagItemList.wCnt = (ushort)FGlobalPlayerData.Instance.itemUsedBag.Count;
            foreach (KeyValuePair<int, TssSdtInt> pair in FGlobalPlayerData.Instance.itemUsedBag)
            {
                csChlgEndReq.stChlgItemInfo.stUseBagItemList.astItem[itemUsedCount].wResID = (ushort)pair.Key;
                csChlgEndReq.stChlgItemInfo.stUseBagItemList.astItem[itemUsedCount].wNum = (ushort)pair.Value;
                itemUsedCount++;
            }

            // On a loss the lansquenet HP list is emptied. On a win it was copied into the request
            // above.
            FGlobalPlayerData.Instance.ChlgLansquenetHpList.iNum = 0;  //清零此处需要优化

            FFileLogger.Log(string.Format("CHALLENGE: ChlgGameEndReq Data LevelId {0} Score {1} Gold {2}", csChlgEndReq.stChlgBattlInfo.stBattleBrief.iLevelId, FGlobalPlayerData.Instance.ChlgCurScore, FGlobalPlayerData.Instance.ChlgCurGold));
        }

        // A new response cache is created for each call and added with no timeout.
        // CallBack_ChlgEndTimeout removes it when the player gives up.
        if (handleRsp)
        {   //任何情况下注册
            lastChlgGameEndRspCache = new FTempCacheGameEnd();
            FTempCache.Add(lastChlgGameEndRspCache, -1);/* No Timeout, Manually Release */

            FFileLogger.Log("CHALLENGE: RegisterMsgHandler.");
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSPkgCmdID.CMD_CHLG_RES, lastChlgGameEndRspCache.ChlgRsp_S2C);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSPkgCmdID.CMD_CHLG_RES, lastChlgGameEndRspCache.ChlgRsp_S2C);
        }

        // 产生一局游戏的战报报表
        if (desertStar != null)
        {
            // The battle summary is produced before the request goes out, whether the level was
            // won or lost.
            desertStar.SummaryStat(win);
        }

        FFileLogger.Log("CHALLENGE: ChlgReportReq or ChlgGameEndRes Ready To Sent");

        // Kept so that CallBack_ChlgEndTimeout can resend exactly this request.
        lastChlgEndReq = req;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSPkgCmdID.CMD_CHLG, req, HandleEndMsgTimeOut,false);

        FFileLogger.Log("CHALLENGE: ChlgReportReq or ChlgGameEndRes Sent");
        if (FGlobalPlayerData.Instance.ChlgCurWillBeyondFrd != null)
        {
            FGlobalPlayerData.Instance.ChlgCurWillBeyondFrd = null;
        }
    }

    /// <summary>
    /// 普通GameManager
    /// </summary>
    /// <param name="isWinner"></param>
    public void GameEndReq_C2S(bool isWinner)
    {
        // Normal PVE end. It flushes shot data and applies a type-3 level blessing as a score
        // bonus percentage. It fills the brief from task results and timers, includes up to three
        // task states and the used bag items, and zero-fills the remaining slots up to 8. Finally
        // it attaches the battle record, registers a response cache on CMD_GAME_END and sends
        // CMD_GAME_END_REQ, keeping the request for resend.
        FFileLogger.Log("[GameEndReq_C2S] Begin!");

        SendRestShootData();
        SendRestShootCountData(); //发送单次挑战的射击数据统计

        FGlobalMiscData.Instance.CalcuSendDelayTime();
        //向服务器报告一次游戏结束的请求
        CSGameEndReq req = new CSGameEndReq();

        //收集相关的战斗信息
        FBlessingInfo info = FGlobalPlayerData.Instance.GetBlessingInfoOfCurrentLevel();
        if (info != null)
        {
            var config = FTableMgr.Instance.warblesscfg.FindRecord((int)info.iID);
            if (config != null)
            {
                if (config.iType == 3)
                {
                    // Only blessing type 3 changes FTaskResult.ScoreAddPercent, and this happens
                    // before TotalScore is read below.
                    FTaskResult.ScoreAddPercent = (int)info.iValue;
                }
            }
        }

        req.ullTCPSequency = FAntiCheatUtil.GenerateDesertStarID(FGlobalMiscData.Instance.BattleId);

        //加载当前的游戏是哪一个游戏关卡        
        req.stBattleBrief.iLevelId = FGlobalMiscData.ProgressInfo.CurLevelID;

        req.stBattleBrief.bPass = (byte)(isWinner ? 1 : 0);
        req.stBattleBrief.bStar = (byte)FTaskResult.StarNum;
        req.stBattleBrief.iHeadShot = FTaskManager.Instance.HitHeadNum;
        req.stBattleBrief.iMultiKill = FTaskManager.Instance.TotalMutiKillCount;
        req.stBattleBrief.iKillCount = FTaskManager.Instance.TotalKillCount;
        req.stBattleBrief.iGameTime = Mathf.RoundToInt(FGlobalMiscData.Instance.GameLogicTime);

        req.stBattleBrief.iPauseTime = Mathf.RoundToInt(FGlobalMiscData.Instance.PauseTime);
        req.stBattleBrief.iLoadingAndDelaySendTime = Mathf.RoundToInt(FGlobalMiscData.Instance.LoadingTime + FGlobalMiscData.Instance.SendDelayTime);
        FillPVEMapName(ref req.stBattleBrief.szPVEMapName, string.Empty);
        
        LogGameTime(req.stBattleBrief.iGameTime);

        // Score and gold are the task-result totals plus the test offsets held in FGlobalMiscData.
        req.stBattleBrief.iScore = FTaskResult.TotalScore + FGlobalMiscData.Instance.addScoreTest;
        req.stBattleBrief.iGold = FTaskResult.TotalMoney + FGlobalMiscData.Instance.addMoneyTest;

        List<FTask> tasks = FTaskResult.Tasks;
        // Only the first three tasks are reported. With fewer tasks, the unused state slots keep
        // whatever the new request holds.
        for (int i = 0, _cnt = tasks.Count; i < _cnt && i < 3; ++i)
        {
            req.stBattleBrief.szTaskState[i] = (sbyte)(tasks[i].IsComplete ? 1 : 0);
        }

        int itemUsedCount = 0;
        req.stBattleBrief. iItemUseCnt = (ushort)FGlobalPlayerData.Instance.itemUsedBag.Count;
        foreach (KeyValuePair<int, TssSdtInt> pair in FGlobalPlayerData.Instance.itemUsedBag)
        {
            req.stBattleBrief.astItems[itemUsedCount].wResID = (ushort)pair.Key;//可以定义在GlobalSetting表中，避免常驻
            req.stBattleBrief.astItems[itemUsedCount].wNum = (ushort)pair.Value;
            itemUsedCount++;
        }

        // Slots after the used items are zeroed up to index 7. With 3 items used, slots 3 through
        // 7 are cleared.
        for (int i = itemUsedCount; i < 8; ++i)
        {
            req.stBattleBrief.astItems[i].wResID = 0;
            req.stBattleBrief.astItems[i].wNum = 0;
        }

        req.stBattleRecord = FEndGameReport.Instance.GetBattleRecord();
        FDebug.Log("GameEnd report event num: " + req.stBattleRecord.iEvent_cnt + "  size: " + req.stBattleRecord.iLen);

        lastGameEndRspCache = new FTempCacheGameEnd();
        FTempCache.Add(lastGameEndRspCache, -1);/* No Timeout, Manually Release */

        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSPkgCmdID.CMD_GAME_END, lastGameEndRspCache.Rsp_S2C);

        lastGameEndReq = req;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSPkgCmdID.CMD_GAME_END_REQ, req, HandleEndMsgTimeOut,false);
    }

    /// <summary>
    /// 节日模式结束请求
    /// </summary>
    /// <param name="isWinner"></param>
    public void FestivalGameEndReq_C2S(bool isWinner)
    {
        // Same shape as GameEndReq_C2S, with four differences: it reports this session's
        // PlayerScore and GoldCount instead of task-result totals, sets the sub-level ID, and
        // skips the blessing step. Its reply is registered on CMD_FESTIVAL_MODE and the request
        // goes out as CMD_FESTIVAL_END. The response cache shares lastGameEndRspCache with the
        // normal end.
        FFileLogger.Important("[FestivalGameEndReq_C2S] Begin!");

        SendRestShootData();
        SendRestShootCountData();

        FGlobalMiscData.Instance.CalcuSendDelayTime();

        CSFestivalEndChlgReq festivalReq = new CSFestivalEndChlgReq();
        festivalReq.iSubLevelId = FGlobalMiscData.ProgressInfo.CurLevelID;
        festivalReq.ullTCPSequency = FAntiCheatUtil.GenerateDesertStarID(FGlobalMiscData.Instance.BattleId);

        festivalReq.stBattleBrief.iLevelId = FGlobalMiscData.ProgressInfo.CurLevelID;
        festivalReq.stBattleBrief.bPass = (byte)(isWinner ? 1 : 0);
        festivalReq.stBattleBrief.bStar = (byte)FTaskResult.StarNum;
        festivalReq.stBattleBrief.iHeadShot = FTaskManager.Instance.HitHeadNum;
        festivalReq.stBattleBrief.iMultiKill = FTaskManager.Instance.TotalMutiKillCount;
        festivalReq.stBattleBrief.iKillCount = FTaskManager.Instance.TotalKillCount;
        festivalReq.stBattleBrief.iGameTime = Mathf.RoundToInt(FGlobalMiscData.Instance.GameLogicTime);
        festivalReq.stBattleBrief.iPauseTime = Mathf.RoundToInt(FGlobalMiscData.Instance.PauseTime);
        festivalReq.stBattleBrief.iLoadingAndDelaySendTime = Mathf.RoundToInt(FGlobalMiscData.Instance.LoadingTime + FGlobalMiscData.Instance.SendDelayTime);
        FillPVEMapName(ref festivalReq.stBattleBrief.szPVEMapName, string.Empty);

        LogGameTime(festivalReq.stBattleBrief.iGameTime);

        // 节日模式使用本局累计的分数和金币
        festivalReq.stBattleBrief.iScore = Instance.PlayerScore;
        festivalReq.stBattleBrief.iGold = Instance.GoldCount;

        List<FTask> festivalTasks = FTaskResult.Tasks;
        for (int taskIdx = 0, taskCnt = festivalTasks.Count; taskIdx < taskCnt && taskIdx < 3; ++taskIdx)
        {
            festivalReq.stBattleBrief.szTaskState[taskIdx] = (sbyte)(festivalTasks[taskIdx].IsComplete ? 1 : 0);
        }

        int usedIdx = 0;
        festivalReq.stBattleBrief.iItemUseCnt = (ushort)FGlobalPlayerData.Instance.itemUsedBag.Count;
        foreach (KeyValuePair<int, TssSdtInt> usedItem in FGlobalPlayerData.Instance.itemUsedBag)
        {
            festivalReq.stBattleBrief.astItems[usedIdx].wResID = (ushort)usedItem.Key;
            festivalReq.stBattleBrief.astItems[usedIdx].wNum = (ushort)usedItem.Value;
            usedIdx++;
        }

        // 剩余的物品槽位清零
        for (int slot = usedIdx; slot < 8; ++slot)
        {
            festivalReq.stBattleBrief.astItems[slot].wResID = 0;
            festivalReq.stBattleBrief.astItems[slot].wNum = 0;
        }

        festivalReq.stBattleRecord = FEndGameReport.Instance.GetBattleRecord();
        FDebug.Log("GameEnd report event num: " + festivalReq.stBattleRecord.iEvent_cnt + "  size: " + festivalReq.stBattleRecord.iLen);

        lastGameEndRspCache = new FTempCacheGameEnd();
        FTempCache.Add(lastGameEndRspCache, -1);/* No Timeout, Manually Release */

        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSPkgCmdID.CMD_FESTIVAL_MODE, lastGameEndRspCache.FestivalRsp_S2C);
        FFileLogger.Log("Festival send game end 1");

        // Kept so that CallBack_FestivalEndTimeout can resend exactly this request.
        lastFestivalEndReq = festivalReq;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSPkgCmdID.CMD_FESTIVAL_END, festivalReq, HandleEndMsgTimeOut, false);
    }

    public void FillPVEMapName(ref byte[] szPVEMapName,string chlgBattleMapName)
    {
        string PVEMapName;
        // An empty name means the scene's map is used, looked up through GetPVEMapName. Any other
        // value, such as the stored challenge battle map name, is used as given.
        if (chlgBattleMapName == string.Empty)
        {
            PVEMapName = GetPVEMapName();
        }
        else
        {
            PVEMapName = chlgBattleMapName;
        }
        
        byte[] bytes = FTableMgr.StringToBytes(PVEMapName);
        // The name is copied only when its byte form is under 128 bytes, and then truncated to the
        // buffer's length. Otherwise the buffer is left as it was and an error is logged. Bytes
        // beyond the copied name are not cleared.
        if (bytes.Length < 128)
        {
            for (int i = 0; i < bytes.Length && i < szPVEMapName.Length; ++i)
            {
                szPVEMapName[i] = bytes[i];
            }
        }
        else
        {
            FDebug.LogError("invalid pveMapName=" + PVEMapName + ",Length=" + bytes.Length);
        }
    }

    //获取当前PVE地图的名称
    public string GetPVEMapName()
    {
        //由于EventSystem加入场景会导致这里的查找只有原来的一半
        FPVEMapInfo[] mapInfos = FindObjectsOfType<FPVEMapInfo>();
        // The name is returned only when exactly one FPVEMapInfo is found in the scene. Zero or
        // several matches give an empty string and an error log.
        if (mapInfos != null)
        {
            if (mapInfos.Length == 1)
            {
                return mapInfos[0].MapName;
            }
            else
            {
                FDebug.LogError("GetPVEMapName failed, invalid mapInfos.Length =" + mapInfos.Length);
                return string.Empty;
            }
        }
        else
        {
            FDebug.LogError("GetPVEMapName failed, invalid mapInfos is null");
            return string.Empty;
        }
    }

    /// <summary>
    /// Sends a minimal failed-result request with the level, map name and battle record. No timeout
    /// handler is passed, so no retry popup can appear. It marks the session as given up and
    /// records the summary as a loss.
    /// </summary>
    public void GiveUpLeveLReq()
    {
        FFileLogger.Important("GiveUpLeveLReq!");
        FGlobalMiscData.Instance.OnGameLogicEnd();

        SendRestShootCountData(); //发送单次挑战的射击数据统计

        isGiveUp = true;
        CSGameEndReq req = new CSGameEndReq();

        req.stBattleBrief.iLevelId = FGlobalMiscData.ProgressInfo.CurLevelID;
        req.stBattleBrief.bPass = 0;        //放弃当前关卡

        FillPVEMapName(ref req.stBattleBrief.szPVEMapName, string.Empty);
        req.stBattleRecord = FEndGameReport.Instance.GetBattleRecord();

        desertStar.SummaryStat(false);//放弃了认为失败

        FNetMsgManager.Instance.SendMsgToServer((ushort)CSPkgCmdID.CMD_GAME_END_REQ, req, null,false);
    }

	public void GiveUpPVPReq(){
        FGlobalMiscData.Instance.OnGameLogicEnd();
		// The game-logic end signal has already fired for every call. isGiveUp is set before the
		// end check, so a call after the game ended still blocks later calls.
		if(isGiveUp){
            FDebug.LogWarning("Can't GiveUpPVPReq twice!");
			return;
		}
		isGiveUp = true;
		if (IsNowGameEnd())
		{
            FDebug.LogWarning("GiveUpPVPReq failed, game has Ended!");
            return;
		}

		#region 发送战报结果。。。
        FPlayerController ctrller = FPlayerController.Instance;
        if (ctrller != null && ctrller.actionSender != null)
		{
            // The local controller's action sender summarizes and sends its round record as a loss
            // before the network report.
            ctrller.actionSender.SummaryAndSendClientSecRound(false);
		}
		
		SendPVPNetReport();

		#endregion
	}

    // 上报本局PVP的网络状况
    public void SendPVPNetReport()
    {
        CSPVPNetConditionReport report = new CSPVPNetConditionReport();
        FMatchMsgManager.Instance.FillNetConditionReport(report);
        // Both IP fields are zeroed after FillNetConditionReport has filled the rest.
        report.ulClientIp = 0;
        report.ulPvpSvrIp = 0;

        // Network type codes: 1 for a local area network, 2 for carrier data, 0 otherwise.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            report.iNetType = 1;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            report.iNetType = 2;
        }
        else
        {
            report.iNetType = 0;
        }

        // In free-move PVP the operate ID is sent one-based, so 0 becomes 1.
        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            report.chFreeMoveOpType = (sbyte)(FGlobalMiscData.Instance.CurOperateID + 1);
        }

        FMatchMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_PVP_NET_CONDITION_REPORT, report);
    }

    // 副本段GameEnd消息超时处理
    public void HandleEndMsgTimeOut( FTimeOutType timeOutType, ushort msgID)
    {
        // Shared timeout handler for the three end requests, told apart by msgID. On a timeout it
        // closes the connection and shows a resend-or-exit popup bound to the matching callback.
        // On a reply it drops the stored normal and challenge requests.
        if (timeOutType == FTimeOutType.TimeOut)
        {
            if(msgID == (ushort)CSPkgCmdID.CMD_GAME_END_REQ)    //GameEnd
            {
                FGameRoot.Instance.gcpConnection.CloseConnection();
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700030), POPMSG_TYPE.OK_NO,null,
                    CallBack_GameEndTimeout, FTableMgr.Instance.GetPopMsgStr(236), FTableMgr.Instance.GetPopMsgStr(237));
            }
            else if (msgID == (ushort)CSPkgCmdID.CMD_CHLG)  //ChlgEnd
            {
                FGameRoot.Instance.gcpConnection.CloseConnection();
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700030), POPMSG_TYPE.OK_NO,null,
                    CallBack_ChlgEndTimeout, FTableMgr.Instance.GetPopMsgStr(236), FTableMgr.Instance.GetPopMsgStr(237));
            }
            else if (msgID == (ushort)CSPkgCmdID.CMD_FESTIVAL_END)  //FestivalEnd
            {
                FGameRoot.Instance.gcpConnection.CloseConnection();
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700030), POPMSG_TYPE.OK_NO, null,
                    CallBack_FestivalEndTimeout, FTableMgr.Instance.GetPopMsgStr(236), FTableMgr.Instance.GetPopMsgStr(237));
            }
        }
        else if (timeOutType == FTimeOutType.NoTimeOut)
        {
            lastChlgEndReq = null;
            lastGameEndReq = null;
        }
    }

    //游戏结束请求超时，用户点击发送退出请求时回调
    //游戏结束请求超时，用户点击重发时回调
    public void CallBack_GameEndTimeout(bool confirmed)
    {
        if (confirmed)
        {
            // Resending reuses the stored request and this same timeout handler, so the popup
            // comes back on every further timeout.
            FNetMsgManager.Instance.SendMsgToServer((ushort)CSPkgCmdID.CMD_GAME_END_REQ, lastGameEndReq, HandleEndMsgTimeOut,false);
        }
        else
        {
            // The handler removed here is CMD_GAME_END with Rsp_S2C, as GameEndReq_C2S
            // registered it.
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSPkgCmdID.CMD_GAME_END, lastGameEndRspCache.Rsp_S2C);
            FTempCache.Remove(lastGameEndRspCache);
            lastGameEndRspCache = null;
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.ReturnToLogin);
        }
    }

    //挑战结束请求超时，用户点击发送退出请求时回调
    //挑战结束请求超时，用户点击重发时回调
    public void CallBack_ChlgEndTimeout(bool confirmed)
    {
        if (confirmed)
        {
            // Resending reuses the stored challenge request. Declining removes the cached
            // challenge response handler before returning to login.
            FNetMsgManager.Instance.SendMsgToServer((ushort)CSPkgCmdID.CMD_CHLG, lastChlgEndReq, HandleEndMsgTimeOut,false);
        }
        else
        {
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSPkgCmdID.CMD_CHLG_RES, lastChlgGameEndRspCache.ChlgRsp_S2C);
            FTempCache.Remove(lastChlgGameEndRspCache);
            lastChlgGameEndRspCache = null;
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.ReturnToLogin);
        }
    }

    //节日结束请求超时，用户点击发送退出请求时回调
    //节日结束请求超时，用户点击重发时回调
    public void CallBack_FestivalEndTimeout(bool confirmed)
    {
        if (confirmed)
        {
            FFileLogger.Log("Festival send game end 2");
            FNetMsgManager.Instance.SendMsgToServer((ushort)CSPkgCmdID.CMD_FESTIVAL_END, lastFestivalEndReq, HandleEndMsgTimeOut, false);
        }
        else
        {
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSPkgCmdID.CMD_FESTIVAL_MODE, lastGameEndRspCache.FestivalRsp_S2C);
            FTempCache.Remove(lastGameEndRspCache);
            lastGameEndRspCache = null;
            // Declining here exits to the festival entry instead of to login.
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterFestival);
        }
    }

    public void SetPVPScore(int redTeamScore, int blueTeamScore)
    {
        // Maps the server's red and blue scores to ours and theirs according to the local team,
        // through the setters so the panel refreshes. If the local side is blue, red 3 and blue 5
        // give ours 5 and enemy 3.
        if (FHUD.IsLocalPlayerFriend(MatchTeamDef.E_KT_RED))
        {
            OurTeamScore = redTeamScore;
            EnemyTeamScore = blueTeamScore;
        }
        else
        {
            OurTeamScore = blueTeamScore;
            EnemyTeamScore = redTeamScore;
        }
    }

    public VictimType GetVictimTypeOf(FPawn victim)
    {
        // Checks run in order and the first match wins, so a pawn that matches several types gets
        // the earliest category.
        if ((victim is FPlayerPawn || victim is FPlayerVehicle) )
            return VictimType.AVATAR;
        if ((victim is FLansquenetPawn))
            return VictimType.LANSQUENET;
        if ((victim is FHostagePawn))
            return VictimType.HOSTAGE;
        if ((victim is FBotPawn))
            return VictimType.NPC;
        return VictimType.UNKNOWN;
    }
    
    /// <summary>
    /// Updates per-player score data: the killer's kill and headshot counts when the killer and its
    /// controller exist, and the victim's death count. It then moves the team scores and informs
    /// the offline manager. The victim's controller is read without a null check, so callers must
    /// pass a controlled victim.
    /// </summary>
    private void OfflinePVPKillHandler(FPawn killer,FPawn victim)
    {
		FPlayerPawn vicPawnCross = victim as FPlayerPawn;
		if (killer != null && killer.controller != null)
		{
			PlayerScoreData killerData = FPVPManger.Instance.FindScoreData(killer.controller.CharactorId);
			if (killerData != null)
			{
				killerData.KillCount++;
				if (victim.isHeadShoot)
				{
					killerData.HeadShotCount++;
				}

			}
		}else
        {
            FPVPManger.LogError("Invalid Killer!", 0);
        }

		PlayerScoreData vicData = FPVPManger.Instance.FindScoreData(victim.controller.CharactorId);
		if (vicData != null)
		{
			vicData.DeathCount++;
		}

        // A victim that is not an FPlayerPawn adds a point to our team. A player pawn victim adds
        // a point to the enemy team.
        if (vicPawnCross == null)
        {
            OurTeamScore += 1;
        }
        else
        {
            EnemyTeamScore += 1;
        }

        FPVPOfflineManager.instance.Killed(killer, victim);
    }

    public bool IsOfflinePvpWin()
    {
        // The comparison is inclusive: with winScore 10, a team score of exactly 10 wins.
        if (OurTeamScore >= winScore)
        {
            return true;
        }
        
        return false;
    }

    //挑战模式下通知服务器带走复活，服务器计数并发放复活资源
    public void ChlgReviveReq_C2S()
    {
        // Requests a challenge revive. Any earlier registration of ChlgReviveRes_S2C is removed
        // before it is registered again, so repeated requests leave one registration. The request
        // is kept for resend, and isChlgMsgTrying holds off heartbeats until the reply.
        FDebug.Log("---ChlgReviveReq_C2S");
        CSChlgReq request = new CSChlgReq();
        request.chOp = (sbyte)CSChlgEnum.CS_CHLG_REBORN;
        //请求该操作导致的客户端过度响应。。
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSPkgCmdID.CMD_CHLG_RES, ChlgReviveRes_S2C);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSPkgCmdID.CMD_CHLG_RES, ChlgReviveRes_S2C);
        FDebug.Log("---ChlgReviveReq_C2s end");
        isChlgMsgTrying = true;
        lastChlgReviceReq = request;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSPkgCmdID.CMD_CHLG, request, HandleChlgReviveTimeOut,false);
        FFileLogger.Log("CHALLENGE: ChlgReviveReq Sent");
    }

    /// <summary>
    /// Handles one revive reply. It unregisters itself first, so a later challenge response is not
    /// taken as a revive. A null body returns false without resuming. An error code shows the
    /// server message and resumes through ChlgReviveFailure. Success records the cost, updates
    /// death and revive counts, and revives with the server's invincibility value.
    /// </summary>
    public bool ChlgReviveRes_S2C(ushort msgID, ref CSMsgBody pkg)
    {
        FDebug.Log("---ChlgReviveRes_S2C");
        FFileLogger.Log("CHALLENGE: ChlgReviveRes Received");
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSPkgCmdID.CMD_CHLG_RES, ChlgReviveRes_S2C);

        //新的数据结构体，原有的数据结构不变。。
        CSChlgRes response = pkg.stChlgRes;
        if (response == null)
        {
            FDebug.LogError("recv incorrect resp from server");
            FFileLogger.LogError("CHALLENGE: ChlgReviveRes Empty Response");
            return false;
        }

        if (response.iEno != 0)
        {
            FFileLogger.LogError("CHALLENGE: ChlgReviveRes Error Number " + response.iEno);

            FPopMsgMgr.Instance.Show(response.iEno, POPMSG_TYPE.OK);
            ChlgReviveFailure();
            return false;
        }

        CSChlgReBornRes resp = response.stDataRes.stChlgReBornRes;

        // The price lookup receives iRebornTimes minus one, so the first revive (times 1) is
        // priced at index 0.
        DesertStar.OnPlayerRevive(FFightChlgRevive.GetRevieveNeedDiamond(resp.iRebornTimes - 1), resp.iRebornTimes);

        FGlobalPlayerData.Instance.ChlgDeathTimes = resp.iDeathTimes;
        FGlobalPlayerData.Instance.ChlgReviveTimes = resp.iRebornTimes;

        ChlgRevive(resp.iInvincibleTime);
        FDebug.Log("---ChlgReviveRes_S2C ends");
        return true;
    }

    /// <summary>
    /// Resumes the game and clears the revive pause. The pawn's damage dealt and taken so far is
    /// added to the challenge totals before the rebirth. It then shows the revive UI and respawns
    /// the player at the current bunker with the given invincibility value, 15 by default.
    /// </summary>
    public void ChlgRevive(int invincibleTime = 15)
    {
        FFileLogger.Log(string.Format("CHALLENGE: Revive DeathTimes {0} ReviveTimes {1}", FGlobalPlayerData.Instance.ChlgDeathTimes, FGlobalPlayerData.Instance.ChlgReviveTimes));

        FGameRoot.ResumeGame(GameResumeType.Type_Normal);   //回战使用正常复活恢复时机
        IsInChlgRevivePause = false;

        FGlobalPlayerData.Instance.ChlgTotalDamageOutput += FPlayerController.Instance.MyPawn.DamageOutput;
        FGlobalPlayerData.Instance.ChlgTotalDamageInput += FPlayerController.Instance.MyPawn.DamageInput;

        //显示复活通知
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true), null);

        FPlayerController.Instance.PlayerReborn(FPlayerController.Instance.CurBunker, invincibleTime);
    }

    /// <summary>
    /// Resumes play and then reports the player's own pawn to tasks as a kill target, so task logic
    /// handles the death as final.
    /// </summary>
    public void ChlgReviveFailure()
    {
        FGameRoot.ResumeGame(GameResumeType.Type_Normal); //回战使用正常复活恢复时机
        IsInChlgRevivePause = false;

        FTaskManager.NotifyKillOf(new FTaskTarget() { obj = FPlayerController.Instance.MyPawn });
    }

    //为Challenge完成战报统计的操作，加入统计。。。这里需要统一
    //获取战历经过记录后，将通过回报规则，统计出跟描述相符合的数据
    //目前的数据格式是存放 连斩的次数，每一次存放的具体数据
    private int ChlgMultiKillNum()
    { // 本关所有挑战的总大小
        // Sums the recorded round counts of every multi-kill task that is not a fail condition,
        // and gives 0 with no task list. Two such tasks with 2 and 3 rounds give 5.
        List<FTask> tasks = FTaskResult.Tasks; //从任务对象中获取
        if (tasks == null)
        {
            return 0;
        }

        int retValue = 0;
        for (int i = 0, _cnt = tasks.Count; i < _cnt; ++i)
        {
            if (tasks[i].AsFailCond) continue;

            TaskMultiKill task = tasks[i] as TaskMultiKill;
            if (task == null) continue;

            retValue += task.rounds.Count; // 加上连斩的总数
        }
        return retValue;
    }

    // 获取连斩的积分数量
    private int ChlgMultiKillScore(float multiKillBaseScore, float multiKillExtraScore)
    {
        // Each recorded round adds base plus (round minus 1) times extra, truncated to int. With
        // base 10, extra 5 and rounds 1 and 3, the result is 10 + 20 = 30.
        List<FTask> tasks = FTaskResult.Tasks; //从任务对象中获取
        if (tasks == null)
        {
            return 0;
        }

        int oldMutiKillScore = 0;
        for (int i = 0, _cnt = tasks.Count; i < _cnt; ++i)
        {
            if (tasks[i].AsFailCond) continue;

            TaskMultiKill task = tasks[i] as TaskMultiKill;
            if (task == null) continue;

            for (int j = 0, m = task.rounds.Count; j < m; ++j)
            {
                oldMutiKillScore += (int)(multiKillBaseScore + (task.rounds[j] + 1 - 2) * multiKillExtraScore);
            }
        }

        return oldMutiKillScore;
    }

    /// <summary>
    /// Uses only the first non-fail TaskTimeLimit. A taskTime at or below minTime yields
    /// minTimeScore, and one at or above maxTime yields 0. In between, the score runs linearly from
    /// 0 at minTime toward minTimeScore at maxTime. With minTimeScore 100, a range of 30 to 90 and
    /// taskTime 60, it gives 50.
    /// </summary>
    private int ChlgTimeScore(float minTimeScore, float minTime, float maxTime)
    {
        List<FTask> tasks = FTaskResult.Tasks; //从任务对象中获取
        if (tasks == null)
        {
            return 0;
        }

        for (int i = 0, _cnt = tasks.Count; i < _cnt; ++i)
        {
            if (tasks[i].AsFailCond) continue;

            TaskTimeLimit task = tasks[i] as TaskTimeLimit;
            if (task == null) continue;

            if (task.taskTime < minTime || Mathf.Approximately(task.taskTime, minTime))
            {
                return (int)minTimeScore;
            }

            if (task.taskTime > maxTime || Mathf.Approximately(task.taskTime, maxTime))
            {
                return 0;
            }

            float score = minTimeScore * (task.taskTime - minTime) / (maxTime - minTime);
            return (int)score;
        }
        return 0;
    }

    // 获取连斩的礼券数量
    public int ChlgMultiKillGold(float multiKillBaseGold, float multiKillExtraGold)
    {
        // Same per-round formula as the multi-kill score, truncated per round. With base 2.5,
        // extra 1 and one round of 2, the round is worth (int)3.5 = 3.
        List<FTask> tasks = FTaskResult.Tasks; //从任务对象中获取
        if (tasks == null)
        {
            return 0;
        }

        int gold = 0;
        for (int i = 0, _cnt = tasks.Count; i < _cnt; ++i)
        {
            if (tasks[i].AsFailCond) continue;

            TaskMultiKill task = tasks[i] as TaskMultiKill;
            if (task == null) continue;

            for (int j = 0, m = task.rounds.Count; j < m; ++j)
            {
                gold += (int)(multiKillBaseGold + (task.rounds[j] + 1 - 2) * multiKillExtraGold);
            }
        }

        return gold;
    }

    /// <summary>
    /// Both outputs start at 0 and stay 0 when table data is missing. On battle levels, score is
    /// PlayerScore with a time bonus of 0, and gold is base plus headshot plus multi-kill gold,
    /// capped by the level's limit. On award levels, score and gold are PlayerScore and GoldCount,
    /// each capped by the sub-level description.
    /// </summary>
    public void ChlgCalcCurScoreAux(ref int outScore, ref int outGold, ELevelType levelType, bool isIncludeTime = true)// 最后一个参数目前不使用
    {
        outScore = 0;
        outGold = 0;
        
        if (FChallengeManager.IsBattleLevelByType(levelType))
        {
            int playerLevel = FPlayerController.Instance.MyPawn.level;
            ResClgLevelGrade gradeData = FTableMgr.Instance.clgLevelGradeTable.FindRecord(playerLevel);
            if (gradeData == null)
            {
                return;
            }
            else
            {
                // curLevelIdx counts sub-levels, two per big stage, so index 4 or 5 maps to entry
                // 2 of ChlgLevels.
                int curLevelIdx = FChallengeManager.curLevelIdx / 2; //表中都是大关为单位
                int curLevelId = gradeData.ChlgLevels[curLevelIdx];

                ResClgLevelAward levelAward = FTableMgr.Instance.clgLevelAwardTable.FindRecord(curLevelId);
                if (levelAward == null)
                {
                    return;
                }
                else
                {
                    int timeScoreValue = 0;
                    outScore = PlayerScore + timeScoreValue;

                    int shootHeadGold = (int)(FTaskResult.HeadShotNum * levelAward.fBaoTouJinBi);
                    int multiKillGold = ChlgMultiKillGold(levelAward.fLianShaJiChuJinBi,
                        levelAward.fLianShaJinBiJiaCheng);

                    // The sum is truncated and then capped. Base 50, headshot 12 and multi-kill 20
                    // give 82, which becomes 80 under a cap of 80.
                    int gold = (int)(levelAward.fJiChuJinBi + shootHeadGold + multiKillGold);
                    if (gold > levelAward.fJinBiShangXian)
                    {
                        gold = (int)levelAward.fJinBiShangXian;
                    }

                    outGold = gold;
                }
            }
        }
        else if (FChallengeManager.IsAwardLevelByType(levelType))
        {
            ResSubLevelDesc desc = FTableMgr.Instance.subLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (desc != null)
            {
                outScore = PlayerScore;
                outGold = GoldCount;

                if (outScore > desc.stScoreAndMoney.iScoreUpLimit)
                {
                    outScore = desc.stScoreAndMoney.iScoreUpLimit;
                }

                if (outGold > desc.stScoreAndMoney.iMoneyUpLimit)
                {
                    outGold = desc.stScoreAndMoney.iMoneyUpLimit;
                }
            }
            else
            {
                outScore = 0;
                outGold = 0;
                FDebug.LogError("ChlgCalcCurScoreAux failed, invalid subLevelId=" + FGlobalMiscData.ProgressInfo.CurLevelID);
            }
        }
    }

    //计算挑战模式的分数和金币
    public void CalculateChlgScoreAndMoney()
    {
        // Battle levels overwrite the current challenge score and gold with the freshly computed
        // values. Award levels add theirs on top, so award results build on the battle totals.
        int outScore = 0;
        int outGold = 0;
        
        FSubLevel fSubLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (fSubLevel == null)
        {
            return;
        }
        ELevelType levelType = fSubLevel.levelType;
        ChlgCalcCurScoreAux(ref outScore, ref outGold, levelType);
        if (FChallengeManager.IsBattleLevelByType(levelType))
        {
            FGlobalPlayerData.Instance.ChlgCurScore = outScore;
            FGlobalPlayerData.Instance.ChlgCurGold = outGold;
            FDebug.Log("########## battle score：" + FGlobalPlayerData.Instance.ChlgCurScore);
            FDebug.Log("########## battle gold: " + FGlobalPlayerData.Instance.ChlgCurGold);
        }
        else if (FChallengeManager.IsAwardLevelByType(levelType))
        {
            //连胜关permaScore用来保存当前结果
            FGlobalPlayerData.Instance.ChlgCurScore += outScore;
            FGlobalPlayerData.Instance.ChlgCurGold += outGold;
            FDebug.Log("########## award score：" + outScore);
            FDebug.Log("########## award gold：" + outGold);
        }

    }

    public void SaveChlgStageResult() // 大关结算数据的统计总和的计算方法，以及将结果存储到内存。。。
    {
        // 此接口只能被调用3次
        FTaskLevel taskLevel = gameLevel as FTaskLevel;
        // Turns cumulative counters into per-stage values by subtracting what earlier stages
        // already claimed in the past-stage record, then adds the stage values to that record. On
        // battle levels it also advances levels4Show, refills challenge power from config, and
        // merges this stage's reward drops into the running totals. Without an FTaskLevel it only
        // logs.
        if (taskLevel == null)
        {
            FFileLogger.LogError("CHALLENGE: SaveChlgStageResult TaskLevel Null");
            return;
        }

        // 破坏一关内爆头，比例，时间劫数据
        FChallengeStageBattleData curStageBattle = FGlobalPlayerData.Instance.ChlgCurStageBattleData;
        FChallengeStageBattleData pastStageBattle = FGlobalPlayerData.Instance.ChlgPastStageBattleData;

        // With 9 headshots in total and 4 already in the past record, this stage gets 5 and the
        // record becomes 9.
        curStageBattle.headshotNum = FTaskManager.Instance.HitHeadNum - pastStageBattle.headshotNum; // 大关内统计值 - 前面（自添加上）统计的值 = 子战场的爆头数
        curStageBattle.headshotScore = FGlobalPlayerData.Instance.ChlgCurShotHeadScore - pastStageBattle.headshotScore;

        // The stage maximum comes straight from the task manager's stage counter rather than a
        // difference. That counter is cleared further down, so the next stage starts from zero.
        curStageBattle.maxMultikillNum = FTaskManager.Instance.StageMaxMultiKill;
        curStageBattle.multikillScore = FGlobalPlayerData.Instance.ChlgCurMultiKillScore - pastStageBattle.multikillScore;
        //这个需要通过提前的统计结果存在的差异，次统计量是累加到玩家的总击杀数里的

        int curStageBattleTSMValue = 0;//存储表现数据相关的总分数
        int curStageBattleTSMGold = 0;
        FSubLevel fSubLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (fSubLevel != null)
        {
            Instance.ChlgCalcCurScoreAux(ref curStageBattleTSMValue, ref curStageBattleTSMGold, fSubLevel.levelType, false);
        }

        // On battle levels the computed score is cumulative and is differenced like the counters.
        // On other levels the computed value is used as the stage score directly.
        if (FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
        {
            //统计信息中包含了大关预备数据
            curStageBattle.score = curStageBattleTSMValue - pastStageBattle.score;
        }
        else
        {
            curStageBattle.score = curStageBattleTSMValue;
        }

        //将本关的战斗数据保存到大关中以备服务器的数据验证。。。。
        pastStageBattle.headshotNum += curStageBattle.headshotNum;
        pastStageBattle.headshotScore += curStageBattle.headshotScore;
        pastStageBattle.multikillScore += curStageBattle.multikillScore;
        pastStageBattle.score += curStageBattle.score;

        FTaskManager.Instance.ClearStageMaxMultiKill();//子战场表现数据统计量清空，重新计数

        if(FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
        {
            //避免在战斗关中被计数
            FChallengeManager.levels4Show.passedIdx++;
            FChallengeManager.levels4Show.addLvNum++;
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSys_Notify, new FTaskSysEvent(TASKMODE.DAILY, (int)TaskFuncType.ChallengeLevel,  FChallengeManager.levels4Show.passedIdx + 1), null);
        
            // Both power values default to 6 when their global config records are missing. If
            // total power so far is below the threshold, current power is set to the maximum and
            // added to the total; otherwise current power becomes 0. With 6 and 6, a total of 0
            // gives current 6 and total 6, and at the next stage the total of 6 gives current 0.
            int powerNum = 6;
            ResGlobalCfg globalCfg = FTableMgr.Instance.globalCfg.FindRecord(50012);
        if (globalCfg != null)
        {
            powerNum = globalCfg.iValue;
        }

            int powerNumMax = 6;
            ResGlobalCfg globalCfgMax = FTableMgr.Instance.globalCfg.FindRecord(50013);
        if (globalCfgMax != null)
        {
            powerNumMax = globalCfgMax.iValue;
        }
            if (FGlobalPlayerData.Instance.ChlgTotalPower < powerNum)
            {
                FGlobalPlayerData.Instance.ChlgCurPower = powerNumMax;
                FGlobalPlayerData.Instance.ChlgTotalPower += powerNumMax;
            }
            else
            {
                FGlobalPlayerData.Instance.ChlgCurPower = 0;
            }

            // Reward drops are indexed by CurrentStage, and out-of-range stages skip the reward
            // merge.
            if (taskLevel.CurrentStage >= 0 && taskLevel.CurrentStage < FGlobalPlayerData.Instance.ChlgCurRewardItems.astDropUnit.Length)
            {
                ChlgDropUnit curDropUnit = FGlobalPlayerData.Instance.ChlgCurRewardItems.astDropUnit[taskLevel.CurrentStage];

                //这个协议存储了大关结算界面的物品的奖励。。。
                FChallengeStageRewardData stageRewardData = new FChallengeStageRewardData();
                stageRewardData.levelType = ELevelType.Challenge;
                stageRewardData.levelIdx4Show = FChallengeManager.levels4Show.passedIdx;
                stageRewardData.rewardItems = curDropUnit;    //在大关结算面板显示每一个奖励
                FGlobalPlayerData.Instance.ChlgStageRewardDataList.Add(stageRewardData);

                //计算通关获得的物品数量。。。
                Dictionary<int, FChallengeRewardItem> totalRewardItems = FGlobalPlayerData.Instance.ChlgTotalRewardItems;
                int curRewardItemCnt = FGlobalPlayerData.Instance.ChlgCurRewardItems.astDropUnit[taskLevel.CurrentStage].wCnt;
                // Counts merge by item ID. The first sighting records the quality from the drop
                // unit, and later sightings only add to the count.
                for (int i = 0; i < curRewardItemCnt; ++i)
                {
                    int itemID = curDropUnit.astItem[i].wResID;
                    if (totalRewardItems.ContainsKey(itemID))
                    {
                        totalRewardItems[itemID].count += curDropUnit.astItem[i].wNum;  //计数
                    }
                    else
                    {
                        FChallengeRewardItem curRewardItem = new FChallengeRewardItem(itemID, curDropUnit.szQuality[i], curDropUnit.astItem[i].wNum);
                        totalRewardItems.Add(itemID, curRewardItem);
                    }
                }
            }

            FDebug.Log("---levels4Show.passedIdx is increased to " + FChallengeManager.levels4Show.passedIdx);
        }
    }

    // 保存内存数据，只存储子弹取回的物品，为了服务器的校验需要，子弹取回中有些物品将不会被存储（服务器判定为当客户端执行挑战模式）
    public void SaveChlgLevelResult(int levelIdx)
    {
        // Copies end-of-level state into global player data: health always, plus per-level
        // counters and running totals on battle levels. Headshots and kills are summed, the
        // multi-kill best is kept as a maximum, and damage is summed. Game time always adds to the
        // total. Picked-up items replace the drop list, and on battle levels lansquenet damage and
        // health are collected.
        FPlayerController player = FPlayerController.Instance;
        FPawn pawn = player.MyPawn;

        //计算当前健康数据
        FGlobalPlayerData.Instance.ChlgCurHealthPercent = pawn.Health;

        //战局体验基本情况数据的收集。。。
        if (FChallengeManager.IsBattleLevel(levelIdx))
        {
            // These per-level values are absolute task-manager totals and replace what was stored.
            // The running totals below then add them on.
            FGlobalPlayerData.Instance.ChlgShotHeadNum = FTaskManager.Instance.HitHeadNum;
            FGlobalPlayerData.Instance.ChlgMaxMultiKillNum = FTaskManager.Instance.MaxMultiKill;
            FGlobalPlayerData.Instance.ChlgKillCount = FTaskManager.Instance.TotalKillCount;
            FGlobalPlayerData.Instance.ChlgGameTime = Mathf.RoundToInt(FGlobalMiscData.Instance.GameLogicTime);

            FGlobalPlayerData.Instance.ChlgTotalShotHeadNum += FGlobalPlayerData.Instance.ChlgShotHeadNum;
            if (FGlobalPlayerData.Instance.ChlgTotalMaxMultiKillNum < FGlobalPlayerData.Instance.ChlgMaxMultiKillNum)
            {
                FGlobalPlayerData.Instance.ChlgTotalMaxMultiKillNum = FGlobalPlayerData.Instance.ChlgMaxMultiKillNum;
            }
            FGlobalPlayerData.Instance.ChlgTotalKillCount += FGlobalPlayerData.Instance.ChlgKillCount;

            FGlobalPlayerData.Instance.ChlgTotalDamageOutput += pawn.DamageOutput;
            FGlobalPlayerData.Instance.ChlgTotalDamageInput += pawn.DamageInput;
        }
        FGlobalPlayerData.Instance.ChlgTotalGameTime += Mathf.RoundToInt(FGlobalMiscData.Instance.GameLogicTime);

        //记录本场战局拾取的物品
        CSItemList dropList = FGlobalPlayerData.Instance.ChlgDropItemList;
        // The count comes from the pickup dictionary size and entries are written in enumeration
        // order, so astItem must have room for all of them.
        dropList.wCnt = (ushort) FGlobalPlayerData.Instance.itemPickup.Count;
        int arrayCount = 0;
        foreach (KeyValuePair<int, TssSdtInt> pair in FGlobalPlayerData.Instance.itemPickup)
        {
            dropList.astItem[arrayCount].wResID = (ushort) pair.Key;//可以定义在GlobalSetting表中，避免常驻
            dropList.astItem[arrayCount].wNum = (ushort)pair.Value;
            arrayCount++;
        }

        if (FChallengeManager.IsBattleLevel(levelIdx))
        {
            // 收集雇佣兵相关数据。。。
            FInGameLansquenetManager lansqunetMgr = player.LansqunetMgr;
            Dictionary<int, TssSdtFloat> lansDamageOutputs = FGlobalPlayerData.Instance.ChlgLansDamageOutputs;
            Dictionary<int, TssSdtFloat> lansDamageInputs = FGlobalPlayerData.Instance.ChlgLansDamageInputs;
            LansquenetHpList hpList = FGlobalPlayerData.Instance.ChlgLansquenetHpList;
            // The HP list is rebuilt from scratch on each battle level, in lansquenet list order,
            // with 0 health recorded for dead units.
            hpList.iNum = 0;
            for (int i = 0; i < lansqunetMgr.LansquenetList.Count; ++i)
            {
                FLansquenetPawn lans = lansqunetMgr.LansquenetList[i].MyPawn as FLansquenetPawn;
                if (lans != null)
                {
                    //好友
                    if (lans.IsFriend)
                    {
                        FFileLogger.Log($"CHALLENGE: Friend GID {lans.lansquenetGID} {lans.Health} IsDead {lans.isDead}");
                        FGlobalPlayerData.Instance.ChlgFriendDamageOutput += lans.DamageOutput;
                        FGlobalPlayerData.Instance.ChlgFriendDamageInput += lans.DamageInput;

                        if (lans.isDead)
                        {
                            FGlobalPlayerData.Instance.ChlgCurFriendHealthPercent = 0;
                        }
                        else
                        {
                            FGlobalPlayerData.Instance.ChlgCurFriendHealthPercent = lans.Health;
                        }
                    }
                    else
                    {
                        FFileLogger.Log($"CHALLENGE: Lansquenet GID {lans.lansquenetGID} {lans.Health} IsDead {lans.isDead}");
                        if (lansDamageOutputs.ContainsKey(lans.lansquenetGID))
                        {
                            lansDamageOutputs[lans.lansquenetGID] =
                                lansDamageOutputs[lans.lansquenetGID] + lans.DamageOutput;
                        }
                        else
                        {
                            lansDamageOutputs.Add(lans.lansquenetGID, lans.DamageOutput);
                        }

                        if (lansDamageInputs.ContainsKey(lans.lansquenetGID))
                        {
                            lansDamageInputs[lans.lansquenetGID] =
                                lansDamageInputs[lans.lansquenetGID] + lans.DamageInput;
                        }
                        else
                        {
                            lansDamageInputs.Add(lans.lansquenetGID, lans.DamageInput);
                        }

                        // The next free slot is the current iNum, which is incremented only after
                        // the entry is written.
                        int cur = hpList.iNum;
                        hpList.astList[cur].iId = lans.lansquenetGID;

                        if (lans.isDead)
                        {
                            hpList.astList[cur].iHp = 0;
                        }
                        else
                        {
                            hpList.astList[cur].iHp = lans.Health;
                        }

                        hpList.iNum++;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// 结束战斗，发送射击数据，发给服务器，这个射击数据可以帮助进行预估战斗数据
    /// </summary>
    /// <returns></returns>
    public int SendRestShootData()
    {
        // Asks every FLevelActionSender found in the scene to flush its pending shot data. Returns
        // 0 in every case.
        FLevelActionSender[] objects = FindObjectsOfType<FLevelActionSender>();
        if (objects != null)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                //把量大的射击数据发送给服务器
                objects[i].SendShotData(Quaternion.identity);
            }
        }
        return 0;
    }

    /// <summary>
    /// 发送射击统计数据
    /// </summary>
    /// <returns></returns>
    public int SendRestShootCountData()
    {
        // For each sender, sends its shot counts and a death report for its pawn if that pawn is
        // still alive. An exception from one sender is logged and the loop moves on to the next.
        // Returns 0 in every case.
        FLevelActionSender[] objects = FindObjectsOfType<FLevelActionSender>();
		if (objects != null)
		{
			for(int i = 0;i < objects.Length;i ++){
			    FLevelActionSender item = objects[i];
                if (item != null)// 这段函数存在对已经删除的对象的引用。。。
                {
                    try
                    {
                        item.SendShotDataCount();

                        if (item.controller != null && item.controller.MyPawn != null && !item.controller.MyPawn.isDead)// 所有可能存活的其它人要发死亡。。。
                        {
                            item.SendPawnDied(item.controller.MyPawn);//向服务器发送射击统计数据
                        }
                    }
                    catch (Exception ex)
                    {
                        FDebug.LogError("SendRestShootCountData, exception, name:" + item.gameObject.name + ",ex=" + ex);
                    }
                }
			}
		}
        return 0;
    }

    /// <summary>
    /// Returns 0 for items never used, without adding a dictionary entry.
    /// </summary>
    public int GetItemUsedCount(int itemResId)
    {
        if (FGlobalPlayerData.Instance.itemUsedBag.ContainsKey(itemResId))
        {
            return (int)FGlobalPlayerData.Instance.itemUsedBag[itemResId];
        }
        return 0;
    }

    /// <summary>
    /// Diagnostic only. Wall time since the game-start reply, minus pause, loading and send delay,
    /// is compared with the reported game time, and the parts are logged when they differ by 3
    /// seconds or more. Ticks are 100 nanoseconds, so dividing by ten million gives seconds: 125
    /// seconds elapsed with 10 paused, 5 loading and 1 delay gives 109.
    /// </summary>
    public void LogGameTime(float gameTime)
    {
        
        float totalTime = (DateTime.Now - FGlobalMiscData.Instance.RecvGameStartRspTime).Ticks / 10000000.0f;
        float iPauseTime = FGlobalMiscData.Instance.PauseTime;
        float iLoadingTime = FGlobalMiscData.Instance.LoadingTime;
        float sendDelayTime = FGlobalMiscData.Instance.SendDelayTime;
        float calculatedGameTime = totalTime - iPauseTime - iLoadingTime - sendDelayTime;
        if (Mathf.Abs(gameTime - calculatedGameTime) >= 3)
        {
            FDebug.Log("totalTime=" + totalTime + ", iPauseTime=" + iPauseTime + ",iLoadingTime=" + iLoadingTime + ",sendDelayTime=" + sendDelayTime + ",gameTime=" + gameTime + ",calculatedGameTime=" + calculatedGameTime);
        }
    }

    /// <summary>
    /// Same value as bGameHasEnd, which only EndGame sets to true in the code shown.
    /// </summary>
    public bool IsNowGameEnd()
    {
        return bGameHasEnd;
    }
}
