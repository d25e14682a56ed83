/*
 * Keeps one root object alive for the whole game. The first read of Instance creates a GameObject,
 * adds this component and builds dozens of managers on it, and the object survives scene loads.
 * Each frame it updates a shared static event dispatcher and the network, match, team PVE and PVP
 * singletons. A static pause priority controls Time.timeScale, and every scene load lifts pauses
 * of priority 2 or lower. It also handles app pause and resume, the back key through an ordered
 * chain of open panels, a once-a-minute daily reset check, memory warnings, and logout back to the
 * login scene.
 */
using UnityEngine;
using System.Collections;
using System;
using com.tencent.tplay.comm;
public class FGameRoot : MonoBehaviour, IEventListener
{
    /// <summary>Pause priorities (see PauseGame) by the scene that lifts them; the platform (lobby) lifts every pause.</summary>
    public static class GameRootSceneType
    {
        public const int Platform = 2;
    }

    /// <summary>
    /// Skip-update kinds are numbered 0 to 2. SKIP_UPDATE_TYPE_MAX is 3, one past the last kind, so
    /// it can serve as a count or a loop bound.
    /// </summary>
    public const int SKIP_UPDATE_TYPE_NONE = 0;
    public const int SKIP_UPDATE_TYPE_CONTROLLER_AND_UI = 1;
    public const int SKIP_UPDATE_TYPE_PAWN_AND_PROJECTILE = 2;
    public const int SKIP_UPDATE_TYPE_MAX = 3;

    public static bool IsDisablePVPUpdateFrequencyOptimize = false;
    public static bool IsDisablePVEUpdateFrequencyOptimize = false;
    public static bool IsAllDisableUpdateOptimize = false;
    public static bool IsAllEnableUpdateOptimize = true;

    /// <summary>
    /// Static and created with the class, so it exists before Instance is first read. Update steps
    /// it every frame, and most methods here fire their events through it.
    /// </summary>
    public static EventDispatcher rootEventDispatcher = new EventDispatcher();

    /// <summary>
    /// Guards Initialize so this component builds its managers at most once.
    /// </summary>
    private bool initialized = false;

    /// <summary>
    /// Added near the end of Initialize. onReceiveMemoryWarning forwards warnings to it.
    /// </summary>
    public MemoryWarningHandler MemoryWarningHandler { get; private set; }

    [HideInInspector]
    public FInputSystem inputSystem;
    [HideInInspector]
    public GCPConnection gcpConnection;
    [HideInInspector]
    public FResourceMgr resourceMgr;
    [HideInInspector]
    public FTableMgr tableMgr;
    [HideInInspector]
    public FSectionMgr sectionMgr;
    [HideInInspector]
    public FTaskManager taskManager;
    [HideInInspector]
    public FTaskSysMgr taskSysMgr;
    [HideInInspector]
    public FAchievementMgr achieveMgr;
    [HideInInspector]
    public FWelfareMgr welfareMgr;
    [HideInInspector]
    public FYearFestivalMgr yearFestivalMgr;
    
    [HideInInspector]
    public FCompetitionMgr competitionMgr;
    [HideInInspector]
    public FBountyMgr bountyMgr;
    [HideInInspector]
    public FWeaponPlanMgr weaponPlanMgr;
    [HideInInspector]
    public FReportMgr reportMgr;
    [HideInInspector]
    public FSettingMgr settingMgr;
    [HideInInspector]
    public FBookMgr bookMgr;
    [HideInInspector]
    public FBusinessMgr businessMgr;
    [HideInInspector]
    public FRechargeMgr rechargeMgr;
    [HideInInspector]
    public StorageModule storageModule;
    [HideInInspector]
    public FLevelMgr levelMgr;
    [HideInInspector]
    public FLoginMgr loginMgr;
    [HideInInspector]
    public FIDIPActiveMgr idipActiveMgr;
    [HideInInspector]
    public FIDIPTipsMgr idipTipsMgr;
    [HideInInspector]
    public FStoreTipsMgr storeTipsMgr;
    [HideInInspector]
    public FLotteryMgr lotteryMgr;
    [HideInInspector]
    public FPopUIMgr popUIMgr;
    [HideInInspector]
    public FPopInnerUIMgr popInnerUIMgr;
    [HideInInspector]
    public FChatMgr chatMgr;
    [HideInInspector]
    public FGambleMgr gamebleMgr;
    [HideInInspector]
    public FExpeditionMgr expeditionMgr;
    [HideInInspector]
    public FTempCache tempCache;
    [HideInInspector]
    public FReplayManager replayMgr;
    [HideInInspector]
    public FUserAddressMgr userAddressMgr;
    [HideInInspector]
    public FChallengeNewManager challengeNewMgr;
    [HideInInspector]
    public FHualBackMgr haulBackMgr;
    [HideInInspector]
    public FTitleManager titleManager;
    [HideInInspector]
    public FSpringFestivalMgr springFestivalMgr;
    [HideInInspector]
    public FAlarmMgr alarmMgr;
    [HideInInspector]
    public  FRoleManager roleDataManager;
    [HideInInspector]
    public FLansquenetManager lansquenetDataManager;
    [HideInInspector]
    public FMatchGCPConnection matchGCPConnection;
    [HideInInspector]
    public AmsManager amsManager;
    [HideInInspector]
    public FAdvManager advManager;
    [HideInInspector]
    public FHUDDebug debugPanel;
    [HideInInspector]
    public FMailManager mailManager;
    [HideInInspector]
    public FChannelManager channelManager;
    [HideInInspector]
    public FSysAccessController sysAccessController;
    [HideInInspector]
    public FErrorMsg ErrMsgManager;
    [HideInInspector]
    public FLevelGameEvents levelGameEvents;
    [HideInInspector]
    public FTemplateManager templateManager;
    [HideInInspector]
    public FChallengeManager challengeManager;
    [HideInInspector]
    public FPushMsgManager pushMsgManager;
    [HideInInspector]
    public FFriendSysManager friendSysManager;
    [HideInInspector]
    public FForbidManager forbidManager;
    [HideInInspector]
    public FRankManager rankManager;
    [HideInInspector]
    public FZeroIncomeMgr zeroIncomeMgr;
    [HideInInspector]
    public FMultiPVEConnectMgr multiPVEConnectMgr;
	[HideInInspector]
	public FPVPOfflineManager pvpofflineMangager;   
	[HideInInspector]
	public FShareManager shareManager;
	[HideInInspector]
	public FGuildManager guildManager;
    [HideInInspector]
    public FTreasureCodeManager treasCodeManager;
    [HideInInspector]
    public FTeamPVEMgr teamPVEMgr;
    [HideInInspector]
    public FFestivalManager festivalManager;
    [HideInInspector]
    public FLbsManager fLbsManager;
    [HideInInspector]
    public FTutorialManager fTutorialManager;
    [HideInInspector]
    public static uint lastClientTime;
    [HideInInspector]
    public static uint lastServerTime;

