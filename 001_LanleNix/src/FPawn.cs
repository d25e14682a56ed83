/*
 * Keeps a combat unit's state in a Unity scene and drives it from spawn to death. Health and
 * shield sit behind clamping properties that refresh the health bar and fire change callbacks or
 * events. Awake and Start find the weapon manager, sound bank and controller on the object or its
 * parent, assign an ID and subscribe to the global event dispatcher; OnDestroy undoes the
 * subscription. Damage comes in through TakeDamage, which applies armor reduction and changes
 * health only when the client computes damage, or through the Server* methods, which apply given
 * values; in TakeDamage, zero health leads to Died or a deferred bullet kill. OnSpawned and
 * OnDespawned reset pooled state, and NpcReborn runs both back to back with IsInReborn set so the
 * pawn keeps its ID and weapons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using protocol;
using System;
using PathologicalGames;

/// <summary>
/// Implements IEventListener so the root dispatcher can call OnFireEvent for every key in
/// eventKeyArray; subclasses extend behaviour through the many virtual hooks rather than by
/// replacing the lifecycle methods.
/// </summary>
public class FPawn : MonoBehaviour, IEventListener
{
	/// <summary>
	/// Subscribers receive the controller's GameObject when a controller exists, otherwise the
	/// pawn's own GameObject (see DoOnDiedCallBack and ClearOnGameEnd).
	/// </summary>
	public delegate void OnDiedDelegate(GameObject obj);

	/// <summary>
	/// Static counter shared by every pawn, consumed by CreatePawnID. BOT_BEGIN_ID is a
	/// compile-time constant, so the initializer sees 11000 even though it is declared on the next
	/// line.
	/// </summary>
	static public ushort s_PawnIDSeq = BOT_BEGIN_ID;
	/// <summary>
	/// Also the value the counter falls back to when it reaches the top of the ushort range.
	/// </summary>
	public const ushort BOT_BEGIN_ID = 11000;
	public const float headShotSoundCD = 0.2f;

	protected ushort pawnID;
	protected ushort unitId;
	protected FTLSpawnItem.eUnitType unitType;
	[HideInInspector]
	public protocol.PropItem levelDropItem;
	[HideInInspector]
	public byte levelDropQuality;
	/// <summary>
	/// When true, ShowDiedEffect disables every child collider on death and OnSpawned enables them
	/// again, so a pooled pawn becomes hittable once more.
	/// </summary>
	public bool isCloseColliderWhenDied;
	public EFlagType[] flags;
	public string pawnName;
	[HideInInspector]
	public string pawnNameColor;
	[HideInInspector]
	public int pawnTitleID;
	public System.Action<int> OnHealthChanged;
	/// <summary>
	/// Shield state; SheildValue clamps against maxSheildValue, which InitProperties sets to 2000
	/// while zeroing the current shield.
	/// </summary>
	private TssSdtInt _sheildValueBaseValue;
	private TssSdtInt _sheildValue;
	private int _maxSheildBaseValue;
	private int maxSheildValue;
	protected protocol.ArmerEquipSchemeDetail armorDetails;
	/// <summary>
	/// Latch so ServerTakeDamage counts this pawn at most once toward the free-move PvP
	/// marked-enemy total; OnDespawned clears it for the next use.
	/// </summary>
	private bool isEverBeenHitByPlayer;
	/// <summary>
	/// Latch for the low-health sound in TakeDamage: set when health first drops to 30% or below,
	/// cleared when it rises above 30%, so the sound plays once per crossing.
	/// </summary>
	public bool isLowHealthSoundPlay;
	[HideInInspector]
	public int partnerTableId;
	[HideInInspector]
	public bool isDead;
	[HideInInspector]
	public bool isInBulleting;
	[HideInInspector]
	public DamageType dieDamageType;
	[HideInInspector]
	public bool isJumping;
	[HideInInspector]
	public float jumpStartHeight;
	[HideInInspector]
	public SkinnedMeshRenderer skinnedmeshRender;
	[HideInInspector]
	public Vector3 exploreDamageHitPosition;
	[HideInInspector]
	public PawnBodyType exploreDamageHitBodyType;
	/// <summary>
	/// Who gets credit for the kill; TakeDamage and ServerTakeDamage write the field directly, so
	/// OnKillerChanged only fires through the Killer property.
	/// </summary>
	protected FPawn killer;
	/// <summary>
	/// Fallback killer in TakeDamage when the fatal hit has no instigator.
	/// </summary>
	protected FPawn lastHitBy;
	[HideInInspector]
	public bool isHeadShoot;
	[HideInInspector]
	public bool isCritShot;
	/// <summary>
	/// Momentum of the latest accepted hit; ShowDiedEffect applies it as an impulse on the chest
	/// rigidbody for the ragdoll unless ignoreMomentum is set.
	/// </summary>
	protected Vector3 lastMomentum;
	protected Animator myAnimator;
	protected Transform myBody;
	protected Transform myChest;
	protected Transform myHead;
	protected FTeamMark myTeamMark;
	public FSoundBank soundBank;
	protected FGameManager gameManager;
	public FWeaponManager weaponManager;
	protected bool bInitWeaponMgr;
	public GameObject hitPawnParticle;
	public AudioClip woundedSound;
	public AudioClip diedSound;
	public AudioClip enterCoverSound;
	public AudioClip exitCoverSound;
	public FController controller;
	/// <summary>
	/// World point of the latest accepted hit; used as the impulse point and as the position of
	/// non-explosive damage numbers.
	/// </summary>
	protected Vector3 lastHitLocation;
	/// <summary>
	/// Last instigator recorded by OnShowHurt or ServerTakeDamage; ShowDamageText spawns numbers
	/// through this pawn's DamageNumberMgr, so numbers appear for the attacker, not the victim.
	/// </summary>
	protected FPawn attackPawn;
	public float lastHeadShotSoundTime;
	public AudioClip[] nearSounds;
	public AudioClip[] farSounds;
	private float soundVolumeBlendStep;
	/// <summary>
	/// Parent and child form a two-way link: OnDespawned clears both sides only where the other
	/// side still points back, and Died tells the other side through OnChildPawnDied or
	/// OnParentPawnDied.
	/// </summary>
	protected FPawn parentPawn;
	protected FPawn childPawn;
	/// <summary>
	/// Time after which timed invincibility lapses; TakeDamage clears isInvincible lazily on the
	/// first hit after this moment instead of on a timer.
	/// </summary>
	protected float invincibleEndTime;
	protected bool isInvincible;
	/// <summary>
	/// Running damage totals, added to in OnShowHurt (also for parent, partner and attacker pawns)
	/// and zeroed in OnSpawned.
	/// </summary>
	private float damageOutput;
	private float damageInput;
	protected Transform originalRoot;
	/// <summary>
	/// Chosen in Awake: the first attachment with Body position type, otherwise the first
	/// attachment found; used as the effect anchor and as the spawn point in AddExplode.
	/// </summary>
	protected FParallelAttachment parallelAttach;
	public Transform assitAimPoint;
	public Vector3 pawnBornPosition;
	protected FVehicle myVehicle;
	protected bool isInTransfer;
	protected bool isTransformedTurret;

	/// <summary>
	/// -1 means no value assigned. The super-soldier and goblin indices are only allocated by the
	/// UnitType setter in challenge-new mode and later passed to the drop lookups.
	/// </summary>
	protected int tagID = -1;
	protected int superSoldierIndex = -1;
	protected int goblinIndex = -1;
	/// <summary>
	/// Reset to true in OnSpawned; PlayDiedSound plays nothing while it is false.
	/// </summary>
	protected bool isPlayDiedAudio = true;
	/// <summary>
	/// -1 marks that no server value is waiting. Start copies a pending max health in team games
	/// and a pending health in team PvE, then writes -1 back.
	/// </summary>
	private TssSdtInt _serverNotifyMaxHealth = (TssSdtInt)(-1);
	private TssSdtInt _serverNotifyHealth = (TssSdtInt)(-1);
	/// <summary>
	/// Health values are stored in TssSdtInt and converted implicitly to and from int by the
	/// properties below.
	/// </summary>
	private TssSdtInt _health = (TssSdtInt)100;
	private TssSdtInt _maxHealthBaseValue = (TssSdtInt)100;
	private TssSdtInt _maxHealth = (TssSdtInt)100;
	/// <summary>
	/// 255 means no team: IsSameTeam returns false whenever either side is 255, and TakeDamage's
	/// friendly-fire check skips instigators on 255.
	/// </summary>
	public int teamNum = 255;
	/// <summary>
	/// Seconds before the dead body is despawned; a negative value makes Died, Rescued and
	/// Disappear skip the delayed despawn.
	/// </summary>
	public float deadBodyExitsTime = 3f;
	public int rewardGold = 1;
	public float moveSpeed = 1f;
	public float moveSpeedBaseValue = 1f;
	public bool isShowKilled = true;
	public bool isShowKilledSound = true;
	public bool isShowKilledScore = true;
	protected float healthFactor = 1f;
	protected float damageFactor = 1f;
	protected float hitRateFactor = 1f;
	protected float armorFactor = 1f;
	/// <summary>
	/// Multiplier applied by GetRewardScore and GetBaseScore before truncating to int.
	/// </summary>
	protected float scoreFactor = 1f;
	protected float goldFactor = 1f;
	protected float diamondFactor = 1f;
	public EPawnDiffType pawnDiffType = EPawnDiffType.EPawnDiffType_Non;
	protected int weaponDamage = 7;
	public bool bDisplayHitPawnEffect = true;
	public bool bCloseAnimatorOnDied = true;
	[HideInInspector]
	public bool needSendBornMsg = true;
	[HideInInspector]
	public EPawnCategory pawnCat = EPawnCategory.PAWN_CAT_NONE;
	[HideInInspector]
	public float lastKillTime = -100f;
	private TssSdtInt _mutiKillLevel = (TssSdtInt)0;
	private TssSdtInt _mutiHeadShotLevel = (TssSdtInt)0;
	public float woundedSoundVolume = 1f;
	public float diedSoundVolume = 1f;
	public float coverSoundVolume = 1f;
	[HideInInspector]
	public DamageType lastDamageType = DamageType.DAMAGETYPE_BULLET;
	public bool canShout = true;
	public float farSoundDistance = 25f;
	private float desiredSoundVolume = 1f;
	/// <summary>
	/// Number style and scale ShowDamageText uses for explosion, RPG and grenade damage;
	/// MakeExplosionDamage resets the style to common before each hit.
	/// </summary>
	protected DamageNumberType explodeDamageTextType = DamageNumberType.TEXT_COMMSHOT;
	protected float explodeDamageTextScale = 1f;
	/// <summary>
	/// Minimum gap between hit-pawn effects. Example: with the last effect at 5.0 s and an interval
	/// of 0.01, CanGenHitPawnEffect stays false until Time.time reaches 5.01.
	/// </summary>
	public float hitPawnEffectInterval = 0.01f;
	private float lastPlayHitPawnEffectTime = -10f;
	public float focusParticleScale = 1f;
	public float AIHitPercent = 20f;
	public float AIHitPercentBaseValue = 20f;
	public float AIAvoidSpeedPercent = 100f;
	public float AIAttackFrequencyPercent = 100f;
	/// <summary>
	/// Update snaps the hip bone back to (0, 1, 0) when its local offset grows past this length.
	/// </summary>
	public float hipsMaxOffSet = 2f;
	public bool isGivenSocre = true;
	protected List<tdrStruct.ResParallelAttr> parallelAttrs = new List<tdrStruct.ResParallelAttr>();
	public bool isShowDamageNumber = true;
	public bool isHasAllBodyPart = true;
	protected bool isVisible = true;
	protected List<protocol.ArmerInfo> armorSysInfoList = new List<protocol.ArmerInfo>();
	[Tooltip("是否可被佣兵搜敌")]
	public bool LansquenetCanSeek = true;
	/// <summary>
	/// Keys registered by AttachEvent and removed by DetachEvent; a key without a case in
	/// OnFireEvent reaches the pawn but falls through and returns false unless a subclass handles
	/// it.
	/// </summary>
	private uint[] eventKeyArray = new uint[]
	{
		FEventDefine.EVENT_CUTTHROAT_PLAYER_SUICID,
		GameLogicEventDefs.PLAYER_GAME_END_EVENT,
		FEventDefine.EVENT_PLAYER_GAME_END,
		GameLogicEventDefs.TRIGGER_PAWN_PARALLELEVENT,
		FEventDefine.EVENT_EXEC_CUTSCENES_DEAD,
		FEventDefine.EVENT_PAWN_NAME_CHANGED,
		FEventDefine.EVENT_PLAY_VOICE,
		FEventDefine.EVENT_STOP_VOICE
	};


	/// <summary>
	/// OnSpawned adds weaponManager.StopAllSkill only when the event has no subscribers, and
	/// OnDespawned drops every subscriber, so the handler is bound once per pooled life.
	/// </summary>
	public event OnDiedDelegate onDied; //角色死亡, 需要绑定进去

	public ushort PawnID//角色的数字ID
	{
		get { return pawnID; }
		set { pawnID = value; }
	}

	public ushort UnitID
	{
		get { return unitId; }
		set { unitId = value; }
	}
	public int TagID
	{
		get { return tagID; }
		set { tagID = value; }
	}

	/// <summary>
	/// Setting the type in challenge-new mode allocates a fresh super-soldier or goblin index on
	/// each assignment; other modes and types only store the value.
	/// </summary>
	public FTLSpawnItem.eUnitType UnitType
	{
		get
		{ 
			return unitType; 
		}
		set
		{
			unitType = value;
			if (FGlobalMiscData.Instance.IsChallengeNewMode())
			{
				if (unitType == FTLSpawnItem.eUnitType.Super)
				{
					superSoldierIndex = FChallengeNewManager.Instance.AllocSuperSoldierIndex();
				}
				else if (unitType == FTLSpawnItem.eUnitType.Goblin)
				{
					goblinIndex = FChallengeNewManager.Instance.AllocGoblinIndex();
				}
			}
		}
	}

	/// <summary>
	/// Must be true for ProcessDropItem to drop anything in challenge-new mode; OnDespawned resets
	/// it to false.
	/// </summary>
	public bool CanDropProp { get; set; }

	/// <summary>
	/// Set by DelayDied and read by RealDelayDied when its wait ends; OnSpawned clears it, so a
	/// pending delayed death is skipped if the pawn respawns first.
	/// </summary>
	public bool IsInDelayDied { get; set; }

	#region HealthProperty
	public int ServerNotifyMaxHealth { get { return _serverNotifyMaxHealth; } set { this._serverNotifyMaxHealth = value; } }

	public int ServerNotifyHealth { get { return _serverNotifyHealth; } set { this._serverNotifyHealth = value; } }

	/// <summary>
	/// Clamps to the range 0 to maxHealth, updates the health bar ratio and invokes
	/// OnHealthChanged. Example: with maxHealth 100, assigning 130 stores 100 and shows a ratio of
	/// 1.0, while assigning -20 stores 0.
	/// </summary>
	public int Health
	{
		get { return _health; }
		set
		{
			_health = value;
			if (value <= 0)
			{
				_health = 0;
			}
			else if (value > maxHealth)
			{
				_health = maxHealth;
			}

			if (HealthBar != null)
			{
				HealthBar.SetHpRatio((float)_health / maxHealth);
			}

			if (OnHealthChanged != null)
			{
				// The callback receives the assigned value, not the clamped one, so in the example
				// above it sees 130 or -20.
				OnHealthChanged(value);
			}
		}
	}
	public int maxHealthBaseValue { get { return _maxHealthBaseValue; } set { _maxHealthBaseValue = value; } }

	/// <summary>
	/// Changing the maximum does not re-clamp the current health; Health stays above a lowered
	/// maximum until it is next assigned.
	/// </summary>
	public int maxHealth { get { return _maxHealth; } set { _maxHealth = value; } }
    #endregion

    #region shieldProeprty
    public int SheildValueBaseValue { get { return _sheildValueBaseValue; } set { _sheildValueBaseValue = value; } }
    /// <summary>
    /// Clamps like Health, but against maxSheildValue. Only a pawn driven by FPlayerController
    /// broadcasts the change: with a maximum of 2000, a value of 500 sends progress 0.25 and the
    /// integer 500.
    /// </summary>
    public int SheildValue
	{
		get { return _sheildValue; }
		set
		{
			_sheildValue = value;
			if (value <= 0)
			{
				_sheildValue = 0;
			}
			else if (value > maxSheildValue)
			{
				_sheildValue = maxSheildValue;
			}

			if (this.controller is FPlayerController)
			{
				float progress = (float)_sheildValue / this.maxSheildValue;
				FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAYER_SHIELD_CHANGED, progress, (int)this._sheildValue);
			}

		}
	}

	public int MaxSheildBaseValue { get { return _maxSheildBaseValue; } set { _maxSheildBaseValue = value; } }
	public int MaxSheildValue { get { return maxSheildValue; } set { maxSheildValue = value; } }
	#endregion

    public virtual void OnLevelChange(int oldLevel, int newLevel)
    {
    }

    /// <summary>
    /// OnLevelChange runs before the field is updated, so an override can compare the old and new
    /// level; the health bar refreshes afterwards to show the new value.
    /// </summary>
    public int level
	{
		get { return _level; }
		set
		{
			OnLevelChange(_level, value);
			_level = value;

			if (HealthBar != null)
			{
				HealthBar.RefreshLevel();
			}
		}
	}

	public tdrStruct.ResSoldierBase SoldierBase { get { return _soldierBase; } }
	public tdrStruct.ResWeaponBaseAttr WeaponBaseAttr { get { return _weaponBaseAttr; } }


	// for waveSpawner
	public FPawn Killer
	{
		get { return killer; }
		set
		{
			this.OnKillerChanged(value);
			killer = value;
		}
	}

	public FHealthBar HealthBar { get; protected set; }

	public int mutiKillLevel { get { return _mutiKillLevel; } set { _mutiKillLevel = value; } }
	public int mutiHeadShotLevel { get { return _mutiHeadShotLevel; } set { _mutiHeadShotLevel = value; } }

	public FPawn ParentPawn
	{
		get { return this.parentPawn; }
		set { this.parentPawn = value; }
	}

	public FPawn ChildPawn
	{
		get { return this.childPawn; }
		set { this.childPawn = value; }
	}

	public DamageNumberType ExploeDamageTextType
	{
		get { return this.explodeDamageTextType;	}
		set { this.explodeDamageTextType = value; }
	}
	public float ExploeDamageTextScale
	{
		get { return this.explodeDamageTextScale;	}
		set { this.explodeDamageTextScale = value; }
	}

	public bool IsInvincible
	{
		get { return this.isInvincible; }
	}

	public float DamageOutput
	{
		get { return this.damageOutput; }
		set { this.damageOutput = value; }
	}

	public float DamageInput
	{
		get { return this.damageInput; }
		set { this.damageInput = value; }
	}

    public Transform OriginalRoot
    {
        get { return originalRoot; }
        set { originalRoot = value; }
    }

	public List<tdrStruct.ResParallelAttr> ParallelAttrs
	{
		get { return this.parallelAttrs; }
	}


	public FParallelAttachment[] ParallelAttachments { get; protected set; }
	public Transform DefaultEffectAttachTrans
	{
		get { return parallelAttach != null ? parallelAttach.gameObject.transform : null; }
	}

	public bool IsInVehicle
	{
		get { return myVehicle != null; }
	}

	protected Coroutine OnDiedDeSpawnCoroutine { get; set; }
	protected bool IsInReborn { get; set; }//是否为死亡以后的重生，同一个死亡周期不改变

	public int RebornTimes { get; set; }
	#region IsVisible
	/// <summary>
	/// Works only when a SkinnedMeshRenderer was found in Awake; without one, neither the renderer
	/// nor isVisible changes. The current weapon mesh and the health bar blood follow the same
	/// value.
	/// </summary>
	public bool IsVisible
	{
		get
		{
			return isVisible;
		}
		set
		{
			if (skinnedmeshRender)
			{
				skinnedmeshRender.enabled = value;
				isVisible = value;

				if (weaponManager.currentWeapon)
					weaponManager.currentWeapon.SetWeaponMeshRenderVisible(value);
				if (null != HealthBar)
				{
					if (HealthBar.m_Blood)
						HealthBar.m_Blood.gameObject.SetActive(value);
				}
				if (null != HealthBar)
				{
					HealthBar.SetEnemyBloodVisible(isVisible);
				}
			}
		}
	}
	#endregion

	public FDamageNumberMgr DamageNumberMgr
	{
		get;
		set;
	}

	protected List<GameObject> despawnEffectList;

	/// <summary>
	/// Created on first use by RunPawnAction, so a pawn that is never stunned never allocates one.
	/// </summary>
	protected PawnActionManager ActionManager
	{
		get
		{
			if (_actionManager == null)
			{
				_actionManager = new PawnActionManager();
			}
			return _actionManager;
		}
	}

	protected FUnitEventMgr _unitEventMgr;
	public FUnitEventMgr UnitEventMgr
	{
		get
		{
			return this._unitEventMgr;
		}
	}

	public tdrStruct.SoliderStrengthTag StrengthTag { get; protected set; }

	#region Properties

	public bool IsSkillImmunity = false;

	public bool IsBulletDead = false;

	#region 晕眩

	/// <summary>
	/// Stun state stepped by Update: each EffectParameter in the list is applied once, then held
	/// for its Time in seconds before moving to the next.
	/// </summary>
	protected bool _isInStiff = false;//是否正处于晕眩
	private List<FUnitEventTrigger.EffectParameter> _stiffAnimEffectParameterList = null;
	private float _doStiffTime = 0;//晕眩动画片段执行时间
	private FUnitEventTrigger.EffectParameter _curStiffEffectParameter = null;
	private int _curStiffEffectIndex = 0;
	private bool _isDoneStiffEffectIndex = false;

	#endregion

	/*下面这些变量多数都有客户端本地算的，也有服务器推过去的, 可能会有冲突*/

	private PawnActionManager _actionManager;
	[HideInInspector]
	public FServerNotifyPawnData serverNotifyData;

	//用来标识是否可以复活
	[Tooltip("用来标识是否可以复活")]
	public bool CanReborn = false;

    #endregion

    public bool disableMoveWhenControlled = false;

	// Use this for initialization
	virtual protected void Awake()
	{
		// Inspector-assigned references are kept; missing ones are looked up on this object or its
		// children first, then anywhere under the parent.
		if (weaponManager == null)
		{
			weaponManager = GetComponentInChildren<FWeaponManager>();
			if (weaponManager == null && transform.parent != null)
			{
				weaponManager = transform.parent.GetComponentInChildren<FWeaponManager>();
			}
		}

		if (soundBank == null)
		{
			soundBank = GetComponent<FSoundBank>();
			if (soundBank == null && transform.parent != null)
			{
				soundBank = transform.parent.GetComponentInChildren<FSoundBank>();
			}
		}
		if (null == this._unitEventMgr)
		{
			this._unitEventMgr = this.GetComponent<FUnitEventMgr>();
			if (null != this._unitEventMgr)
			{
				this._unitEventMgr.Init();
			}
		}
		// Unlike the fields above, the controller is always looked up again, replacing any
		// inspector value with what the hierarchy holds.
		controller = GetComponentInChildren<FController>();
		if ( controller == null && transform.parent != null )
		{
			controller = transform.parent.GetComponentInChildren<FController>();
		}

		// Pawns created directly get an ID here; pooled reuse gets a new one in OnSpawned unless
		// it is a reborn.
		CreatePawnID();
		skinnedmeshRender = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		// Passing true includes attachments on inactive children, so the body attachment is found
		// even when its object is disabled.
		this.ParallelAttachments = this.gameObject.GetComponentsInChildren<FParallelAttachment>(true);
		
		if (this.ParallelAttachments != null && this.ParallelAttachments.Length != 0)
		{
			for(int i = 0; i < this.ParallelAttachments.Length; i++)
			{
				FParallelAttachment att = this.ParallelAttachments[i];
				if (att.PosType == FParallelAttachment.AttachmentPosType.Body)
				{
					this.parallelAttach = att;
					break;
				}
			}

			if (null == this.parallelAttach)
			{
				this.parallelAttach = this.ParallelAttachments[0];
			}
		}
	}

	// Use this for initialization
	virtual protected void Start()
	{
		if (this.controller == null && transform.parent != null)
		{
			this.controller = transform.parent.GetComponentInChildren<FController>();
		}

		// Pooled objects keep field values from their previous life, so the reborn count is reset
		// here as well as in OnSpawned.
		this.RebornTimes = 0;//防止被重用后保留死时的值

		gameManager = FGameManager.GetGameManagerSlow();

		// Finds the animator and bone transforms and resets rigidbodies to the configured physics
		// state before anything uses them.
		InitAnimatorAndRigidBody();

		if (this.controller == null && transform.parent != null)
		{
			this.controller = transform.parent.GetComponentInChildren<FController>();
		}

		// Team number comes from the controller only in team games and only when the controller
		// reports a team other than 255; otherwise the inspector value stays.
		if (FGlobalMiscData.Instance.IsTeamGame() && this.controller != null && this.controller.GetTeamNum() != 255)
			this.teamNum = this.controller.GetTeamNum();

		// Order matters: InitDamageParts assigns myHead from the head damage part before
		// InitProperties fills health and creates weapons, and the task manager is told of the
		// birth only after that.
		OnPvpTeamMark();
		InitDamageParts();
		InitProperties();
		FTaskManager.NotifyBirthOf(new FTaskTarget() { obj = this });

		// Subscribed here, after initialization; OnDestroy detaches the same keys.
		AttachEvent();

		// Damage numbers are hidden on award levels, both in the older challenge mode (sub-level
		// type Award) and in the new challenge mode.
		if (FGlobalMiscData.Instance.IsChlgMode())
		{
			FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);

			if (subLevel != null && subLevel.levelType == ELevelType.Award)
				isShowDamageNumber = false;
		}

		if (FChallengeNewManager.Instance.IsCurrentAwardLevel())
		{
			this.isShowDamageNumber = false;
		}

		// In free-move PvP, each simulated or offline enemy pawn adds one to the covered-enemy
		// total shown by the game manager.
		if (FGlobalMiscData.Instance.IsPVPMode() && FGlobalMiscData.Instance.isFreeMoveMode)
		{
			if (IsSimController() || IsOfflinePawn())
			{
				if (FPVPManger.Instance.PVPTeamNum != this.teamNum)
				{
					FGameManager.Instance.DesertStar.UpdateFreeMoveRoleViewCoverEnemyTotal(1);
				}

			}

		}
		// A server-sent max health wins over the local one and is consumed once. Example: local
		// maxHealth 100 and server 150 gives maxHealth 150, but Health keeps the 100 set by
		// InitProperties unless team PvE also sent a health value.
		if (FGlobalMiscData.Instance.IsTeamGame())
		{
			if (this.ServerNotifyMaxHealth != -1)
			{

				if (this.maxHealth != this.ServerNotifyMaxHealth)
				{

					FDebug.LogForDebug("maxHealth =" + this.maxHealth + ", ServerNotifyMaxHealth=" + this.ServerNotifyMaxHealth);

					this.maxHealth = this.ServerNotifyMaxHealth;
				}

				this.ServerNotifyMaxHealth = -1;
			}

			if (FGlobalMiscData.Instance.IsTeamPVEMode() && this.ServerNotifyHealth != -1)
			{
				this.Health = this.ServerNotifyHealth;
				this.ServerNotifyHealth = -1;
			}


		}
	}

	/// <summary>
	/// Outside PvP, IDs come from the shared counter and wrap before the ushort limit. Example:
	/// with the counter at 65535 it resets to 11000, this pawn gets 11000 and the counter moves to
	/// 11001, so it never wraps to 0. In PvP, pawnID is left to other code.
	/// </summary>
	virtual protected void CreatePawnID()
	{
		if (!FGlobalMiscData.Instance.IsPVPMode())
		{
			if (s_PawnIDSeq >= 65535)
			{
				s_PawnIDSeq = BOT_BEGIN_ID;
			}
			pawnID = s_PawnIDSeq++;
		}
	}

	/// <summary>
	/// Picks the network ID by mode: team PvE bots use UnitID; team games use pawnID when a
	/// controller exists and pawnID is non-zero, else an FMatchWidget's ID, else 0; all other modes
	/// use pawnID.
	/// </summary>
	virtual public UInt16 GetID()
	{
		if (FGlobalMiscData.Instance.IsTeamPVEMode() && IsBot())
		{
			return UnitID;
		}

		if (FGlobalMiscData.Instance.IsTeamGame())
		{
			if (this.controller != null && pawnID != 0)
			{
				return pawnID;
			}
			else
			{
				FMatchWidget mf = this.GetComponent<FMatchWidget>();

				if (mf != null)
				{
					return (ushort)mf.WidgetID;
				}
				else
				{
					return 0;
				}


			}

		}
		else
		{
			return pawnID;
		}

	}

	/// <summary>
	/// Team marks are only for pawns that are neither the local player nor plain AI; offline-player
	/// AI still gets one. The component is added when missing, and its friend or enemy type is set
	/// only when the local player's pawn exists.
	/// </summary>
	protected void OnPvpTeamMark()
	{
		if (controller == null)
			return;
		if (!FGlobalMiscData.Instance.IsShowTeamMark() || controller is FPlayerController)
			return;
		if (controller is FAIController && !(controller is  FOfflinePlayerAIController))
			return;


		myTeamMark = GetComponent<FTeamMark>();
		if (myTeamMark == null)
		{
			gameObject.AddComponent<FTeamMark>();
			myTeamMark = GetComponent<FTeamMark>();
		}
		if (myTeamMark)
		{
			myTeamMark.SetOwnerPawn(this);
			FTeamMark.TeamMarkType type = FTeamMark.TeamMarkType.TeamMark_NA;
			if (FPlayerController.Instance && FPlayerController.Instance.MyPawn)
			{
				if (FPlayerController.Instance.MyPawn.teamNum == teamNum)
				{
					type = FTeamMark.TeamMarkType.TeamMark_Friend;
				}
				else
				{
					type = FTeamMark.TeamMarkType.TeamMark_Enemy;
				}
				myTeamMark.SetTeamMarkType(type);
			}
		}
	}
	/// <summary>
	/// Fire start and stop show and hide the team mark; pawns without a mark ignore both.
	/// </summary>
	public void OnPawnStartFire()
	{
		if (myTeamMark == null)
			return;
		myTeamMark.ShowTeamMark();
	}
	public void OnPawnStopFire()
	{
		if (myTeamMark == null)
			return;
		myTeamMark.HideTeamMark();
	}

	virtual public FController GetController()
	{
		return controller;
	}

	virtual protected void OnDestroy()
	{
		// A pawn destroyed while alive still flushes its shot statistics through its controller's
		// sender.
		if (!isDead && controller != null && controller.actionSender != null)
		{
			controller.actionSender.SendShotDataCount();
		}

		// Stops a pending delayed despawn from ReallyDespawn so it cannot act on a destroyed
		// object.
		if (OnDiedDeSpawnCoroutine != null)
		{
			StopCoroutine(OnDiedDeSpawnCoroutine);
			OnDiedDeSpawnCoroutine = null;
		}

		DetachEvent();

		ClearSounds();

		armorDetails = null;

		// In PvP, the pawn's ID is removed from the match dispatcher's pawn map; every singleton
		// is checked because they may already be gone during teardown.
		if (FGlobalMiscData.Instance != null && FGlobalMiscData.Instance.IsPVPMode() && null != FGameManager.Instance && FGameManager.Instance.MatchMsgDispatcher != null)
			FGameManager.Instance.MatchMsgDispatcher.RemoveFromPawnMapping(GetID(), false);
	}

	/// <summary>
	/// Unloads each assigned audio clip and clears the reference; nearSounds and farSounds must be
	/// non-null arrays because their Length is read.
	/// </summary>
	void ClearSounds()
	{
		Resources.UnloadAsset(woundedSound);
		woundedSound = null;
		Resources.UnloadAsset(diedSound);
		diedSound = null;
		Resources.UnloadAsset(enterCoverSound);
		enterCoverSound = null;
		Resources.UnloadAsset(exitCoverSound);
		exitCoverSound = null;

		for (int i = 0; i < nearSounds.Length; ++i)
		{
			Resources.UnloadAsset(nearSounds[i]);
			nearSounds[i] = null;
		}

		for (int i = 0; i < farSounds.Length; ++i)
		{
			Resources.UnloadAsset(farSounds[i]);
			farSounds[i] = null;
		}
	}

	virtual protected void OnSpawned()
	{
		// Reset sequence for a pawn taken from the pool: stun state, reborn count, coroutines,
		// colliders, ID, death flags, damage totals, renderer, weapons, health bar and buffs.
		if(null != this.UnitEventMgr)
		{
			this.UnitEventMgr.TriggerEvent(FUnitEventTrigger.TriggerType.Spawn, this);
		}

        ResetStiffParams();
        RebornTimes = 0;//因为是从pool里面取出

		OnDiedDeSpawnCoroutine = null;
		// Stops every coroutine still running from the previous life, including delayed death and
		// delayed despawn.
		StopAllCoroutines();

		if (isCloseColliderWhenDied)
		{
			Collider[] cs = this.GetComponentsInChildren<Collider>(); //当FPawn挂载到父节点时, 需要启动父节点的Collider, 以便下次使用
			for (int i = 0; i < cs.Length; ++i)
			{
				cs[i].enabled = true;
			}
		}

		// A reborn keeps its old ID; OnDespawned also leaves the ID alone in that case.
		if (!IsInReborn)

		{
			CreatePawnID();
		}
		needSendBornMsg = true;
		isDead = false;
		IsInDelayDied = false;
		isPlayDiedAudio = true;
		damageOutput = 0;
		damageInput = 0;

		if (skinnedmeshRender != null)
		{
			skinnedmeshRender.enabled = true;
		}

		if (weaponManager != null)
		{

			// Clears skill cooldowns and fast-reloads every non-skill gun; the current weapon
			// passes true and the others false.
			weaponManager.ClearAllSkillCD();
			
			if (onDied == null)
			{
				onDied += new OnDiedDelegate(weaponManager.StopAllSkill);
			}
			FWeaponKeyBinder gun = null;
			for(int i=0;i<weaponManager.guns.Length;i++)
			{
				gun = weaponManager.guns[i];
				if (gun == null || gun.bSkillWeapon)
				{
					continue;
				}
				
				if (gun.gun != null)
				{
					if (gun.gun == weaponManager.currentWeapon)
					{
						weaponManager.guns[i].gun.OnFastReload(true);
					}
					else
					{
						weaponManager.guns[i].gun.OnFastReload(false);
					}
				}
			}
		}

		if (FGlobalMiscData.Instance.IsPVPMode() && FGlobalMiscData.Instance.isFreeMoveMode)
		{
			if (IsSimController() || IsOfflinePawn())
			{
				if (FPVPManger.Instance.PVPTeamNum != this.teamNum)
				{
					FGameManager.Instance.DesertStar.UpdateFreeMoveRoleViewCoverEnemyTotal(1);
				}

			}

		}
		// Only pawns not driven by a human get a world-space health bar, fetched here and spawned
		// at once.
		if(!this.IsHummanControlled())
		{
			HealthBar = GetComponent<FHealthBar>();
			this.EnableBloodBar(true);
		}
		// Any buff left from the previous life is cleared through the buff clean event.
		CleanPawnBuffs();
	}
	public virtual void OnDespawned()
	{
		// Puts the pawn back into its pooled state: physics reset, table data cleared, weapons
		// recycled, health refilled and marked dead until the next OnSpawned.
		this.StopAllCoroutines();

		// Undoes the ragdoll state ShowDiedEffect may have set, making rigidbodies kinematic
		// again.
		InitAnimatorAndRigidBody();

		npcResId = 0;
		_soldierBase = null;
		_weaponBaseAttr = null;

		CanDropProp = false;

		// During a reborn the weapons stay; otherwise they are recycled and bInitWeaponMgr is
		// cleared so InitWeaponMgr builds them again on the next InitProperties.
		if (!IsInReborn &&  IsNeedRecycleWeapon())
		{
			bInitWeaponMgr = false;
			if (weaponManager != null)
			{
				weaponManager.RecycleWeapons();
			}
		}
		this.EnableBloodBar(false);

		// Refills through the setter, so the health bar ratio and OnHealthChanged are updated too.
		Health = this._maxHealth;

		isDead = true;//标记为死亡

		if (FGlobalMiscData.Instance.IsPVPMode())
		{
		}
		else
		{

			if (FGlobalMiscData.Instance.IsTeamPVEMode() && this is FRefinablePawn)
			{

			}
			else
			{

				// The ID is zeroed only outside PvP, outside team-PvE refinable pawns, outside a
				// reborn and for pawns not driven by the player, so the counter assigns a fresh
				// one next time.
				if (!IsInReborn && !IsPlayerControlledPawn())
				{
					this.pawnID = 0;
				}

			}

		}

		isEverBeenHitByPlayer = false;

		if (onDied != null)
		{
			onDied = null;
		}

		// Each registered effect is moved under the effect pool's transform before it is
		// despawned, detaching it from this pawn's hierarchy.
		if (despawnEffectList != null && despawnEffectList.Count > 0)
		{
			for (int i = 0, icnt = despawnEffectList.Count; i < icnt; ++i)
			{
				if (null != despawnEffectList[i])
				{
					SpawnPool pool = FPoolUtils.GetPool(EPoolType.Effect);
					despawnEffectList[i].transform.parent = pool.transform;
					pool.Despawn(despawnEffectList[i].transform);
				}
			}
			despawnEffectList.Clear();
		}

		// Each side of the parent/child link is cleared only if it still points back at this pawn,
		// so a newer link on the other pawn survives.
		if (null != this.ParentPawn)
		{
			if (this == this.ParentPawn.ChildPawn)
			{
				this.ParentPawn.ChildPawn = null;
			}
			this.ParentPawn = null;
		}
		if (null != this.ChildPawn)
		{
			if (this == this.ChildPawn.ParentPawn)
			{
				this.ChildPawn.ParentPawn = null;
			}
			this.ChildPawn = null;
		}
	}

	/// <summary>
	/// Subclasses return false to keep their weapons across despawn.
	/// </summary>
	virtual protected bool IsNeedRecycleWeapon()
	{
		return true;
	}
	virtual public void AttachEvent()
	{
		for (int i = 0; i < eventKeyArray.Length; i++)
		{
			// Registers this pawn for every key in eventKeyArray; any key added there is
			// subscribed automatically.
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
		}
	}
	virtual public void DetachEvent()
	{
		for (int i = 0; i < eventKeyArray.Length; i++)
		{
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
		}
	}
	virtual public int GetListenerPriority(uint eventKey)
	{
		// Same priority for every key.
		return 0;
	}
	virtual public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
	{
		// The base handler never consumes an event; it always returns false.
		switch (key)
		{
			case FEventDefine.EVENT_CUTTHROAT_PLAYER_SUICID:
				{
					if (this.audio != null)
					{
						this.audio.Stop();
					}
				}
				break;
			case FEventDefine.EVENT_PLAYER_GAME_END:
				{
					if (this.audio != null)
					{
						this.audio.Stop();
					}
				}
				break;
			case FEventDefine.EVENT_EXEC_CUTSCENES_DEAD:
				{
					var e = param1 as PlayerCutscenesNormalEvent;
					if (e != null)
					{
                        // Death cutscenes push the last kill time forward by their length, so the
                        // cutscene time is not counted against anything that measures time since
                        // the last kill.
                        lastKillTime += e.cutscenesDuration;
					}
				}
				break;
			case FEventDefine.EVENT_PLAY_VOICE:
				{
					StartVoiceEvent evt = param1 as StartVoiceEvent;
					if (evt != null && this.audio)
					{
						// Voice start and stop both set the target volume and apply it at once, so
						// BlendSoundVolume has nothing left to blend afterwards.
						this.desiredSoundVolume = evt.volume;
						this.audio.volume = evt.volume;
					}
				}
				break;
			case FEventDefine.EVENT_STOP_VOICE:
				{
					StopVoiceEvent evt = param1 as StopVoiceEvent;
					if (evt != null && this.audio)
					{
						this.desiredSoundVolume = evt.volume;
						this.audio.volume = evt.volume;
					}
				}
				break;
			case FEventDefine.EVENT_PAWN_NAME_CHANGED:
				{
					// The health bar is looked up on each name change rather than taken from
					// HealthBar, so pawns driven by a human, whose HealthBar property is not set
					// in OnSpawned, still refresh.
					FHealthBar hbar = GetComponent<FHealthBar>();
					if (hbar != null)
					{
						hbar.RefreshName();
					}
				}
				break;
		}

		return false;

	}

	protected virtual void InitAnimatorAndRigidBody()
	{
		// The animator is searched only under the parent; a pawn without a parent and without an
		// inspector animator keeps none.
		if (myAnimator == null && transform.parent != null)
		{
			myAnimator = transform.parent.GetComponentInChildren<Animator>();
			if (myAnimator == null)
				FDebug.LogWarning("Animator component not found!");
		}
		if (myAnimator != null)
		{
			myAnimator.logWarnings = false;
		}

		if (myBody == null)
		{
			// Bones are found by fixed hierarchy paths; a missing chest or head leaves the field
			// null, and InitDamageParts may still assign the head afterwards.
			myBody = transform.Find("Hips/");
			if (myBody == null)
				FDebug.LogWarning("Body object not found!");
		}

		if (myChest == null)
		{
			myChest = transform.Find("Hips/Spine1/Spine2");
		}
		if (myHead == null)
		{
			myHead = transform.Find("Hips/Spine1/Spine2/Neck/head");
		}

		Rigidbody[] rigidbodys = GetComponentsInChildren<Rigidbody>();
		UIChoosePhysicMode physicCfg = null;
		// Non-kinematic bodies have their velocity zeroed before the switch; each body then takes
		// its kinematic and gravity flags from UIChoosePhysicMode, or becomes kinematic without
		// gravity when it has none.
		for(int i=0;i<rigidbodys.Length;i++)
		{
			if (!rigidbodys[i].isKinematic)
			{
				rigidbodys[i].velocity = Vector3.zero;
			}

			physicCfg = rigidbodys[i].gameObject.GetComponent<UIChoosePhysicMode>();

			if (physicCfg != null)
			{
				rigidbodys[i].isKinematic = physicCfg.GetKinematicCfg();
				rigidbodys[i].useGravity = physicCfg.GetGravityCfg();
			}
			else
			{
				rigidbodys[i].isKinematic = true;
				rigidbodys[i].useGravity = false;
			}
		}
	}

	virtual protected void Update()
	{
        // Steps the stun sequence. Example: two steps lasting 0.5 s and 1.0 s apply step 0 on the
        // first frame, step 1 once 0.5 s have passed, and end after 1.0 s more. Leftover time is
        // dropped at each step because the timer restarts at 0.
        if (_isInStiff)
        {
            if (_curStiffEffectParameter != null)
            {
                if (!_isDoneStiffEffectIndex)
                {
                    _isDoneStiffEffectIndex = true;
                    DoStiffEffectParameter(_curStiffEffectParameter);
                }

                _doStiffTime += Time.deltaTime;

                if (_doStiffTime >= _curStiffEffectParameter.Time)
                {
                    _curStiffEffectIndex++;

                    _doStiffTime = 0;
                    _isDoneStiffEffectIndex = false;

                    if (_curStiffEffectIndex >= _stiffAnimEffectParameterList.Count)
                    {
                        StiffEnd();
                    }
                    else
                    {
                        _curStiffEffectParameter = _stiffAnimEffectParameterList[_curStiffEffectIndex];
                    }
                }
            }
            else
            {
                // A stun without a current step ends on the next frame.
                StiffEnd();
            }
        }

        // Runs on the first Update after each spawn, because OnSpawned sets the flag: it records
        // the spawn position, reports monsters to the game manager and, in standalone PvE, sends
        // the born message.
        if (needSendBornMsg)
		{
			needSendBornMsg = false;
			pawnBornPosition = this.transform.position;

			if (this.IsBot() || this.IsSimController())
			{
				FGameManager.Instance.DesertStar.OnCreateMonster(this.maxHealth, this.IsBoss());
			}

			if (FGlobalMiscData.Instance.IsStandalonePVEMode())
			{
				if (controller != null && controller.actionSender != null)
				{
					controller.actionSender.SetCurPawnId(pawnID);
					controller.actionSender.SendPawnBorn(this);
				}
			}
		}

		// 上下颠簸的角色，需要纠正一下
		if (!isDead && !IsInVehicle && myBody != null)
		{
			// Snaps drifting hips back to (0, 1, 0) only for living pawns outside vehicles whose
			// animator does not apply root motion, so a ragdoll or root-motion animation is left
			// alone.
			if (myBody.localPosition.magnitude > hipsMaxOffSet)
			{
				if (myAnimator == null || !myAnimator.applyRootMotion)
				{
					myBody.localPosition = new Vector3(0f, 1f, 0f);

				}
			}
		}

		this.UpdateAutoTestLogic();
	}

	private void BlendSoundVolume()
	{
		// Moves the audio volume by soundVolumeBlendStep per frame and snaps to desiredSoundVolume
		// once it is reached or passed; dividing deltaTime by timeScale makes the step follow real
		// time rather than game time.
		if (!FGlobalMiscData.IsPlaySound)return;
		if (this.audio == null)
			return;
		if (this.audio.volume > this.desiredSoundVolume)
		{
			this.audio.volume += this.soundVolumeBlendStep * (Time.deltaTime / Time.timeScale);
			if (this.audio.volume <= this.desiredSoundVolume)
			{
				this.audio.volume = this.desiredSoundVolume;
			}
		}
		else if (this.audio.volume < this.desiredSoundVolume)
		{
			this.audio.volume += this.soundVolumeBlendStep * (Time.deltaTime / Time.timeScale);
			if (this.audio.volume >= this.desiredSoundVolume)
			{
				this.audio.volume = this.desiredSoundVolume;
			}
		}

	}


	virtual protected void LateUpdate()
	{
	}

	#region npc相关接口
	// 设置上这两个值，才能从资源表格里面读到其它属性
	virtual public void SetResId(int newNpcResId, int playerLevel,bool reCalcLevel = true)
	{
		// Loads the soldier record for the resource ID and derives the strength tag and main
		// weapon attributes from it. On a missing record, npcResId is already changed but the
		// cached records keep their old values.
		npcResId = newNpcResId;

		_soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(newNpcResId);
		if (_soldierBase == null)
		{
			FFileLogger.LogError(string.Format("FPawn::SetResId\tnull == _soldierBase,newNpcResId:{0}", newNpcResId));
			return;
		}

		StrengthTag = (tdrStruct.SoliderStrengthTag) _soldierBase.iStrengthTag;

		_weaponBaseAttr = FWeaponUtil.Instance.GetWeaponLocalCfgByResID(_soldierBase.iMainWeaponResId);
	}
	#endregion

	#region 初始化属性
	virtual public void InitProperties()
	{
		// Starts at full health through the setter; the shield is written to the field directly,
		// so no shield-changed event fires during setup.
		Health = this.maxHealth;
		_sheildValue = 0;
		maxSheildValue = 2000;

		InitWeaponMgr();
	}
	virtual protected void InitAIParam()
	{

	}

	[HideInInspector]
	public bool isRandomSpawn;

	public PawnOverHeadIconType pawnSkillIcon;

	public string overHeadIconPath;

	public string overHeadSkillIconPath;


	public BotAttributeType botAttribueType;

	public tdrStruct.SoldierProp[] SoldierProps;

	public bool isBoss;
	[HideInInspector]
	public float armorValue;
	public float armorBaseValue;
	protected float weaponPiercing=0f;
	[HideInInspector]
	public int iDropItemTableId;

	public void InitWeaponMgr()
	{
		if(weaponManager == null)
		{
			return;
		}

		// Weapons are built once per pooled life; OnDespawned clears the flag when it recycles
		// them.
		if (bInitWeaponMgr)
			return;

		bInitWeaponMgr = true;
		CreateNpcWeapons();
	}



	virtual protected void CreateNpcWeapons()
	{
		if (weaponManager == null)
		{
			FDebug.Log("FPawn.CreateNpcWeapons:" + this.gameObject + " has no weaponMgr, skip CreateBotWeapons");
			return;
		}

		// Success if either custom weapon was created. Example: main ID 0 and a positive sub ID
		// whose creation fails leaves false, so the old default weapon setup runs instead.
		bool bCreateCustomWepSuccess = false;

		if(mainWeaponResId > 0)
		{
			bCreateCustomWepSuccess = weaponManager.CreateWeapon(mainWeaponResId);
		}

		if(sudWeaponResId>0)
		{
			bCreateCustomWepSuccess = weaponManager.CreateWeapon(sudWeaponResId) || bCreateCustomWepSuccess;
		}

		if(!bCreateCustomWepSuccess)
		{
			FDebug.Log("FPawn.CreateNpcWeapons Create Custom Weapon Failed!!!, Create Old WeaponInstead");
			weaponManager.InitWeaponOldType();
		}
	}
	#endregion

	#region  子弹碰撞信息相关


	protected void InitDamageParts()
	{
		FDamagePart[] parts = transform.GetComponentsInChildren<FDamagePart>();
		for (int i = 0; i < parts.Length; i++)
		{
			// Every damage part reports hits to this pawn, and the head part replaces the head
			// bone found by path.
			parts[i].SetOwnerPawn(this);
			if (parts[i].bodyType == PawnBodyType.PAWN_BODY_HEAD)
			{
				myHead = parts[i].transform;
			}
		}
	}

	public virtual int GetFinalDamage(int damage, DamageType damageType, FPawn attacker = null, float weaponSunder = 0)
	{
		// 进行装甲伤害减免，计算公式为：1 - 公式1*公式2
		// 公式1 = 1 - 10000/(10000+装甲值)
		// 公式2 = 1 - 穿甲值

		float formula01 = 1 - (10000f / (10000f + armorValue));
		// Worked example: armor 10000 and piercing 0.5 give formula01 = 0.5 × 0.5 = 0.25, so
		// damage 100 becomes floor(0.75 × 100) = 75; with armor 0 the damage is unchanged.
		float formula02 = 1 - weaponPiercing;
		formula01 *= formula02;

		damage = Mathf.FloorToInt((1 - formula01) * damage);
		// At least 1 point always gets through. Example: damage 1 against armor 10000 floors to 0
		// and is raised to 1.
		if (damage < 1)
			damage = 1;

		return damage;
	}

	#endregion



	protected virtual void ShowDiedEffect()
	{
		// A pawn whose controller object is inactive gets no death visuals at all.
		if (controller != null && controller.gameObject.activeSelf == false)
			return;
		if (isCloseColliderWhenDied)
		{
			Collider[] cs = this.GetComponentsInChildren<Collider>();
			for (int i = 0; i < cs.Length; ++i)
			{
				cs[i].enabled = false;
			}
		}
		// The animated death is used when isPlayDiedAnim is set, in team PvE, or when the CPU rank
		// is below 4000; otherwise the pawn falls as a ragdoll.
		if ((isPlayDiedAnim) || FGlobalMiscData.Instance.IsTeamPVEMode() ||  Performance.defaultPerformance.cpuRank < 4000)
		{
			ShowLowLevelDiedEffect();
			return;
		}

		Rigidbody[] rigidbodys = GetComponentsInChildren<Rigidbody>();
		for (int i = 0; i < rigidbodys.Length; i++)
		{
			// Ragdoll setup: bodies become dynamic with gravity and start from rest, then
			// navigation, the character controller and optionally the animator are switched off so
			// physics alone moves the bones.
			rigidbodys[i].isKinematic = false;
			rigidbodys[i].useGravity = true;
			rigidbodys[i].velocity = Vector3.zero;
			rigidbodys[i].angularVelocity = Vector3.zero;
		}

		if (weaponManager != null && weaponManager.currentWeapon != null)
		{
			weaponManager.currentWeapon.StopFire();
		}

		if (transform.parent != null)
		{
			var navMeshAgent = transform.parent.GetComponentInChildren<NavMeshAgent>();
			if (navMeshAgent != null && navMeshAgent.enabled)
			{
				navMeshAgent.Stop();
				navMeshAgent.velocity.Set(0, 0, 0);
			}

			var characterController = transform.parent.GetComponent<CharacterController>();
			if (characterController != null)
			{
				characterController.enabled = false;
			}

			if (myAnimator != null && bCloseAnimatorOnDied)
			{
				myAnimator.enabled = false;
			}

			if (myHead != null)
			{
				myHead.gameObject.rigidbody.angularVelocity = Vector3.zero;
				myHead.gameObject.rigidbody.velocity = Vector3.zero;
			}
			if (myChest != null)
			{
				myChest.gameObject.rigidbody.angularVelocity = Vector3.zero;
				myChest.gameObject.rigidbody.velocity = Vector3.zero;
				// The stored hit momentum becomes an impulse at the stored hit point, making the
				// body fall away from the last shot.
				if (!ignoreMomentum)
				{
					myChest.gameObject.rigidbody.AddForceAtPosition(lastMomentum, lastHitLocation, ForceMode.Impulse);
				}
			}
			if ((myBody != null) && (myBody.gameObject.rigidbody != null))
			{
				myBody.gameObject.rigidbody.angularVelocity = Vector3.zero;
				myBody.gameObject.rigidbody.velocity = Vector3.zero;
			}
		}
	}


	protected void ShowLowLevelDiedEffect()
	{
		// Animated death: hides the blood bar, stops firing and movement, then plays a death state
		// instead of enabling physics.
		this.EnableBloodBar(false);
		if (weaponManager != null && weaponManager.currentWeapon != null)
		{
			weaponManager.currentWeapon.StopFire();
		}

		if (transform.parent != null)
		{
			var navMeshAgent = transform.parent.GetComponentInChildren<NavMeshAgent>();
			if (navMeshAgent != null && navMeshAgent.enabled)
			{
				navMeshAgent.Stop();
				navMeshAgent.velocity.Set(0, 0, 0);
			}

			var characterController = transform.parent.GetComponent<CharacterController>();
			if (characterController != null)
			{
				characterController.enabled = false;
			}

			if (myAnimator != null && myAnimator.enabled)
			{
				myAnimator.SetBool("IsDead", true);

				if (FGlobalMiscData.Instance.isFreeMoveMode)
				{
					if (this is FPlayerPawn)
					{
						// Random.Range with int arguments excludes the maximum, so the player pawn
						// in free-move mode plays Die1, Die2 or Die3.
						int id = UnityEngine.Random.Range(1, 4);

						string animState = "Die" + id.ToString();
						myAnimator.CrossFade(animState, 0);
					}
					else
					{
						myAnimator.CrossFade("Die", 0);
					}

				}
				else
				{
					// Before Die plays, a player pawn is turned on the yaw axis only: the local
					// player faces along the camera's view, other pawns face their killer, or face
					// according to their bunker when there is no killer.
					if (this is FPlayerPawn)
					{
						if (controller is FPlayerController)
						{
							Vector3 lookDir = controller.gameObject.transform.position - Camera.main.transform.position;

							Quaternion quaternion = Quaternion.LookRotation(lookDir);
							controller.gameObject.transform.eulerAngles = new Vector3(0f, quaternion.eulerAngles.y, controller.gameObject.transform.eulerAngles.z);
						}
						else if (killer != null)
						{
							Vector3 lookDir = killer.gameObject.transform.position - controller.gameObject.transform.position;
							Quaternion quaternion = Quaternion.LookRotation(lookDir);
							controller.gameObject.transform.eulerAngles = new Vector3(0f, quaternion.eulerAngles.y, controller.gameObject.transform.eulerAngles.z);


						}
						else
						{
							FBunker bunker = null;
							if (controller is FSimulateController)
							{
								FSimulateController sc = (FSimulateController)controller;
								bunker = sc.CurBunker;
							}
							else if (controller is FOfflinePlayerAIController)
							{
								FOfflinePlayerAIController aiController = (FOfflinePlayerAIController)controller;
								if (aiController.curAttackingBunker != null)
								{
									bunker = (aiController.curAttackingBunker.GetComponent<FBunker>());
								}
							}


							if (null != bunker)
							{
								controller.gameObject.transform.eulerAngles = new Vector3(0f, -(bunker.PlayerYaw + bunker.StandUpYawOffset), controller.gameObject.transform.eulerAngles.z);
							}
						}
					}
					myAnimator.CrossFade("Die", 0);

				}
			}
		}
	}

	public void PlayDiedSound()
	{
		if (!FGlobalMiscData.IsPlaySound)return;
		// Respects both the global sound switch and the per-pawn isPlayDiedAudio flag.
		if (isPlayDiedAudio)
		{
			PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Died);
		}
	}


	public void PlaykillSound()
	{
		if (!FGlobalMiscData.IsPlaySound)return;

		PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_OneKill);
	}

	virtual public void ReallyDespawn()
	{
		// Despawns the parent when it carries the controller, otherwise the pawn itself, after
		// deadBodyExitsTime; the coroutine is stored so OnDestroy or NpcReborn can cancel it.
		// transform.parent must not be null.
		FController c = transform.parent.gameObject.GetComponent<FController>();

		if (c)
		{
           
			OnDiedDeSpawnCoroutine = FPoolUtils.Despawn(transform.parent.gameObject, deadBodyExitsTime, EPoolType.Unit);
		}
		else
		{
			OnDiedDeSpawnCoroutine = FPoolUtils.Despawn(gameObject, deadBodyExitsTime, EPoolType.Unit);
		}

	}

	protected void DoOnDiedCallBack()
	{
		if (onDied != null)
		{

			if (controller)
			{

				onDied(controller.gameObject);
			}
			else
			{

				onDied(gameObject);

			}

		}
	}

	public bool IsDied()
	{
		// Example: a bullet kill sets both isDead and isInBulleting, so this returns false and a
		// later Died call still runs; once Died clears isInBulleting it returns true.
		return isDead && !isInBulleting;
	}

	//这里是给npc用的，Controller销毁时重生
	virtual public void NpcReborn(int rebornHealth)
	{
		// Revives the pawn in place: it must be dead (IsDied) and allowed to revive (CanReborn),
		// otherwise the call is only logged.
		if (!IsDied())
		{
			FFileLogger.LogError(string.Format("FPawn::Reborn\tnot died, not reborn. pawnName:{0}, pawnID:{1}", pawnName, pawnID));
			return;
		}

		if (!CanReborn)
		{
			FFileLogger.LogError(string.Format("FPawn::Reborn\tcan not reborn. pawnName:{0}, pawnID:{1}", pawnName, pawnID));
			return;
		}

		// While set, OnDespawned keeps the ID and weapons and OnSpawned skips creating a new ID.
		IsInReborn = true;

		// The despawn scheduled at death is cancelled so the revived pawn is not returned to the
		// pool.
		if (OnDiedDeSpawnCoroutine != null)
		{
			StopCoroutine(OnDiedDeSpawnCoroutine);
			OnDiedDeSpawnCoroutine = null;
		}

		// OnSpawned zeroes the count, so it is saved and restored around the reset. Example: after
		// a second reborn RebornTimes is 2, and this call leaves it at 3.
		int oldRebornTimes = RebornTimes;      
		OnDespawned();
		OnSpawned();
		RebornTimes = oldRebornTimes;

		// Applied after OnSpawned's reset and clamped by the setter to maxHealth.
		Health = rebornHealth;

		var hbar = GetComponent<FHealthBar>();
		if (hbar != null)
			hbar.SetOwnerPawn(this);

		if (null != this.controller)
			this.controller.Reborn();

		RebornTimes++;
		IsInReborn = false;

		if (myTeamMark != null && FPlayerController.Instance != null && teamNum == FPlayerController.Instance.MyPawn.teamNum)
		{
			if (this.controller)
			{
				myTeamMark.OnFPawnReborn(this.controller.transform.position);
			}

		}
	}

	public virtual void Died(DamageType damageType, bool bServerNotifyDied = false)
	{
		// IsDied makes a second call return early, except after a bullet kill, which leaves IsDied
		// false.
		if (IsDied())
		{
			FDebug.LogWarning("Can't died more than once!");
			return;
		}

		// Marked dead first, so any call made during the steps below that checks isDead treats the
		// pawn as already dead.
		isDead = true;

		if (weaponManager != null && weaponManager.currentWeapon != null)
		{
			weaponManager.currentWeapon.StopFire();
		}

        if (_isInStiff)
        {
            // An unfinished stun is applied to the end at once, leaving the animator in its final
            // state before death effects start.
            BreakStiff();
        }

        if (null != this.UnitEventMgr)
        {
            this.UnitEventMgr.TriggerEvent(FUnitEventTrigger.TriggerType.Died, this);
        }

		// 只要枪没死，死了也算被子弹杀死
		isInBulleting = false;

		// Goes through the setter, so the health bar shows empty and OnHealthChanged receives 0.
		Health = 0;

		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAYER_HEALTH_CHANGE, controller, null);

		// The game manager records the kill with whatever killer was set, which is null when
		// nothing assigned one.
		if (gameManager != null)
			gameManager.Killed(killer, this, damageType);

		ShowDiedEffect();
		EnableBloodBar(false);

		//播放死亡CG，前提是damagetype必须不是自杀
		if(damageType != DamageType.DAMAGETYPE_SUICIDE && GetController() != null)
		{
			GetController().NotifyDeadCutscenes();
		}

		if (controller != null && controller.actionSender != null)
		{
			controller.actionSender.SendPawnDied(this);
		}


		if (transform.parent)
		{

			// Parent-level components are told through Unity's SendMessage; DontRequireReceiver
			// avoids an error when none of them handles OnDied.
			transform.parent.gameObject.SendMessage("OnDied", transform.parent.gameObject, SendMessageOptions.DontRequireReceiver);
		}

		DoOnDiedCallBack();
		// Automatic despawn applies outside team games, or to plain AI in any mode; human-driven
		// pawns, pawns without a parent and a negative deadBodyExitsTime keep the body.
		if (!FGlobalMiscData.Instance.IsTeamGame() || (controller is FAIController && !(controller is FOfflinePlayerAIController)))
		{
			if (!IsHummanControlled() && deadBodyExitsTime >= 0)
			{
				if (transform.parent != null)
				{
					ReallyDespawn();
				}
			}
		}

		// Drop rolls run in order: table drop, super-soldier drop, goblin drop, then level drop;
		// each returns early when its mode or unit type does not apply.
		ProcessDropItem();
		ProcessSuperSoldierDropItem();
		ProcessGoblinDropItem();
		ProcessLevelDropItem();
		//移除pawn身上的所有buff
		CleanPawnBuffs();

		// Any sound the pawn is playing is cut before the death sound starts.
		if (audio != null)
		{
			audio.Stop();
		}
		PlayDiedSound();

		if (myTeamMark != null && FPlayerController.Instance != null && teamNum == FPlayerController.Instance.MyPawn.teamNum)
		{
			if (this.controller)
			{
				myTeamMark.OnFPawnDied(this.controller.transform.position);
			}

		}
		if (null != parentPawn)
		{
			parentPawn.OnChildPawnDied(this);
		}
		if (null != childPawn)
		{
			childPawn.OnParentPawnDied(this);
		}
	}

    protected void CleanPawnBuffs()
	{
		//移除pawn身上的所有buff
		BuffDataMsg removemsg = new BuffDataMsg();
		// Fires the buff clean event with target type 1 and only this pawn in the target list.
		if (removemsg != null)
		{
			removemsg = new BuffDataMsg();
			removemsg.buffTargetType = 1;
			removemsg.targetList.Add(this);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_CLEAN_EVENT, removemsg, null);
		}
	}

	public void ProcessLevelDropItem()
	{
		// Level drops exist only in challenge-new mode and only when one was assigned to this
		// pawn.
		if (!FGlobalMiscData.Instance.IsChallengeNewMode())
		{
			return;
		}
		if (levelDropItem != null)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_LEVEL_DROPITEM, this, levelDropItem);
		}
	}

	public void ProcessGoblinDropItem()
	{
		if (!FGlobalMiscData.Instance.IsChallengeNewMode())
		{
			return;
		}

		// Only goblins drop here; their drop is found by the index allocated when UnitType was
		// set, then registered in the current level's drop boxes, the save data, an event and the
		// statistics.
		if (this.unitType != FTLSpawnItem.eUnitType.Goblin)
		{
			return;
		}

		DropItem gobDropItem = FChallengeNewManager.Instance.GetGoblinDropItem(this.goblinIndex);

		if (gobDropItem == null)
		{
			return;
		}

		FChallengeNewManager.Instance.AddDropBoxInCurLevelIndex(gobDropItem);

		FChallengeNewManager.Instance.LevelSaveData.OnGlobinDropItem(gobDropItem);
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_LEVEL_DROPITEM, this, gobDropItem);

		FGameManager.Instance.DesertStar.OnGoblinDied(this);
	}

	public void ProcessSuperSoldierDropItem()
	{
		if (!FGlobalMiscData.Instance.IsChallengeNewMode())
		{
			return;
		}

		// Same flow for super soldiers, using their own index, but without the statistics call.
		if (this.UnitType != FTLSpawnItem.eUnitType.Super)
		{
			return;
		}

		protocol.DropItem dropItem = FChallengeNewManager.Instance.GetSuperSoldierDropItem(this.superSoldierIndex);
       
		if (dropItem == null)
		{
			return;
		}

		FChallengeNewManager.Instance.AddDropBoxInCurLevelIndex(dropItem);

		FChallengeNewManager.Instance.LevelSaveData.OnSuperSoliderDropItem(dropItem);

		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_LEVEL_DROPITEM, this, dropItem);


	}

	virtual public void ProcessDropItem()
	{
		// Drops apply only in a challenge mode, with a configured table ID and, in challenge-new
		// mode, with CanDropProp set.
		if (!FChallengeManager.IsChlging && !FGlobalMiscData.Instance.IsChallengeNewMode())
		{
			return;
		}

		if (iDropItemTableId == 0)
		{
			return;
		}


		if (FGlobalMiscData.Instance.IsChallengeNewMode() && this.CanDropProp == false)
		{
			return;
		}

		tdrStruct.ResInGameDropItemCfg dropItemCfg = FTableMgr.Instance.inGameDropItemCfg.FindRecord(iDropItemTableId);
		if (dropItemCfg == null)
		{
			FDebug.LogError("FPawn DropItem: dropItemCfg is null, tableId=" + iDropItemTableId);
			return;
		}

		// Two rolls decide the drop. Example: fProbability 0.3 and a first roll of 0.5 gives
		// nothing. A first roll of 0.2 with fBuffProbability 0.6 and a second roll of 0.8 tries a
		// skill item, falling back to a buff when none is returned; a second roll of 0.4 drops a
		// buff directly.
		float rate = UnityEngine.Random.Range(0.0f, 1.0f);
		if (rate > dropItemCfg.fProbability)
		{
			return;
		}
		
		float buffRate = UnityEngine.Random.Range(0.0f, 1.0f);

		// 掉落技能道具概率
		if (buffRate > dropItemCfg.fBuffProbability)
		{
			int itemId = -1;
			if(FChallengeManager.IsChlging)
			{
				itemId =  FChallengeManager.Instance.DropItem(dropItemCfg, this.IsBoss());
			}
			else if(FGlobalMiscData.Instance.IsChallengeNewMode())
			{
				itemId = FChallengeNewManager.Instance.DropItem(dropItemCfg, this.IsBoss());
			}

			if (itemId != -1)
			{
				DropSkillItem(itemId);
			}
			else
			{
				//掉落buff道具概率
				int buffId = -1;
				if (FChallengeManager.IsChlging)
				{
					buffId = FChallengeManager.Instance.DropBuff(dropItemCfg);
				}
				else if (FGlobalMiscData.Instance.IsChallengeNewMode())
				{
					buffId = FChallengeNewManager.Instance.DropBuff(dropItemCfg);
				}

				if (buffId != -1)
				{
					DropBuff(buffId);
				}
			}
		}
		else
		{
			// Picks the older challenge manager when its challenge is running, otherwise the new
			// one.
			int buffId = FChallengeManager.IsChlging ? FChallengeManager.Instance.DropBuff(dropItemCfg) : FChallengeNewManager.Instance.DropBuff(dropItemCfg);
			if (buffId != -1)
			{
				DropBuff(buffId);
			}
		}
	}



	private int GetRandomItemId(tdrStruct.ResInGameDropItemCfg dropItemCfg, out tdrStruct.InGameDropType dropType)
	{
		// Weighted pick among entries with a positive ID and weight. Random.Range with ints
		// excludes the maximum. Example: A (id 5, weight 2), B (id 0, weight 3), C (id 7, weight
		// 5) give a total of 7 and a roll of 0 to 6; the running weight includes B, so rolls 0 to
		// 2 choose A and 3 to 6 choose C.
		int totolWeight = 0;
		dropType = tdrStruct.InGameDropType.INGAME_DROP_TYPE_BUFF;

		for (int i = 0; i < dropItemCfg.iDropTypeNum; i++)
		{
			if (dropItemCfg.astDropDescs[i].iItemID > 0 && dropItemCfg.astDropDescs[i].iItemWeight > 0)
			{
				totolWeight += dropItemCfg.astDropDescs[i].iItemWeight;
			}
		}

		int itemId = 0;
		float random = UnityEngine.Random.Range(0, totolWeight);
		int weight = 0;
		for (int i = 0; i < dropItemCfg.iDropTypeNum; i++)
		{
			weight += dropItemCfg.astDropDescs[i].iItemWeight;
			if (dropItemCfg.astDropDescs[i].iItemID > 0 && weight > 0 && random <= weight)
			{
				dropType = (tdrStruct.InGameDropType)dropItemCfg.astDropDescs[i].iItemType;
				itemId = dropItemCfg.astDropDescs[i].iItemID;
				break;
			}
		}

		// Returns 0 when no entry is chosen; dropType then keeps the buff type set at the top.
		return itemId;
	}

	public void DropSkillItem(int itemResId)
	{
		//添加进道具NEW列表
		FGlobalPlayerData.Instance.AddPickupItem(itemResId, 1);

		if (FGameManager.Instance != null)
			FGameManager.Instance.DesertStar.OnPlayerGainPickUpItem(itemResId, 1);

		if (FGlobalMiscData.Instance.IsStandalonePVEMode())
		{
			var p = FPlayerController.Instance;

			if (p != null && p.actionSender != null)
			{
				p.actionSender.SendGainPickup(itemResId);
			}
		}

		tdrStruct.ResInGameDropItemMappingCfg dropItemCfg = FTableMgr.Instance.inGameDropItemMappingCfg.FindRecord(itemResId);
		if (dropItemCfg == null)
		{
			FDebug.LogError("FPawn DropItem: dropItemCfg is null, tableId=" + iDropItemTableId + ", itemId=" + itemResId);
			return;
		}

		// The prefab path is stored as a byte array in the table and converted before spawning at
		// the pawn's position.
		string resPath = FTableMgr.BytesToString(ref dropItemCfg.szPrefabPath);
		FPoolUtils.Spawn(resPath, transform.position, transform.rotation,EPoolType.Default);

		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_SHOW_PICKUP_ITEM, itemResId, transform.position);
	}

	public void DropBuff(int buffId)
	{
		// The buff goes to the local player's pawn, not to the pawn that dropped it; this pawn is
		// only recorded as the source.
		var player = FPlayerController.Instance.MyPawn as FPlayerPawn;

		BuffDataMsg buffDataMsg = new BuffDataMsg();
		tdrStruct.ResBuffCfg cfg = FTableMgr.Instance.buffCfgTable.FindRecord(buffId);
		if (cfg == null)
		{
			return;
		}

		buffDataMsg.buffID = buffId;
		buffDataMsg.buffTargetType = cfg.iTargetType;
		buffDataMsg.source = this;

		// Pawn buffs target the player; weapon buffs target every non-skill gun; any other target
		// type drops nothing and shows no tip.
		if (cfg.iTargetType == (int)BuffTargetType.BUFF_TARGET_PAWN)
		{
			buffDataMsg.targetList.Add(player);
		}
		else if (cfg.iTargetType == (int)BuffTargetType.BUFF_TARGET_WEAPON)
		{

			if(player.weaponManager)
			{
				foreach (FWeaponKeyBinder gun in player.weaponManager.guns)
				{
					if (gun == null || gun.bSkillWeapon)
					{
						continue;
					}

					buffDataMsg.targetList.Add(gun.gun);
				}
			}
		}
		else
		{
			return;
		}

		string buffName = FTableMgr.BytesToString(ref cfg.szBuffName);

		FHUD hud = FPlayerController.Instance.myHUD;
		if (hud != null)
		{
			// The pickup tip is placed on the side of the player's current bunker.
			bool isRightSide = FPlayerController.Instance.CurBunker.BunkerSideType == (int)FBunker.SideType.SideType_Right;
			if (hud.pickBuffTips != null)
				hud.pickBuffTips.ShowPickBuffName(buffName, isRightSide);
		}

		if (buffName.Length > 0)
		    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_MSGID_BUFFTIPS, this, buffName);

		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_ADDBUF, buffDataMsg, new FBuffSrcInfo(BuffSrcType.BUFF_SRC_PICK, 0, GetID()));
	}

	/// <summary>
	/// / 指挥官实战模式中, 船员复活,需要来到游戏区, 然后也消失
	/// </summary>
	virtual public void Rescued()
	{
		// Plays the same stop-and-freeze steps as a death without calling Died, so there are no
		// drops, kill events or death messages, then despawns the parent after the body delay.
		EnableBloodBar(false);

		if (weaponManager != null && weaponManager.currentWeapon != null)
		{
			weaponManager.currentWeapon.StopFire();
		}

		if (transform.parent != null)
		{
			var navMeshAgent = transform.parent.GetComponentInChildren<NavMeshAgent>();
			if (navMeshAgent != null && navMeshAgent.enabled)
			{
				navMeshAgent.Stop();
				navMeshAgent.velocity.Set(0, 0, 0);
			}

			var characterController = transform.parent.GetComponent<CharacterController>();
			if (characterController != null)
			{
				characterController.enabled = false;
			}

			if (myAnimator != null && bCloseAnimatorOnDied)
			{
				myAnimator.enabled = false;
			}

			if (transform.parent)
			{
				transform.parent.gameObject.SendMessage("OnDied", transform.parent.gameObject, SendMessageOptions.DontRequireReceiver);
			}

			if (!IsHummanControlled() && deadBodyExitsTime >= 0.0f)
			{
				FPoolUtils.Despawn(transform.parent.gameObject, deadBodyExitsTime, EPoolType.Unit);
			}
		}

		FTaskManager.NotifyKillOf(new FTaskTargetRescued() { obj = this });
	}

	/// <summary>
	///  指挥官实战模式中, 船员复活完之后, 船员会呆在原地不动, 同时血条消失, 
	///  鉴于出生点会动态更改, 故不采用原有的Rescued方式, 3秒消失且不复活
	/// </summary>
	virtual public void Disappear(bool imd = false, EPoolType pool = EPoolType.Unit)
	{
		// Removes the pawn without Died: it is marked dead, loses its buffs and is taken off the
		// bot list; the controller object is despawned at once when imd is true, otherwise after
		// deadBodyExitsTime for pawns not driven by a human.
		isDead = true;

		//移除pawn身上的所有buff
		CleanPawnBuffs();

		EnableBloodBar(false);

		if (weaponManager != null && weaponManager.currentWeapon != null)
		{
			weaponManager.currentWeapon.StopFire();
		}

		if (transform.parent != null)
		{
			var navMeshAgent = transform.parent.GetComponentInChildren<NavMeshAgent>();
			if (navMeshAgent != null && navMeshAgent.enabled)
			{
				navMeshAgent.Stop();
				navMeshAgent.velocity.Set(0, 0, 0);
			}

			var characterController = transform.parent.GetComponent<CharacterController>();
			if (characterController != null)
			{
				characterController.enabled = false;
			}

			if (myAnimator != null && bCloseAnimatorOnDied)
			{
				myAnimator.enabled = false;
			}

			FBotPawn pawn = this as FBotPawn;

			FBotPawn.RemoveBot(pawn); //从机器人列表中移除

			//the controller will be despawned, and the pawn will be also despawned
			FController c = GetController();
			if (c != null)
			{
				GetController().OnDied(c.gameObject);

				if (imd)
				{
					FPoolUtils.Despawn(c.gameObject, pool);
				}
				else if (!IsHummanControlled() && deadBodyExitsTime >= 0.0f)
				{
					FPoolUtils.Despawn(c.gameObject, deadBodyExitsTime, pool);
				}
			}
		}
	}


	public void OnHurt()
	{

		// Dead pawns do not report hurts; living ones forward to the controller with the parent
		// object.
		if (isDead)
		{
			return;
		}
		if (controller && transform.parent != null)
		{
			controller.OnHurt(transform.parent.gameObject);
		}
	}

	public void ShowDamageText(int value)
	{
		// Numbers are skipped after the game ends, when disabled for this pawn, without an
		// attacker, in PvP for attackers outside the local player's team, and in observer mode.
		if (FGameManager.Instance.IsNowGameEnd())

			return;
		if (!isShowDamageNumber)
			return;
		if (attackPawn == null)
			return;
		if (FGlobalMiscData.Instance.IsPVPMode() && attackPawn.teamNum != FPlayerController.Instance.teamNum)
			return;


		if (FPVPManger.Instance.IsObMode())
			return;

		DamageNumberType damageType = DamageNumberType.TEXT_COMMSHOT;
		if (isHeadShoot)
		{
			damageType = DamageNumberType.TEXT_HEADSHOT;
		}
		else if (isCritShot)
		{
			damageType = DamageNumberType.TEXT_CRITSHOT;
		}

		FDamageNumberMgr numberMgr = this.attackPawn.DamageNumberMgr;
		if (numberMgr != null)
		{
			// Explosive damage uses the point MakeExplosionDamage stored on this pawn, treating
			// Vector3.zero as not set and falling back to the head; other damage appears at the
			// last hit point with head-shot, crit or common style.
			if( lastDamageType == DamageType.DAMAGETYPE_EXPLOSION || lastDamageType == DamageType.DAMAGETYPE_RPG || lastDamageType == DamageType.DAMAGETYPE_GRENADE)
			{
				if (exploreDamageHitPosition != Vector3.zero)
				{
					numberMgr.CreateOneNumberObj(value, exploreDamageHitPosition, this.explodeDamageTextType, this.explodeDamageTextScale);
				}
				else 
				{
					numberMgr.CreateOneNumberObj(value, GetHeadPostion(), this.explodeDamageTextType, this.explodeDamageTextScale);
				}
			}
			else
			{
				numberMgr.CreateOneNumberObj(value, lastHitLocation, damageType, 1);
			}
		}
	}

	public void ShowDamageText(int value, System.Object attackerObj, DamageNumberType damageType)
	{
		if (FGameManager.Instance.IsNowGameEnd())
			return;

		if (!isShowDamageNumber)
			return;

		if (attackerObj == null)
			return;

		FPawn attackerPawn = null;

		// The attacker may be a pawn or a weapon; a weapon is traced to its owner's manager, and
		// the number always appears at the head position.
		if( attackerObj is FPawn)
		{
			attackerPawn = attackerObj as FPawn;
		}
		else if(attackerObj is FWeapon)
		{
			FWeapon weapon = attackerObj as FWeapon;
			if( weapon == null || weapon.weaponManager == null)
			{
				return;
			}
			attackerPawn = weapon.weaponManager.OwnerPawn;
		}

		if (attackerPawn == null)
		{
			return;
		}

		FDamageNumberMgr numberMgr = attackerPawn.DamageNumberMgr;
		if( numberMgr == null)
		{ 
			return;
		}

		numberMgr.CreateOneNumberObj(value, GetHeadPostion(), damageType, 1);
	}

	/// <summary>
	/// / 判断是否拥有无敌buff
	/// </summary>
	/// <returns></returns>
	public bool HasInvincibleBuff()
	{
		// The stacking count is required by the out parameter of the lookup but is not used
		// afterwards.
		int stackingCount = (int)BuffTargetType.E_BuffTarget_Player;     //假定为角色层作为层数
		if (FBuffMgr.Instance != null)
		{
			FBuffBase buff = FBuffMgr.Instance.GetBuffBySubType((int)BuffSubType.BST_INVINCIBLE, this, out stackingCount);
			return (buff != null);
		}
		return false;
	}

	// 不可更改名字，因为Bullet.cs里头也有相应的函数重写了，其它地方也调用了
	virtual public int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float weaponSunder = 0)
	{
		// Ordered gates: hurt switched off, invincible buff or global ignore, timed invincibility,
		// self-damage, friendly fire, then death. Each one returns 0 without changing health.
		if (FGameManager.Instance.IsTurnOffHurt)
		{
			return 0;
		}

		if (HasInvincibleBuff() || FSystemSetting.IsIgnoreAllDamage())
		{
			// Free-move AI still gets the hit event while immune, so it can react to being shot.
			if(controller != null && controller is FFreeMoveAIController)
			{
				controller.OnTakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
			}
			return 0;
		}

		if (Time.time > invincibleEndTime)
		{
			isInvincible = false;
		}

		if (isInvincible || FSystemSetting.IsIgnoreAllDamage())
		{
			if(controller != null && controller is FFreeMoveAIController)
			{
				controller.OnTakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
			}
			return 0;
		}

		if (instigatedBy == this)
		{
			return 0;
		}

		// Friendly fire is blocked only when the instigator has a real team (not 255) equal to
		// this pawn's team.
		if (instigatedBy != null &&( instigatedBy.teamNum != 255 && instigatedBy.teamNum == teamNum))
			return 0;

		if (!isDead)
		{
			if (controller != null)
			{
				if (null != this.UnitEventMgr)
				{
					this.UnitEventMgr.TriggerEvent(FUnitEventTrigger.TriggerType.TakeDamage, this, damage);
				}
				controller.OnTakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
			}

			// The final damage is computed even when the client does not apply it, so callers and
			// OnShowHurt always receive the reduced value.
			int finalDamage = GetFinalDamage(damage, damageType, instigatedBy, weaponSunder);

			lastMomentum = momentum;
			lastHitLocation = hitLocation;


			// Health changes here only when the client computes damage; otherwise the method just
			// shows the hurt and returns the value.
			if (FPVPManger.IsClientCalcuDamage())
			{
				Health = Health - finalDamage;

				if (Health <= 0)
				{
					Health = 0;

					// The instigator gets the kill; a hit without one falls back to lastHitBy.
					if (instigatedBy != null)
					{
						killer = instigatedBy;
					}
					else
					{
						killer = lastHitBy;
					}

					//判断能不能子弹死
					if (controller != null && instigatedBy != null && instigatedBy.controller != null && instigatedBy.controller is FPlayerController && FPlayerController.Instance.IsBulletkill(null))
					{
						//子弹死
						isDead = true;
						// Bullet kill: the pawn counts as dead but IsDied stays false, and Died is
						// left to whoever handles the bullet-killed event.
						isInBulleting = true;
						dieDamageType = damageType;

						FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_BULLET_KILLED, hitLocation, this);
					}
					else
					{
						Died(damageType);
					}
				}
				else
				{
					if (FGlobalMiscData.Instance.IsPVPMode() && FPlayerController.Instance.MyPawn != this)
					{
					}
					else
					{
						// Low-health cue for the local pawn, or for every pawn outside PvP.
						// Example: maxHealth 200 and health dropping to 55 gives 0.275, so the
						// sound plays once; healing to 80 (0.4) re-arms it.
						float healthPercent = (float)Health / maxHealth;

						if (healthPercent <= 0.3f && !isLowHealthSoundPlay)
						{
							isLowHealthSoundPlay = true;
							PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_HPPERCENT);
						}
						else if (healthPercent > 0.3f && isLowHealthSoundPlay)
						{
							isLowHealthSoundPlay = false;
						}
					}
				}
			}

			// Also runs when the client does not own health, so sounds, numbers and damage totals
			// still update.
			OnShowHurt(finalDamage, damageType, instigatedBy);

			return finalDamage;
		}

		return 0;

	}

	public void OnShowHurt(int dmg, DamageType damageType, FPawn instigatedBy)
	{
		// Writes lastDamageType and attackPawn before ShowDamageText, which reads both to choose
		// the number's style, position and owner.
		OnHurt();
		if (soundBank != null)
		{
			soundBank.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Wounded);
		}

		// In team PvE, bullet hits do not flash the screen red; other damage types do.
		if (!FGlobalMiscData.Instance.IsTeamPVEMode() || damageType != DamageType.DAMAGETYPE_BULLET)
		{
			ShowScreenDamageRed(dmg);
		}

		lastDamageType = damageType;
		attackPawn = instigatedBy;
		ShowDamageText(dmg);

		this.OnShowHudDamageHit(instigatedBy);
		// Damage is added to this pawn and its parent as received, and to the instigator, its
		// SnowFox partner and its parent as dealt; mercenary damage also goes to the game
		// statistics.
		DamageInput += dmg;

		if (ParentPawn)
		{
			ParentPawn.DamageInput += dmg;
		}

		if (instigatedBy != null)
		{
			instigatedBy.DamageOutput += dmg;

			if ((instigatedBy.controller is FAIController_SnowFox))
			{
				FLansquenetPawn bengLanPawn = instigatedBy as FLansquenetPawn;
				if (bengLanPawn != null)
				{
					FLansquenetPawn fangLanPawn = bengLanPawn.partnerPawn;
					if (fangLanPawn != null)
					{
						fangLanPawn.damageOutput += dmg;
					}
				}
			}

			if (instigatedBy.ParentPawn != null)
			{
				instigatedBy.ParentPawn.damageOutput += dmg;
			}

			if (instigatedBy is FLansquenetPawn)
			{
				FLansquenetPawn lanPawn = instigatedBy as FLansquenetPawn;
				if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
				{
					FGameManager.Instance.DesertStar.OnLansquenetMakeDamage(dmg, lanPawn.lansquentIndex);

					if (lanPawn.isFocusAttackState)
					{
						FGameManager.Instance.DesertStar.OnFocusAttackMakeDamage(dmg);
					}
				}
			}
		}
	}

	protected void OnShowHudDamageHit(FPawn instigatedBy)
	{
		FPlayerController pc = controller as FPlayerController;
		if (pc != null)
		{
			if (pc.myHUD != null && pc.myHUD.damageDirection != null)
			{
				pc.myHUD.damageDirection.Show(instigatedBy, this);
			}
		}
		else
		{
			// A pawn driven by a vehicle controller shows the damage direction on the local
			// player's HUD.
			if (controller is FPlayerVehicleController)
			{
				pc = FPlayerController.Instance;
				if (pc != null && pc.myHUD.damageDirection != null)
				{
					pc.myHUD.damageDirection.Show(instigatedBy, this);
				}
			}
		}
	}

	virtual public void Suicide(protocol.SuicideReason reason)
	{
		// The pawn is its own killer, so kill handling can tell a suicide apart; the suicide
		// reason goes to the server after the local death.
		killer = this;
		Died(DamageType.DAMAGETYPE_SUICIDE);

		SendSuicide(reason);

		isDead = true;
	}

	public void ClearOnGameEnd()
	{
		// Ends a living pawn at game end without Died: no drops, kill report or death message,
		// only the onDied subscribers, the controller's OnDied and the death visuals.
		if (isDead)
		{
			return;
		}
		killer = this;
		isDead = true;
		Health = 0;
		if (onDied != null)
		{
			if (controller)
			{
				onDied(controller.gameObject);
			}
			else
			{
				onDied(gameObject);
			}
		}
		if (controller != null)
		{
			controller.OnDied(controller.gameObject);
		}

		ShowDiedEffect();
	}

	virtual public bool IsHummanControlled()
	{
		// Same checks as IsPlayerControlledPawn, but virtual so subclasses can widen it.
		if (controller is FPlayerController)
		{
			return true;
		}

		if (controller is FPlayerVehicleController)
		{
			return true;
		}

		return false;
	}

	virtual public bool IsLocallyControlled()
	{
		// The simulate check comes first, so a simulated controller is never treated as local even
		// if a later check would also match it.
		if (controller is FSimulateController)
		{
			return false;
		}

		if (controller is FAIController)
		{
			return true;
		}

		if (controller is FPlayerVehicleController)
		{
			return true;
		}

		return IsHummanControlled();
	}

	public bool IsSimPawn()
	{
		if (controller is FSimulateController)
		{
			return true;
		}

		else if (controller is FAIController_SnowFox)
		{
			FLansquenetPawn lanPawn = controller.MyPawn as FLansquenetPawn;

			if (lanPawn == null)
			{
				FDebug.LogError("lansPawn is null");
				return false;
			}

			if (lanPawn.partnerPawn != null && lanPawn.partnerPawn.controller is FSimulateController)
			{
				return true;
			}
		}

		return false;
	}

	public bool IsAiPawn()
	{
		return (controller is FAIController);
	}

	public bool IsOfflinePawn()
	{
		return (controller is FOfflinePlayerAIController);
	}

	public void ShowScreenDamageRed(int damage)
	{
		// Red screen flashes are skipped on low-end machines and shown only for pawns driven by
		// FPlayerController.
		if (FSystemSetting.IsLowLevelMachine())
			return;
		if (IsHummanControlled())
		{
			FPlayerController pc = controller as FPlayerController;
			if (pc != null && pc.myHUD != null && pc.myHUD.lowHealthMenu != null)
			{
				pc.myHUD.lowHealthMenu.ShowDamageScreenRed(damage);
			}
		}
	}

	public void PlayerCoverSound(bool bEnterCover)
	{
		if (!FGlobalMiscData.IsPlaySound)return;
		if (bEnterCover)
		{
			audio.PlayOneShot(enterCoverSound, coverSoundVolume);
		}
		else
		{
			audio.PlayOneShot(exitCoverSound, coverSoundVolume);
		}
	}

	virtual public void PlayOneShot(AudioClip sound, float volume)
	{
		if (!FGlobalMiscData.IsPlaySound)return;

		if (sound != null)
		{
			audio.PlayOneShot(sound, volume);
		}
	}

	public void PlaySoundBank(ESoundBankItemType soundBankItemType)
	{
		if (!FGlobalMiscData.IsPlaySound)
			return;


		if (soundBank == null)
		{
			return;
		}

		soundBank.PlaySoundBank(soundBankItemType);

	}

	public int GetRewardScore(int multiKillLevel)
	{
		float reward = 0;
		// Score rows are looked up by the pawn's level; without a row the reward is 0.
		tdrStruct.ResSoldierScore sScore = FTableMgr.Instance.soldierScoreTable.FindRecord(this.level);
		if (sScore != null)
		{
			if (isHeadShoot)
			{
				reward = sScore.fShootHeadScore;
			}
			else
			{
				// Multi-kill score scales with the kill level, capped at 10. Example: a per-level
				// score of 5, kill level 12 and scoreFactor 1 give 5 × 10 = 50; the cast to int
				// truncates any fraction.
				reward = sScore.fMultiKilledScore * Mathf.Min(multiKillLevel, 10);
			}

		}
		else
		{
			reward = 0;
		}

		return (int)(reward * scoreFactor);
	}

	public int GetBaseScore()
	{
		float reward = 0;
		tdrStruct.ResSoldierScore sScore = FTableMgr.Instance.soldierScoreTable.FindRecord(this.level);
		if (sScore != null)
		{
			reward = sScore.fKilledScore;
		}
		else
		{
			reward = 0;
		}

		return (int)(reward * scoreFactor);
	}

	/// <summary>
	/// / 帮助我算出最终应该获得的金币值
	/// </summary>
	public int GetRewardGold()
	{
		// Head shots pay double gold.
		if (isHeadShoot)
		{
			return rewardGold * 2;
		}
		else
		{
			return rewardGold;
		}
	}

	public Vector3 GetExactHeadPosition()
	{
		Vector3 rtnPos;

		if (myHead != null)
		{
			// When the head has a sphere collider, its local center is turned into a world offset,
			// which includes rotation and scale, so the result is the collider's center rather
			// than the bone origin.
			rtnPos = myHead.transform.position;

			var light = myHead.GetComponent<SphereCollider>();
			if (light != null)
			{
				rtnPos += myHead.transform.localToWorldMatrix.MultiplyVector(light.center);
			}
		}
		else
		{
			rtnPos = transform.position;
			// Without a head bone, the fallback is 1 unit above the pawn's origin.
			rtnPos.y += 1;
		}

		return rtnPos;
	}

	public Vector3 GetHeadPostion()
	{
		// Fallback order: head bone, then the assist aim point, then 1 unit above the pawn.
		if (myHead != null)
		{
			return myHead.transform.position;
		}
		else if (assitAimPoint)
		{
			return assitAimPoint.transform.position;
		}
		else
		{
			Vector3 pawnPos = transform.position;
			pawnPos.y += 1;

			return pawnPos;
		}
	}

	public Vector3 GetBoundCenter()
	{
		// Falls back to the head position when no skinned mesh was found in Awake.
		if (skinnedmeshRender != null)
		{
			return skinnedmeshRender.bounds.center;
		}
		else
		{
			return GetHeadPostion();
		}
	}

	/// <summary>
	/// / 判断用投弹的手  实际是反手
	/// </summary>
	/// <returns></returns>
	virtual public Transform GetThrowGrenadeHand()
	{
		// Grenades are thrown with the hand not holding the weapon; with no weapon or another hold
		// type, the left hand socket is used.
		if (weaponManager != null && weaponManager.currentWeapon != null)
		{
			if (weaponManager.currentWeapon.curHoldType == HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND)
			{
				return GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_LEFT_HAND);
			}
			else if (weaponManager.currentWeapon.curHoldType == HoldWeaponType.HOLD_WEAPON_TYPE_LEFT_HAND)
			{
				return GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND);
			}
		}

		return GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_LEFT_HAND);
	}

	public Transform GetWeponSocketTransform(HoldWeaponType holdType)
	{
		// Returns the first socket with a matching hold type, else the first socket found, else
		// the pawn's own transform when there are no sockets.
		FWeaponSocket[] wsArray = this.GetComponentsInChildren<FWeaponSocket>();
		if(wsArray.Length<=0)
		{
			FDebug.LogForDebug("FPawn::GetWeponSocketTransform, not find hold type:" + holdType);
			return this.transform;
		}

		FWeaponSocket resultSocket = wsArray[0];
		for (int i = 0; i < wsArray.Length;i++ )
		{
			if (wsArray[i].HoldType == holdType)
			{
				resultSocket = wsArray[i];
				break;
			}
		}

		return resultSocket.transform;
	}

	public Transform GetWeponSocketTransformBySocketID( int socketID)
	{
		// Unlike the hold-type lookup, a socket ID that matches nothing returns the pawn's
		// transform, not the first socket.
		FWeaponSocket[] wsArray = this.GetComponentsInChildren<FWeaponSocket>();
		if (wsArray.Length <= 0)
		{
			return this.transform;
		}

		FWeaponSocket resultSocket = wsArray[0];
		for (int i = 0; i < wsArray.Length; i++)
		{
			if (wsArray[i].socketID == socketID)
			{
				resultSocket = wsArray[i];
				return resultSocket.transform;
			}
		}

		return this.transform;
	}

	public Transform GetSocketTransform(HoldWeaponType holdType, int socketID)
	{
		// Hold type NA selects the socket by ID; any other hold type ignores the ID.
		if (holdType != HoldWeaponType.HOLE_WEAPON_TYPE_NA)
			return GetWeponSocketTransform(holdType);
		else
			return GetWeponSocketTransformBySocketID(socketID);
	}

	public bool CanGenHitPawnEffect()
	{
		if (Time.time < hitPawnEffectInterval + lastPlayHitPawnEffectTime)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public void RefreshGenHitPawnEffectTime()
	{
		// Callers that spawn a hit effect call this afterwards, so CanGenHitPawnEffect throttles
		// the next one.
		lastPlayHitPawnEffectTime = Time.time;
	}

	virtual protected void MakeExplosionDamage(DamageType damageType, float damage, float explosionRadius, float explosionForce, float blownUpMoument, float moument, bool hitSameTeam = true, bool onlyHurtPlayer = false)
	{
		// The explosion damages pawns around this pawn; killer is the credited attacker, used for
		// team checks, as the instigator and to send the report.
		List<FPawn> pawns = new List<FPawn>();
		Vector3 center = transform.position;

		if (onlyHurtPlayer)
		{
			if (FPlayerController.Instance != null && !FPlayerController.Instance.MyPawn.isDead)
			{
				// Only the local player is considered; comparing squared distances avoids a square
				// root. Example: radius 5 accepts a squared distance up to 25.
				float distance = (center - FPlayerController.Instance.transform.position).sqrMagnitude;
				if (distance <= explosionRadius * explosionRadius)
				{
					pawns.Add(FPlayerController.Instance.MyPawn);
				}
			}
		}
		else
		{
			Collider[] cs = Physics.OverlapSphere(center, explosionRadius);
			if (cs != null)
			{
				for (int i = 0; i < cs.Length; ++i)
				{
					// Colliders belong either to a pawn directly or to one of its damage parts,
					// which leads back to the owning pawn.
					FPawn pawn = cs[i].gameObject.GetComponent<FPawn>();
					if (pawn == null)
					{
						FDamagePart part = cs[i].gameObject.GetComponent<FDamagePart>();
						if (part != null)
						{
							pawn = part.GetOwnerPawn();
						}
					}
					// The killer is hit by its own blast only in PvP; other pawns must be alive,
					// not this pawn, and not on the killer's team. Without hitSameTeam, this
					// pawn's team is spared too, and the list check keeps pawns hit through
					// several colliders from being counted twice.
					if (pawn != null && pawn == killer)
					{
						if (FGlobalMiscData.Instance.IsPVPMode() && !pawns.Contains(pawn))
						{
							pawns.Add(pawn);
							pawn.exploreDamageHitBodyType = PawnBodyType.PAWN_BODY_CHEST;
							pawn.exploreDamageHitPosition = cs[i].ClosestPointOnBounds(center);
						}
					}
					else if (pawn != null && !pawn.isDead && pawn != this && !IsSameTeam(killer, pawn))
					{
						if (!hitSameTeam && IsSameTeam(this, pawn)) continue;
						if (!pawns.Contains(pawn))
						{
							pawns.Add(pawn);
							pawn.exploreDamageHitBodyType = PawnBodyType.PAWN_BODY_CHEST;
							pawn.exploreDamageHitPosition = cs[i].ClosestPointOnBounds(center);
						}
					}
				}
			}
		}

		FPawn pawnItr = null;
		if (pawns.Count > 0)
		{
			List<CSMatchSkillResultData> skillResultList = new List<CSMatchSkillResultData>();

			for (int i = 0; i < pawns.Count; ++i)
			{
				pawnItr = pawns[i];
				// Barrel pawns never take explosion damage from here.
				if (pawnItr != null && pawnItr != this && !(pawnItr is FBarrelPawn))
				{
					int finalDamage = pawnItr.GetFinalDamage((int)damage, damageType);
					if (FGlobalMiscData.Instance.IsPVPMode())
					{
						if (pawnItr == killer)
						{
							// In PvP the killer's own entry reports half damage; the hit itself
							// still goes through TakeDamage with the raw damage.
							finalDamage /= 2;
						}
						else if (IsSameTeam(killer, pawnItr))
						{
							continue;
						}
					}
					else
					{
						if (IsSameTeam(killer, pawnItr))
						{
							continue;
						}
					}

					// Knockback points from the explosion to the target, lifted by blownUpMoument
					// and scaled by moument.
					Vector3 force = (Vector3.Normalize(pawnItr.gameObject.transform.position - transform.position) + Vector3.up * blownUpMoument) * moument;

					pawnItr.isHeadShoot = false;

					// Dead state and health are read before the hit, because TakeDamage can change
					// both.
					bool isKilled = pawnItr.isDead;
					int healthBeforeHit = pawnItr.Health;
					pawnItr.ExploeDamageTextType = DamageNumberType.TEXT_COMMSHOT;

					// TakeDamage applies the victim's own armor again from the raw damage, and its
					// return value is what the barrel statistics receive.
					int actualDamage = pawnItr.TakeDamage((int)damage, killer, Vector3.zero, force, damageType);

					if (this is FBarrelPawn && FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
					{
						if (pawnItr.isDead)
						{
							FGameManager.Instance.DesertStar.OnBarrelKillPawn();
						}
						FGameManager.Instance.DesertStar.OnBarrelMakeDamage(actualDamage);
					}

					CSMatchSkillResultData itemdata = new CSMatchSkillResultData();
					itemdata.iTargetId = pawnItr.GetID();

					if (isKilled)
					{
						itemdata.iDamage = 0;	//如果死亡，则伤害给个0，否则会出血
					}
					else
					{
						itemdata.iDamage = finalDamage;
					}

					if (FGlobalMiscData.Instance.IsStandalonePVEMode())
					{
						itemdata.bKilled = pawnItr.isDead == true ? (byte)1 : (byte)0;
					}
					else
					{
						// Outside standalone PvE the kill flag is predicted from damage against
						// health before the hit, because health may not have been changed locally.
						itemdata.bKilled = (!isKilled && itemdata.iDamage >= healthBeforeHit) == true ? (byte)1 : (byte)0;
					}

					// The hit position is stored in the report in the protocol's position format.
					Utility.ToProtoPos(itemdata.stPosition, pawnItr.exploreDamageHitPosition);

					skillResultList.Add(itemdata);
				}
			}

			//这里要给服务器发送请求，如果是玩家自己主动爆炸的，则要发送技能到服务器；其它是npc被炸死，则需要通知服务器这里的爆炸伤害
			if (null != killer && null != killer.controller && null != killer.controller.actionSender)
			{
				// The results go to the server through the killer's action sender, tagged with
				// this pawn's explosion skill result and its position.
				killer.controller.actionSender.SendSkillResult((int)GetPawnExploreSkillResult(), damageType, skillResultList, this.transform.position, 1);
			}

			if (null != killer)
			{
				// Statistics are credited by who caused the explosion: the player, a monster (with
				// this pawn's boss flag) or a hired friend.
				if (killer.IsPlayerControlledPawn())
				{
					FGameManager.Instance.DesertStar.OnPlayerMakeSkillDmg(false, false, skillResultList);
				}
				else if (killer.IsBot() || killer.IsSimController())
				{
					FGameManager.Instance.DesertStar.OnMonsterMakeSkillDmg(skillResultList, this.IsBoss());
				}
				else if (killer.IsHireFriendLans())
				{
					FGameManager.Instance.DesertStar.OnFriendMakeSkillDmg(skillResultList);
				}
			}
		}
	}

	public bool IsOnGround()
	{
		return true;
	}

	public bool IsDucking()
	{
		return false;
	}

	public void AddDespawnEffect(GameObject effect)
	{
		// The list is created on first use; OnDespawned returns every effect in it to the effect
		// pool and empties it.
		if (despawnEffectList == null)
		{
			despawnEffectList = new List<GameObject>();
		}
		despawnEffectList.Add(effect);
	}

	virtual public void HealDamage(int amount, FPawn instigatedBy, bool isMedikitHeal = false)
	{
		// Healing applies only when the client owns health and the pawn is alive.
		if (!FPVPManger.IsClientCalcuDamage())
			return;

		if (isDead)
		{
			return;
		}

		Health += amount;
		// The result is kept between 1 and maxHealth. Example: maxHealth 100, health 90 and a heal
		// of 30 end at 100.
		Health = Mathf.Clamp(Health, 1, maxHealth);
		if (Health <= 0)
		{
			Died(DamageType.DAMAGETYPE_BULLET);
		}

		// Only FPlayerController pawns broadcast the health change used by the player HUD.
		if (controller is FPlayerController)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAYER_HEALTH_CHANGE, controller, null);
		}

		PlayShoutSound();
	}

	virtual public bool IsLansquenet()
	{
		if (transform.parent == null)
			return false;
		// Mercenaries are recognised by the Mercenary tag on the parent object.
		return transform.parent.gameObject.CompareTag("Mercenary");
	}

	virtual public bool IsPlayerVehicle()
	{
		return false;
	}

	virtual public bool IsEnemyVehicle()
	{
		return false;
	}

	public Transform GetHeadTransform()
	{
		return myHead;
	}

	protected void PlaySound(float distance)
	{
		if (!FGlobalMiscData.IsPlaySound)return;

		// Clips are picked at random from the near or far set by distance. With an empty array
		// Random.Range(0, 0) gives 0, which fails the bounds check, so nothing plays.
		audio.mute = false;
		int index;
		if (distance < farSoundDistance)
		{
			index = UnityEngine.Random.Range(0, nearSounds.Length);
			if (index < nearSounds.Length)
			{
				audio.PlayOneShot(nearSounds[index]);
			}
		}
		else
		{
			index = UnityEngine.Random.Range(0, farSounds.Length);
			if (index < farSounds.Length)
			{
				audio.PlayOneShot(farSounds[index]);
			}
		}
	}

	#region 属性

	/// <summary>
	/// Backing field of level; assigning it directly skips OnLevelChange and the health bar
	/// refresh.
	/// </summary>
	public int _level = 1;



	public void SetHealthPercent(int percent)
	{
		// Integer math, multiplying before dividing so less is lost. Example: maxHealth 250 at 33
		// percent gives 8250 / 100 = 82.
		Health = maxHealth * percent / 100;
	}

	public void SetPawnAmor(float value)
	{
		// Armor feeds GetFinalDamage's reduction formula.
		armorValue = value;
	}

	public float GetPawnAmor()
	{
		return armorValue;
	}

	public float GetWeaponPiercing()
	{
		return weaponPiercing;
	}

	public void SetWeaponPiercing(float value)
	{
		weaponPiercing = value;
	}

	protected virtual void OnTriggerPawnParallelEffect(ParaAttrTriggerData triggerData, System.Object data1 = null, System.Object data2 = null)
	{
	}

	virtual public void SetPawnWeaponHitPercent(int percent)
	{
	}

	virtual public void OnEnterVehicle(FVehicle vehicle)
	{
		myVehicle = vehicle;
	}

	virtual public void OnLeaveVehicle()
	{
		myVehicle = null;
	}

	virtual public void SetPawnAgility(int value)
	{
	}

	virtual public int GetPawnAgility()
	{
		return 0;
	}

	virtual public void SetPawnCrit(float value)
	{
	}

	virtual public float GetPawnCrit()
	{
		return 0;
	}

	virtual public void SetInvincible(bool bInvincible, float duration = 100f, EInvincibleReason reason = EInvincibleReason.INVINCIBLE_REASON_GAME)
	{
		// Enabling sets the end time from now. Example: at 10 s with the default 100 s it lasts
		// until 110 s. Disabling clears the flag but keeps the old end time.
		isInvincible = bInvincible;
		if (isInvincible)
		{
			invincibleEndTime = Time.time + duration;
		}
	}

	virtual public void SetTempInvincible(bool bInvincible, float duration = 100f)
	{
		// Same effect as SetInvincible, without a reason argument.
		isInvincible = bInvincible;
		if (isInvincible)
		{
			invincibleEndTime = Time.time + duration;
		}
	}
	#endregion

	virtual public void DoParallelEffect(bool bPlay, tdrStruct.BuffEffect effects)
	{
		// Effects play on the attachment chosen in Awake; pawns without one ignore the call.
		if (parallelAttach == null)
		{
			return;
		}
		parallelAttach.DoPawnEffect(bPlay, effects, this);
	}

	virtual public void PlayHitPartSound(PawnBodyType part)
	{
	}

	virtual public void ServerTakeDamage(int finalDamage, FPawn instigatedBy)
	{
		// Server-reported damage: the first positive hit from a human in free-move PvP adds this
		// pawn to the marked-enemy total once per pooled life.
		if (instigatedBy != null && FGlobalMiscData.Instance.IsPVPMode() && FGlobalMiscData.Instance.isFreeMoveMode && instigatedBy.IsHummanControlled())
		{
			if (finalDamage > 0)
			{
				if (!isEverBeenHitByPlayer)
				{
					FGameManager.Instance.DesertStar.UpdateFreeMoveRoleMarkEnemyTotal(1);
					isEverBeenHitByPlayer = true;
				}

			}
		}

		#region 倒地
		// Health is changed directly from the server's final damage, with no armor step; reaching
		// zero records the killer but does not call Died.
		Health -= finalDamage;

		if (Health < 0)
		{
			Health = 0;
		}


		if (Health <= 0 && instigatedBy != null)
		{
			killer = instigatedBy;
		}

		float healthPercent = Health / (float)maxHealth;

		// Mercenaries at half health or less trigger their PvP skill when their skill type is 1.
		if (healthPercent <= 0.5f && this is FLansquenetPawn)
		{
			FLansquenetPawn pawn = this as FLansquenetPawn;

			if (pawn == null)
			{
				FDebug.LogError("lpawn is null");
			}
			//0 倒地 , 1 死亡
			else if (pawn.GetSkillType() == 1)
			{
				pawn.TriggerPvpSkill();
			}
		}
		#endregion

		#region 被击
		attackPawn = instigatedBy;
		#endregion

		// Only FPlayerController pawns broadcast the health change before the low-health shout
		// check.
		if (controller is FPlayerController)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAYER_HEALTH_CHANGE, controller, null);
		}

		PlayShoutSound();
	}

	virtual public void ServerHealDamage(int amount, FPawn instigatedBy, bool isMedikitHeal)
	{
		// Server heals skip the client-damage and dead checks that HealDamage has, but still keep
		// health between 1 and maxHealth.
		Health += amount;
		Health = Mathf.Clamp(Health, 1, maxHealth);

		if (controller is FPlayerController)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAYER_HEALTH_CHANGE, controller, null);
		}
		PlayShoutSound();
	}

	virtual public void ServerSetHP(int serverHP)
	{
		// Sets the server value through the clamping setter, then updates the HUD and shout state
		// as the other server methods do.
		Health = serverHP;

		if (controller is FPlayerController)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAYER_HEALTH_CHANGE, controller, null);
		}
		PlayShoutSound();
	}


	public void PlayShoutSound()
	{
		// Only the local pawn in PvP shouts. Example: with maxHealth 100, dropping to 32 plays the
		// near-death sound once; it is re-armed when health is back at 33 percent or more, for
		// example 40.
		if (FGlobalMiscData.Instance.IsPVPMode() && FPlayerController.Instance.MyPawn == this)
		{
			float health = Health / (float)maxHealth;
			if (health < 0.33f && !IsDied())
			{
				if (canShout == true)
				{
					PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Moribund);
					canShout = false;
				}
			}
			if (canShout == false && health >= 0.33f)
			{
				canShout = true;
			}
		}
	}

	[ContextMenu("PrintPawnInfo")]
	public void PrintPawnInfo()
	{
		// Context-menu helpers for the inspector: print stats, fire a test tip event, or refill
		// health through the setter.
		FDebug.Log("======PawnInfo=======");
		FDebug.Log("charactorId=" + GetID());
		FDebug.Log("UnitId=" + UnitID);
		FDebug.Log("Health = " + Health);
		FDebug.Log("maxHealth=" + maxHealth);
		FDebug.Log("armor=" + armorValue);
		FDebug.Log("weaponDamage=" + weaponDamage);

	}

	[ContextMenu("TriggerSpecialTipEvent")]
	public void TriggerSpecialTipEvent()
	{
		UISpecialTipEvent evt = new UISpecialTipEvent();
		evt.isShow = true;
		evt.tag = -1;
		evt.progressTime = 10;
		evt.owner = this;
		evt.mountPointType = HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT_HAND;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EVENT_GENERATE_SPECIAL_TIP, evt, null);
	}

	[ContextMenu("SetFullHealth")]
	public void SetFullHealth()
	{
		Health = maxHealth;
	}

	//获取角色所对应枪械的资源ID，用来提示某个位置的枪械是玩家还是怪物掉落的
	public int GetMainWeaponResId()
	{
		// The result comes from slot 0's gun when its resource ID has a weapon-type record;
		// otherwise the current weapon's ID, otherwise 0.
		if (weaponManager.guns.Length > 0 && weaponManager.guns[0] != null)
		{
			for (int i = 0; i < weaponManager.guns.Length; i++)
			{
				if (weaponManager.guns[0].gun != null)
				{
					tdrStruct.ResWeaponType cfg = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponManager.guns[0].gun.weaponResId);

					if (cfg != null)
					{
						return weaponManager.guns[0].gun.weaponResId;
					}
				}
			}
		}

		if (weaponManager.currentWeapon != null)
		{
			return weaponManager.currentWeapon.weaponResId;
		}

		return 0;
	}

	public int GetCurrenWeaponResId()
	{
		// 0 means no current weapon.
		if (weaponManager.currentWeapon != null)
		{
			return weaponManager.currentWeapon.weaponResId;
		}

		return 0;
	}

	public void OnDependenceBuff(tdrStruct.BuffDependences depence, bool bNetBuff)
	{
		// One message object is reused for each dependent buff: its targets are cleared, missing
		// configs are skipped, and it is fired once per buff.
		if (depence == null || depence.iDependenceNum <= 0)
		{
			return;
		}

		BuffDataMsg buffDataMsg = new BuffDataMsg();
		if (buffDataMsg == null)
		{
			return;
		}

		tdrStruct.ResBuffCfg cfg = null;
		for (int i = 0; i < depence.iDependenceNum; i++)
		{
			buffDataMsg.targetList.Clear();

			cfg = FTableMgr.Instance.buffCfgTable.FindRecord(depence.IDs[i]);
			if(cfg == null)
			{
				continue;
			}

			buffDataMsg.buffID = depence.IDs[i];
			buffDataMsg.buffTargetType = cfg.iTargetType;
			buffDataMsg.source = this;
			buffDataMsg.bNetBuff = bNetBuff;

			// Weapon buffs target every non-skill gun and pawn buffs target this pawn; other
			// target types are still fired, with an empty target list.
			if (cfg.iTargetType == (int)BuffTargetType.BUFF_TARGET_WEAPON)
			{
				if(weaponManager)
				{
					foreach (FWeaponKeyBinder gun in weaponManager.guns)
					{
						if (gun == null || gun.bSkillWeapon)
						{
							continue;
						}

						buffDataMsg.targetList.Add(gun.gun);
					}
				}
			}
			else if(cfg.iTargetType == (int)BuffTargetType.BUFF_TARGET_PAWN)
			{
				buffDataMsg.targetList.Add(this);
			}


			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_ADDBUF, buffDataMsg, new FBuffSrcInfo(BuffSrcType.BUFF_SRC_SOLDIER, 0, this.GetID()));
		}

    }

    public virtual void SpawnCallback()
    {
        // Goblins are reported to the game statistics when spawned.
        if(this.UnitType == FTLSpawnItem.eUnitType.Goblin)
        {
            FGameManager.Instance.DesertStar.OnGoblinSpawn(this);
        }
    }
	virtual public bool IsBoss()
	{
		return false;
	}

	virtual public bool IsBot()
	{
		return false;
	}

	virtual public bool IsHireFriendLans()
	{
		return false;
	}

	public bool IsPlayerControlledPawn()
	{
		// Non-virtual twin of IsHummanControlled, so subclasses cannot change its answer.
		if (controller is FPlayerController)
		{
			return true;
		}

		if (controller is FPlayerVehicleController)
		{
			return true;
		}

		return false;
	}

	public bool IsSimController()
	{
		if (controller == null)
		{
			return false;
		}

		if (controller is FSimulateController)
		{
			return true;
		}

		return false;
	}

	public int SendSuicide(SuicideReason reason)
	{
		// Returns -1 without a controller or sender; otherwise it stamps the pawn ID before
		// sending and returns 0.
		if (controller == null || controller.actionSender == null)
		{
			FDebug.Log("Send suicide failed! controller=" + controller);
			return -1;
		}

		controller.actionSender.SetCurPawnId(GetID());
		controller.actionSender.SendSuicide(maxHealth, (int)reason);
		return 0;
	}


	virtual protected CSSpicielSkillResult GetPawnExploreSkillResult()
	{
        return CSSpicielSkillResult.CS_SPICIEL_SKILL_RESULT_EXPLODE;
	}


	static public bool IsSameTeam(FPawn srcPawn, FPawn destPawn)
	{
		// Team 255 means no team, so two pawns on 255 are not allies. Example: teams 1 and 1 give
		// true; 1 and 255 or 255 and 255 give false.
		if (srcPawn == null || destPawn == null)
		{
			return false;
		}
		if (srcPawn.teamNum == 255 || destPawn.teamNum == 255)
		{
			return false;
		}

		if (srcPawn.teamNum != destPawn.teamNum)
		{
			return false;
		}

		return true;
	}

	virtual public EPawnDiffType GetBotType()
	{
		EPawnDiffType type = EPawnDiffType.EPawnDiffType_Non;

		// Boss comes from the field; otherwise the pawn must have skills and a soldier record, and
		// a non-empty head icon path makes it Elite rather than Common.
		if (pawnDiffType == EPawnDiffType.EPawnDiffType_Boss)
		{
			type = EPawnDiffType.EPawnDiffType_Boss;
			return type;
		}

		if (weaponManager == null || weaponManager.skillList == null || weaponManager.skillList.Count <= 0)
		{
			return EPawnDiffType.EPawnDiffType_Non;
		}

		FController fc = GetController();
		if (fc == null || fc.MySoldierBase == null)
		{
			return EPawnDiffType.EPawnDiffType_Non;
		}

		string headIconPath = FTableMgr.BytesToString(ref fc.MySoldierBase.szHeadIconID);
		if (headIconPath != null && headIconPath != string.Empty)
		{  // 目前这种类型都是出现在机器人的配置表上；
			type = EPawnDiffType.EPawnDiffType_Elite;
		}
		else
		{
			type = EPawnDiffType.EPawnDiffType_Common;
		}

		return type;
	}

	public void DelayDied(DamageType damageType, bool bServerNotifyDied, float delayTime)
	{
		// The flag lets a respawn cancel the pending death, because OnSpawned clears it before the
		// wait ends.
		IsInDelayDied = true;
		StartCoroutine(RealDelayDied(damageType, bServerNotifyDied, delayTime));
	}

	public IEnumerator RealDelayDied(DamageType damageType, bool bServerNotifyDied, float delayTime)
	{
		// After the wait, Died runs only if nothing cleared the flag; otherwise the skip is
		// logged.
		yield return new WaitForSeconds(delayTime);
		if(IsInDelayDied)
		{
			Died(damageType, bServerNotifyDied);
		}
		else
		{
			FFileLogger.Log("FPawn::RealDelayDied\tIsInDelayDied == false,not call died");
		}
	}

	virtual public Vector3 GetEyePosition()
	{
		return GetHeadPostion();
	}

	virtual public void SetEulerAngle(Vector3 eulerAngle)
	{
		transform.eulerAngles = eulerAngle;
	}

	virtual public bool IsAttenuationExplosionByDistance()
	{
		return true;
	}

	public void AddExplode(int buffID, int explodeDamage, string prefabPath = "", FPawn src = null, DamageNumberType type = DamageNumberType.TEXT_COMMSHOT)
	{
		// Without a prefab path nothing happens; the prefab is loaded, copied at the effect
		// attachment or the pawn, given a rigidbody if it lacks one, and exploded at once.
		if (string.IsNullOrEmpty(prefabPath))
			return;

		GameObject go = null;
		FLoadReq req = FResourceMgr.CreateLoadReq(prefabPath, ELoadResType.Default, null, null);
		FResourceMgr.Instance.Load(req, true);
		// Any failure to load, instantiate or find an FProjectile returns silently, with no damage
		// dealt.
		if (req != null && req.asset != null)
		{
			go = req.asset as GameObject;
		}

		if (go == null)
			return;

		Vector3 pos;
		if (parallelAttach)
		{
			pos = parallelAttach.gameObject.transform.position;
		}
		else
		{
			pos = this.gameObject.transform.position;
		}
		GameObject new_go = Instantiate(go, pos, Quaternion.identity) as GameObject;
		if (new_go == null)
			return;
		new_go.SetActive(true);

		if (new_go.rigidbody == null)
		{
			new_go.AddComponent<Rigidbody>();
		}
		FProjectile pro = new_go.GetComponent<FProjectile>();
		if (!pro)
		{
			FDebug.Log("[FWeapon]::LaunchProjectile is null");
			return;
		}
		// The projectile carries the buff ID as its skill, the explode damage, and the given
		// source pawn as owner.
		pro.IsParallelProjectile = true;

		pro.skillId = buffID;
		pro.damage = explodeDamage;
		pro.ownerPawn = src;
		pro.ExploeDamageTextType = DamageNumberType.TEXT_PARALLEL_ICE;

		pro.AutoExplode();
	}

	public void SetInTransfer(bool bState)
	{
		isInTransfer = bState;
	}

	public bool IsInTransfer()
	{
		return isInTransfer;
	}

	public void SetIsTransformedTurret(bool state)
	{
		isTransformedTurret = state;
	}

	public bool IsTransformedTurret()
	{
		return isTransformedTurret;
	}

	#region Pawn在死亡和生成的时候需要做的一些处理

	/// <summary>
	/// / 生成或回收血条
	/// </summary>
	virtual protected void EnableBloodBar(bool enabled)
	{
		// The health bar exists only for pawns not driven by a human, so for the others both
		// branches do nothing.
		if (enabled)
		{
			// SpwanBloodBar
			if(this.HealthBar != null)
				this.HealthBar.SpwanBloodBar();

		}
		else
		{
			// DeSpwanBloodBar
			if (this.HealthBar != null)
				this.HealthBar.DeSpwanBloodBar();
		}
	}
	#endregion

	#region 装备相关的处理
	/// <summary>
	/// Resource IDs used by CreateNpcWeapons; a value of 0 or less skips that slot.
	/// </summary>
	protected int mainWeaponResId;
	protected int sudWeaponResId;

	public int avaterId;

	public int pawnFlag;

	/// <summary>
	/// Forces ShowDiedEffect to use the animated death instead of the ragdoll.
	/// </summary>
	public bool isPlayDiedAnim;

	/// <summary>
	/// Suppresses the death impulse on the chest in the ragdoll path.
	/// </summary>
	public bool ignoreMomentum;

	#endregion

	virtual protected void OnKillerChanged(FPawn newValue)
	{

	}

	public EPawnType pawnType;

	protected virtual void EuipAmorSysProp(bool bReborn = false)
	{

	}

	public int npcResId;

	/// <summary>
	/// Cached table records set by SetResId and cleared in OnDespawned.
	/// </summary>
	tdrStruct.ResSoldierBase _soldierBase;
	tdrStruct.ResWeaponBaseAttr _weaponBaseAttr;

	/// <summary>
	/// / 两个API 都跟  装备属性 有关
	/// </summary>
	/// <param name="detailInfo"></param>
	virtual public void SetArmorSysInfo(protocol.ArmerEquipSchemeDetail detailInfo)
	{

	}

	/// <summary>
	/// / 初始化装甲，这个函数是对全局数据的装甲值、强化关数等做初始化
	/// </summary>
	/// <param name="armorInfos"></param>
	virtual public void InitArmorSysInfo(protocol.ArmerInfo[] armorInfos)
	{
		// PvP only: merges the server's armor list into the local one by resource ID, skipping IDs
		// of 0 or less and IDs already present. Example: local [101] and server [101, 202, 0]
		// become [101, 202].
		if (!FGlobalMiscData.Instance.IsPVPMode())
			return;

		bool sameResId = false;

		ArmerInfo serverCfg = null;
		ArmerInfo curCfg = null;

		for (int index = 0; index < armorInfos.Length; index++)
		{
			serverCfg = armorInfos[index];
			sameResId = false;

			if (serverCfg == null || serverCfg.iArmerResId <= 0)
				continue;

			for (int i = 0; i < armorSysInfoList.Count; i++)
			{
				curCfg = armorSysInfoList[i];

				if (curCfg == null || curCfg.iArmerResId <= 0)
					continue;

				// 如果是已经有的装备(也就是头盔/胸甲)，则不再重复添加
				if (curCfg.iArmerResId == serverCfg.iArmerResId)
				{
					sameResId = true;
					break;
				}
			}

			if (!sameResId)
			{
				armorSysInfoList.Add(serverCfg);
			}
		}

		// Armor properties are applied only after the merge; the base hook does nothing.
		EuipAmorSysProp(false);
	}

	public int InitPlayerSummonUnitBySkill(int skillId, EPawnCategory newPawnCat)
	{
		// A missing skill or summon record returns -1 and leaves the pawn unchanged.
		tdrStruct.ResSkillBase skillBase = FTableMgr.Instance.skillBaseTable.FindRecord(skillId);
		if (skillBase == null)
		{
			FDebug.LogError("InitPlayerDronesProperties failed, skillId=" + skillId + " not exits!");
			return -1;
		}

		tdrStruct.ResLansquenetBase lansBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(skillBase.iSummonID);
		if (lansBase == null)
		{
			FDebug.LogError("get lansquenet res failed, lansResId=" + skillBase.iSummonID);
			return -1;
		}

		InitPlayerSummonUnitProperties(lansBase.iID, newPawnCat);
		// Level 1 goes through the setter, so OnLevelChange runs; health is at least 100, so a
		// summon record with 80 HP gets 100 and starts full.
		this.level = 1;
		this.mainWeaponResId = lansBase.iDefaultWeaponResId;
		this.maxHealth = Mathf.Max(100, lansBase.iHP);
		this.Health = this.maxHealth;
		return 0;
	}

	public void InitPlayerSummonUnitProperties(int resId, EPawnCategory newPawnCat)
	{
		npcResId = resId;
		pawnCat = newPawnCat;
	}

	public bool IsPlayerSummonAirCraft()
	{
		// True only for the summon category together with one fixed resource ID.
		return pawnCat == EPawnCategory.PAWN_CAT_SUMMON && npcResId == 209001;
	}

	/// <summary>
	/// / 给自己加buff
	/// </summary>
	public void AddPawnBuff(int buffID)
	{
		// Puts a pawn-target buff on this pawn, recorded as coming from a soldier.
		BuffDataMsg buffDataMsg = new BuffDataMsg();
		buffDataMsg.buffID = buffID;
		buffDataMsg.buffTargetType = (int)BuffTargetType.BUFF_TARGET_PAWN;
		buffDataMsg.source = this;
		buffDataMsg.targetList.Add(this);
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_ADDBUF, buffDataMsg, new FBuffSrcInfo(BuffSrcType.BUFF_SRC_SOLDIER, 0, GetID()));
	}

	/// <summary>
	/// / 给自己的枪加buff
	/// </summary>
	public void AddWeaponBuff(int buffID)
	{
		// Puts one buff on every non-skill gun of this pawn; without a weapon manager nothing is
		// sent.
		if (weaponManager == null)
		{
			return;
		}
		BuffDataMsg buffDataMsg = new BuffDataMsg();
		buffDataMsg.buffID = buffID;
		buffDataMsg.source = this;
		foreach (FWeaponKeyBinder gun in weaponManager.guns)
		{
			if (gun == null || gun.bSkillWeapon)
			{
				continue;
			}

			buffDataMsg.targetList.Add(gun.gun);
		}
		buffDataMsg.buffTargetType = (int)BuffTargetType.BUFF_TARGET_WEAPON;
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_ADDBUF, buffDataMsg, new FBuffSrcInfo(BuffSrcType.BUFF_SRC_SOLDIER, 0, GetID()));
	}

	/// <summary>
	/// / 清除枪身上的Buff
	/// </summary>
	public void CleanWeaponBuff()
	{
		// Sends a clean event that targets only the non-skill guns, leaving pawn buffs alone.
		if (weaponManager == null)
		{
			return;
		}
		BuffDataMsg buffDataMsg = new BuffDataMsg();
		buffDataMsg.buffTargetType = (int)BuffTargetType.BUFF_TARGET_WEAPON;
		foreach (FWeaponKeyBinder gun in weaponManager.guns)
		{
			if (gun == null || gun.bSkillWeapon)
			{
				continue;
			}

			buffDataMsg.targetList.Add(gun.gun);
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent( GameLogicEventDefs.BUFF_CLEAN_EVENT, buffDataMsg, null );
	}

	public virtual void OnParentPawnDied(FPawn parentPawn)
	{
		// The survivor only clears its link; it does not die with its partner.
		ParentPawn = null;
	}

	public virtual void OnChildPawnDied(FPawn childPawn)
	{
		ChildPawn = null;
	}


	//晕眩/僵直开始
	public virtual bool Stiff(List<FUnitEventTrigger.EffectParameter> animEffectParameterList)
	{
		// Refuses an empty list or a dead pawn; a new list replaces any stun in progress and
		// restarts at its first step.
		if (animEffectParameterList == null || animEffectParameterList.Count == 0)
		{
			return false;
		}

		if (isDead)
		{
			return false;
		}

		_isInStiff = true;
		_stiffAnimEffectParameterList = animEffectParameterList;
		_curStiffEffectIndex = 0;
		_curStiffEffectParameter = _stiffAnimEffectParameterList[0];
		return true;
	}

	//晕眩/僵直结束
	protected virtual void StiffEnd()
	{
        // A normal end only clears state; animator values set by the steps stay as they are.
        ResetStiffParams();
    }

    protected virtual void BreakStiff()
    {
        // Applies every step not yet run at once (animation values, cross-fade and actions, but
        // not audio), skipping the current step if Update already applied it, then clears all
        // state.
        if (_isInStiff)
        {
            while (_curStiffEffectIndex < _stiffAnimEffectParameterList.Count)
            {
                if (!_isDoneStiffEffectIndex)
                {
                    RunAnim(_curStiffEffectParameter.AnimParameter);
                    
                    if(_curStiffEffectParameter.IsCrossFadeInAnim && null != this.myAnimator)
                    {
                        this.myAnimator.CrossFade(_curStiffEffectParameter.CrossFadeInAnimName,0.0f);
                    }

                    RunPawnAction(_curStiffEffectParameter.ActionParameter);
                }

                _curStiffEffectIndex++;
                _isDoneStiffEffectIndex = false;

                if (_curStiffEffectIndex >= _stiffAnimEffectParameterList.Count)
                {
                    break;
                }
                else
                {
                    _curStiffEffectParameter = _stiffAnimEffectParameterList[_curStiffEffectIndex];
                }
            }
        }

        ResetStiffParams();
    }

	protected virtual void ResetStiffParams()
    {
        // Returns the stun machine to idle; Update does nothing until Stiff is called again.
        _isInStiff = false;
        _stiffAnimEffectParameterList = null;
        _doStiffTime = 0;
        _curStiffEffectParameter = null;
        _isDoneStiffEffectIndex = false;
        _curStiffEffectIndex = 0;
    }

	private void DoStiffEffectParameter(FUnitEventTrigger.EffectParameter effectParameter)
	{
		// A single step sets the animator parameters, optionally cross-fades with no blend time,
		// runs the pawn actions and plays its clip.
		RunAnim(effectParameter.AnimParameter);
        if (effectParameter.IsCrossFadeInAnim && null != this.myAnimator)
        {
            this.myAnimator.CrossFade(effectParameter.CrossFadeInAnimName,0.0f);
        }

		RunPawnAction(effectParameter.ActionParameter);
		if (null != effectParameter.AudioClip)
		{
			audio.PlayOneShot(effectParameter.AudioClip);
		}
	}

	private void RunAnim(LanleNix.AnimParameter[] param)
	{
		// Only bool and int parameters are supported; other types are logged and skipped. No
		// animator means nothing is set.
		if (param == null || param.Length == 0 || null == this.myAnimator)
		{
			return;
		}
		for (int i = 0; i < param.Length; ++i)
		{
			if (param[i].propertyType == LanleNix.AnimPropertyType.PROPERTY_TYPE_BOOL)
			{
				myAnimator.SetBool(param[i].propertyName, param[i].boolValue);
			}
			else if (param[i].propertyType == LanleNix.AnimPropertyType.PROPERTY_TYPE_INT)
			{
				this.myAnimator.SetInteger(param[i].propertyName, param[i].intValue);
			}
			else
			{
				FDebug.LogForDebug("=Unkown propertyType=" + param[i].propertyType);
			}
		}
	}

	private void RunPawnAction(LanleNix.PawnActionParameter[] actionParameter)
	{
		if (actionParameter == null || actionParameter.Length == 0)
		{
			return;
		}

		for (int i = 0, icnt = actionParameter.Length; i < icnt; ++i)
		{
			// Each action is played in order through the lazily created action manager.
			this.ActionManager.Play(this, actionParameter[i]);
		}
	}

	virtual public int GetResId()
	{
		return npcResId;
	}


	virtual public void OnNewSkillEnd(int skillId)
	{

	}

	virtual public int GetSkillPower()
	{
		return 0;
	}

	public int SyncNewSkill(CSMatchSyncNewSkillNotify notifyData)
	{
		// Only skills flagged for the new sync path are accepted; a skill the pawn lacks is
		// created from the server data's skill power, and without that data the call fails with
		// -1.
		if (!FPVPSkillManager.IsUseNewSkillSync(notifyData.iSkillID))
		{
			FDebug.LogError("skillid=" + notifyData.iSkillID + ", should not use new skill sync!");
			return -1;
		}

		if (!weaponManager.HasSkill(notifyData.iSkillID))
		{
			if (serverNotifyData == null)
			{
				FDebug.LogError("this =" + this + ", serverNotifyData is null! should use new skill!");
				return -1;
			}

			weaponManager.CreateSkillById(notifyData.iSkillID, serverNotifyData.GetSkillPower());
		}

		weaponManager.SyncNewSkill(notifyData.iSkillID, notifyData.nSkillPhase,
			(protocol.NewSkillSynType)notifyData.chSyncDataType, notifyData.stNewSkillData);

		return 0;
	}

	public int SyncNewSkillEffectSet(CSMatchSyncNewSkillEffectSetNotify notifyData)
	{
		// Same validation and lazy skill creation as SyncNewSkill, but forwards the effect list
		// instead.
		if (!FPVPSkillManager.IsUseNewSkillSync(notifyData.iSkillID))
		{
			FDebug.LogError("skillid=" + notifyData.iSkillID + ", should not use new skill sync!");
			return -1;
		}

		if (!weaponManager.HasSkill(notifyData.iSkillID))
		{
			if (serverNotifyData == null)
			{
				FDebug.LogError("this =" + this + ", serverNotifyData is null! should use new skill!");
				return -1;
			}

			weaponManager.CreateSkillById(notifyData.iSkillID, serverNotifyData.GetSkillPower());
		}

		weaponManager.SyncNewSkillEffectSet(notifyData.iSkillID, notifyData.nSkillPhase,
			notifyData.nEffectCount, notifyData.astEffectList);

		return 0;
	}

    #region AutoTestLogic
    protected float _suicideRestTime = 0f;
    public float suicideRestTime
    {
        get { return _suicideRestTime; }
        set { _suicideRestTime = value; }
    }

    void UpdateAutoTestLogic()
    {
        // In auto-test mode a positive countdown ticks down each frame and triggers one suicide
        // once it goes below zero. Example: 0.5 s lasts about half a second, and the now negative
        // value stops further ticks; a value that lands on exactly 0 never fires.
        if (FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsAutoTestMode == true)
        {
            if (suicideRestTime > 0f)
            {
                suicideRestTime -= Time.deltaTime;

                if (suicideRestTime < 0f)
                {
                    Suicide(protocol.SuicideReason.SUICIDE_REASON_AUTO_TEST_MODE);
                }
            }
        }
    }

    #endregion
} // class FPawn
