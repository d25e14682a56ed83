/*
 * Builds the player's in-level setup when a level scene starts, and holds the section and
 * sub-level data it draws on. On Awake, FPlayerPrefabLoader copies the free-move flag and runs
 * Load, which adds the game manager, camera, UI root, tutorials, avatar-driven player controller
 * and extra cameras as named children of its own transform; if an FInGameCinema is in the scene,
 * it then deactivates itself and the controller until Run is called. FSectionMgr turns the section
 * and sub-level tables into FSection and FSubLevel objects keyed by ID, where a sub-level ID is
 * the section ID times 1000 plus a one-based position. It also tracks the current section and
 * sub-level that Load reads to pick the camera. FPlayerReportMgr sends single-count record reports
 * to the server, and FTempCache keeps one FTempItem per key and drops timed items once they
 * expire.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class FPlayerPrefabLoader : MonoBehaviour 
{
    /// <summary>
    /// Copied from FGlobalMiscData in Awake. It decides the camera choice, the free-move avatar
    /// config and whether the free-move tutorial runs.
    /// </summary>
    public bool isFreeMoveMode = false;

	/// <summary>
	/// The player controller instance. OnEquipRoleAvatar sets it first, and Load falls back to the
	/// default player prefab only while it is still null. Run reactivates it after a cinema.
	/// </summary>
	private GameObject controllerObj;
    /// <summary>
    /// Set only when Load creates the UI root itself. It stays null if the scene already had an
    /// ObleRoUIRoot child, and LoadReportInGamePanel and ActiveUIRoot then do nothing useful.
    /// </summary>
    private GameObject uiRoot;

	public string UIRootName = "ObleRoUIRoot";		//GFxÈ«¾ÖUI¸ù½Úµã
	public string CameraName = "DefaultCamera";		//	Ä¬ÈÏ³¡¾°Õâ¸öÃ»ÓÃ£¬µ±Ç°¹Ø¿¨µÄÏà»úÈÎÎñÐèÒªÔÚµ±Ç°¹Ø¿¨µÄÊý¾ÝÖÐÅäÖÃÏà¹ØÏà»ú
	public string PlayerName = "DefaultCharacter";	//	Ä¬ÈÏ½ÇÉ«£¬Ä¬ÈÏÃ»ÓÃ£¬ÕâÀïÊÇ¹Ì¶¨ÖµPlayerController
	public string GameManagerName = "GameManager";
	public string TutorialPrefabName = "Tutorial";	// ÒýµºµÄprefab

    /// <summary>
    /// Cleared in OnDestroy so a destroyed loader is not handed out.
    /// </summary>
    static FPlayerPrefabLoader _instance = null;
	/// <summary>
	/// µ¥ÀýÖ¸Õë
	/// </summary>
	/// <value>The instance.</value>
	public static FPlayerPrefabLoader Instance { get { return _instance; } }

    /// <summary>
    /// The instance is assigned only after Load returns, so anything that reads Instance during
    /// Load still sees the earlier value, or null.
    /// </summary>
    void Awake()
    {
        FInGameCinema gameCinema = FindObjectOfType<FInGameCinema>();
        // isFreeMoveMode is copied from global data before Load, so Load sees the current mode.
        isFreeMoveMode = FGlobalMiscData.Instance.isFreeMoveMode;
        if(gameCinema != null)
        {
            Load(true);
        }
        else
        {
            Load(false);
        }
        _instance = this;

    }
    
    /// <summary>
    /// Drops the references so the static Instance no longer points at this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        controllerObj = null;
        uiRoot = null;
        _instance = null;

    }
    /// <summary>
    /// Each load goes through LoadPlayerPrefab, which makes a named child and skips a name that
    /// already exists. Calling Load again therefore does not duplicate children, but it returns
    /// null for them.
    /// </summary>
    public void Load(bool hasGameCinema)
    {
        FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FSectionMgr.Instance.GetCurSublevel());
        // The current section ID is passed as the load parameter after division by 1000, e.g.
        // section 4001 gives 4 and section 12 gives 0.
        int cameraID = FSectionMgr.Instance.GetCurSecion();

		LoadPlayerPrefab(FDefaultValues.Instance.GetString(GameManagerName), "GameManager");

        // Camera choice order: free-move mode always takes the default camera; otherwise a known
        // sub-level outside PVP uses its own cameraPath from the section prefabs; any other case
        // falls back to the default camera.
        if (isFreeMoveMode)
        {
            LoadPlayerPrefab(FDefaultValues.Instance.GetString(CameraName), "DefaultCamera");
        }
        else if (sublevel != null && !FGlobalMiscData.Instance.IsPVPMode())	 // ÓÃ¹Ø¿¨Ö¸¶¨µÄÏà»ú
        {
            LoadPlayerPrefab(sublevel.cameraPath, "DefaultCamera", ELoadResType.Section_Prefab, cameraID / 1000);
        }
        else    // Ä¬ÈÏÏà»ú
        {
            LoadPlayerPrefab(FDefaultValues.Instance.GetString(CameraName), "DefaultCamera");	
        } 
		
		// UIÅäÖÃÔÚ³¡¾°ÖÐ²»±»Êý¾Ý¿ØÖÆ
        if (transform.FindChild("ObleRoUIRoot") == null)
		{
            // Fixed-PVP swaps the prefab key, but the child is still named ObleRoUIRoot so the
            // presence check above keeps working.
            if(FGlobalMiscData.Instance.IsFixPVP())
                UIRootName = "ObleRoUIRootFixPVP";

            uiRoot = LoadPlayerPrefab(FDefaultValues.Instance.GetString(UIRootName), "ObleRoUIRoot", ELoadResType.UI_InGame);
            if(uiRoot != null)
            {
                //如果是UIInGame，预先下沉100m处，用于给动态模糊后的底部ui作为效果，避免过早打开且UIInGame的更新也被延后
                Vector3 pos = uiRoot.transform.position;
                pos.y -= 100.0f;
                uiRoot.transform.position = pos;

                // The FPS control is switched on only when a UI root was actually created here.
                FPSPlayerControl ctrl = GetComponent<FPSPlayerControl>();
                if(ctrl != null)
                {
                    ctrl.enabled = true;
                }
            }

            // 播放开场cutscene的时候，Ö¸Òýµã¡¢ÑªÌõ¡¢Technical areaÌáÊ¾½çÃæ
			// µÈµÈ¶¼ÒÑ²»ÔÙÐè¸üÐÂ£¬ËùÒÔ³õÊ¼»¯²ÎÊý×îºóÒ»¸öÉèÎªfalse
            if(hasGameCinema)
            {
                //´ò¿ªÓÐcutscene¹Ø¿¨µÄÊ±ºò£¬UIÒª°×¿ª´ý×ÓÃ»ÊÕ²»µô£¬ÏÖÔÚ¼ÓÒ»¸öÔÚÕâÀïÔç¿ª±ÕµÄ´¦Àí
                GameObject maskGo = GameObject.Find("Mask");
                if(maskGo != null)
                {
                    maskGo.SetActive(false);
                }
            }

            
		}

        // Öð²½Òýµº
        if (FGlobalMiscData.TutorialStatus == TutorialStatus.PROCESSING)
        {
            // The tutorial prefab is added only while the tutorial status is PROCESSING. The skill
            // and free-move tutorials below carry their own conditions.
            LoadPlayerPrefab(FDefaultValues.Instance.GetString(TutorialPrefabName), "Tutorial");
        }
        LoadUseLansSkillTutorial();
        RunFreeMoveTutorial();

		// ¼ÓÔØÍæ¼ÒÄ¬ÈÏ½ÇÉ«£¨Î´×°±¸Avatar×°±¸Ê±×°±¸Ä¬ÈÏAvatarID£©
		// ÕâÀï²»ÔÙÓÃFGM194²éÕÒÍæ¼Òµ±Ç°×°±¸µÄAvatarID£¬·ÀÖ¹ÓÃ»§×°±¸HelloKitty½ÇÉ«²¢ÇÒ×¼±¸½øÈë¹Ø¿¨µÄÊ±ºò£¬´Ë·½·¨ÒÑ¾­Ê§Ð§ÁË
		// ÑÝ¼¼³¡Ä£Ê½ ³¡¾°ºí¿ñ 
		int characterId = StorageModule.Instance.GetMainRoleGID();
        // In observer mode the observed player's avatar is used. Otherwise 0 makes
        // OnEquipRoleAvatar pick the equipped skin or the default avatar.
        if (FPVPManger.Instance.IsObMode())
        {
            OnEquipRoleAvatar(FPVPManger.Instance.GetObserverAvaterId());
        }
        else
        {
            OnEquipRoleAvatar(0);
        }

		// Íæ¼Ò½ÇÉ«
		if(controllerObj == null)
        {
            // Fallback for when OnEquipRoleAvatar returned before creating a controller, for
            // example when the avatar config is missing.
            controllerObj = LoadPlayerPrefab(FDefaultValues.Instance.GetString("DefaultPlayerPrefab"), PlayerName);
        }

        // 挑战模式，打开游戏时，战斗还没有开始的时候，需要将UIRoot隐藏
        if(FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if(FChallengeNewManager.Is_Show_Level_Result_When_Loading && FChallengeNewManager.Instance.NeedHideGameUI )
            {
                // The UI root is the one created above, or the one already present in the scene.
                GameObject challengeUIRoot = uiRoot;
                if (challengeUIRoot == null)
                {
                    Transform uiRootTrans = transform.FindChild("ObleRoUIRoot");
                    if (uiRootTrans != null)
                        challengeUIRoot = uiRootTrans.gameObject;
                }
                if (challengeUIRoot != null)
                    challengeUIRoot.SetActive(false);

                // This may store null if no UI root exists under this transform.
                FChallengeNewManager.Instance.GameUIRoot = challengeUIRoot;
            }
        }
        // pvp自由移动
		if(FGlobalMiscData.Instance != null && (isFreeMoveMode || FGlobalMiscData.Instance.IsPVPMode() || FGlobalMiscData.Instance.IsTeamPVEMode()))
        {
            //pvp界面延时打开避免被切面用的
            if (null != uiRoot && !FPVPManger.Instance.isChangeObPlayer)
                uiRoot.SetActive(false);

            // The PVP manager and the offline PVP manager receive uiRoot as it stands. When the
            // scene already held the UI root, the value handed over is null.
            if(FGlobalMiscData.Instance.IsPVPMode() || FGlobalMiscData.Instance.IsTeamPVEMode())
                FPVPManger.Instance.gameUIOject = uiRoot;

            if (FPVPOfflineManager.instance != null && FPVPOfflineManager.instance.IsInOfflinePvp())
            {
                FPVPOfflineManager.instance.gameUIOject = uiRoot;
            }
        }
        // 剧情摄像机，默认不激活
		LoadPlayerPrefab(FDefaultValues.Instance.GetString("CutSceneCamera"), "CutSceneCamera");

		// 观察者模式
		if(FPVPManger.Instance.RoomMgr.IsObserver())
		{
			// Added only when the room reports this client as an observer, in addition to the
			// cut-scene camera above.
			LoadPlayerPrefab(FDefaultValues.Instance.GetString("ObserverCamera"), "ObserverCamera");
		}

        // 有cinema，不能直接激活，触发cinema后再处理激活
        if (hasGameCinema)
        {
            if (controllerObj != null)
            {
                // Disabling this GameObject stops its own Update-driven parts until the cinema
                // ends. Run only reactivates controllerObj, not this object.
                controllerObj.SetActive(false);
            }
            gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Shows a finger-click hint on the first mercenary slot that has an active skill, but only
	/// while the tutorial count is 3 or less. For example, a count of 3 shows the hint and a count
	/// of 4 does not. Team games never show it.
	/// </summary>
	void LoadUseLansSkillTutorial()
	{
		if(FGlobalMiscData.Instance.IsTeamGame()) return;

		int times = FGlobalMiscData.Instance.GetUseLansSkillTutorialTimes();
		bool existZhuDongSkill = false;
		// 通关次数不大于3时查找副本士官是否有主动技
        List<int> activeLansList = FLansquenetManager.Instance.GetActiveLansList();
        if (activeLansList == null)
			return;
        // This is the position in the active list, and it is used directly as the slot index in
        // SpriteSkillList. Both lists are therefore expected to share the same order.
        int zhuDongSkillLansSubId = 0;
        for (int i = 0; i < activeLansList.Count; ++i)
		{
            FTempLansquenetData lansData = FLansquenetManager.Instance.FindLansquenetData(activeLansList[i]);
			if (lansData != null && FLansquenetManager.Instance != null && FLansquenetManager.Instance.IsZhuDongSkillLans(lansData.resId, lansData.quality))
			{
                zhuDongSkillLansSubId = i;
				existZhuDongSkill = true;
				break;
			}
		}
		
		// 有主动技，且教程次数不大于3时，
		if(times <= 3 && existZhuDongSkill)
		{
			// 加载点击使用技能提示教程
			UnityEngine.Object lansSkillUseTutorialPrefab = Resources.Load(FDefaultValues.Instance.GetString("UIFingerClickAndDesc")) as GameObject;
			if(null == lansSkillUseTutorialPrefab)
			{
				FFileLogger.LogError("FPlayerPrefabLoader::LoadUseLansSkillTutorial() lansSkillUseTutorialPrefab is null");
				return;
			}
			
			// The hint is created inactive. It is left inactive after being attached, so something
			// else has to show it.
			GameObject lansSkillUseTutorialGo = Instantiate(lansSkillUseTutorialPrefab) as GameObject;
			if(null == lansSkillUseTutorialGo)
			{
				FFileLogger.LogError("FPlayerPrefabLoader::LoadUseLansSkillTutorial() lansSkillUseTutorialGo is null");
				return;
			}
			lansSkillUseTutorialGo.SetActive(false);
			
			GameObject lansSkillContainerGo = GameObject.Find("LansSkillContainer");
			if(null == lansSkillContainerGo)
			{
				FFileLogger.LogError("FPlayerPrefabLoader::LoadUseLansSkillTutorial() lansSkillContainerGo is null");
				return;
			}
			
			FUILansSkillContainer lansSkillContainer = lansSkillContainerGo.GetComponent<FUILansSkillContainer>();
			if(null == lansSkillContainer)
			{
				FFileLogger.LogError("FPlayerPrefabLoader::LoadUseLansSkillTutorial() lansSkillContainer is null");
				return;
			}

			// Guards against the active list being longer than the UI slot array. For example, if
			// the hit is at position 3 and there are 3 slots, the method logs and returns.
			if(lansSkillContainer.SpriteSkillList.Length <= zhuDongSkillLansSubId)
			{
				FFileLogger.LogError("FPlayerPrefabLoader::LoadUseLansSkillTutorial() zhuDongSkillLansSubId is bigger than SpriteSkillList.Length, length" + lansSkillContainer.SpriteSkillList.Length + " zhuDongSkillLansSubId:" + zhuDongSkillLansSubId); 
				return;
			}
			
			// 把引导点击放入士官技能
			lansSkillUseTutorialGo.transform.parent = lansSkillContainer.SpriteSkillList[zhuDongSkillLansSubId].transform;
			lansSkillUseTutorialGo.transform.localPosition = Vector3.zero;
			lansSkillUseTutorialGo.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Team games only. Creates the report panel inactive under the UICamera child of the UI root
	/// this loader created, and returns it for the caller to show. It returns null on any missing
	/// piece.
	/// </summary>
	public GameObject LoadReportInGamePanel()
	{
		if(!FGlobalMiscData.Instance.IsTeamGame())return null;
		UnityEngine.Object reportInGamePanelPrefab = Resources.Load(FDefaultValues.Instance.GetString("ReportInGamePanel")) as GameObject;
		if(null == reportInGamePanelPrefab)
		{
			FFileLogger.LogError("FPlayerPrefabLoader::LoadReportPanel() reportInGamePanelPrefab is null");
			return null;
		}
		
		GameObject reportInGamePanelGo = UnityEngine.Object.Instantiate(reportInGamePanelPrefab) as GameObject;
		if(null == reportInGamePanelGo)
		{
			FFileLogger.LogError("FPlayerPrefabLoader::LoadReportPanel() reportInGamePanelGo is null");
			return null;
		}
		reportInGamePanelGo.SetActive(false);

		GameObject uiCmare = null;
		if(uiRoot != null)
			uiCmare = uiRoot.transform.FindChild("UICamera").gameObject;
		if(null == uiCmare)
		{
			FFileLogger.LogError("FPlayerPrefabLoader::LoadReportPanel() uiCmare is null");
			// The just-made panel is destroyed so that a failed call leaves no orphan object in
			// the scene.
			Destroy(reportInGamePanelGo);
			return null;
		}
		reportInGamePanelGo.transform.parent = uiCmare.transform;
		reportInGamePanelGo.transform.localPosition = Vector3.zero;
		reportInGamePanelGo.transform.localScale = Vector3.one;

		return reportInGamePanelGo;
	}
	

    /// <summary>
    /// Runs only in free-move mode on PVP map 6. On first entry it also records the step as passed
    /// and sends the switch request once. After that, only the tutorial prefab is loaded.
    /// </summary>
    void RunFreeMoveTutorial()
    {
        if (isFreeMoveMode && FPVPManger.Instance.PVPMapId == 6)
        {
            LoadPlayerPrefab(FDefaultValues.Instance.GetString("FreeMoveTutorial"), "FreeMoveTutorial");

            if (!FGlobalMiscData.Instance.IsFreeMoveTutorialPassed)
            {
                FGlobalMiscData.Instance.CurOperateID = 1;
                FGameRoot.Instance.loginMgr.HandleSwitchChangeReq(1uL, true);
                // The passed flag is set right after the request is sent, so later entries skip
                // the request.
                FGlobalMiscData.Instance.IsFreeMoveTutorialPassed = true;
            }
        }
    }

    //myself 激活显示uiroot
    void ActiveUIRoot()
    {
        // Reactivates the UI root that Load may have hidden, together with the FPS control. It
        // does nothing when the UI root came from the scene instead of from Load.
        if (uiRoot != null)
        {
            uiRoot.SetActive(true);
            FPSPlayerControl ctrl = GetComponent<FPSPlayerControl>();
            if (ctrl != null)
            {
                ctrl.enabled = true;
            }
        }
    }

	// 激活玩家，FGameCinematicManager.EndCutscene()中调用
    public void Run()
	{
		if(controllerObj != null)
		{
			controllerObj.SetActive(true);
		}
	}

    void Start()
    {
        // Reapplies the stored graphic level once all Awake-time objects exist.
        FSystemSetting.ForceSetGraphicLevel(FSystemSetting.GetGraphicLevel());
    }

    //加载预设,类似资源加载模块FPlayerPrefabLoader类负责加载总进入关卡的一些init信息
	private GameObject LoadPlayerPrefab(string prefabPath, string assignName, ELoadResType resType = ELoadResType.Default, object param1 = null)
	{
        FLoadReq request = FResourceMgr.CreateLoadReq(prefabPath, resType, param1);
        // The load runs as part of this call, so request.asset is checked right after it.
        FResourceMgr.Instance.Load(request, false);

        if (request != null && request.asset != null)
        {
			if(transform.FindChild(assignName) == null)
			{
				GameObject player = Instantiate(request.asset) as GameObject;				
				// Every loaded object starts as a direct child of this loader, which is also what
				// the FindChild duplicate check relies on.
				player.transform.parent = transform;
				player.name = assignName;
				return player;
			}
		}
		else
		{
            FDebug.LogError("LoadPlayerPrefab faild: " + prefabPath);
			return null;
		}
		return null;
	}


    /// <summary>
    /// Builds the player controller and attaches the avatar model to it. An ID of 0 resolves to the
    /// equipped skin's avatar, or to DEFAULT_AVATAR_ID when no skin is equipped. Any missing config
    /// or prefab logs and returns early, leaving controllerObj as far as it got.
    /// </summary>
    protected void OnEquipRoleAvatar(int roleAvatarID = 0)
    {
        int avatarID = roleAvatarID;
        if (avatarID == 0)
        {
            protocol.SkinOne skin = StorageModule.Instance.GetEquipAvatarInfo();
            if (skin != null)
            {
                avatarID = skin.iAvatarID;
            }
            else
            {
                avatarID = FGlobalPlayerData.DEFAULT_AVATAR_ID;
            }
        }
        
        
        //  资源 id和prefab
        tdrStruct.AvatarResDeail avatarDetail = FRoleManager.Instance.GetRoleGameAvatarResCfg(avatarID, isFreeMoveMode, EGraphicLevel.INVALID);
        if (avatarDetail == null)
        {
            FDebug.LogError("[FPlayerPrefabLoader]::OnEquipRoleAvatar avtarDetail is null avatarID = " + avatarID);
            return;
        }

        // The free-move PVP variant of the controller replaces the normal one. Both are created
        // under PlayerName.
        string playerControllerPath = "$(Resources)prefabs/Avatar/PlayerController";
        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            playerControllerPath = "$(Resources)prefabs/Avatar/PlayerController_FreeMove";
        }

        controllerObj = LoadPlayerPrefab(playerControllerPath, PlayerName);
        if (controllerObj == null)
        {
            FFileLogger.LogError("[FPlayerPrefabLoader]::OnEquipRoleAvatar Prefab is not find playerControllerPath = " + playerControllerPath);
            return;
        }

        string prefabPath = FTableMgr.BytesToString(ref avatarDetail.szPrefabPath);
        // The model is first created as a direct child named Soldier, then moved under the
        // controller at zero local position and rotation.
        GameObject player = LoadPlayerPrefab(prefabPath, "Soldier");
        if (player == null)
        {
            FDebug.LogError("[FPlayerPrefabLoader]::OnEquipRoleAvatar Prefab is not find path = " + prefabPath);
            return;
        }

        player.transform.parent = controllerObj.transform;
        player.transform.localPosition = Vector3.zero;
        player.transform.localEulerAngles = Vector3.zero;

        FController controller = controllerObj.GetComponent<FController>();
        if (controller != null)
        {
            // Called only after the model is attached, so the controller can find the pawn and
            // animator in its children.
            controller.InitPawnAndAnimator(false);
            if (controller.MyPawn != null)
            {
                controller.MyPawn.avaterId = avatarID; // 赋值制服ID， 镜头焦点跟随使用

                if (FGlobalMiscData.Instance.IsTeamGame())
                {
                    // In team games the pawn ID is taken from the controller's character ID.
                    controller.MyPawn.PawnID = controller.CharactorId;
                }
                
            }

            if (controller.MyPawn == null || controller.MyAnimator == null)
            {
                FFileLogger.LogError("path=" + prefabPath + ", may lack animator or pawn! controller.MyPawn=" + controller.MyPawn + ",controller.MyAnimator=" + controller.MyAnimator);
            }
        }

        //取材质
        string materialPath = FTableMgr.BytesToString(ref avatarDetail.szMatPath);
        // The material is optional: if it fails to load, the method returns without an error and
        // the model keeps its own material.
        FLoadReq request = FResourceMgr.CreateLoadReq(materialPath);
        FResourceMgr.Instance.Load(request, false);
        if (request == null || request.asset == null)
        {
            return;
        }
        // Only the first SkinnedMeshRenderer found under the controller receives the material.
        SkinnedMeshRenderer myRenderer = controllerObj.GetComponentInChildren<SkinnedMeshRenderer>();
        if (myRenderer != null)
        {
            myRenderer.material = request.asset as Material;
        }
    }
}
/// <summary>
/// Builds a record report stamped with the current server time. Each call carries one entry with
/// value 1 for the given ID.
/// </summary>
public class FPlayerReportMgr
{
    /// <summary>Report ids of how long the tutorial steps take.</summary>
    public static class TutorialDurationStaticticsType
    {
        /// <summary>
        /// Report ID sent when the equip tutorial step starts.
        /// </summary>
        public const int Equip_Start = 4201;
    }

    public static void SendPlayerReport(int reportId)
    {
        protocol.PlayerRecordReport stReport = new protocol.PlayerRecordReport();
        stReport.dwTime = FGlobalPlayerData.Instance.NowServerTime;
        stReport.iID = reportId;
        stReport.iValue = 1;

        protocol.CSPlayerRecordReport stCs = new protocol.CSPlayerRecordReport();
        // The count is set to match the single entry placed at slot 0.
        stCs.iReportNum = 1;
        stCs.astReportList[0] = stReport;
        FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_PLAYER_RECORD_REPORT, stCs);
    }
}

/// <summary>
/// 渲染可见性检查器
/// </summary>
public class FRenderVisibleChecker : MonoBehaviour 
{
}

/// <summary>
/// One sub-level (stage) as read from the sub-level table. Its ID encodes its section; see
/// FSection.
/// </summary>
public class FSubLevel
{
    public int levelSub;			//在Section.xml中的顺序
    public int subLevelId;
    public int chapterId;
    public string scenePath;
    public string cameraPath;
    public string prefabPath;
    public string name;
    public string desc;
    public int requiredSubLevelID;
    public int requiredLevel;		//等级解锁
    public string icon;
    public int bunkerDrumLv;
    public bool isElite;
    public int power;				//消耗体力
    public int recommCombat;		//推荐wind，用这个替代
    public int recommFire;			//推荐dps，用这个替代
    public int maxChallengeCnt;
    public List<int> awardID;
    public List<int> awardPkgID;       //通关奖励包
    public int awardPkgShow;            //通关奖励展示id
    public bool isServerForbid;
    public int maxPveCnt;
    public int pveResetPrice;
    public int goldLimit;
    public int raidsTicketNum;			//跳过关卡扣除的门票消耗
    public ELevelDIF levelDiffulty;     //关卡难度，[普通，困难，噩梦难度]，3-2，3-3，3-4
    public bool isLocked;				//关卡锁
    public ELevelType levelType;
    public string TipOnFailure;

    /// <summary>
    /// Copies one table row into this object and always returns true.
    /// </summary>
    public bool Init(ref tdrStruct.ResSubLevelDesc tmplDesc)
    {
        subLevelId = tmplDesc.iID;				
        chapterId = tmplDesc.iLevelID;			
        prefabPath = FTableMgr.BytesToString(ref tmplDesc.szPrefabPath);
        cameraPath = FTableMgr.BytesToString(ref tmplDesc.szCamera);
        scenePath = FTableMgr.BytesToString(ref tmplDesc.szScenePath);
        name = FTableMgr.BytesToString(ref tmplDesc.szName);
        desc = FTableMgr.BytesToString(ref tmplDesc.szDesc);
        requiredSubLevelID = tmplDesc.iRequireSublevelId;
        requiredLevel = tmplDesc.iRequireLevel;
        icon = FTableMgr.BytesToString(ref tmplDesc.szIcon);
        // Any nonzero table flag counts as true.
        isElite = (tmplDesc.iIsElite != 0) ? true : false;

        isServerForbid = tmplDesc.iIsServerForbid != 0 ? true : false;

        bunkerDrumLv = tmplDesc.iBunkerDrumLv;
        levelType = (ELevelType)tmplDesc.iLevelType;
        power = tmplDesc.iCost;
        levelDiffulty = (ELevelDIF)tmplDesc.iMode;
        recommCombat = tmplDesc.iFitPower;
        recommFire = tmplDesc.iFitFire;
        maxChallengeCnt = tmplDesc.iMaxPlayNumber;
        // Exactly five award IDs and six award package IDs are stored in column order. Empty
        // columns are kept as their raw values, not removed.
        awardID = new List<int>();
        awardID.Add(tmplDesc.iAwardId1);
        awardID.Add(tmplDesc.iAwardId2);
        awardID.Add(tmplDesc.iAwardId3);
        awardID.Add(tmplDesc.iAwardId4);
        awardID.Add(tmplDesc.iAwardId5);

        awardPkgID = new List<int>();
        awardPkgID.Add(tmplDesc.iAwardPkg1);
        awardPkgID.Add(tmplDesc.iAwardPkg2);
        awardPkgID.Add(tmplDesc.iAwardPkg3);
        awardPkgID.Add(tmplDesc.iAwardPkg4);
        awardPkgID.Add(tmplDesc.iAwardPkg5);
        awardPkgID.Add(tmplDesc.iAwardPkg6);

        TipOnFailure = FTableMgr.BytesToString(ref tmplDesc.szTipOnFailure);
        maxPveCnt = tmplDesc.iTimesLimit;
        pveResetPrice = tmplDesc.iTimesResetPrice;
        if (tmplDesc.stScoreAndMoney != null)
        {
            goldLimit = tmplDesc.stScoreAndMoney.iMoneyUpLimit;
        }
        else
        {
            // 5000 is the gold cap used when the row has no score-and-money block.
            goldLimit = 5000;
        }
        raidsTicketNum = tmplDesc.iRaidsTicketNum;

        awardPkgShow = tmplDesc.iAwardPkgShow;

        return true;
    }
}

/// <summary>
/// One section (chapter) with its normal sub-levels. Sub-levels are stored by position, so position
/// i holds sub-level ID sectionId*1000+1+i.
/// </summary>
public class FSection
{
    public int sectionId;
    public string name;
    public string desc;
    public string icon;
    public string loadingBg;
    public string loadingFg;
    public int loadingType;
    public int subLevelCount;
    public int type;			//章节类型
    public bool unlock;			//解锁
    public bool serverForbid;		//屏蔽章货

    public FSubLevel[] subLevels;
    public FSubLevel[] subLevelHard;		//困难
    public FSubLevel[] subLevelNightmare;	//噩梦


    /// <summary>
    /// Returns false at the first sub-level ID missing from the table. The array is then only
    /// partly filled, and FSectionMgr.Init stops as well.
    /// </summary>
    public bool Init(ref tdrStruct.ResSectionDesc tmplDesc)
    {
        sectionId = tmplDesc.iID;
        name = FTableMgr.BytesToString(ref tmplDesc.szName);
        desc = FTableMgr.BytesToString(ref tmplDesc.szDesc);
        loadingBg = FTableMgr.BytesToString(ref tmplDesc.szSubLevelLoadingBg);
        loadingFg = FTableMgr.BytesToString(ref tmplDesc.szSubLevelLoadingFg);
        loadingType = tmplDesc.iSubLevelLoadType;
        type = tmplDesc.iType;
        subLevelCount = tmplDesc.iSubLevelCount;
        subLevels = new FSubLevel[subLevelCount];

        for (int i = 0; i < subLevelCount; i++)
        {
            // For example, section 12 with 3 sub-levels looks up 12001, 12002 and 12003.
            int subLevelId = GetSublevelIDFromSectionID(sectionId, i);
            tdrStruct.ResSubLevelDesc tmplSubLevelDesc = FTableMgr.Instance.subLevelDescTable.FindRecord(subLevelId);
            if (tmplSubLevelDesc == null)
            {
				FDebug.LogError(string.Format("Load Section {0} failed! SubLevel:{1}, Check excel config!", name, subLevelId));
                return false;
            }
            FSubLevel sl = new FSubLevel();
            if (!sl.Init(ref tmplSubLevelDesc))
                return false;

            subLevels[i] = sl;
        }
        return true;
    }

    /// <summary>
    /// Returns null if the ID belongs to another section or falls outside the count. For a section
    /// 12 with 3 sub-levels, 12004 gives index 3 (out of range) and 13001 gives section 13
    /// (mismatch).
    /// </summary>
    public FSubLevel GetSublevel(int subLevelID)
    {
        int id = GetSectionIDFromSublevelID(subLevelID);
        if (id == sectionId)
        {
            int subIndex = GetSublevelIndex(subLevelID);
            if (subIndex >= 0 && subIndex < subLevelCount)
            {
                return subLevels[subIndex];
            }
        }
        return null;
    }
    //根据最大关卡数得到章节
    public static int GetSectionIDFromSublevelID(int sublevelID)
    {
        // Integer division drops the position part, e.g. 12003 / 1000 = 12.
        return sublevelID / 1000;  //0表示模板关拍脸所有关卡ID都平移1000 刚策划更改
    }

    public static int GetSublevelIDFromSectionID(int sectionId, int sublevelIndex)
    {
        // Positions are zero-based, but the ID part is one-based: section 12, index 0 gives 12001.
        return sectionId * 1000 + 1 + sublevelIndex;
    }

    public static int GetSublevelIndex(int sublevelID)
    {
        // The reverse of the above: 12001 % 1000 - 1 = 0. An ID ending in 000 gives -1, which
        // GetSublevel rejects.
        return sublevelID % 1000 - 1;
    }
}

/// <summary>
/// One row of the section index table, linking an index to its normal, hard and nightmare section
/// IDs.
/// </summary>
public class FSectionIndex
{
    public int index;
    public ESectionType sectionType;
    public int normal;
    public int hard;
    public int nightmare;
    public string desc;

    public bool Init(ref tdrStruct.ResSectionIndex tmplDesc)
    {
        index = tmplDesc.iIndex;
        sectionType = (ESectionType)tmplDesc.iSectionType;
        normal = tmplDesc.iNormal;
        hard = tmplDesc.iHard;
        nightmare = tmplDesc.iNightmare;
        desc = FTableMgr.BytesToString(ref tmplDesc.szDesc);
        
        return true;
    }
}

/// <summary>
/// Holds all sections and index rows loaded from the tables, plus the current section and sub-level
/// set by LoadSection or SetSubLevelId.
/// </summary>
public class FSectionMgr : MonoBehaviour
{
    public int maxSectionIndex = 0;
    private int sectionCount = 0;
    private int maxSectionID = 0;

    private int curSection = 0;
    private int curSubLevel = 0;
    private bool isLoading = false;

    public Dictionary<int, FSectionIndex> sectionIndexs = new Dictionary<int, FSectionIndex>();
    private Dictionary<int, FSection> sections = new Dictionary<int, FSection>();

    /// <summary>
    /// Resolved through FGameRoot each time. It is null before the game root exists.
    /// </summary>
    public static FSectionMgr Instance
    {
        get
        {
            if (FGameRoot.Instance != null)
                return FGameRoot.Instance.sectionMgr;
            return null;
        }
    }
    /// <summary>
    /// Any failure reported by Init is not passed on to the caller.
    /// </summary>
    public void InstanceInit()
    {
        Init();
    }

    /// <summary>
    /// Index rows that are null are skipped. A null section row, or a section whose sub-levels fail
    /// to load, stops the load with false, keeping whatever was added so far. Dictionary.Add throws
    /// on a repeated index or section ID.
    /// </summary>
    public bool Init()
    {        
        //取得章节信息
        for (int idx = FTableMgr.Instance.sectionIndexTable.Count, i = 0; i < idx; ++i)
        {
            tdrStruct.ResSectionIndex tmplDesc = FTableMgr.Instance.sectionIndexTable.GetRecord(i);
            if (tmplDesc == null)
                continue;
            FSectionIndex sectionIndex = new FSectionIndex();
            sectionIndex.Init(ref tmplDesc);
            sectionIndexs.Add(sectionIndex.index, sectionIndex);
            if (maxSectionIndex < sectionIndex.index)
            {
                maxSectionIndex = sectionIndex.index;
            }
        }

        //取得关卡信息
        for (int idx = FTableMgr.Instance.sectionDescTable.Count, i = 0; i < idx; ++i)
        {
            tdrStruct.ResSectionDesc tmplDesc = FTableMgr.Instance.sectionDescTable.GetRecord(i);
            if (tmplDesc == null)
            {
				FDebug.LogError(string.Format("Load Section index:{0} failed! Check excel config!", i));
                return false;
            }
            FSection section = new FSection();
            if (!section.Init(ref tmplDesc))
                return false;

            sections.Add(section.sectionId, section);
            sectionCount++;
            if (section.sectionId > maxSectionID)
            {
                maxSectionID = section.sectionId;
            }
        }

        return true;
    }

    public int GetMaxSectionIndex()
    {
        return maxSectionIndex;
    }

    public int GetSectionCount()
    {
        return sectionCount;
    }

    public int GetMaxSectionID()
    {
        return maxSectionID;
    }

    /// <summary>
    /// Returns the section ID, not a position.
    /// </summary>
    public int GetCurSecion()
    {
        return curSection;
    }

    //是否是最后男的僵尸关
    public bool IsZombieLevel()
    {
        if (FGlobalMiscData.Instance.IsPVPMode()) 
            return false;

        // Outside PVP, only section 4001 counts.
        return curSection == 4001 ? true : false;
    }

    public int GetCurSublevel()
    {
        return curSubLevel;
    }
    public bool IsInVehicleLevel()
    {
        if (FGlobalMiscData.Instance.IsPVPMode()) return false;
        FSubLevel sublevel = GetSublevel(GetCurSublevel());
        if (sublevel == null) return false;

        // PVP always returns false, as does an unknown current sub-level.
        return sublevel.levelType == ELevelType.Vehicle; 
    }

    public FSection GetSection(int sectionID)
    {
        FSection section = null;
        if (sections.TryGetValue(sectionID, out section))
            return section;
        return null;
    }

    public FSubLevel GetSublevel(int subLevelID)
    {
        FSection section = GetSection(FSection.GetSectionIDFromSublevelID(subLevelID));
        if (section != null)
        {
            return section.GetSublevel(subLevelID);
        }
        return null;
    }

    /// <summary>
    /// Looks up sectionIndexs by the keys 0 to Count-1, so it relies on index keys running without
    /// gaps from 0. It returns 0 when no row lists the section as normal, hard or nightmare.
    /// </summary>
    public int GetSectionIndex(int sectionID)
    {
        for (int i = 0; i < sectionIndexs.Count; i++)
        {
            if (sectionID == sectionIndexs[i].normal || sectionID == sectionIndexs[i].hard || sectionID == sectionIndexs[i].nightmare)
            {
                return sectionIndexs[i].index;
            }
        }
        return 0;
    }

    /// <summary>
    /// The current section and sub-level are updated before the asynchronous scene load starts. An
    /// unknown ID logs and leaves both unchanged.
    /// </summary>
    public void LoadSection(int sublevelID)
    {
        int sectionID = FSection.GetSectionIDFromSublevelID(sublevelID);
        FSubLevel sublevel = GetSublevel(sublevelID);

        if (sublevel != null)
        {
            curSection = sectionID;
            curSubLevel = sublevelID;
            // As with the camera, the section ID divided by 1000 is passed as the load parameter,
            // e.g. 4001 gives 4.
            FLoadReq request = FResourceMgr.CreateLoadReq(sublevel.scenePath, ELoadResType.Section_Scene, sectionID / 1000);
            FFileLogger.Important("LoadSection:" + sublevelID);
            StartCoroutine(FResourceMgr.Instance.LoadLevelAsync(request));
        }
        else
        {
            FDebug.LogError("Get section failed:" + sectionID);
        }
    }

    /// <summary>
    /// Loads a level for testing. The energy and max-passed level are saved before the load and
    /// written back right after LoadSection returns. The tutorial is then forced to finished so
    /// that no tutorial prefab is added.
    /// </summary>
    public void TestLoadSection(int sublevelID)
    {
        int maxPassedLevelID = FGlobalMiscData.ProgressInfo.MaxPassedLevelID;
        int energy = FGlobalPlayerData.Instance.Energy;
        LoadSection(sublevelID);
        FGlobalPlayerData.Instance.Energy = energy;
        FGlobalMiscData.ProgressInfo.MaxPassedLevelID = maxPassedLevelID;
        FGlobalMiscData.TutorialDisabled = true;
        FGlobalMiscData.TutorialStatus = TutorialStatus.DONE;
        FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_END;
    }

    public void SetSubLevelId(int newSubLevelId)//被GM指令调用，用于在设置关卡时将curSubLevelId 设置成当前的关卡ID
    {
        curSubLevel = newSubLevelId;
    }

    public bool IsNowSniperLevel()
    {
        // Reads the progress data's current level, not curSubLevel.
        FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (subLevel == null)
        {
            FDebug.LogError("Now Level is null in IsNowSinperlevel FSectionMgr the LevelID is " + FGlobalMiscData.ProgressInfo.CurLevelID);
            return false;
        }

        if (subLevel.levelType != ELevelType.Sniper) return false;

        // A sniper level counts only when there is no festival manager or the battle is a festival
        // battle. The same rule applies to gold levels below.
        if (FFestivalManager.Instance != null && FFestivalManager.Instance.IsFestivalBattle == false)
            return false;

        return true;
    }

    public bool IsFestivalGold()
    {
        FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (subLevel == null)
        {
            FDebug.LogError("Now Level is null in IsNowSinperlevel FSectionMgr the LevelID is " + FGlobalMiscData.ProgressInfo.CurLevelID);
            return false;
        }

        if (subLevel.levelType != ELevelType.Gold) return false;

        if (FFestivalManager.Instance != null && FFestivalManager.Instance.IsFestivalBattle == false)
            return false;

        return true;
    }
}

/// <summary>
/// Base for cached items. Each subclass picks one key, so the cache holds at most one item per key.
/// A negative validDuration means the item never expires.
/// </summary>
public abstract class FTempItem
{
    public float startTime = 0;
    public float validDuration = -1f;
    public virtual FTempItemKey key
    {
        get { return FTempItemKey.NA; }
    }
}

public class FTempCache : MonoBehaviour
{
    float lastCheckKeyTime = 0;
    /// <summary>
    /// Keyed by FTempItemKey. Adding an item with an existing key replaces the old one.
    /// </summary>
    public Dictionary<FTempItemKey, FTempItem> items = new Dictionary<FTempItemKey, FTempItem>();
    /// <summary>
    /// Reused buffer, because the dictionary cannot be changed while it is being enumerated.
    /// </summary>
    List<FTempItemKey> expiredItems = new List<FTempItemKey>();

    public static FTempCache Instance
    {
        get
        {
            FGameRoot root = FGameRoot.Instance;
            if (root == null) return null;
            return root.tempCache;
        }
    }

    /// <summary>
    /// Stamps the item with the current real time and duration before storing it. With no game root
    /// the item is silently dropped.
    /// </summary>
    public static void Add(FTempItem item, float validDuration = -1f)
    {
        FTempCache cache = FTempCache.Instance;
        if (cache == null) return;
        if (cache.items == null) return;

        item.startTime = RealTime.time;
        item.validDuration = validDuration;
        cache.items[item.key] = item;
    }

    public static void Remove(FTempItem item)
    {
        FTempCache cache = FTempCache.Instance;
        if (cache == null) return;
        if (cache.items == null) return;
        cache.items.Remove(item.key);
    }

    /// <summary>
    /// Returns null both for a missing key and when no cache exists.
    /// </summary>
    public static FTempItem GeItemtOf(FTempItemKey key)
    {
        FTempCache cache = FTempCache.Instance;
        if (cache == null) return null;
        if (cache.items == null) return null;
        if (cache.items.ContainsKey(key))
        {
            return cache.items[key];
        }
        return null;
    }
    /// <summary>
    /// Checks at most once every two seconds of Time.time, while expiry is measured in RealTime.
    /// For example, an item added at real time 10 with duration 5 is removed at the first check
    /// when real time is 15 or later, which can be up to about two seconds after that.
    /// </summary>
    void Update()
    {
        if (Time.time < lastCheckKeyTime + 2.0f)
            return;

        lastCheckKeyTime = Time.time;
        expiredItems.Clear();
        foreach (FTempItemKey key in items.Keys)
        {
            FTempItem item = items[key];
            if (item.validDuration < 0)
                continue;
            if (RealTime.time - item.startTime < item.validDuration)
                continue;
            expiredItems.Add(key);
        }

        if (expiredItems.Count > 0)
        {
            foreach (FTempItemKey key in expiredItems)
            {
                items.Remove(key);
            }
        }
    }
}