    /// <summary>
    /// Setting true starts a repeating CheckTomorrowResetTime call at once and then every 60
    /// seconds. The CancelInvoke before it means a second true restarts the timer instead of adding
    /// another one. Setting false only stops it. OnDestroy stops it as well.
    /// </summary>
    public bool ActiveTomorrowReset 
    {
        get { return mActiveTomorrowReset; }
        set
        {
            mActiveTomorrowReset = value;
            if(mActiveTomorrowReset)
            {
                CancelInvoke("CheckTomorrowResetTime");
                InvokeRepeating("CheckTomorrowResetTime", 0, 60);
            }
            else
            {
                CancelInvoke("CheckTomorrowResetTime");
            }
        }
    }
    private bool mActiveTomorrowReset = false; 

    /// <summary>
    /// Priority of the current pause, 0 when none is set. It is static, so PauseGame, ResumeGame
    /// and SetTimeScale share it across all callers.
    /// </summary>
    private static int pausePriority = 0; 
    /// <summary>
    /// Set in OnDestroy. After that, Instance no longer builds a new root and returns whatever
    /// mInstance holds, which OnDestroy has cleared.
    /// </summary>
    private static bool isQuit = false;
    /// <summary>
    /// The single root component. Instance sets it and OnDestroy clears it.
    /// </summary>
    private static  FGameRoot mInstance = null;
    [HideInInspector]
    public  CalsariaMgr calsariaMgr;

    public static bool HasInstance()
    {
        return mInstance != null;
    }
    /// <summary>
    /// Creates the root lazily: a new GameObject, this component, then Initialize. Unity runs Awake
    /// during AddComponent on an active object, so DontDestroyOnLoad is applied before Initialize
    /// builds any manager.
    /// </summary>
    public static FGameRoot Instance
    {
        get
        {
            if (!isQuit)
            {
                if (mInstance == null)
                {
                    GameObject go = new GameObject("_GameRoot");
                    mInstance = go.AddComponent<FGameRoot>();
                    mInstance.Initialize();
                }
            }
            return mInstance;
        }
    }


