/*
 * Runs one AI soldier unit. It owns the Behavior Designer trees on the object, a table of event
 * flag timers indexed by EAIResponsePlayer, the unit's attack-position (bunker) bookkeeping, and
 * the animator parameters for aiming, shooting, spawning and hurt reactions. Player actions,
 * tactical orders and skill notifications reach it through OnPlayerEvent, OnTacticalOrderAction
 * and the Notify_ methods; these raise timer flags, which other callers can test through
 * CheckEventCondition, and tree tasks report movement back through OnWillOccupyBunker, OnMoveStart
 * and OnMoveEnd. Update ticks every timer, steers aim from the current EAIState, and advances the
 * spawn-animation and show-camera stages. The pool hooks (OnSpawned, OnDespawned, OnDied, the
 * phase-change pair) reset this shared state, and an assigned fkAIEventManager takes over from the
 * default tree.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TooltipAttribute = UnityEngine.TooltipAttribute;
using tdrStruct;

/// <summary>
/// Extends FController with AI decision state. Most public methods are entry points for behavior
/// tree tasks, the AI event manager or other controllers, and they share the timer table and bunker
/// fields declared below.
/// </summary>
public class FAIController : FController, ICreateUnitMonitor
{
	/// <summary>
	/// Raised from ResetController with this controller's own gameObject. OnDespawned sets it to
	/// null, but OnSpawned leaves it in place.
	/// </summary>
	public delegate void OnDiedDelegate(GameObject obj);
	public event OnDiedDelegate onDied;
	/// <summary>
	/// Raised from ResetController with the sender passed to OnDied, not with this object.
	/// OnSpawned and OnDespawned both set it to null, so subscribers must register again after each
	/// spawn.
	/// </summary>
	public delegate void UnitDiedHandler(GameObject unit);
	public event UnitDiedHandler On_UnitDied;
	/// <summary>
	/// Raised by OnMoveStart with the bunker the unit is about to move to; the bunker may be null.
	/// </summary>
	public delegate void UnitMoveStartHandler(GameObject unit, GameObject ap);
	public event UnitMoveStartHandler On_UnitMoveStart;
	/// <summary>
	/// Raised by OnMoveEnd with the bunker reached, after occupancy and triggers have been handled;
	/// it still fires when the bunker is null.
	/// </summary>
	public delegate void UnitMoveEndHandler(GameObject unit, GameObject ap);
	public event UnitMoveEndHandler On_UnitMoveEnd;

    private const float AIMMODISET = -0.035f;
    /// <summary>
    /// When true, sniper aiming in UpdateRotation points at the weapon's bot aim point instead of
    /// running the aim sweep. OnSpawned sets it back to false.
    /// </summary>
    protected bool _stayInVehicle;
    private fkAIEventManager mAIEventManager;
    public bool respondShieldUnit;
    /// <summary>
    /// Backing value for HasRspShieldUnit. The getter also reads _inChangePhase, so the stored
    /// value has no effect while a phase change is running.
    /// </summary>
    private bool _hasRspShieldUnit;
    /// <summary>
    /// True from OnPhaseChanged_Start until OnPhaseChanged_End, and set back to false on despawn.
    /// </summary>
    private bool _inChangePhase;
    /// <summary>
    /// Template id of the search filter that SeekEnemy looks up on first use. The lookup is
    /// repeated on each call for as long as it returns null.
    /// </summary>
    public int searchFilterID;
    /// <summary>
    /// Read only by ChooseShootingPose for the pose None. It is checked before isForceStand, so if
    /// both are set the unit crouches (ShotType 0).
    /// </summary>
    public bool isForceCrouch;
    public bool isForceStand;
    /// <summary>
    /// When set, Update copies the FlagValue of the timers listed in UpdateDebugFlagValue into the
    /// bool fields below, so they can be watched in the inspector.
    /// </summary>
    public bool isDebugFlagValue;
    public bool bEAIRspPlayer_AviodShooting;
    public bool bEAIRspPlayer_AviodGrenade;
    public bool bEAIRspPlayer_AvoidAim;
    public bool bEAIRspPlayer_AvoidRocket;
    public bool bEAIRspPlayer_ActiveShooting;
    public bool bEAIRspPlayer_ActiveThrowGrenade;
    public bool bEAIRspPlayer_ActiveLaunchRocket;
    public bool bEAIRspPlayer_ActiveLaunchDoubleRocket;
    public bool bEAIRspPlayer_ActiveAssault;
    public bool bEAIRspPlater_ActiveThrowMedicKit;
    public bool bEAIRspPlayer_OrderLansquenetAttack;
    public bool bEAIRspPlayer_EndLansquenetAttack;
    public bool bEAIRspPlayer_PlayerCrouching;
    public bool bEAIRspPlayer_CycleUseSkill;
    public bool bEAIRspPlayer_CycleAssault;
    public bool bEAIRspPlayer_Gesture;
    public bool bEAIRspPlayer_ActiveThrowPoison;
    public bool bEAIRspPlayer_ActiveUseSkill;
    public bool bEAIRspPlayer_SkillInterrupt;

    public bool StayInVehicle { get { return _stayInVehicle; } set { _stayInVehicle = value; } }

    /// <summary>
    /// Assigning a non-null manager disables and pauses the current tree, because the manager then
    /// decides through EnableAI, DisableAI and ToggleAI. Assigning null does not restart the tree.
    /// The phase-change and death paths write mAIEventManager directly and do not go through this
    /// setter.
    /// </summary>
    public fkAIEventManager AIEventManager
    {
        get
        {
            return mAIEventManager;
        }
        set
        {
            mAIEventManager = value;
            if (null != value && null != curBt && curBt.enabled)
            {
                curBt.DisableBehavior(true);
                curBt.enabled = false;
            }
        }
    }

	/// <summary>
	/// States read by SwitchState, UpdateRotation and NotifyFinishReload. Only some values change
	/// animator parameters; the rest just record the state.
	/// </summary>
	public enum EAIState
	{
		AIState_None,				// 无效
		AIState_Idle,	            // 闲置
		AIState_Moving,				// 移动
		AIState_Hiding,				// 躲藏
		AIState_Detecting,
		AIState_Aiming,				// 瞄准
		AIState_Shooting,	        // 射击
		AIState_Throwing,	        // 扔雷
		AIState_LaunchRocket,		// 发射火箭炮
		AIState_CallAircraft,		// 召唤战机动作
		AIState_AvoidGrenade,		// 躲避玩家扔出来的手雷
		AIState_DefaultMove,		// 默认移动
		AIState_StealthyMove,		// 潜行移动
		AIState_RollMove,		    // 滚动移動
        AIState_FixBomb,
        AIState_AttackMove,         // 攻击移动
        AIState_Gesture,            // 手势响应
        AIState_Roger,              // 战术指挥
		AIState_Stand,				// 站立
		AIState_UseSkill,			// 使用技能
        AIState_Rotate,             // 旋转AI
	};
	/// <summary>
	/// Every unit starts Idle. Init, OnSpawned and OnDespawned set Idle again through the myState
	/// property, which also resets the state timer.
	/// </summary>
	protected EAIState _myState = EAIState.AIState_Idle;
	/// <summary>
	/// Writes the field and calls EnterAIState, which sets CurRunningStateDuration to zero, even
	/// when the value has not changed. Unlike MyState, it does not touch the animator.
	/// </summary>
	public EAIState myState
	{
		set
		{
			_myState = value;
			EnterAIState(value);
		}
		get
		{
			return _myState;
		}
	}

	/// <summary>
	/// The integer value of each member is an index into eventFlagTimers, and EAIRspPlayer_Max sets
	/// the table length in Awake. Members added before Max get a timer automatically. Only the
	/// members named in Awake, OnPlayerEvent, CheckEventCondition and the notify methods are given
	/// any behavior here.
	/// </summary>
	public enum EAIResponsePlayer
	{
		EAIRspPlayer_None,
		EAIRspPlayer_AviodShooting,			//躲避射击
		EAIRspPlayer_AviodGrenade,			//躲避手雷
		EAIRspPlayer_AvoidAim,				//躲避瞄准
		EAIRspPlayer_AvoidRocket,				//躲避火箭
		EAIRspPlayer_ActiveShooting,		//主动射杀
		EAIRspPlayer_ActiveThrowGrenade,	//主动扔手雷
		EAIRspPlayer_ActiveLaunchRocket,		//主动发射火箭炮
		EAIRspPlayer_ActiveAssault,				//主动发动冲锋
		EAIRspPlater_ActiveThrowMedicKit,		//AI主动投掷治疗球
		EAIRspPlayer_OrderLansquenetAttack,		//命令佣兵出击
		EAIRspPlayer_EndLansquenetAttack,		//命令佣兵结束出击
		EAIRspPlayer_PlayerCrouching,       //玩家下蹲
		EAIRspPlayer_CycleUseSkill,         //周期技能
		EAIRspPlayer_CycleAssault,          //周期冲锋
		EAIRspPlayer_Gesture,               //手势
		EAIRspPlayer_ActiveThrowPoison,     //主动释放毒气球
        EAIRspPlayer_ActiveUseSkill,        //主动使用技能
		EAIRspPlayer_SkillInterrupt,
        EAIRspPlayer_ActiveCallAircraft, //主动释放战机
        EAIRspPlayer_ActiveLaunchDoubleRocket,//AI主动发射双火箭炮
        EAIRspPlayer_Idle,                  //闲置
        EAIRspPlayer_Reload,                //换弹
        EAIRspPlayer_InHealth1,
        EAIRspPlayer_InHealth2,
        EAIRspPlayer_InHealth3,
        EAIRspPlayer_BeDiscover,     //被发现
        EAIRspPlayer_InSkilling,     //释放技能中，当AI溅射伤害范围内
        AIEventFlag_KillWontedMan,
        AIEventFlag_SeekAttackBunker,
        AIEventFlag_MeleeAttack,
        AIEventFlag_MeleeAttackInSquare,
        MoveToAttackPos,
        IssusedAttacking,
        IssusedIdle,
        DoSkill,
        BreakSkillToMoveAndAttack,
        EventFlag_Brand5,
        EventFlagType_RandomMove,
        EventFlagType_TakeLarge,
        EAIRspPlayer_AddToFurious,
        EAIRspPlayer_ForceRandomAttack,
        EAIRspPlayer_ForceRandomKill,
        EAIRspPlayer_EscapeSayHi,
        EAIRspPlayer_UseSkill,
        AIFlag_EnermyFar,
        AIFlag_EnermyNear,
		EAIRspPlayer_Max
	};
	/// <summary>
	/// The boss timers' names for the response timers they reuse.
	/// </summary>
	public enum EFlagTimerType
	{
		/// <summary>
		/// ETimerType_SeekAttackBunker and ETimerType_SeekAttackBunkerCounter resolve to the same
		/// index, so code using either name touches one shared timer.
		/// </summary>
		ETimerType_FireSkillPointCounter = EAIResponsePlayer.EAIRspPlayer_CycleUseSkill,
		ETimerType_FireSkill = EAIResponsePlayer.EAIRspPlayer_ActiveUseSkill,
		ETimerType_SeekAttackBunker = EAIResponsePlayer.AIEventFlag_SeekAttackBunker,
		ETimerType_SeekAttackBunkerCounter = EAIResponsePlayer.AIEventFlag_SeekAttackBunker,
	};
	/// <summary>
	/// Runs after the timers have ticked in Update and does nothing unless isDebugFlagValue is set.
	/// It indexes the table directly, so every timer listed here must have been created in Awake.
	/// </summary>
	void UpdateDebugFlagValue()
	{
		if(isDebugFlagValue)
		{
			EventFlagTimer evTimer = null;
			evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_AviodShooting];
			bEAIRspPlayer_AviodShooting = evTimer.FlagValue;

		    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_AviodGrenade];
			bEAIRspPlayer_AviodGrenade = evTimer.FlagValue;

		    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_AvoidAim];
			bEAIRspPlayer_AvoidAim = evTimer.FlagValue;

		    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_AvoidRocket];
			bEAIRspPlayer_AvoidRocket = evTimer.FlagValue;

		    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveShooting];
			bEAIRspPlayer_ActiveShooting = evTimer.FlagValue;

            evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveThrowGrenade];
		    bEAIRspPlayer_ActiveThrowGrenade = evTimer.FlagValue;

            evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveLaunchRocket];
            bEAIRspPlayer_ActiveLaunchRocket = evTimer.FlagValue;

            evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveLaunchDoubleRocket];
            bEAIRspPlayer_ActiveLaunchDoubleRocket = evTimer.FlagValue;

            evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveAssault];
		    bEAIRspPlayer_ActiveAssault = evTimer.FlagValue;

        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlater_ActiveThrowMedicKit];
		    bEAIRspPlater_ActiveThrowMedicKit = evTimer.FlagValue;

			evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_OrderLansquenetAttack];
			bEAIRspPlayer_OrderLansquenetAttack = evTimer.FlagValue;

			evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_EndLansquenetAttack];
			bEAIRspPlayer_EndLansquenetAttack = evTimer.FlagValue;

        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_PlayerCrouching];
        bEAIRspPlayer_PlayerCrouching = evTimer.FlagValue;

        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill];
        bEAIRspPlayer_CycleUseSkill = evTimer.FlagValue;

        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault];
        bEAIRspPlayer_CycleAssault = evTimer.FlagValue;

        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_Gesture];
        bEAIRspPlayer_Gesture = evTimer.FlagValue;

        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveThrowPoison];
        bEAIRspPlayer_ActiveThrowPoison = evTimer.FlagValue;

        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveUseSkill];
        bEAIRspPlayer_ActiveUseSkill = evTimer.FlagValue;

        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_SkillInterrupt];
        bEAIRspPlayer_SkillInterrupt = evTimer.FlagValue;
		}
	}
	/// <summary>
	/// Event keys this controller listens to on the root dispatcher. OnFireEvent switches on the
	/// same keys, so both places must change together.
	/// </summary>
	private uint[] eventKeyArray = new uint[]{
		GameLogicEventDefs.PLAYER_CUTSCENES_GAME_END_EVENT,
		SoundEventDefs.GameSound_BotVolume_Change,
		};

	/// <summary>
	/// Registers every key in eventKeyArray with the root dispatcher. The matching DetachEvent
	/// removes the same keys, so the list must only be changed in one place.
	/// </summary>
	public override void AttachEvent ()
	{
		for(int i = 0;i < eventKeyArray.Length;i++)
		{
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
		}
	}

	public override void DetachEvent ()
	{
		for(int i = 0;i < eventKeyArray.Length;i++)
		{
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
		}
	}

	/// <summary>
	/// All keys use priority 0, so this listener has no precedence over others on the same key.
	/// </summary>
	public override int GetListenerPriority(uint eventKey)
	{
		return 0;
	}

	/// <summary>
	/// Always returns true whatever the key. Keys that are not handled fall through to the default
	/// case.
	/// </summary>
	public override bool OnFireEvent(uint key, object param1, object param2)
    {
		switch(key)
		{
			// When the end-of-game cutscene starts, the current tree is paused and disabled. The
			// event manager path is not touched here.
			case GameLogicEventDefs.PLAYER_CUTSCENES_GAME_END_EVENT:
            {
                if (null != curBt && curBt.enabled)
                {
                    curBt.DisableBehavior(true);
                    curBt.enabled = false;
                }
                break;
            }
			// Volume changes apply only to bosses and bots. Both the legacy audio component and
			// every AudioSource collected in Start are set, so child sources also follow the new
			// volume.
			case SoundEventDefs.GameSound_BotVolume_Change:
            {
                // audio不一定能被获取到,会有某些AI的音效无法被静音,现在改用遍历所有音效方法
                if (null != MyPawn
                    && (MyPawn.IsBoss() || MyPawn.IsBot()))
                {
                    if (audio)
                    {
                        // param1 must be a boxed float; any other boxed type throws
                        // InvalidCastException on this unboxing cast.
                        audio.volume = (float)param1;
                    }

                    for(int i = 0; i < _allAudioSource.Length; ++i)
                    {
                        if (null != _allAudioSource[i])
                        {
                            _allAudioSource[i].volume = (float)param1;
                        }
                    }
                }
                }
				break;
			default:
				break;
		}
		return true;
	}

    /// <summary>
    /// Reports the stored value only while no phase change is running. CanResponseBreakBehavior and
    /// PauseAIByTime refuse to interrupt the unit while this is true.
    /// </summary>
    public bool HasRspShieldUnit { get { return _hasRspShieldUnit && !_inChangePhase; } set { _hasRspShieldUnit = value; } }
    [HideInInspector]
    public FAIAttackPosition currentAttackPosition = null;

    /// <summary>
    /// The bunker reserved as the destination of the move in progress, between OnWillOccupyBunker
    /// and OnMoveEnd.
    /// </summary>
    private GameObject _curMoveToBunker = null;
    [HideInInspector]
    public GameObject curMoveToBunker
    {
        set
        { 
            // Setting null releases the previous destination's reservation with Clear. This lookup
            // uses GetComponent on the object itself, not on its children as most callers do.
            if(value == null && _curMoveToBunker != null)
            {
                FAIAttackPosition ap = _curMoveToBunker.GetComponent<FAIAttackPosition> ();
                if(ap != null)
                {
                    ap.Clear();
                }
            }
            _curMoveToBunker = value;
        }
        get
        {
            return _curMoveToBunker;
        }
    }
    /// <summary>
    /// The bunker the unit occupies after OnMoveEnd. OnMoveStart copies it into lastAttackingBunker
    /// before clearing it.
    /// </summary>
    public GameObject curAttackingBunker { get { return _curAttackingBunker; } set { _curAttackingBunker = value; } }
    public GameObject lastAttackingBunker { get {return _lastAttackingBunker;} set {_lastAttackingBunker = value;} }
    [HideInInspector]
    public GameObject[] attackPositions;
    /// <summary>
    /// The spawn point object. It carries the layered attack-position sets (FSpawnPoint or
    /// FSpawnPointConstraint) that the bunker-choosing methods walk. With it null those methods
    /// return null. OnSpawned and ResetController clear it.
    /// </summary>
    public GameObject spawnPos;
    [HideInInspector]
    public tdrStruct.ResSoldierAIConfig aiConfig = null;
    [HideInInspector]
    public FAIConfigHelper aiConfigHelper = null;
    [HideInInspector]
    public EventFlagTimer[] eventFlagTimers = null;
    [HideInInspector]
    public GameObject _curAttackingBunker = null;
    private GameObject _lastAttackingBunker = null;
    [HideInInspector]
    protected GameObject _curAttackTarget = null;
    protected GameObject[] avoidPositions;
    public enum ESetWeaponTargetType
    {
        ESetWeaponTargetType_GameObject,
        ESetWeaponTargetType_Direction,
        ESetWeaponTargetType_Position,
        ESetWeaponTargetType_Bunker,
    }
    [HideInInspector]
    public ESetWeaponTargetType currentWeaponShootType = ESetWeaponTargetType.ESetWeaponTargetType_GameObject;
    //算进决策的
    public virtual GameObject curAttackTarget { get { return _curAttackTarget; } set
        { 
            _curAttackTarget = value;
            if(null != _curAttackTarget)
            {
                FController targetController = _curAttackTarget.GetComponent<FController>();
                if(targetController != null)
                {
                    CurAttackPawn = targetController.MyPawn;
                }
                else
                {
                    CurAttackPawn = _curAttackTarget.GetComponentInChildren<FPawn>();
                }                
            }
            else
            {
                CurAttackPawn = null;
            }

        } }
    public FPawn CurAttackPawn { get; protected set;}
    [HideInInspector]
    public string targetTag = "";

    /// <summary>
    /// The last player event handled. OnPlayerEvent uses it to ignore an immediate repeat of the
    /// same event.
    /// </summary>
    protected EPlayerEvent lastPlayerEvent = EPlayerEvent.EPlayerEvent_None;
    protected EAIResponsePlayer rspPlayerType = EAIResponsePlayer.EAIRspPlayer_None;
	protected GameObject rspPlayer = null;

    // attack
    protected GameObject enemyTarget = null;
    public GameObject EnemyTarget { get { return enemyTarget; } }

    /// <summary>
    /// The half-angles in degrees that map to AimX and AimY values of ±1 in GetCurAimXAndAimY. With
    /// 40, a target 20 degrees to the right gives AimX 0.5.
    /// </summary>
    public float rangeAimAngleX = 40.0f;
    public float rangeAimAngleY = 45.0f;
    /// <summary>
    /// UpdateFireState holds the trigger down for fireTriggerPullTime seconds, then releases it for
    /// fireTriggerOffTime seconds, in a repeating cycle.
    /// </summary>
    public float fireTriggerPullTime = 1.0f;
    public float fireTriggerOffTime = 3.0f;
    /// <summary>
    /// Distance subtracted from the target's head height in GetAimPosition, so shots aim about 0.4
    /// below the head.
    /// </summary>
    public float aimYOffset = 0.4f;

    /// <summary>
    /// Time of the last trigger change in UpdateFireState. StartFire and StopFire set it to 0, so
    /// the next pull happens as soon as Time.time is past fireTriggerOffTime.
    /// </summary>
    protected float lastFireTimeStemp = 0.0f;
    protected bool isTriggerPulled = false;

    /// <summary>
    /// Index into the spawn point's attackPosSets, which are treated as levels from first to last.
    /// ChooseSuitableAttackPos moves it forward, GetRetreatBunker moves it back or keeps it, and
    /// GetAvoidGrenadeBunker moves it forward.
    /// </summary>
    protected int curAttackPosLevel = 0;
    /// <summary>
    /// Index into attackPositions that EvaluateAttackPosition returned last time; -1 means it has
    /// not chosen one yet.
    /// </summary>
    protected int lastEvaluatedAttackPositionIndex = -1;
    /// <summary>
    /// Set once ChooseSuitableAttackPos finds the unit already in the last level. It stays set
    /// until OnSpawned clears it and switches that method to the nearest-to-player search.
    /// </summary>
    protected bool isReachLastPosLevel = false;

    /// <summary>
    /// True between OnMoveStart and OnMoveEnd or OnCancelMove. While it is set, OnMoveStart refuses
    /// a second move, and RestartBehaviorTree closes the move with OnMoveEnd(null).
    /// </summary>
    protected bool _isEnterMoveStart = false;
    public bool isEnterMoveStart { get { return _isEnterMoveStart; } set { _isEnterMoveStart = value; } }
    public bool IsEnterMoveStart{ get{ return isEnterMoveStart;}}

    protected GameObject playerObj = null;
    public GameObject PlayerObj { get { return playerObj; } }

    [HideInInspector]
    public float lastBTUpdateTime = 0.0f;

    /// <summary>
    /// Raised by CanTargetAttackable each time its ray hits the floor layer. Update makes the pawn
    /// suicide once it exceeds maxErrorToSuicide.
    /// </summary>
    public int errorToSuicideCount = 0;
    protected AudioSource[] _allAudioSource;
    /// <summary>
    /// Each entry names a behavior tree group, a shared variable key and a value type.
    /// InitSpawnBehaviorProperty copies the matching value from the spawn point into that tree.
    /// </summary>
    public FAIBornBehaviorProperty[] bornBehaviorPropertys;
    [HideInInspector]
    public bool spawnAnimIsHandled = false;
    protected bool spawnAnimFaceToPlayer = false;

    private Vector3 debugVecForward;
    private Vector3 debugVecY;
    private Vector3 debugVecX;
    private float debugAngleY;
    private float debugAngleX;

    /// <summary>
    /// The AimX and AimY goals computed when the sniper aim sweep starts, held until the sweep
    /// ends.
    /// </summary>
    protected float AimTargetX;
    protected float AimTargetY;
    protected EAimState curAimState = EAimState.EAimState_None;
    /// <summary>
    /// The per-frame AimX step of the sniper sweep. It is recomputed each time the sweep starts.
    /// </summary>
    protected float deltaAimValue = 0.05f;
    /// <summary>
    /// When true, OnMoveEnd copies the reached position's pose into the HidingPosture animator
    /// parameter.
    /// </summary>
    protected bool setHidingPostureWhenMoveEnd = true;

    /// <summary>
    /// Cutscene triggers on this object. Awake disables them all; OnSpawn starts a spawn-type
    /// trigger and NotifyDeadCutscenes starts a death close-up.
    /// </summary>
    private FLevelCutsceneEventTrigger[] cutscenes;
    private FSearchUnitFilter searchUnitFilter;

    protected float nextAimOffset = 0.0f;

    /// <summary>
    /// Unlike the lower-case myState, setting this goes through SwitchState, so the animator and
    /// the sniper laser are updated too.
    /// </summary>
    public EAIState MyState
    {
        get { return myState;  }
        set { SwitchState(value);  }
    }
    // anims

    [TooltipAttribute("是否能进入僵直状态")]
    public bool CanInHurtState = true;
    /// <summary>
    /// While true, OnTakeDamage will not start another hurt interruption; LeaveHurtState clears it.
    /// </summary>
    protected bool isPlayingHurtAnim = false;
    protected bool isPlayingHurtShake = false;
    public float hurtAnimDuration = 1.0f;
    public float maxHurtWhenAnim = 20.0f;
    /// <summary>
    /// Damage summed since the last hurt interruption started. It is compared against 30 percent of
    /// max health in OnTakeDamage and set to zero in EnterHurtState.
    /// </summary>
    protected float curTotalHurtWhenAnim = 0.0f;

    //为一些复杂点的AI制作一个模式，例如编队，通过编号读取一个脚本寻找AP点等等。
    private BehaviorTree _curBt = null;
    public BehaviorTree curBt { get { return _curBt; } set { _curBt = value; } }
    /// <summary>
    /// Behavior trees on this object keyed by their Group number. Group 0 is the default tree
    /// chosen in Awake and OnSpawned.
    /// </summary>
    protected Dictionary<int, BehaviorTree> baseBehaviorTreeGroup = null;
    /// <summary>
    /// The order id held between OnEnterTacticalOrder and OnLeaveTacticalOrder; -1 means no order.
    /// </summary>
    protected int currentOrderId = -1;
    /// <summary>
    /// Lets OnMoveEnd call OnFirstEnterBunker only for the first bunker reached after a spawn or
    /// despawn.
    /// </summary>
    protected bool isFirstEnterBunker = true;
    public int maxErrorToSuicide = 10;

    //Tactics-------------------------
    [TooltipAttribute("是否会朝向目标")]
    public bool IsFaceToTarget = true;
    //--------------Tactics		

    public FAIController()
    {
		baseBehaviorTreeGroup = new Dictionary<int, BehaviorTree> ();
    }

    /// <summary>
    /// Builds the timer table and registers every behavior tree before Start and before the first
    /// Init. Init and OnSpawned depend on both existing.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
		InitPawnAndAnimator (false);
        if (null != FPlayerController.Instance)
        {
            playerObj = FPlayerController.Instance.gameObject;
        }

        // One timer per enum value up to but not including EAIRspPlayer_Max, so the index of every
        // named response is in range.
        int eventFlagNum = (int)EAIResponsePlayer.EAIRspPlayer_Max;

        eventFlagTimers = new EventFlagTimer[eventFlagNum];
        for (int i = 0; i < eventFlagTimers.Length; ++i)
        {
            eventFlagTimers[i] = new EventFlagTimer();
            eventFlagTimers[i].rspFlag = (EAIResponsePlayer)i;
        }

		// The crouch timer repeats, and each time it runs out OnTimerOver_PlayerCrouching asks for
		// an active skill use.
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_PlayerCrouching].onTimeOver += OnTimerOver_PlayerCrouching;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_PlayerCrouching].IsCycle = true;
		// The cycle-skill and cycle-assault timers start with their flag raised and repeat every
		// 10 and 15 seconds by default. Init replaces these durations from aiConfig when it has
		// one.
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].onTimeOver += OnTimerOver_CycleUseSkill;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].FlagValue = true;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].IsCycle = true;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].Duration = 10.0f;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].onTimeOver += OnTimerOver_Assault;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].FlagValue = true;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].IsCycle = true;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].Duration = 15.0f;

		avoidPositions = GameObject.FindGameObjectsWithTag("AIAvoidPosition");
		// Each tree is enabled so that it gets loaded, then paused and switched off, so no tree
		// runs until something enables one. Dictionary.Add throws if two trees share a Group
		// number.
		BehaviorTree[] behaviors = GetComponents<BehaviorTree> ();
		for(int i=0; i<behaviors.Length; ++i)
		{
			behaviors[i].EnableBehavior ();
			behaviors[i].DisableBehavior (true);
			baseBehaviorTreeGroup.Add (behaviors [i].Group, behaviors [i]);
			behaviors [i].enabled = false;
		}
		
		// When no tree has Group 0, curBt stays null and the unit has no default tree.
		if(baseBehaviorTreeGroup.ContainsKey(0))
		{
			curBt = baseBehaviorTreeGroup [0];
		}

		isFirstEnterBunker = true;
		// Cutscene triggers stay off until OnSpawn or NotifyDeadCutscenes enables the matching
		// one.
		cutscenes = this.gameObject.GetComponents<FLevelCutsceneEventTrigger> ();
		for (int i = 0; i < cutscenes.Length; ++i) {
			cutscenes [i].enabled  = false;
		}
    }

    /// <summary>
    /// Init runs after base.Start, so the pawn and animator set up by the base class are available
    /// to it.
    /// </summary>
    public override void Start()
    {
        base.Start();
        Init();

		if(myAnimator != null){
        	myAnimator.logWarnings = false;
		}
		// Cached once here for the volume event. Audio sources added to the object later will not
		// be included.
		_allAudioSource = this.gameObject.GetComponentsInChildren<AudioSource>();
        lastBTUpdateTime = 0.0f;
    }

    /// <summary>
    /// Pauses and disables every registered tree, not only curBt, before the object goes away.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        foreach (var keyValue in baseBehaviorTreeGroup)
        {
            if (null != keyValue.Value && keyValue.Value.enabled)
            {
                keyValue.Value.DisableBehavior(true);
                keyValue.Value.enabled = false;
            }
        }
        curBt = null;
    }

	/// <summary>
	/// Copies one spawn-point value into a shared variable of the given tree. The key must exist
	/// both on the spawn point and as a variable of the matching Shared type. Any lookup that fails
	/// logs and returns without changing the tree.
	/// </summary>
	public void SetbehaviorProperty( BehaviorTree behavior , FAIBornBehaviorProperty property)
	{
        if (null == spawnPos)
        {
            FDebug.LogWarning("spawnPos is null in SetbehaviorProperty");
            return;
        }
        FSpawnPoint spawnPoint = spawnPos.GetComponent<FSpawnPoint> ();
        if(null == spawnPoint)
        {
            FDebug.LogWarning("Get  FSpawnPoint is null in SetbehaviorProperty");
            return;
        }
        // The spawn point's property with the same key name supplies the value.
        FSpawnBehaviorProperty spawnProperty =  spawnPoint.GetSpawnBehaviorProperty(property.keyName);
        if(null == spawnProperty)
        {
            FDebug.LogError( "GetFSpawnBehaviorProperty is null in SetbehaviorProperty the key is " + property.keyName);
            return;
        }
        // Only these four value types are handled; any other pType is skipped without a log.
        switch(property.pType)
        {
        case FSPAWNBEHAVIOR_PROPERTY_ENUM_TYPE.BOOL_ENUM_TYPE :
		{   
            var sharedBool = behavior.GetVariable(property.keyName) as SharedBool;
            if (null == sharedBool)
            {
                FDebug.LogError( "GetSharedBool is null in SetBehaviorProperty the key is " + property.keyName);
                return;
            }
                sharedBool.Value = spawnProperty.pbool;
            }
            break;
        case FSPAWNBEHAVIOR_PROPERTY_ENUM_TYPE.GAMEOBJECT_ENUM_TYPE:
		{   
            var sharedGameobj = behavior.GetVariable(property.keyName) as SharedGameObject;
            if (null == sharedGameobj)
            {
                    FDebug.LogError( "GetSharedGameObject is null in SetBehaviorProperty the key is " + property.keyName);
                return;
            }
            // A GameObject value must also be non-null on the spawn point before it is written.
            if (null == spawnProperty.pObject)
            {
                    FDebug.LogError( "GetSpawnObject is null in SetBehaviorProperty the key is " + property.keyName);
                return;
            }
                sharedGameobj.Value = spawnProperty.pObject;
            }
            break;
        case FSPAWNBEHAVIOR_PROPERTY_ENUM_TYPE.INT_ENUM_TYPE :
		{   
            var sharedInt = behavior.GetVariable(property.keyName) as SharedInt;
            if (null == sharedInt)
            {
                    FDebug.LogError( "GetSharedInt is null in SetBehaviorProperty the key is " + property.keyName);
                return;
            }
                sharedInt.Value = spawnProperty.pInt;
            }
            break;
        case FSPAWNBEHAVIOR_PROPERTY_ENUM_TYPE.FLOAT_ENUM_TYPE :
		{   
            var sharedFloat = behavior.GetVariable(property.keyName) as SharedFloat;
            if (null == sharedFloat)
            {
                    FDebug.LogError( "GetSharedFloat is null in SetBehaviorProperty the key is " + property.keyName);
                return;
            }
                sharedFloat.Value = spawnProperty.pfloat;
            }
            break;
         }
	}

	/// <summary>
	/// bornBehaviorPropertys must not be null, since its Length is read without a check. An entry
	/// whose tree group is missing is logged and skipped.
	/// </summary>
	public void InitSpawnBehaviorProperty()
	{
		for(int i = 0; i < bornBehaviorPropertys.Length; ++i)
		{
			 var rProperty = bornBehaviorPropertys[i];
			if(baseBehaviorTreeGroup.ContainsKey(rProperty.behaviortreeindex))
			{
				SetbehaviorProperty(baseBehaviorTreeGroup[rProperty.behaviortreeindex] , rProperty);
			}else{
				FDebug.LogError("the index " + rProperty.behaviortreeindex.ToString() +" behaviortree is null in InitSpawnBehaviorProperty");
			}
		}
	}
    /// <summary>
    /// Called from Start, OnSpawned and OnPhaseChanged_End. It rebuilds the config helper and timer
    /// durations, applies spawn properties and restarts the stuck check. It always returns true.
    /// </summary>
    public virtual bool Init()
    {
        if (playerObj == null && null != FPlayerController.Instance)
        {
            playerObj = FPlayerController.Instance.gameObject;
        }

        // Writing the lower-case property resets the state timer but leaves animator parameters
        // alone.
        myState = EAIState.AIState_Idle;
        if (aiConfig != null)
        {
            aiConfigHelper = new FAIConfigHelper();
            aiConfigHelper.aiConfig = aiConfig;

            // The configured interval replaces the default cycle-skill duration, and the timer
            // restarts so the new interval counts from now.
            this.eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].Duration = aiConfig.fCycleUseSkillInterval;
            this.eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].RestartTimer();

            // Machine-gun units get a 99999-second assault period, so the assault cycle
            // effectively never comes round for them.
            if (IsMachineGun())
            {
                this.eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].Duration = 99999.0f;
                this.eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].RestartTimer();
            }
            else
            {
                this.eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].Duration = aiConfig.fSeekAttackBunkerInterval;
                this.eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].RestartTimer();
            }
        }

		// Runs every time Init does, so spawn properties are copied into the trees again after
		// each spawn and phase change.
		InitSpawnBehaviorProperty();
        LockCheckReset();
        return true;
    }

    /// <summary>
    /// In team games, only a unit whose parent pawn is controlled locally gets an FMatchMsgSender.
    /// Otherwise every level except award levels gets an FLevelActionSender. An existing component
    /// is reused before a new one is added.
    /// </summary>
    protected override void InitControllerActionSender()
    {
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            if (myPawn && myPawn.ParentPawn && myPawn.ParentPawn.IsLocallyControlled())
            {
                actionSender = this.GetComponent<FMatchMsgSender>();
                if (actionSender == null)
                {
                    actionSender = this.gameObject.AddComponent<FMatchMsgSender>();
                }
            }

        }
        else if (!FGlobalMiscData.Instance.IsAwardLevel())
        {
            actionSender = this.GetComponent<FLevelActionSender>();
            if (actionSender == null)
            {
                actionSender = this.gameObject.AddComponent<FLevelActionSender>();
            }
        }
    }

	/// <summary>
	/// Returns the animator to its neutral locomotion and combat values. While the unit can be
	/// hurt, layers 1 and 2 are set back to full weight after EnterHurtState set them to zero. Any
	/// exception from setting the weights is written to the file log with the npc id and object
	/// name.
	/// </summary>
	public virtual void ResetAnimParams()
	{
		if(null != myAnimator){
		myAnimator.SetFloat("MoveSpeed", 0.0f);
		myAnimator.SetBool("beCrouching", false);
		myAnimator.SetBool("beFighting", false);
		myAnimator.SetBool("beThrowingGrenade", false);
		myAnimator.SetBool("bRocketLauch", false);
		myAnimator.SetInteger("MoveType", 0);
		myAnimator.SetInteger("ShotType", 0);
		myAnimator.SetBool("bReload", false);
		myAnimator.SetBool("isHit", false);
		myAnimator.SetBool("IsHurt", false);

            if (CanInHurtState)
            {
                try
                {
                    if (myAnimator.layerCount >= 2)
                    {
                        myAnimator.SetLayerWeight(1, 1);
                        myAnimator.SetLayerWeight(2, 1);
                    }
                }
                catch (System.Exception ex)
                {
                    int monsterID = MyPawn != null ? MyPawn.npcResId : -1;
                       FFileLogger.Log("SetLayerWeight exception: " + ex.Message + " npcId:" + monsterID + " name:" + gameObject.name);
                }
            }
		}
	}

    /// <summary>
    /// Returns a pooled unit to a neutral state. The animator is rebound, every timer is cleared
    /// and the three standing timers are set up again, bunker and target references are dropped,
    /// the spawn animation is made to play again, and all four event lists are emptied.
    /// </summary>
    protected override void OnDespawned()
    {
        base.OnDespawned();

        if (myAnimator != null)
        {
            if(!myAnimator.enabled)
                myAnimator.enabled = true;

            ResetAnimParams();
            //  关闭state机, 然后recover
            myAnimator.Rebind();
        }

        for(int i = 0; i < eventFlagTimers.Length; ++i)
        {
            eventFlagTimers[i].Clear();
        }

		// After the timers are cleared this repeats the setup from Awake, except that the
		// cycle-skill duration is 5 seconds here instead of 10.
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_PlayerCrouching].onTimeOver += OnTimerOver_PlayerCrouching;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_PlayerCrouching].IsCycle = true;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].onTimeOver += OnTimerOver_CycleUseSkill;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].FlagValue = true;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].IsCycle = true;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].Duration = 5.0f;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].onTimeOver += OnTimerOver_Assault;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].FlagValue = true;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].IsCycle = true;
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].Duration = 15.0f;

        this.isEnterMoveStart = false;

        currentAttackPosition = null;
        curMoveToBunker = null;
        curAttackingBunker = null;
        curAttackTarget = null;

        lastPlayerEvent = EPlayerEvent.EPlayerEvent_None;
        rspPlayerType = EAIResponsePlayer.EAIRspPlayer_None;
        rspPlayer = null;
        // Idle is set through the lower-case property, so the animator is not updated for this
        // state change.
        myState = EAIState.AIState_Idle;

        lastEvaluatedAttackPositionIndex = -1;
        enemyTarget = null;
        lastFireTimeStemp = 0.0f;
        isTriggerPulled = false;
        curAttackPosLevel = 0;

        nextAimOffset = 0.0f;
        errorToSuicideCount = 0;

        _inChangePhase = false;
        isFirstEnterBunker = true;
        showCameraStage = EAIShowCameraStage.EAIShowCameraStage_None;

        this.hasReachLastLevelAttackPoint = false;
        this.isEnterMoveStart = false;

        ResetSpawnAnim();

        // onDied is only set to null here and not in OnSpawned, so its subscribers last until
        // despawn.
        onDied = null;
		On_UnitDied = null;
		On_UnitMoveStart = null;
		On_UnitMoveEnd = null;
    }

    /// <summary>
    /// Passing false marks the spawn animation as handled, so PlaySpawnAnim skips it.
    /// </summary>
    public void SetShowSpawnAnim(bool isShow)
    {
        spawnAnimIsHandled = !isShow;
    }

    /// <summary>
    /// Lets PlaySpawnAnim run again while clearing the animator's spawn flag.
    /// </summary>
    public void ForceDisableSpawnAnim()
    {
        spawnAnimIsHandled = false;
        if (null != myAnimator)
        {
            myAnimator.SetBool("IsSpawn", false);
        }
    }

    /// <summary>
    /// Called from every Update until the spawn animation is marked handled. Each early return
    /// without setting the flag means the check runs again next frame. Once the spawn animation
    /// really plays, AI is off until AfterSpawnAnim runs.
    /// </summary>
    public void PlaySpawnAnim()
    {
        if (spawnAnimIsHandled)
        {
            return;
        }

        if (myPawn == null)
        {
            return;
        }

        // Pawns other than FBotPawn never play a spawn animation.
        FBotPawn pawnEntity = myPawn as FBotPawn;
        if (pawnEntity == null)
        {
            spawnAnimIsHandled = true;
            return;
        }

        // Waits, without marking handled, until the bot pawn reports ready.
        if (!pawnEntity.isReady)
        {
            return;
        }
		// The boss end-cutscene event is fired here, before the spawn animation decisions below.
		CheckEndCutscenes ();
		if(MySoldierBase == null)
		{
			spawnAnimIsHandled = true;
			return;
		}

        // A configured value of 0 means no spawn animation, so the spawn flag is cleared at once.
        if (MySoldierBase.iPlaySpawnAnim == 0)
        {
            spawnAnimIsHandled = true;
            if (null != myAnimator)
            {
                myAnimator.SetBool("IsSpawn", false);
            }
            return;
        }

        DisableAI();

        // Turns only around the vertical axis, because the look target keeps this unit's own
        // height.
        if (spawnAnimFaceToPlayer && IsFaceToTarget)
        {
            Vector3 posTarget = new Vector3(playerObj.transform.position.x, this.transform.position.y, playerObj.transform.position.z);
            this.transform.LookAt(posTarget);
        }

        if (null != myAnimator)
        {
            myAnimator.SetBool("IsSpawn", true);
        }

        float playTime = 0.0f;
        // In team PVE the time already passed since the server spawn time, in milliseconds, is
        // taken off. For example, with a 3-second animation and 1200 ms elapsed the unit waits 1.8
        // s; a result below zero is raised to 0.
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            playTime = MySoldierBase.fSpawnAnimDuration - (FMatchTimerMgr.Instance.GetCurrentTime() - serverSpawnTime) / 1000.0f;
            playTime = Mathf.Max(playTime, 0.0f);
        }
        else
        {
            playTime = MySoldierBase.fSpawnAnimDuration;
        }

        // AfterSpawnAnim enables the AI and clears the spawn flag when the wait ends. CancelInvoke
        // in ResetController drops this call if the unit dies first.
        Invoke("AfterSpawnAnim", playTime);

        spawnAnimIsHandled = true;
    }

	private void AfterSpawnAnim()
	{
		EnableAI();
        if (null != myAnimator)
        {
            myAnimator.SetBool("IsSpawn", false);
        }
	}
    
	/// <summary>
	/// Sets the tree variable IsFirstRun to true when it exists. The bt argument is not read; the
	/// variable is looked up on curBt.
	/// </summary>
	public virtual void ResetDefaultBtParams(BehaviorTree bt)
	{
        SharedBool firstRunVal = curBt.GetVariable("IsFirstRun") as SharedBool;
		if(firstRunVal != null)
		{
			firstRunVal.Value = true;
		}
	}

	/// <summary>
	/// Restarts the given tree from its root and clears the animator parameters. A move that was in
	/// progress is closed with OnMoveEnd(null), so the move flag is cleared and move-end listeners
	/// still hear about it.
	/// </summary>
	public void RestartBehaviorTree(BehaviorTree bt)
    {
        BehaviorManager.instance.EnableBehavior(bt);
        BehaviorManager.instance.RestartBehavior(bt);
		ResetAnimParams();

        if (isEnterMoveStart)
        {
            OnMoveEnd(null);
        }
    }

    /// <summary>
    /// Prepares a pooled unit for reuse. The animator is rebound, vehicle, shield, target, bunker
    /// and fire state are cleared, the pause lock is released, and the default tree is restarted
    /// unless an event manager will drive the unit. Init then rebuilds the timers from the config.
    /// </summary>
    protected override void OnSpawned()
    {
        base.OnSpawned();

        if (null != myAnimator)
        {
            if(!myAnimator.enabled)
                myAnimator.enabled = true;

            //  关闭state机, 然后recover
            myAnimator.Rebind();
        }

        StayInVehicle = false;
        HasRspShieldUnit = false;

        spawnPos = null;
        currentAttackPosition = null;
        curMoveToBunker = null;
        curAttackingBunker = null;
		lastAttackingBunker = null;
        curAttackTarget = null;

        lastPlayerEvent = EPlayerEvent.EPlayerEvent_None;
        rspPlayerType = EAIResponsePlayer.EAIRspPlayer_None;
        rspPlayer = null;
        myState = EAIState.AIState_Idle;

        lastEvaluatedAttackPositionIndex = -1;
        enemyTarget = null;
        lastFireTimeStemp = 0.0f;
        isTriggerPulled = false;
        curAttackPosLevel = 0;

        nextAimOffset = 0.0f;

        setHidingPostureWhenMoveEnd = true;

        this.isEnterMoveStart = false;
		isReachLastPosLevel = false;

        errorToSuicideCount = 0;

        forceDiableAI = false;

		On_UnitDied = null;
		On_UnitMoveStart = null;
		On_UnitMoveEnd = null;

        // With an event manager present the default tree is left off, because the manager decides
        // through EnableAI.
        if (null == AIEventManager && baseBehaviorTreeGroup.ContainsKey(0))
            {
                curBt = baseBehaviorTreeGroup[0];
                if (null != curBt)
                {
                    RestartBehaviorTree(curBt);
                    ResetDefaultBtParams(curBt);
                    curBt.enabled = true;
                }
            }

            Init();

		LockCheckReset();
    }

    /// <summary>
    /// Called from OnDespawned so that the next spawn plays the spawn animation again.
    /// </summary>
    private void ResetSpawnAnim()
    {
        spawnAnimIsHandled = false;
        if (null != myAnimator)
        {
            myAnimator.SetBool("IsSpawn", true);
        }
    }

    // Update is called once per frame
    protected override void Update()
    {
        // A dead pawn skips the whole frame, including base.Update and the timer ticks.
        if (myPawn != null && myPawn.isDead)
        {
            return;
        }

        base.Update();
        UpdateRotation();

        Update_ShowCamera();

        // Must run every frame, because OnTakeDamage compares the time spent in the current state
        // against 0.5 seconds.
        Update_CurRunningState();

		if (eventFlagTimers != null) 
		{
			for (int i = 0; i < eventFlagTimers.Length; ++i)
			{
				if(eventFlagTimers [i] != null){
					eventFlagTimers[i].OnTick();
				}
			}
	
			UpdateDebugFlagValue ();
		}
        PlaySpawnAnim();

        // For example, with the default limit of 10 the eleventh floor hit from
        // CanTargetAttackable makes the pawn suicide.
        if (errorToSuicideCount > maxErrorToSuicide && myPawn != null)
		{
            myPawn.Suicide(protocol.SuicideReason.TooManyBulletHitErrors);
        }

        if (null != curBt && curBt.enabled)
        {
            lastBTUpdateTime = Time.time;
        }
    }

    /// <summary>
    /// The weapon is only updated when both a weapon manager and a current weapon exist; otherwise
    /// only the field changes.
    /// </summary>
    public virtual void SetEnemy(GameObject enemy)
    {
        enemyTarget = enemy;

        if (null != myWeaponManager && null != myWeaponManager.currentWeapon)
        {
            myWeaponManager.currentWeapon.SetWeaponTarget(enemyTarget);
        }
    }

    public bool HasEnemy()
    {
        return enemyTarget != null;
    }

    public GameObject GetEnemy()
    {
        return enemyTarget;
    }

    public override void StartFire()
    {
        base.StartFire();
        lastFireTimeStemp = 0.0f;
    }

    public override void StopFire()
    {
        lastFireTimeStemp = 0.0f;
        base.StopFire();
    }

    /// <summary>
    /// Fires in pulses while isFiring is set. The trigger is pressed after fireTriggerOffTime
    /// seconds released and let go after fireTriggerPullTime seconds pressed; with the defaults
    /// that is 1 s on and 3 s off. It needs a current weapon.
    /// </summary>
    private void UpdateFireState()
    {
        if (isFiring)
        {
            if (!isTriggerPulled && Time.time - lastFireTimeStemp > fireTriggerOffTime)
            {
                isTriggerPulled = true;
                lastFireTimeStemp = Time.time;

                myWeaponManager.currentWeapon.SetWeaponTarget(enemyTarget);
                myWeaponManager.currentWeapon.StartFire();
            }
            else if (isTriggerPulled && Time.time - lastFireTimeStemp > fireTriggerPullTime)
            {
                isTriggerPulled = false;
                lastFireTimeStemp = Time.time;

                myWeaponManager.currentWeapon.StopFire(false);
            }
        }
    }

    /// <summary>
    /// Aims at the head, lowered by aimYOffset, when the target has a controller with a pawn;
    /// otherwise at the target's origin.
    /// </summary>
    public virtual Vector3 GetAimPosition(GameObject target)
    {
        FController controller = target.GetComponent<FController>();
        if (controller != null && controller.MyPawn != null)
        {
            Vector3 aimPos = controller.MyPawn.GetHeadPostion();
            aimPos.y -= aimYOffset;

            return aimPos;
        }

        return target.transform.position;
    }

    /// <summary>
    /// Turns the target position into animator AimX and AimY values in the range -1 to 1. The
    /// offset from this unit's head is projected onto its local forward, up and right axes. It
    /// returns false and leaves the current values when the target is null, or when the target lies
    /// behind or outside the aim range and the unit may not or will not turn.
    /// </summary>
    public bool GetCurAimXAndAimY(GameObject target, ref float outAimX, ref float outAimY, bool autoAdjustToTarget = true)
    {
        // The out parameters start as the animator's current values, so an axis that is out of
        // range keeps its old value.
        float outX = myAnimator.GetFloat("AimX");
        float outY = myAnimator.GetFloat("AimY");

        float aimx = outX;
        float aimy = outY;

        outAimX = outX;
        outAimY = outY;

        float rangeX = rangeAimAngleX;
        float rangeY = rangeAimAngleY;

        if (target != null)
        {
            Vector3 headPos = myPawn.GetHeadPostion();
            Vector3 targetPos = GetAimPosition(target);

            Vector3 relativeVec = targetPos - headPos;

            // Each projection is the part of the offset along one local axis.
            Vector3 aimTargetVecY = Vector3.Project(relativeVec, this.gameObject.transform.up);
            Vector3 aimTargetVecX = Vector3.Project(relativeVec, this.gameObject.transform.right);
            Vector3 aimTargetVecZ = Vector3.Project(relativeVec, this.gameObject.transform.forward);
            debugVecForward = aimTargetVecZ;

            // A negative forward part means the target is behind. The unit turns to face it when
            // allowed; otherwise the method fails.
            float dotTempZ = Vector3.Dot(aimTargetVecZ, this.gameObject.transform.forward);
            if (dotTempZ < 0)
            {
                if (IsFaceToTarget)
                {
                    if (autoAdjustToTarget)
                    {
                        Vector3 tempPos = new Vector3(target.transform.position.x, this.transform.position.y, target.transform.position.z);
                        this.transform.LookAt(tempPos);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // The vertical angle is measured between the forward part and the forward-plus-up
            // vector, so sideways offset has no effect. For example, 1 unit up and 1 unit ahead
            // gives 45 degrees, and with rangeY 45 that is AimY 1.
            Vector3 aimTargetAroundX = aimTargetVecZ + aimTargetVecY;
            debugVecY = aimTargetAroundX;
            float angleY = Vector3.Angle(aimTargetVecZ, aimTargetAroundX);
            debugAngleY = angleY;

            // The angle is always positive, so the sign comes from whether the up part points with
            // or against the unit's up axis.
            float dotTempY = Vector3.Dot(aimTargetVecY, this.gameObject.transform.up);
            bool isBottom = false;
            if (dotTempY < 0)
            {
                isBottom = true;
            }

            // Beyond the vertical half-angle the unit turns toward the target instead of aiming,
            // and AimY keeps its current value.
            if (angleY > rangeY && angleY < 360 - rangeY)
            {
                if (IsFaceToTarget)
                {
                    if (autoAdjustToTarget)
                    {
                        Vector3 tempPos = new Vector3(target.transform.position.x, this.transform.position.y, target.transform.position.z);
                        this.transform.LookAt(tempPos);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (angleY >= 360 - rangeY)
                {
                    angleY -= 360;
                }

                // Scales the angle so the edge of the range is 1; for example 22.5 degrees with
                // rangeY 45 gives 0.5.
                outY = angleY / rangeY;
            }

            if (isBottom)
            {
                outY = -outY;
            }

            // The horizontal angle uses the forward-plus-right vector in the same way. A target to
            // the left gives a negative AimX.
            Vector3 aimTargetAroundY = aimTargetVecZ + aimTargetVecX;
            debugVecX = aimTargetAroundY;
            float angleX = Vector3.Angle(aimTargetVecZ, aimTargetAroundY);
            debugAngleX = angleX;

            float dotTempX = Vector3.Dot(aimTargetVecX, this.gameObject.transform.right);
            bool isLeft = false;
            if (dotTempX < 0)
            {
                isLeft = true;
            }

            if (angleX > rangeX && angleX < 360 - rangeX)
            {
                if (IsFaceToTarget)
                {
                    if (autoAdjustToTarget)
                    {
                        Vector3 tempPos = new Vector3(target.transform.position.x, this.transform.position.y, target.transform.position.z);
                        this.transform.LookAt(tempPos);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (angleX >= 360 - rangeX)
                {
                    angleX -= 360;
                }

                outX = angleX / rangeX;
            }

            if (isLeft)
            {
                outX = -outX;
            }

            // A new value within TOLERATE_VALUE (0.05) of the current one is dropped, so small
            // changes leave the parameter as it is. For example, 0.52 against a current 0.50 keeps
            // 0.50.
            float tempValueY = outY - aimy;
            if (tempValueY > -TOLERATE_VALUE && tempValueY < TOLERATE_VALUE)
            {
                outAimY = aimy;
            }
            else
            {
                outAimY = outY;
            }

            float tempValueX = outX - aimx;
            if (tempValueX > -TOLERATE_VALUE && tempValueX < TOLERATE_VALUE)
            {
                outAimX = aimx;
            }
            else
            {
                outAimX = outX;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// The same mapping as GetCurAimXAndAimY, but for a fixed world point, so there is no null
    /// target case. It also ignores IsFaceToTarget: it turns whenever autoAdjustToTarget is true.
    /// </summary>
    public bool GetCurAimXAndAimYByPosition(Vector3 targetPos, ref float outAimX, ref float outAimY, bool autoAdjustToTarget)
    {
        float outX = myAnimator.GetFloat("AimX");
        float outY = myAnimator.GetFloat("AimY");

        float aimx = outX;
        float aimy = outY;

        outAimX = outX;
        outAimY = outY;

        float rangeX = rangeAimAngleX;
        float rangeY = rangeAimAngleY;
        {
            Vector3 headPos = myPawn.GetHeadPostion();

            Vector3 relativeVec = targetPos - headPos;

            Vector3 aimTargetVecY = Vector3.Project(relativeVec, this.gameObject.transform.up);
            Vector3 aimTargetVecX = Vector3.Project(relativeVec, this.gameObject.transform.right);
            Vector3 aimTargetVecZ = Vector3.Project(relativeVec, this.gameObject.transform.forward);

            float dotTempZ = Vector3.Dot(aimTargetVecZ, this.gameObject.transform.forward);
            if (dotTempZ < 0)
            {
                if (autoAdjustToTarget)
                {
                    Vector3 tempPos = new Vector3(targetPos.x, this.transform.position.y, targetPos.z);
                    this.transform.LookAt(tempPos);
                }
                else
                {
                    return false;
                }
            }

            Vector3 aimTargetAroundX = aimTargetVecZ + aimTargetVecY;
            debugVecY = aimTargetAroundX;
            float angleY = Vector3.Angle(aimTargetVecZ, aimTargetAroundX);
            debugAngleY = angleY;

            float dotTempY = Vector3.Dot(aimTargetVecY, this.gameObject.transform.up);
            bool isBottom = false;
            if (dotTempY < 0)
            {
                isBottom = true;
            }

            if (angleY > rangeY && angleY < 360 - rangeY)
            {
                if (autoAdjustToTarget)
                {
                    Vector3 tempPos = new Vector3(targetPos.x, this.transform.position.y, targetPos.z);
                    this.transform.LookAt(tempPos);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (angleY >= 360 - rangeY)
                {
                    angleY -= 360;
                }

                outY = angleY / rangeY;
            }

            if (isBottom)
            {
                outY = -outY;
            }

            Vector3 aimTargetAroundY = aimTargetVecZ + aimTargetVecX;
            debugVecX = aimTargetAroundY;
            float angleX = Vector3.Angle(aimTargetVecZ, aimTargetAroundY);
            debugAngleX = angleX;

            float dotTempX = Vector3.Dot(aimTargetVecX, this.gameObject.transform.right);
            bool isLeft = false;
            if (dotTempX < 0)
            {
                isLeft = true;
            }

            if (angleX > rangeX && angleX < 360 - rangeX)
            {
                if (autoAdjustToTarget)
                {
                    Vector3 tempPos = new Vector3(targetPos.x, this.transform.position.y, targetPos.z);
                    this.transform.LookAt(tempPos);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (angleX >= 360 - rangeX)
                {
                    angleX -= 360;
                }

                outX = angleX / rangeX;
            }

            if (isLeft)
            {
                outX = -outX;
            }

            float tempValueY = outY - aimy;
            // The same 0.05 dead band as above, written with Mathf.Abs.
            outAimY = (Mathf.Abs(tempValueY) < TOLERATE_VALUE) ? aimy : outY;

            float tempValueX = outX - aimx;
            outAimX = (Mathf.Abs(tempValueX) < TOLERATE_VALUE) ? aimx : outX;

            return true;
        }
    }

    /// <summary>
    /// Writes AimX and AimY only when the mapping succeeds. needFollowTarget decides whether the
    /// unit may turn toward a target that is out of range.
    /// </summary>
    protected void UpdateAimValue_FollowTarget()
    {
        float aimx = myAnimator.GetFloat("AimX");
        float aimy = myAnimator.GetFloat("AimY");
        if (GetCurAimXAndAimY(enemyTarget, ref aimx, ref aimy, needFollowTarget))
        {
            myAnimator.SetFloat("AimX", aimx);
            myAnimator.SetFloat("AimY", aimy);
        }
    }

    private float curDetectValue = 0.0f;
    /// <summary>
    /// Dead band for the aim mappings. An aim change smaller than this is not written back.
    /// </summary>
    private float TOLERATE_VALUE = 0.05f;
    /// <summary>
    /// The sign of this step survives between calls, so the sweep carries on in the direction it
    /// had.
    /// </summary>
    protected float deltaDetectValue = 0.0005f;
    private float detectRangeValue = 0.5f;

    /// <summary>
    /// Used by snipers while detecting. AimY follows the enemy, while AimX sweeps back and forth
    /// between about -0.5 and 0.5 at 0.0005 per frame, so one side-to-side pass from 0 to 0.5 takes
    /// about 1000 frames. The step reverses on the first frame past either bound.
    /// </summary>
    private void UpdateDetectingValue_RandomAimX()
    {
        float outAimX = 0.0f;
        float outAimY = 0.0f;
        GetCurAimXAndAimY(enemyTarget, ref outAimX, ref outAimY, true);

        myAnimator.SetFloat("AimY", outAimY);

        curDetectValue += deltaDetectValue;
        if (curDetectValue > detectRangeValue || curDetectValue < -detectRangeValue)
        {
            deltaDetectValue = -deltaDetectValue;
        }

        myAnimator.SetFloat("AimX", curDetectValue);
    }

    public enum EAimState
    {
        EAimState_None,
        EAimState_Start,
        EAimState_Update,
        EAimState_Finish
    }

    /// <summary>
    /// Begins a sniper aim only from the None state, so calling it again during an aim does
    /// nothing. Returns early, logging, when there is no attack target or the target has no
    /// FController.
    /// </summary>
    public void OnStartAim()
    {
        if (null == this.curAttackTarget)
        {
            FDebug.LogError("this.curAttackTarget == null");
            return;
        }


        // The state becomes Start before the controller check, so a target without an FController
        // leaves the aim state at Start.
        if (curAimState == EAimState.EAimState_None)
        {
            curAimState = EAimState.EAimState_Start;

            FController targetAICtrl = curAttackTarget.GetComponent<FController>();
            if (targetAICtrl == null)
            {
                FDebug.LogError("targetAICtrl == null");
                return;
            }

            // Only the Position shot type pushes an aim point to the weapon. It uses the target
            // pawn's head position for both the bot aim point and the laser.
            switch (this.currentWeaponShootType)
            {
                case ESetWeaponTargetType.ESetWeaponTargetType_GameObject:
                    break;
                case ESetWeaponTargetType.ESetWeaponTargetType_Direction:
                    break;
                case ESetWeaponTargetType.ESetWeaponTargetType_Position:
                    {
                        Vector3 targetPosition = targetAICtrl.MyPawn.GetHeadPostion();
                        if (null != myWeaponManager && null != myWeaponManager.currentWeapon)
                        {
                            myWeaponManager.currentWeapon.SetBotAimPoint(targetPosition);
                            myWeaponManager.currentWeapon.SetLaserRayAimPoint(targetPosition);
                        }
                    }
                    break;
            }

			// Sniper weapons flash their laser when an aim begins.
			if (IsSniperGun() && null != myWeaponManager && null != myWeaponManager.currentWeapon && myWeaponManager.currentWeapon is FWeapon_Sniper)
            {
				 FWeapon_Sniper weapon = myWeaponManager.currentWeapon as FWeapon_Sniper;
                weapon.FlashLaser();
            }
        }
    }

    /// <summary>
    /// Returning to None lets the next OnStartAim begin a new aim.
    /// </summary>
    public void OnEndAim()
    {
        curAimState = EAimState.EAimState_None;
    }

    /// <summary>
    /// The AimX value the sniper sweep advances each frame.
    /// </summary>
    protected float currAimValue = 0.0f;
    
    /// <summary>
    /// Sniper aim sweep. Start computes a per-frame step so that AimX reaches its target in about
    /// 20 * fAimmingTime frames. Example: a distance of 0.6 with 1s gives a step of 0.03. Update
    /// finishes within ±0.03 of the target, or once it has passed the target.
    /// </summary>
    protected virtual void UpdateRotation_Aimming(bool isFollowTarget)
    {
        switch (curAimState)
        {
            case EAimState.EAimState_None:
                break;
            case EAimState.EAimState_Start:
                {
                    if (GetCurAimXAndAimY(enemyTarget, ref AimTargetX, ref AimTargetY, true))
                    {
                        myAnimator.SetFloat("AimY", this.AimTargetY);

                        // Aiming times below 0.5 s are raised to 0.5. For example, 0.2 s becomes
                        // 0.5 s, and the sweep then takes about 10 steps.
                        float newTime = aiConfig.fAimmingTime;
                        if (newTime < 0.5f)
                        {
                            newTime = 0.5f;
                        }

                        currAimValue = myAnimator.GetFloat("AimX");
                        float deltaValueX = this.AimTargetX - currAimValue;
                        deltaAimValue = deltaValueX / (20 * newTime);
                        curAimState = EAimState.EAimState_Update;
                    }
                }
                break;
            case EAimState.EAimState_Update:
                {
                    currAimValue += deltaAimValue;
                    float tempValue = currAimValue - this.AimTargetX;
                    // The sweep ends when it is within 0.03 of the goal or has gone past it: the
                    // remaining difference then has the same sign as the step. The frame that ends
                    // the sweep does not write AimX.
                    if ((tempValue > -0.03f && tempValue < 0.03f) || tempValue * deltaAimValue >= 0.0f)
                    {
                        curAimState = EAimState.EAimState_Finish;
                    }
                    else
                    {
                        myAnimator.SetFloat("AimX", currAimValue);
                    }
                }
                break;
            case EAimState.EAimState_Finish:
                {
                    // When following a target the sweep starts again at once, so the goal is
                    // recomputed as the target moves; otherwise the aim goes idle.
                    if (isFollowTarget)
                    {
                        curAimState = EAimState.EAimState_Start;
                    }
                    else
                    {
                        curAimState = EAimState.EAimState_None;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Chooses how to steer aim from the current state each frame. Snipers sweep while detecting
    /// and use the timed sweep, or the vehicle aim point, while aiming. Other guns track the enemy
    /// while detecting, aiming and shooting. Throwing centres aim at zero, and any other state
    /// leaves aim alone.
    /// </summary>
    public virtual void UpdateRotation()
    {
        switch (myState)
        {
            case EAIState.AIState_Idle:
            case EAIState.AIState_Moving:
                {
                }
                break;
            case EAIState.AIState_Hiding:
                {
                }
                break;
            case EAIState.AIState_Detecting:
                {
                    if (IsSniperGun())
                    {
                        UpdateDetectingValue_RandomAimX();
                    }
                    else
                    {
                        UpdateAimValue_FollowTarget();
                    }
                }
                break;
            case EAIState.AIState_Aiming:
                {
                    if (IsSniperGun())
                    {
						// In a vehicle, the sniper aims straight at the weapon's bot aim point,
						// turning if it has to, without the timed sweep.
						if(this.StayInVehicle == true)
						{
							float aimx = 0.0f;
                            float aimy = 0.0f;
							if (GetCurAimXAndAimYByPosition(myWeaponManager.currentWeapon.GetBotAimPoint(), ref aimx, ref aimy, true))
                            {
										myAnimator.SetFloat("AimY", aimy);
										myAnimator.SetFloat("AimX", aimx);
							}
						}else
						{
							UpdateRotation_Aimming(false);
						}
                    }
                    else
                    {
                        UpdateAimValue_FollowTarget();
                    }
                }
                break;
            case EAIState.AIState_Shooting:
                {
                    // Snipers do not track the target while shooting, so they keep the aim reached
                    // by the sweep.
                    if (!IsSniperGun())
                    {
                        UpdateAimValue_FollowTarget();
                    }
                }
                break;
            case EAIState.AIState_Throwing:
                {
                    myAnimator.SetFloat("AimX", 0.0f);
                    myAnimator.SetFloat("AimY", 0.0f);
                }
                break;
        }
    }

    /// <summary>
    /// Starts the first spawn-zoom or spawn-introduce cutscene trigger found. In expedition mode
    /// the search stops without playing one. It then reports SelfSpawn to the event manager.
    /// </summary>
    public override void OnSpawn(GameObject sender)
    {
        lastBTUpdateTime = 0.0f;

        if(cutscenes != null)
        {
            for (int i = 0; i < cutscenes.Length; ++i)
            {
                if (cutscenes[i].levelCutsceneType == ELevelCutsceneType.ELevelCutsceneType_SpawnZoom || cutscenes[i].levelCutsceneType == ELevelCutsceneType.ELevelCutsceneType_SpawnIntroduceNew)
                {
                    if (FGlobalMiscData.Instance != null
                        && FGlobalMiscData.Instance.IsExpeditionMode())
                        break;

                    cutscenes[i].enabled = true;
                    cutscenes[i].StartPlay();

                    break;
                }
            }
        }

        if (null != AIEventManager)
        {
            AIEventManager.OnTriggerFKEvent(fkEventType.SelfSpawn, this.gameObject, false);
        }
    }

    /// <summary>
    /// Starts only the first death close-up trigger found.
    /// </summary>
    public override void NotifyDeadCutscenes()
    {
        if(cutscenes != null)
        {
            for (int i = 0; i < cutscenes.Length; ++i)
            {
                if (cutscenes[i].levelCutsceneType == ELevelCutsceneType.ELevelCutsceneType_DeadCloseUp)
                {
                    cutscenes[i].enabled = true;
                    cutscenes[i].StartPlay();

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Stops the unit for a boss phase change. Skills stop, every timer is cleared, the event
    /// manager is returned to the unit pool, all trees are paused and disabled, the nav agent is
    /// switched off and coroutines stop. OnPhaseChanged_End brings the unit back.
    /// </summary>
    public override void OnPhaseChanged_Start(GameObject sender)
    {
        // Set first, so HasRspShieldUnit reads false for the whole change.
        _inChangePhase = true;
        isFiring = false;

        if (null != myWeaponManager)
            myWeaponManager.StopAllSkill(sender);

        for (int i = 0; i < eventFlagTimers.Length; ++i)
		{
			eventFlagTimers[i].Clear();
		}

        // The manager is deinitialised before it goes back to the unit pool; the field is then
        // cleared directly, bypassing the property setter.
        if (null != AIEventManager)
        {
            mAIEventManager.DeInitialize();
            FPoolUtils.Despawn(mAIEventManager.gameObject, 0.0f, FPoolUtils.GetPool(EPoolType.Unit).transform, EPoolType.Unit);
        }
        
        mAIEventManager = null;

        HasRspShieldUnit = false;
      		
        LockCheckReset();

        if (null != myAnimator && myAnimator.enabled)
        {
            ResetAnimParams();
        }

        foreach (var keyValue in baseBehaviorTreeGroup)
        {
            if (null != keyValue.Value && keyValue.Value.enabled)
            {
                keyValue.Value.DisableBehavior(true);
                keyValue.Value.enabled = false;
            }
        }
        curBt = null;

        if (null != myNavMeshAgent)
        {
            myNavMeshAgent.enabled = false;
        }

        this.isEnterMoveStart = false;

		StopAllCoroutines ();
    }

    /// <summary>
    /// Rebuilds timers and spawn properties through Init and reports SelfSpawn to any manager. The
    /// manager was removed in OnPhaseChanged_Start, so one must be assigned again before this runs
    /// for it to be notified.
    /// </summary>
    public override void OnPhaseChanged_End(GameObject sender)
    {
        _inChangePhase = false;

        Init();

        if (null != AIEventManager)
        {
            AIEventManager.OnTriggerFKEvent(fkEventType.SelfSpawn, this.gameObject, false);
        }
    }

    /// <summary>
    /// The unit-died event is fired synchronously before ResetController, so listeners see the
    /// controller's state as it was before the reset.
    /// </summary>
    public override void OnDied(GameObject sender)
    {
        base.OnDied (sender);
        UnitDiedEvent ue = new UnitDiedEvent(UnitType.None, gameObject);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_UINT_DIED, ue);
        ResetController(sender);
    }
    /// <summary>
    /// Tears down a dead unit's AI. The event manager goes back to the pool, the died events are
    /// raised, shot data is sent, audio stops, the level is notified, positions and bunkers are
    /// released, trees and the nav agent are disabled, and pending Invoke calls and coroutines are
    /// cancelled.
    /// </summary>
    private void ResetController(GameObject sender)
    {
        if (null != AIEventManager)
        {
            mAIEventManager.DeInitialize();
            FPoolUtils.Despawn(mAIEventManager.gameObject, 0.0f, FPoolUtils.GetPool(EPoolType.Unit).transform, EPoolType.Unit);
        }

        mAIEventManager = null;
        HasRspShieldUnit = false;
        spawnPos = null;

        LockCheckReset();
		// onDied receives this unit's own object, while On_UnitDied receives the sender passed to
		// OnDied.
		if (onDied != null) {
			onDied(gameObject);
		}
		if (On_UnitDied != null) {
			On_UnitDied (sender);
		}
		
        // The final shot data is sent before the unit's remaining state is cleared.
        if (actionSender != null)
        {
            actionSender.SendShotData(GetFaceRotation());
            actionSender.SendShotDataCount();
        }

        if (null != myPawn && null != myPawn.audio)
        {
            myPawn.audio.Stop();
        }

        if ( null != FGameManager.Instance && null != FGameManager.Instance.GameLevel )
        {
            FGameManager.Instance.GameLevel.OnAIDied(sender);
        }

        if (currentAttackPosition != null)
        {
            currentAttackPosition.Leave(sender);
            currentAttackPosition = null;
        }

        if (null != myAnimator && myAnimator.enabled)
        {
            ResetAnimParams();
        }

        foreach (var pair in baseBehaviorTreeGroup)
        {
            BehaviorTree bt = pair.Value;
            if (null != bt && bt.enabled)
            {
                bt.DisableBehavior(true);
                bt.enabled = false;
            }
        }
        curBt = null;

        // Bunkers are released with Clear, so other units can take them as soon as this one dies.
        if (curMoveToBunker != null)
        {
            FAIAttackPosition ap = curMoveToBunker.GetComponentInChildren<FAIAttackPosition>();
            if (ap != null)
            {
                ap.Clear();
            }
            curMoveToBunker = null;
        }

        if (curAttackingBunker != null)
        {
            FAIAttackPosition ap = curAttackingBunker.GetComponentInChildren<FAIAttackPosition>();
            if (ap != null)
            {
                ap.Clear();
            }
            curAttackingBunker = null;
        }

        if (null != myNavMeshAgent)
        {
            myNavMeshAgent.enabled = false;
        }

        this.isEnterMoveStart = false;
        // Also cancels pending calls such as AfterSpawnAnim, ResumeAI, LeaveHurtShake and
        // LeaveHurtState, so none of them can wake the dead unit.
        CancelInvoke();
        StopAllCoroutines();
    }

    /// <summary>
    /// Returns false while the unit is responding to a shield unit, which makes PauseAIByTime
    /// refuse.
    /// </summary>
    public override bool CanResponseBreakBehavior()
    {
        return !HasRspShieldUnit;
    }

    /// <summary>
    /// Set only by PauseAIByTime and cleared by ResumeAI and OnSpawned. While it is set, EnableAI
    /// and DisableAI do nothing, but ToggleAI still works.
    /// </summary>
    private bool forceDiableAI = false;
    /// <summary>
    /// Turns root motion off and resumes decision-making. With an event manager, curBt is dropped
    /// and the manager is told; otherwise a disabled curBt is enabled again. It does nothing during
    /// a timed pause.
    /// </summary>
    public virtual void EnableAI()
    {
        if (forceDiableAI)
        {
            return;
        }

        if (null != myAnimator)
        {
			myAnimator.applyRootMotion = false;
        }

        if (null != AIEventManager)
        {
            this.curBt = null;
            AIEventManager.OnEnableAI();
        }
        else if (curBt != null && !curBt.enabled)
        {
            curBt.enabled = true;
            curBt.EnableBehavior();
        }
    }

    /// <summary>
    /// With an event manager only the manager is told; otherwise the current tree is paused and
    /// disabled. Like EnableAI, it does nothing during a timed pause.
    /// </summary>
    public virtual void DisableAI()
    {
        if (forceDiableAI)
        {
            return;
        }

        if (null != AIEventManager)
        {
            AIEventManager.OnDisableAI();
        }
        else if (curBt != null && curBt.enabled)
        {
            curBt.DisableBehavior(true);
            curBt.enabled = false;
        }
    }

    /// <summary>
    /// Flips the current AI between on and off without checking the pause flag. The tree is not
    /// re-enabled for a dead pawn.
    /// </summary>
    public virtual void ToggleAI()
    {
        if (null != AIEventManager)
        {
            if (AIEventManager.IsDisableAI)
                AIEventManager.OnEnableAI();
            else
                AIEventManager.OnDisableAI();
        }
        else if (null != curBt)
        {
            if (curBt.enabled)
            {
                curBt.DisableBehavior(true);
                curBt.enabled = false;
            }
            else if (!myPawn.isDead)
            {
                curBt.DisableBehavior(false);
                curBt.enabled = true;
            }
        }
    }

    public bool ForceDisableAI { get { return forceDiableAI; } }
    /// <summary>
    /// Stops the AI for the given seconds. Durations of 0.1 or less are refused, and so is any
    /// pause while a shield response is running. DisableAI runs before the flag is set, because it
    /// returns early once the flag is up.
    /// </summary>
    public bool PauseAIByTime(float duration)
    {
        if (duration <= 0.1f)
        {
            return false;
        }

        if (!CanResponseBreakBehavior())
        {
            return false;
        }

        DisableAI();
        forceDiableAI = true;
        // ResumeAI clears the flag and calls EnableAI when the time is up.
        Invoke("ResumeAI", duration);

        return true;
    }

    public void ResumeAI()
    {
        forceDiableAI = false;
        EnableAI();
    }

    /// <summary>
    /// Picks the next attack position from attackPositions, starting after the one returned last
    /// time. tailEnd gives endIndex: 0 gives 0, otherwise the length minus tailEnd, at least 1. For
    /// example, with 5 positions and tailEnd 2, endIndex is 3, and a last index of 1 makes the scan
    /// start at 2. Returns null when the array is empty or no position passes the ownership check.
    /// </summary>
    public FAIAttackPosition EvaluateAttackPosition(int tailEnd)
    {
        int startIndex = 0;
        int endIndex = (0 == tailEnd) ? 0 : Mathf.Max(1, attackPositions.Length - tailEnd);

        if (0 >= attackPositions.Length)
        {
            return null;
        }

        if (0 > lastEvaluatedAttackPositionIndex || attackPositions.Length <= 1)
        {
            startIndex = 0;
        }
        else if (lastEvaluatedAttackPositionIndex < endIndex)
        {
            startIndex = lastEvaluatedAttackPositionIndex + 1;
        }
        else
        {
            if (0 == UnityEngine.Random.Range(0, 1) && lastEvaluatedAttackPositionIndex > endIndex)
            {
                startIndex = Mathf.Min(endIndex, lastEvaluatedAttackPositionIndex - 1);
            }
            else
            {
                startIndex = Mathf.Max(attackPositions.Length - 1, lastEvaluatedAttackPositionIndex + 1);
            }
        }

        // The scan runs forward only from startIndex, so positions before it are not considered on
        // this call.
        for (int attackPosIndex = startIndex; attackPosIndex < attackPositions.Length; attackPosIndex++)
        {
            FAIAttackPosition attackPos = attackPositions[attackPosIndex].GetComponent<FAIAttackPosition>();
            if (null != attackPos)
            {
                if (null == attackPos.ownerPawn || gameObject == attackPos.ownerPawn)
                {
                    lastEvaluatedAttackPositionIndex = attackPosIndex;
                    return attackPos;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns null while the unit is blinded. Otherwise it picks a uniformly random unit from the
    /// bot list that passes this unit's search filter, or null if none passes or the filter is
    /// missing.
    /// </summary>
    public virtual GameObject SeekEnemy()
    {
        if (IsInBlind)
            return null;

        if (null == searchUnitFilter)
        {
            searchUnitFilter = FTemplateManager.Instance.FindSearchFilter(searchFilterID);
        }

        if (null != searchUnitFilter)
        {
            List<GameObject> filterTargets = searchUnitFilter.FilterUnits(FBotPawn.BotList);
            if (filterTargets.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, filterTargets.Count);
                return filterTargets[index];
            }
        }

        return null;
    }
    public virtual GameObject SeekBunker() { return null; }
    /// <summary>
    /// Chooses the next attack position from the spawn point's levelled sets. Normally it moves one
    /// level forward and picks a random position nobody has reserved. Once the last level has been
    /// reached and findNearestAPWhenLastLayer is set, it picks the free position closest to the
    /// player instead. Returns null without a spawn point, when OnReachLastLevelAttackPos refuses,
    /// or when nothing is free.
    /// </summary>
    public FAIAttackPosition ChooseSuitableAttackPos(bool findNearestAPWhenLastLayer)
    {
        if (null == spawnPos)
        {
            return null;
        }

        FSpawnPoint sp = spawnPos.GetComponent<FSpawnPoint>();
        if (null != sp)
        {
            // With no levels, or when already on the last level, subclasses may stop the search
            // through OnReachLastLevelAttackPos; the base version always allows it.
            if (0 == sp.attackPosSets.Length || curAttackPosLevel == sp.attackPosSets.Length - 1 )
            {
                if (!OnReachLastLevelAttackPos(curAttackingBunker))
                {
                    return null;
                }
            }
        }

        if (null != sp && curAttackPosLevel < sp.attackPosSets.Length)
        {
            AttackPosSet curPosSet = sp.attackPosSets[curAttackPosLevel];

            int curAttackPosIndex = -1;
            if (null != currentAttackPosition)
            {
                curAttackPosIndex = curPosSet.FindAttackPosIndex(currentAttackPosition.gameObject);
            }

            int toAttackPosLevel = curAttackPosLevel;
            // Standing on a position of the current level moves the goal one level forward; on the
            // last level it sets isReachLastPosLevel instead.
            if (curAttackPosIndex != -1)
            {
                if (curAttackPosLevel + 1 < sp.attackPosSets.Length)
                {
                    toAttackPosLevel = curAttackPosLevel + 1;
                }
                else
                {
                    isReachLastPosLevel = true;
                }
            }

            // The player's vehicle counts as the player's position while the player drives one.
            if (findNearestAPWhenLastLayer && isReachLastPosLevel)
            {
                GameObject playerObj = null;

                FPlayerController playerCtrl = FPlayerController.Instance;
                if (null != playerCtrl)
                {
                    if (null == playerCtrl.DrivenVehicle)
                    {
                        playerObj = playerCtrl.gameObject;
                    }
                    else
                    {
                        playerObj = playerCtrl.DrivenVehicle.gameObject;
                    }
                }

                float nearestDist = 99999;
                int nearestIndex = -1;

                // When the current bunker is more than √2 away (squared distance above 2), the
                // unit keeps heading to it. Otherwise the bunker's distance to the player becomes
                // the value a new position has to beat.
                if (null != curAttackingBunker)
                {
                    Vector3 dir = curAttackingBunker.transform.position - transform.position;
                    float dirSqrMagnitude = Vector3.SqrMagnitude(dir);
                    if (dirSqrMagnitude > 2)
                    {
                        return curAttackingBunker.GetComponent<FAIAttackPosition>();
                    }

                    Vector3 dirPlayer = curAttackingBunker.transform.position - playerObj.transform.position;
                    nearestDist = Vector3.SqrMagnitude(dirPlayer);
                }

                // Only positions closer to the player than the current best win. For example, with
                // the current bunker 9 squared units from the player, a free position 4 squared
                // units away is chosen. curAttackPosLevel is not changed on this path.
                AttackPosSet otherAPSet = sp.attackPosSets[toAttackPosLevel];
                for (int apIndex = 0; apIndex < otherAPSet.attackPositions.Length; ++apIndex)
                {
                    GameObject ap = otherAPSet.attackPositions[apIndex];
                    {
                        if (null != ap)
                        {
                            FAIAttackPosition bunker = ap.GetComponent<FAIAttackPosition>();
                            if (null != bunker && !bunker.WillOccupied)
                            {
                                Vector3 dirPlayer = bunker.transform.position - playerObj.transform.position;
                                float playerDist = Vector3.SqrMagnitude(dirPlayer);
                                if (playerDist < nearestDist)
                                {
                                    nearestIndex = apIndex;
                                    nearestDist = playerDist;
                                }
                            }
                        }
                    }
                }

                if (nearestIndex != -1)
                {
                    return otherAPSet.attackPositions[nearestIndex].GetComponent<FAIAttackPosition>();
                }
            }
            else
            {
                // Walks forward from the goal level and takes a random free position from the
                // first level that has any, recording that level as current.
                List<FAIAttackPosition> attackPosList = new List<FAIAttackPosition>();
                for (int i = toAttackPosLevel; i < sp.attackPosSets.Length; i++)
                {
                    attackPosList.Clear();

                    AttackPosSet curApSet = sp.attackPosSets[i];
                    GameObject curObj = null;
                    // 找到一个不是自己的可用BUNKER
                    for (int j = 0; j < curApSet.attackPositions.Length; j++)
                    {
                        curObj = curApSet.attackPositions[j];
                        if (null != curObj)
                        {
                            FAIAttackPosition bunker = curObj.GetComponent<FAIAttackPosition>();
                            if (null != bunker && !bunker.WillOccupied)
                            {
                                attackPosList.Add(bunker);
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }

                    if (attackPosList.Count > 0)
                    {
                        int index = UnityEngine.Random.Range(0, attackPosList.Count);
                        FAIAttackPosition selectedBunker = attackPosList[index];

                        curAttackPosLevel = i;
                        return selectedBunker;
                    }
                }
            }
        }

        return null;
    }

    // 往回找1个可用的bunker 
    public FAIAttackPosition GetRetreatBunker()
    {
        if (null == spawnPos)
        {
            return null;
        }

        FSpawnPointConstraint spc = spawnPos.GetComponent<FSpawnPointConstraint>();
        if (null != spc && curAttackPosLevel < spc.attackPosSets.Length)
        {
            // The first free position in array order is taken; there is no random choice here.
            for (int i = curAttackPosLevel; i >= 0; i--)
            {
                AttackPosSet curApSet = spc.attackPosSets[i];
                GameObject curObj = null;
                for (int j = 0; j < curApSet.attackPositions.Length; j++)
                {
                    curObj = curApSet.attackPositions[j];
                    if (null != curObj)
                    {
                        FAIAttackPosition bunker = curObj.GetComponent<FAIAttackPosition>();
                        if (null != bunker && !bunker.WillOccupied)
                        {
                            curAttackPosLevel = i;
                            return bunker;
                        }
                    }
                }
            }
        }

        FSpawnPoint sp = spawnPos.GetComponent<FSpawnPoint>();
        if (null != sp && curAttackPosLevel < sp.attackPosSets.Length)
        {
            for (int i = curAttackPosLevel; i >= 0; i--)
            {
                AttackPosSet curApSet = sp.attackPosSets[i];
                GameObject curObj = null;
                for (int j = 0; j < curApSet.attackPositions.Length; j++)
                {
                    curObj = curApSet.attackPositions[j];
                    if (null != curObj)
                    {
                        FAIAttackPosition bunker = curObj.GetComponent<FAIAttackPosition>();
                        if (null != bunker && !bunker.WillOccupied)
                        {
                            curAttackPosLevel = i;
                            return bunker;
                        }
                    }
                }
            }
        }

        return null;
    }

    //找个比当前层高的攻击点
    public FAIAttackPosition GetAvoidGrenadeBunker()
    {
        if (null == spawnPos)
        {
            return null;
        }
        FAIAttackPosition attackPosition = null;

        FSpawnPointConstraint spc = spawnPos.GetComponent<FSpawnPointConstraint>();
        if (null != spc && curAttackPosLevel < spc.attackPosSets.Length)
        {
            for (int level = curAttackPosLevel + 1; level < spc.attackPosSets.Length; ++level)
            {
                AttackPosSet curApSet = spc.attackPosSets[level];
                for (int j = 0; j < curApSet.attackPositions.Length; ++j)
                {
                    // 先找高位掩体
                    if (curApSet.attackPositions[j] != null)
                    {
                        attackPosition = curApSet.attackPositions[j].GetComponent<FAIAttackPosition>();
                        if (null != attackPosition && 
                            !attackPosition.WillOccupied)
                        {
                            curAttackPosLevel = level;
                            return attackPosition;
                        }
                    }
                }
            }
        }

        FSpawnPoint sp = spawnPos.GetComponent<FSpawnPoint>();
        if (null != sp && curAttackPosLevel < sp.attackPosSets.Length)
        {
            for (int level = curAttackPosLevel + 1; level < sp.attackPosSets.Length; ++level)
            {
                AttackPosSet curApSet = sp.attackPosSets[level];
                for (int j = 0; j < curApSet.attackPositions.Length; ++j)
                {
                    // 先找高位掩体
                    if (curApSet.attackPositions[j] != null)
                    {
                        attackPosition = curApSet.attackPositions[j].GetComponent<FAIAttackPosition>();
                        if (null != attackPosition && 
                            !attackPosition.WillOccupied)
                        {
                            curAttackPosLevel = level;
                            return attackPosition;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// The base controller has no rocket-avoid position and always returns null.
    /// </summary>
    public FAIAttackPosition GetAvoidRocketBunker()
    {
        return null;
    }

    /// <summary>
    /// Same as ChooseSuitableAttackPos, but on success it reports the seek to aiConfigHelper, which
    /// must exist at that point.
    /// </summary>
    public FAIAttackPosition GetAttackBunker(bool findNearestAPWhenLastLayer)
    {
        FAIAttackPosition suitableAttackPos = ChooseSuitableAttackPos( findNearestAPWhenLastLayer );
        if (suitableAttackPos != null)
        {
            aiConfigHelper.OnSeekAttackBunker();
        }

        return suitableAttackPos;
    }

    /// <summary>
    /// Leaves the previous position and reserves ap for this pawn. ap must not be null, because
    /// Reserve is called on it unconditionally.
    /// </summary>
    public void SetCurrentAttackPosition(FAIAttackPosition ap)
    {
        if (currentAttackPosition != null)
        {
            currentAttackPosition.Leave(gameObject);
        }

        currentAttackPosition = ap;

        currentAttackPosition.Reserve(this.myPawn);
    }


    // 是否是需要低处开枪的点
    public bool GetNeedCrouchFire()
    {
        FPawn selfpawn = gameObject.GetComponentInChildren<FPawn>();
        if (selfpawn.teamNum == 0)
            return false;
        if (currentAttackPosition != null)
        {
            return currentAttackPosition.attackPoseType == EAttackPoseType.EAttackPoseType_Crouch_R;
        }
        return false;
    }

    public bool HasOnAttackPosition()
    {
        return currentAttackPosition != null;
    }

    /// <summary>
    /// True only when the unit stands at a position that reports a bunker.
    /// </summary>
    public bool HasInBunker()
    {
        if (currentAttackPosition != null)
        {
            return currentAttackPosition.HasBunker();
        }
        return false;
    }

    /// <summary>
    /// Only bot and lansquenet pawns do the line-of-sight test; other pawns, and aircraft pawns,
    /// always see the target. The ray runs from this unit's head toward the target's head, both
    /// raised 0.5 along their up axes, and it fails only when a different unit is hit before the
    /// target. A hit on scenery with no pawn still counts as visible.
    /// </summary>
    public virtual bool IsTargetVisible(GameObject target)
    {
		if((myPawn is FBotPawn) == false && (myPawn is FLansquenetPawn) == false){
			return true;
		}
		if(myPawn is FAircraftPawn){
			return true;
		}

        Vector3 startPosition = myPawn.GetHeadPostion();
        startPosition += this.transform.up * 0.5f;
        

        if (target != null)
        {
            FController controller = target.GetComponent<FController>();
            if (controller != null)
            {
                FPawn pawn = controller.MyPawn;
                if (pawn != null)
                {
                    Vector3 endPosition = pawn.GetHeadPostion();
                    endPosition += target.transform.up * 0.5f;

                    Vector3 directionVec = endPosition - startPosition;

                    Ray ray = new Ray();
                    ray.direction = Vector3.Normalize(directionVec);

				// The ray starts 1.2 units out along its direction instead of at the head.
				Vector3 newStartPosition = startPosition + ray.direction * 1.2f;

				ray.origin = newStartPosition;

                    RaycastHit hit;
						// The ray has no length limit and no layer mask, so the first collider in
						// any direction counts.
						if (Physics.Raycast(ray, out hit))
						{
							Collider hitCollider = hit.collider;
							if (hitCollider != null)
							{
								FPawn otherPawn = hitCollider.gameObject.GetComponent<FPawn>();
								if (null == otherPawn)
								{
								FDamagePart part = hitCollider.gameObject.GetComponent<FDamagePart>();
								if (null != part)
									{
									otherPawn = part.GetOwnerPawn();
									}
								}
							// A collider without an FPawn is traced to its pawn through
							// FDamagePart before the unit check.
							if (otherPawn != null && otherPawn.GetController())
								{
								GameObject otherObj = otherPawn.GetController().gameObject;
									if (otherObj != target)
									{
										Vector3 targetObjDist = endPosition - newStartPosition;
										float targetObjDistSqr = Vector3.SqrMagnitude(targetObjDist);

										Vector3 otherObjDist = hit.point - newStartPosition;
										float otherObjDistSqr = Vector3.SqrMagnitude(otherObjDist);
										if (otherObjDistSqr < targetObjDistSqr)
										{
											return false;
										}
									}
									return true;
								}
							}
						}
                }
            }
            return true;
        }

        return true;
    }

    /// <summary>
    /// A disabled animator is treated as standing whatever the crouch flag says.
    /// </summary>
    public override bool IsStandState()
    {
        if (myAnimator.enabled && myAnimator.GetBool("beCrouching"))
        {
            return false;
        }
        return true;
    }

    public override bool IsMoveState()
    {
        if (myAnimator.enabled && myAnimator.GetBool("isMoving"))
        {
            return true;
        }
        return false;
    }

    public enum ECheckWeaponHandType
    {
        ECheckWeaponHandType_None,
        ECheckWeaponHandType_Hiding,
        ECheckWeaponHandType_Detecting,
        ECheckWeaponHandType_StartShooting,
        ECheckWeaponHandType_StopShooting,
    }

    /// <summary>
    /// Sets the hand for the weapon. SwitchHand(true) is used with no pose, for left poses and for
    /// the None check type; SwitchHand(false) is used for right poses. The StopShooting type and
    /// the Stand_Shoot pose leave the hand unchanged.
    /// </summary>
    public void UpdateWeaponHand(ECheckWeaponHandType type, EAttackPoseType attackPoseType)
    {
        if (null == myWeaponManager)
        {
            return;
        }

        switch (type)
        {
            case ECheckWeaponHandType.ECheckWeaponHandType_None:
                myWeaponManager.SwitchHand(true);
                break;
            case ECheckWeaponHandType.ECheckWeaponHandType_Hiding:
            case ECheckWeaponHandType.ECheckWeaponHandType_Detecting:
            case ECheckWeaponHandType.ECheckWeaponHandType_StartShooting:
                {
                    switch (attackPoseType)
                    {
                        case EAttackPoseType.EAttackPoseType_None:
                        case EAttackPoseType.EAttackPoseType_Crouch_L:
                        case EAttackPoseType.EAttackPoseType_Stand_L:
                            myWeaponManager.SwitchHand(true);
                            break;
                        case EAttackPoseType.EAttackPoseType_Crouch_R:
                        case EAttackPoseType.EAttackPoseType_Stand_R:
                            myWeaponManager.SwitchHand(false);
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Moves the unit to a new state by setting the animator parameters that state needs, then
    /// stores it through myState, which also resets the state timer. Asking for the current state
    /// does nothing. The return value is always 1.
    /// </summary>
    public virtual float SwitchState(EAIState newState)
    {
        if (newState == myState)
        {
            return 1.0f;
        }

        // The four locomotion states set isMoving; every other state clears it.
        if(newState == EAIState.AIState_Moving
            || EAIState.AIState_DefaultMove == newState
            || EAIState.AIState_RollMove == newState
            || EAIState.AIState_StealthyMove == newState)
        {
            if (null != myAnimator)
            {
                myAnimator.SetBool("isMoving", true);
            }
        }
        else
        {
            if (null != myAnimator)
            {
                myAnimator.SetBool("isMoving", false);
            }
        }

        switch (newState)
        {
			case EAIState.AIState_Idle:
			{
				break;
			}
            case EAIState.AIState_Moving:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetInteger("MoveType", 0);
                    }
                }
                break;
            case EAIState.AIState_Hiding:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetBool("beFighting", false);
                        myAnimator.SetBool("beThrowingGrenade", false);
                        myAnimator.SetBool("bRocketLauch", false);
                    }

                    // Hiding takes its posture and hand from the current position when there is
                    // one.
                    if (currentAttackPosition != null)
                    {
                        if (null != myAnimator)
                        {
                            myAnimator.SetInteger("HidingPosture", (int)currentAttackPosition.attackPoseType);
                        }

                        UpdateWeaponHand(ECheckWeaponHandType.ECheckWeaponHandType_Hiding, currentAttackPosition.attackPoseType);
                    }

                    // Units on team 0 do not turn toward the player when hiding; others do when
                    // IsFaceToTarget allows it.
                    FPawn pawn = this.gameObject.GetComponentInChildren<FPawn>();
                    if (null != pawn && pawn.teamNum != 0)
                    {
                        if (playerObj != null)
                        {
                            Vector3 tempPos = new Vector3(playerObj.transform.position.x, this.transform.position.y, playerObj.transform.position.z);
                            if (IsFaceToTarget)
                            {
                                this.transform.LookAt(tempPos);
                            }
                        }

                        
                    }
                }
                break;

            case EAIState.AIState_Detecting:
                {
                    // Detecting turns toward the attack target and picks a shooting pose, but only
                    // when the unit has both a position and a target.
                    if (null != currentAttackPosition && null != curAttackTarget)
                    {
                        if (curAttackTarget != null)
                        {
                            Vector3 tempPos = new Vector3(curAttackTarget.transform.position.x, this.transform.position.y, curAttackTarget.transform.position.z);
                            if (IsFaceToTarget)
                            {
                                this.transform.LookAt(tempPos);
                            }
                        }

                        bool isTargetInRight = IsTargetInRight(curAttackTarget, currentAttackPosition);

                        ChooseShootingPose(currentAttackPosition.attackPoseType, isTargetInRight, false);
                    }
                }
                break;
            case EAIState.AIState_Aiming:
            // Aiming and Shooting share one pose choice. Without a position or target, only
            // beFighting is set.
            case EAIState.AIState_Shooting:
                {
                    if (currentAttackPosition != null && curAttackTarget != null)
                    {
                        bool isTargetInRight = IsTargetInRight(curAttackTarget, currentAttackPosition);
                        ChooseShootingPose(currentAttackPosition.attackPoseType, isTargetInRight, false);
                    }
                    else
                    {
                        myAnimator.SetBool("beFighting", true);
                    }
                }
                break;
            case EAIState.AIState_Throwing:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetBool("beFighting", false);
                        myAnimator.SetInteger("ShotType", 1);
                        myAnimator.SetBool("beThrowingGrenade", true);
                    }
                }
                break;
            // LaunchRocket uses the same animator parameters as Throwing.
            case EAIState.AIState_LaunchRocket:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetBool("beFighting", false);
                        myAnimator.SetInteger("ShotType", 1);
                        myAnimator.SetBool("beThrowingGrenade", true);
                    }
                }
                break;
            case EAIState.AIState_AvoidGrenade:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetBool("IsDodge", true);
                    }
                }
                break;
            case EAIState.AIState_DefaultMove:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetBool("beFighting", false);
                        myAnimator.SetInteger("MoveType", 0);
                    }

                    UpdateWeaponHand(ECheckWeaponHandType.ECheckWeaponHandType_None, EAttackPoseType.EAttackPoseType_None);
                }
                break;
            case EAIState.AIState_StealthyMove:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetBool("beFighting", false);
                        myAnimator.SetInteger("MoveType", 1);
                    }

                    UpdateWeaponHand(ECheckWeaponHandType.ECheckWeaponHandType_None, EAttackPoseType.EAttackPoseType_None);
                }
                break;
            case EAIState.AIState_RollMove:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetBool("beFighting", false);
                        myAnimator.SetInteger("MoveType", 2);
                    }

                    UpdateWeaponHand(ECheckWeaponHandType.ECheckWeaponHandType_None, EAttackPoseType.EAttackPoseType_None);
                }
                break;
            case EAIState.AIState_FixBomb:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetInteger("HidingPosture", 0);
                        myAnimator.SetBool("BeManipulate", true);
                    }

                    break;
                }
            case EAIState.AIState_AttackMove:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetBool("beFighting", true);
                        myAnimator.SetInteger("MoveType", 3);
                        myAnimator.SetInteger("ShotType", 4);
                    }

                    UpdateWeaponHand(ECheckWeaponHandType.ECheckWeaponHandType_None, EAttackPoseType.EAttackPoseType_None);
                }
                break;
            case EAIState.AIState_Gesture:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetBool("beFighting", false);
                        myAnimator.SetBool("BeGesture", true);
                    }
                }
                break;
            case EAIState.AIState_Roger:
                {
                    if (null != myAnimator)
                    {
                        myAnimator.SetBool("beFighting", false);
                        myAnimator.SetBool("BeRoger", true);
                    }
                }
                break;
			case EAIState.AIState_CallAircraft:
			break;
        }

        // The state is stored only after the animator has been updated, so the sniper laser check
        // below sees the new state.
        myState = newState;
        // A sniper's laser is visible only while detecting, aiming or shooting.
        if (IsSniperGun() && null != myWeaponManager)
        {
            FWeapon_Sniper weapon = myWeaponManager.currentWeapon as FWeapon_Sniper;
            if (null != weapon)
            {
                if (myState == EAIState.AIState_Detecting || myState == EAIState.AIState_Aiming || myState == EAIState.AIState_Shooting)
                {
                    weapon.SetLaserRayVisible(true);
                }
                else
                {
                    weapon.SetLaserRayVisible(false);
                }
            }
        }
        return 1.0f;
    }

	public override bool EnterVehicle(FVehicle vehicle)
	{
        return base.EnterVehicle(vehicle);
	}

    /// <summary>
    /// An empty hook called by each Notify method below.
    /// </summary>
    public void ResetAllNotifyValue()
    {
    }

    /// <summary>
    /// NotifyShooting, NotifyAiming and NotifyThrowGrenade only set the enemy; the action itself is
    /// left to the caller.
    /// </summary>
    public void NotifyShooting(GameObject enemy)
    {
        SetEnemy(enemy);

        ResetAllNotifyValue();
    }

    public void NotifyAiming(GameObject enemy)
    {
        SetEnemy(enemy);

        ResetAllNotifyValue();
    }

    public void NotifyThrowGrenade(GameObject enemy)
    {
        SetEnemy(enemy);

        ResetAllNotifyValue();
    }

    public void NotifyMoving(FAIAttackPosition ap)
    {
        ResetAllNotifyValue();
    }

    public void NotifyNormalAction()
    {
        ResetAllNotifyValue();
    }
	
    /// <summary>
    /// While true, OnTakeDamage ignores hits, so no hurt reaction plays inside a vehicle.
    /// </summary>
    private bool onVehicle = false;
    public bool OnVehicle { get { return onVehicle; } set { onVehicle = value; } }

    /// <summary>
    /// The AI is turned off when boarding starts and stays off until NotifyFinishLeaveVehicle.
    /// </summary>
    public override void NotifyStartEnterVehicle(float getOnDuration, FVehicle vehicle)
    {
        base.NotifyStartEnterVehicle(getOnDuration, vehicle);
        DisableAI();
        onVehicle = true;
    }

    protected override void NotifyFinishEnterVehicle()
    {
        base.NotifyFinishEnterVehicle();
    }

    public override void NotifyStartLeaveVehicle(float getOffDuration, int vehicleType)
    {
        base.NotifyStartLeaveVehicle(getOffDuration, vehicleType);
    }

    /// <summary>
    /// The AI comes back 0.3 s after leaving the vehicle; onVehicle is cleared at once.
    /// </summary>
    protected override void NotifyFinishLeaveVehicle()
    {
        base.NotifyFinishLeaveVehicle();
        //下车需要辗转一下避免粘连
        Invoke("EnableAI", 0.3f);
        onVehicle = false;
    }

    /// <summary>
    /// Runs at most once while the player controller's discovered flag stays set. When it runs, it
    /// raises the BeDiscover flag on every bot's AI controller, logging null bots and non-AI
    /// controllers and skipping them.
    /// </summary>
    public void MainPlayerBeDiscover()
    {
        if (FPlayerController.Instance.isBeDiscover)
        {
            return;
        }

        FPlayerController.Instance.isBeDiscover = true;
        //通知所有人
        for (int i = 0; i < FBotPawn.BotList.Count; i++)
        {
            FBotPawn botPawn = FBotPawn.BotList[i];
            if (null == botPawn)
            {
                FDebug.LogError("FBotPawn is null in DealPlayerStartShot");
                continue;
            }

            FAIController aiController = botPawn.controller as FAIController;
            if (null == aiController)
            {
                FDebug.LogError("aiController is null in DealPlayerStartShot");
                continue;
            }

            EventFlagTimer evTimer = aiController.eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_BeDiscover];
            evTimer.FlagValue = true;
        }
    }

    /// <summary>
    /// Turns one player action into flags on this unit's response timers. A repeat of the last
    /// event is ignored, except for lansquenet orders. If the event manager handles the event, the
    /// timers are left alone and lastPlayerEvent is not updated.
    /// </summary>
    public override void OnPlayerEvent(GameObject player, EPlayerEvent evtType)
    {
        // 设置上一次的动作类型作为过滤条件， 部分动作可以过滤相同动作
        if (EPlayerEvent.EPlayerEvent_OrderLansquenetAttack != evtType && lastPlayerEvent == evtType)
        {
            return;
        }
        if (null != mAIEventManager && mAIEventManager.OnTriggerEvent(evtType, player))
        {
            return;
        }

        lastPlayerEvent = evtType;

        // Default lifetime in seconds for flags raised by brief player actions.
        float autoCloseTime = 2.0f;
        EventFlagTimer evTimer = null;
        switch (evtType)
        {
            // Shooting arms the avoid-shooting timer with the configured reaction time for 5
            // seconds, and also marks the player as discovered for all bots.
            case EPlayerEvent.EPlayerEvent_StartShooting:
                {
                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_AviodShooting];
                    evTimer.DelayTrueTime = GetReactionTime(EAIResponsePlayer.EAIRspPlayer_AviodShooting);
                    evTimer.Duration = 5.0f;

                    MainPlayerBeDiscover();
                }
                break;
            case EPlayerEvent.EPlayerEvent_StopShooting:
                {
                }
                break;
            case EPlayerEvent.EPlayerEvent_AimingStart:
                {
                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_AvoidAim];
                    evTimer.DelayTrueTime = GetReactionTime(EAIResponsePlayer.EAIRspPlayer_AvoidAim);
                    // Aiming keeps its flag for 9999 seconds, so it lasts until an aim-end event
                    // lowers it.
                    evTimer.Duration = 9999.0f;
                }
                break;
            case EPlayerEvent.EPlayerEvent_AimingEnd:
                {
                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_AvoidAim];
                    // Aim end lowers the flag at once and sets a 2-second duration on the same
                    // timer.
                    evTimer.FlagValue = false;
                    evTimer.Duration = autoCloseTime;
                }
                break;
            case EPlayerEvent.EPlayerEvent_MoveStart:
                {
                }
                break;
            case EPlayerEvent.EPlayerEvent_MoveEnd:
                {
                }
                break;
            case EPlayerEvent.EPlayerEvent_ThrowGrenade:
                {
                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_AviodGrenade];
                    evTimer.DelayTrueTime = GetReactionTime(EAIResponsePlayer.EAIRspPlayer_AviodGrenade);
                    evTimer.Duration = autoCloseTime;
                }
                break;
            case EPlayerEvent.EPlayerEvent_LaunchRocket:
                {
                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_AvoidRocket];
                    evTimer.DelayTrueTime = GetReactionTime(EAIResponsePlayer.EAIRspPlayer_AvoidRocket);
                    evTimer.Duration = autoCloseTime;
                }
                break;
			// Standing lowers the crouch flag, and crouching raises it for the configured maximum
			// crouch time, 10 s without a config. When the repeating crouch timer runs out,
			// OnTimerOver_PlayerCrouching is called.
			case EPlayerEvent.EPlayerEvent_Stand:
			{
				evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_PlayerCrouching];
				evTimer.FlagValue = false;
			}
			break;
            case EPlayerEvent.EPlayerEvent_Crouch:
                {
                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_PlayerCrouching];

                    evTimer.FlagValue = true;
                    if (null != aiConfig)
                    {
                        evTimer.Duration = aiConfig.fPlayerCrouchMaxTime;
                    }
                    else
                    {
                        evTimer.Duration = 10.0f;
                    }
                }
                break;
			case EPlayerEvent.EPlayerEvent_StartChangeWeapon:
			{
			}
			break;
			case EPlayerEvent.EPlayerEvent_FinishChangeWeapon:
			{
			}
			break;
			// An order to attack raises its flag for 10 seconds and lowers the end-attack flag, so
			// the two flags are never both newly raised by this path.
			case EPlayerEvent.EPlayerEvent_OrderLansquenetAttack:
			{
					evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_OrderLansquenetAttack];
					evTimer.FlagValue = true;
					evTimer.Duration = autoCloseTime * 5;
					evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_EndLansquenetAttack];
					evTimer.FlagValue = false;
			}
			break;
			case EPlayerEvent.EPlayerEvent_EndLansquenetAttack:
			{
					evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_EndLansquenetAttack];
					evTimer.FlagValue = true;
			}
			break;
            // The health events set the three health flags cumulatively: InHealth2 raises flags 1
            // and 2 and lowers 3, and InHealth0 lowers all three.
            case EPlayerEvent.EPlayerEvent_InHealth0:
                {
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth1];
                        evTimer.FlagValue = false;
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth2];
                        evTimer.FlagValue = false;
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth3];
                        evTimer.FlagValue = false;
                    break;
                }
            case EPlayerEvent.EPlayerEvent_InHealth1:
                {
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth1];
                        evTimer.FlagValue = true;
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth2];
                        evTimer.FlagValue = false;
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth3];
                        evTimer.FlagValue = false;
                    break;
                }
            case EPlayerEvent.EPlayerEvent_InHealth2:
                {
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth1];
                        evTimer.FlagValue = true;
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth2];
                        evTimer.FlagValue = true;
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth3];
                        evTimer.FlagValue = false;
                    break;
                }
            case EPlayerEvent.EPlayerEvent_InHealth3:
                {
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth1];
                        evTimer.FlagValue = true;
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth2];
                        evTimer.FlagValue = true;
                        evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_InHealth3];
                        evTimer.FlagValue = true;
                    break;
                }
        }
    }

    /// <summary>
    /// Tests, and uses up, one response flag. When the flag is up, the check depends on the kind:
    /// the avoid kinds pass with the configured probability, skill kinds pass only if a cooled-down
    /// skill exists, and most others always pass. A failed check lowers the flag, so a lost roll
    /// uses up the event. A passing check with a timer target makes that target the attack target
    /// and enemy.
    /// </summary>
    public virtual bool CheckEventCondition(EAIResponsePlayer rspFlag)
    {
        int fv = (int)rspFlag;
        if (fv >= eventFlagTimers.Length)
        {
		FDebug.LogError("PrintnowEventCondition " + rspFlag);
        }

        EventFlagTimer evTimer = eventFlagTimers[(int)rspFlag];
        if (fv >= eventFlagTimers.Length)
        {
		FDebug.LogError("PrintnowEventCondition TestEnd");
        }
        float randValue = 0.3f;

        bool result = false;

        if (evTimer.FlagValue)
        {
            switch (rspFlag)
            {
                // For example, with fAvoidShootProbability 0.4 a raised flag passes about 40
                // percent of the time.
                case EAIResponsePlayer.EAIRspPlayer_AviodShooting:
                    {
                        randValue = UnityEngine.Random.Range(0.0f, 1.0f);
                        if (randValue < aiConfig.fAvoidShootProbability)
                        {
                            result = true;
                        }
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlayer_AviodGrenade:
                    {
                        randValue = UnityEngine.Random.Range(0.0f, 1.0f);
                        if (randValue < aiConfig.fAvoidGrenadeProbability)
                        {
                            result = true;
                        }
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlayer_AvoidAim:
                    {
                        randValue = UnityEngine.Random.Range(0.0f, 1.0f);
                        if (randValue < aiConfig.fAvoidAimingProbability)
                        {
                            result = true;
                        }
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlayer_AvoidRocket:
                    {
                        randValue = UnityEngine.Random.Range(0.0f, 1.0f);
                        if (randValue < aiConfig.fAvoidRocketProbability)
                        {
                            result = true;
                        }
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlayer_ActiveShooting:
                    {
                        result = true;
                    }
                    break;
                // These four need a skill that has finished cooling down, found through the weapon
                // manager.
                case EAIResponsePlayer.EAIRspPlayer_ActiveThrowGrenade:
                case EAIResponsePlayer.EAIRspPlayer_ActiveLaunchRocket:
                case EAIResponsePlayer.EAIRspPlayer_ActiveUseSkill:
                case EAIResponsePlayer.EAIRspPlayer_ActiveLaunchDoubleRocket:
                    {
                        int curSkillIndex = -1;
                        if (null != myWeaponManager && myWeaponManager.GetFirstCoolDownSkillIndex(out curSkillIndex) 
                            && curSkillIndex != -1)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlayer_ActiveAssault:
                    {
                        result = true;
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlayer_OrderLansquenetAttack:
                    {
                        result = true;
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlayer_EndLansquenetAttack:
                    {
                        result = true;
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlater_ActiveThrowMedicKit:
                {
						result = true;
					}
					break;
				case EAIResponsePlayer.EAIRspPlayer_Gesture:
				{
					result = true;
				}
				break;
                case EAIResponsePlayer.EAIRspPlayer_ActiveThrowPoison:
				{
					result = true;
				}
				break;
				case EAIResponsePlayer.EAIRspPlayer_SkillInterrupt:
				{
					result = true;
				}
				break;
                case EAIResponsePlayer.EAIRspPlayer_Idle:
                {
                    result = true;
                }
                break;
                case EAIResponsePlayer.EAIRspPlayer_Reload:
                {
                    result = true;
                }
                break;
                case EAIResponsePlayer.EAIRspPlayer_InHealth1:
                    {
                        result = true;
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlayer_InHealth2:
                    {
                        result = true;
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlayer_InHealth3:
                    {
                        result = true;
                    }
                    break;
                // BeDiscover and InSkilling pass whenever their flag is up.
                case EAIResponsePlayer.EAIRspPlayer_BeDiscover:
                    {
                        result = evTimer.FlagValue;
                    }
                    break;
                case EAIResponsePlayer.EAIRspPlayer_InSkilling:
                    {
                        result = evTimer.FlagValue;
                    }
                    break;
                default:
					break;
            }
        }

        // A flag that is up but fails its check is lowered here, so later calls return false until
        // something raises it again.
        if (result == false)
        {
            if (evTimer.FlagValue)
            {
                evTimer.FlagValue = false;
            }
        }
        else
        {
            if (null != evTimer.Target)
            {
                curAttackTarget = evTimer.Target;
                SetEnemy(evTimer.Target);
            }
        }

        return result;
    }

    /// <summary>
    /// Only the four avoid responses have configured reaction times; every other response, and any
    /// call without a config, gets 0.
    /// </summary>
    public float GetReactionTime(EAIResponsePlayer rspFlag)
    {
		if(null == aiConfig){
			return 0.0f;
		}
        float result = 0.0f;

        switch (rspFlag)
        {
            case EAIResponsePlayer.EAIRspPlayer_AviodShooting:
                {
                    result = aiConfig.fAvoidShootReactionTime;
                }
                break;
            case EAIResponsePlayer.EAIRspPlayer_AviodGrenade:
                {
                    result = aiConfig.fAvoidGrenadeReactionTime;
                }
                break;
            case EAIResponsePlayer.EAIRspPlayer_AvoidAim:
                {
                    result = aiConfig.fAvoidAimingReactionTime;
                }
                break;
            case EAIResponsePlayer.EAIRspPlayer_AvoidRocket:
                {
                    result = aiConfig.fAvoidRocketReactionTime;
                }
                break;
            case EAIResponsePlayer.EAIRspPlayer_ActiveShooting:
                {
                }
                break;
            case EAIResponsePlayer.EAIRspPlayer_ActiveThrowGrenade:
                {
                }
                break;
            case EAIResponsePlayer.EAIRspPlayer_ActiveLaunchRocket:
                {
                }
                break;
            case EAIResponsePlayer.EAIRspPlayer_ActiveLaunchDoubleRocket:
                {
                }
                break;
            case EAIResponsePlayer.EAIRspPlayer_ActiveAssault:
                {
                }
                break;
            default:
                break;
        }


        return result;
    }

    #region Tactics
    public enum EAIShowCameraStage
    {
        EAIShowCameraStage_None,
        EAIShowCameraStage_ShowCamera,
        EAIShowCameraStage_NotifyUseSkill,
        EAIShowCameraStage_WaitSkillFinish,
        EAIShowCameraStage_Finish
    }

    public enum ETacticalGestureType
    {
        ETacticalGestureType_None,
        ETacticalGestureType_Sender,
        ETacticalGestureType_Receiver,
    }

    [HideInInspector]
    public ETacticalGestureType curTacticalGestureType = ETacticalGestureType.ETacticalGestureType_None;

    /// <summary>
    /// Guards the enter and leave pair, so that orders cannot nest.
    /// </summary>
    protected bool isEnterTacticalOrder = false;

    /// <summary>
    /// Does nothing in the base controller beyond the guard check.
    /// </summary>
    public void UpdateTacticalOrder()
    {
        if (isEnterTacticalOrder)
        {
            return;
        }
    }

    /// <summary>
    /// Refuses, with a log, while another order is active; otherwise it records the order id.
    /// </summary>
    public bool OnEnterTacticalOrder(int orderId)
    {
        if (isEnterTacticalOrder)
        {
            FDebug.LogError("Has Enter Tactical Order");
            return false;
        }

        isEnterTacticalOrder = true;
        currentOrderId = orderId;

        return true;
    }

    /// <summary>
    /// Refuses, with a log, when no order is active; otherwise it clears the id.
    /// </summary>
    public bool OnLeaveTacticalOrder()
    {
        if (!isEnterTacticalOrder)
        {
            FDebug.LogError("Not Enter Tactical Order");
            return false;
        }

        isEnterTacticalOrder = false;
        currentOrderId = -1;

        return true;
    }

	/// <summary>
	/// 战术指挥回调
	/// </summary>
	/// <param name="orderActionType">被指挥动作类型</param>
    public bool OnTacticalOrderAction(int orderId, EOrderActionType orderActionType, bool isGesture, float delayTime)
    {
        // Raises the timers for an order. For assault, a gesture sender raises the gesture flag at
        // once, while a receiver gets it after 1 second. Assault and cure then raise their action
        // flag after a 1-second delay. For skill orders, the bot's skill type chooses the timer,
        // and grenade and rocket orders use the caller's delayTime. The method always returns
        // false.
        float autoCloseTime = 6;
        float receiverDelayTime = 1;

        EventFlagTimer evTimer = null;
        if (orderActionType == EOrderActionType.EOrderActionType_Assault)
        {
            if (isGesture)
            {
                curTacticalGestureType = ETacticalGestureType.ETacticalGestureType_Sender;
                evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_Gesture];
                evTimer.FlagValue = true;
                evTimer.Duration = autoCloseTime;
                evTimer.Target = null;
            }
            else
            {
                curTacticalGestureType = ETacticalGestureType.ETacticalGestureType_Receiver;
                evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_Gesture];
                evTimer.DelayTrueTime = receiverDelayTime;
                evTimer.Duration = autoCloseTime;
                evTimer.Target = null;
            }
        }

        FBotPawn botPawn = null;
        switch (orderActionType)
        {
            case EOrderActionType.EOrderActionType_None:
                break;
            case EOrderActionType.EOrderActionType_Cure:
                {
                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlater_ActiveThrowMedicKit];
                    evTimer.DelayTrueTime = receiverDelayTime;
                    evTimer.Duration = autoCloseTime;
                    evTimer.Target = null;
                }
                break;
            case EOrderActionType.EOrderActionType_Assault:
                {
                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveAssault];
                    evTimer.DelayTrueTime = receiverDelayTime;
                    evTimer.Duration = autoCloseTime;
                    evTimer.Target = null;
                }
                break;
            case EOrderActionType.EOrderActionType_UseSkill:
                {
                    // Only bot pawns can be given a skill order; shooting and poison-ball skills
                    // both use the active-shooting flag aimed at the player.
                    botPawn = myPawn as FBotPawn;
                    if (null != botPawn)
                    {
                        switch (botPawn.curSkillType)
                        {
                            case (int)EBotSkillType.EBotSkillType_SingleShoot:
                            case (int)EBotSkillType.EBotSkillType_ThrowPoisonBall:
                                {
                                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveShooting];
                                    evTimer.DelayTrueTime = receiverDelayTime;
                                    evTimer.Duration = autoCloseTime;
                                    evTimer.Target = playerObj;
                                }
                                break;
                            case (int)EBotSkillType.EBotSkillType_ThrowGrenade:
                                {
                                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveThrowGrenade];
                                    evTimer.DelayTrueTime = delayTime;
                                    evTimer.Duration = autoCloseTime;
                                    evTimer.Target = playerObj;
                                }
                                break;
                            case (int)EBotSkillType.EBotSkillType_AutoFire:
                                break;
                            case (int)EBotSkillType.EBotSkillType_LauchRocket:
                                {
                                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveLaunchRocket];
                                    evTimer.DelayTrueTime = delayTime;
                                    evTimer.Duration = autoCloseTime;
                                    evTimer.Target = playerObj;
                                }
                                break;
                            case (int)EBotSkillType.EBotSkillType_LauchDoubleRocket:
                                {
                                    evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveLaunchDoubleRocket];
                                    evTimer.DelayTrueTime = delayTime;
                                    evTimer.Duration = autoCloseTime;
                                    evTimer.Target = playerObj;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                break;
            default:
                break;
        }

        return false;
    }
    #endregion


    /// <summary>
    /// Drops the attack target once its pawn is dead, so later aiming does not follow a corpse.
    /// </summary>
    public void ValidateAttackTarget()
    {
        if (null != curAttackTarget)
        {
            FPawn pawn = curAttackTarget.GetComponentInChildren<FPawn>();
            if (null != pawn && pawn.isDead)
            {
                curAttackTarget = null;
            }
        }
    }

    /// <summary>
    /// Reserves willMoveToBunker as this unit's next destination. It refuses, returning false, when
    /// the bunker has no position component or another unit has reserved or occupied it. It returns
    /// true at once when this unit already holds the reservation. Otherwise the old destination is
    /// released and the new one is marked WillOccupied by this object.
    /// </summary>
    public virtual bool OnWillOccupyBunker(GameObject willMoveToBunker)
    {
        // Going back to the bunker currently held skips the availability checks, because this unit
        // is the one occupying it.
        if (curAttackingBunker == willMoveToBunker)
        {
        }
        else if (willMoveToBunker != null)
        {
            FAIAttackPosition ap = willMoveToBunker.GetComponentInChildren<FAIAttackPosition>();
            if( null == ap)
            {
                return false;
            }

            if (ap.WillOccupyObj == this.gameObject)
            {
                return true;
            }

            if (ap.WillOccupied)
            {
                return false;
            }
            
            if (ap.Occupied)
            {
                return false;
            }
        }

        // The old destination is released before the new one is stored, so a unit never holds two
        // reservations.
        if (curMoveToBunker != null)
        {
            FAIAttackPosition ap = curMoveToBunker.GetComponentInChildren<FAIAttackPosition>();
            if (ap != null)
            {
                ap.Clear();
            }
            curMoveToBunker = null;
        }

        curMoveToBunker = willMoveToBunker;

        // Clear runs before the reservation is set, so any earlier state on the position is wiped.
        if (curMoveToBunker != null)
        {
            FAIAttackPosition ap = curMoveToBunker.GetComponentInChildren<FAIAttackPosition>();
            if (ap != null)
            {
                ap.Clear();
                ap.WillOccupied = true;
                ap.WillOccupyObj = this.gameObject;
            }
        }

        return true;
    }

    /// <summary>
    /// Releases the reserved destination, if any, without touching the bunker currently held.
    /// </summary>
    public virtual void OnCancleWillOccupyBunker()
    {
        if (curMoveToBunker != null)
        {
            FAIAttackPosition ap = curMoveToBunker.GetComponentInChildren<FAIAttackPosition>();
            if (ap != null)
            {
                ap.Clear();
            }
            curMoveToBunker = null;
        }
    }

    /// <summary>
    /// Lets a subclass stop ChooseSuitableAttackPos on the last level; the base version always
    /// returns true.
    /// </summary>
    public virtual bool OnReachLastLevelAttackPos(GameObject lastLevelAP)
    {
        return true;
    }

    /// <summary>
    /// Starts a move toward newMoveToBunker. It refuses while another move is running. Moving to
    /// another bunker also requires that this unit has reserved it and that nobody occupies it. The
    /// current position and bunker are released, and the bunker is remembered as
    /// lastAttackingBunker. It then sets the move flag and raises On_UnitMoveStart.
    /// </summary>
    public virtual bool OnMoveStart(GameObject newMoveToBunker)
    {
        if (isEnterMoveStart) 
		{
            return false;
        }

        // Moving to the bunker already held only drops the references; the position keeps its
        // state, because no Clear or Leave is called.
        if (curAttackingBunker == newMoveToBunker)
        {
            currentAttackPosition = null;
            curAttackingBunker = null;
        }
        else
        {
            if (null != newMoveToBunker)
            {
                FAIAttackPosition ap = newMoveToBunker.GetComponentInChildren<FAIAttackPosition>();
                if (null != ap)
                {
                    // A target that is neither reserved nor reserved by this unit is rejected, so
                    // OnWillOccupyBunker has to run before OnMoveStart.
                    if (!ap.WillOccupied && ap.WillOccupyObj != gameObject)
                    {
                        if (null != ap.WillOccupyObj)
                        {
                            FDebug.LogError(newMoveToBunker.name + " has WillOccupy by " + ap.WillOccupyObj.name);
                        }
                        else
                        {
                            FDebug.LogError(newMoveToBunker.name + " has WillOccupy by null");
                        }
                        return false;
                    }
                    if (ap.Occupied)
                    {
                        if (null != ap.ownerPawn)
                        {
                            FDebug.LogError(newMoveToBunker.name + " has Occupied by " + ap.ownerPawn.controller.gameObject.name);
                        }
                        else
                        {
                            FDebug.LogError(newMoveToBunker.name + " has WillOccupy by null");
                        }
                        return false;
                    }

                }
            }

            if (currentAttackPosition != null)
            {
                currentAttackPosition.Leave(gameObject);
                currentAttackPosition = null;
            }

            // The bunker being left is cleared so that others can take it, and is kept as
            // lastAttackingBunker.
            if (curAttackingBunker != null)
            {
                FAIAttackPosition left_ap = curAttackingBunker.GetComponentInChildren<FAIAttackPosition>();
                if (left_ap != null)
                {
                    left_ap.Clear();
                }
                lastAttackingBunker = curAttackingBunker;
                curAttackingBunker = null;
            }
        }

        this.isEnterMoveStart = true;
        if (null != On_UnitMoveStart)
        {
            this.On_UnitMoveStart(this.gameObject, newMoveToBunker);
        }
        return true;
    }

    /// <summary>
    /// Set once by CheckTriggerFirstReachLastLevelAttackPoint and cleared on despawn, so the
    /// last-level event fires once per spawn.
    /// </summary>
    protected bool hasReachLastLevelAttackPoint = false;
    public bool HasReachLastLevelAttackPoint
    {
        get { return hasReachLastLevelAttackPoint; }
        set { hasReachLastLevelAttackPoint = value; }
    }
    /// <summary>
    /// Finishes a move started by OnMoveStart; without one it returns false. The reached bunker
    /// becomes current and is occupied, the first bunker triggers OnFirstEnterBunker, route and
    /// generic triggers on it fire, and the last-level check runs. The move flag is cleared and
    /// On_UnitMoveEnd is raised. A null bunker skips the occupancy and trigger steps but still ends
    /// the move.
    /// </summary>
    public virtual bool OnMoveEnd(GameObject newAttackBunker)
    {
        if (isEnterMoveStart == false)
        {
            return false;
        }

        // The reservation becomes occupancy: clearing the destination through the property also
        // clears its reservation before Occupy runs.
        curMoveToBunker = null;
        curAttackingBunker = newAttackBunker;
		lastAttackingBunker = newAttackBunker;
        if (curAttackingBunker != null)
        {
            FAIAttackPosition ap = curAttackingBunker.GetComponentInChildren<FAIAttackPosition>();
            if (ap != null)
            {
                currentAttackPosition = ap;

                ap.Occupy(this.myPawn);

                FAIAttackPosition currentAP = ap;
                if (currentAP != null && setHidingPostureWhenMoveEnd)
                {
                    myAnimator.SetInteger("HidingPosture", (int)currentAP.attackPoseType);
                }
            }

            if (isFirstEnterBunker)
            {
                isFirstEnterBunker = false;

                OnFirstEnterBunker(curAttackingBunker);
            }

            if (curAttackingBunker != null)
            {
                // Each RouteTrigger fires only when the bunker also has an FWayPoint, which is
                // passed in with this unit.
                RouteTrigger[] rts = curAttackingBunker.GetComponents<RouteTrigger>();
                if (rts != null)
                {
                    for (int i = 0; i < rts.Length; i++)
                    {
                        FWayPoint wp = curAttackingBunker.GetComponent<FWayPoint>();
                        if (wp != null)
                        {
                            rts[i].OnTrigger(wp, this.gameObject);
                        }
                    }
                }

            }

            if (curAttackingBunker != null)
            {
                TriggerBase[] tbs = curAttackingBunker.GetComponents<TriggerBase>();

                if (tbs != null)
                {
                    for (int i = 0; i < tbs.Length; i++)
                    {
                        tbs[i].OnTrigger(this.gameObject, curAttackingBunker);
                    }
                }

            }
            // Called with lastAttackingBunker, which was set to the new bunker above.
            CheckTriggerFirstReachLastLevelAttackPoint(lastAttackingBunker);
        }

        this.isEnterMoveStart = false;

        if (null != On_UnitMoveEnd)
        {
            this.On_UnitMoveEnd(this.gameObject, newAttackBunker);
        }
		// Arriving restarts the assault cycle and resets the active assault flag, so the next
		// assault period counts from reaching the bunker.
		if (eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault] != null) {
			eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_CycleAssault].RestartTimer ();
			if (eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_ActiveAssault] != null) {
				eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_ActiveAssault].Reset ();
			}
		}

        return true;
    }

    /// <summary>
    /// Sends FirstReachLastAttackPointLevel to the event manager the first time the unit stands on
    /// a last-level position. A spawn point with no attack points counts as last level straight
    /// away. It does nothing once the flag is set or without a spawn point.
    /// </summary>
    public void CheckTriggerFirstReachLastLevelAttackPoint(GameObject curStayBunker)
    {
        if (hasReachLastLevelAttackPoint)
        {
            return;
        }

        bool isLastLevel = false;

        if (null != spawnPos)
        {
            FSpawnPoint sp = spawnPos.GetComponent<FSpawnPoint>();
            if (null != sp)
            {
                bool bCheckLastLevel = false;
                if (sp.HasAttackPoint() == false)
                {
                    bCheckLastLevel = true;
                }
                else if (null != curStayBunker)
                {
                    int level, index;
                    if (sp.FindAttackPointLevel(curStayBunker, out level, out index, out isLastLevel) == true && isLastLevel == true)
                    {
                        bCheckLastLevel = true;
                    }
                }

                if (bCheckLastLevel == true)
                {
                    hasReachLastLevelAttackPoint = true;
                    if (null != AIEventManager)
                    {
                        //向自己报告，这是不标准的
                        AIEventManager.OnTriggerFKEvent(fkEventType.FirstReachLastAttackPointLevel, null, false, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Base hook that does nothing and returns false.
    /// </summary>
    public virtual bool OnMoveUpdate()
    {
        return false;
    }



    /// <summary>
    /// Aborts the move in progress and releases the destination and, if given, apObj. Both objects
    /// must carry FAIAttackPosition directly, because Clear is called on the result without a null
    /// check. Returns false when no move is running.
    /// </summary>
    public virtual bool OnCancelMove(GameObject apObj = null)
    {
        if (!isEnterMoveStart)
        {
            return false;
        }

        if (curMoveToBunker != null)
        {
            FAIAttackPosition ap = curMoveToBunker.GetComponent<FAIAttackPosition>();
            ap.Clear();
            curMoveToBunker = null;
        }

        if (apObj != null)
        {
            FAIAttackPosition ap = apObj.GetComponent<FAIAttackPosition>();
            ap.Clear();
        }

        this.isEnterMoveStart = false;

        return true;
    }

    /// <summary>
    /// Drops everything tied to the previous behavior before a new one starts: animator parameters,
    /// the current position, both bunkers, the move flag, and a running nav agent, which is stopped
    /// and disabled.
    /// </summary>
    public virtual void OnChangeBehavior()
    {
        ResetAnimParams();

        if (currentAttackPosition != null)
        {
            currentAttackPosition.Leave(gameObject);
            currentAttackPosition = null;
        }

        if (curMoveToBunker != null)
        {
            FAIAttackPosition ap = curMoveToBunker.GetComponentInChildren<FAIAttackPosition>();
            if (ap != null)
            {
                ap.Clear();
            }
            curMoveToBunker = null;
        }

        if (curAttackingBunker != null)
        {
            FAIAttackPosition ap = curAttackingBunker.GetComponentInChildren<FAIAttackPosition>();
            if (ap != null)
            {
                ap.Clear();
            }
            curAttackingBunker = null;
        }

        if (null != myNavMeshAgent && myNavMeshAgent.enabled)
        {
            myNavMeshAgent.Stop();
            myNavMeshAgent.enabled = false;
        }

        this.isEnterMoveStart = false;
    }

    /// <summary>
    /// True when the animator's ShotType matches the shooting pose for the current position: 0 with
    /// no pose, 2 at Crouch_L, 1 at Crouch_R. Any other pose, or no position, returns false.
    /// </summary>
    public virtual bool NeedCheckAttackable()
    {
        if (null != currentAttackPosition)
        {
            int shotType = myAnimator.GetInteger("ShotType");
            switch (currentAttackPosition.attackPoseType)
            {
                case EAttackPoseType.EAttackPoseType_None:
                    return shotType == 0;
                case EAttackPoseType.EAttackPoseType_Crouch_L:
                    return shotType == 2;
                case EAttackPoseType.EAttackPoseType_Crouch_R:
                    return shotType == 1;
                default:
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// Casts a horizontal ray from the weapon's fire socket toward the target. A direct hit, a
    /// miss, or a hit on something neutral or hostile counts as attackable. A hit on a teammate's
    /// fractured chunk or controller blocks. A hit on the floor layer blocks and adds one to
    /// errorToSuicideCount.
    /// </summary>
    public bool CanTargetAttackable(GameObject target)
    {
        if (null == target)
        {
            return false;
        }

        if (null != myWeaponManager && null != myWeaponManager.currentWeapon)
        {
            Transform tr = myWeaponManager.currentWeapon.fireSocket;
            if (null != tr)
            {
                Ray ray = new Ray();
                Vector3 dir = target.transform.position - tr.position;
                // The vertical part is removed, so height differences do not tilt the ray.
                dir.y = 0;
                ray.direction = Vector3.Normalize(dir);
                ray.origin = tr.position;

                RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.gameObject == target)
                    {
                        return true;
                    }
                    else
                    {
                        LayerMask layerPrefab = hit.transform.gameObject.layer;
                        if (layerPrefab != LayerMask.NameToLayer("floor"))
                        {
                            FFracturedChunk fracturedChunk = hit.transform.gameObject.GetComponent<FFracturedChunk>();
                            if (null != fracturedChunk)
                            {
                                if (fracturedChunk.GetTeamNum() == myPawn.teamNum)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                FController fController = hit.transform.gameObject.GetComponent<FController>();
                                if (null != fController && fController.MyPawn.teamNum == myPawn.teamNum)
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // Each floor hit counts toward the suicide limit checked in Update.
                            errorToSuicideCount++;
                            return false;
                        }
                    }
                }
            }
            
        }

        // Returns true without any ray when there is no weapon or fire socket.
        return true;
    }

    /// <summary>
    /// Returns None when the unit is not at a position.
    /// </summary>
    public virtual EAttackPoseType GetCurAttackPosPose()
    {
        if (null != currentAttackPosition)
        {
            return currentAttackPosition.attackPoseType;
        }

        return EAttackPoseType.EAttackPoseType_None;
    }

    /// <summary>
    /// Clears the fighting and shot type parameters; the pose argument is not used.
    /// </summary>
    public bool StopShootingPose(EAttackPoseType curPoseType)
    {
        myAnimator.SetBool("beFighting", false);
        myAnimator.SetInteger("ShotType", 0);

        return true;
    }

    /// <summary>
    /// Tells which side of the position the target is on, working on the ground plane. A null
    /// target or position counts as right.
    /// </summary>
    public bool IsTargetInRight(GameObject target, FAIAttackPosition selfAttackPos)
    {
        if (null == selfAttackPos || null == target)
        {
            return true;
        }

        bool isTargetInRight = false;

        // 计算目标在bunker左边还是右边; 值致大于0,在右边, 小于0,在左边 
        Vector3 bunkerForward = selfAttackPos.transform.forward;
        // (forward.z, -forward.x) is the position's forward turned a quarter turn on the ground
        // plane. For example, forward (0, 0, 1) gives right (1, 0), that is +x.
        Vector2 bunkerRight = Vector2.zero;
        bunkerRight.x = bunkerForward.z;
        bunkerRight.y = -bunkerForward.x;

        Vector3 selfToTargetDir = target.transform.position - transform.position;
        Vector2 inputDir = Vector2.zero;
        // 降位成2D
        inputDir.x = selfToTargetDir.x;
        inputDir.y = selfToTargetDir.z;

        // A positive dot product puts the target on the right; zero counts as left.
        float fDot = Vector2.Dot(bunkerRight, inputDir);
        if (fDot > 0)
        {
            isTargetInRight = true;
        }
        else
        {
            isTargetInRight = false;
        }

        return isTargetInRight;
    }

    /// <summary>
    /// Sets HidingPosture and ShotType from the position's pose and the target's side, then sets
    /// the weapon hand and beFighting. With forceStand, every pose shoots with ShotType 1. Left
    /// poses use 2 for a target on the right; right poses use 3 for a target on the left; otherwise
    /// 1. The return value is always true.
    /// </summary>
    public bool ChooseShootingPose(EAttackPoseType poseType, bool targetInRight, bool forceStand)
    {
        myAnimator.SetInteger("HidingPosture", (int)poseType);

        switch (poseType)
        {
            case EAttackPoseType.EAttackPoseType_None:
                {
                    if (!forceStand)
                    {
                        if (isForceCrouch)
                        {
                            myAnimator.SetInteger("ShotType", 0);
                        }
                        else if (isForceStand)
                        {
                            myAnimator.SetInteger("ShotType", 1);
                        }
                        else
                        {
                            // The integer overload of Random.Range excludes the upper bound, so
                            // this is 0 or 1 with even odds.
                            myAnimator.SetInteger("ShotType", UnityEngine.Random.Range(0, 2));
                        }
                    }
                    else
                    {
                     myAnimator.SetInteger("ShotType", 1);
                    }
                }
                break;
            case EAttackPoseType.EAttackPoseType_Crouch_L:
            case EAttackPoseType.EAttackPoseType_Stand_L:
                {
                    if (!forceStand && targetInRight)
                    {
                        myAnimator.SetInteger("ShotType", 2);
                    }
                    else
                    {
                        myAnimator.SetInteger("ShotType", 1);
                    }
                }
                break;
            case EAttackPoseType.EAttackPoseType_Crouch_R:
            case EAttackPoseType.EAttackPoseType_Stand_R:
                {
                    if (!forceStand && !targetInRight)
                    {
                        myAnimator.SetInteger("ShotType", 3);
                    }
                    else
                    {
                        myAnimator.SetInteger("ShotType", 1);
                    }
                }
                break;
            case EAttackPoseType.EAttackPoseType_Stand_Shoot:
                {
                    myAnimator.SetInteger("ShotType", 1);
                }
                break;
        }

        UpdateWeaponHand(ECheckWeaponHandType.ECheckWeaponHandType_StartShooting, poseType);
        myAnimator.SetBool("beFighting", true);

        return true;
    }

    /// <summary>
    /// These hooks do nothing in the base controller and always return true.
    /// </summary>
    public virtual bool OnPauseBehavior(GameObject sender)
    {
        return true;
    }

    public virtual bool OnResumeBehavior(GameObject sender)
    {
        return true;
    }

    public virtual bool OnStartTimer(GameObject sender, float duration)
    {
        return true;
    }

    public virtual bool OnMovePathStart(bool attackMove, FPawn target)
    {
        return true;
    }

    public virtual bool OnMovePathEnd(GameObject sender)
    {
        return true;
    }

    public virtual bool OnMovePosStart(Vector3 pos, int attackPointID, bool attackMove, FPawn target)
    {
        return true;
    }

    public virtual bool OnMovePosEnd(Vector3 pos, int attackPointID)
    {
        return true;
    }

    public virtual bool OnEnterWayPoint(GameObject sender)
    {
        return true;
    }

    public virtual bool OnPlayAudioClip(GameObject sender)
    {
        return true;
    }

    /// <summary>
    /// The first configured skill type, set by OnFirstEnterBunker. It chooses the action in the
    /// NotifyUseSkill camera stage.
    /// </summary>
    private int skillType = (int)EBotSkillType.EBotSkillType_SingleShoot;
    public int SkillType
    {
        get { return skillType; }
    }

    /// <summary>
    /// showCameraTime is the length of the camera stage. skillDuration is the wait returned by the
    /// skill, used by WaitSkillFinish.
    /// </summary>
    private float showCameraTime = 0.0f;
    private float showCameraStageStartTime = 0.0f;
    private float skillDuration = 1.0f;

    protected EAIShowCameraStage showCameraStage = EAIShowCameraStage.EAIShowCameraStage_None;
    /// <summary>
    /// Records when the new stage starts, so each stage can measure how long it has run; asking for
    /// the same stage keeps the start time.
    /// </summary>
    private void SwitchNextShowCameraStage(EAIShowCameraStage newStage)
    {
        if (showCameraStage == newStage)
        {
            return;
        }

        showCameraStage = newStage;
        showCameraStageStartTime = Time.time;
    }

    /// <summary>
    /// Runs the stage sequence started by OnFirstEnterBunker while the tree is paused: show the
    /// camera, use skill 0, wait for it, then re-enable the tree. Update calls it every frame.
    /// </summary>
    private void Update_ShowCamera()
    {
        switch (showCameraStage)
        {
            case EAIShowCameraStage.EAIShowCameraStage_None:
                break;
            case EAIShowCameraStage.EAIShowCameraStage_ShowCamera:
                {
                    if (Time.time - showCameraStageStartTime > showCameraTime)
                    {
                        SwitchNextShowCameraStage(EAIShowCameraStage.EAIShowCameraStage_NotifyUseSkill);
                    }
                }
                break;
            // Each frame in this stage tries to use skill 0 when it is ready. Grenade, medic-kit
            // and poison-ball skills aim at the player's current bunker and move on to
            // WaitSkillFinish; auto-fire and rocket skills change state without advancing the
            // stage.
            case EAIShowCameraStage.EAIShowCameraStage_NotifyUseSkill:
                {
                    FPlayerController playerCtrl = null;
                    switch (skillType)
                    {
                        case (int)EBotSkillType.EBotSkillType_SingleShoot:
                            {
                            }
                            break;
                        case (int)EBotSkillType.EBotSkillType_ThrowGrenade:
                        case (int)EBotSkillType.EBotSkillType_ThrowMedicKit:
                            {
                                if (CanUseSkillByIndex((int)EWeaponSkillIndex.EWeaponSkillIndex_0))
                                {
                                    playerCtrl = playerObj.GetComponent<FPlayerController>();
                                    skillDuration = UseSkillByIndex((int)EWeaponSkillIndex.EWeaponSkillIndex_0, playerCtrl.CurBunker.gameObject);

                                    SwitchState(EAIState.AIState_Throwing);
                                    SwitchNextShowCameraStage(EAIShowCameraStage.EAIShowCameraStage_WaitSkillFinish);
                                }
                            }
                            break;
                        case (int)EBotSkillType.EBotSkillType_AutoFire:
                            {
                                if (CanUseSkillByIndex((int)EWeaponSkillIndex.EWeaponSkillIndex_0))
                                {
                                    SwitchState(EAIState.AIState_Hiding);

                                    skillDuration = UseSkillByIndex((int)EWeaponSkillIndex.EWeaponSkillIndex_0);
                                }
                            }
                            break;
                        case (int)EBotSkillType.EBotSkillType_LauchRocket:
                            {
                                if (CanUseSkillByIndex((int)EWeaponSkillIndex.EWeaponSkillIndex_0))
                                {
                                    playerCtrl = playerObj.GetComponent<FPlayerController>();
                                    skillDuration = UseSkillByIndex((int)EWeaponSkillIndex.EWeaponSkillIndex_0, playerCtrl.CurBunker.gameObject);

                                    SwitchState(EAIState.AIState_LaunchRocket);
                                }
                            }
                            break;
                        case (int)EBotSkillType.EBotSkillType_ThrowPoisonBall:
                            {
                                if (CanUseSkillByIndex((int)EWeaponSkillIndex.EWeaponSkillIndex_0))
                                {
                                    playerCtrl = playerObj.GetComponent<FPlayerController>();
                                    skillDuration = UseSkillByIndex((int)EWeaponSkillIndex.EWeaponSkillIndex_0, playerCtrl.CurBunker.gameObject);

                                    SwitchState(EAIState.AIState_CallAircraft);
                                    SwitchNextShowCameraStage(EAIShowCameraStage.EAIShowCameraStage_WaitSkillFinish);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            // Waits for the duration returned by the skill before finishing.
            case EAIShowCameraStage.EAIShowCameraStage_WaitSkillFinish:
                {
                    if (Time.time - showCameraStageStartTime > skillDuration)
                    {
                        SwitchNextShowCameraStage(EAIShowCameraStage.EAIShowCameraStage_Finish);
                    }
                }
                break;
            // Re-enables the tree that OnFirstEnterBunker disabled and returns the stage machine
            // to None.
            case EAIShowCameraStage.EAIShowCameraStage_Finish:
                {
                    if (curBt != null && !curBt.enabled)
                    {
                        curBt.enabled = true;
                        curBt.EnableBehavior();
                    }

                    showCameraStage = EAIShowCameraStage.EAIShowCameraStage_None;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called on the first bunker reached after a spawn. It records the first configured skill type
    /// and, when the soldier config asks for the camera, pauses the tree and starts the show-camera
    /// stages. It always returns true.
    /// </summary>
    public virtual bool OnFirstEnterBunker(GameObject bunker)
    {
        if (null != MySoldierBase)
        {
            if (MySoldierBase.astSkills.Length > 0)
            {
                skillType = MySoldierBase.astSkills[0].iSkillType;
            }

            if (MySoldierBase.iIsShowCamera == 1)
            {
                showCameraTime = MySoldierBase.fShowCameraTime;
                if (curBt != null && curBt.enabled)
                {
                    curBt.DisableBehavior(true);
                    curBt.enabled = false;
                }

                SwitchNextShowCameraStage(EAIShowCameraStage.EAIShowCameraStage_ShowCamera);                
            }
        }

        return true;
    }

    /// <summary>
    /// Reload clears beFighting. NotifyFinishReload sets it again only for combat states. A dead
    /// pawn ignores both.
    /// </summary>
    public override void NotifyStartReload(FWeapon weapon)
    {
        if (myPawn.isDead)
        {
            return;
        }
        myAnimator.SetBool("bReload", true);
        myAnimator.SetBool("beFighting", false);
    }
    public override void NotifyFinishReload(FWeapon weapon)
    {
        if (myPawn.isDead)
        {
            return;
        }

        myAnimator.SetBool("bReload", false);
        if (myState == EAIState.AIState_Detecting ||
            myState == EAIState.AIState_Aiming ||
            myState == EAIState.AIState_Shooting ||
            myState == EAIState.AIState_AttackMove)
        {
            myAnimator.SetBool("beFighting", true);
        }
    }

    /// <summary>
    /// Raises the flag for the bot's current skill, aimed at the player for 5 seconds. An active
    /// use also restarts the cycle-skill timer. A passive use raises grenade and rocket flags only
    /// when the config helper allows it. Auto-fire does nothing, and non-bot pawns are ignored.
    /// </summary>
    public void UseSkillToPlayer(bool isActiveUse)
    {
        if (isActiveUse)
        {
            EventFlagTimer evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill];
            evTimer.RestartTimer();
        }

        FBotPawn botPawn = myPawn as FBotPawn;
        if (null != botPawn)
        {
            EventFlagTimer evTimer = null;
            float autoCloseTime = 5;
            switch (botPawn.curSkillType)
            {
                case (int)EBotSkillType.EBotSkillType_SingleShoot:
                case (int)EBotSkillType.EBotSkillType_ThrowPoisonBall:
				{
						evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveUseSkill];
					evTimer.FlagValue = true;
					evTimer.Duration = autoCloseTime;
						evTimer.Target = playerObj;
					}
					break;
                case (int)EBotSkillType.EBotSkillType_ThrowGrenade:
                    {
                        if (isActiveUse || (!isActiveUse && null != aiConfigHelper && aiConfigHelper.CanThrowGrenade()))
                        {
                            evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveThrowGrenade];
                            evTimer.FlagValue = true;
                            evTimer.Duration = autoCloseTime;
                            evTimer.Target = playerObj;
                        }
                    }
                    break;
                case (int)EBotSkillType.EBotSkillType_AutoFire:
                    break;
                case (int)EBotSkillType.EBotSkillType_LauchRocket:
                    {
                        if (isActiveUse || (!isActiveUse && null != aiConfigHelper && aiConfigHelper.CanLanuchRocket()))
                        {
                            evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveLaunchRocket];
                            evTimer.FlagValue = true;
                            evTimer.Duration = autoCloseTime;
                            evTimer.Target = playerObj;
                        }
                    }
                    break;
                case (int)EBotSkillType.EBotSkillType_LauchDoubleRocket:
				{
                        if (isActiveUse || (!isActiveUse && null != aiConfigHelper && aiConfigHelper.CanLanuchRocket()))
                        {
                            evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveLaunchDoubleRocket];
                            evTimer.FlagValue = true;
                            evTimer.Duration = autoCloseTime;
                            evTimer.Target = playerObj;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }

	/// <summary>
	/// The crouch timer asks for an active use, so the player crouching too long always triggers a
	/// skill.
	/// </summary>
	public void OnTimerOver_PlayerCrouching()
	{
		UseSkillToPlayer (true);
	}

	/// <summary>
	/// The repeating cycle timer asks for a passive use, which the config helper can refuse.
	/// </summary>
	public void OnTimerOver_CycleUseSkill()
	{		
		UseSkillToPlayer (false);
	}

	/// <summary>
	/// When the helper allows a bunker seek, it raises the active assault flag for 3 seconds with
	/// no target.
	/// </summary>
	public void OnTimerOver_Assault()
	{
		if (null != aiConfigHelper && aiConfigHelper.CanSeekAttackBunker()) {
			EventFlagTimer evTimer = eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_ActiveAssault];
			evTimer.FlagValue = true;
			evTimer.Duration = 3.0f;
			evTimer.Target = null;
		}
	}

	/// <summary>
	/// The Notify_ methods raise one response flag for 3 seconds aimed at the given target, always
	/// returning true.
	/// </summary>
	public virtual bool Notify_Cure(GameObject target)
	{
		EventFlagTimer evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlater_ActiveThrowMedicKit];
		evTimer.FlagValue = true;
		evTimer.Duration = 3.0f;
		evTimer.Target = target;
		return true;
	}

	public virtual bool Notify_Shoot(GameObject target)
    {
        EventFlagTimer evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveShooting];
        evTimer.FlagValue = true;
        evTimer.Duration = 3.0f;
        evTimer.Target = target;
        return true;
    }

	public virtual bool Notify_ThrowGrenade(GameObject target)
    {
        EventFlagTimer evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveThrowGrenade];
        evTimer.FlagValue = true;
        evTimer.Duration = 3.0f;
        evTimer.Target = target;
        return true;
    }

    public virtual bool Notify_LanuchRocket(GameObject target)
    {
        EventFlagTimer evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveLaunchRocket];
        evTimer.FlagValue = true;
        evTimer.Duration = 3.0f;
        evTimer.Target = target;
        return true;
    }

    public virtual bool Notify_LanuchDoubleRocket(GameObject target)
    {
        EventFlagTimer evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveLaunchDoubleRocket];
        evTimer.FlagValue = true;
        evTimer.Duration = 3.0f;
        evTimer.Target = target;
        return true;
    }

    public virtual bool Notify_Assault(GameObject target)
	{
		EventFlagTimer evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveAssault];
		evTimer.FlagValue = true;
		evTimer.Duration = 3.0f;
		evTimer.Target = target;
		return true;
	}

	/// <summary>
	/// Turns a generic skill request into the matching notify call for the bot's skill type; poison
	/// balls use the shooting flag. Returns false for non-bot pawns and unknown types; auto-fire
	/// returns true without raising anything.
	/// </summary>
	public virtual bool Notify_UseSkill(GameObject target)
    {
        FBotPawn botPawn = myPawn as FBotPawn;
        if (null != botPawn)
        {
            switch (botPawn.curSkillType)
            {
                case (int)EBotSkillType.EBotSkillType_SingleShoot:
                    {
                        Notify_Shoot(target);
                    }
                    break;
                case (int)EBotSkillType.EBotSkillType_ThrowGrenade:
                    {
                        Notify_ThrowGrenade(target);
                    }
                    break;
                case (int)EBotSkillType.EBotSkillType_AutoFire:
                    break;
                case (int)EBotSkillType.EBotSkillType_LauchRocket:
                    {
                        Notify_LanuchRocket(target);
                    }
                    break;
                case (int)EBotSkillType.EBotSkillType_ThrowPoisonBall:
				{
					Notify_Shoot (target);
				}
				break;
                default:
                    return false;
            }
        }
        else
        {
            return false;
        }
        return true;
    }

	/// <summary>
	/// Returns false when there is no config helper, that is when Init ran without aiConfig.
	/// </summary>
	public override bool CanSeekAttackBunker()
	{
        if (null != aiConfigHelper)
        {
            return aiConfigHelper.CanSeekAttackBunker();
        }

        return false;
	}

	/// <summary>
	/// The helper is told before the throw or launch, so its own limits see the use first.
	/// aiConfigHelper must exist here.
	/// </summary>
	public override float ThrowGrenade(GameObject targetObj )
	{
		aiConfigHelper.OnThrowGrenade ();
		return base.ThrowGrenade(targetObj);
	}
	public override float LaunchRocket(GameObject targetObj )
	{
		aiConfigHelper.OnLanuchRocket ();
		return base.LaunchRocket(targetObj);
	}

	public override float ThrowMedicKit(GameObject targetObj)
	{
		return base.ThrowMedicKit(targetObj);
	}

	/// <summary>
	/// A taunt forces active shooting at the taunter for 10 seconds; a null target is refused.
	/// </summary>
	public override bool OnTauntOn(GameObject target)
	{
		if(target != null){
			EventFlagTimer evTimer = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveShooting];
			evTimer.FlagValue = true;
			evTimer.Duration = 10.0f;
			evTimer.Target = target;
			return true;
		}
		return false;
	}

	public override bool OnTauntOff(GameObject target)
	{
		return true;
	}

    #region FAIController数量管理
    /// <summary>
    /// Counts units created by this controller; OnUnitDied decrements it with no lower bound.
    /// </summary>
    public int CreatedUnitNum { get { return _createdUnitNum; } set { _createdUnitNum = value; } }
    private int _createdUnitNum = 0;

    public void OnUnitDied(FPawn createdPawn)
    {
        _createdUnitNum--;
    }
    #endregion

    public virtual bool MoveToAttackPos(GameObject ap)
    {
        return false;
    }

    #region 射击范围判定用
    /// <summary>
    /// Returns 0 when either the soldier config or the weapon attributes are missing; otherwise the
    /// weapon's minimum hurt range.
    /// </summary>
    public virtual float GetCurWeaponRange() 
    {
		return MySoldierBase == null? 0: MyWeaponBaseAttr == null? 0: MyWeaponBaseAttr.fWeaponMinHurtRange; 
    }
    #endregion

	public virtual void NextWeapon() 
	{
		if (null != myWeaponManager)
		{
			myWeaponManager.NextWeapon();
		}
	}

    /// <summary>
    /// Defaults that subclasses override: every weapon is right, the enemy is never low on health,
    /// and the unit is never forced to stand.
    /// </summary>
    public virtual bool IsEquipedRightWeapon() { return true; }

    public virtual bool IsEnemyLowHealth() { return false; }

    public virtual bool IsForceStand() { return false; }

    #region 内部Data

    private float curRunningStateDuration = 0;

    #endregion

    #region 被攻击时动作表现相关

    public virtual bool NeedReloadWhenAttack()
    {
        return false;
    }

    /// <summary>
    /// Ignored in a vehicle. Damage builds up until it exceeds 30 percent of max health. Then, if
    /// the current state has run for over 0.5 s and no hurt animation is playing, there is a 25
    /// percent chance of a hurt interruption. A short hit shake also plays if one is not already
    /// playing.
    /// </summary>
    public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        if (onVehicle)
        {
            return;
        }

        curTotalHurtWhenAnim += damage;

        // For example, with max health 200 the threshold is 60, so three hits of 25 (total 75) can
        // trigger it.
        float triggerHurtTotalValue = myPawn.maxHealth * 0.3f;

        //是否打断动作
        if (CurRunningStateDuration > 0.5f && !isPlayingHurtAnim 
            && curTotalHurtWhenAnim > triggerHurtTotalValue
            )
        {
            float randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
            if (randomValue < 0.25f)
            {
                EnterHurtState();
            }
        }
        //是否摇摆
        if (!isPlayingHurtShake)
        {
            EnterHurtShake();
        }
    }

    /// <summary>
    /// 进入受击晃动状态
    /// </summary>
    public virtual void EnterHurtShake()
    {
        // The shake ends 0.5 seconds later through LeaveHurtShake.
        if (null != myAnimator)
        {
        myAnimator.SetBool("isHit", true);
        }
        isPlayingHurtShake = true;

        Invoke("LeaveHurtShake", 0.5f);
    }

    /// <summary>
    /// 离开受击晃动状态
    /// </summary>
    public virtual void LeaveHurtShake()
    {
        if (null != myAnimator)
        {
        myAnimator.SetBool("isHit", false);
        }
        isPlayingHurtShake = false;
    }


    /// <summary>
    /// 进入受击打断状态
    /// </summary>
    public virtual void EnterHurtState()
    {
        // A unit that cannot enter the hurt state keeps its accumulated damage, because the reset
        // below is skipped.
        if (false == CanInHurtState)
        {
            return;
        }

        // The AI is off for hurtAnimDuration seconds. HurtType is 0 or 1 at random, and layers 1
        // and 2 are set to zero weight so the base layer plays the hurt clip alone. Exceptions
        // from the weights are logged.
        DisableAI();
        curTotalHurtWhenAnim = 0;
        isPlayingHurtAnim = true;

        if (null != myAnimator)
        {
        myAnimator.SetBool("IsHurt", true);
        myAnimator.SetInteger("HurtType", UnityEngine.Random.Range(0, 2));
            try
            {
                if (myAnimator.layerCount >= 2)
                {
                    myAnimator.SetLayerWeight(1, 0);
                    myAnimator.SetLayerWeight(2, 0);
                }
            }
            catch (System.Exception ex)
            {
                int monsterID = MyPawn != null ? MyPawn.npcResId : -1;
                   FFileLogger.Log("SetLayerWeight exception: " + ex.Message + " npcId:" + monsterID + " name:" + gameObject.name);
            }
        }

        Invoke("LeaveHurtState", hurtAnimDuration);
    }

    /// <summary>
    /// 离开受击打断状态
    /// </summary>
    public virtual void LeaveHurtState()
    {
        // Turns the AI back on, which does nothing during a timed pause, and restores the layer
        // weights set to zero by EnterHurtState.
        EnableAI();
        isPlayingHurtAnim = false;

        if (null != myAnimator)
        {
            try
            {
            if (myAnimator.layerCount >= 2)
            {
                myAnimator.SetLayerWeight(1, 1);
                myAnimator.SetLayerWeight(2, 1);
            }
            }
            catch (System.Exception ex)
            {
                int monsterID = MyPawn != null ? MyPawn.npcResId : -1;
                   FFileLogger.Log("SetLayerWeight exception: " + ex.Message + " npcId:" + monsterID + " name:" + gameObject.name);
        }
        myAnimator.SetBool("IsHurt", false);
    }
    }
    #endregion

    #region AIState管理
    /// <summary>
    /// Seconds spent in the current state. EnterAIState sets it to zero and Update_CurRunningState
    /// adds to it each frame.
    /// </summary>
    public float CurRunningStateDuration
    {
        get { return curRunningStateDuration; }
        set { curRunningStateDuration = value; }
    }

    /// <summary>
    /// Called by every write to myState.
    /// </summary>
    public virtual void EnterAIState(EAIState newState)
    {
        CurRunningStateDuration = 0;
    }

    public void Update_CurRunningState()
    {
        CurRunningStateDuration += Time.deltaTime;
    }

    public virtual void LeaveAIState(EAIState oldState)
    {
        return;
    }
    #endregion

    /// <summary>
    /// Returns 1 without a soldier config.
    /// </summary>
    public override float GetHateValue4Mercenary()
    {
        if (null != MySoldierBase)
        {
            return MySoldierBase.fHateValue4Mercenary;
        }
        return 1.0f;
    }

    public override bool IsShowBlindEffect()
    {
        return true;
    }

    public override bool CanUseSkillByIndex(int skillIndex)
    {
        return base.CanUseSkillByIndex(skillIndex);
    }

    /// <summary>
    /// Uses a skill by id for a simulated player. It logs and returns when the weapon manager is
    /// missing; SimPlayerConfirmSkill and SimPlayerUseSkillEnd expect one to exist.
    /// </summary>
    public void SimPlayerUseSkillById(int skillId, GameObject target, Vector3 destPosition)
    {
        if (null == myWeaponManager)
        {
			FFileLogger.Log("FAIController::SimPlayerUseSkillById\tnull == myWeaponManager, not init weaponmanager");
            return;
        }

        myWeaponManager.UseSkillById(skillId, target, myAnimator, destPosition, false);
    }

    /// <summary>
    /// Passed on only while the weapon manager reports a skill in progress.
    /// </summary>
    public void SimPlayerConfirmSkill(Vector3 skillPoint, short skillParse)
    {
        if (myWeaponManager.IsInSkillState())
        {
            myWeaponManager.SimPlayerConfirmSkill(skillPoint, skillParse);
        }
    }

    public void SimPlayerUseSkillEnd(int skillId)
    {
        myWeaponManager.StopSkillById(skillId, false);
    }

	/// <summary>
	/// For a boss pawn that has a death close-up cutscene, fires the boss end-cutscene event with
	/// the pawn id. Other pawns do nothing. PlaySpawnAnim calls it once the pawn is ready.
	/// </summary>
	void CheckEndCutscenes(){
		if(this.myPawn == null || cutscenes == null){
			return;
		}
		for(int i = 0;i < this.myPawn.flags.Length;i++){
			if(myPawn.flags[i] == EFlagType.EFlagType_Boss){
				for(int j = 0;j < this.cutscenes.Length;j++){
					if(cutscenes [j].levelCutsceneType == ELevelCutsceneType.ELevelCutsceneType_DeadCloseUp){
						FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_BOSS_END_CUTSCENE, this.myPawn.PawnID, null);
						break;
					}
				}
				break;
			}
		}
	}

    /// <summary>
    /// Judged from the animator's MoveSpeed, which is false without an animator.
    /// </summary>
    public bool IsMoving()
    {
        return myAnimator != null && myAnimator.GetFloat("MoveSpeed") > 0;
    }

    /// <summary>
    /// Returns the tree registered for the group, or null.
    /// </summary>
    public override BehaviorTree GetBehavior(int groupId)
    {
        BehaviorTree result = null;

        if (baseBehaviorTreeGroup.TryGetValue(groupId, out result))
        {
            return result;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Swaps the running tree: the current one is turned off, the chosen group becomes curBt, and
    /// it is turned on. An unknown index is logged and nothing changes. With an event manager
    /// present, EnableAI sets curBt to null again.
    /// </summary>
    public void ChangeToBeviortreeByIndex(int index)
    {
        if (!baseBehaviorTreeGroup.ContainsKey(index))
        {
            FDebug.LogError("don't Contain BehaviorTree In ChangeTobeviorTreeByIndex the Index is " + index.ToString());
            return;
        }
        DisableAI();
        curBt = baseBehaviorTreeGroup[index];
        EnableAI();
    }

    /// <summary>
    /// State for the stuck check in CheckLockSpawn. It measures how long a moving unit has been
    /// away from any bunker and whether it has stayed in one spot.
    /// </summary>
    private bool needCheckLock = true;
    private bool isOnAttackPoint = false;
    private float checkStartTime = 0.0f;
    private float maxStayTime = 20.0f;
    private bool hasBlocked = false;
    private float blockDeltaTime = 0.0f;
    private Vector3 blockStartPos = new Vector3();

    /// <summary>
    /// Restarts the stuck check from the unit's current position and time. maxStayTime is scaled by
    /// move speed.
    /// </summary>
    private void LockCheckReset()
    {
        isOnAttackPoint = false;
        hasBlocked = false;
        checkStartTime = Time.time;

        if (null != MySoldierBase)
        {
            float moveSpeed = MySoldierBase.fMoveSpeed;
            if (moveSpeed > 0.0f)
            {
                // Slower units are allowed longer; for example a speed of 2 gives 20 × 4 / 2 = 40
                // s and a speed of 4 gives 20 s. A speed of 0 or less keeps the previous value.
                maxStayTime = 20.0f * (4F / moveSpeed);
            }
        }
        blockDeltaTime = 0.0f;
        blockStartPos = transform.position;

        needCheckLock = true;
    }

    /// <summary>
    /// Only in standalone PVE, for living non-boss bots not driven by FNetController. A unit away
    /// from a bunker longer than maxStayTime is marked as blocked. If it then moves less than 0.1
    /// units in the next 2 seconds, its AI state is logged and the pawn disappears.
    /// </summary>
    protected virtual void CheckLockSpawn()
    {
        if (!FGlobalMiscData.Instance.IsStandalonePVEMode())
        {
            return;
        }

        if (null == MyPawn || MyPawn.isDead || !(MyPawn is FBotPawn))
        {
            return;
        }

        if (this is FNetController)
        {
            return;
        }

        if (MyPawn.IsBoss())
        {
            return;
        }

        // A unit standing still restarts the clock, so only moving units can be judged stuck.
        if (GetMoveSpeed() <= 0.1f)
        {
            checkStartTime = Time.time;
            return;
        }

        if (needCheckLock == false)
        {
            return;
        }

        // The timing applies only while the unit holds no bunker; holding one keeps resetting the
        // clock.
        if (null == curAttackingBunker)
        {
            if (hasBlocked)
            {
                blockDeltaTime += Time.deltaTime;
                if (blockDeltaTime >= 2.0f)
                {
                    // A squared distance below 0.01 means it moved less than 0.1 units in the
                    // 2-second window.
                    if (Vector3.SqrMagnitude(transform.position - blockStartPos) < 0.01f)
                    {
                        needCheckLock = false;

                        string log = "[#### unit blocked]";
                        if (null == curBt)
                        {
                            log += "\nthis.curBt == null";
                        }
                        else if (null == MyPawn)
                        {
                            log += "\nthis.MyPawn == null";
                        }
                        else if (null == myNavMeshAgent)
                        {
                            log += "\nthis.myNavMeshAgent == null";
                        }
                        else if (null == curBt.GetBehaviorSource())
                        {
                            log += "\nthis.curBt.GetBehaviorSource() == null";
                        }
                        else if (null == BehaviorManager.instance)
                        {
                            log += "\nBehaviorManager.instance == null";
                        }
                        else
                        {
                            List<SharedVariable> variableList = curBt.GetBehaviorSource().Variables;
                            Behavior behavior = curBt;

                            Task curRunningTask = BehaviorManager.instance.RunningTaskAtStackIndex(behavior, 0);
                            if (null == curRunningTask)
                            {
                                log += "\ncurRunningTask == null";
                            }
                            else
                            {
                                log += "\nResource id:" + MyPawn.npcResId
                                    + "\nHealth id:" + MyPawn.Health
                                    + "\nLocation(x,y,x):" + transform.position
                                    + "\nAIController.MyState:" + this.MyState
                                    + "\nNavMeshAgent.enabled:" + myNavMeshAgent.enabled
                                    + "\nCurRunningTask.ID:" + curRunningTask.ID
                                    + "\nCurRunningTask.GetType:" + curRunningTask.GetType().Name;

                                for (int i = 0; i < variableList.Count; ++i)
                                {
                                    log += "\nFPawn variable in:" + i
                                        + ",name:" + variableList[i].Name
                                        + ",type:,value:" + variableList[i].GetValue();
                                }
                            }
                        }
                        log += "\nmaxStayTime:" + maxStayTime;
                        FFileLogger.LogError(log);
                        // needCheckLock is already false, so the check will not run again for this
                        // unit until LockCheckReset.
                        MyPawn.Disappear();
                    }
                    else
                    {
                        // A unit that moved during the window is unblocked and timing starts again
                        // from here.
                        hasBlocked = false;
                        checkStartTime = Time.time;
                        blockDeltaTime = 0.0f;
                        blockStartPos = transform.position;
                        needCheckLock = true;
                    }
                }
            }

            if (isOnAttackPoint)
            {
                isOnAttackPoint = false;
                checkStartTime = Time.time;
            }
            else
            {
                float curStayTime = Time.time - checkStartTime;
                if (!hasBlocked && curStayTime > maxStayTime)
                {
                    hasBlocked = true;
                    blockDeltaTime = 0.0f;
                    blockStartPos = transform.position;
                }
            }
        }
        else
        {
            isOnAttackPoint = true;
            checkStartTime = Time.time;
        }
    }

    /// <summary>
    /// Returns 0 without using a skill that is not ready. A lansquenet's use is reported to the
    /// desert-star handler before the skill runs.
    /// </summary>
    public override float UseSkillByID(int skillResID, GameObject target)
    {
        if (!myWeaponManager.CanUseSkillById(skillResID))
        {
            return 0.0f;
        }
        if (null != myPawn && myPawn.IsLansquenet() && null != FGameManager.Instance && null != FGameManager.Instance.DesertStar)
        {
            FGameManager.Instance.DesertStar.OnLansUseSkill(skillResID);
        }
        return myWeaponManager.UseSkillById(skillResID, target, myAnimator);
    }

    /// <summary>
    /// Passed as autoAdjustToTarget when following the enemy, so clearing it stops the unit turning
    /// toward targets that are out of aim range.
    /// </summary>
    protected bool needFollowTarget = true;
    public void SetNeedFollowTarget(bool value)
    {
        needFollowTarget = value;
    }

    /// <summary>
    /// Changes the horizontal aim half-angle; smaller values make the unit turn more often.
    /// </summary>
    public void SetRangeAimAngleX(float value)
    {
        rangeAimAngleX = value;
    }

    public void SetRangeAimAngleY(float value)
    {
        rangeAimAngleY = value;
    }
}
