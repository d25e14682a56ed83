/*
 * Runs the local player's character through a state machine of reusable FState objects, indexed by
 * EPlayerState, in statePool. Cover mode switches between crouching in cover, standing to fire,
 * moving between bunkers or along paths, and driving; free-move PVP uses a separate four-state
 * pool. Input handlers (fire, crouch, bunker buttons, swipes, move-pad delegates) check the
 * current state and either call ChangeToState directly or fire PLAYER_CHANGE_STATE_EVENT, which
 * OnFireEvent routes back to ChangeToState. Weapon callbacks (the Notify methods) keep animator
 * parameters, crosshairs and reload indicators in step, and in team games send fire, reload,
 * weapon-switch and cover-move messages through actionSender. Death, rebirth, invincibility,
 * teleport bunkers, vehicles and game end are handled here as well, with several delays run by
 * Invoke using method names as strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;
using System.Collections;

public class FPlayerController : FController, ICreateUnitMonitor
{
	/// <summary>
	/// Values double as indexes into statePool. PlayerState_Min and the Crouch alias share 0 with
	/// PlayerState_Crouch, and STANDING shares 1 with PlayerState_Standing, so
	/// ChangeToState(PlayerState_Min) asks for the crouch state.
	/// </summary>
	[HideInInspector]
	public enum EPlayerState
	{
		PlayerState_Min = 0,
		PlayerState_Crouch = 0,
		PlayerState_Standing,
		PlayerState_Stand,
		PlayerState_Crouching,
		PlayerState_Move,
		PlayerState_Driving,
		/// <summary>
		/// Number of real states, and therefore the size of statePool. Any slot an init method
		/// leaves null makes the cover-mode ChangeToState fail when that state is requested.
		/// </summary>
		PlayerState_Max,
		Crouch = PlayerState_Crouch,
		STANDING = PlayerState_Standing,
	};

	[HideInInspector]
	public GameObject Player;
	[HideInInspector]
	public GameObject CameraObject;
	/// <summary>
	/// PrevBunker and NextBunker check this flag and call vehicleController.Dodge instead of
	/// switching cover.
	/// </summary>
	[HideInInspector]
	public bool isInVehicle = false;
	[HideInInspector]
	public FVehicleController vehicleController = null;


	//Player State
	[HideInInspector]
	private FState playerState;
	/// <summary>
	/// Holds one FState per EPlayerState and is built once by InitPlayerStates. playerState always
	/// points at one of these entries, so switching states reuses the instances and allocates
	/// nothing.
	/// </summary>
	[HideInInspector]
	private FState[] statePool;
	/// <summary>
	/// Pending kind of move that ChangeToState hands to FMoveState on entering Move. StartMove,
	/// FindPath and PathPointMove set it just before they request the Move state.
	/// </summary>
	private FMoveState.EMoveType moveType = FMoveState.EMoveType.EMoveType_NaveMeshMove;
	/// <summary>
	/// When non-null, a navmesh move targets this waypoint instead of moveDest; FindPath(Vector3)
	/// clears it.
	/// </summary>
	private FWayPoint moveDestWaypoint;
	public FState PlayerState
	{
		get { return playerState; }
		
	}
	/// <summary>
	/// The bunker the player occupies. During a bunker move, StartMove has already pointed it at
	/// the destination.
	/// </summary>
	private FBunker curBunker;
	public FBunker CurBunker
	{
		get { return curBunker; }
		set { curBunker = value; }
	}

	/// <summary>
	/// The bunker the current cover move counts as leaving from. BunkerMove chooses it, and
	/// GetBunker and GetMiddleBunker use it for reverse moves and middle-bunker lookup.
	/// </summary>
	private FBunker srcBunker;
	public FBunker SrcBunker
	{
		get { return srcBunker; }
		set { srcBunker = value; }
	}

	/// <summary>
	/// Intermediate bunker between SrcBunker and DstBunker, if any. StartMove applies its camera
	/// without making it CurBunker, and ResetBunker reapplies CurBunker's camera.
	/// </summary>
	private FBunker middleBunker;

	private FBunker dstBunker;
	public FBunker DstBunker
	{
		get { return dstBunker; }
		set { dstBunker = value; }
	}

	/// <summary>
	/// Seconds to turn toward the next cover before moving. ApplyBunker writes it as the yaw
	/// difference divided by PreMoveRotateSpeed.
	/// </summary>
	[HideInInspector]
	public float PreMovingDuration = 0.0f;
	/// <summary>
	/// Backed by isBunkerMoving, which is true while travelling between bunkers. StartFire, the
	/// crouch button, GetBunker, GetNowBunker and the button refresh all behave differently while
	/// it is set.
	/// </summary>
	[HideInInspector]
	public bool IsBunkerMoving
	{
		get { return isBunkerMoving; }
		set { isBunkerMoving = value; }
	}
	/// <summary>
	/// Reads the CharacterController found in Awake, so it needs that component to exist.
	/// </summary>
	public Vector3 RigdbodyVelocity
	{
		get { return charController.velocity; }
	}
	/// <summary>
	/// Awake assigns this from the MainCamera object, replacing any inspector value.
	/// </summary>
	public FCameraController CameraController;
    /// <summary>
    /// Seconds the eye height takes to travel between crouch and stand in UpdateSoilderPos; it also
    /// sets the free-mode crouch button cooldown at twice this value.
    /// </summary>
    public float standUpNeedTime = 0.3f;
	/// <summary>
	/// Time of the last accepted free-mode crouch toggle. FreeModeOnClickCrouchButton ignores
	/// presses within 2 × standUpNeedTime of it.
	/// </summary>
	protected float lastCrouchTime = 0;
	/// <summary>
	/// InitPlayerAppearance copies this from curBunkerMoveDir into the animator's SlideDir integer;
	/// 2 is the no-slide value, also named by MoveDir_None.
	/// </summary>
	[HideInInspector]
	public int SlideDir = 2; //Left(0), Right(1), Up(2), Down(3);
	/// <summary>
	/// Swipe direction decided by HandleTouchEndEvent. It is reset to MoveDir_Unknown after each
	/// use, so a stale swipe cannot trigger auto-aim a second time.
	/// </summary>
	[HideInInspector]
	private MoveDir searchDir = MoveDir.MoveDir_Unknown; //Left(0), Right(1), Up(2), Down(3);
    public float SlideTypeProbability = 0.8f;
	/// <summary>
	/// Direction of the last cover move. GetBunker compares new requests against it while moving,
	/// and GetMiddleBunker uses it to pick which side's middle bunker applies.
	/// </summary>
	[HideInInspector]
	private MoveDir curBunkerMoveDir = MoveDir.MoveDir_Up;
	[HideInInspector]
	public MoveDir CurBunkerMoveDir
	{
		get { return curBunkerMoveDir; }
		set { curBunkerMoveDir = value; }
	}
    public float PreMoveRotateSpeed = 180f; //单位:ANgel/s, 慢的旋转像正常，快的旋转像瞬间
    /// <summary>
    /// Base free-move speed, changed by SetMoveSpeed. GetFreeMoveSpeed caps it at FreeModeMaxSpeed
    /// before applying any ratio.
    /// </summary>
    public float MoveSpeed = 2.0f;
    public float FreeModeMaxSpeed = 4;
    /// <summary>
    /// Degrees per second for the turn onto the cover's PlayerYaw after a move; used by
    /// GetBunkerMoveRotateTime.
    /// </summary>
    public float PostMoveRotateSpeed = 180f;
    public float SlideDuration = 0.5f;
    /// <summary>
    /// Multipliers applied in GetFreeMoveSpeed. Backward and back-diagonal moves scale by
    /// BackMoveRatio, crouched movement by CrouchMoveRatio, firing by FireMoveRatio, and the
    /// double-tapped forward sprint by ForwardSpringUpRatio.
    /// </summary>
    public float BackMoveRatio = 0.6f;
    public float CrouchMoveRatio = 0.45f;
    public float FireMoveRatio = 0.6f;
    public float ForwardSpringUpRatio = 1.5f;
	/// <summary>
	/// Time of the first forward press of a possible double tap. SetDoubleClickState overwrites it
	/// only when a press is not a double tap.
	/// </summary>
	protected float lastMoveForwardCilckTime = 0.0f;
	/// <summary>
	/// Forward sprint flag, set by a double tap on MoveUp. It is cleared on release, by any
	/// non-forward move behaviour, by free-mode fire and by crouching.
	/// </summary>
	protected bool forwardSpringUp = false;
	public bool GetForwardSpringUp
	{
		get { return forwardSpringUp; }
	}	

	//player aiming
	[HideInInspector]
	public bool playerAiming = false;
	/// <summary>
	/// playerAiming and this time are written only by PLAYER_AIMING_EVENT in OnFireEvent, so they
	/// change when SetPlayerAiming's event is dispatched, not when it is called.
	/// </summary>
	[HideInInspector]
	public float playerAimingTime = 0.0f;
	[HideInInspector]
	public bool IsCameraVibrateDirty = false;

	//CreateUnitMonitor interface
	[HideInInspector]
	public FGameManager GameManager
	{
		get { return gameManager; }
	}

	public string currentWeaponName;
	public int currentWeapon = -1;
	public AudioClip switchWeaponSound;
	/// <summary>
	/// Guard that lets QuitToMainMenu, GetAward and OnBtnLevelUpAwardClick leave the level only
	/// once. Start resets it to false.
	/// </summary>
	public bool bLoadingFrontEnd;
	/// <summary>
	/// Set by the first RetryLevel call; nothing here clears it, so later calls are ignored.
	/// </summary>
	private bool isRetryingLevel;

	/// <summary>
	/// Start overwrites this from the assist setting. When it is false, touch swipes, AutoAim,
	/// GetAIPosition and DoSmoothSlide do nothing.
	/// </summary>
	public bool enableAutoAim = true;
	public bool enableSmoothTouch = true;
	/// <summary>
	/// Every object tagged AIAttackPosition, collected once in Awake. Positions created later are
	/// not in the list.
	/// </summary>
	[HideInInspector]
	public GameObject[] AIPositions;
	/// <summary>
	/// Target of the current auto-aim slide. While it is set, new swipes are ignored;
	/// UpdateAIPosition clears it once the view turns away.
	/// </summary>
	private GameObject CurAIPosition = null;	
	/// <summary>
	/// In degrees. UpdateAIPosition compares the view dot product against the cosine of this value;
	/// cos(3°) is about 0.9986.
	/// </summary>
	public float AutoAimAngleOffset = 3.0f;
	public float AutoAimHeightOffset = 1.0f;
	/// <summary>
	/// A touch counts as a swipe when it lasts less than SwitchBunkerSlideTimer seconds and its
	/// larger axis moves more than SwitchBunkerSlideAmount of half the screen size.
	/// </summary>
	public float SwitchBunkerSlideTimer = 0.5f;
	public float SwitchBunkerSlideAmount = 0.25f;
	public float SwitchBunkerCameraRotationDuration = 0.5f;
	public float SwitchBunkerSlideRotationRate = 60.0f; //degress per second
	public float DelayGameEndTimeScale = 0.2f;
	public float DelayGameEndTimer = 0.5f;

	/// <summary>
	/// Found among the children in Awake. originalCharHeight and originalCharCenter snapshot its
	/// authored shape so crouch resizing can restore it.
	/// </summary>
	private CharacterController charController = null;
	private float originalCharHeight = 1.9f;
	private Vector3 originalCharCenter = Vector3.zero;


	protected GameObject targetVehicle = null;
	private FGameManager gameManager = null;

	public bool bPlayerWin;
	[HideInInspector]
	public bool gameEnd = false;
	/// <summary>
	/// When true, Update only advances a running move state in new challenge mode and skips
	/// everything else. OnRestartGame clears it.
	/// </summary>
	public bool postGameEnd = false;
    /// <summary>
    /// Set by CutsceneBegin and cleared by CutsceneFinished. While set it blocks sniper auto-aim
    /// after a weapon switch, and PlayerReborn uses it to end the cutscene camera.
    /// </summary>
    [HideInInspector]
    public bool isInCutscene = false;
	public bool IsInCutscene
	{
		get { return isInCutscene; }
		set { isInCutscene = value; }
	}
	//FUITutorialPanelNew
	[HideInInspector]
	public FTutorialPhase mTutorialPhase = null;

	//targetPawn
	[HideInInspector]
	public FPawn targetPawn = null;
	[HideInInspector]
	public FPawn lastKiller = null;

    private FInGameLansquenetManager lansqunetMgr = null;
	public FInGameLansquenetManager LansqunetMgr
	{
		get { return lansqunetMgr; }
	}
    private FInGameSkillItemManager skillItemMgr = null;
	public FInGameSkillItemManager SkillItemMgr
	{
		get { return skillItemMgr; }
	}
    public ArrayList lansquenets = new ArrayList();
    public int teamNum = 0;
	/// <summary>
	/// True between StartFire and StopFire, that is, while the fire button is held.
	/// NotifyFinishSwitchWeapon uses it to resume firing after a weapon switch.
	/// </summary>
	protected bool isBtnStartFireClicked = false;
	public bool IsFireButtonDown
	{
		get { return isBtnStartFireClicked; }
	}
	/// <summary>
	/// Widget id of the bunker the player died in; OnDied records it in team games.
	/// </summary>
	private int rebornBunkerId = 0;
	/// <summary>
	/// Time of death. UpdateRebornTime counts pvpRebornInterval down from it.
	/// </summary>
	private float pawnDeadTime = 0.0f;
	/// <summary>
	/// rebornTime, isInvincible and invincibleTime drive the post-rebirth invincibility countdown.
	/// ShowInvincibleTips starts it and CloseInvincibleShow ends it.
	/// </summary>
	private float rebornTime = 0.0f;
	private bool isInvincible = false;
	private float invincibleTime = 3f;
	/// <summary>
	/// Frame of the last GetCurAimedPawn evaluation. The result is reused for the rest of that
	/// frame.
	/// </summary>
	private int lastGetCurAimedPawnFrame = 0;

	//newFreeMove
	private FPlayerTrackListener playerTrackListener = null;
	/// <summary>
	/// In free-move team games InitPVP creates either freeMoveSender (when
	/// ENABLE_NEW_FREE_MOVE_CODE is set) or playerTrackListener, but not both.
	/// </summary>
	private FFreeMoveSender freeMoveSender = null;
	private FFreeMover freeMover = null;
	public FFreeMover FreeMover
	{
		get { return freeMover; }
	}
	private Transform myTransform = null;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy. A second controller's Awake would replace the first
	/// one's entry.
	/// </summary>
	private static FPlayerController mInstance;
	public static FPlayerController Instance
	{
		get { return mInstance; }
	}

	/// <summary>
	/// Records a ReCalcBunker that arrived while the player was dead, so PlayerReborn can run
	/// DoStageMove 0.5 s after rebirth.
	/// </summary>
	private bool stageMoveOnRevived = false;
	/// <summary>
	/// Until this is set, team games other than offline PVP refuse weapon switches and bunker
	/// switches.
	/// </summary>
	private bool isPVPGameStarted = false;
	public bool IsPVPGameStarted
	{
		get { return isPVPGameStarted; }
		set { isPVPGameStarted = value; }
	}
	/// <summary>
	/// True when a networked bunker move was interrupted mid-route. ChangeToState then reports the
	/// switch-cover end with widget 0 instead of the current bunker's id.
	/// </summary>
	public bool IsStopBetweenBunker
	{
		get;
		set;
	}
	public bool isBeDiscover;
	[HideInInspector]
	public FBulletCameraController bulletCameraController;
	public bool isBulletKill;
	/// <summary>
	/// Time fire was pressed during the post-move phase of a bunker route. A Stand request within 1
	/// s of it force-ends the route move; every Stand or Move request resets it to 0.
	/// </summary>
	public float postMoveStartFireTime;
	[HideInInspector]
	public int BombAreaId;
	[HideInInspector]
	public bool IsInBombArea;
	/// <summary>
	/// Backing field of CreatedUnitNum; OnUnitDied decrements it.
	/// </summary>
	private int _createdUnitNum;
	/// <summary>
	/// Whole seconds left before DoTeleport; each TeleportDelay call decrements it by one.
	/// </summary>
	private float teleportDelayCountDown;

	public float tauntValue = 50f;
	public float hateFractor4Bot = 1f;

	/// <summary>
	/// Event keys that AttachEvent subscribes and DetachEvent removes. OnFireEvent's switch decides
	/// what each key does.
	/// </summary>
	private uint[] eventKeyArray = new uint[]
	{
		FEventDefine.Touch_Begin,
		FEventDefine.Touch_Moved,
		FEventDefine.Touch_End,
		FEventDefine.CameraInterpolatioFinished,
		GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT,
		GameLogicEventDefs.PLAYER_AIMING_EVENT,
		FEventDefine.ReloadCDFinished,
		FEventDefine.CountdownFinished,
		FEventDefine.CutsceneBegin,
		FEventDefine.CutsceneFinished,
		FEventDefine.ReCalcBunker,
		FEventDefine.HeavenlyLightNotify,
		FEventDefine.HeavenlyLightEnter,
		GameLogicEventDefs.CAMERA_MOVE_EVENT
	};

	/// <summary>
	/// Callbacks for the movement pad. The matching MoveXxxPress and MoveXxxRelease methods call
	/// them; any may be left null, because the callers check first.
	/// </summary>
	public MoveMethod MoveLeft;
	public MoveMethod MoveLeftRel;
	public MoveMethod MoveLeftUp;
	public MoveMethod MoveLeftUpRel;
	public MoveMethod MoveLeftDown;
	public MoveMethod MoveLeftDownRel;
	public MoveMethod MoveRight;
	public MoveMethod MoveRightRel;
	public MoveMethod MoveRightUp;
	public MoveMethod MoveRightUpRel;
	public MoveMethod MoveRightDown;
	public MoveMethod MoveRightDownRel;
	public MoveMethod MoveUp;
	public MoveMethod MoveUpRel;
	public MoveMethod MoveDown;
	public MoveMethod MoveDownRel;

	/// <summary>
	/// Animator blend vector. desVec is the target set by SetMoveBehavior, and preVec is the value
	/// DoCharacterAnimationTrans moves toward it by 0.2 per frame and writes to MoveX and MoveZ.
	/// </summary>
	private Vector2 preVec = Vector2.zero;
	private Vector2 desVec = Vector2.zero;
	/// <summary>
	/// Offsets added to the pawn's eyeOffset to give the standing and crouching eye heights that
	/// UpdateSoilderPos moves between.
	/// </summary>
	public Vector3 standSoilderPos = Vector3.zero;
	public Vector3 crouchSoilderPos = new Vector3(0f, -0.5f, 0f);
	/// <summary>
	/// Upward speed that OnClickJump passes to FFreeMover.Jump.
	/// </summary>
	public float jumpSpeed = 5f;
	/// <summary>
	/// Mask for the Floor layer, computed in Awake; it stays -1 (all layers) until then.
	/// </summary>
	private int floorLayerMask = -1;
	public int FloorLayerMask
	{
		get { return floorLayerMask; }
	}
	/// <summary>
	/// Returned by FreeModeIsGround; nothing in this class changes it from true.
	/// </summary>
	private bool isGrounded = true;

	/// <summary>
	/// Caches the scene objects and components that later methods use without null checks: the
	/// MainCamera-tagged object and its FCameraController, the HUD, the lansquenet and skill-item
	/// managers, and every AIAttackPosition. Instance is assigned before base.Awake runs.
	/// </summary>
	public override void Awake()
	{
		mInstance = this;
        base.Awake();
		myTransform = transform;

        floorLayerMask = LayerMask.GetMask("Floor");

        charactorId = FPVPManger.Instance.CharactorId;
		Player = gameObject;
		// FindGameObjectWithTag returns null when nothing is tagged MainCamera, and the
		// GetComponent call on the next line would then throw.
		CameraObject = GameObject.FindGameObjectWithTag("MainCamera");
		CameraController = CameraObject.GetComponent<FCameraController>();
		myHUD = gameObject.GetComponent<FHUD>();
		lansqunetMgr = gameObject.GetComponent<FInGameLansquenetManager>();
		skillItemMgr = gameObject.GetComponent<FInGameSkillItemManager>();

        AIPositions = GameObject.FindGameObjectsWithTag("AIAttackPosition");

		FGlobalMiscData.Instance.isLoadingLevel = false;
		isBulletKill = false;
		IsInBombArea = false;

		// Height and center are snapshotted here so both RefreshCharactorControllerHeight variants
		// can restore the standing shape. Without a controller, the defaults of 1.9 and zero
		// remain.
		charController = gameObject.GetComponentInChildren<CharacterController>();
		if (charController != null)
		{
			originalCharHeight = charController.height;
			originalCharCenter = charController.center;
		}
		else
		{
			FDebug.LogForDebug("m_characterController is null! this=" + this.ToString());
		}

		// PVP mode reuses an existing FPVPSkillManager or adds one; UseSkillByID sends
		// server-confirmed skills through it.
		if (FGlobalMiscData.Instance.IsPVPMode())
        {
			pvpSkillMananger = gameObject.GetComponent<FPVPSkillManager>();
            if (pvpSkillMananger == null)
            {
                pvpSkillMananger = gameObject.AddComponent<FPVPSkillManager>();
            }
        }
	}

	public override void InitPawnAndAnimator(bool isSwitchPawn)
	{
		base.InitPawnAndAnimator(isSwitchPawn);
        
	}

	// Use this for initialization
	public override void Start()
	{
		// teamNum is set before the pawn is tagged with it and before OnSceneChanged picks a team
		// spawn cover. InitPlayerStates runs before OnSceneChanged, whose bunker placement calls
		// ChangeToState.
		base.Start();
		partSoundMgr = this.GetComponentInChildren<FWeaponHitPartSoundMgr>();
		if(FGlobalMiscData.Instance.IsTeamGame())
		{
			teamNum = FPVPManger.Instance.PVPTeamNum;
		}

		if(myPawn != null)
		{
			myPawn.teamNum = teamNum;
		}
		// Auto-aim follows the assist option, overriding the inspector value.
		enableAutoAim = FGlobalMiscData.GetIsAssist();
		bLoadingFrontEnd = false;
		isBeDiscover = false;
		gameManager = FGameManager.GetGameManagerSlow();

		InitPlayerStates();
		InitPlayerAppearance();

		OnSceneChanged();
		NotifyTaskManager();
		InitPVP();
		InitChlg();

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_CONTROLLER_READY, myPawn, null);  //通知低血血量提示组件

        //关注跟随PVP对象
        if (FGlobalMiscData.Instance.IsPVPMode() && FPVPManger.Instance.isChangeObPlayer)
        {
            FGameManager.Instance.GamelookNetMgr.SendChangeObserveTargetReq(FPVPManger.Instance.lookRoleId);
        }

	}

	private void InitPlayerStates()
	{
		// Runs at most once. ChangeToState also calls it lazily when playerState is still null.
		if (playerState != null)
		{
			FDebug.LogForDebug("player stat has init! no need init twice!");
			return;
		}
		// Free-move PVP gets a different, four-state pool; every other mode gets all six
		// cover-mode states.
		if (IsFreeMoveMode())
		{
			FreeModeInitPlayerStates();
		}
		else
		{
			statePool = new FState[(int)EPlayerState.PlayerState_Max];
			statePool[(int)EPlayerState.PlayerState_Crouch] = new FCrouchState();
			statePool[(int)EPlayerState.PlayerState_Crouch].Init();
			statePool[(int)EPlayerState.PlayerState_Standing] = new FStandingState();
			statePool[(int)EPlayerState.PlayerState_Standing].Init();
			statePool[(int)EPlayerState.PlayerState_Stand] = new FStandState();
			statePool[(int)EPlayerState.PlayerState_Stand].Init();
			statePool[(int)EPlayerState.PlayerState_Crouching] = new FCrouchingState();
			statePool[(int)EPlayerState.PlayerState_Crouching].Init();
			statePool[(int)EPlayerState.PlayerState_Move] = new FMoveState();
			statePool[(int)EPlayerState.PlayerState_Move].Init();
			statePool[(int)EPlayerState.PlayerState_Driving] = new FDrivingState();
			statePool[(int)EPlayerState.PlayerState_Driving].Init();


			// Every cover-mode session starts crouched in cover. The initial state is activated
			// and started directly, without ChangeToState's guards or its success event.
			playerState = statePool[(int)EPlayerState.PlayerState_Crouch];
			playerState.SetActive(true);
			playerState.Start();
		}
	}

	/// <summary>
	/// Syncs the animator's SlideDir with curBunkerMoveDir, which starts as MoveDir_Up, the
	/// no-slide value 2.
	/// </summary>
	private void InitPlayerAppearance()
	{
		myAnimator.enabled = true;
		SlideDir = (int)curBunkerMoveDir;
		myAnimator.SetInteger("SlideDir", SlideDir);

	}

	private void NotifyTaskManager()
    {
        FTaskManager.NotifyPlayerReady(new FTaskTargetReadyPlayer{ obj = myPawn, weaponManager = myWeaponManager});
    }

	private void InitPVP()
	{
		// Observers only report that loading finished, and only when not switching the observed
		// player. They return before any sender, score or free-move setup.
		if (FPVPManger.Instance.IsObMode())
		{
			if (FGameManager.Instance.GamelookNetMgr != null && !FPVPManger.Instance.isChangeObPlayer)
			{
				FGameManager.Instance.GamelookNetMgr.SendObserverLoadFinish();
			}
			return;
		}

		// Everything below needs a network sender, which InitControllerActionSender creates only
		// in team games.
		if ((FGlobalMiscData.Instance.IsTeamGame()) && actionSender != null)
		{
            FMatchMsgManager.Instance.ResetNetDelay();

			if (FGlobalMiscData.Instance.IsPVPMode() && FPVPManger.Instance.PVPNetMode == EPVPNetMode.OfflinePVP)  
			{
				FPVPOfflineManager.instance.StartLogic();
			}
			else
			{
				// The load-finished or reconnect message is sent 0.1 s later by Invoke, which
				// takes the method name as a string; renaming SendFinishLoadMap or
				// SendFinishReconnect breaks this call without a compile error.
				if (FMultiPVEConnectMgr.Instance == null || !FMultiPVEConnectMgr.Instance.isPveTeamReconnectting)
				{
					Invoke("SendFinishLoadMap", 0.1f);
				}
				else
				{
					Invoke("SendFinishReconnect", 0.1f);
				}
			}


			//记积分
			if (!FPVPManger.Instance.IsLansquenetKOF())  //放到收到战斗开始消息处，以求同步(为决胜之巅)
			{
				if (!FPVPManger.Instance.IsSelectLansPK())  //抢地盘不记积分
				{
					FPVPManger.Instance.AddPlayerScoreData(this.charactorId, FGlobalPlayerData.Instance.PlayerName, this.teamNum, FGlobalPlayerData.Instance.PlayerGid);
				}
			}

			// Free-move team games need a mover component owned by this controller, plus one
			// position-sync component; ENABLE_NEW_FREE_MOVE_CODE decides which one.
			if(FGlobalMiscData.Instance.isFreeMoveMode)
			{
				//移动MOVE
				this.freeMover = this.gameObject.GetComponent<FFreeMover>();
				if (this.freeMover == null)
				{
					this.freeMover = this.gameObject.AddComponent<FFreeMover>();
				}
				if (freeMover != null)
				{
					freeMover.ownerController = this;
				}
				
				if(FPVPManger.ENABLE_NEW_FREE_MOVE_CODE)
				{
					//自由移动PVP
					this.freeMoveSender = this.gameObject.GetComponent<FFreeMoveSender>();
					if (this.freeMoveSender == null)
					{
						this.freeMoveSender = this.gameObject.AddComponent<FFreeMoveSender>();
					}
					if (this.freeMoveSender != null)
					{
						this.freeMoveSender.controller = this;
					}
				}
				else
				{
        			//自由移动PVP
					this.playerTrackListener = this.gameObject.GetComponent<FPlayerTrackListener>();
					if (this.playerTrackListener == null)
					{
						this.playerTrackListener = this.gameObject.AddComponent<FPlayerTrackListener>();
					}

					this.playerTrackListener.playerController = this;
					this.playerTrackListener.Enable = true;
				}

			}
		}
	}

	private void InitChlg()
	{
		if (!FChallengeManager.IsChlging)
		{
			return;
		}
		FDebug.Log("---FPlayerController.InitChlg");
	}

	private void SendFinishReconnect()
	{
		// Invoked 0.1 s after Start when rejoining a team PVE match. A dropped match connection
		// hands over to the disconnect handler before anything is sent.
		if ((FGlobalMiscData.Instance.IsTeamGame() && actionSender != null))
		{
			if (FMatchGCPConnection.Instance.GetNetState() != NetState.Connected)	//检查长连接状态
			{
                FPVPFileLogger.LogError("FMatchGCPConnection is not connected, Quit to main menu!");
                FPVPManger.Instance.ExceptionMgr.OnPVPNetDisconnected();
				return;
			}

			FMatchMsgManager.Instance.SendHeartBeat();	//发给GPS心跳包

			FPVEPlayerMoveMgr pveMoveMgr = FGameManager.Instance.PVEPlayerMoveMgr;
			pveMoveMgr.InitBunkersRelation();

			// Picks a cover not already taken by reconnecting teammates on the current sub-level.
			// When none is free, the current bunker's widget id is used, which needs CurBunker to
			// be set already.
			FMatchWidget matchWidget = pveMoveMgr.GetNoUsedWidget(FMultiPVEConnectMgr.Instance.reconnectTeamerCoverInfoList, FMultiPVEConnectMgr.Instance.reconnectSubLevel, this.charactorId);

			FPVPManger.Instance.SpawnCoverId = (null != matchWidget) ? matchWidget.WidgetID : this.CurBunker.GetComponent<FMatchWidget>().WidgetID;

			actionSender.SendLoadMapFinishedByRealy(FPVPManger.Instance.SpawnCoverId);
		}
	}

	private void SendFinishLoadMap()
	{              
		// Invoked 0.1 s after Start. It checks the connection first, then sends a heartbeat, then
		// exactly one of the half-join or normal load-finished messages; non-PVP maps report id 0.
		if (FGlobalMiscData.Instance.IsTeamGame() && actionSender != null)
		{
            if (FMatchGCPConnection.Instance.GetNetState() != NetState.Connected)	//检查长连接状态
            {
                FPVPFileLogger.LogError("FMatchGCPConnection is not connected, Quit to main menu!");
                FPVPManger.Instance.ExceptionMgr.OnPVPNetDisconnected();
                return;
            }

			FMatchMsgManager.Instance.SendHeartBeat();	//发给GPS心跳包
            int mapId = FGlobalMiscData.Instance.IsPVPMode() ? FDesertStar.GetPVPMapId() : 0;

			// The half-join flag is cleared as it is used, so only this load sends the half-join
			// variant.
			if (FPVPManger.Instance.RoomMgr.IshalfJoin)
			{
				FPVPManger.Instance.RoomMgr.IshalfJoin = false;
                actionSender.SendHalfLoadMapFinish(mapId);
			}
			else
			{
                actionSender.SendLoadMapFinished(mapId);
			}

			if(FGlobalMiscData.Instance.IsTeamPVEMode())
			{
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_TRIGGER_LEVEL_TIPS, new FLevelTipsTriggerBySubLevelStart(), null);
			}
		}
	}

	protected override void InitControllerActionSender()
	{
		// Observers get no sender, and neither do award levels outside team games. actionSender
		// then stays null, and network calls guarded by a null check are skipped.
		if( FPVPManger.Instance.IsObMode() )
		{ 
			return;
		}

		// Team games use the match sender and other levels use the level sender. An existing
		// component is reused before a new one is added.
		if (FGlobalMiscData.Instance.IsTeamGame())
		{
			actionSender = GetComponent<FMatchMsgSender>();
			if (actionSender == null)
			{
				actionSender = gameObject.AddComponent<FMatchMsgSender>();
			}
		}
        else if (!FGlobalMiscData.Instance.IsAwardLevel())
		{
			actionSender = GetComponent<FLevelActionSender>();
			if (actionSender == null)
			{
				actionSender = gameObject.AddComponent<FLevelActionSender>();
			}
		}

	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Releases bunker ownership so the bunker no longer refers to a destroyed controller, then
		// uninitialises every pooled state.
		if (CurBunker != null)
		{
			CurBunker.OwnedController = null;
		}
		playerState = null;
		if (statePool != null)
		{
			for (int i = 0; i < statePool.Length; ++i)
			{
				if (statePool[i] != null)
				{
					statePool[i].UnInit();
				}
			}

		}
		Resources.UnloadAsset(switchWeaponSound);
		lansqunetMgr = null;
		// Clears the singleton so Instance no longer returns this destroyed controller.
		mInstance = null;
		actionSender = null;
	}

	public override void AttachEvent()
	{
		for (int i = 0; i < eventKeyArray.Length; ++i)
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
	}

	public override void DetachEvent()
	{
		for (int i = 0; i < eventKeyArray.Length; ++i)
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
	}

	public override void OnSceneChanged()
	{
        // Chooses the starting cover. Team PVE always uses Bunker0. Team PVP uses the server's
        // spawn cover and falls back to Bunker0. Other levels enter the scene vehicle, or fire
        // Ending when there is none.
        if (FGlobalMiscData.Instance.IsTeamGame())
		{
			if(FGlobalMiscData.Instance.IsTeamPVEMode())
			{
				GotoBunker0(true);
			}
			else
			{
				if(false == GotoSpawnPoint(teamNum))
				{
					GotoBunker0(true);
				}
			}
		}
        else
        {
            if (false == GotoVehicle())
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Ending, null);
            }
        }
	}

    public bool OrderLansquenetEnterScene()
    {
        if (lansqunetMgr == null)
            return false;

        return lansqunetMgr.OrderLansquenetEnterScene();
    }

    public bool OrderLansquenetGetPosition()
    {
        if (lansqunetMgr == null)
            return false;

        return lansqunetMgr.OrderLansquenetGetPosition();
    }

    public bool OrderLansquenetLeaveScene()
    {
        return lansqunetMgr.OrderLansquenetLeaveScene();

    }

	public override bool IsCrouchState()
	{
		// This and the other state queries below return false before the pool is initialised.
		if (playerState == null)
		{
			return false;
		}
		return playerState.GetState() == EPlayerState.PlayerState_Crouch;
	}

	public bool IsStanding()
	{
		if (playerState == null)
		{
			return false;
		}
		return playerState.GetState() == EPlayerState.PlayerState_Standing;
	}

	public bool IsStand()
	{
		if (playerState == null)
		{
			return false;
		}
		return playerState.GetState() == EPlayerState.PlayerState_Stand;
	}

	public bool IsCrouching()
	{
		if (playerState == null)
		{
			return false;
		}
		return playerState.GetState() == EPlayerState.PlayerState_Crouching;
	}

	public bool IsMove()
	{
		if (playerState == null)
		{
			return false;
		}
		bool isMove = playerState.GetState() == EPlayerState.PlayerState_Move;
		// In cover mode the Move state can be active while its mover is not moving, so
		// FMoveState.IsMove refines the answer. IsMoving below only checks the state id.
		if (isMove && !IsFreeMoveMode())
		{
			FMoveState moveState = playerState as FMoveState;
			if (moveState != null)
			{
				return moveState.IsMove();
			}
		}
		return isMove;
	}

	public bool IsMoving()
	{
		if (playerState == null)
		{
			return false;
		}
		return playerState.GetState() == EPlayerState.PlayerState_Move;
	}
	
	/// <summary>
	/// Returns EMoveType_Unknown whenever the current state is not a move state.
	/// </summary>
	public FMoveState.EMoveType GetMoveType()
	{
		if ((playerState) is FMoveState)
		{
			FMoveState moveState = playerState as FMoveState;
			return moveState.GetMoveType();
		}
		return FMoveState.EMoveType.EMoveType_Unknown;
	}


	public bool IsDriving()
	{
		return drivenVehicle != null;
	}

	/// <summary>
	/// Hides or shows the pawn's mesh, its current weapon and any driven vehicle's skinned meshes,
	/// and stops firing in every case.
	/// </summary>
	public void SetVisible(bool bVisible)
	{
		if (myPawn && myPawn.skinnedmeshRender != null)
		{
			myPawn.skinnedmeshRender.enabled = bVisible;
		}

		if (myPawn && myPawn.weaponManager)
		{
			FWeapon weapon = myPawn.weaponManager.currentWeapon;
			if (weapon)
			{
				weapon.SetWeaponMeshRenderVisible(bVisible);
			}
		}

		if (drivenVehicle != null)
		{
			SkinnedMeshRenderer[] smrs = drivenVehicle.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
			for (int i = 0; i < smrs.Length; ++i)
			{
				smrs[i].enabled = bVisible;
			}
		}

		StopFire();
	}


	/// <summary>
	/// Central state switch for cover mode. A request passes a series of guards, and any of them
	/// can drop it silently. Only then is the old state stopped, the new one started and
	/// PLAYER_STATE_CHANGE_SUCCESE fired. bForce only bypasses the Crouching guards.
	/// </summary>
	public void ChangeToState(EPlayerState newState, bool bForce = false)
	{
		// Builds the pool lazily if this is called before Start.
		if (playerState == null)
		{
			InitPlayerStates();
		}
		
		// Free-move PVP skips every guard below and uses FreeModeChangeToState instead.
		if (IsFreeMoveMode())
		{
			FreeModeChangeToState(newState);
			return;
		}

		// Asking for the current state does nothing, except for Move. A navmesh or path move
		// enters Move again so its new destination takes effect; a pending bunker-route move over
		// an active bunker-route move is dropped.
		if (playerState.GetState() == newState)
		{
			if (newState != EPlayerState.PlayerState_Move)
			{
				return;
			}
			else
			{
				//特殊处理一下路径移动同过掩体移动
				if (moveType == GetMoveType() && moveType == FMoveState.EMoveType.EMoveType_BunkerRouteMove)
				{
					return;
				}
			}
		}

		// Every request is dropped while the current state is suspended, as it is between
		// CutsceneBegin and CutsceneFinished.
		if (playerState.IsSuspend())
		{
			//for cutscene
			return;
		}

		// While moving, only another Move is accepted, except that a running bunker move may also
		// be interrupted to Standing or Crouching.
		if (IsMove() && newState != EPlayerState.PlayerState_Move)
		{
			if (!IsBunkerMoving || (newState != EPlayerState.PlayerState_Standing && newState != EPlayerState.PlayerState_Crouching))
			{
				return;
			}
		}

		// Standing is refused while the current weapon reloads, and when the player is already in
		// Standing, Stand or Crouching.
		if (newState == EPlayerState.PlayerState_Standing)
		{
            if (this.myWeaponManager != null && this.myWeaponManager.currentWeapon != null && myWeaponManager.currentWeapon.Reloading)
            {
                return;
            }
            else if (playerState.GetState() == EPlayerState.PlayerState_Standing
            || playerState.GetState() == EPlayerState.PlayerState_Stand
            || playerState.GetState() == EPlayerState.PlayerState_Crouching)
            {
                return;
            }
		}
		else if (newState == EPlayerState.PlayerState_Crouching)
		{
			// Without bForce, Crouching is refused from Crouching, Crouch or Standing, and while
			// the weapon manager is in skill state. CutsceneFinished passes bForce so the player
			// crouches regardless.
			if (!bForce)
			{
				if (playerState.GetState() == EPlayerState.PlayerState_Crouching
				|| playerState.GetState() == EPlayerState.PlayerState_Crouch
				|| playerState.GetState() == EPlayerState.PlayerState_Standing)
				{
					return;
				}
			}
			if (!bForce && myWeaponManager.IsInSkillState())
			{
				return;
			}

			// Crouching during a bunker move sets the weapon hand and pose from GetNowBunker,
			// which may be the middle bunker.
			if(IsBunkerMoving)
			{
				FBunker nowBunker = GetNowBunker();
				CheckWeaponHand(nowBunker);
			}
		}
		else if(newState == EPlayerState.PlayerState_Stand)
        {
			// A Stand request within 1 s of firing in a route's post-move phase force-ends the
			// route move. For example, fire at t=10.2 and Stand at t=10.9 calls
			// StartFireForceMoveEnd; Stand at t=11.3 does not. The timestamp is cleared in both
			// cases.
			if (!FPVPManger.DISABLE_FIX_BUNKER_NOT_MOVE_BUG && postMoveStartFireTime > 0.01f)
			{
				if(Time.time < postMoveStartFireTime + 1.0f)
				{
					StartFireForceMoveEnd();
				}
			}
			
			postMoveStartFireTime = 0f;
        }
        else if (newState == EPlayerState.PlayerState_Move)
        {
			postMoveStartFireTime = 0f;
        }

		// A direct switch from Standing to Crouch is dropped, with only a log entry.
		if (newState == EPlayerState.PlayerState_Crouch && playerState.GetState() == EPlayerState.PlayerState_Standing)
		{
			FDebug.Log("do nothing: (newState == EPlayerState.PlayerState_Crouch && this.playerState.GetState() == EPlayerState.PlayerState_Standing)");
			return;
		}

		// In networked team games, leaving a move state reports the end of the cover switch.
		// Entering Move first clears IsStopBetweenBunker.
		if (FGlobalMiscData.Instance.IsTeamGame() && actionSender != null)
		{
			if (newState == EPlayerState.PlayerState_Move)
			{
				int newDstWidgetID = FMatchMapMgr.GetWidgetID(CurBunker.gameObject);
				int scrWidgetId = 0;
				if(srcBunker != null)
				{
					scrWidgetId = FMatchMapMgr.GetWidgetID(srcBunker.gameObject);
				}

				IsStopBetweenBunker = false;
			}

			FMoveState oldMoveState = playerState as FMoveState;
			if (oldMoveState != null)
			{
				// Interrupting a bunker route mid-way sends the exact position and route indexes
				// and marks the player as stopped between bunkers, so the end message carries
				// widget 0.
				if (IsBunkerMoving && actionSender != null)
				{
					FMoveState moveState = (FMoveState)statePool[(int)EPlayerState.PlayerState_Move];
					FBunkerRouteMover mover = moveState.myBunkerRouteMover;
					actionSender.SendSyncPosition(this.transform.position, SrcBunker, DstBunker, mover.nowIndex, mover.nowNextIndex);

					IsStopBetweenBunker = true;
				}

				int moveEndWidgetID = 0;
				if (!IsStopBetweenBunker)
				{
					moveEndWidgetID = FMatchMapMgr.GetWidgetID(CurBunker.gameObject);
				}
				// Team PVE sends no switch-cover-end messages.
				if(!FGlobalMiscData.Instance.IsTeamPVEMode())
				{
					actionSender.SendSwitchCoverEnd(moveEndWidgetID);
				}
			}
		}

		// The order matters. The old state is stopped and deactivated before the new one is
		// activated, and a Move state receives its type and destination before Start so Start sees
		// them.
		playerState.Stop();
		playerState.SetActive(false);
		playerState = statePool[(int)newState];
		playerState.SetActive(true);
		if (newState == EPlayerState.PlayerState_Move)
		{
			FMoveState state = statePool[(int)newState] as FMoveState;
			state.SetMoveType(moveType);
			// Navmesh moves prefer the waypoint stored by FindPath(FWayPoint); FindPath(Vector3)
			// clears it, so the raw position is used instead. Bunker-route moves need no setup
			// here.
			if (moveType == FMoveState.EMoveType.EMoveType_NaveMeshMove)
			{
				if (moveDestWaypoint != null)
				{
					state.SetDestination(moveDestWaypoint);
				}
				else
				{
					state.SetDestination(this.moveDest);
				}
			}
			else if (moveType == FMoveState.EMoveType.EMoveType_PathMove)
			{
				state.SetPathPoints(movePaths);
			}
			else if (moveType == FMoveState.EMoveType.EMoveType_BunkerRouteMove)
			{
			}
		}
		playerState.Start();

        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            CameraController.SetCameraProperty(false);
        }

		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_STATE_CHANGE_SUCCESE, null, null);
	}

	/// <summary>
	/// Dispatcher callback for the subscribed keys. It returns false in every case.
	/// </summary>
	public override bool OnFireEvent(uint key, System.Object param1, System.Object param2)
	{
		switch (key)
		{
			case FEventDefine.Touch_Begin:
				break;
			case FEventDefine.Touch_Moved:
				break;
			// Only the end of a touch is used: it carries the total drag and the timing that
			// HandleTouchEndEvent turns into a swipe.
			case FEventDefine.Touch_End:
				TouchEndEvent evtTouchEnd = param1 as TouchEndEvent;
				float DeltaX = evtTouchEnd.DeltaX;
				float DeltaY = evtTouchEnd.DeltaY;
				float TouchStartTime = evtTouchEnd.TouchStartTime;
				float TouchEndTime = evtTouchEnd.TouchEndTime;
				HandleTouchEndEvent(DeltaX, DeltaY, TouchStartTime, TouchEndTime);
				break;
			case FEventDefine.CameraInterpolatioFinished: //The interpolation is done. Player may turn around if his head is facing toward the wrong direction
				FAIAttackPosition AIPosition = param1 as FAIAttackPosition;
				if (CurAIPosition != null && CurAIPosition.GetComponent<FAIAttackPosition>() == AIPosition)
				{
					FDebug.Log("CurAIAtackPosition clear!");
				}
				break;
			case GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT:
				PlayerChangeStateEvent evtChangeState = param1 as PlayerChangeStateEvent;
				ChangeToState(evtChangeState.newState);
				break;
			case GameLogicEventDefs.PLAYER_AIMING_EVENT:
				PlayerAimingEvent evtPlayerAiming = param1 as PlayerAimingEvent;
                // A dead player can still leave aiming but cannot enter it. The tutorial is told
                // when scope aiming opens.
                if (!myPawn.isDead || !evtPlayerAiming.isAiming)
                {
                    playerAiming = evtPlayerAiming.isAiming;
                    playerAimingTime = evtPlayerAiming.aimingTime;

                    if (evtPlayerAiming.isAiming)
                    {
                        if (mTutorialPhase != null)
                        {
                            mTutorialPhase.OnOpenSniperAiming();
                        }
                    }
                }
				break;
			case FEventDefine.ReloadCDFinished:
				ReloadCDFinished();
				break;
			case FEventDefine.CountdownFinished:
				FDebug.Log("FUICountdownMenu is Finished.");
				break;
			// A cutscene suspends every pooled state, so ChangeToState ignores requests until
			// CutsceneFinished, and shows the pause button.
			case FEventDefine.CutsceneBegin:
				PlayerStateSupend();
				isInCutscene = true;
				FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ShowPauseBtn, null);
				break;
			case FEventDefine.CutsceneFinished:
				PlayerStateResume();
				isInCutscene = false;
				// After the cutscene the player is forced back to Crouching unless a move is under
				// way.
				if (PlayerState == null || PlayerState.GetState() != EPlayerState.PlayerState_Move)
				{
					ChangeToState(EPlayerState.PlayerState_Crouching, true);
				}
				FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.HidePauseBtn, null);
				break;
			case FEventDefine.ReCalcBunker:
				// A bunker recalculation that arrives while the player is dead is postponed to
				// rebirth through stageMoveOnRevived.
				if (myPawn.isDead)
				{
					stageMoveOnRevived = true;
				}
				else
				{
					DoStageMove();
				}
				break;

			case FEventDefine.HeavenlyLightNotify: //请求施展技能
				{
					// In standalone PVE the gun belongs to the vehicle's controller while driving,
					// so that controller's fire is stopped as well as this one's.
					if (FGlobalMiscData.Instance.IsStandalonePVEMode())
					{
						FController innerGunController = drivenVehicle != null ? drivenVehicle.GetController() : this;
						if(innerGunController != null)
						{
							innerGunController.StopFire();
						}
					}
					
					StopFire();
					break;
				}
			case FEventDefine.HeavenlyLightEnter: //命中单位
				{					
					break;
				}
			case GameLogicEventDefs.CAMERA_MOVE_EVENT:
			{
				if (IsFreeMoveMode())
				{
					// In free-move mode, a horizontal camera drag of more than 0.5 px while
					// standing still turns the rotation animation on. The IsInvoking check keeps a
					// single pending DoCharacterAnimationRotaionEnd, which turns it off 0.1 s
					// after the first drag.
					if(MoveBehavior == MoveState.Non)
					{						
						CameraMoveEvent cameraMove = param1 as CameraMoveEvent;
						if(cameraMove != null && Mathf.Abs(cameraMove.deltaPixelX) > 0.5f)
						{
							DoCharacterAnimationRotaionBegin();
							if(!IsInvoking("DoCharacterAnimationRotaionEnd"))
							{
								Invoke("DoCharacterAnimationRotaionEnd", 0.1f);
							}
						}
					}

					DoCharacterAnimationAming();
				}
				break;
			}
			case GameLogicEventDefs.PLAYER_CONTROLLER_READY:
			{
				if(MyWeaponManager)
				{
					FreeModeNotifyFinishReload(MyWeaponManager.currentWeapon);
				}
				break;
			}
			default:
				FDebug.Log("OnFireEvent, unknown msg:" + key);
				break;

		}
		return false;
	}

	/// <summary>
	/// Sends the player along CurBunker's route toward the next bunker group. It clears the
	/// bunker-moving flag, stops fire and, in challenges, sets IsPlayerTurnOffHurt; PlayerRoute
	/// then builds the path. Nothing moves when CurBunker has no Route.
	/// </summary>
	private void DoStageMove()
	{
		IsBunkerMoving = false;

		if (MyWeaponManager && MyWeaponManager.currentWeapon)
		{
			MyWeaponManager.currentWeapon.StopFire();
		}

        if (FGameManager.Instance != null && FChallengeManager.IsChlging)
        {
            FGameManager.Instance.IsPlayerTurnOffHurt = true;
        }

		if (CurBunker.Route != null)
		{
            FBunkerGroup bunkerGroup = null;
            if (CurBunker.NextBunkerGroup != null)
            {
                bunkerGroup = CurBunker.NextBunkerGroup.GetComponent<FBunkerGroup>();
            }
			PlayerRoute(CurBunker.Route.GetComponent<FRoute>(), bunkerGroup);
		}
	}

	private void HandleTouchEndEvent(float DeltaX, float DeltaY, float StartTouchTime, float StopTouchTime)
	{
		// Swipe auto-aim only runs when both options are on, the camera is neither rotating nor
		// locked, time runs at normal speed, the player is crouched in cover and no slide target
		// is already set.
		if (!enableAutoAim || !enableSmoothTouch)
		{
			return;
		}

		if (CameraController.IsCameraRotationDirty())
		{
			return;
		}

		if(CameraController.IsLockCamera())
		{
			return;
		}

		//fix bug for time bomb
		if(IsTimeScaleDirty())
		{
			return;
		}

		if (!IsCrouchState())
		{
			return;
		}

		if (CurAIPosition != null)
		{
			return;
		}

        searchDir = MoveDir.MoveDir_Unknown;
        // Deltas are normalised by half the screen. On a 1920×1080 screen, DeltaX = 400 gives 400
        // / 960 ≈ 0.42. That counts as a swipe when the larger ratio exceeds
        // SwitchBunkerSlideAmount (0.25) and the touch lasted less than SwitchBunkerSlideTimer
        // (0.5 s).
        float halfScreenWidth = Camera.main.pixelWidth / 2.0f;
        float halfScreenHeight = Camera.main.pixelHeight / 2.0f;
        float normalizedXScale = DeltaX / halfScreenWidth;
        float normalizedYScale = DeltaY / halfScreenHeight;
		float xMoveLength = Mathf.Max(Mathf.Abs(normalizedXScale), Mathf.Abs(normalizedYScale));
        if ((StopTouchTime - StartTouchTime) < SwitchBunkerSlideTimer && (xMoveLength > SwitchBunkerSlideAmount))
        {
            // The dominant raw axis picks the direction. A tie goes to the vertical axis, and a
            // zero delta on the chosen axis counts as Up or Right.
            if (Mathf.Abs(DeltaX) <= Mathf.Abs(DeltaY))
            {
                if (DeltaY >= 0)
                {
                    searchDir = MoveDir.MoveDir_Up;
                }
                else
                {
                    searchDir = MoveDir.MoveDir_Down;
                }
            }
            else
            {
                if (DeltaX >= 0)
                {
                    searchDir = MoveDir.MoveDir_Right;
                }
                else
                {
                    searchDir = MoveDir.MoveDir_Left;
                }
            }
        }

        if (searchDir == MoveDir.MoveDir_Unknown)
		{
			return;
		}

		// The MoveDir value is passed as an int, matching GetAIPositionDir's codes: 0 left, 1
		// right, 2 up, 3 down.
		int Dir = (int)searchDir;
		GameObject AtackPosition = GetAIPosition(Dir);

		if (AtackPosition != null)
		{
			CurAIPosition = AtackPosition;
			DoSmoothSlide(Dir, AtackPosition);
		}
		searchDir = MoveDir.MoveDir_Unknown;
	}
	/// <summary>
	/// Same slide as a swipe, but for a direction given by the caller and without the touch, stance
	/// and time-scale checks.
	/// </summary>
	public void AutoAim(int Dir)
	{
		GameObject AtackPosition = GetAIPosition(Dir);

		if (AtackPosition != null)
		{
			CurAIPosition = AtackPosition;
			DoSmoothSlide(Dir, AtackPosition);
		}
	}

	/// <summary>
	/// The slide duration scales with the angle between the camera's forward and the target. For
	/// example, 30° at SwitchBunkerSlideRotationRate 60 gives 0.5 s. The camera controller performs
	/// the interpolation.
	/// </summary>
	private void DoSmoothSlide(int Dir, GameObject Target)
	{
        if (!enableAutoAim)
        {
            return;
        }
		Vector3 dir1 = CameraObject.transform.forward;
		Vector3 dir2 = Target.transform.position - CameraObject.transform.position;
		float angleDifference = Vector3.Angle(dir1, dir2);

		float Rate = SwitchBunkerSlideRotationRate;
		float Duration = Mathf.Abs(angleDifference) / Rate;
		CameraController.CalcCameraInterpolationParams(base.gameObject.transform.position, Target.transform.position, Dir, Duration);
	}

	public override int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	public void RefreshCharactorControllerHeight(bool bCrouch)
	{

		if (IsFreeMoveMode())
		{
			FreeModeRefreshCharactorControllerHeight(bCrouch);
			return;
		}

		if (charController == null)
		{
			return;
		}

		// Crouching shrinks the controller to 45% of its standing height and scales the center's y
		// the same way, so a height of 1.9 becomes 0.855. The controller is enabled in both cases,
		// which also reverses the disable done by EnterVehicle.
		if (!bCrouch)
		{
			charController.height = originalCharHeight;
			charController.center = originalCharCenter;
		}
		else
		{
			charController.height = originalCharHeight * 0.45f;
			Vector3 newCenter = originalCharCenter;
			newCenter.y = newCenter.y * 0.45f;
			charController.center = newCenter;

		}

		charController.enabled = true;
	}

	protected override void Update()
	{
		// After the game ends, only new challenge mode keeps a move state running; everything else
		// stops updating.
		if (postGameEnd)
		{
			if (FGlobalMiscData.Instance.IsChallengeNewMode() && playerState != null && playerState.GetState() == EPlayerState.PlayerState_Move)
			{
				playerState.Update();
			}
			return;
		}

		base.Update();

		if (CameraController != null)
		{
			CameraController.ResetCameraDirtyFlag();
		}

		if (playerState != null)
		{
			playerState.Update();
		}

		UpdateAIPosition();
		GetUserInputs();

		// Team games refresh the rebirth countdown while the player is dead, unless the
		// end-of-match message has arrived, and refresh the invincibility countdown after rebirth.
		if (FGlobalMiscData.Instance.IsTeamGame())
		{
			if (myPawn.isDead)
			{
                FGameManager gm = FGameManager.Instance;
                if (gm != null && gm.MatchMsgDispatcher != null && gm.MatchMsgDispatcher.IsReceiveEndMatchMsg())
                {
                }
                else
                {
                    UpdateRebornTime();
                }
			}
			else if (isInvincible)
			{
				UpdateInvincibleTime();
			}
		}

		//自由移动的人物动画
		DoCharacterAnimationTrans();
	}

	/// <summary>
	/// Suspends every pooled state, then the current one again (it is also in the pool), and
	/// broadcasts PlayerStateSuspend with true. statePool must already exist.
	/// </summary>
	public void PlayerStateSupend()
	{
		for (int i = 0; i < (int)EPlayerState.PlayerState_Max; ++i)
		{
			if (statePool[i] != null)
			{
				statePool[i].Suspend();
			}
		}

		if (playerState != null)
		{
			playerState.Suspend();
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PlayerStateSuspend, true, null);
	}

	/// <summary>
	/// Mirror of PlayerStateSupend. It resumes every pooled state and broadcasts PlayerStateSuspend
	/// with false.
	/// </summary>
	public void PlayerStateResume()
	{
		for (int i = 0; i < (int)EPlayerState.PlayerState_Max; ++i)
		{
			if (statePool[i] != null)
			{
				statePool[i].Resume();
			}
		}

		if (playerState != null)
		{
			playerState.Resume();
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PlayerStateSuspend, false, null);
	}

	private void UpdateAIPosition()
	{
              
		if (CameraController.IsCameraRotationDirty())
		{
			return;
		}

		if (CurAIPosition == null)
		{
			return;
		}

		// Drops the auto-aim target once the view turns away from it. The dot product of the view
		// direction and the direction to the target is compared with cos(AutoAimAngleOffset); with
		// 3°, a dot below about 0.9986 clears CurAIPosition. Skipped while the camera rotation is
		// marked dirty.
		Vector3 LookDir = Camera.main.transform.forward.normalized;
        
		Vector3 TargetPosition = CurAIPosition.transform.position;		
		
		Vector3 Dir = (TargetPosition - Camera.main.transform.position).normalized;
		float Angle = Vector3.Dot(LookDir, Dir);

		if (Angle < Mathf.Cos(Mathf.PI * (AutoAimAngleOffset / 180f)))
		{
			CurAIPosition = null;
		}
	}

	public override void OnDied(GameObject sender)
	{
		// Resets aiming, skills, FOV and sensitivity, then handles the death. Team games reset
		// fire animation flags, record the bunker, show the countdown UI and report a last shot.
		// Bunker ownership is released and every state is stopped. Festival, challenge and
		// new-challenge modes then show their revive or failure flows.
		base.OnDied(sender);
		myAnimator.SetBool("bSwitch", false);
		myAnimator.SetBool("bReload", false);

		// Starting point for UpdateRebornTime's countdown.
		pawnDeadTime = Time.time;
		IsInBombArea = false;

		SetPlayerAiming(false);
		FGameManager.Instance.DesertStar.OnPlayerDied();
		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(false, Time.time));
		StopAllSkill(false);

		Instance.IsInBombArea = false;
		if (!FGlobalMiscData.Instance.isFreeMoveMode)
		{
			CameraController.ChangeFOV(CameraController.DefaultFOV, false, 1f);
			CameraController.SensitivityX = CameraController.DefaultSensitivityX;
			CameraController.SensitivityY = CameraController.DefaultSensitivityY;
		}
		if (FGlobalMiscData.Instance.IsTeamGame())
		{
            myAnimator.SetBool("bFireLoop", false);
            myAnimator.SetBool("bFireStat", false);
			myAnimator.SetBool("IsBazookaEquip", false);
			myAnimator.SetInteger("SkillID", 0);
            if (CurBunker != null)
            {
                rebornBunkerId = FMatchMapMgr.GetWidgetID(CurBunker.gameObject);
            }

			//明确复活UI显示
			if (FGlobalMiscData.Instance.IsTeamPVEMode())
			{
                if (myHUD.fightTeamPVERevive != null)
				{
					myHUD.fightTeamPVERevive.Show(false);
				}
			}
            else
            {
                // Non-PVE team modes show the countdown immediately instead of waiting for the
                // next Update.
                UpdateRebornTime();
                if (myHUD.resurrectionTips != null && myHUD.resurrectionTips.resurrectionTimeObj != null)
                {
                    myHUD.resurrectionTips.resurrectionTimeObj.SetActive(true);
                }
            }

            if (actionSender != null)
            {
                actionSender.SendShotData(GetFaceRotation());
            }
		}
		if (CurBunker != null)
		{
			// Dying in a vehicle adds 5 to its bunker's CameraDistanceOffset on each death;
			// nothing here subtracts it.
			if (IsDriving())
			{
				FBunker vBunker = this.drivenVehicle.GetComponent<FBunker>();
				vBunker.CameraDistanceOffset += 5.0f;
				ApplyBunker(vBunker, false);
				CameraController.InitCamera();
			}

			CurBunker.OwnedController = null;
			CurBunker.InBunkerPawn = null;

		}

		// The active move state's mover is stopped explicitly. The loop then stops and deactivates
		// every pooled state, which leaves no state active until PlayerReborn picks one.
		FMoveState moveState = playerState as FMoveState;
		if (moveState != null)
		{
			moveState.Stop();
			moveState.MyMover.Stop();
		}
		for (int i = 0; i < statePool.Length; ++i)
		{
			if (statePool[i] != null)
			{
				statePool[i].Stop();
				statePool[i].SetActive(false);
			}
		}

		if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
		{
			myWeaponManager.currentWeapon.SkipReloading();
		}


		// Offline PVP respawns the player after 3 s through OfflinePlayerReborn.
		if(FPVPManger.Instance.IsOfflinePVP())
		{
			Invoke("OfflinePlayerReborn", 3.0f);
		}

        if (FFestivalManager.IsFestivaling && myHUD.fightFestivalRevive != null)
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false));
            if (FFestivalManager.Instance.FestivalRestReviveTimes > 0)
            {
                FFileLogger.Log("FESTIVAL: Died, Show Revive Panel");
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.FestivalPlayerRealDiedEvent);
            }
            else
            {
                FFileLogger.Log("FESTIVAL: Died, No Enough Diamonds or reviveTimes.");
                FFestivalManager.Instance.FestivalReviveFailure();
            }
        }

		if(FChallengeManager.IsChlging)
		{
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false));
			if (FGlobalPlayerData.Instance.ChlgLeftReviveTimes > 0)
			{
				//复活处理，挑战模式
				FFileLogger.Log("CHALLENGE: Died, Show Revive Panel");
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.ChallengePlayerRealDiedEvent);
			}
			//处理：在复活界面购买钻石少于复活所需的钻石数量，直接关闭复活界面，走玩家死亡失败流程
			else
			{
				FFileLogger.Log("CHALLENGE: Died, No Enough Diamonds");
				FGameManager.Instance.ChlgReviveFailure();
			}
		}
		if(FGlobalMiscData.Instance.IsChallengeNewMode())
		{
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false));
			if (FChallengeNewManager.Instance.ChlgLeftReviveTimes > 0)
			{
				//复活处理，挑战模式
				FFileLogger.Log("IsChallengeNewMode: Died, Show Revive Panel");
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.ChallengePlayerRealDiedEvent);
			}
			//处理：在复活界面购买钻石少于复活所需的钻石数量，直接关闭复活界面，走玩家死亡失败流程
			else
			{
				FFileLogger.Log("IsChallengeNewMode: Died, No Enough Diamonds");
				FChallengeNewManager.Instance.ChlgReviveFailure();
			}
		}

		if(FGlobalMiscData.Instance.isFreeMoveMode && playerTrackListener != null)
		{
			playerTrackListener.Enable = false;
		}
     
        // Death cancels any pending teleport countdown and hides its tip.
        CancelInvoke("TeleportDelay");
        if(null != this.myHUD && null != this.myHUD.transTip)
        {
           this.myHUD.transTip.gameObject.SetActive(false);
        }
     
	}

    /// <summary>
    /// Picks a random spawn cover of the player's team in group 0 and grants 1.5 s of
    /// invincibility.
    /// </summary>
    private void OfflinePlayerReborn()
    {
        FBunker spawnBunker = FMatchMapMgr.Instance.GetRandomSpawnPoint(teamNum, 0);
        PlayerReborn(spawnBunker, 1.5f);
    }

	/// <summary>
	/// Rebuilds the player at the given cover. Only a FRefinablePawn is despawned and respawned,
	/// restarted in its initial state and placed at the cover; other pawns only get the hurt-flag,
	/// UI and invincibility updates below.
	/// </summary>
	public void PlayerReborn(FBunker bunker, float invincibleDuration = 1.5f)
	{
		if (FGlobalMiscData.Instance.IsTeamGame())
		{
			CameraController.SetGrayCameraState(false);
		}

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PlayerReborn, null);
		if (actionSender != null)
		{
			actionSender.ClearLastSendRotation();
		}
		IsBunkerMoving = false;
		if (charController)
		{
			charController.enabled = true;
		}
		FRefinablePawn refiablePawn = myPawn as FRefinablePawn;
		if (refiablePawn != null)
		{
			// isRebornDespawn is true only while OnDespawned runs, so that call can tell a rebirth
			// apart from an ordinary despawn.
			refiablePawn.isRebornDespawn = true;
			refiablePawn.OnDespawned();
			refiablePawn.isRebornDespawn = false;
			refiablePawn.PlayerReborn(invincibleDuration);
			if (!FGlobalMiscData.Instance.IsPVPMode())
			{
				if (actionSender != null)
				{
                    actionSender.SendRebornReq(FMatchMapMgr.GetWidgetID(bunker));
				}
			}
            if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
            FGameManager.Instance.DesertStar.OnPlayerControllerReborn();
			myPawn.IsInDelayDied = false;
			myPawn.isDead = false;
            if (!myAnimator.enabled)	//防止playerstate中某些对myAnimator的调用出现空指针异常
            {
                myAnimator.enabled = true;
            }
            myAnimator.Rebind();
            // Free move restarts in Standing and cover mode in Crouch. Both are set directly,
            // without ChangeToState's guards.
            if (IsFreeMoveMode())
            {
                playerState = statePool[(int)EPlayerState.PlayerState_Standing];
                playerState.SetActive(true);
                playerState.Start();

            }
            else
            {
                playerState = statePool[(int)EPlayerState.PlayerState_Crouch];
                playerState.SetActive(true);
                playerState.Start();
            }


			CurBunker = bunker;
			bunker.InBunkerPawn = myPawn;
			nowInRouteIndex = CurBunker.IndexInRoutMgr;
			int widgetID = FMatchMapMgr.GetWidgetID(CurBunker.gameObject);

			SetWeaponSideByBunker(CurBunker);
			myAnimator.SetBool("IsStandUp", false);
			myAnimator.SetBool("bFireLoop", false);
			myAnimator.SetBool("bFireStat", false);
			myAnimator.SetBool("bReload", false);
            // Animator parameters are reset to a crouched, non-firing, non-sliding pose (SlideDir
            // 2) before the bunker and camera are applied.
            myAnimator.speed = 1;
			myAnimator.SetInteger("SlideDir", 2);
			MyAnimator.SetBool("IsSwitchBunker", false);
			MyAnimator.SetFloat("MoveSpeed", 0f);
			MoveBehavior = MoveState.Non;
			ApplyBunker(CurBunker, true);

			if (isInCutscene)
			{
				FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_CUTSCENE_CAMERA_END, null);
			}
			CameraController.InitCamera();

			gameObject.transform.position = CurBunker.GetCoverPosition();
			gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, CurBunker.PlayerYaw, gameObject.transform.eulerAngles.z);

			//通知移动服务器
			if (FGlobalMiscData.Instance.IsFreeMovePVP() && this.playerTrackListener != null)
			{
				this.playerTrackListener.Enable = true;
			}
		}

		FGameManager.Instance.IsTurnOffHurt = false;
		FDebug.Log("---IsTurnOffHurt set to false");

        if (FGlobalMiscData.Instance.IsTeamGame())
        {

			if (myHUD.resurrectionTips != null && myHUD.resurrectionTips.resurrectionTimeObj != null)
			{
				myHUD.resurrectionTips.resurrectionTimeObj.SetActive(false);
			}
			
			ShowInvincibleTips(invincibleDuration);
        }

		// A ReCalcBunker received while dead runs half a second after rebirth.
		if (stageMoveOnRevived)
		{
			Invoke("DoStageMove", 0.5f);
			stageMoveOnRevived = false;
		}
	}

	/// <summary>
	/// Starts the invincibility window. Update calls UpdateInvincibleTime while isInvincible is
	/// set, and CloseInvincibleShow ends the window after invincibleDuration seconds.
	/// </summary>
	public void ShowInvincibleTips(float invincibleDuration)
	{
		if (myHUD.resurrectionTips != null && myHUD.resurrectionTips.invincibleTimeObj != null)
		{
			myHUD.resurrectionTips.invincibleTimeObj.SetActive(true);
		}
		rebornTime = Time.time;
		isInvincible = true;
		invincibleTime = invincibleDuration;
		Invoke("CloseInvincibleShow", invincibleTime);
    }

	/// <summary>
	/// Fire, skills and lansquenets are stopped on every call. The reward, the result UI and the
	/// info events only happen on the first call, guarded by the global bGameEnd flag.
	/// </summary>
	public void OnGameEnd(bool bPlayerWin)
	{
		StopFire();
		myPawn.SetTempInvincible(true, 3f);
		StopAllSkill(false);
		this.lansqunetMgr.EndLogic();
        
        if (FGlobalMiscData.Instance.bGameEnd)
        {
            return;
        }

		FGlobalMiscData.Instance.bGameEnd = true;
		FGlobalPlayerData.Instance.GiveReward(bPlayerWin);
		this.bPlayerWin = bPlayerWin;
		this.gameEnd = true;

		FDebug.Log("OnGameEnd:" + this.bPlayerWin);
        // PVP picks the LM, bounty or normal result panel; other modes fire GameResultShowUI
        // instead.
        if (FGlobalMiscData.Instance.IsPVPMode() && myHUD != null && myHUD.PVPResuktNewUI != null)
        {
			if (FCompetitionMgr.Instance.isLMMode)
			{
				if (myHUD.PVPLMResuktNewUI != null)
				{
					myHUD.PVPLMResuktNewUI.Show(bPlayerWin);
				}
			}
			else if (FBountyMgr.Instance.isBountyMode)
			{
				if (null != myHUD.PVPBountyResuktNewUI)
				{
					myHUD.PVPBountyResuktNewUI.Show(bPlayerWin);
				}

			}
			else if (null != myHUD.PVPResuktNewUI)
			{
				myHUD.PVPResuktNewUI.Show(bPlayerWin);
			}
		}
		else
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GameResultShowUI, null);
		}

		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ShowGamePassInfo, 
            bPlayerWin, 
            FGlobalMiscData.ProgressInfo.CurLevelID);

        // 隐藏所有战斗界面
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false));
	}

	/// <summary>
	/// True when time does not run at normal speed, for example at a timeScale of 0.2. The 0.001
	/// tolerance absorbs float rounding.
	/// </summary>
	private bool IsTimeScaleDirty()
	{
		return Mathf.Abs(Time.timeScale - 1.0f) > 0.001f;
	}
    /// <summary>
    /// Side and pose go to the animator on every level. The weapon hand only changes outside
    /// vehicle levels, and side values other than 0 and 1 leave it unchanged.
    /// </summary>
    public void SetWeaponSideByBunker(FBunker bunker)
    {
		if (bunker == null)
		{
			return;
		}

		myAnimator.SetInteger("BunkerSideType", bunker.BunkerSideType); // 0.right  1.left
		myAnimator.SetInteger("BunkerPoseType", bunker.BunkerPoseType); // 0.normal  1.bottom

        if (!IsVehicleLevel())
        {
            if (bunker.BunkerSideType == 0)
            {
                myWeaponManager.SwitchHand(true);
            }
            else if (bunker.BunkerSideType == 1)
            {
                myWeaponManager.SwitchHand(false);
            }
        }
    }

	/// <summary>
	/// Points the camera and weapon hand at a bunker and refreshes the bunker buttons. With
	/// isChangeNowCurBunker false, as StartMove uses for middle bunkers, CurBunker stays unchanged.
	/// </summary>
	public void ApplyBunker(FBunker Bunker, bool setCamera, bool isChangeNowCurBunker = true)
	{
		if (Bunker == null)
		{
			return;
		}

		if(isChangeNowCurBunker)
		{
			CurBunker = Bunker;
		}

		float currentYaw = gameObject.transform.eulerAngles.y;
		Vector3 nextDir = Bunker.GetCoverPosition() - gameObject.transform.position;
		// PreMovingDuration is the raw difference between two 0–360 yaw values divided by
		// PreMoveRotateSpeed. Facing 0° with the cover at 90° gives 90 / 180 = 0.5 s. When the
		// player already stands on the cover position, the previous value is kept.
		if (nextDir.magnitude > float.Epsilon)
		{
			Quaternion nextRotation = Quaternion.LookRotation(nextDir);
			PreMovingDuration = Mathf.Abs(((nextRotation.eulerAngles).y - currentYaw) / PreMoveRotateSpeed); //rotateAngle / rate
		}

		CameraController.ApplyBunker(Bunker, setCamera);

		SetWeaponSideByBunker(Bunker);

		RefreshBunkerButtonVisbile();
	}

	public bool IsInSwitchBunker()
	{
		if ((playerState) is FMoveState)
		{
			FMoveState moveState = playerState as FMoveState;
			return moveState.GetMoveType() == FMoveState.EMoveType.EMoveType_BunkerRouteMove;
		}
		return false;
	}

	public bool IsNaveMeshNavigation()
	{
		if ((playerState) is FMoveState)
		{
			FMoveState moveState = playerState as FMoveState;
			return moveState.GetMoveType() == FMoveState.EMoveType.EMoveType_NaveMeshMove;
		}
		return false;
	}

	public bool IsPathNavigation()
	{
		if ((playerState) is FMoveState)
		{
			FMoveState moveState = playerState as FMoveState;
			return moveState.GetMoveType() == FMoveState.EMoveType.EMoveType_PathMove;
		}
		return false;
	}

	/// <summary>
	/// True during the turning phases before or after a bunker move; CanSwitchBunker refuses
	/// switches then.
	/// </summary>
	public bool IsInPreOrPostMove()
	{
		FMoveState moveState = playerState as FMoveState;
		if (moveState != null)
		{
			if (moveState.IsBunkerPreOrPostMoveState())
				return true;
		}
		return false;
	}

	/// <summary>
	/// Debug shortcut that wins the level. It marks challenge progress, reports a festival end,
	/// forces the tasks to win, then runs the game manager's EndGame and OnGameEnd.
	/// </summary>
	public void GMForceGameEnd()
	{
		if(FChallengeManager.IsChlging)
		{
			FChallengeManager.levels4Show.passedIdx = FChallengeManager.GetChlgSmallLevelIndex();
		}
        
        if(FFestivalManager.IsFestivaling)
        {
            gameManager.FestivalGameEndReq_C2S(true);
        }
       
		FTaskManager.Instance.ForceGameWin();

		gameManager.EndGame(true);
		OnGameEnd(true);
	}

	private void GetUserInputs()
	{
	}

	/// <summary>
	/// Leaves the level once. The game is resumed, and a give-up or leave message for the current
	/// mode is sent before ExitGameInner.
	/// </summary>
	public void QuitToMainMenu(EExitGameType exitGameType = EExitGameType.EnterMode)
	{
		if (bLoadingFrontEnd)
		{
			return;
		}

        if (FGameManager.Instance != null)
        {
            FGameManager.Instance.ClearPVPInfo();
        }

		bLoadingFrontEnd = true;
		FGameRoot.ResumeGame();
		// In a challenge, an odd current level index steps lastLevelIdx back by one.
		if (FChallengeManager.IsChlging && FChallengeManager.curLevelIdx % 2 == 1)
		{
			FChallengeManager.lastLevelIdx--;
		}

        if (FGlobalMiscData.Instance.gameMode == JalvoLiaMode.Level)
        {
            FGameManager.Instance.GiveUpLeveLReq();
        }
		else if (FGlobalMiscData.Instance.IsPVPMode())
		{
			FGameManager.Instance.GiveUpPVPReq();

			if (FPVPManger.Instance.RoomMgr.IsInManualRoom())
			{
				if (FPVPManger.Instance.RoomMgr.roomNetMgr != null)
					FPVPManger.Instance.RoomMgr.roomNetMgr.SendLeaveFightHalfWayReq(charactorId);
			}
			else
			{
				if (actionSender)		//防止快速通关时fightbeginmsg还没收到直接退出操作
				{
					actionSender.SendLeaveMatch();
				}
			}
		}
        else if (FGlobalMiscData.Instance.IsTeamPVEMode() && actionSender)
        {
            actionSender.SendLeaveMatch();
        }


		FGlobalMiscData.Instance.ExitGameInner(exitGameType);
	}

	public void RetryLevel()
	{
		if (isRetryingLevel)
			return;

		isRetryingLevel = true;

		FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
	}

	/// <summary>
	/// Skipped while the tutorial is in progress; otherwise it leaves the level once.
	/// </summary>
	public void GetAward()
	{
		//因为，1-1新手引导的奖励问题
		if (FGlobalMiscData.TutorialStatus == TutorialStatus.PROCESSING)
		{
			return;
		}

		if (bLoadingFrontEnd)
		{
			return;
		}

		bLoadingFrontEnd = true;
		FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
	}

    public void OnBtnLevelUpAwardClick()
    {
        if (bLoadingFrontEnd)
        {
            return;
        }

		FGlobalMiscData.TutorialPhase = TutorialPhase.UIGETDIAMOND_USAGE;
        bLoadingFrontEnd = true;
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }

	/// <summary>
	/// Consumes a pending searchDir the same way HandleTouchEndEvent does, under the camera-lock,
	/// stance and time-scale checks, and clears searchDir afterwards.
	/// </summary>
	protected virtual void HandleInputEvents()
	{
		if (CameraController != null && CameraController.IsLockCamera())
		{
			return;
		}
		if (!IsCrouchState())
		{
			return;
		}

		//fix bug: timebomb
		if(IsTimeScaleDirty())
		{
			return;
		}

        if (searchDir == MoveDir.MoveDir_Unknown)
        {
            return;
        }

        int Dir = (int)searchDir;
        GameObject AtackPosition = GetAIPosition(Dir);

        if (AtackPosition != null)
        {
            CurAIPosition = AtackPosition;
            DoSmoothSlide(Dir, AtackPosition);
        }

        searchDir = MoveDir.MoveDir_Unknown;
	}

    private bool isBunkerMoving = false;
    /// <summary>
    /// Route that GetBunkerRoute returns while the player is bunker moving.
    /// </summary>
    private FRoute curBunkerRoute;
	public FRoute CurBunkerRoute
	{
		get { return curBunkerRoute; }
		set { curBunkerRoute = value; }
	}
	
	/// <summary>
	/// Starts a bunker-route move to DstBunker, which BunkerMove has already set. A running move
	/// state is reset to Crouch directly, so the following ChangeToState(Move) is not dropped by
	/// its same-state rule.
	/// </summary>
	public void StartMove(MoveDir bunkerMoveDir)
	{
		moveType = FMoveState.EMoveType.EMoveType_BunkerRouteMove;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_STATE_MOVE_START, this, null);

        if (myPawn != null)
        {
            myPawn.PlayerCoverSound(false);
        }
		StopFire();
		if (IsMoving())
		{
			FMoveState oldMoveState = playerState as FMoveState;
			oldMoveState.Stop();
			oldMoveState.SetActive(false);
			playerState = statePool[(int)EPlayerState.PlayerState_Crouch];
			playerState.SetActive(true);
			playerState.Start();
		}
		CurBunkerMoveDir = bunkerMoveDir;
		// Ownership passes to the destination before the move starts, so CurBunker names the
		// destination for the whole move.
		CurBunker.OwnedController = null;
		CurBunker = DstBunker;
		CurBunker.OwnedController = this;
		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(false, Time.time));        
        ApplyBunker(DstBunker, false);

		// When a middle bunker lies between, its camera setup replaces the destination's, while
		// CurBunker stays the destination.
		middleBunker = GetMiddleBunker();
		if (middleBunker != null)
		{
			ApplyBunker(middleBunker, false, false);
		}

		ChangeToState(EPlayerState.PlayerState_Move);

		if (FPVPOfflineManager.instance.IsInOfflinePvp())
		{
			FPVPOfflineManager.instance.CanclePlayerHeal(myPawn);
		}

        if (null != this.myHUD && null != this.myHUD.timeBombUI)
        {
           this.myHUD.timeBombUI.gameObject.SetActive(false);
        }

        // Leaving a teleporter bunker cancels its countdown and hides its tip.
        CancelInvoke("TeleportDelay");
        if(this.myHUD.transTip != null)
        {
            this.myHUD.transTip.gameObject.SetActive(false);
        }
	}
	/// <summary>
	/// Checks and starts a left or right cover move. Returns false when the pawn is controlled, the
	/// state is suspended, the pawn is dead, a non-bunker move is running, or no bunker exists in
	/// that direction.
	/// </summary>
	public bool BunkerMove(MoveDir bunkerMoveDir)
	{
		if (myPawn.disableMoveWhenControlled)
		{
			return false;
		}

		if (playerState.IsSuspend())
		{
			return false;
		}

		if (IsMove() && GetMoveType() != FMoveState.EMoveType.EMoveType_BunkerMove && GetMoveType() != FMoveState.EMoveType.EMoveType_BunkerRouteMove)
		{
			return false;
		}

		if (myPawn != null && myPawn.isDead)
		{
			return false;
		}

		FBunker nextBunker = GetBunker(bunkerMoveDir);
		if (nextBunker == null)
		{
			return false;
		}
        // 统计数据
        FGameManager.Instance.DesertStar.OnPlayerMove(bunkerMoveDir);

		if (IsBunkerMoving)
		{
			// Asking again for the bunker already being moved to is ignored while the move runs.
			// Any other request retargets the destination, which is how a move is reversed.
			if (nextBunker.gameObject == DstBunker.gameObject && IsMoving())
			{
				return false;
			}
			else
			{
				DstBunker = nextBunker;
			}
		}
		else
		{
			DstBunker = nextBunker;
		}

		//从中间跳或者不跳
		GameObject srcBunkerTemp = null;
		// SrcBunker is the destination's neighbour on the side the player comes from: moving left
		// to bunker A gives A.RightBunker. Without such a neighbour, the current bunker is used.
		if (bunkerMoveDir == MoveDir.MoveDir_Left)
		{
			srcBunkerTemp = DstBunker.RightBunker;
		}
		else
		{
			srcBunkerTemp = DstBunker.LeftBunker;
		}
		if (srcBunkerTemp != null && srcBunkerTemp.GetComponent<FBunker>() != null)
		{
			SrcBunker = srcBunkerTemp.GetComponent<FBunker>();
		}
		else
		{
			SrcBunker = CurBunker;
		}

        StartMove(bunkerMoveDir);
		return true;
	}

	/// <summary>
	/// While moving, the same direction keeps the current destination, and the opposite direction
	/// returns the destination's neighbour on that side, or SrcBunker. When settled, the adjacent
	/// bunker is preferred over the second one, and only if that side is enabled. Up and Down
	/// return null.
	/// </summary>
	private FBunker GetBunker(MoveDir moveDir)
	{
		if (IsBunkerMoving)
		{
			FDebug.Log("---GetBunker IsBunkerMoving");
			if (CurBunkerMoveDir == moveDir)
			{
				FDebug.Log("---get DstBunker");
				return DstBunker;
			}

			FBunker srcMBunker = null; 
			FDebug.Log("---get SrcBunker");
			if (moveDir == MoveDir.MoveDir_Left && DstBunker.LeftBunker != null)
			{
				srcMBunker = DstBunker.LeftBunker.GetComponent<FBunker>();
			}
			else if (moveDir == MoveDir.MoveDir_Right && DstBunker.RightBunker != null)
			{
				srcMBunker = DstBunker.RightBunker.GetComponent<FBunker>();
			}

			if (srcMBunker != null)
			{
				return srcMBunker;
			}

			return SrcBunker;
		}
		else
		{
			if (moveDir == MoveDir.MoveDir_Left)
			{
				if(CurBunker.EnableMoveLeft && CurBunker.LeftBunker != null)
				{
					return CurBunker.LeftBunker.GetComponent<FBunker>();					
				}
				if(CurBunker.EnableMoveLeft && CurBunker.SecondLeftBunker != null)
				{
					return CurBunker.SecondLeftBunker.GetComponent<FBunker>();
				}
				
				return null;				
			}
			else if (moveDir == MoveDir.MoveDir_Right)
			{
				if (CurBunker.EnableMoveRight && CurBunker.RightBunker != null)
				{
					return CurBunker.RightBunker.GetComponent<FBunker>();
				}
				if (CurBunker.EnableMoveRight && CurBunker.SecondRightBunker != null)
				{
					return CurBunker.SecondRightBunker.GetComponent<FBunker>();
				}
				return null;
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the bunker in between for multi-bunker moves. Moving right, the destination's
	/// LeftMiddleBunker is tried first, then the source's RightMiddleBunker; moving left mirrors
	/// this. Returns null when middle bunkers are disabled globally and for vertical moves.
	/// </summary>
	public FBunker GetMiddleBunker()
	{
		if(FGlobalMiscData.Instance.IsDisableMiddleBunker)
		{
			return null;
		}
		//处理中间多个掩体
		if (CurBunkerMoveDir == MoveDir.MoveDir_Right)
		{
			if (DstBunker != null && DstBunker.LeftMiddleBunker != null)
			{
				return DstBunker.LeftMiddleBunker.GetComponent<FBunker>();
			}
			else if (SrcBunker != null && SrcBunker.RightMiddleBunker != null)
			{
				return SrcBunker.RightMiddleBunker.GetComponent<FBunker>();
			}
		}
		else if (CurBunkerMoveDir == MoveDir.MoveDir_Left)
		{
			if (DstBunker != null && DstBunker.RightMiddleBunker != null)
			{
				return DstBunker.RightMiddleBunker.GetComponent<FBunker>();
			}
			else if (SrcBunker != null && SrcBunker.LeftMiddleBunker != null)
			{
				return SrcBunker.LeftMiddleBunker.GetComponent<FBunker>();
			}
		}
		return null;
	}
	//获取当前掩体，在MIDDLE mover中的时候与其他地方用的掩体不同
	public FBunker GetNowBunker()
	{
		// While moving, CurBunker counts as long as the player is within the move state's slider
		// distance of it; beyond that the middle bunker is returned if there is one.
		if (IsBunkerMoving)
		{
			FMoveState srcMoveState = statePool[(int)(EPlayerState.PlayerState_Move)] as FMoveState;
			float magnitude = 0.0f;
			if (CurBunker != null)
			{
				magnitude = (gameObject.transform.position - CurBunker.gameObject.transform.position).magnitude;
			}

			if (srcMoveState != null && magnitude < srcMoveState.GetSliderDis()) //刚开始移动时还算src
			{
				return CurBunker;
			}
			else
			{
				FBunker middleBunker = GetMiddleBunker();
				if (middleBunker != null)
				{
					return middleBunker;
				}
			}
		}
		return CurBunker;
	}
	private FRoute GetBunkerRoute(MoveDir moveDir)
	{
		if (IsBunkerMoving)
		{
			return CurBunkerRoute;
		}
		if (moveDir == MoveDir.MoveDir_Left)
		{
			return CurBunker.LeftBunkerRoute;
		}
		else if (moveDir == MoveDir.MoveDir_Right)
		{
			return CurBunker.RightBunkerRoute;
		}
		return null;
	}

	/// <summary>
	/// Values double as animator SlideDir codes and GetAIPositionDir results: 0 left, 1 right, 2
	/// up, 3 down. MoveDir_None has the same value as MoveDir_Up.
	/// </summary>
	public enum MoveDir
	{
		MoveDir_Left = 0,
		MoveDir_Right,
		MoveDir_Up,
		MoveDir_Down,
		MoveDir_Unknown,
		MoveDir_None = 2,	// the animator's no-slide value (SlideDir 2)
	}

	/// <summary>
	/// Handles the fire button in cover mode. The held flag is set before any check, so a later
	/// weapon switch can resume fire. Fire is refused while dead, while switching weapons, or while
	/// moving (except during PVP bunker moves); in skill state the press confirms the skill
	/// instead.
	/// </summary>
	public override void StartFire()
	{
		isBtnStartFireClicked = true;

		if (myWeaponManager == null || myWeaponManager.currentWeapon == null)
		{
			return;
		}
        if (myPawn != null && myPawn.isDead)
        {
            return;
        }

        if (myWeaponManager.IsSwitchingWeapon())
        {
            return;
        }

        if (IsMoving())
        {
            if (!(FGlobalMiscData.Instance.IsPVPMode() && IsBunkerMoving))
            {
                return;
            }
        }

		if (FPVPManger.Instance.IsLansquenetPK() && myWeaponManager.IsInNewSkillCasting())
		{
			return;
		}

		if (!IsDriving() && myWeaponManager.IsInSkillState())
		{
			myWeaponManager.PlayerConfirmSkill(Vector3.zero);
			return;
		}
		
		if (IsFreeMoveMode())
		{
			FreeModeStartFire();
			StopBombOpreation(); //移动中射击要解除安置
			return;
		}
		
        //处理在掩体上移动再射击拉伸问题。
        if (IsBunkerMoving)
        {
            // Firing during a bunker move re-applies the hand and pose of the bunker returned by
            // GetNowBunker.
            FBunker curBunker = GetNowBunker();
            CheckWeaponHand(curBunker);
        }
		if (!FPVPManger.DISABLE_FIX_BUNKER_NOT_MOVE_BUG )
		{
			// Recorded for ChangeToState: a Stand request within 1 s of this time force-ends the
			// route move.
			if(IsPostMoveState())
			{
				postMoveStartFireTime = Time.time;
			}	
		}


		if (!myPawn.disableMoveWhenControlled)
		{
			// From cover, the first press only requests Standing; the weapon starts firing later.
			// A reloading weapon does not stand the player up, and a sniper with an empty magazine
			// does not stand either.
			if (!IsStand())
			{

				if (MyWeaponManager.currentWeapon.Reloading)
				{
					//狙击状态，如果在装弹的话，只要在人站起来时才能缩放视野，因此这边直接返还。
					return;
				}
				else if (MyWeaponManager.currentWeapon is FWeapon_Sniper)
				{
					if (MyWeaponManager.currentWeapon.curAmmoInCharge == 0)
					{
						return;
					}
					ChangeToState(EPlayerState.PlayerState_Standing);
					return;
				}					
				
				ChangeToState(EPlayerState.PlayerState_Standing);
				if (mTutorialPhase != null)
				{
					mTutorialPhase.OnStandUp();
				}					
			}				

			if (OnPreStarFireProcess())	//对于特殊武器，站立还会多做一些，直接返回
			{
				return;
			}
		}	

		// Reached when already standing, or when movement is disabled because the pawn is
		// controlled. The weapon fires, and the task system, the statistics and the aimed enemy's
		// AI are notified.
		myWeaponManager.currentWeapon.StartFire();
		if (FTaskLevel.Instance != null)
		{
			FTaskLevel.Instance.SendInLevelEvent((int)TaskEventType.C_FIREOPEN, 0);
		}
		FGameManager.Instance.DesertStar.OnPlayerClickStartFire();
		if (targetPawn != null && targetPawn.controller != null)
		{
			targetPawn.controller.OnPlayerEvent(gameObject, EPlayerEvent.EPlayerEvent_StartShooting);
		}
	}

	public void UseSkillByID(int skillResID)
	{
		if (myPawn.isDead)
		{
			return;
		}
		UseSkillByID(skillResID, null);
	}
	/// <summary>
	/// Checks whether a skill may be used, then uses it. Returns 0 in every case.
	/// </summary>
	public override float UseSkillByID(int skillResID, GameObject target)
	{
		if (myPawn.isDead)
		{
			return 0f;
		}

		if(FGlobalMiscData.Instance.IsPVPMode())
		{
			// In PVP, skills 1001 to 1003 are created on the weapon manager the first time they
			// are used.
			if(skillResID == 1001 || skillResID == 1002 || skillResID == 1003)
			{
				if(!myWeaponManager.HasSkill(skillResID))
				{
					myWeaponManager.CreateSkillById(skillResID, myPawn.GetSkillPower());
				}
			}
		}	

		// In team games, skills that need server confirmation are only requested here; nothing is
		// cast locally.
		if(FGlobalMiscData.Instance.IsTeamGame() && FPVPSkillManager.IsNeedServerRspSkill(skillResID))
		{
			if(pvpSkillMananger != null)
			{
				pvpSkillMananger.SendNeedServerRspSkill(skillResID);
			}
			return 0f;
		}

        FPlayerPawn playerPawn = myPawn as FPlayerPawn;
        if (playerPawn != null)
        {
            // Skills are refused while the pawn is in skill state 1103 or 1104, the same ids
            // BuriedPVPBomb and ClearPVPBomb check, and a tip is shown.
            if (playerPawn.IsInSkillState(1103))
            {
                FPopMsgMgr.Instance.Show((int)TableConstString.ID_700498, POPMSG_TYPE.TIPS);
                return 0f;
            }
            else if (playerPawn.IsInSkillState(1104))
            {
                FPopMsgMgr.Instance.Show((int)TableConstString.ID_700499, POPMSG_TYPE.TIPS);
                return 0f;
            }
        }
		if (myWeaponManager.IsInSkillState())
		{
			FDebug.Log("[FPlayerController]::UseSkillByID SKill Use skillResID = " + skillResID + " target = " + target);
			myWeaponManager.PlayerConfirmSkill(Vector3.zero);
			return 0f;
		}

		// When UseSkillById returns 0.01 or more, any skill other than 1005 fires
		// BLOODY_KILL_START and stops fire.
		bool cdTime = myWeaponManager.UseSkillById(skillResID, target, myAnimator, FSkillRoutine.GetPlayerAimPostion(200f)) < 0.01f;
		if (!cdTime && skillResID != 1005)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BLOODY_KILL_START, new StartKillEvent(myPawn));
			StopFire();
		}
		
		// Skills 7081 to 7090 and 7011 to 7020 cancel a pending teleport countdown.
		if (skillResID >= 7081 && skillResID <= 7090)
		{
			CancelInvoke("TeleportDelay");
		}
		if (skillResID >= 7011 && skillResID <= 7020)
		{
			CancelInvoke("TeleportDelay");
		}

		return 0f;
	}


	public bool OrderLansquenetFocusAttack(float duration)
	{
		if (lansqunetMgr != null)
		{
			return lansqunetMgr.OrderLansquenetFocusAttack(this.myPawn, targetPawn, duration);
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Tells the aimed enemy's AI about the grenade. With no aimed enemy, every Bot within 3.5
	/// units of the screen-centre aim line is told instead.
	/// </summary>
	public void NotifyThrowGrenade()
	{
		if (targetPawn != null && targetPawn.controller != null)
		{
			targetPawn.controller.OnPlayerEvent(gameObject, EPlayerEvent.EPlayerEvent_ThrowGrenade);
		}
		else
		{
			Vector3 shotDir;
			SimpleEvaluateWeaponShotDir(out shotDir);
			List<GameObject> HurtUnits = SimpleEvaluateWeaponHurtUnits(gameObject.transform.position, shotDir, 3.5f);
			foreach (GameObject HurtUnit in HurtUnits)
			{
				HurtUnit.GetComponent<FAIController>().OnPlayerEvent(gameObject, EPlayerEvent.EPlayerEvent_ThrowGrenade);
			}
		}
	}
    /// <summary>
    /// Same notification as NotifyThrowGrenade, but for a rocket launch.
    /// </summary>
    public void NotifyLaunchRocket()
    {
        if (targetPawn != null && targetPawn.controller != null)
        {
            targetPawn.controller.OnPlayerEvent(gameObject, EPlayerEvent.EPlayerEvent_LaunchRocket);
        }
        else
        {
            Vector3 shotDir;
            SimpleEvaluateWeaponShotDir(out shotDir);
            List<GameObject> HurtUnits = SimpleEvaluateWeaponHurtUnits(gameObject.transform.position, shotDir, 3.5f);
            foreach (GameObject HurtUnit in HurtUnits)
            {
                HurtUnit.GetComponent<FAIController>().OnPlayerEvent(gameObject, EPlayerEvent.EPlayerEvent_LaunchRocket);
            }
        }
    }

    public void ShowFireDeadline(float deadline)
    {
		myHUD.crosshairMgr.ShowCrosshairCountdown(deadline);
    }

    public void EndFireDeadline()
    {
        myHUD.crosshairMgr.HideCrosshairCountdown();
    }

    public void ShowCdHairCountdonw(float deadline)
    {
        if (myHUD.reloadIndicator != null)
        {
			myHUD.reloadIndicator.SetReloadDuration(deadline);
        }
    }

    public void hideCdHairCountdonw(float deadline)
    {
        if (myHUD.reloadIndicator != null)
        {
			myHUD.reloadIndicator.Visible = false;
        }
    }


	public override void OnSkillUseTimeChanged(int skillId, float coolDown)
	{
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ChargeBegin, null);
	}

	/// <summary>
	/// Clears the held flag, stops the current weapon and tells the aimed enemy's AI that shooting
	/// stopped.
	/// </summary>
	public override void StopFire()
	{
		isBtnStartFireClicked = false;
		if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
		{
			myWeaponManager.currentWeapon.StopFire();
			if (targetPawn != null && targetPawn.controller != null)
			{
				targetPawn.controller.OnPlayerEvent(gameObject, EPlayerEvent.EPlayerEvent_StopShooting);
			}
		}
	}

	public void ToggleAim()
	{
		if (IsInSwitchBunker())
		{
			return;
        }
	}

	/// <summary>
	/// Only non-networked modes actually pause time; networked modes just show a pause panel, which
	/// is the free-move panel in free-move PVP.
	/// </summary>
	public void OnClickPause()
	{
        if (!FGlobalMiscData.Instance.IsPVPMode() && !FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            FGameRoot.PauseGame();
        }
        if (FGlobalMiscData.Instance.IsPVPMode() && FGlobalMiscData.Instance.isFreeMoveMode)
        {
            myHUD.pvpFreeMoveGamePause.Show();
        }
        else if (myHUD.gamePause != null)
        {
            myHUD.gamePause.Show();
        }
	}

    /// <summary>
    /// Free move only. A living pawn jumps with jumpSpeed, and any bomb plant or clear in progress
    /// is cancelled even when no jump happens.
    /// </summary>
    public void OnClickJump()
    {
		if (!IsFreeMoveMode())
		{
			return;
		}

        if (this.freeMover != null && MyPawn)
        {
            if (!MyPawn.isDead)
            {
                freeMover.Jump(jumpSpeed,false);
            }
        }
        
		StopBombOpreation(); //跳跃中射击要解除安置
	}

    /// <summary>
    /// Crouch button in cover mode. It cancels a PVP skill cast. While moving, it only works during
    /// a PVP bunker move, which it marks as stopped between bunkers. It then stops fire and
    /// requests Crouching.
    /// </summary>
    public void OnClickCrouchButton()
    {
		if (IsFreeMoveMode())
		{
			FreeModeOnClickCrouchButton();
			return;
		}

	    if (FGlobalMiscData.Instance.IsPVPMode() && myWeaponManager.IsInNewSkillCasting())
		{
			StopAllSkill(true);
		}

        if (IsMoving())
        {
            if (FGlobalMiscData.Instance.IsPVPMode() && IsBunkerMoving)
            {
                IsStopBetweenBunker = true;
            }
            else
            {
                return;
            }
        }

		if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
        {
            myWeaponManager.currentWeapon.StopFire(false);
        }

		ChangeToState(EPlayerState.PlayerState_Crouching);
		if (mTutorialPhase != null)
		{
			mTutorialPhase.OnCrouchDown();
		}
	}

	public void OnBtnSniperAmingClicked()
	{
		SetPlayerAiming(false);
	}

	/// <summary>
	/// Requests Standing through PLAYER_CHANGE_STATE_EVENT, and returns true whether or not
	/// ChangeToState accepts the request.
	/// </summary>
	public override bool StandUp()
	{
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(EPlayerState.PlayerState_Standing));
		return true;
	}
	
	public override bool Crouch()
	{
		if (myPawn.disableMoveWhenControlled)
		{
			return false;
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(EPlayerState.PlayerState_Crouching));
		return true;
	}

	public override bool IsStandState()
	{
		return IsStand();
	}
	public override bool IsStandingState()
	{
		return IsStanding();
	}

	public override bool IsCrouchingState()
	{
		return IsCrouching();
	}

	/// <summary>
	/// Reads the animator's IsSwitchBunker flag instead of playerState; returns false whenever the
	/// animator is disabled.
	/// </summary>
	public override bool IsMoveState()
	{
		if (myAnimator.enabled && myAnimator.GetBool("IsSwitchBunker"))
		{
			return true;
		}
         
		return false;
	}

	/// <summary>
	/// Refused when dead, observing, already switching, or before a team match starts (offline PVP
	/// excepted). In skill state the skill is cancelled and no switch happens. Otherwise bomb
	/// operations stop and aiming drops before NextWeapon.
	/// </summary>
	public void SwitchWeapon()
	{
		if (myPawn.isDead || FPVPManger.Instance.IsObMode())
		{
			return;
		}

		if(IsFreeMoveMode() && !FreeModeCheckValidOperation())
		{
			return;
		}

        if (myWeaponManager.IsSwitchingWeapon())
        {
            return;
        }

		if(myWeaponManager.IsInSkillState() || myWeaponManager.IsInNewSkillCasting())
		{
			StopAllSkill(true);
			return;
		}

		StopBombOpreation();

        if (FPVPManger.Instance.IsOfflinePVP() == false)
            if (FGlobalMiscData.Instance.IsTeamGame() && isPVPGameStarted == false)
            {
                FDebug.Log("can't switch weapon when pvp not started! ");
                return;
            }

        SetPlayerAiming(false);

        myWeaponManager.NextWeapon();
        FGlobalMiscData.Instance.OnPlayerSwitchWeapon();
	}

	public void DoReload()
	{
		if (IsFreeMoveMode())
		{
			StopBombOpreation();
			FreeModeDoReload();
			return;
		}
		if (mTutorialPhase != null)
		{
			mTutorialPhase.OnDoReload();
		}
		if (myWeaponManager.currentWeapon == null)
		{        
			return;
		}

		// In a vehicle level with exactly two guns, both guns reload together.
		if (IsVehicleLevel() && myWeaponManager.guns.GetLength(0) == 2)
		{
			myWeaponManager.guns[0].gun.Reload();
			myWeaponManager.guns[1].gun.Reload();
		}

		else
		{
			myWeaponManager.currentWeapon.Reload();
		}
	}

	/// <summary>
	/// Besides answering, this cancels skills. A new skill cast in progress is stopped and blocks
	/// the switch; a skill that is only aimed is stopped and the switch is allowed. Switches are
	/// also refused while sliding or path-finding during a move.
	/// </summary>
	private bool CanSwitchBunker()
	{
		if (myPawn.isDead)
		{
			return false;
		}

		if (FPVPManger.Instance.IsOfflinePVP() == false)
			if (FGlobalMiscData.Instance.IsTeamGame() && isPVPGameStarted == false)
			{
				FDebug.Log("can't SwitchBunker when pvp not started! ");
				return false;
			}
		
		if (IsInPreOrPostMove())
		{
			return false;
		}

		if (IsMoving())
		{
			if(FGlobalMiscData.Instance.IsTeamPVEMode())
			{
				if(FGlobalMiscData.Instance.IsDisableTeamPVEBreakMove)
				{
					return false;
				}
			}

			FMoveState currentMoveState = playerState as FMoveState;
			if (currentMoveState != null && currentMoveState.IsSliding)
			{
				return false;		
			}
			if (currentMoveState != null && currentMoveState.IsFindPathing)
			{
				return false;
			}
		}

		if (myWeaponManager.IsInNewSkillCasting())
		{
			StopAllSkill(true);
			return false;
		}

        if (myWeaponManager.IsInSkillState())
        {
            StopAllSkill(true);
        }

		return true;
	}

	/// <summary>
	/// In a vehicle this dodges with code 1 (NextBunker uses 2) instead of switching cover.
	/// </summary>
	public void PrevBunker()
	{
		if (isInVehicle)
		{
			if (vehicleController != null)
			{
				vehicleController.Dodge(1);			
			}
		}
		else
		{
			if (!CanSwitchBunker() || FPVPManger.Instance.IsObMode())
			{
				return;
			}

			if(mTutorialPhase != null)
			{
				mTutorialPhase.OnPrevBunker();
			}
			BunkerMove(MoveDir.MoveDir_Left);
		}
	}

	public void NextBunker()
	{
		if (isInVehicle)
		{
			if (vehicleController != null)
			{
				vehicleController.Dodge(2);
			}
		}
		else
		{
			if (!CanSwitchBunker() 
				||FPVPManger.Instance.IsObMode())
			{
				return;
			}

			if (mTutorialPhase != null)
			{
				mTutorialPhase.OnNextBunker();
			}
			BunkerMove(MoveDir.MoveDir_Right);
		}
	}

	/// <summary>
	/// While moving, both buttons show, because GetBunker accepts either direction then. When
	/// settled, each button shows only if a first or second neighbour exists on its side.
	/// </summary>
	public void RefreshBunkerButtonVisbile()
	{
		if (CurBunker == null
			|| FPVPManger.Instance.IsObMode()
			)
        {
            return;
        }

        if (IsBunkerMoving)
        {
            MyHUD.prevBunkerButton.SetActive(true);
            MyHUD.nextBunkerButton.SetActive(true);
        }
        else
        {
			if (myHUD.prevBunkerButton != null)
			{
				if(CurBunker.LeftBunker != null || CurBunker.SecondLeftBunker != null)
				{
					myHUD.prevBunkerButton.SetActive(true);
				}
				else
				{
					myHUD.prevBunkerButton.SetActive(false);
				}

			}
			if (myHUD.nextBunkerButton != null)
			{
				if (CurBunker.RightBunker != null || CurBunker.SecondRightBunker != null)
				{
					myHUD.nextBunkerButton.SetActive(true);
				}
				else
				{
					myHUD.nextBunkerButton.SetActive(false);
				}
			}
		}
	}

	private void HideWeaponCrosshair()
	{
        if (myHUD == null)
        {
            return;
        }
        if (myHUD.crosshairMgr == null)
        {
            return;
        }
		myHUD.crosshairMgr.HideAllCrosshairs();
	}

	/// <summary>
	/// When driving, the vehicle decides the crosshair. Otherwise the weapon's crosshair shows when
	/// standing or in free move, and the default one shows in cover. ReloadCDFinished applies the
	/// same rule.
	/// </summary>
	public void UpdateCrosshair()
	{
        if (drivenVehicle != null)
        {
            drivenVehicle.CheckCrosshair(myHUD);
        }
        else if (myHUD.crosshairMgr != null)
        {
			if (IsStand() || IsStanding() || IsFreeMoveMode())
            {
				if (myWeaponManager.currentWeapon != null)
				{
					myHUD.crosshairMgr.ChangeCrosshair(myWeaponManager.currentWeapon ,myWeaponManager.currentWeapon.crosshairIndex);
				}
				else
				{
					myHUD.crosshairMgr.SetDefaultCrosshairVisible(true);
				}
            }
            else
            {
                myHUD.crosshairMgr.SetDefaultCrosshairVisible(true);
            }
        }
    }

	/// <summary>
	/// Only sniper weapons change aim. Entering aim zooms in and hides the crosshairs. Leaving aim
	/// restores the FOV for the stance; in free move it also restores the dynamic crosshair and
	/// stops fire. PLAYER_AIMING_EVENT then updates playerAiming through OnFireEvent.
	/// </summary>
	public void SetPlayerAiming(bool bAming)
	{
		if (MyWeaponManager == null || MyWeaponManager.currentWeapon == null)
		{
			return;
		}
		if (!(MyWeaponManager.currentWeapon is FWeapon_Sniper))
		{
			return;
		}

		if (CameraController == null)
		{
			return;
		}

		if (bAming)
		{
			CameraController.ChangeAimingFOV();
			HideWeaponCrosshair();
		}
		else
		{
			if(IsFreeMoveMode())
			{
				CameraController.ChangeDefaultFOV();
				if(MyHUD && MyHUD.crosshairMgr)
				{
					MyHUD.crosshairMgr.ChangeCrosshair(MyWeaponManager.currentWeapon, FUITypeDef.IndexDynamicCrosshair);
				}
				//放下狙击枪强制停止射击
				MyWeaponManager.currentWeapon.StopFire();
			}
			else if (IsStand())
			{
				CameraController.ChangeStandUpFOV();
			}
			else
			{
				CameraController.ChangeDefaultFOV();
			}
		}

		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(bAming, Time.time));
	}

	private void ReloadCDFinished()
	{
		if (drivenVehicle != null)
		{
			drivenVehicle.CheckCrosshair(myHUD);
		}
		else if (myHUD.crosshairMgr != null)
		{
			if (IsStand() || IsStanding() || IsFreeMoveMode())
			{
				if (myWeaponManager.currentWeapon != null)
				{
					myHUD.crosshairMgr.ChangeCrosshair(myWeaponManager.currentWeapon, myWeaponManager.currentWeapon.crosshairIndex);
				}
				else
				{
					myHUD.crosshairMgr.SetDefaultCrosshairVisible(true);
				}
			}
			else
			{
				myHUD.crosshairMgr.SetDefaultCrosshairVisible(true);
			}
		}
	}

	/// <summary>
	/// A standing player on foot drops to Crouching to reload. Crosshairs hide (in vehicle levels
	/// only for the main weapon), reload timers start and the server is told.
	/// </summary>
	public override void NotifyStartReload(FWeapon weapon)
	{
		if (weapon == null || myPawn.isDead)
		{
			return;
		}
        if (IsFreeMoveMode())
        {
            FreeModeNotifyStartReload(weapon);
            return;
        }

		if (IsStanding() || IsStand())
		{
            
			if (drivenVehicle == null)
			{
				ChangeToState(EPlayerState.PlayerState_Crouching);
			}
            
		}

        SetWeaponSideByBunker(GetNowBunker());
		myAnimator.SetBool("bReload", true);
		if (!IsVehicleLevel() || (IsVehicleLevel() && weapon.IsVehicleLevelMainWeapon()))
		{	
			HideWeaponCrosshair();
		}

		//show realod timer
		if (weapon != null)
		{
			float reloadTime = weapon.GetReloadTime();
			if (IsVehicleLevel() && weapon != null)
			{
				myHUD.SetVehicleWeaponCDTime(reloadTime, weapon.IsVehicleLevelMainWeapon());
                if (weapon.IsVehicleLevelMainWeapon() && myHUD.reloadIndicator != null)
				{
                    myHUD.reloadIndicator.SetReloadDuration(reloadTime);
				}
			}
			else
			{
				if (myHUD.reloadIndicator != null)
				{
					myHUD.reloadIndicator.SetReloadDuration(reloadTime);				
				}

			}
		}

        ShowReloadCDIndicator(true, weapon.IsVehicleLevelMainWeapon());

        if (actionSender != null)
		{
			int weaponType = 0;
			int weaponInstId = GetWeaponInstId(ref weaponType);
			actionSender.SendReloadWeapon(weapon.weaponResId, weaponInstId, false);
		}
	}


	/// <summary>
	/// A side-weapon reload in a vehicle level updates the secondary indicator. The crosshair
	/// returns by stance as in UpdateCrosshair, but without the free-move case.
	/// </summary>
	public override void NotifyFinishReload(FWeapon weapon)
	{
        if (IsFreeMoveMode())
        {
            FreeModeNotifyFinishReload(weapon);
            return;
        }
        myAnimator.SetBool("bReload", false);
        bool bMain = true;
        if (IsVehicleLevel() && weapon && !weapon.IsVehicleLevelMainWeapon())
        {
            bMain = false;
        }
		ShowReloadCDIndicator(false, bMain);

		if (drivenVehicle != null)
		{
			drivenVehicle.CheckCrosshair(myHUD);
		}
		else if (myHUD.crosshairMgr != null)
		{
			if (IsStand() || IsStanding())
			{
				if (myWeaponManager.currentWeapon != null && weapon != null)
				{
					myHUD.crosshairMgr.ChangeCrosshair(weapon, weapon.crosshairIndex);
				}
				else
				{
					myHUD.crosshairMgr.SetDefaultCrosshairVisible(true);
				}
			}
			else
			{
				myHUD.crosshairMgr.SetDefaultCrosshairVisible(true);
			}
		}

	}

	/// <summary>
	/// Called when the weapon starts firing. Outside Stand it only requests Standing and returns. A
	/// sniper not yet aiming zooms in and returns without the fire animation. Otherwise the fire
	/// animation runs, and the start-fire message is sent once per burst, tracked by
	/// IsRealStartFire.
	/// </summary>
	public override void NotifyStartFire(bool bLoopFireAnim)
	{
        if (IsFreeMoveMode())
        {
            FreeModeNotifyStartFire(bLoopFireAnim);
            return;
        }

		if (!IsStand())
		{
			ChangeToState(EPlayerState.PlayerState_Standing);
			return;
		}

		if (MyWeaponManager.currentWeapon.Reloading == false)
		{
			if(MyWeaponManager.currentWeapon is FWeapon_Sniper && !playerAiming)
			{
				CameraController.SensitivityX = CameraController.AimSensitivityX;
				CameraController.SensitivityY = CameraController.AimSensitivityY;
				CameraController.ChangeFOV(CameraController.AimFOV, false, 1f);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(true, Time.time));
				return;
			}
		}
        if (IsStand())
        {
            myAnimator.SetBool("bFireLoop", bLoopFireAnim);
            myAnimator.SetBool("bFireStat", true);
        }
		if (mTutorialPhase != null)
		{
			mTutorialPhase.OnStartFire(myWeaponManager.currentWeapon);
		}

		//发送当前武器被射击消息
		if(!IsRealStartFire)
		{
			IsRealStartFire = true;

			if (actionSender != null
				&& MyWeaponManager 
				&& MyWeaponManager.currentWeapon)
			{
				actionSender.SendStartFire(MyWeaponManager.currentWeapon.weaponResId, GetFaceRotation() * Vector3.forward, GetAimPositon());
			}
		}		
		
		FTaskManager.NotifyPlayerFire(new FTaskTarget { obj = this });

    }
    
	/// <summary>
	/// IsRealStartFire is cleared first, so the next burst sends its start message again. bFireStat
	/// is read before it is cleared, so shot data and stop-fire go to the server only if a fire
	/// animation was running.
	/// </summary>
	public override void NotifyStopFire()
	{
        IsRealStartFire = false;

        if (IsFreeMoveMode())
        {
            FreeModeNotifyStopFire();
            return;
        }

        bool playerFire = myAnimator.GetBool("bFireStat");
        myAnimator.SetBool("bFireLoop", false);
        myAnimator.SetBool("bFireStat", false);

		if (playerFire && actionSender != null)
		{
			actionSender.SendShotData(GetFaceRotation());

			int weaponType = 0;
			int weaponInstId = GetWeaponInstId(ref weaponType);
			
			if (MyWeaponManager 
				&& MyWeaponManager.currentWeapon)
			{
				FWeapon fWeapon = MyWeaponManager.currentWeapon;
				actionSender.SendStopFire(weaponType, weaponInstId, fWeapon.GetKickback(), fWeapon.GetLastCalcuKickBackShotFired());		
			}
		}

	}

	/// <summary>
	/// The crosshair is redrawn in both modes. Cover mode plays the switch sound, sets the hand,
	/// starts the switch animation and tells the AI. Only requests with isNofitySrv set reach the
	/// server and the statistics.
	/// </summary>
	public override void NotifyStartSwitchWeapon(int desireWeaponResId, int desireWeaponAvatarResId, bool isNofitySrv)
	{
		if(myPawn.isDead)
		{
			return;
		}
		if (this.MyHUD && this.MyHUD.crosshairMgr)
		{
			this.MyHUD.crosshairMgr.DrawCSCrosshair(0);
		}
        if (IsFreeMoveMode())
        {
            FreeModeNotifyStartSwitchWeapon(desireWeaponResId, desireWeaponAvatarResId, isNofitySrv);
            return;
        }

		PlaySound(switchWeaponSound, 1.0f);
        SetWeaponSideByBunker(GetNowBunker());
		myAnimator.SetBool("bSwitch", true);
		SendPlayerEventToAI(EPlayerEvent.EPlayerEvent_StartChangeWeapon);

		if (isNofitySrv)
		{
			if(actionSender != null)
			{
				actionSender.SendSwitchWeapon(desireWeaponResId, desireWeaponAvatarResId);
			}

            //这边通知武器改变
            if (FGameManager.Instance != null)
                FGameManager.Instance.DesertStar.OnPlayerSwitchWeapon();

		}
	}

	/// <summary>
	/// If fire is still held, the new weapon starts firing at once. A standing player who switches
	/// to a sniper outside skill state and cutscenes goes straight into aim.
	/// </summary>
	public override void NotifyFinishSwitchWeapon()
	{
		if(MyPawn.isDead)
		{
			return;
		}
        if (IsFreeMoveMode())
        {       
			FreeModeNotifyFinishSwitchWeapon();
            return;
        }
		myAnimator.SetBool("bSwitch", false);
		SendPlayerEventToAI(EPlayerEvent.EPlayerEvent_FinishChangeWeapon);

		if (mTutorialPhase != null && myWeaponManager != null)
		{
			mTutorialPhase.OnSwitchWeaponFinished(myWeaponManager.currentWeapon);
		}

		if (this.isBtnStartFireClicked
			&& this.myWeaponManager != null
			&& this.myWeaponManager.currentWeapon != null)
		{
			this.myWeaponManager.currentWeapon.StartFire();
			if (this.targetPawn != null
				&& this.targetPawn.controller != null)
			{
				this.targetPawn.controller.OnPlayerEvent(gameObject, EPlayerEvent.EPlayerEvent_StartShooting);
			}
		}

		//战役中动态切换当前武器状态，如果时狙击枪且FOV有效自动放下
		if (IsStand()
			&& this.myWeaponManager.currentWeapon is FWeapon_Sniper
			&& !MyWeaponManager.IsInSkillState()
			&& !isInCutscene)
		{
			SetPlayerAiming(true);
		}        
	}



	public void ShakeCamera(float MaxAmplitude, float Amplitude, float Frequency, float PitchRecoverRate, Vector3 dirOffset)
	{
		CameraController.ShakeCamera(MaxAmplitude, Amplitude, Frequency, PitchRecoverRate, dirOffset);
	}

	public void ViberateCamera(float MaxVibratePitch, float MinVibratePitch, int VibrateFrequency, float VibrateFadeFactor, float VibrateFadeRange)
	{
		CameraController.ViberateCamera(MaxVibratePitch, MinVibratePitch, VibrateFrequency, VibrateFadeFactor, VibrateFadeRange);
	}

	/// <summary>
	/// Skipped when sound is globally off. The vehicle plays the sound while driving; otherwise the
	/// pawn plays it.
	/// </summary>
	public void PlaySound(AudioClip soundEvent, float soundVolume = 1f)
	{
        if (!FGlobalMiscData.IsPlaySound)       //音乐音效总开关关闭，立即返回
        {
            return;
        }
        if (drivenVehicle != null)
		{
			drivenVehicle.PlayOneShot(soundEvent, soundVolume);
		}
		else if (myPawn != null)
		{
			myPawn.PlayOneShot(soundEvent, soundVolume);
		}
		else
		{
			FDebug.Log("FPlayerController, myPawn is null! PlaySound:" + soundEvent + "failed!");
		}
	}

	public void PlaySoundBank(ESoundBankItemType soundBankItemType)
	{
		if (myPawn != null)
		{
			myPawn.PlaySoundBank(soundBankItemType);
		}
		else
		{
			FDebug.Log("FPlayerController, myPawn is null! PlaySoundBank:" + soundBankItemType.ToString() + "failed!");
		}
	}

	/// <summary>
	/// Among occupied attack positions, other than the current one, that lie in the requested
	/// screen direction, picks the one the camera faces most directly (largest |dot|). It returns
	/// that position owner's pawn object; a dot of 0 never qualifies.
	/// </summary>
	public GameObject GetAIPosition(int Direction)
	{
        if (!enableAutoAim)
        {
            return null;
        }
		#region find most relevant enemy
		float dotDuck = 0;
		Vector3 pos = Camera.main.transform.position;
		FPawn targetP = null;
		for (int i = 0; i < AIPositions.Length; ++i)
		{
			if (!AIPositions[i].GetComponent<FAIAttackPosition>().Occupied)
				continue;
			if (AIPositions[i] == CurAIPosition)
				continue;

            if (AIPositions[i] != null)
            {
                FAIAttackPosition pos1 = AIPositions[i].GetComponent<FAIAttackPosition>();
                if (pos1 != null)
                {
					if (GetAIPositionDir(AIPositions[i]) == Direction)
					{
						float dot = Mathf.Abs(Vector3.Dot(Camera.main.transform.forward, (AIPositions[i].transform.position - pos).normalized));
						if (dot > dotDuck)
						{
							dotDuck = dot;
							targetP = AIPositions[i].GetComponent<FAIAttackPosition>().ownerPawn;
						}
					}
                }
            }
		} 
        #endregion

		if (targetP != null)
		{
			return targetP.gameObject;
		}
		return null;

	}

	/// <summary>
	/// Determine if two 2D vectors are clockwise or counter-clockwise
	/// </summary>
	///<param name="V1X">x-component of 1st 2D vector</param>
	///<param name="V1Y">y-component of 1st 2D vector</param>
	///<param name="V2X">x-component of 2nd 2D vector</param>
	///<param name="V2Y">y-component of 2nd 2D vector</param>
	///<returns>1st vector is Counter-Clockwise from 2nd</returns>
	///<returns>0.  vectors are parallel</returns>
	///<returns>-1  .  1st vector is Clockwise from 2nd</returns>
	public float Det(float V1X, float V1Y, float V2X, float V2Y)
	{
		// Signed 2D cross product. For example, Det(1, 0, 0, 1) = 1 and Det(0, 1, 1, 0) = -1;
		// GetAIPositionDir only uses the sign.
		return V1X * V2Y - V1Y * V2X;
	}

    /// <summary>
    /// 0左 1右 2上 3下
    /// </summary>
    /// <param name="AIPosition"></param>
    /// <returns></returns>
    private int GetAIPositionDir(GameObject AIPosition)
    {
        // Aims 1.8 units above the position. If the x part of (view direction − direction to
        // target) dominates, the sign of Det over the xz directions picks right (1) or left (0);
        // otherwise a target below the view gives down (3) and one above gives up (2). For
        // example, viewing along +z with the target along +x gives Det = 1, so right.
        Vector3 pos = AIPosition.transform.position;
        pos.y += 1.8f;
        Vector3 threeAxis = Camera.main.transform.forward;
        threeAxis = threeAxis.normalized;
        Vector3 threeAxisEnemy = pos - Camera.main.transform.position;
        threeAxisEnemy = threeAxisEnemy.normalized;
        Vector3 threeAxis2 = threeAxis - threeAxisEnemy;
        threeAxis2 = threeAxis2.normalized;
        if (Mathf.Abs(threeAxis2.x) >= Mathf.Abs(threeAxis2.y))
        {
            if (Det(threeAxisEnemy.x, threeAxisEnemy.z, threeAxis.x, threeAxis.z) > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            if (threeAxis2.y >= 0)
            {
                return 3;
            }
            else
            {
                return 2;
            }
        }
    }

	/// <summary>
	/// Shows the lock warning with the grenade icon and informs the tutorial. The other
	/// SetIsLockedBy methods differ only in the icon they set.
	/// </summary>
	public void SetIsLockedByGrenade(FProjectile targetProj)
	{
		if (myHUD.lockWarningMenu != null)
		{
			myHUD.lockWarningMenu.SetIconType(LockedWarningType.LOCKED_WARNING_TYPE_Grenade);
			myHUD.lockWarningMenu.SetWarningMenuVisible(true, targetProj);
			myHUD.lockWarningMenu.SetIconType(LockedWarningType.LOCKED_WARNING_TYPE_Grenade);
		}
		if (mTutorialPhase != null)
		{
			mTutorialPhase.OnLockWarning();
		}
	}
	public const float High_Damage_Warn_Delay = 2.0f;
	/// <summary>
	/// Shows the high-damage warning after High_Damage_Warn_Delay (2 s), using Invoke with the
	/// method name as a string.
	/// </summary>
	public void SetIsLockedByHighDamageByDelay()
	{
		Invoke("SetIsLockedByHighDamage", High_Damage_Warn_Delay);
	}
	public void SetIsLockedByHighDamage()
	{
		if (myHUD.lockWarningMenu != null)
		{
			myHUD.lockWarningMenu.SetIconType(LockedWarningType.LOCKED_WARNING_TYPE_HighDamage);
			myHUD.lockWarningMenu.SetWarningMenuVisible(true, null);
			myHUD.lockWarningMenu.SetIconType(LockedWarningType.LOCKED_WARNING_TYPE_HighDamage);
		}
		if (mTutorialPhase != null)
		{
			mTutorialPhase.OnLockWarning();
		}
	}
	public void SetIsLockedByMissile(FProjectile targetProj)
	{
		if (myHUD.lockWarningMenu != null)
		{
			myHUD.lockWarningMenu.SetIconType(LockedWarningType.LOCKED_WARNING_TYPE_Missile);
			myHUD.lockWarningMenu.SetWarningMenuVisible(true, targetProj);
			myHUD.lockWarningMenu.SetIconType(LockedWarningType.LOCKED_WARNING_TYPE_Missile);
		}
		if (mTutorialPhase != null)
		{
			mTutorialPhase.OnLockWarning();
		}
	}

	public void SetIsLockedByMove(FProjectile targetProj)
	{
		if (myHUD.lockWarningMenu != null)
		{
			myHUD.lockWarningMenu.SetIconType(LockedWarningType.LOCKED_WARNING_TYPE_move);
			myHUD.lockWarningMenu.SetWarningMenuVisible(true, targetProj);
			myHUD.lockWarningMenu.SetIconType(LockedWarningType.LOCKED_WARNING_TYPE_move);
		}
		if (mTutorialPhase != null)
		{
			mTutorialPhase.OnLockWarning();
		}
	}

	/// <summary>
	/// Starts a navmesh walk to the object named MusterRoute2 if it exists; the FOV parameters
	/// change either way.
	/// </summary>
	public void MoveToMusterPoint()
	{
		GameObject musterRoute = GameObject.Find("MusterRoute2");
		if (musterRoute)
		{
			FindPath(musterRoute.transform.position);
		}
		CameraController.SetFOVParams(30f, 0.5f, 3f);
	}
    

	/// <summary>
	/// At the start of getting off, the hidden pawn is restored at the controller's origin and its
	/// collision is enabled again.
	/// </summary>
	public override void NotifyStartLeaveVehicle(float getOffDuration, int vehicleType)
	{
		base.NotifyStartLeaveVehicle(getOffDuration, vehicleType);
		if (drivenVehicle == null)
		{
			return;
		}
		FDebug.Log("LeaveVehicle,Vehicle=" + drivenVehicle);
		StopFire();
		myPawn.transform.localPosition = Vector3.zero;
		if (charController != null)
		{
			charController.enabled = true;
		}
		myPawn.gameObject.SetActive(true);
		
	}

	/// <summary>
	/// Once the player is off, control returns to the pawn at Bunker0 and the game manager
	/// restarts.
	/// </summary>
	protected override void NotifyFinishLeaveVehicle()
	{
		base.NotifyFinishLeaveVehicle();
		drivenVehicle = null;
		PossessPawn(myPawn);
		GotoBunker0();
		FSenceMusicManager musicMgr = Camera.main.GetComponent<FSenceMusicManager>();
		if (musicMgr != null)
		{
			musicMgr.OnLeaveVehicle();
		}
		gameManager.Restart();
	}

	/// <summary>
	/// Switches cover to the vehicle's bunker and enters Stand, hides the pawn two units below with
	/// collision off, snaps to the vehicle, registers as passenger and possesses the vehicle.
	/// Returns PassengerEnter's result, but the switch happens even when that result is false.
	/// </summary>
	public override bool EnterVehicle(FVehicle vehicle)
	{
		if (vehicle == null)
		{
			FDebug.Log("Vehicle is null");
			return false;
		}
		FBunker vehicleBunker = vehicle.GetComponent<FBunker>();
		StopFire();
		CurBunker = vehicleBunker;
		curBunkerMoveDir = MoveDir.MoveDir_Left;
		FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(false, Time.time));
		ApplyBunker(vehicleBunker, true);
		FDebug.Log("Apply Vehicle Bunker Vehicle=" + drivenVehicle);
		ChangeToState(EPlayerState.PlayerState_Stand);
		myPawn.gameObject.SetActive(false);
		myPawn.transform.localPosition = new Vector3(0, -2, 0);
		if (charController != null)
		{
			charController.enabled = false;
		}
		transform.position = vehicle.transform.position;
		transform.eulerAngles = vehicle.transform.eulerAngles;
		drivenVehicle = vehicle;
		bool result = drivenVehicle.PassengerEnter(this);

		PossessPawn(drivenVehicle);       
		drivenVehicle.CheckCrosshair(myHUD);
		FSenceMusicManager musicMgr = Camera.main.GetComponent<FSenceMusicManager>();
		if (musicMgr != null)
		{
			musicMgr.OnEnterVehicle();
		}

		return result;
	}

	/// <summary>
	/// Leaves the vehicle at once: the pawn is restored, the passenger removed and the pawn
	/// possessed again, then the player is placed at Bunker0 in Crouching.
	/// </summary>
	public void LeaveVehicle()
	{
		if (drivenVehicle == null)
		{
			return;
		}
		FDebug.Log("LeaveVehicle,Vehicle=" + drivenVehicle);
		StopFire();
        myPawn.transform.localPosition = new Vector3(0, 0, 0);
        if (charController != null)
        {
            charController.enabled = true;
        }
        myPawn.gameObject.SetActive(true);
		drivenVehicle.PassengerLeave(this);
		drivenVehicle = null;
        PossessPawn(myPawn);
        GotoBunker0();
        ChangeToState(EPlayerState.PlayerState_Crouching);
		FSenceMusicManager musicMgr = Camera.main.GetComponent<FSenceMusicManager>();
		if (musicMgr != null)
		{
			musicMgr.OnLeaveVehicle();
        }
	}

	/// <summary>
	/// Navmesh walk to a world position. Fire stops and the weapon goes to the right hand before
	/// the Move state is requested. Returns true even if ChangeToState drops the request.
	/// </summary>
	public bool FindPath(Vector3 Destination)
	{
		StopFire();
		myWeaponManager.SwitchHand(true);
		moveType = FMoveState.EMoveType.EMoveType_NaveMeshMove;
		moveDest = Destination;
		moveDestWaypoint = null;
		ChangeToState(EPlayerState.PlayerState_Move);
		return true;
	}

	/// <summary>
	/// Same as the Vector3 overload, but keeps the waypoint so the move state can target the
	/// waypoint itself.
	/// </summary>
	public bool FindPath(FWayPoint wayPoint)
	{
		StopFire();
		myWeaponManager.SwitchHand(true);
		moveType = FMoveState.EMoveType.EMoveType_NaveMeshMove;
		moveDest = wayPoint.GetPosition();
		moveDestWaypoint = wayPoint;
		ChangeToState(EPlayerState.PlayerState_Move);
		return true;
	}
    
	/// <summary>
	/// Waypoints handed to FMoveState for path moves; each PathPointMove call replaces them.
	/// </summary>
	[HideInInspector]
	private List<FWayPoint> movePaths = new List<FWayPoint>();
	private Vector3 moveDest = new Vector3();

	/// <summary>
	/// Builds the waypoint list from the route's waypoints plus the waypoint under the next group's
	/// start bunker, hides the combat UI and starts a path move. With no waypoints at all, it only
	/// logs.
	/// </summary>
	public void PlayerRoute(FRoute route, FBunkerGroup bunkerGroup)
	{
		MyHUD.SetSniperScopeVisible(false);
		StopAllSkill(false);
		List<FWayPoint> Paths = new List<FWayPoint>();
		if (route != null && route != null)
		{
			for (int i = 0; i < route.waypoints.Length; i++)
			{
				FWayPoint wayPoint = route.waypoints[i].GetComponent<FWayPoint>();
				if (wayPoint != null)
				{
					Paths.Add(wayPoint);
				}
			}
		}
        if (bunkerGroup != null && bunkerGroup != null && bunkerGroup.StartBunker != null)
		{
            FWayPoint wayPoint = bunkerGroup.StartBunker.GetComponentInChildren<FWayPoint>();
			Paths.Add(wayPoint);
		}

		if (Paths.Count <= 0)
		{
			FDebug.Log("PlayerRoute, route is null, CurBunker:" + CurBunker);
			return;
		}
         HideWeaponCrosshair();
        ShowReloadCDIndicator(false, true);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false));
		PathPointMove(Paths);
	}

	public bool PathPointMove(List<FWayPoint> paths)
	{
		moveType = FMoveState.EMoveType.EMoveType_PathMove;
		movePaths = paths;

		ChangeToState(EPlayerState.PlayerState_Move);

		return true;
	}

	public bool IsPlayerFollowCamera()
	{
		if (drivenVehicle != null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Uses the cover the server assigned. If that id does not resolve, a random team spawn cover
	/// in group 0 is used. Returns false only when both fail.
	/// </summary>
	public bool GotoSpawnPoint(int teamNum)
	{
        CurBunker = FMatchMsgDispatcher.GetBunker(FPVPManger.Instance.SpawnCoverId);

		if (CurBunker == null)
		{
			if(FGlobalMiscData.Instance.bEnterFromFrontEnd 
			&& !FPVPManger.Instance.RoomMgr.IsInManualRoom())
			{
				FPVPManger.LogError("FPVPManger.Instance.SpawnCoverId is invalid, value=" + FPVPManger.Instance.SpawnCoverId);
			}
			
			CurBunker = FMatchMapMgr.Instance.GetRandomSpawnPoint(teamNum, 0);
			if (CurBunker == null)
			{
				FPVPManger.LogError("FMatchMapMgr.Instance.GetRandomSpawnPoint(" + teamNum + ") is null");
				return false;
			}
		}
		
		TransportToBunker(CurBunker, 0f, false);
        
		return true;
	}

    /// <summary>
    /// Moves the player to a bunker at once. It leaves a switch-bunker move, takes ownership,
    /// clears the move flags, applies the camera and snaps position and yaw. Then the player stands
    /// (free move) or crouches through the state events, and aiming drops.
    /// </summary>
    public override void TransportToBunker(FBunker bunker, float offsetTime = 0f, bool isShowTransferEffect = false)
    {
        if (bunker == null)
        {
            FDebug.LogError("TransportToBunker failed,  bunker is null");
            return;
        }

        if (IsMoveState())
        {
            ChangeToState(EPlayerState.PlayerState_Crouching);
        }

        srcBunker = bunker;
        CurBunker = bunker;
        CurBunker.OwnedController = this;
        bunker.InBunkerPawn = myPawn;
        nowInRouteIndex = CurBunker.IndexInRoutMgr;

        IsBunkerMoving = false;
        IsStopBetweenBunker = false;

        ApplyBunker(CurBunker, true);
        CameraController.InitCamera();
        if (isShowTransferEffect)
        {
            bunker.ShowTransferEffect();
        }
        gameObject.transform.position = CurBunker.GetCoverPosition();
        gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, CurBunker.PlayerYaw, gameObject.transform.eulerAngles.z);

        if (IsFreeMoveMode())
        {
            StandUp();
        }
        else
        {
            Crouch();
        }
        SetPlayerAiming(false);
    }

	/// <summary>
	/// Finds the player vehicle by object name and returns false if it is absent. The player's yaw
	/// becomes the vehicle's yaw plus the vehicle bunker's PlayerYaw.
	/// </summary>
	public bool GotoVehicle()
	{
		targetVehicle = GameObject.Find("Hummer_Player");
		if (targetVehicle == null)
		{
			return false;
		}
		drivenVehicle = targetVehicle.GetComponentInChildren<FPlayerVehicle>();

		EnterVehicle(drivenVehicle);
		transform.eulerAngles = drivenVehicle.transform.eulerAngles + new Vector3(0, CurBunker.PlayerYaw, 0);
        CameraController.ReCalcCamera();
		return true;
	}

	public void EnterVehicleBunker(FVehicle vehicle)
	{
		if (vehicle == null)
		{
			FDebug.LogError("vehicle is null");
		}		
	}

	/// <summary>
	/// Places the player at the object named Bunker0 and enters crouch, since PlayerState_Min is
	/// the Crouch index 0. Nothing happens when no such object exists.
	/// </summary>
	public void GotoBunker0(bool setCameraInstantly = true)
	{
		GameObject bunkerObj = null;
		bunkerObj = GameObject.Find("Bunker0");
		if (bunkerObj == null)
		{
			return;
		}

		CurBunker = bunkerObj.GetComponent<FBunker>();
		if (CurBunker == null)
		{
			FDebug.LogError("No Bunker0");
			return;
		}

		gameObject.transform.position = CurBunker.GetCoverPosition();
		gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, CurBunker.PlayerYaw, gameObject.transform.eulerAngles.z);
		nowInRouteIndex = CurBunker.IndexInRoutMgr;

		ChangeToState(EPlayerState.PlayerState_Min);

		ApplyBunker(CurBunker, setCameraInstantly);
		if (setCameraInstantly)
		{
			CameraController.InitCamera();
		}
        if (CurBunker.BunkerSideType == 0)
        {
            myWeaponManager.SwitchHand(true);
        }
        else if (CurBunker.BunkerSideType == 1)
        {
            myWeaponManager.SwitchHand(false);
        }
	}

	/// <summary>
	/// Moves control to another pawn, such as a vehicle. The previous pawn is remembered only if it
	/// is a FRefinablePawn, and the old weapon stops. Weapon manager, controller link, character id
	/// (positive ids only), skills and HUD bindings move to the new pawn. Returns -1 for the pawn
	/// already owned, otherwise 0.
	/// </summary>
	public override int PossessPawn(FPawn pawn)
	{
		if (MyPawn == pawn)
		{
			FDebug.LogError("target pawn=" + pawn + ", myPawn=" + MyPawn + ", they are same, can't possess!");
			return -1;
		}
		var MyRefPawn = myPawn as FRefinablePawn;
		if (MyRefPawn != null)
		{
			lastControlledPawn = MyRefPawn;
		}
		if (myWeaponManager.currentWeapon != null)
		{
			myWeaponManager.currentWeapon.StopFire(false);
		}

		myWeaponManager = pawn.weaponManager;
        myWeaponManager.SetWeaponPlayerOwned(this);
		pawn.controller = this;
		if (pawn.GetID() > 0)
		{
			charactorId = pawn.GetID();
		}
		myPawn = pawn;

        if (myWeaponManager.IsInSkillState())
        {
            myWeaponManager.StopAllSkill();
        }

		myWeaponManager.WeaponChangeUIHandler(true, null);
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            CameraController.SetGrayCameraState(myPawn.isDead);

			if (myHUD.resurrectionTips != null && myHUD.resurrectionTips.resurrectionTimeObj != null)
			{
				myHUD.resurrectionTips.resurrectionTimeObj.SetActive(false);
			}
		}

		//玩家血量UI提示 
		if (myHUD.lowHealthMenu != null)
		{
			myHUD.lowHealthMenu.SetMainPlayer(myPawn);
		}

		return 0;
	}

	public void OnCdFinished()
	{
	}

	/// <summary>
	/// Evaluated at most once per frame. The weapon's aimed pawn becomes targetPawn, ignoring the
	/// player's own pawn. On a change, the old target's AI gets AimingEnd and the new one
	/// AimingStart, the weapon and lansquenets are retargeted, and aiming at a living enemy counts
	/// in the statistics.
	/// </summary>
	public FPawn GetCurAimedPawn()
	{
		if (lastGetCurAimedPawnFrame == Time.frameCount)
		{
			return targetPawn;
		}
		lastGetCurAimedPawnFrame = Time.frameCount;

		if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
		{
			FPawn newTarget = myWeaponManager.currentWeapon.GetCurAimedPawn();
			if (newTarget == myPawn)
			{
				newTarget = null;
			}
			if (newTarget == null)
			{
				if (targetPawn != null
					&& targetPawn.controller != null)
				{
					targetPawn.controller.OnPlayerEvent(gameObject, EPlayerEvent.EPlayerEvent_AimingEnd);
				}
                targetPawn = null;
                
                lansqunetMgr.SetLansquenetsTarget(targetPawn);

                return targetPawn;
			}
			else
			{
				if (targetPawn != newTarget)
				{
					if (targetPawn != null && targetPawn.controller != null)
					{						
						targetPawn.controller.OnPlayerEvent(gameObject, EPlayerEvent.EPlayerEvent_AimingEnd);
					}

					targetPawn = newTarget;
					if (targetPawn != null && targetPawn.GetController() != null)
					{
						targetPawn.GetController().OnPlayerEvent(gameObject, EPlayerEvent.EPlayerEvent_AimingStart);
						if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
						{
							myWeaponManager.currentWeapon.SetWeaponTarget(targetPawn.GetController().gameObject);
						}
					}

					lansqunetMgr.SetLansquenetsTarget(targetPawn);
					//aim to enemy
					if (targetPawn != null
						&& !targetPawn.isDead
						&& !FHUD.IsLocalPlayerFriend(targetPawn.teamNum)
					)
					{
						FGameManager.Instance.DesertStar.OnPlayerAimEnemy();
					}

				}
				return targetPawn;
			}
		}
		else
		{
			targetPawn = null;
			return targetPawn;
		}
	}

	public void SendPlayerEventToAI(EPlayerEvent playerEvent)
	{
		if (gameManager != null && gameManager.GameLevel != null)
		{
			gameManager.GameLevel.OnPlayerEvent(gameObject, playerEvent);
		}
	}

	/// <summary>
	/// 仿效shot武器射击机理，根据当前origin和方向direction，判定出射击武器击中的单位
	/// </summary>
	public List<GameObject> SimpleEvaluateWeaponHurtUnits(Vector3 origin, Vector3 direction, float tolerate)
	{
		// Because rayDir has unit length, |rayDir × toEnemy|² is the squared distance of the enemy
		// from the infinite aim line; with tolerate 3.5 the bound is 12.25. Enemies behind the
		// origin on that line pass as well.
		List<GameObject> units = new List<GameObject>();

		// distance from target position to the ray
		Vector3 rayDir = Vector3.Normalize(direction);
		float tolerateSql = tolerate * tolerate;

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Bot");
		if (enemies != null)
		{
			foreach (GameObject enemy in enemies)
			{
				if (enemy.GetComponent<FAIController>() != null)
				{
					Vector3 positionDir = enemy.transform.position - origin;
					Vector3 cross = Vector3.Cross(rayDir, positionDir);
					float dist = Vector3.SqrMagnitude(cross);
					if (dist < tolerateSql)
					{
						units.Add(enemy);
					}
				}
			}
		}

		return units;
	}

	/// <summary>
	/// 获取手枪射击射线方向
	/// </summary>
	public void SimpleEvaluateWeaponShotDir(out Vector3 dir)
	{
		// The result is the ray through the screen centre; Vector3.forward is overwritten on the
		// next line.
		dir = Vector3.forward;
		Ray aimingDir = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
		dir = aimingDir.direction;
	}

	public override int GetTeamNum()
	{
		return teamNum;
	}

    /// <summary>
    /// Same hand and animator update as SetWeaponSideByBunker, but on every level, and it defaults
    /// to CurBunker.
    /// </summary>
    public override void CheckWeaponHand(FBunker bunker = null)
    {
        if (bunker == null)
        {
            bunker = this.CurBunker;
        }
        if (bunker != null)
        {
            if (bunker.BunkerSideType == 0)
            {
                myWeaponManager.SwitchHand(true);
            }
            else if (bunker.BunkerSideType == 1)
            {
                myWeaponManager.SwitchHand(false);
            }

            myAnimator.SetInteger("BunkerSideType", bunker.BunkerSideType); // 0.right  1.left
            myAnimator.SetInteger("BunkerPoseType", bunker.BunkerPoseType); // 0.normal  1.bottom
        }
    }

    public void OnPostCalcCamera()
    {
        if (null == this.DrivenVehicle)
            return;

        this.DrivenVehicle.OnPostCalcCamera();
    }
    public int CreatedUnitNum
    {
        get { return _createdUnitNum;  }
        set { _createdUnitNum = value;  }
    }
    /// <summary>
    /// Monitor callback. It decrements the count with no lower bound.
    /// </summary>
    public void OnUnitDied(FPawn createdPawn)
    {
        _createdUnitNum--;
    }

    /// <summary>
    /// Test helper that calls a 5 s ROLE aircraft for the player. It returns early when there is no
    /// aircraft manager or no player.
    /// </summary>
    public static void TestCallAircraft()
    {
        FTaskLevel level = (FGameManager.Instance.GameLevel as FTaskLevel);
        FAircraftManager aircraftMgr = level.AircraftManager;
        if (null == aircraftMgr)
        {
            return;
        }

        FPlayerController playerController = FPlayerController.Instance;
        if (null == playerController)
        {
            return;
        }

        aircraftMgr.CallAircraft(playerController.myPawn, playerController, AircraftType.ROLE, 5.0f);
    }

    /// <summary>
    /// Test helper. It switches teamNum to the other team (0 and 1 swap) and makes a bunker move to
    /// that team's spawn cover.
    /// </summary>
    private void TestMoveToEnemyBunker()
    {
        int aimTeamNum = 0;

        if (FMatchMapMgr.GetTeamNum(this.CurBunker) == 0)
        {
            aimTeamNum = 1;
        }
        else
        {
            aimTeamNum = 0;
        }

        FBunker aimBunker = FMatchMapMgr.Instance.GetSpawnPoint(aimTeamNum);
        if (aimBunker == null)
        {
            FDebug.LogError(aimTeamNum + " has no bunker!");
            return;
        }

        this.teamNum = aimTeamNum;
        CurBunker.OwnedController = null;
        CurBunker = aimBunker;
        CurBunker.OwnedController = this;
        curBunkerMoveDir = MoveDir.MoveDir_Left;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(false, Time.time));
        ApplyBunker(aimBunker, false);

        this.moveType = FMoveState.EMoveType.EMoveType_BunkerMove;
        FMoveState state = statePool[(int)EPlayerState.PlayerState_Move] as FMoveState;
        state.SetMoveType(FMoveState.EMoveType.EMoveType_BunkerMove);
        ChangeToState(EPlayerState.PlayerState_Move);
    }

    /// <summary>
    /// Test helper that moves to a random cover of the given group and shows a tip in either
    /// outcome.
    /// </summary>
    private void TestSwitchBunkerGroup(int groupId)
    {
        FBunker aimBunker = FMatchMapMgr.Instance.GetRandomSpawnPoint(teamNum, groupId);
        if (aimBunker == null)
        {
            FDebug.LogError("can't find bunker, teamNum=%" + teamNum + ", group=" + groupId);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, "groupId=" + groupId + " 的bunker不存在", 0.2f);
            return;
        }
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, "移动到 groupId=" + groupId + " 的掩体", 0.2f);

        CurBunker.OwnedController = null;
        CurBunker = aimBunker;
        CurBunker.OwnedController = this;
        curBunkerMoveDir = MoveDir.MoveDir_Left;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(false, Time.time));
        ApplyBunker(aimBunker, false);

        this.moveType = FMoveState.EMoveType.EMoveType_BunkerMove;
        FMoveState state = statePool[(int)EPlayerState.PlayerState_Move] as FMoveState;
        state.SetMoveType(FMoveState.EMoveType.EMoveType_BunkerMove);
        ChangeToState(EPlayerState.PlayerState_Move);
    }

    /// <summary>
    /// 从关卡切回主菜单的时候，需要播放角色“伸展胜利”的动作
    /// </summary>
    public bool DoVectoryPose()
    {
		// Needs an enabled animator. It turns the player's yaw to face the camera and crossfades
		// to Victory with zero blend time.
		if (myAnimator == null || !myAnimator.enabled)
			return false;

        myWeaponManager.SwitchHand(true);
		myAnimator.SetBool("bReload", false);
		
        //玩家正对摄像机
        Vector3 camToPlayerDir = Camera.main.transform.position - this.gameObject.transform.position;
        if (camToPlayerDir != Vector3.zero)
        {
            Quaternion targetQua = Quaternion.LookRotation(camToPlayerDir);
            gameObject.transform.eulerAngles = new Vector3(0, targetQua.eulerAngles.y, gameObject.transform.eulerAngles.z);
        }
        myAnimator.CrossFade("Victory", 0);
        return true;
    }

    /// <summary>
    /// 复活时间计时
    /// </summary>
    private void UpdateRebornTime()
    {
        // Shows whole seconds left, rounded up. With a 3 s interval, 0.4 s after death gives
        // (int)2.6 + 1 = 3, and 2.9 s gives 1. Truncation toward zero keeps 1 on screen until 1 s
        // past the interval; for example, 3.5 s gives (int)(-0.5) + 1 = 1.
        if (myHUD.resurrectionTips == null || myHUD.resurrectionTips.resurrectionTimeLabel == null)
        {
            return;
        }
		float pvpRebornInterval = 3.0f;
		if (FGameManager.Instance != null)
		{
			pvpRebornInterval = FGameManager.Instance.pvpRebornInterval;
		}
        int remTime = (int)(pawnDeadTime + pvpRebornInterval - Time.time) + 1;
        if (remTime < 0)
        {
            remTime = 0;
        }
        myHUD.resurrectionTips.resurrectionTimeLabel.text = remTime.ToString();

    }

    /// <summary>
    /// 复活无敌计时
    /// </summary>
    private void UpdateInvincibleTime()
    {
        // While invincible, health is refilled to maximum every frame; the early return on missing
        // HUD labels also skips that refill. The label uses the same rounding as UpdateRebornTime.
        if (myHUD.resurrectionTips == null || myHUD.resurrectionTips.invincibleTimeLable == null)
        {
            return;
        }
		myPawn.Health = myPawn.maxHealth;
        int remTime = (int)(rebornTime + invincibleTime - Time.time) + 1;
        if (remTime < 0)
        {
            remTime = 0;
        }
        myHUD.resurrectionTips.invincibleTimeLable.text = remTime.ToString();

    }

    private void CloseInvincibleShow()
    {
        isInvincible = false;
        if (myHUD.resurrectionTips != null && myHUD.resurrectionTips.invincibleTimeObj != null)
        {
            myHUD.resurrectionTips.invincibleTimeObj.SetActive(false);
        }
    }

	public override void SetMoveSpeed(float speed)
	{
		MoveSpeed = speed;		
	}
		
	public override float GetMoveSpeed()
	{
		return MoveSpeed;
	}
	
	/// <summary>
	/// During a move with a distinct middle bunker, reapplies the destination's camera.
	/// </summary>
	public void ResetBunker()
    {
        if (isBunkerMoving && middleBunker != null && middleBunker != CurBunker)
        {
            ApplyBunker(curBunker, false);
        }
	}
	
	/// <summary>
	/// Ignored unless the bunker reached is CurBunker. Teleporter covers start the countdown, bomb
	/// covers show the bomb UI, and heal covers start healing in offline PVP.
	/// </summary>
	public void OnPlayerMoveEndInBunker(FBunker newBunker)
	{
		if (newBunker != curBunker)
		{
			return;
		}

		if (curBunker.isTeleporter && curBunker.teleportDestBunker != null)
		{
            teleportDelayCountDown = curBunker.teleportDelay;
            TeleportDelay();
		}
		if (curBunker.isPackBombBunk && this.myHUD != null && this.myHUD.timeBombUI != null)
		{
			this.myHUD.timeBombUI.gameObject.SetActive(true);
		}

		if (newBunker.isHealBunker && FPVPOfflineManager.instance.IsInOfflinePvp())
		{
			FPVPOfflineManager.instance.SetPlayerHeal(myPawn);
		}
	}

	/// <summary>
	/// Runs once per second by Invoke and decrements before testing, so with teleportDelay 3 the
	/// tip shows 2, then 1, and the teleport happens 2 s after arrival. Death, or a CurBunker that
	/// is no longer a teleporter, hides the tip and stops the chain; observers never teleport.
	/// </summary>
	private void TeleportDelay()
    {
		if (curBunker.isTeleporter && curBunker.teleportDestBunker != null && !myPawn.isDead)
		{
			--teleportDelayCountDown;
			if (teleportDelayCountDown > 0.01f)
            {
                if (this.myHUD.transTip != null)
                {
                    this.myHUD.transTip.gameObject.SetActive(true);
                    this.myHUD.transTip.SetNumber((int)teleportDelayCountDown);
                }
               
				Invoke("TeleportDelay", 1.0f);
			}
            else
            {
                if (this.myHUD.transTip != null)
                {
                    this.myHUD.transTip.gameObject.SetActive(false);
                }
				if (FPVPManger.Instance.IsObMode()) 
				{
					return;
				}
				DoTeleport();
			}
		}
        else
        {
            if (this.myHUD.transTip != null)
            {
                this.myHUD.transTip.gameObject.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Moves to the destination with the transfer effect and reports the source and destination
	/// widget ids.
	/// </summary>
	public void DoTeleport()
    {
		if (curBunker.teleportDestBunker != null)
		{
			int srcId = FMatchMapMgr.GetWidgetID(curBunker.gameObject);
			int dstId = FMatchMapMgr.GetWidgetID(curBunker.teleportDestBunker.gameObject);

			CurBunker = curBunker.teleportDestBunker;
			TransportToBunker(CurBunker, 0f, true);
			if (actionSender != null)
			{
				actionSender.SendTransport(srcId, dstId);
			}
		}
    }

    #region move
    /// <summary>
    /// Each press and release of the movement pad calls the matching MoveMethod delegate when one
    /// is assigned.
    /// </summary>
    public void MoveLeftPress()
    {
        if (MoveLeft != null)
        {
            MoveLeft();
        }
    }
    public void MoveLeftRelease()
    {
        if (MoveLeftRel != null)
        {
            MoveLeftRel();
        }
    }
    public void MoveLeftUpPress()
    {
		if (MoveLeftUp != null)
		{
			MoveLeftUp();
		}
    }
    public void MoveLeftUpRelease()
    {
        if (MoveLeftUpRel != null)
        {
            MoveLeftUpRel();
        }
    }
    public void MoveLeftDownPress()
    {
        if (MoveLeftDown != null)
        {
            MoveLeftDown();
        }
    }
    public void MoveLeftDownRelease()
    {
        if (MoveLeftDownRel != null)
        {
            MoveLeftDownRel();
        }
    }
    public void MoveRightPress()
    {
		if (MoveRight != null)
		{
			MoveRight();
		}
    }

    public void MoveRightRelease()
    {
        if (MoveRightRel != null)
        {
            MoveRightRel();
        }
    }
    public void MoveRightUpPress()
    {
        if (MoveRightUp != null)
        {
            MoveRightUp();
        }
    }
    public void MoveRightUpRelease()
    {
        if (MoveRightUpRel != null)
        {
            MoveRightUpRel();
        }
    }
    public void MoveRightDownPress()
    {
        if (MoveRightDown != null)
        {
            MoveRightDown();
        }
    }
    public void MoveRightDownRelease()
    {
        if (MoveRightDownRel != null)
        {
            MoveRightDownRel();
        }
    }
    public void MoveUpPress()
    {
        // A forward press first checks for a double tap. On the fixed-point dynamic control
        // scheme, a double tap while crouched stands the player up through the crouch button.
        SetDoubleClickState();

		if (FGlobalMiscData.Instance.CurOperateID == FUITypeDef.IdOperateFixedPointDynamic 
			&& forwardSpringUp && IsCrouchState())
		{
			OnClickCrouchButton();
		}
        
        if (MoveUp != null)
        {
            MoveUp();
        }
    }

    public void MoveUpRelease()
    {
		// Releasing forward always ends the sprint.
		forwardSpringUp = false;
        if (MoveUpRel != null)
        {
            MoveUpRel();
        }
    }
    public void MoveDownPress()
    {
        if (MoveDown != null)
        {
            MoveDown();
        }
    }
    public void MoveDownRelease()
    {
        if (MoveDownRel != null)
        {
            MoveDownRel();
        }
    }
    #endregion


    /// <summary>
    /// Standing states use the pawn's stand-up camera and crouch states use the crouch camera; Move
    /// and Driving return null.
    /// </summary>
    public FCameraProperty GetCameraProperty()
    {
        FPlayerPawn playerPawn = myPawn as FPlayerPawn;
        if (IsStand() || IsStanding() || IsStandState())
        {
            return playerPawn.StandUpCameraProperty;
        }
        if (IsCrouching() || IsCrouchState())
        {
            return playerPawn.CrouchCameraProperty;
        }
        return null;
    }

    //拦截一个单位毒烟雾的处理
    public override bool IsShowBlindEffect()
    {
        return false;
    }

    /// <summary>
    /// Adds the HUD blind overlay on top of the base blindness; EndBlind passes 1.5 to the HUD's
    /// EndBlind.
    /// </summary>
    public override void SetBlind(float blindTime, ParticleSystem effect)
    {
        base.SetBlind(blindTime, effect);
        if (null != this.myHUD)
        {
            this.myHUD.StartBlind();
        }
    }

    public override void EndBlind()
    {
        base.EndBlind();
        if (null != this.myHUD)
        {
            this.myHUD.EndBlind(1.5f);
        }
    }

	#region FreemoveEx
	public bool IsFreeMoveMode()
	{
		return FGlobalMiscData.Instance.IsFreeMovePVP();
	}

	public bool FreeModePlayerDead()
	{
		if (MyPawn != null)
		{
			return MyPawn.isDead;
		}
		return false;
	}

	/// <summary>
	/// Stores the new movement direction and sets the animator blend target. Starting a move
	/// remembers the old direction as the blend start, starting any move while sprinting drops
	/// sniper aim, and any direction other than forward ends the sprint.
	/// </summary>
	public void SetMoveBehavior(MoveState behavior)
	{
        if (MoveBehavior == behavior)
        {
            return;
        }

        int movex = 0, movez = 0;
        if (behavior != MoveState.Non)
        {
            GetAnimateMoveVec(MoveBehavior, out movex, out movez);
            preVec.x = movex;
            preVec.y = movez;
			if(InForwardSpringUp())
			{
				SetPlayerAiming(false);
			}
        }
        MoveBehavior = behavior;
        GetAnimateMoveVec(behavior, out movex, out movez);
        desVec.x = movex;
        desVec.y = movez;

        if (MoveBehavior != MoveState.ForwardMove)
        {
            forwardSpringUp = false;
        }
	}

    /// <summary>
    /// Maps the direction held in MoveBehavior to a grid vector, for example LeftForwardMove gives
    /// (-1, 1) and Non gives (0, 0). SetMoveBehavior calls it before and after assigning
    /// MoveBehavior to get the old and the new vector.
    /// </summary>
    public void GetAnimateMoveVec(MoveState state, out int movex, out int movez)
    {
        movex = 0;
        movez = 0;
        switch (MoveBehavior)
        {
            case MoveState.ForwardMove:
                movex = 0;
                movez = 1;
                break;
            case MoveState.BackMove:
                movex = 0;
                movez = -1;
                break;

            case MoveState.LeftMove:
                movex = -1;
                movez = 0;
                break;

            case MoveState.RightMove:
                movex = 1;
                movez = 0;
                break;

            case MoveState.LeftForwardMove:
                movex = -1;
                movez = 1;
                break;

            case MoveState.RightForwardMove:
                movex = 1;
                movez = 1;
                break;

            case MoveState.LeftBackMove:
                movex = -1;
                movez = -1;
                break;

            case MoveState.RightBackMove:
                movex = 1;
                movez = -1;
                break;

            default:
                {
                    break;
                }
        }

        return;
    }

	public void SetMoveVelocity(Vector3 velocity)
	{
	}

    public bool FreeModeIsGround()
    {
        return isGrounded;
    }

	/// <summary>
	/// Takes the lowest of three limits (a direction speed, a fire or sprint cap and a stance cap),
	/// all based on MoveSpeed capped at FreeModeMaxSpeed. With MoveSpeed 2: a standing forward
	/// sprint gives 3, a crouched one 3 × 0.45 = 1.35, moving backward 2 × 0.6 = 1.2, and firing
	/// while moving forward min(2, 1.2) = 1.2.
	/// </summary>
	public float GetFreeMoveSpeed()
	{
		float state1Speed = 0;

		float moveSpeed = GetMoveSpeed();
		moveSpeed = Mathf.Min(FreeModeMaxSpeed, moveSpeed);

		// 前后左右移动（掩体速度）的
		switch (MoveBehavior)
		{
			case MoveState.ForwardMove:
				state1Speed = moveSpeed;
				if(InForwardSpringUp())
				{
					state1Speed *= ForwardSpringUpRatio;
				}				
				break;
			case MoveState.BackMove:
				state1Speed = moveSpeed * BackMoveRatio;
				break;
			case MoveState.LeftMove:
				state1Speed = moveSpeed;
				break;
			case MoveState.RightMove:
				state1Speed = moveSpeed;
				break;
				// 左前右前
			case MoveState.LeftForwardMove:
				state1Speed = moveSpeed;
				break;
			case MoveState.RightForwardMove:
				state1Speed = moveSpeed;
				break;

			case MoveState.LeftBackMove:
				state1Speed = moveSpeed * BackMoveRatio;
				break;
			case MoveState.RightBackMove:
				state1Speed = moveSpeed * BackMoveRatio;
				break;
			default:
				{
					break;
				}
		}

		bool isFire = false;
		float ratio = moveSpeed;
		if (MyWeaponManager && MyWeaponManager.currentWeapon)
		{
			isFire = MyWeaponManager.currentWeapon.IsFiring();
		}
				
		if (isFire)
		{
			//射击
			ratio *= FireMoveRatio;
		}
		else if (MoveBehavior == MoveState.ForwardMove && InForwardSpringUp())
		{
			ratio *= ForwardSpringUpRatio;
		}
		state1Speed = Mathf.Min(ratio, state1Speed);

		// 站蹲移动
		ratio = moveSpeed;
		if (MoveBehavior == MoveState.ForwardMove && this.InForwardSpringUp() && !this.IsFiring )
		{
			ratio *= ForwardSpringUpRatio;
		}
		if (IsCrouching() || IsCrouchState())
		{
			ratio *= CrouchMoveRatio;
		}
		state1Speed = Mathf.Min(ratio, state1Speed);

		float retSpeed = Mathf.Min(FreeModeMaxSpeed, state1Speed);
		return retSpeed;
	}


	/// <summary>
	/// Two forward presses less than 0.5 s apart start the sprint. The first-press time only
	/// updates on a press that is not a double tap, so presses at 10.0, 10.3 and 10.4 all count
	/// from 10.0.
	/// </summary>
	public void SetDoubleClickState()
	{
		if (Time.time < lastMoveForwardCilckTime + 0.5f)
		{
			SetForwardSpringUp(true);
		}
		else
		{
			lastMoveForwardCilckTime = Time.time;
		}
	}

	/// <summary>
	/// Starting the sprint stops the current weapon's fire.
	/// </summary>
	public void SetForwardSpringUp(bool value)
	{

		if (forwardSpringUp == value)
		{
			return;
		}
        forwardSpringUp = value;
        if (MyWeaponManager && MyWeaponManager.currentWeapon)
        {
            if (value)
            {
                MyWeaponManager.currentWeapon.StopFire();
            }
        }
	}

	public bool InForwardSpringUp()
	{
		return forwardSpringUp;
	}

	//改变武器时候由于状态没刷新所以显示不对
	public void ChangeWeaponBulleTrace()
	{
		// Tells the current weapon whether the pawn stands or crouches, moves and jumps, then
		// recomputes the free-move crosshair scale.
		if (MyWeaponManager == null)
		{
			return;
		}
		FWeapon curWeapon = MyWeaponManager.currentWeapon;
		if(curWeapon == null)
		{
			return;
		}
		bool isMove = MoveBehavior == MoveState.Non ? false : true;
		bool isJump = IsJumpingState();
		if (IsStand() || IsStanding())
		{
			curWeapon.OnPawnStand(isMove, isJump);
		}
		else
		{
			curWeapon.OnPawnCrouched(isMove, isJump);
		}
		FreeModeUpdateCrosshair();
	}

	/// <summary>
	/// Free move crouches by a fixed 0.5 units with the center lowered by 0.125, so a height of 1.9
	/// becomes 1.4.
	/// </summary>
	protected void FreeModeRefreshCharactorControllerHeight(bool bCrouch)
	{
		if (charController == null)
		{
			return;
		}

		if (!bCrouch)
		{
			charController.height = originalCharHeight;
			charController.center = originalCharCenter;
		}
		else
		{
			charController.height = originalCharHeight - 0.5f;
			Vector3 newCenter = originalCharCenter;
			newCenter.y -= 0.125f;
			charController.center = newCenter;
		}

		charController.enabled = true;
	}

	/// <summary>
	/// Returns true when the press was used to raise a sniper scope, that is, when the sniper is
	/// not reloading and not yet aiming. Callers then skip firing for that press.
	/// </summary>
	protected bool OnPreStarFireProcess()
	{
		if (MyWeaponManager == null) return false;

		FWeapon curWeapon = MyWeaponManager.currentWeapon;
		if (curWeapon == null) return false;

		if (curWeapon.Reloading == true || !(curWeapon is FWeapon_Sniper)) return false;

		if (!playerAiming)
		{
			SetPlayerAiming(true);
			return true;
		}
		return false;
	}

    /// <summary>
    /// Moves the eye height toward the standing or crouching target at a speed that covers the
    /// camera's stand-to-crouch height difference in standUpNeedTime; offsets of 1.5 and 0.9 with
    /// 0.3 s give 2 units per second. It stops at the target and does nothing in other states.
    /// </summary>
    public void UpdateSoilderPos()
    {
        FPlayerPawn pawnPlayer = MyPawn as FPlayerPawn;
        if (pawnPlayer == null)
        {
            return;
        }
        float speed = (pawnPlayer.StandUpCameraProperty.CameraVerticalOffset - pawnPlayer.CrouchCameraProperty.CameraVerticalOffset) / standUpNeedTime;

        Vector3 minVec = pawnPlayer.CurEyeOffset;
        Vector3 maxVec = pawnPlayer.eyeOffset + standSoilderPos;

        Vector3 crouchVec = pawnPlayer.eyeOffset + crouchSoilderPos;
        if (IsStanding())
        {
            if (FMathTools.isEqualFloat(minVec.y, maxVec.y))
            {
                return;
            }
            minVec.y += speed * Time.deltaTime;
            if (minVec.y > maxVec.y)
            {
                minVec.y = maxVec.y;
            }
        }
        else if (IsCrouching())
        {
            if (FMathTools.isEqualFloat(minVec.y, crouchVec.y))
            {
                return;
            }
            minVec.y -= speed * Time.deltaTime;
            if (minVec.y < crouchVec.y)
            {
                minVec.y = crouchVec.y;
            }
        }
        pawnPlayer.SetCurEyeOffset(minVec);
    }
    #endregion

	#region FreemoveState

	/// <summary>
	/// Free move fills only the four stance slots. Move and Driving stay null, and
	/// FreeModeChangeToState logs an error for them. The player starts standing.
	/// </summary>
	protected void FreeModeInitPlayerStates()
	{
		statePool = new FState[(int)EPlayerState.PlayerState_Max];
		statePool[(int)EPlayerState.PlayerState_Crouch] = new FFreeModeCrouchState();
		statePool[(int)EPlayerState.PlayerState_Crouch].Init();
		statePool[(int)EPlayerState.PlayerState_Standing] = new FFreeMoveStandingState();
		statePool[(int)EPlayerState.PlayerState_Standing].Init();
		statePool[(int)EPlayerState.PlayerState_Stand] = new FFreeModeStandState(); 
		statePool[(int)EPlayerState.PlayerState_Stand].Init();
		statePool[(int)EPlayerState.PlayerState_Crouching] = new FFreeMoveCrouchingState();
		statePool[(int)EPlayerState.PlayerState_Crouching].Init();

		//玩家初始状态：站立
		playerState = statePool[(int)EPlayerState.PlayerState_Standing];
		playerState.SetActive(true);
		playerState.Start();
	}

	/// <summary>
	/// No guards beyond ignoring the current state; the camera property is refreshed afterwards.
	/// </summary>
	protected void FreeModeChangeToState(EPlayerState newState)
	{
		if (playerState == null || playerState.GetState() == newState)
		{
			return;
		}

		if (playerState != null)
		{
			playerState.Stop();
			playerState.SetActive(false);
		}

		if (statePool[(int)newState] != null)
		{
			playerState = statePool[(int)newState];
			playerState.SetActive(true);
			playerState.Start();
		}
		else
		{
			FDebug.LogError("FreeModeChangeToState failed, newState=" + newState);
		}

		CameraController.SetCameraProperty(false);
	}


	/// <summary>
	/// Same switch without the camera refresh. It works in either mode and bypasses ChangeToState's
	/// guards.
	/// </summary>
	public void ForceChangeState(EPlayerState newState)
	{
		if (playerState == null || playerState.GetState() == newState)
		{
			return;
		}
		if (playerState != null)
		{
			playerState.Stop();
			playerState.SetActive(false);
		}

		if (statePool[(int)newState] != null)
		{
			playerState = statePool[(int)newState];
			playerState.SetActive(true);
			playerState.Start();
		}
		else
		{
			FDebug.LogError("ForceChangeState failed, newState=" + newState);
		}
	}

	#endregion


	#region FreemoveWeapon
	/// <summary>
	/// The scale is the weapon's stand or crouch scale, multiplied by its move and jump scales, and
	/// capped by its max scale when that exceeds 0.1. For example, 1.0 × 1.5 × 2 = 3 with a max of
	/// 2.5 gives 2.5; a max of 0 leaves 3.
	/// </summary>
	protected void FreeModeUpdateCrosshair()
	{
		if (MyWeaponManager == null)
		{
			return;
		}

		FWeapon curWeapon = MyWeaponManager.currentWeapon;
		if (curWeapon == null)
		{
			return;
		}

		bool bStand = false;
		if (IsStand() || IsStanding())
		{
			bStand = true;
		}

		bool bMove = MoveBehavior == MoveState.Non ? false : true;
		bool bJump = IsJumpingState();

		float scale = curWeapon.GetWeaponCrosshairStandScale();
		if (!bStand)
		{
			scale = curWeapon.GetWeaponCrosshairCrouchScale();
		}
		if (bMove)
		{
			scale *= curWeapon.GetWeaponCrosshairMoveScale();
		}
		if (bJump)
		{
			scale *= curWeapon.GetWeaponCrosshairJumpScale();
		}

		float maxScale = curWeapon.GetWeaponCrosshairMaxScale();
		if(maxScale > 0.1f)
			scale = Mathf.Min(maxScale, scale);
		
		if (MyHUD && MyHUD.crosshairMgr)
		{
			MyHUD.crosshairMgr.OnPawnBehaviorChange(scale);
		}
	}

	protected bool FreeModeCheckValidOperation()
	{
		if (FreeModePlayerDead())
		{
			return false;
		}

		if (MyWeaponManager == null)
		{
			return false;
		}

		if (MyWeaponManager.IsSwitchingWeapon())
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Free-move fire. It ends the sprint, lets a sniper raise its scope first and confirms a
	/// pending skill; otherwise it fires and refreshes the stand or crouch animation for the
	/// current move state.
	/// </summary>
	protected void FreeModeStartFire()
	{
		if (MyPawn == null || MyPawn.isDead)
		{
			return;
		}

		if (InForwardSpringUp())//特殊处理如果ForwardSpringUp状态开枪自动退出
		{
			forwardSpringUp = false;
		}

		if (myWeaponManager == null || myWeaponManager.currentWeapon == null)
		{
			return;
		}

		if (myWeaponManager.IsSwitchingWeapon())
		{
			return;
		}

		//自由移动状态下，对于特殊武器，站立会做一些特殊事情
		if (OnPreStarFireProcess())
		{
			return;
		}

		if (myWeaponManager.IsInSkillState())
		{
			myWeaponManager.PlayerConfirmSkill(Vector3.zero);
			//暂时进入射击状态，确认技能后射击状态被结束
			return;
		}

		isFiring = myWeaponManager.currentWeapon.StartFire();

		if (IsStand() || IsStanding())
		{
			DoCharacterAnimationStand(!(MoveBehavior == MoveState.Non), 0.0f);
		}
		else
		{
			DoCharacterAnimationCrouch(!(MoveBehavior == MoveState.Non), 0.0f);
		}
	}

	/// <summary>
	/// Sends the start-fire message once per burst, as in cover mode, then plays the shot and
	/// stance animation.
	/// </summary>
	protected void FreeModeNotifyStartFire(bool bLoopFireAnim)
	{
		//发送当前武器被射击消息
		if (!IsRealStartFire)
		{
			IsRealStartFire = true;

			if (actionSender != null
				&& MyWeaponManager
				&& MyWeaponManager.currentWeapon)
			{
				FWeapon currentWeapon = MyWeaponManager.currentWeapon;
				actionSender.SendStartFire(MyWeaponManager.currentWeapon.weaponResId, GetFaceRotation() * Vector3.forward, GetAimPositon());
			}
		}
		DoCharacterAnimationShot(false, bLoopFireAnim);
		if (IsStanding() || IsStand())
		{
			DoCharacterAnimationStand(!(MoveBehavior == MoveState.Non), 0.0f);
		}
		else
		{
			DoCharacterAnimationCrouch(!(MoveBehavior == MoveState.Non), 0.0f);
		}
	}

	/// <summary>
	/// Ends the shot animation, refreshes the stance animation and sends shot data and stop-fire
	/// whenever a sender exists.
	/// </summary>
	protected void FreeModeNotifyStopFire()
	{
		DoCharacterAnimationShot(true, false);
		isFiring = false;
		if (IsStanding() || IsStand())
		{
			DoCharacterAnimationStand(!(MoveBehavior == MoveState.Non), 0.0f);
		}
		else
		{
			DoCharacterAnimationCrouch(!(MoveBehavior == MoveState.Non), 0.0f);
		}
		if (actionSender != null)
		{
			actionSender.SendShotData(GetFaceRotation());

			int weaponType = 0;
			int weaponInstId = GetWeaponInstId(ref weaponType);

			if (MyWeaponManager
				&& MyWeaponManager.currentWeapon)
			{
				FWeapon fWeapon = MyWeaponManager.currentWeapon;
				actionSender.SendStopFire(weaponType, weaponInstId, fWeapon.GetKickback(), fWeapon.GetLastCalcuKickBackShotFired());
			}
		}
	}

	/// <summary>
	/// Reloading drops aim, plays the reload animation for the weapon type and hides the
	/// crosshairs; the reload indicator and the server message follow.
	/// </summary>
	protected void FreeModeNotifyStartReload(FWeapon weapon)
	{
		FDebug.Log("[FPlayerController]::FreeModeNotifyStartReload");

		if (weapon == null)
		{
			return;
		}
		SetPlayerAiming(false);
		DoCharacterAnimationReload(true, weapon.weaponType);
		HideWeaponCrosshair();
		if (MyHUD && MyHUD.reloadIndicator)
		{
			float reloadTime = weapon.GetReloadTime();
			MyHUD.reloadIndicator.SetReloadDuration(reloadTime);
		}
		ShowReloadCDIndicator(true, false);

		if (actionSender != null)
		{
			int weaponType = 0;
			int weaponInstId = GetWeaponInstId(ref weaponType);
			actionSender.SendReloadWeapon(weapon.weaponResId, weaponInstId, false);
		}
	}

	protected void FreeModeNotifyFinishReload(FWeapon weapon)
	{
		if (weapon == null)
		{
			return;
		}
		FDebug.Log("[FPlayerController]::FreeModeNotifyFinishReload crosshairIndex = " + weapon.crosshairIndex);

		DoCharacterAnimationReload(false, weapon.weaponType);
		ShowReloadCDIndicator(false, true);

		if (MyHUD && MyHUD.crosshairMgr)
		{
			MyHUD.crosshairMgr.ChangeCrosshair(weapon, FUITypeDef.IndexDynamicCrosshair);
		}
	}

	protected void FreeModeDoReload()
	{
		if (!FreeModeCheckValidOperation())
		{
			return;
		}

		FDebug.Log("[FPlayerController]::FreeModeDoReload");
		if (MyWeaponManager == null || MyWeaponManager.currentWeapon == null)
		{
			return;
		}

		myWeaponManager.currentWeapon.Reload();
	}


	/// <summary>
	/// Unknown weapon types (-1) use type 1, which DoCharacterAnimationWeaponType writes to the
	/// animator as 0.
	/// </summary>
	protected void FreeModeNotifyStartSwitchWeapon(int desireWeaponResId, int weaponAvatarResId, bool isNofitySrv)
	{
		SetPlayerAiming(false);
        if (FGlobalMiscData.IsPlaySound)
        {
		    myPawn.PlayOneShot(switchWeaponSound, 1.0f);  
        }
		int weaponType = FWeaponUtil.Instance.GetWeaponType(desireWeaponResId);
		if (weaponType == -1)
		{
			weaponType = 1; //用突击步枪的动作
		}
		DoCharacterAnimationSwitchWeapon(true, weaponType);

		if (isNofitySrv)
		{
			if (actionSender != null)
			{
				actionSender.SendSwitchWeapon(desireWeaponResId, weaponAvatarResId);
			}

			if (FGameManager.Instance != null)
				FGameManager.Instance.DesertStar.OnPlayerSwitchWeapon();
		}
	}

	/// <summary>
	/// The second fire button shows only for shuriken weapons. If the new weapon is reloading, the
	/// switch animation and the crosshair are left unchanged.
	/// </summary>
	protected void FreeModeNotifyFinishSwitchWeapon()
	{
		if (MyWeaponManager == null)
		{
			return;
		}
		FWeapon curWeapon = MyWeaponManager.currentWeapon;
		if (curWeapon == null)
		{
			return;
		}

		if (MyHUD)
		{
			if (curWeapon.weaponType == WeaponSpecialType.WeaponSpecialType_Shuriken)
			{
				MyHUD.SetFire2BtnVisible(true);
			}
			else
			{
				MyHUD.SetFire2BtnVisible(false);
			}
		}

		if (curWeapon.Reloading)
		{
			return;
		}

		DoCharacterAnimationSwitchWeapon(false, curWeapon.weaponType);

		if (MyHUD && MyHUD.crosshairMgr)
		{
			MyHUD.crosshairMgr.ChangeCrosshair(curWeapon, FUITypeDef.IndexDynamicCrosshair);
		}
	}


	/// <summary>
	/// Toggles stance, ignoring presses within 2 × standUpNeedTime (0.6 s by default) of the last
	/// accepted one. Crouching also ends the sprint.
	/// </summary>
	protected void FreeModeOnClickCrouchButton()
	{
		if (FreeModePlayerDead())
		{
			return;
		}

		if (Time.time - lastCrouchTime < 2.0f * standUpNeedTime)
		{
			return;
		}
		lastCrouchTime = Time.time;

		if (PlayerState == null)
		{
			return;
		}

		EPlayerState currentState = PlayerState.GetState();

		if (currentState == EPlayerState.PlayerState_Crouch || currentState == EPlayerState.PlayerState_Crouching)
		{
			ChangeToState(EPlayerState.PlayerState_Standing);
		}
		else
		{
			forwardSpringUp = false;
			ChangeToState(EPlayerState.PlayerState_Crouching);
		}
	}


	#endregion

	#region FreemoveAnimation
	/// <summary>
	/// While moving, the MoveSpeed parameter uses GetFreeMoveSpeed here, whereas
	/// DoCharacterAnimationCrouch uses GetMoveSpeed.
	/// </summary>
	public void DoCharacterAnimationStand(bool isMove = false, float speed = 0.0f)
	{
		if (MyAnimator == null)
		{
			return;
		}
		MyAnimator.SetBool("IsStandUp", true);
		if (isMove)
		{
			MyAnimator.SetFloat("MoveSpeed", GetFreeMoveSpeed());
		}
		else
		{
			MyAnimator.SetFloat("MoveSpeed", 0.0f);
		}

	}

	/// <summary>
	/// Moves each axis of preVec 0.2 per frame toward desVec and clamps on overshoot, so float
	/// drift cannot leave it short. Going from 0 to 1 takes five or six frames, and from -1 to 1
	/// about ten.
	/// </summary>
	protected void DoCharacterAnimationTrans()
	{
		if (MyAnimator == null)
		{
			return;
		}
		if (desVec.x == preVec.x && desVec.y == preVec.y)
		{
			return;
		}
		if (desVec.x < preVec.x)
		{
			preVec.x -= 0.2f;
			if (preVec.x < desVec.x)
			{
				preVec.x = desVec.x;
			}

		}
		else
		{
			preVec.x += 0.2f;
			if (preVec.x > desVec.x)
			{
				preVec.x = desVec.x;
			}
		}

		if (desVec.y < preVec.y)
		{
			preVec.y -= 0.2f;
			if (preVec.y < desVec.y)
			{
				preVec.y = desVec.y;
			}
		}
		else
		{
			preVec.y += 0.2f;
			if (preVec.y > desVec.y)
			{
				preVec.y = desVec.y;
			}
		}

		MyAnimator.SetFloat("MoveX", preVec.x);
		MyAnimator.SetFloat("MoveZ", preVec.y);
	}

	public void DoCharacterAnimationRotaionBegin()
	{
		if (MyAnimator == null)
		{
			return;
		}

		MyAnimator.SetBool("isRotate", true);

	}

	public void DoCharacterAnimationRotaionEnd()
	{
		CancelInvoke("DoCharacterAnimationRotaionEnd");
		if (MyAnimator == null)
		{
			return;
		}
		MyAnimator.SetBool("isRotate", false);
	}

	public void DoCharacterAnimationAming()
	{

	}

	public void DoCharacterAnimationCrouch(bool isMove = false, float speed = 0.0f)
	{
		if (MyAnimator == null)
		{
			return;
		}
		MyAnimator.SetBool("IsStandUp", false);
		if (isMove)
		{
			MyAnimator.SetFloat("MoveSpeed", GetMoveSpeed());
		}
		else
		{
			MyAnimator.SetFloat("MoveSpeed", 0.0f);
		}
	}
	public void DoCharacterAnimationShot(bool stop, bool bLoopFireAnim = false)
	{
        if (MyAnimator == null)
        {
            return;
        }
        if (stop)
        {
		    MyAnimator.SetBool("bFireLoop", false);
            MyAnimator.SetBool("bFireStat", false);
        }
        else
        {
            MyAnimator.SetBool("bFireLoop", bLoopFireAnim);
		    MyAnimator.SetBool("bFireStat", true);
		}
	}
	/// <summary>
	/// Starting a reload plays the animator at the weapon's reload animation speed; ending it, or
	/// having no weapon, restores speed 1.
	/// </summary>
	protected void DoCharacterAnimationReload(bool begin, int weaponType)
	{
		if (MyAnimator == null)
		{
			return;
		}
		MyAnimator.SetBool("bSwitch", false);
		DoCharacterAnimationWeaponType(weaponType);

		if (begin == true && MyWeaponManager && MyWeaponManager.currentWeapon)
		{
			MyAnimator.speed = MyWeaponManager.currentWeapon.GetWeaponReloadAnimSpeed();
		}
		else
		{
			MyAnimator.speed = 1.0f;
		}
		MyAnimator.SetBool("bReload", begin);
	}
	protected void DoCharacterAnimationSwitchWeapon(bool begin, int weaponType = 1)
	{
		if (MyAnimator == null)
		{
			return;
		}
		MyAnimator.SetBool("bReload", false);
		MyAnimator.speed = 1.0f;
		DoCharacterAnimationWeaponType(weaponType);
		MyAnimator.SetBool("bSwitch", begin);
	}
    /// <summary>
    /// The animator's WeaponType is zero-based, so weapon type 1 becomes 0.
    /// </summary>
    public void DoCharacterAnimationWeaponType(int weaponType)
    {
        if (MyAnimator == null)
        {
            return;
        }
        MyAnimator.SetInteger("WeaponType", weaponType - 1);
    }
	#endregion

	#region other_independent
	public override FFreeMoveSender GetFreeMoverSender()
	{
		return freeMoveSender;
	}

	/// <summary>
	/// Facing is the camera's rotation, falling back to the controller's own rotation when there is
	/// no camera controller.
	/// </summary>
	public override Quaternion GetFaceRotation()
	{
		if (CameraController != null)
		{
			return CameraController.transform.rotation;
		}
		return transform.rotation;
	}

	public override Vector3 GetSpawnPoint()
	{
		if (CurBunker != null)
		{
			return CurBunker.transform.position;
		}
		return base.GetSpawnPoint();
	}

	public void ShowLavaTips()
	{
		if (myHUD.lockWarningMenu != null)
		{
			myHUD.lockWarningMenu.SetIconType(LockedWarningType.LOCKED_WARNING_TYPE_fire);
			myHUD.lockWarningMenu.SetWarningMenuVisible(true, null);
			myHUD.lockWarningMenu.SetIconType(LockedWarningType.LOCKED_WARNING_TYPE_fire);
		}
	}

	public bool IsBulletkill(FPawn pawn = null)
	{
		return isBulletKill;
	}


	/// <summary>
	/// 根据目标掩体, 计算转身时间和掩体开火转身的时间
	/// </summary>
	/// <returns>.</returns>
	/// <param name="destBunker">目标掩体.</param>
	/// <param name="preMoveDuration">移动前 转身时间.</param>
	/// <param name="postMoveDuration">移动后 转身时间.</param>
	public bool GetBunkerMoveRotateTime(FBunker destBunker, out float preMoveDuration, out float postMoveDuration)
	{
		// Turn times are absolute yaw differences divided by the turn speeds. Facing 0° with the
		// cover at 90° and the cover's PlayerYaw at 180 gives 90 / 180 = 0.5 s before and 0.5 s
		// after. Returns false with zeros for a null bunker or when standing on the cover
		// position.
		preMoveDuration = 0.0f;
		postMoveDuration = 0.0f;

		if (destBunker == null)
		{
			return false;
		}

		var nextDir = destBunker.GetCoverPosition() - myTransform.position;
		if (nextDir == Vector3.zero)
		{
			return false;
		}

		var nextRotation = Quaternion.LookRotation(nextDir);
		float originYaw = nextRotation.eulerAngles.y;
		float myCurrentYaw = myTransform.eulerAngles.y;
		float diffAngel = Mathf.Abs(originYaw - myCurrentYaw);
		if (diffAngel >= 360.0f)
		{
			diffAngel -= 360.0f;
		}
		preMoveDuration = diffAngel / PreMoveRotateSpeed; //rotateAngle / rate

		float nDestAngel = FMathTools.NormalAngel(destBunker.PlayerYaw);
		float fDiffAngle = Mathf.Abs(nDestAngel - originYaw);
		if (fDiffAngle >= 360.0f)
		{
			fDiffAngle -= 360.0f;
		}

		postMoveDuration = fDiffAngle / PostMoveRotateSpeed;

		return true;
	}
	#endregion


    public void SwitchWeaponDualMode()
    {
        if (MyWeaponManager)
        {
            MyWeaponManager.SwitchWeaponDualMode();
        }
    }

	public void OnWeaponCallBack(bool bPressed)
	{
		if (MyWeaponManager && MyWeaponManager.currentWeapon)
		{
			MyWeaponManager.currentWeapon.OnUIWeaponCallBack(bPressed);
		}
	}

	private int lastGetCurAimedPositionFrame = 0;
	private Vector3 curAimPosition = new Vector3();

    /// <summary>
    /// 返回当前玩家射线的点
    /// </summary>
	public override Vector3 GetAimPositon()
	{
		// Reuses the cached point on the frame it was computed and on the next one, so the ray
		// runs at most every other frame: computed at frame 100, reused at 101, recomputed at 102.
		// On frames 0 and 1 the cache still holds the zero vector.
		if (Time.frameCount <= this.lastGetCurAimedPositionFrame + 1)
		{
			return curAimPosition;
		}

		this.lastGetCurAimedPositionFrame = Time.frameCount;

		curAimPosition = FSkillRoutine.GetPlayerAimPostion(200f);

		return curAimPosition;
	}

    public void ObEnterMove()
    {
    }

	/// <summary>
	/// 当处于移动状态中的PostMove时返回true
	/// </summary>
	/// <returns><c>true</c>, if bunker post or pre move state was ised, <c>false</c> otherwise.</returns>
	private bool IsPostMoveState()
	{
		FMoveState moveState = playerState as FMoveState;
		if (moveState != null)
		{
			FBunkerRouteMover moveMover = moveState.myBunkerRouteMover;
			if (moveMover != null)
			{
				return moveMover.IsPostMove();
			}
		}
		return false;
	}

	/// <summary>
	/// 强制让玩家掩体移动结束
	/// </summary>
	private void StartFireForceMoveEnd()
	{
		// Ends the bunker route mover as if it had arrived, clears IsStopBetweenBunker and,
		// outside team PVE, reports the end at CurBunker's widget.
		FMoveState moveState = statePool[(int)(EPlayerState.PlayerState_Move)] as FMoveState;
		if (moveState != null)
		{
			FBunkerRouteMover moveMover = moveState.myBunkerRouteMover;
			if (moveMover != null)
			{
                moveMover.OnBunkerRouteMoverEnd(this);

				IsStopBetweenBunker = false;
				if (!FGlobalMiscData.Instance.IsTeamPVEMode())
				{
                    actionSender.SendSwitchCoverEnd(FMatchMapMgr.GetWidgetID(CurBunker.gameObject));
				}
			}
		}
	}

	/// <summary>
	/// Forwards the state change to every non-skill gun with that resource id.
	/// </summary>
	public void OnWeaponStateChange(int weaponResID, EWeaponStateMask stateMask, Vector3 targetPos)
	{
		if (MyWeaponManager == null)
		{
			return;
		}
		for (int i = 0; i < MyWeaponManager.guns.Length; ++i)
		{
			FWeaponKeyBinder binder = MyWeaponManager.guns[i];
			if (binder == null || binder.bSkillWeapon)
				continue;
			if (binder.gun == null)
				continue;
			if (binder.gun.weaponResId == weaponResID)
			{
				binder.gun.OnWeaponStateChange(stateMask, targetPos);
			}
		}
	}

	/// <summary>
	/// Bomb actions need no skill cast or aim, no reload, weapon switch or fire in progress, and a
	/// living pawn.
	/// </summary>
	public bool IsCanBombOP()
	{
		if (myWeaponManager.IsInNewSkillCasting() || myWeaponManager.IsInSkillState())
			return false;
		if (myWeaponManager.currentWeapon.Reloading)
			return false;
		if (myWeaponManager.IsSwitchingWeapon() || myWeaponManager.currentWeapon.IsFiring())
			return false;
		if (myPawn.isDead)
			return false;

		return true;
	}

	/// <summary>
	/// Requests a plant unless the pawn is already in the planting skill state 1103.
	/// </summary>
	public void BuriedPVPBomb()
	{
		if (!IsCanBombOP())
			return;
		FPlayerPawn playerPawn = myPawn as FPlayerPawn;
		if (playerPawn != null)
		{
			if (playerPawn.IsInSkillState(1103))
			{
				return;
			}
			SendBombOpation(CSPVPModeOpType.CS_PVP_MODE_OP_TYPE_START_SKILL, BlastOpType.BLAST_OP_TYPE_BMB_START);
		}
	}

	/// <summary>
	/// Requests a clear unless the pawn is already in the clearing skill state 1104.
	/// </summary>
	public void ClearPVPBomb()
	{
		if (!IsCanBombOP())
			return;
		FPlayerPawn playerPawn = myPawn as FPlayerPawn;
		if (playerPawn != null)
		{
			if (playerPawn.IsInSkillState(1104))
			{
				return;
			}
			SendBombOpation(CSPVPModeOpType.CS_PVP_MODE_OP_TYPE_START_SKILL, BlastOpType.BLAST_OP_TYPE_BMB_CLEAR);
		}
	}

	/// <summary>
	/// Cancels a plant (1103), a clear (1104) or both if in progress, sending one stop request for
	/// each, then stops the pawn's skill once.
	/// </summary>
	public void StopBombOpreation()
	{
		FPlayerPawn playerPawn = myPawn as FPlayerPawn;
		bool isInState = false;
		if (playerPawn != null)
		{
			if (playerPawn.IsInSkillState(1103))
			{
				SendBombOpation(CSPVPModeOpType.CS_PVP_MODE_OP_TYPE_BMB_STOP, BlastOpType.BLAST_OP_TYPE_BMB_START);
				isInState = true;
			}
			if (playerPawn.IsInSkillState(1104))
			{
				SendBombOpation(CSPVPModeOpType.CS_PVP_MODE_OP_TYPE_BMB_STOP, BlastOpType.BLAST_OP_TYPE_BMB_CLEAR);
				isInState = true;
			}
			if (isInState)
			{
				playerPawn.StopSkill();
			}
		}
	}

	/// <summary>
	/// Builds a PVP mode request stamped with the match time and character id. The sub-request
	/// filled in depends on the operation (start skill, stop, or bomb stop), and each one carries
	/// BombAreaId and the sub-operation.
	/// </summary>
	public void SendBombOpation(CSPVPModeOpType optype, BlastOpType suboptype)
	{
		CSPVPModeReq req = new CSPVPModeReq();
		req.nOperation = (short)optype;
		req.stMatchCommon.dwCurTime = FMatchTimerMgr.Instance.GetCurrentTime();
		req.stMatchCommon.wCharacterId = charactorId;
		req.stPVPModeDataReq.construct((long)optype);
		if (optype == CSPVPModeOpType.CS_PVP_MODE_OP_TYPE_START_SKILL)
		{
			CSBlastOpBmbStartReq subreq = req.stPVPModeDataReq.stBlastOBmbStartReq;
			subreq.wCharacterId = charactorId;
			subreq.iWidgetID = BombAreaId;
			subreq.iOperation = (int)suboptype;
		}
		else if (optype == CSPVPModeOpType.CS_PVP_MODE_OP_TYPE_STOP)
		{
			CSBlastOpBmbEndReq subreq = req.stPVPModeDataReq.stBlastOpBmbEndReq;
			subreq.wCharacterId = charactorId;
			subreq.iWidgetID = BombAreaId;
			subreq.iOperation = (int)suboptype;
		}
		else if (optype == CSPVPModeOpType.CS_PVP_MODE_OP_TYPE_BMB_STOP)
		{
			CSBlastStopOpBmbReq subreq = req.stPVPModeDataReq.stBlastStopOpBmbReq;
			subreq.wCharacterId = charactorId;
			subreq.iWidgetID = BombAreaId;
			subreq.iOperation = (int)suboptype;
		}
		FMatchMsgManager.Instance.SendMsgToServer((ushort)CSPVPModeID.CS_PVP_MODE_REQ, req);
	}

	public void PauseBuriedBomb()
	{
	}
	public void PauseClearPvpBomb()
	{
	}
	public override bool IsJumpingState()
	{
		return myPawn ? myPawn.isJumping : false;
	}
	public override void OnJump(bool isJump)
	{
		this.ChangeWeaponBulleTrace();
	}
    /// <summary>
    /// Clears the end-of-game flags so Update runs normally again, stops the current state and
    /// leaves cutscene mode.
    /// </summary>
    public void OnRestartGame()
    {
        postGameEnd = false;
        gameEnd = false;
        if (playerState != null)
        {
            playerState.Stop();
        }
        IsInCutscene = false;
    }
    public override FBunker GetCurBunker()
    {
        return CurBunker;
    }
    /// <summary>
    /// Setting the bunker through the base interface moves the player there at once.
    /// </summary>
    public override void SetCurBunker(FBunker newBunker)
    {
        TransportToBunker(newBunker, 0, false);
    }
    /// <summary>
    /// Casts from the screen centre while ignoring the Player layer, or uses a point 5 units ahead
    /// when nothing is hit. It lifts that point 5 units and casts straight down up to 1000 units;
    /// floorPoint stays unchanged when nothing lies below.
    /// </summary>
    public void GetNowAimFloorPoint(ref Vector3 floorPoint)
    {
        var mainCamera = Camera.main;
        Vector3 lookOrigin, lookDirection;

        var ray = mainCamera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
        lookOrigin = ray.origin;
        lookDirection = ray.direction;

        RaycastHit lookCastHit;
        Vector3 lookCast;
        if (Physics.Raycast(lookOrigin, lookDirection, out lookCastHit, Bullet.HitRaycastDistance, ~(1 << LayerMask.NameToLayer("Player"))))
        {
            lookCast = lookCastHit.point;
        }
		else
		{
			lookCast = mainCamera.transform.position + mainCamera.transform.forward * 5f;
		}

        lookCast.y = lookCast.y + 5f;

        RaycastHit DownCastHit;
        if(Physics.Raycast(new Ray(){origin = lookCast, direction = Vector3.down}, out DownCastHit, 1000f, -1))
        {
            floorPoint = DownCastHit.point;
        }
    }
}