    /// <summary>
    /// Builds the managers in a fixed order. Managers added with AddComponent are components on
    /// this same GameObject, so they share its lifetime across scene loads. The rest are plain
    /// objects held only by these fields, except teamPVEMgr, which is taken from its own singleton.
    /// Most get InstanceInit right after creation; several components are added without it.
    /// </summary>
    private void Initialize()
    {
        if (initialized == false)
        {
            // These are global keywords, so every shader uses its Android variant and not its iOS
            // one.
            Shader.EnableKeyword ("ShaderForAndroid");
            Shader.DisableKeyword ("ShaderForIOS");
            //*****************************************************
            //FZeroIncomeMgr
            zeroIncomeMgr = gameObject.AddComponent<FZeroIncomeMgr>();
            zeroIncomeMgr.InstanceInit();

            //*****************************************************
            //FInputSystem
            inputSystem = gameObject.AddComponent<FInputSystem>();
            gcpConnection = gameObject.AddComponent<GCPConnection>();
            //*****************************************************
            //FResourceMgr
            resourceMgr = gameObject.AddComponent<FResourceMgr>();
            resourceMgr.InstanceInit();

            //*****************************************************
            //TableManager
            tableMgr = new FTableMgr();
            tableMgr.InstanceInit();

            //*****************************************************
            //FSectionMgr
            sectionMgr = gameObject.AddComponent<FSectionMgr>();
            sectionMgr.InstanceInit();

            //*****************************************************
            //TaskManager
            taskManager = gameObject.AddComponent<FTaskManager>();
            taskManager.InstanceInit();

            //*****************************************************
            //TaskManager
            taskSysMgr = gameObject.AddComponent<FTaskSysMgr>();
            taskSysMgr.InstanceInit();

            //*****************************************************
            //WelfareManager
            welfareMgr = gameObject.AddComponent<FWelfareMgr>();
            welfareMgr.InstanceInit();

            //*****************************************************
            //YearFestivalManager
            yearFestivalMgr = gameObject.AddComponent<FYearFestivalMgr>();
            yearFestivalMgr.InstanceInit();

            //*****************************************************
            //SpringFestivalManager
            springFestivalMgr = gameObject.AddComponent<FSpringFestivalMgr>();
            springFestivalMgr.InstanceInit();

            //*****************************************************
            //CompetitionManager
            competitionMgr = gameObject.AddComponent<FCompetitionMgr>();
            competitionMgr.InstanceInit();

            //*****************************************************
            //BountyMgr
            bountyMgr = gameObject.AddComponent<FBountyMgr>();
            bountyMgr.InstanceInit();

            //*****************************************************
            //AddressMgr
            userAddressMgr = gameObject.AddComponent<FUserAddressMgr>();
            userAddressMgr.InstanceInit();

            //*****************************************************
            //ReportMgr
            reportMgr = gameObject.AddComponent<FReportMgr>();
            reportMgr.InstanceInit();


            //*****************************************************
            //SettingMgr
            settingMgr = gameObject.AddComponent<FSettingMgr>();
            settingMgr.InstanceInit();


            //*****************************************************
            //AchievementMgr
            achieveMgr = gameObject.AddComponent<FAchievementMgr>();
            achieveMgr.InstanceInit();
			
            //*****************************************************
            //FMultiPVEConnectMgr
            multiPVEConnectMgr = gameObject.AddComponent<FMultiPVEConnectMgr>();
            multiPVEConnectMgr.InstanceInit();
		
            //*****************************************************
            //GambleMgr
            gamebleMgr = new FGambleMgr();
            gamebleMgr.InstanceInit();

            //**************************  
            //ExpeditionMgr  
            expeditionMgr = new FExpeditionMgr();  
            expeditionMgr.InstanceInit();

            //BookMgr
            bookMgr = gameObject.AddComponent<FBookMgr>();
            bookMgr.InstanceInit();

            //WeaponPlanMgr
            weaponPlanMgr = gameObject.AddComponent<FWeaponPlanMgr>();
            weaponPlanMgr.InstanceInit();

            //BusinessMgr
            businessMgr = gameObject.AddComponent<FBusinessMgr>();

            //RechargeMgr
            rechargeMgr = gameObject.AddComponent<FRechargeMgr>();
            rechargeMgr.InstanceInit();


            //*****************************************************
            //LoginMgr
            loginMgr = gameObject.AddComponent<FLoginMgr>();
            loginMgr.InstanceInit();

            //*****************************************************
            //FIDIPActiveMgr
            idipActiveMgr = new FIDIPActiveMgr();
            idipActiveMgr.InstanceInit();

            //*****************************************************
            //FIDIPTipsMgr
            idipTipsMgr = gameObject.AddComponent<FIDIPTipsMgr>();
            idipTipsMgr.InstanceInit();

            //LotteryMgr
            lotteryMgr = gameObject.AddComponent<FLotteryMgr>();
            lotteryMgr.InstanceInit();


            //*****************************************************
            //StorageDataMgr
            storageModule = new StorageModule();
            storageModule.InstanceInit();

            levelMgr = new FLevelMgr();
            levelMgr.InstanceInit();


            //FRoleManager
            roleDataManager = gameObject.AddComponent<FRoleManager>();
            roleDataManager.InstanceInit();
            
            lansquenetDataManager = gameObject.AddComponent<FLansquenetManager>();
            lansquenetDataManager.InstanceInit();


            matchGCPConnection = gameObject.AddComponent<FMatchGCPConnection>();
            matchGCPConnection.InstanceInit();



            amsManager = gameObject.AddComponent<AmsManager>();
            amsManager.InstanceInit();


			advManager = gameObject.AddComponent<FAdvManager>();
			advManager.InstanceInit();

            debugPanel = gameObject.AddComponent<FHUDDebug>();

            //TempCache
            if (gameObject.GetComponent<FTempCache>() == null)
            {
                tempCache = gameObject.AddComponent<FTempCache>();
            }

            FPopMsgMgr.TryLoadRes();
            //*****************************************************
            //MailManager
            mailManager = gameObject.AddComponent<FMailManager>();
            
            //FFriendSysManager
            friendSysManager = gameObject.AddComponent<FFriendSysManager>();


			//FForbidManager
			forbidManager = gameObject.AddComponent<FForbidManager>();

            //FRankManager
            rankManager = gameObject.AddComponent<FRankManager>();
	        
			channelManager = gameObject.AddComponent<FChannelManager>();
			
			shareManager= gameObject.AddComponent<FShareManager>();

            festivalManager = gameObject.AddComponent<FFestivalManager>();

            fLbsManager = gameObject.AddComponent<FLbsManager>();

            fTutorialManager = gameObject.AddComponent<FTutorialManager>();

            sysAccessController = gameObject.AddComponent<FSysAccessController>();
            if (sysAccessController != null)
            {
                sysAccessController.InstanceInit();
            }

            //FLevelGameEvents
            levelGameEvents = gameObject.AddComponent<FLevelGameEvents>();
            levelGameEvents.InstanceInit();

            //Template
            templateManager = gameObject.AddComponent<FTemplateManager>();
            templateManager.InstanceInit();

            ErrMsgManager = gameObject.AddComponent<FErrorMsg>();

            initialized = true;

            //Challenge
            if (gameObject.GetComponent<FChallengeManager>() == null)
            {
                challengeManager = gameObject.AddComponent<FChallengeManager>();
            }

            //FPushMsgManager
            pushMsgManager = gameObject.AddComponent<FPushMsgManager>();

			pvpofflineMangager = gameObject.AddComponent<FPVPOfflineManager>();

            //FPopUIMgr
            popUIMgr = new FPopUIMgr();
            popUIMgr.InstanceInit();

            popInnerUIMgr = new FPopInnerUIMgr();
            popInnerUIMgr.InstanceInit();

            // Not created here. The field takes whatever FTeamPVEMgr.Instance returns at this
            // moment.
            teamPVEMgr = FTeamPVEMgr.Instance;

			guildManager = gameObject.AddComponent<FGuildManager>();

            treasCodeManager = gameObject.AddComponent<FTreasureCodeManager>();

            chatMgr = new FChatMgr();
            chatMgr.InstanceInit();

            MemoryWarningHandler = gameObject.AddComponent<MemoryWarningHandler>();

            challengeNewMgr = gameObject.AddComponent<FChallengeNewManager>();

            haulBackMgr = new FHualBackMgr();
            haulBackMgr.InstanceInit();

            titleManager = gameObject.AddComponent<FTitleManager>();
            titleManager.InstanceInit();

            alarmMgr = gameObject.AddComponent<FAlarmMgr>();
            alarmMgr.InstanceInit();

            storeTipsMgr = new FStoreTipsMgr(); 

            calsariaMgr = new CalsariaMgr();
            calsariaMgr.InstanceInit();
        }
    }

    /// <summary>
    /// Runs inside AddComponent in Instance, before Initialize. DontDestroyOnLoad keeps the root
    /// and all its manager components alive through Application.LoadLevel calls, such as the move
    /// to the login scene.
    /// </summary>
    private void Awake()
    {
        FStudioLogo.EnableInput();
        DontDestroyOnLoad(gameObject);
        FFileLogger.CheckInit();
    }

    /// <summary>
    /// Start runs later, before the first Update. The two registrations send key input and camera
    /// shake events to OnFireEvent.
    /// </summary>
    private void Start()
    {
        FSystemSetting.SetTargetFrameRate(30);
        rootEventDispatcher.AttachListenerNow(this, FEventDefine.KEY_CODE_KEY_INPUT);
        rootEventDispatcher.AttachListenerNow(this, FEventDefine.ON_CAMERA_SHAKE);
    }

    // Update is called once per frame
    private void  Update()
    {
        // The dispatcher is stepped before the four singletons. Each singleton is skipped while
        // its Instance is null.
        if (rootEventDispatcher != null)
        {
            rootEventDispatcher.UpdateTree();
            rootEventDispatcher.DispatchEvent();
        }

        if (FNetMsgManager.Instance != null)
        {
            FNetMsgManager.Instance.Update();
        }
        if (FMatchMsgManager.Instance !=null)
        {
            FMatchMsgManager.Instance.Update();
        }
        if (FTeamPVEMgr.Instance != null)
        {
            FTeamPVEMgr.Instance.Update();
        }
        if (FPVPManger.Instance != null)
        {
            FPVPManger.Instance.Update();
        }
    }

    /// <summary>
    /// Every scene load calls ResumeGame(2), the Platform priority, so any pause of priority 2 or
    /// lower ends and Time.timeScale returns to 1. The current graphic level is then applied again
    /// by setting it to its own value.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        ResumeGame(2);

        FSystemSetting.SetGraphicLevel(FSystemSetting.GetGraphicLevel());
    }

    /// <summary>
    /// Stops the daily reset timer. It also sets isQuit, so a later read of Instance during
    /// shutdown returns null instead of creating a new root.
    /// </summary>
    private void OnDestroy()
    {
        if (expeditionMgr != null)
        {
            expeditionMgr.DeInit();
        }
        CancelInvoke("CheckTomorrowResetTime");
        isQuit = true;
        mInstance = null;
    }

    #region IEventListener
    /// <summary>
    /// Empty: the listeners are attached directly in Start with AttachListenerNow.
    /// </summary>
    public virtual void AttachEvent()
    {
    }

    public virtual void DetachEvent()
    {
    }

    /// <summary>
    /// Handles the two keys attached in Start and returns false for every key.
    /// </summary>
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch(key)
        {
            case FEventDefine.KEY_CODE_KEY_INPUT:
                {
					KeyCodeEvent keyCode= param1 as KeyCodeEvent;

                    // Unity reports the Android back key as KeyCode.Escape. In PVP and team PVE
                    // modes the back chain is skipped, so the key only writes the debug log there.
                    if (keyCode.keyCode == KeyCode.Escape)
                    {
                        string a = "------Debug Info------\n";
                        Log.Debug(a);

                        if (!FGlobalMiscData.Instance.IsPVPMode() && !FGlobalMiscData.Instance.IsTeamPVEMode())
                        {
                            handleAndroidBackButton();
                        }
                    }
                    break;
                }
            case FEventDefine.ON_CAMERA_SHAKE:
                CameraMoveEvent moveEvent = param1 as CameraMoveEvent;
                if (moveEvent != null)
                {
                    // Shows a tip only when param2 is a nonzero int. For example, param2 = 3 is
                    // formatted into the text taken from moveEvent. A value of 0, null or a
                    // non-int shows nothing.
                    if (param2 != null && param2 is int)
                    {
                        int param = (int)param2;
                        if (param != 0)
                        {
                            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, StringHelper.Formats(moveEvent.ToString(), param.ToString()), 2);
                        }
                    }

                }
                break;
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// Every event gets priority 0 from this listener.
    /// </summary>
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion

    /// <summary>
    /// Also the OK/No callback of the exit prompt in handleAndroidBackButton. Application.Quit does
    /// not end this call. Even with quit = true, the priority-1 resume and the LOADING_START_BACK
    /// event still run.
    /// </summary>
    public void QuitGame(bool quit)
    {
        if (quit)
        {
            Application.Quit();
        }

        ResumeGame(1);

        rootEventDispatcher.FireSynchorEvent(FEventDefine.LOADING_START_BACK, null);
    }

    /// <summary>
    /// Releases inactive UI draw calls, then unloads unused assets, then forces a full managed
    /// collection, in that order.
    /// </summary>
    public static void GC()
    {
        UIDrawCall.ReleaseInactive();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Lighter variant: unloads unused assets only when FSystemSetting reports low memory, and
    /// never forces a collection.
    /// </summary>
    public static void UnloadUnusedAssets()
    {
        if (FSystemSetting.IsLowMemory() == true)
        {
            Resources.UnloadUnusedAssets();
        }
    }

    //暂停或者恢复游戏逻辑
	public static void PauseGame(int priority = 0)
    {
	    // A pause below the current priority is ignored; an equal or higher one replaces it. For
	    // example, after PauseGame(1), PauseGame(0) does nothing, while PauseGame(2) raises the
	    // priority to 2. A priority-0 pause still stops time but leaves pausePriority at 0, so
	    // SetTimeScale can change the scale afterwards.
	    if (priority < pausePriority)
	        return;

        Time.timeScale = 0;
        pausePriority = priority;
	    FGlobalMiscData.Instance.OnGamePause();

        // The event fires after Time.timeScale and the priority are set, so listeners see the
        // paused state.
        rootEventDispatcher.FireSynchorEvent(LogicCoreEventDefs.Game_Pause_Event, null);
    }

	public static void ResumeGame(int priority = 0)
    {
	    // A resume below the current priority is ignored. For example, after PauseGame(2), the
	    // ResumeGame(1) in QuitGame leaves time stopped, while the ResumeGame(2) on a scene load
	    // ends the pause. Any resume that passes sets the priority back to 0, whatever it was.
	    if (priority < pausePriority)
            return;

        pausePriority = 0;
        Time.timeScale = 1;

        // Runs after timeScale is back at 1 and before listeners get the resume event.
        FGlobalMiscData.Instance.CalcuPauseTime();

        rootEventDispatcher.FireSynchorEvent(LogicCoreEventDefs.Game_Resume_Event, null);
	}

    public static void SetTimeScale(float timeScale)
    {
        
        // Scale changes are dropped while a pause of priority above 0 is active, so they cannot
        // undo it. The requested scale is not stored, so a later ResumeGame restores 1, not the
        // last requested value.
        if (pausePriority > 0)
            return;

        Time.timeScale = timeScale;
    }
    #region 切回登录界面

    //由前线切到登录界面
    public void ExitToLevelLogin()
    {
        // Sets isMSDKReLogin first. Then it logs out, clears user data, marks the player logged
        // out, tells the message manager and closes the connection. After that it hides any popup
        // and loads the login scene, whose load runs OnLevelWasLoaded and ends pauses up to
        // priority 2.
        FGlobalMiscData.Instance.isMSDKReLogin = true;
        MSDK.Instance.logout();
        MSDKUserMgr.Instance.ClearUserInfos();
        FGlobalMiscData.Instance.isLogin = false;
        FNetMsgManager.Instance.OnLogout();
        gcpConnection.CloseConnection();

        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
        Application.LoadLevel("Level_Login");
    }

    /// <summary>
    /// Confirmation callback: quits only when the user confirmed; a refusal does nothing.
    /// </summary>
    public void CallBackQuitGame(bool isConfirmed)
    {
        if (isConfirmed)
        {
            Application.Quit();
        }
    }

    public void CallBackToMainPage(bool isConfirmed)
    {
        if (isConfirmed)
        {
            // Outside the in-game state the front-end state machine is reset. Inside a running
            // game, ExitGameInner is called instead.
            if(FGlobalMiscData.Instance.gameState != JalvoLiaState.GameInner)
            {
                FFEStateManager.Instance.ResetState();
            }
            else
            {
                FGlobalMiscData.Instance.ExitGameInner();
            }
        }
    }

    public void ExitToLevelLoginForSwtichUser()
    {
        // Same steps in the same order as ExitToLevelLogin. The only difference is that this flag,
        // isMSDKSwitchUser, is set first.
        FGlobalMiscData.Instance.isMSDKSwitchUser = true;
        MSDK.Instance.logout();
        MSDKUserMgr.Instance.ClearUserInfos();
        FGlobalMiscData.Instance.isLogin = false;
        FNetMsgManager.Instance.OnLogout();
        gcpConnection.CloseConnection();

        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
        Application.LoadLevel("Level_Login");
    }
    #endregion
    /// <summary>
    /// Mirrors the last flag passed to OnApplicationPause. It is not updated while team PVE mode
    /// handles the pause on its own.
    /// </summary>
    public bool IsPause
    {
        get
        {
            return mIsPause;
        }
    }
    private bool mIsPause;
    /// <summary>
    /// True only while AwakeFromPauseCo is firing its two events.
    /// </summary>
    private bool mAwakingRuning = false;
    /// <summary>
    /// Real time of the last pause in team PVE mode. On resume it is used to measure how long the
    /// app was away.
    /// </summary>
    private float startPauseTime;
    /// <summary>
    /// Seconds of real time. In team PVE mode with the short-time flag on, a background stay of
    /// this length or less does not drop the match.
    /// </summary>
    private float minPauseDeltaTime = 3f;
    void OnApplicationPause(bool pause)
    {
        // Unity calls this with true when the app goes to the background and false when it
        // returns.
        FFileLogger.Important(string.Format("OnApplicationPause Start: {0}, {1}", Time.realtimeSinceStartup, pause));
        // Team PVE mode handles the pause on its own and returns early. None of the general pause
        // events fire and mIsPause keeps its old value.
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            if (pause)
            {
                startPauseTime = Time.realtimeSinceStartup;
            }
            else
            {

                // Example: paused at real time 100.0 and resumed at 102.5 gives 2.5. With
                // USE_TEAM_PVE_NOT_RECONN_IN_SHORT_TIME on, that is not above 3, so Running is
                // false and the match stays connected. Resumed at 104.0 gives 4.0, which
                // disconnects. With the flag off, every resume counts.
                float deltaTime = Time.realtimeSinceStartup - startPauseTime;
                bool Running = true;
                if (FGameManager.USE_TEAM_PVE_NOT_RECONN_IN_SHORT_TIME)
                {
                    if (deltaTime > minPauseDeltaTime)
                    {
                        Running = true;
                    }
                    else
                    {
                        Running = false;
                    }
                }
                // Disconnects only when the player is in a running match, a match connection
                // exists and the game has not ended. The popup shown after clearing the others has
                // an OK button that calls QuitToFrontEndAndReconnect.
                if (Running && FPVPManger.Instance != null
                    && FPVPManger.Instance.PlayerState == EMatchPlayerState.MATCH_PLAYER_STATE_INGAME
                    && FMatchGCPConnection.Instance != null
                    && !FGlobalMiscData.Instance.bGameEnd)
                {
                    FPVPManger.Instance.JoinManager.DisconnectPVPServer();
                    FPopMsgMgr.Instance.ClearAll();
                    FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700032), POPMSG_TYPE.OK, string.Empty, QuitToFrontEndAndReconnect);
                    FFileLogger.Log("OnApplicationPause IsTeamPVEMode,DisconnectPVPServer, deltaTime=" + deltaTime);
                }
            }
            return;
        }
        mIsPause = pause;
        if (mIsPause == false)
        {
            // StartCoroutine runs AwakeFromPauseCo up to its first yield immediately. So
            // NETWORK_RECONNECT and GAME_BACKGROUND fire before APPLICATION_RESUME.
            StartCoroutine(AwakeFromPauseCo());
            rootEventDispatcher.FireSynchorEvent(LogicCoreEventDefs.APPLICATION_RESUME, null);
        }
        else
        {
            // Stops a wake-up still in progress before the pause is announced.
            if (mAwakingRuning)
            {
                StopCoroutine("AwakeFromPauseCo");
                mAwakingRuning = false;
            }
            rootEventDispatcher.FireSynchorEvent(LogicCoreEventDefs.APPLICATION_PAUSE, null);
            FGlobalMiscData.Instance.OnGamePause();
            FFileLogger.Important(string.Format("OnApplicationPause End: {0}, {1}", Time.realtimeSinceStartup, pause));
        }
    }

    public void QuitToFrontEndAndReconnect(bool isConfirmed)
    {
        // OK callback of the disconnect popup. Nothing happens if the user refused or no PVP game
        // is in progress.
        if (!isConfirmed)
            return;

        if (!FPVPManger.Instance.IsInPVPGame())
            return;
        
        // In team PVE the popup-end flag is cleared and a reconnect request with argument 2 is
        // sent. Both happen before ExitGameInner leaves the game.
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            FFileLogger.Log("FGameRoot::QuitToFrontEndAndReconnect() set FMultiPVEConnectMgr.Instance.handlePopUIEnd to false");
            FMultiPVEConnectMgr.Instance.handlePopUIEnd = false;
            FMultiPVEConnectMgr.Instance.HandleReConnectMultiPveReq(2);
        }
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }

    IEnumerator AwakeFromPauseCo()
    {
        
        // FUsingHelper sets mAwakingRuning when it is created and clears it on Dispose. The flag
        // is true only while the two events fire, and it is cleared even if a listener throws. The
        // coroutine then waits one frame and ends.
        using (new FUsingHelper(() =>
        {
            mAwakingRuning = true;
        }, ()=>
        {
            mAwakingRuning = false;
        }))
        {
            rootEventDispatcher.FireSynchorEvent(FEventDefine.NETWORK_RECONNECT, null);
            rootEventDispatcher.FireSynchorEvent(FEventDefine.GAME_BACKGROUND, null);
        }
        yield return null;
    }
    public void CheckTomorrowResetTime()
    {
        DateTime fresh = DateTime.MinValue;
        // Treats NowServerTime as seconds after 1970-01-01, takes 30 seconds off and converts the
        // result to local time. Example: at 05:00:20 the check reads 04:59:50 and does nothing.
        // The next run, a minute later, reads 05:00:50 and fires. Because runs are 60 seconds
        // apart, normally one run lands in each matching minute.
        fresh = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1 , 0, 0, 0)).AddSeconds(FGlobalPlayerData.Instance.NowServerTime-30);
        // At 05:00 it sends requests through the login, lottery and task managers. Each manager is
        // skipped if it is missing.
        if (fresh.Hour == 5 && fresh.Minute == 0)
        {
            FFileLogger.Log("[FGameRoot]:CheckTomorrowResetTime(05:00) Reset time OK! Request Update Info");

            if (loginMgr)
            {
                loginMgr.HandleMonthSignCfgInfo();
                loginMgr.HandleMonthSigingInfo();
            }
            if (lotteryMgr)
            {
                lotteryMgr.HandleLorrteyCfgInfoReq();
            }

            if (taskSysMgr)
            {
                taskSysMgr.HandleTaskReq();
                taskSysMgr.HandleOlderGoalReq();
            }
        }

        // At 00:00 it requests the one activity type named below from idipActiveMgr, if that
        // manager exists.
        if (fresh.Hour == 0 && fresh.Minute == 0)
        {
            FFileLogger.Log("[FGameRoot]:CheckTomorrowResetTime(00:00) Reset time OK! Request Update Info");
            if (idipActiveMgr != null)
            { 
                idipActiveMgr.HandleActityReq(protocol.WFActivityType.WFACTIVITY_3366PORTAL);
            }
        }
    }
    public void onReceiveMemoryWarning(string value)
    {
        FFileLogger.Log("FGameRoot onReceiveMemoryWarning: "+ value);
        // Only the text before the first ';' is passed on; for example, "low;42" forwards "low".
        // Null or empty input is only logged.
        if (!string.IsNullOrEmpty(value))
        {
            string[] values = value.Split(';');
            if (values.Length != 0)
            {
                this.MemoryWarningHandler.OnReceiveMemoryWarning(values[0]);
            }
        }
    }
    /// <summary>
    /// True when the weapon quality popup or any of five FPopMsgMgr elements is active in the
    /// hierarchy. handleAndroidBackButton checks this first, so a popup is dismissed before any
    /// panel is closed.
    /// </summary>
    public bool isPopOn()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.weaponUIPopUpQuality != null && FFrontEndHUD.Instance.weaponUIPopUpQuality.gameObject.activeInHierarchy)
            return true;

        return FPopMsgMgr.Instance.popMsgBox.gameObject.activeInHierarchy
                    || FPopMsgMgr.Instance.popItemTips.gameObject.activeInHierarchy
                    || FPopMsgMgr.Instance.popPowerBox.gameObject.activeInHierarchy
                    || FPopMsgMgr.Instance.popTips.gameObject.activeInHierarchy
                    || FPopMsgMgr.Instance.popWait.gameObject.activeInHierarchy;

    }
    public bool isDialog()
    {
        // Calls Close on the guild dialog manager whenever it exists, whether or not a part was
        // open. The return value is the open state read before that close.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.GuildDialogManager != null)
        {
            bool isOpen = (FFrontEndHUD.Instance.GuildDialogManager.giftPanel.gameObject.activeInHierarchy ||
                   FFrontEndHUD.Instance.GuildDialogManager.DialogApply.gameObject.activeInHierarchy ||
                   FFrontEndHUD.Instance.GuildDialogManager.DialogRank.gameObject.activeInHierarchy ||
                   FFrontEndHUD.Instance.GuildDialogManager.DialogRule.gameObject.activeInHierarchy ||
                   FFrontEndHUD.Instance.GuildDialogManager.DialogSetting.gameObject.activeInHierarchy);
            
            FFrontEndHUD.Instance.GuildDialogManager.Close();
            return isOpen;
        }
        return false;
    }

    /// <summary>
    /// Handles the back key as an ordered chain where the first matching case acts and returns, so
    /// earlier checks win over later ones. Popups come first, then guild dialogs, then two states
    /// where back does nothing: the share lottery panel and the tutorial. Next come the close
    /// buttons of specific panels, and last the front-end and battle fallbacks.
    /// </summary>
    public virtual void handleAndroidBackButton()
    {
        if (isPopOn())
        {
            GMSDKUtility.logLime("FGameRoot", "handleAndroidBackButton", "发现popup，dismiss popup");
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
            return;
        }
        if (isDialog())
        {
            FFEStateManager.Instance.ExitState();
            return;
        }

        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.shareLotteryGunPanel != null && FFrontEndHUD.Instance.shareLotteryGunPanel.isActiveAndEnabled)
        {
            return;
        }
        if (FTutorialManager.Instance != null && FTutorialManager.Instance.IsIntutorial())
        {
            return;
        }

        // GameObject.Find returns only active objects, so a found path means that close button is
        // showing. Its panel is then closed through the panel's own method.
        GameObject ClosebtnObj = GameObject.Find("UI Root/_UICamera/FChannelPanel/BtnBack");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.channelPanel.OnBackClick();
            return;
        }

        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FUIMonthAwardPanel/DialogFrame/Closebutton");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.uiMonthAwardPanel.ClosePanel();
            return;
        }

        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FActivePanel/CloseBtn");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.ActivePanel.OnCloseBtnClicked();
            return;
        }

        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FBuyGoldPanel/BuyGoldInner/BtnCancel");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.buyGoldPanel.Hide();
            return;
        }
        
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/TplayNews(Clone)/Bt_close");
        if (ClosebtnObj != null)
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayNewsClose", this);
            return;
        }

        ClosebtnObj = GameObject.Find("UI Root/_UICamera/TPlayPopNews(Clone)/Anchor/Button_next");
        if (ClosebtnObj != null)
        {
            ClosebtnObj.SendMessageUpwards("showNextNews", string.Empty, SendMessageOptions.RequireReceiver);
            return;
        }


        #region （炫耀界面）
        
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FShareInterfacePanel/BottomButtonGroup/Closebtn");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.shareInterfacePanel.ClickClose(ClosebtnObj);
            return;
        }
        #endregion
        #region （武器对比界面）
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FUIWeaponCompare/BtnClose");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.weaponCompare.HideWeaponCompare();
            return;
        }
        #endregion
        #region 仓库界面
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FUIStorageDialogMgr/DialogConfig/BtnClose");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.uiStorageDialog.DialogConfig.OnBtnCloseClick();
            return;
        }
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/UIWeaponUpgradePre/UIPopWeaponSale/Botom/BtnSaleCancel");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.weaponUIUpgradePre.popWeaponSale.OnHidePopWeaponSale();
            return;
        }
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FUIStorageDialogMgr/DialogPropsDetail/CloseButton");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.uiStorageDialog.CloseDialog();
            return;
        }
        #endregion

        #region 聊天界面
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FChatPanel/ChatView/BtnClose");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.ChatPanel.Hide();
            return;
        }
        #endregion

        #region 挑战模式商店
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FChallengeStorePanel/ShopInner/PropDetail/ConsumDetail/BaseInfo/BG/Close");
        if (ClosebtnObj != null)
        {
            // If the close button exists but neither the weekly nor the daily view is active,
            // nothing returns here and the chain moves on to the next checks.
            if (FFrontEndHUD.Instance.storeChlgPanel.weeklyView != null && FFrontEndHUD.Instance.storeChlgPanel.weeklyView.isActiveAndEnabled)
            {
                FFrontEndHUD.Instance.storeChlgPanel.weeklyView.consumDetail.Hide();
                return;
            }
            else if (FFrontEndHUD.Instance.storeChlgPanel.daylyView != null && FFrontEndHUD.Instance.storeChlgPanel.daylyView.isActiveAndEnabled)
            {
                FFrontEndHUD.Instance.storeChlgPanel.daylyView.consumDetail.Hide();
                return;
            }
        }
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FChallengeStorePanel/ShopInner/EnsureRefresh/BaseInfo/BtnCancel");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.storeChlgPanel.enSureRefreshView.Hide();
            return;
        }
        #endregion

        #region pvp商店
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FPVPStorePanel/ShopInner/EnsureRefresh/BaseInfo/BtnCancel");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.storePVPPanel.enSureRefreshView.Hide();
            return;
        }
        #endregion

        #region PVE组队 战报界面
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FPVETeamAwards/Awards/BtnClose");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.PveTeamAwards.Hide();
            return;
        }
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FPVPMatchingLayer/BottomContainer/BtnCancel");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.PVPMatchingLayer.OnClickCanel();
            return;
        }
        #endregion

        #region 武器碎片详细界面
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FUIStorageDialogMgr/DialogPartsDetail/CloseButton");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.uiStorageDialog.CloseDialog();
            return;
        }
        #endregion

        #region 邀请好友界面
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FUIPVPInviteFriendPanel/BtnClose");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.PVPInviteFriendPanel.OnClickClose();
            return;
        }
        #endregion

        #region 好友排行榜界面
        ClosebtnObj = GameObject.Find("UI Root/_UICamera/FLevelFriends/Friends/BtnClose");
        if (ClosebtnObj != null)
        {
            FFrontEndHUD.Instance.LevelFriends.Hide();
            return;
        }
        #endregion

        // Front-end fallback. While the story panel is active, back does nothing. Otherwise a
        // visible return button goes back, and without one the exit prompt opens with QuitGame as
        // its callback, which receives the user's choice.
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.leftTopPanel != null)
        {
            if (FFrontEndHUD.Instance.storyPanel != null && FFrontEndHUD.Instance.storyPanel.isActiveAndEnabled)
            {
            }
            else if (FFrontEndHUD.Instance.leftTopPanel.btnReturn.activeSelf)
            {
                GMSDKUtility.logLime("FGameRoot", "handleAndroidBackButton", "发现返回按钮，返回主界面");
                FFrontEndHUD.Instance.leftTopPanel.OnReturn();
            }
            else
            {
                GMSDKUtility.logLime("FGameRoot", "handleAndroidBackButton", "未发现返回按钮，显示退出游戏弹出框");
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(155), POPMSG_TYPE.OK_NO, string.Empty, QuitGame);
            }
        }
        else if (FPlayerController.Instance && FPlayerController.Instance.myHUD && FPlayerController.Instance.myHUD.gamePause != null
            && FPlayerController.Instance.myHUD.gamePause.gameObject.activeInHierarchy)
        {
            // In battle the open pause menu gets the back press first. Only when it is closed does
            // a visible pause button pause the battle.
            GMSDKUtility.logLime("FGameRoot", "handleAndroidBackButton", "战斗场景中暂停，返回战斗");
            FPlayerController.Instance.myHUD.gamePause.onAndroidBackButtonClicked();
        }
        else if (FPlayerController.Instance &&  FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.obleRoUIRoot != null 
            && FPlayerController.Instance.myHUD.obleRoUIRoot.ButtonPause != null && FPlayerController.Instance.myHUD.obleRoUIRoot.ButtonPause.gameObject.activeInHierarchy)
        {
            GMSDKUtility.logLime("FGameRoot", "handleAndroidBackButton", "战斗场景中，暂停战斗");
            FPlayerController.Instance.OnClickPause();
        }
        else if (FPlayerController.Instance && FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.shareInterface != null
            && FPlayerController.Instance.myHUD.shareInterface.gameObject.activeInHierarchy)
        {
            GMSDKUtility.logLime("FGameRoot", "handleAndroidBackButton", "破纪录炫耀下");
            FPlayerController.Instance.myHUD.shareInterface.Hide();
        }
        else if (FPlayerController.Instance && FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.fightFailChlg != null
            && FPlayerController.Instance.myHUD.fightFailChlg.gameObject.activeInHierarchy)
        {
            // Without btnReturn the fail screen takes no action and the chain ends.
            if (FPlayerController.Instance.myHUD.fightFailChlg.btnReturn != null)
            {
                GMSDKUtility.logLime("FGameRoot", "handleAndroidBackButton", "挑战结算");
                FPlayerController.Instance.myHUD.fightFailChlg.OnReturn();
            }
        }
        else if (FPlayerController.Instance && FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.pvpResultUI != null
            && FPlayerController.Instance.myHUD.pvpResultUI.gameObject.activeInHierarchy)
        {
            GMSDKUtility.logLime("FGameRoot", "handleAndroidBackButton", "pvp结果页面");
            FPlayerController.Instance.myHUD.pvpResultUI.OnClickOK();
        }
    }
/// <summary>
/// Runs one delegate when constructed and another on Dispose, for use in a using block. Either
/// delegate may be null and is then skipped.
/// </summary>
public class FUsingHelper : IDisposable
{
    DVoid mOnDispose;
    public FUsingHelper(DVoid onCreate, DVoid onDispose)
    { 
        if(onCreate != null)
        {
            onCreate();	
        }
        // Only stored here. Dispose runs it again each time Dispose is called.
        mOnDispose = onDispose;
    }

    public void Dispose()
    {
        if(mOnDispose != null)
        {
            mOnDispose();
        }
    }
}
    /// <summary>
    /// Callback type with no parameters and no return value, used by FUsingHelper.
    /// </summary>
    public delegate void DVoid();
}
