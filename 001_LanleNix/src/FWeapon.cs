/*
 * Drives a hitscan firearm attached to a pawn, keeping its ammo, fire rate, range, damage and
 * reload state. Each LateUpdate calls UpdateWeapon, which auto-reloads, counts reload time down
 * and calls ShotTheTarget. ShotTheTarget gates each shot through PreFire, casts rays in
 * CheckRaycastHit and OnRaycastHit, applies damage in OnHitPawn or OnHitBunker, and spends one
 * bullet per ray in PostFire. Table records reach the weapon through InitWeaponAttr and
 * OnWeaponUpgrade, and InitWeapon must have found sockets and the fire socket before shots show
 * effects. In team games, shots can instead be replayed from server shot records, and parallel
 * attributes fire buffs on equip, shot and hit events.
 */
using System;
using System.Collections.Generic;
using tdrStruct;
using UnityEngine;
using protocol;

/// <summary>
/// Implements IEventListener so that AttachEvent can register the weapon for every key in
/// eventKeyArray; the dispatcher then routes those events to OnFireEvent.
/// </summary>
public class FWeapon : MonoBehaviour, IEventListener
{  
	#region Public Params
    /// <summary>
    /// Raised from the lastShootTime setter, so listeners hear about every write, including the one
    /// PreFire makes for each accepted shot.
    /// </summary>
    public event ShootTimeChangeHandler onUpdateShootTimeOf;
    /// <summary>
    /// A sub weapon registers no event listeners, is not put down in OnDisable and is never made
    /// the manager's currentWeapon in OnEquipWeapon.
    /// </summary>
    [HideInInspector]
    public bool isSubWeapon = false;
    /// <summary>
    /// When set, OnHitPawn and OnHitBunker multiply their computed hurt by 100 before it is
    /// applied.
    /// </summary>
    public bool bDebugMode = false;
    public string gunName;                  //武器名称
    public int weaponType = -1;				//武器类型
    /// <summary>
    /// The two-shot and three-shot subtypes turn off frame-rate compensation in
    /// GetFireRateCompensation, so those weapons fire exactly one ray per accepted shot.
    /// </summary>
    public int weaponSubType = tdrStructMacros.WEAPON_SUBTYPE_COMMON;
    public int crosshairIndex;    

    /// <summary>
    /// Per-instance refinement record stored by InitWeaponAttr. While it is null, OnWeaponUpgrade
    /// uses only the base table attributes, no parallel attributes load, and GetWeaponInstId
    /// returns 0.
    /// </summary>
    protected WeaponDetail_TssSdt detail = null;   
    public int weaponResId = 0;
    public int weaponAvatarResId = 0;
    [Tooltip("命中点偏移")]
    public Vector3 hitOffset = Vector3.zero;
    [Tooltip("开火点偏移")]
    public Vector3 fireOffset = Vector3.zero;

    public float crosshairStroke = 40.0f;
    /// <summary>
    /// Layer mask for every ray this weapon casts; SetHitPlayer, SetIgnoreHitPlayer, SetHitBot and
    /// SetIgnoreHitBot add or remove single layer bits from it.
    /// </summary>
    public LayerMask hitLayer;

    /// <summary>
    /// Impact prefabs that GenerateGraphicStuff chooses by the tag of the hit collider; Init
    /// applies the current effect quality to each one that is assigned.
    /// </summary>
    public GameObject woodParticle;
    public GameObject metalParticle;
    public GameObject concreteParticle;
    public GameObject sandParticle;
    public GameObject waterParticle;
    public GameObject hitPawnParticle;
    public GameObject hitPlayerParticle;
    public GameObject bulletTestParticle;
    public AudioClip hitWoodSound;
    public AudioClip hitMetalSound;
    public AudioClip hitConcreteSound;
    public AudioClip hitSandSound;
    public AudioClip hitWaterSound;
    /// <summary>
    /// Overwritten with a random value between 0.3 and 0.6 each time GenerateGraphicStuff plays an
    /// impact sound.
    /// </summary>
    public float hitSoundVolume = 1f;

    /// <summary>
    /// Shots per second. shootDelay is its reciprocal, so 10 gives 0.1 s between shots; a value of
    /// zero makes shootDelay infinite, and PreFire's timing check then never passes.
    /// </summary>
    public float fireRate;				        //射速
    public float fireRateBaseValue;
    protected int fireRateCompensation = 0;     //用于帧率补偿
    protected int compensationIndex = 0;        //开枪第n个子弹
    protected float compensationStartime = 0.0f;//射击开始时间
    public float fireRange = 100f;		        //射程
    public float fireRangeBaseValue = 100f;
    /// <summary>
    /// Holds the finalDamage of the most recent enemy hit in OnHitPawn; it is read through
    /// WeaponFinalDamage.
    /// </summary>
    protected float weaponFinalDamage = 0.0f;                       //造成的最终伤害
    public DamageType damageType = DamageType.DAMAGETYPE_BULLET;    //伤害类型
    public float damage = 10f;					//弹道伤害
    public float damageBaseValue = 10f;
    /// <summary>
    /// Armor-break value set by OnSpecialWeaponProcess from GetWeaponAttrFactor and passed to both
    /// GetFinalDamage and TakeDamage.
    /// </summary>
    protected float weaponAttrSunderValue = 0.0f;//破甲
   
    /// <summary>
    /// OnHitPawn builds the hit impulse as the shot direction times moument plus upwardForce on the
    /// world up axis.
    /// </summary>
    public float moument = 50;		//弹道推力
    public float upwardForce = 10;

    /// <summary>
    /// Reserve size. Reload of a non-simulated weapon needs curTotalAmmo above 0, and with
    /// unlimited set PostFire refills curTotalAmmo to this value once it reaches 0.
    /// </summary>
    public int totalAmmo = 150;			//总弹药
    public int ammoPerCharge = 50;		//弹夹容量
    public int ammoPerChargeBaseValue = 50;
    /// <summary>
    /// Assigned from int literals and handed back as int by the properties below, so TssSdtInt
    /// converts implicitly in both directions.
    /// </summary>
    protected TssSdtInt _curTotalAmmo = 150;
    protected TssSdtInt _curAmmoInCharge = 50;
    public bool unlimited = true;
    
    [HideInInspector]
    public virtual int curTotalAmmo //目前总弹药数
    {
        get { return _curTotalAmmo; }
        set
        {
            _curTotalAmmo = value;
        }
    }
    
    [HideInInspector]
    public virtual int curAmmoInCharge //目前弹夹内的弹药数
    {
        get { return _curAmmoInCharge; }
        // Clamped at zero, so decrementing an empty clip leaves it at 0; the loop in
        // SimuatePawnStartFire and the checks in PreFire rely on it never going negative.
        set { _curAmmoInCharge = Mathf.Max(0, value); }
    }
    
    /// <summary>
    /// reloadTime is the live value used by Reload. _defaultReloadTime is the unscaled base that
    /// SetReloadSpeedFactor multiplies, and OnWeaponUpgrade resets it to the upgraded reloadTime.
    /// </summary>
    public float reloadTime = 0.5f;			//换弹时间
    public float reloadTimeBaseValue = 0.5f;
    public float _defaultReloadTime = 0.5f;
    public bool autoReload = true;          //射空之后是否自动换弹
    /// <summary>
    /// Reload refuses a non-simulated weapon until this many seconds have passed since
    /// lastShootTime.
    /// </summary>
    public float fireStateDuration = 0.3f;  //射击状态持续时间(换弹条件)
    /// <summary>
    /// SetSwitchSpeedFactor scales this and never lets it drop below 0.35 s.
    /// </summary>
    public float EquipTime = 0.5f;          //切换武器时间
    public float AutoCrouchTimer = 0.5f;    //自动蹲伏时间
    /// <summary>
    /// Starts well in the past so that the first PreFire timing check and the Reload cooldown both
    /// pass right after spawn.
    /// </summary>
    protected float _lastShootTime = -10f;		//上次射击时间
    protected bool reloading = false;	        //是否正在换弹
    /// <summary>
    /// Set by SetIsFiring when firing really begins, and used together with lastShootTime by
    /// IsShouldCrouch.
    /// </summary>
    protected float startFireTime = 0.5f;

    public AudioClip shootSound;		                //射击sound
    public float shootVolume = 0.4f;                    //射击声音音量
    public AudioClip bulletShellSound;		            //弹壳声音
    public float bulletShellSoundVolume = 1.0f;         //弹壳声音音量
    public float bulletShellSoundDelay = 0.1f;         //弹壳声音延时
    /// <summary>
    /// Cleared after every accepted shot; UpdateWeapon keeps calling HandleBulletShellSound until
    /// the shell clip has played and set it back to true.
    /// </summary>
    protected bool isPlayedBulletShellSound = true;
    public AudioClip reloadSound;		                //换弹sound
    public float reloadVolume = 0.4f;                   //换弹声音音量
    public AudioClip outOfAmmoSound;		            //空弹夹sound
    public float outOfAmmoSoundVolume = 1.5f;           //空弹夹声音音量
	#endregion
	
	#region Protected Params	

	/// <summary>
	/// Counts down from reloadTime in HandleReloading. Reloading ends when it reaches zero or
	/// below, and GetLeftReloadTime reports it clamped at zero.
	/// </summary>
	private float reloadTimer = 0.0f;		//计时器
    protected float shootDelay = 0;
	/// <summary>
	/// bFiring is the trigger-held state that PreFire requires. bWantFire remembers that the player
	/// still wants to fire, so HandleReloading can call StartFire again when a reload ends.
	/// </summary>
	protected bool bFiring = false;		//射击状态指示
	protected bool bWantFire = false;	//玩家是否在射
    [HideInInspector]
	protected Camera cam = null;				//摄像头

    #endregion

    #region custom data
    public float pushPower = 3;                                 //子弹作用力
    public GameObject weaponAttachmentPrefab;
    [HideInInspector]
    public GameObject weaponAttachment;
    /// <summary>
    /// Child path that InitWeapon looks up under the spawned attachment to find fireSocket, the
    /// origin of tracers and bot shots.
    /// </summary>
    public string FireSocketPath = "WeapnAtatchmentInternal/FireSocket";
    /// <summary>
    /// Makes weaponAttachScript.Init run only once per weapon; later InitWeaponAttr or
    /// InitWeaponAttachment calls only switch the fire effect off.
    /// </summary>
    protected bool bInitWeaponAttachment = false;
    [HideInInspector]
    public FWeaponAttachment weaponAttachScript;
    /// <summary>
    /// Found under the attachment in InitWeapon. OnLoadParallelEffect fills its DicEffect with
    /// hidden effect instances keyed by prefab path.
    /// </summary>
    protected FParallelAttachment effectAttachment;              //武器属性表
    [HideInInspector]
    public Transform fireSocket;
    protected Renderer[] weaponMeshRenderers;
    public float bulletFlyEffectLifeSpan = 0.3f;
    protected string effectSockdetPath = String.Empty;
    /// <summary>
    /// Passed to the controller's NotifyStartFire each time NotifyFireStateChanged reports that
    /// firing has started.
    /// </summary>
    protected bool bLoopFireAnim = true;
    #endregion

    #region Protected Property
	protected FWeaponManager _weaponManager;
    public FController controller;
    protected bool bInitWeapon = false;
    /// <summary>
    /// weaponTarget is the object the weapon is aimed at; targetPawn is the pawn that
    /// SetWeaponTarget resolves from it, and both are cleared by OnRecycled.
    /// </summary>
    protected GameObject weaponTarget = null;                   //藏弓目标
    protected FPawn targetPawn = null;
    protected bool bBotOwnnedWeapon = false;
    public HoldWeaponType curHoldType = HoldWeaponType.HOLD_WEAPON_TYPE_RIGHT;
    [HideInInspector]
    public FPlayerController playerController;
    protected FHUD myHUD;
    #endregion

    [HideInInspector]
    public bool lockSingleShot = false;
    [HideInInspector]
    public FWeaponTargetTest targetBulletTraceTest=null;

    public AudioClip bulletZipSound;
    public float bulletZipSoundVolume = 1f;
    public float playZipSoundDistance = 1f;
    private float soundVolumeBlendStep;
    private float desiredSoundVolume = 1f;
    private float currentVolumeScale = 1f;
    protected FBulletTrace bulletTrace;
    /// <summary>
    /// Incremented once per ray in ShotTheTarget and passed to the bullet trace, which uses it to
    /// adjust bot spread over a burst.
    /// </summary>
    protected int burestNum;
    public float critProbability;
    public float critProbabllityBaseValue;
    /// <summary>
    /// Multiplier applied to hurt for the second and later targets a single ray passes through.
    /// </summary>
    protected float curPenetrate;
    public float curPenetrateBaseValue;
    protected float curPrecise;
    protected float curKickback;
    protected float curHurtAttenuate;
    protected bool bHasEnterSuperMode;
    /// <summary>
    /// Extra multiplier that OnHitPawn adds only on head hits; for example 0.5 makes a head hit
    /// deal 1.5 times its part damage.
    /// </summary>
    protected float hurtAddtion;
    protected int killReviveValue;
    protected WeaponHurt weaponHurtInfo;
    protected ResWeaponBaseAttr weaponBaseAttr;
    protected FBotShootHelper botShotHelper;
    private FWeaponSocket[] weaponSockets;
    /// <summary>
    /// Capacity of simShotDataList, so at most five replayed shots are kept from any one server
    /// batch.
    /// </summary>
    private const int MAX_SIMSHOT_COUNT = 5;
    /// <summary>
    /// Caps how many RaycastAll hits OnRaycastHit walks after sorting them by distance.
    /// </summary>
    private const int MAX_PENTRATE_INDEX = 5;
    private int simShotDataCount;
    /// <summary>
    /// Reusable buffer of server shot records for replayed firing. Awake allocates it only in team
    /// games, and simShotDataCount tells how many entries are valid.
    /// </summary>
    private CSMatchOneShootNotifyData[] simShotDataList;
    /// <summary>
    /// Stored by SetReloadSpeedFactor and read only by PrintWeaponInfo.
    /// </summary>
    private float reloadFactor;
    protected bool isPrimaryWeapon;
    protected bool isFirstWeapon;
    protected float chlgDmgBuffRatio;
    [HideInInspector]
    public bool isAffectAmmoBuff;
    public bool weaponAutoUseDisabled;
    /// <summary>
    /// The pawn or fractured chunk most recently hit by OnRaycastHit; it is reset to null at the
    /// start of each cast.
    /// </summary>
    protected UnityEngine.Object lastHitUnit;
    /// <summary>
    /// Counts impact-graphics requests so that GenerateGraphicStuff can skip every second one at
    /// the lowest graphic level; StopFire and Reload reset it.
    /// </summary>
    protected int generateHitGraphicIndex;
    protected Vector3 firstHitPoint;
    /// <summary>
    /// Explicit aim point for bot weapons. Any vector longer than 0.1 overrides target-based
    /// aiming, so the zero vector means no point is set.
    /// </summary>
    protected Vector3 botAimPoint = Vector3.zero;
    /// <summary>
    /// Per-weapon copies of parallel attribute rows. Their iIsActive and iLastTriggerTime fields
    /// track cooldowns separately for each weapon.
    /// </summary>
    protected List<ResParallelAttr> parallelAttrs = new List<ResParallelAttr>();
    protected uint[] eventKeyArray = new uint[]
    {
        FEventDefine.BLOODY_KILL_START,
        FEventDefine.EVENT_PLAY_VOICE,
        FEventDefine.EVENT_STOP_VOICE,
        FEventDefine.BLOODY_TRIGGER_WEAPON_PARALLEL,
        FEventDefine.NOTIFY_STOP_FIRING,
        FEventDefine.BLOODY_SERVER_STOP_SHOOT,
        FEventDefine.BLOODY_SERVER_STOP_SNIPE_SHOOT,
        FEventDefine.BLOODY_SERVER_START_SHOOT,
        FEventDefine.BLOODY_SERVER_STOP_BANANA_SHOOT,
    };
    /// <summary>
    /// Subtracted from reloadTime in InitWeaponAttr when the weapon is simulated; for example 2.0 s
    /// becomes 1.5 s.
    /// </summary>
    private float reloadTimeCompensation = 0.5f;
    /// <summary>
    /// Aim target set by SetSimWeaponAimPostion; CheckRaycastHit uses it to direct optimised PVP
    /// replays.
    /// </summary>
    protected Vector3 simWeaponAimPosition = Vector3.zero;

    #region Properties
    public WeaponDetail_TssSdt Detail
    {
        get { return detail; }
    }

    public float WeaponFinalDamage
    {
        get { return weaponFinalDamage; }
    }

    public bool Reloading
    {
        get { return reloading; }
        set { reloading = value; }
    }

    /// <summary>
    /// Every write notifies onUpdateShootTimeOf subscribers, including the write PreFire makes on
    /// each accepted shot.
    /// </summary>
    public float lastShootTime
    {
        get { return _lastShootTime; }
        set
        {
            _lastShootTime = value;
            if (onUpdateShootTimeOf != null)
            {
                onUpdateShootTimeOf(this);
            }
        }
    }

    public float ShootDelay
    {
        get { return shootDelay; }
    }

    [HideInInspector]
    public virtual FWeaponManager weaponManager
    {
        get { return _weaponManager; }
        set { _weaponManager = value; }
    }

    public GameObject WeaponTarget
    {
        get { return weaponTarget; }
    }

    public bool IsPrimaryWeapon
    {
        get { return isPrimaryWeapon; }
    }

	/// <summary>
	/// Write-only; the value is forwarded with each player shot report in OnRaycastHit.
	/// </summary>
	public float ChlgDmgBuffRatio
    {
		set { chlgDmgBuffRatio = value; }
	}

    /// <summary>
    /// Stores the scale and applies it to the component's audio source volume right away when a
    /// source exists.
    /// </summary>
    public float VolumeScale
    {
        get { return currentVolumeScale; }
        set
        {
            currentVolumeScale = value;
            if (audio)
            {
                audio.volume = currentVolumeScale;
            }
        }
    }
    #endregion

    #region PublicMethod   
    /// <summary>
    /// Keeps shootDelay consistent with the new rate; for example a rate of 8 gives 0.125 s between
    /// shots.
    /// </summary>
    public void SetFireRate(float value)
    {
        fireRate = value;
        shootDelay = 1.0f / fireRate;
    }

    /// <summary>
    /// Sets a new clip capacity and refills the clip to it. Sniper weapons are left untouched, and
    /// the HUD is refreshed only when this is the manager's current weapon.
    /// </summary>
    public void SetAmmo(int value)
    {
        //子类处理
        if (this is FWeapon_Sniper)
        {
            return;
        }
       
        ammoPerCharge = value;
        curAmmoInCharge = ammoPerCharge;

        if (weaponManager && weaponManager.currentWeapon == this)
        {
            OnFireAmmo();
        }
    }

    /// <summary>
    /// Skips keys that already have this listener attached, so the repeated calls from Start and
    /// OnSpawned never register it twice.
    /// </summary>
    public virtual void AttachEvent()
    {
        if (isSubWeapon)
            return;
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            if (FGameRoot.rootEventDispatcher.ListenerAttached(this, eventKeyArray[i]))
                continue;
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, eventKeyArray[i]);
        }
    }
    /// <summary>
    /// Unlike AttachEvent, detaches every key even for a sub weapon; detaching a key that was never
    /// attached is left to the dispatcher.
    /// </summary>
    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }
    /// <summary>
    /// Handles every registered key and always returns true.
    /// </summary>
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.BLOODY_KILL_START:
                    { 
                        StartKillEvent startKillEvent = param1 as StartKillEvent;
                        // A kill-start event for this weapon's owner cancels an ongoing reload
                        // through SkipReloading, except while the player is driving.
                        if (startKillEvent != null && startKillEvent.ownerPawn == weaponManager.OwnerPawn && reloading && playerController != null && !playerController.IsDriving())
                        {
                            SkipReloading();
                            FDebug.Log("Weapon stop reloading!");
                        }
                        break;
                    }
            case FEventDefine.EVENT_PLAY_VOICE:
                    {
                        StartVoiceEvent startVoiceEvent = param1 as StartVoiceEvent;
                        // Sets both the target volume and the live volume, so the change is
                        // immediate rather than blended.
                        if (audio)
                        {
                            desiredSoundVolume = startVoiceEvent.volume;
                            audio.volume = startVoiceEvent.volume;
                        }
                        break;
                    }
			case FEventDefine.EVENT_STOP_VOICE:
                    {
                        StopVoiceEvent stopVoiceEvent = param1 as StopVoiceEvent;
                        if (audio)
                        {
                            desiredSoundVolume = stopVoiceEvent.volume;
                            audio.volume = stopVoiceEvent.volume;
                        }
                        break;
                    }
            case FEventDefine.BLOODY_TRIGGER_WEAPON_PARALLEL:
                    {
                        // param2 must be a boxed float; it is rounded to the parallel-attribute
                        // event id, and only the weapon named in param1 reacts.
                        if ((param1 is FWeapon))
                        {
                            FWeapon w = (FWeapon)param1;
                            if (w == this)
                            {
                                OnTriggerWeaponParallelEffect(Mathf.RoundToInt((float)param2), this);
                            }
                        }
                        break;
                    }
            case FEventDefine.NOTIFY_STOP_FIRING:
                    {
                        StopFiringEvent stopFiringEvent = param1 as StopFiringEvent;
                        // Stop requests for other pawns are ignored; the event's bWantFire is
                        // passed on so that firing can resume after a reload.
                        if (weaponManager == null || stopFiringEvent == null)
                            break;
                        if (weaponManager != null && stopFiringEvent != null && weaponManager.OwnerPawn == stopFiringEvent.pawn)
                            StopFire(stopFiringEvent.bWantFire);
				        break;
			        }
            // Server stop events for normal, sniper and banana shots all stop this weapon's audio
            // source.
            case FEventDefine.BLOODY_SERVER_STOP_SHOOT:
                {
                        if (audio != null)
                        {
                            audio.Stop();
                        }
                        break;
                }
            case FEventDefine.BLOODY_SERVER_STOP_SNIPE_SHOOT:
            case FEventDefine.BLOODY_SERVER_STOP_BANANA_SHOOT:
                {
                        if (audio != null)
                        {
                            audio.Stop();
                        }
                        break;
                }
            

            default:
                break;
        }

        return true;
    }
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }


	#endregion
	
	#region UnityCallback
	/// <summary>
	/// In team games, five reusable shot records are allocated. Elsewhere the list stays null, and
	/// IsSimpulateWeapon then depends only on the controller type.
	/// </summary>
	protected virtual void Awake() 
	{
        //初始化发射的子弹
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            simShotDataList = new CSMatchOneShootNotifyData[MAX_SIMSHOT_COUNT];
            for (int i = 0; i < MAX_SIMSHOT_COUNT; i++)
            {
                simShotDataList[i] = new CSMatchOneShootNotifyData();
            }

            simShotDataCount = 0;
        }
        else
        {
            simShotDataCount = 0;
            simShotDataList = null;
        }

        // Every weapon starts with auto reload on and with a full clip and full reserve.
        autoReload = true;
        curAmmoInCharge = ammoPerCharge;
        curTotalAmmo = totalAmmo;
    }

	/// <summary>
	/// Init runs before AttachEvent, so event handlers only ever see a weapon whose ammo and timers
	/// are already reset.
	/// </summary>
	protected virtual void Start()
	{
		Init();
        AttachEvent(); 
    }

    /// <summary>
    /// Unloads every configured clip asset and drops the references; it runs only from OnDestroy.
    /// </summary>
    private void ClearSounds()
    {
        Resources.UnloadAsset(hitWoodSound);
        Resources.UnloadAsset(hitMetalSound);
        Resources.UnloadAsset(hitConcreteSound);
        Resources.UnloadAsset(hitSandSound);
        Resources.UnloadAsset(hitWaterSound);
        Resources.UnloadAsset(shootSound);
        Resources.UnloadAsset(bulletShellSound);
        Resources.UnloadAsset(reloadSound);
        Resources.UnloadAsset(outOfAmmoSound);
        Resources.UnloadAsset(bulletZipSound);

        hitWoodSound = null;
        hitMetalSound = null;
        hitConcreteSound = null;
        hitSandSound = null;
        hitWaterSound = null;
        shootSound = null;
        bulletShellSound = null;
        reloadSound = null;
        outOfAmmoSound = null;
        bulletZipSound = null;
    }

    /// <summary> 
    /// Initialization for the weapon.
    /// </summary> 
    public virtual void Init() 
	{
        curAmmoInCharge = ammoPerCharge;
        curTotalAmmo = totalAmmo;
        if(!bBotOwnnedWeapon)
            cam = Camera.main;
        bulletTrace = this.GetComponent<FBulletTrace>();
        reloadTimer = 0.0f;
		reloading = false;
        
        // Depends on fireRate already being set; a zero rate gives an infinite delay.
        shootDelay =  1.0f/fireRate;

        if (woodParticle != null)
            FSystemSetting.SetEffectQualityRecursively(woodParticle);
        if (metalParticle != null)
            FSystemSetting.SetEffectQualityRecursively(metalParticle);
        if (concreteParticle != null)
            FSystemSetting.SetEffectQualityRecursively(concreteParticle);
        if (sandParticle != null)
            FSystemSetting.SetEffectQualityRecursively(sandParticle);
        if (waterParticle != null)
            FSystemSetting.SetEffectQualityRecursively(waterParticle);
        if(hitPawnParticle != null)
            FSystemSetting.SetEffectQualityRecursively(hitPawnParticle);
        if (hitPlayerParticle != null)
            FSystemSetting.SetEffectQualityRecursively(hitPlayerParticle);
        if (bulletTestParticle != null)
            FSystemSetting.SetEffectQualityRecursively(bulletTestParticle);
        OnFireAmmo();
   }
    /// <summary>
    /// Pool return path: listeners are removed and the attachment is hidden, while the attachment
    /// itself is kept for the next spawn.
    /// </summary>
    protected virtual void OnDespawned()
    {
        DetachEvent();
        if (weaponAttachment != null)
            weaponAttachment.SetActive(false);
    }
    /// <summary>
    /// Pool reuse path that repeats the Start sequence.
    /// </summary>
    protected virtual void OnSpawned()
    {
        Init();
        AttachEvent();
    }
    protected virtual void OnDestroy()
    {
        DetachEvent();
        ClearSounds();
    }

    protected virtual void Update()
	{
    }

    private void BlendSoundVolume()
    {
        if (audio == null)
        {
            return;
        }
        
        if (audio.volume > desiredSoundVolume)
        {
            audio.volume += soundVolumeBlendStep * (Time.deltaTime / Time.timeScale);

            if (audio.volume <= desiredSoundVolume)
            {
                audio.volume = desiredSoundVolume;
            }            
        }
        else if (audio.volume < desiredSoundVolume)
        {
            audio.volume += soundVolumeBlendStep * (Time.deltaTime / Time.timeScale);
            

            if (audio.volume >= desiredSoundVolume)
            {
                audio.volume = desiredSoundVolume;
            }
        }
    }
    /// <summary>
    /// Public entry point for one weapon tick; LateUpdate calls it unless weaponAutoUseDisabled is
    /// set, and then another caller has to.
    /// </summary>
    public void Use()
    {
        //优化武器逻辑
        UpdateWeapon();
    }
    protected virtual void LateUpdate() 
	{
        if (weaponAutoUseDisabled)
            return;
        Use();
    }

    /// <summary>
    /// Once InitWeapon has run, re-enabling the weapon equips it again. The player is made visible
    /// only when a player controller exists and no cutscene is running.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (bInitWeapon)
        {
            OnEquipWeapon();
        }

        if (playerController == null || (playerController != null && !playerController.IsInCutscene))
        {
            if (playerController)
            {
                playerController.SetVisible(true);
            }
        }
    }

    /// <summary>
    /// Without a manager the weapon was never set up, so nothing is put down; sub weapons are also
    /// skipped.
    /// </summary>
    protected virtual void OnDisable()
    {
        if (weaponManager == null)
        {
            return ;
        }
        if (!isSubWeapon)
        {
            OnPutdownWeapon();
        }
    }

	#endregion
	
	#region PublicMethod
    /// <summary>
    /// The pawn is taken first from an FController on the target and then from an FPawn component
    /// on it. Bot weapons also forward the target transform to their shoot helper.
    /// </summary>
    public virtual void SetWeaponTarget(GameObject target)
    {
        weaponTarget = target;
        if (weaponTarget != null)
        {
            FController c = weaponTarget.GetComponent<FController>();
            if (c != null)
                targetPawn = c.MyPawn;
            else
                targetPawn = weaponTarget.GetComponent<FPawn>();
        }
        else
            targetPawn = null;
        if (bBotOwnnedWeapon && target != null && botShotHelper != null)
        {
            botShotHelper.SetTarget(target.transform);
        }
    }

    public virtual void FlashLaser() 
	{
	}

    public virtual void SetLaserRayAimPoint(Vector3 aimPoint)
    {
    }
    
    public void SetBotAimPoint(Vector3 destPoint)
    {
        botAimPoint = destPoint;
    }

    public Vector3 GetBotAimPoint()
    {
        return botAimPoint;
    }

    /// <summary>
    /// Splits a per-shot damage total across the pellets of one shot; for example 120 with 8
    /// pellets gives 15 per ray. Nothing changes until InitWeaponAttr has set weaponBaseAttr.
    /// </summary>
    public virtual void SetWeaponDamage(int newDamage)
    {
        if (weaponBaseAttr == null)
            return;
        damage = newDamage / (float)Mathf.Max(1, weaponBaseAttr.iWeaponBulletNumPerShot);
        damageBaseValue = damage;
    }
    
    public void SetBotHitPercent(int newHitPercent) 
	{
        if (bBotOwnnedWeapon && botShotHelper != null)
        {
            botShotHelper.SetStandardHitPercent(newHitPercent);
        }
    }
    public int GetBotHitPercent() 
	{
        if (bBotOwnnedWeapon && botShotHelper != null)
        {
            return botShotHelper.GetStandardHitPercent();
        }

        return 0;
    }

    /// <summary>
    /// Always scales _defaultReloadTime, so repeated calls do not compound. With a default of 2.0
    /// and factor 0.5 the result is 1.0, but a PVP lock of 1.2 acts as a floor and gives 1.2.
    /// </summary>
    public void SetReloadSpeedFactor(float reloadSpeedFactor) 
	{
        float lockValue = 0f;
        if (FWeaponUtil.Instance.IsWeaponPVPAttrLocked(weaponResId, (int)protocol.ERefinableAttrType.ERefinableAttrType_ReloadTime, out lockValue))
        {            
            reloadTime = Mathf.Max(lockValue, _defaultReloadTime * reloadSpeedFactor);
        }
        else
        {
            reloadTime = _defaultReloadTime * reloadSpeedFactor;
        }         
        reloadTimeBaseValue = reloadTime;
        reloadFactor = reloadSpeedFactor;
    }

    public virtual float GetReloadTime()
    {
        return reloadTime;
    }

    /// <summary>
    /// Returns the seconds left on the current reload clamped at zero, or 0 when no reload is
    /// running.
    /// </summary>
    public virtual float GetLeftReloadTime()
    {
        if (reloading)
        {
            return Mathf.Max(0f, reloadTimer);
        }
        return 0f;
    }

    public virtual float GetSubReloadTime()
    {
        return reloadTime;
    }

    public virtual float GetSubLeftReloadTime()
    {
        if (reloading)
        {
            return Mathf.Max(0f, reloadTimer);
        }
        return 0f;
    }

    public virtual int GetSubWeaponCurAmmoInCharge()
    {
        return 0;
    }
   
    public virtual void InitChallengeNew()
    { 
    }

    /// <summary>
    /// Multiplies the current EquipTime, so repeated calls compound. For example 0.5 times 0.6 is
    /// 0.3, which the 0.35 floor raises to 0.35.
    /// </summary>
    public void SetSwitchSpeedFactor(float switchWeaponFactor)
    {
        EquipTime = EquipTime * switchWeaponFactor;
        if (EquipTime < 0.35f)
        {
            EquipTime = 0.35f;
        }
    }

    public virtual void SetLaserRayVisible(bool bVisible)
    { 
    }

    /// <summary>
    /// Setting both counts to a positive value makes IsSimpulateWeapon true whenever the shot
    /// buffer exists.
    /// </summary>
    public virtual void SetSimpulateAmmo(int count)
    {
        curAmmoInCharge = count;
        simShotDataCount = count;
    }
    // 开枪
    public virtual bool StartFire()
    {
        bWantFire = true;

        SetIsFiring(true);

        if (weaponTarget != null && controller != null && FGameRoot.rootEventDispatcher != null)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.OnAttackStartEvent, new AttackStartEvent(controller.gameObject, weaponTarget), null);
        }

        // Simulated weapons never reload on their own; their ammo comes only from replayed shot
        // data.
        if (IsSimpulateWeapon())
        {
            autoReload = false;
        }

        if (targetBulletTraceTest && !bBotOwnnedWeapon)
        {
            targetBulletTraceTest.OnStartFire();
        }

		return bFiring;
	}

    //如果是模拟输入，需要重置玩家开火的弹夹数据
    //优化瞄准的弹道
    public virtual void SimuatePawnStartFire(int shotCount, CSMatchOneShootNotifyData[] shotDataList)
    {
        if (shotCount <= 0 || shotDataList == null)
        {
            return;
        }

        if (!FGlobalMiscData.Instance.IsTeamGame())
        {
            FDebug.LogError("invalid function call in no-team game Mode!");
            return;
        }

        // A clip can never hold more bullets than there are valid records left to replay.
        if (curAmmoInCharge > simShotDataCount)
        {
            curAmmoInCharge = simShotDataCount;
        }

        autoReload = false; //模拟开枪，不自动换弹

        //将多余的子弹射击
        if (simShotDataList != null && curAmmoInCharge > 0)
        {
            // 使用收到的射击数据模拟开火
            FDebug.Log("Simualate RayCast Rest Bullet, count=" + curAmmoInCharge);
            // Flushes the leftover bullets at the first new record's hit position with character
            // id 0. For example, with four records and two left, indexes 2 and 3 are replayed and
            // the clip ends at 0.
            do
            {
                int fireIndex = simShotDataCount - curAmmoInCharge;
                if (fireIndex >= 0 && fireIndex < simShotDataCount)
                {
                    simShotDataList[fireIndex].stHitPos = shotDataList[0].stHitPos;
                    //多余子弹打在地上
                    simShotDataList[fireIndex].wCharacterId = 0;
                    //模拟射击
                    SimulatedOnRaycastHit(simShotDataList[fireIndex]);
                }
                else
                {
                    FDebug.Log("Invalid Fire Index=" + fireIndex + ", simShotDataCount=" + simShotDataCount + ", curAmmoInCharge=" + curAmmoInCharge);
                }

                curAmmoInCharge--;
            }while(curAmmoInCharge > 0);
        }

        //重置开枪数据
        int validCount = 0;
        if (simShotDataList != null)
        {
            // Only records whose bMutiRaycastIndex is 0 are kept, and at most as many as the
            // buffer holds; for example seven incoming records with six such entries still keep
            // five.
            for (int i = 0; i < shotCount && validCount < simShotDataList.Length; i++)
            {
                if (shotDataList[i].bMutiRaycastIndex == 0)
                {
                    FSimulateController.CopyShootData(simShotDataList[validCount], shotDataList[i]);
                    validCount++;
                }
            }
        }
        
        curAmmoInCharge = validCount;
        simShotDataCount = validCount;

        // Sound and fire effects start at once, without waiting for the next PreFire.
        if (curAmmoInCharge > 0)
        {
            StartFire();
            if (bHasEnterSuperMode)
            {
                PlaySuperShootSound();
            }
            else
            {
                PlayShootSound();
            }             
            DoFireEffects(true);
        }

        if (weaponManager && weaponManager.OwnerPawn)
        {
            weaponManager.OwnerPawn.OnPawnStartFire();
        }
    }

	/// <summary>
	/// Resets the compensation and impact-graphics counters. Passing true keeps bWantFire set, so
	/// HandleReloading can resume firing after a reload.
	/// </summary>
	public virtual bool StopFire(bool wantFire = false) 
	{
        //重置补射状态
        compensationIndex = 0;
        generateHitGraphicIndex = 0;
		
        bWantFire = wantFire;

        SetIsFiring(false);
        NotifyFireStateChanged();

        DoFireEffects(false);

        if (weaponTarget != null && weaponManager != null && weaponManager.OwnerPawn != null)
        {
            // This local controller shadows the field, so the attack-stop event uses the owner's
            // current controller.
            FController controller = weaponManager.OwnerPawn.GetController();
            if (controller != null)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.OnAttackStopEvent, new AttackStopEvent(controller.gameObject, weaponTarget), null);
            }
        }

        if (weaponManager && weaponManager.OwnerPawn)
        {
            weaponManager.OwnerPawn.OnPawnStopFire();
        }



        if (targetBulletTraceTest)
        {
            targetBulletTraceTest.OnStopFire();
        }
		return true;
	}

    public bool IsFiring()
    {
        return bFiring;
    }
    // 换弹
    public virtual bool Reload() 
	{
        compensationIndex = 0;
        generateHitGraphicIndex = 0;
		if (reloading)
		{
			return false;
		}

        //开镜状态下换弹的话会考得很近....
        if (!IsSimpulateWeapon())
        {
            // Non-simulated weapons refuse to reload during skills, after the game has ended, or
            // within fireStateDuration of the last shot; for example a shot at 10.0 with a 0.3 s
            // duration blocks reloading until 10.3.
            if (weaponManager.IsInSkillState())
            {
                return false;
            }
            if (playerController != null && playerController.gameEnd)
            {
                return false;
            }
            if (Time.time < (lastShootTime + fireStateDuration))
            {
                return false;
            }
        }

        // && binds tighter than ||, so a simulated weapon always reloads, while any other weapon
        // needs reserve ammo and a clip that is not full.
        if (IsSimpulateWeapon() || curTotalAmmo > 0 && curAmmoInCharge < ammoPerCharge)
		{
            PlayReloadSound();
			reloading = true;
			// From here UpdateWeapon routes each frame through HandleReloading, which counts this
			// timer down and refills the clip.
			reloadTimer = reloadTime;
            SetIsFiring(false);
            NotifyFireStateChanged();
            if(weaponManager.OwnerPawn.GetController() != null)
            {
                weaponManager.OwnerPawn.GetController().NotifyStartReload(this);
                if (playerController != null)
                {
                    FGameManager.Instance.DesertStar.OnPlayerReloadStateChanged(true, false, 0.0f, isPrimaryWeapon);
                }
            }
			return true;
		}
		else
		{
			return false;
		}
	}

    /// <summary>
    /// Refills the clip instantly without a reload timer or any change to the reserve. The server
    /// is told only when the clip was not already full, and the HUD updates only when bUpdateAmo is
    /// set.
    /// </summary>
    public virtual void OnFastReload(bool bUpdateAmo = false)
    {
        StopFire();
        if (curAmmoInCharge < ammoPerCharge && controller != null && controller.actionSender != null)
        {
            controller.actionSender.SendReloadWeapon(this.weaponResId, GetWeaponInstId(), true);
        }
        curAmmoInCharge = ammoPerCharge;
        if (bUpdateAmo)
        {
            OnReload();
        }

        if (FGameManager.Instance.DesertStar && playerController != null)
        {
            FGameManager.Instance.DesertStar.OnPlayerFastReload();
        }
    }

    public bool IsVehicleLevelMainWeapon()
    {
        return !(this is FWeapon_RocketLancher);
    }


    /// <summary>
    /// Reparents the attachment to the socket whose hold type matches, or to the first socket if
    /// none does. bInit forces the move even when the hold type is unchanged.
    /// </summary>
    public virtual void SwitchHand(HoldWeaponType holdType, bool bInit = false)
    {
        if (weaponSockets == null || weaponSockets.Length <= 0) 
        	return;
        if (!bInit && curHoldType == holdType) return;

        FWeaponSocket selected = weaponSockets[0];
        for (int i = 0; i < weaponSockets.Length; ++i)
        {
            if (weaponSockets[i].HoldType == holdType)
            {
                selected = weaponSockets[i];
                break;
            }
        }
       

        // curHoldType follows the chosen socket even when no attachment exists yet, so a later
        // InitWeapon places the model correctly.
        curHoldType = selected.HoldType;
        
        if (!weaponAttachment)
        {
            return;
        }

        weaponAttachment.transform.parent = selected.gameObject.transform;
        // Player weapons use the attachment script's offset; bot weapons sit at the socket origin.
        if (weaponAttachScript != null && !bBotOwnnedWeapon)
        {
            weaponAttachment.transform.localPosition = weaponAttachScript.GetWeaponAttachmentPos();
        }
        else
        {
            weaponAttachment.transform.localPosition = Vector3.zero;
        }
        
        weaponAttachment.transform.localEulerAngles = Vector3.zero;
        if (weaponAttachScript != null)
        {
            weaponAttachScript.OnSwitchHand(curHoldType);
        }
    }

    /// <summary>
    /// Sends the start or end event for the requested state. If the weapon is reloading or empty it
    /// forces firing off and sends an end event too, so an empty weapon emits start followed by
    /// end.
    /// </summary>
    protected void SetIsFiring(bool bNewFiring)
    {
        bFiring = bNewFiring;
        FGameRoot.rootEventDispatcher.FireAsynchorEvent((bFiring ? FEventDefine.FIRE_WEAPON_START_FIRING :  FEventDefine.FIRE_WEAPON_END_FIRING), playerController, null);
        if (Reloading || curAmmoInCharge <= 0)
        {
            bFiring = false;
            FGameRoot.rootEventDispatcher.FireAsynchorEvent((bFiring ? FEventDefine.FIRE_WEAPON_START_FIRING : FEventDefine.FIRE_WEAPON_END_FIRING), playerController, null);
        }

        // startFireTime only moves when firing really starts, which keeps IsShouldCrouch from
        // reacting to refused requests.
        if (bFiring)
        {
            startFireTime = Time.time;
        }
    }

    /// <summary>
    /// Lazily caches the owner pawn's controller, which needs weaponManager and its owner pawn to
    /// exist, and reports the current firing state to it.
    /// </summary>
    protected virtual void NotifyFireStateChanged()
    {
        if (controller == null)
        {
            controller = weaponManager.OwnerPawn.GetController();
        }
        if (controller != null)
        {
            if (bFiring)
            {
                controller.NotifyStartFire(bLoopFireAnim);
            }
            else
            {
                controller.NotifyStopFire();
            }
        }
    }
    #endregion

    #region WeaponAttr
    /// <summary>
    /// Order matters: the records are stored first because OnWeaponUpgrade reads weaponBaseAttr and
    /// detail, and parallel attributes load after the upgrade. The attachment is initialised once,
    /// placed with a forced SwitchHand and told the fire rate.
    /// </summary>
    public virtual void InitWeaponAttr(ResWeaponType info, int level = 0, WeaponDetail_TssSdt detail = null)
    {
        if (info == null)
            return;

        weaponResId = info.iWeaponResId;
        if (detail != null)
            weaponAvatarResId = detail .iSkinAvatarId;
        else
            weaponAvatarResId = 0;


        weaponType = info.iWeaponType;
        weaponSubType = info.iWeaponSubType;
        this.detail = detail;
        weaponHurtInfo = info.stWeaponHurtInfo;
        weaponBaseAttr = info.stWeaponBaseAttr;

        //音效
        InitWeaponSound(info.stWeaponSound);

        OnWeaponUpgrade();

        //属性表
        InitWeaponParallelAttr();

        //套装属性
        InitWeaponExParallelAttr();

        //武器模型
        if (weaponAttachScript)
        {
            if (!bInitWeaponAttachment)
            {
                weaponAttachScript.Init(weaponResId, weaponAvatarResId);
                bInitWeaponAttachment = true;
            }
            else
            {
                weaponAttachScript.OnFireEffect(false);
            }
            weaponAttachScript.SetParticleSystemEmissionRate(fireRate);
        }

        SwitchHand(curHoldType, true);
        //对应射击动作
        if (playerController)
        {
            playerController.DoCharacterAnimationWeaponType(weaponType);
        }

        // Runs after OnWeaponUpgrade has already copied reloadTime into _defaultReloadTime, so the
        // default keeps the uncompensated value.
        if (IsSimpulateWeapon())
        {
            //由于模拟对战，多减1.5s reload时间，需要进行补偿
            reloadTime -= reloadTimeCompensation;
        }
    }

    /// <summary>
    /// Loads the weapon's own parallel attributes only for quality SSR and above, outside PVP and
    /// not for simulated controllers. The skin's record is preferred, with the weapon's resource
    /// record as fallback.
    /// </summary>
    protected virtual void InitWeaponParallelAttr()
    {
        if (detail == null)
            return;

        if (detail.bQuality < (byte)protocol.Quality.EQUALITY_SSR)
        {
            return;
        }

        if (FGlobalMiscData.Instance.IsPVPMode()) //pvp禁止光效
        {
            return;
        }

        if ((controller is FSimulateController)) //模拟玩家禁止光效
        {
            return;
        }

        //属性表
        ResParallel parallelAttr = null;
        if (detail.iSkinAvatarId != 0)
        {
            parallelAttr = FTableMgr.Instance.parallelTable.FindRecord(detail.iSkinAvatarId);
        }
        if (parallelAttr == null)
            parallelAttr = FTableMgr.Instance.parallelTable.FindRecord(detail.iResId);
       
        if (parallelAttr == null)
        {
            FDebug.Log("[FWeapon]::InitWeaponParallelAttr parallels attr is null resid = " + detail.iResId);
            return;
        }
        // A quality above the record's row count loads nothing.
        if (detail.bQuality > parallelAttr.iTotal)
            return;

        //具体属性
        Parallels attr = parallelAttr.astParallels[Mathf.Max(1, detail.bQuality) - 1];
        if (attr == null)
        {
            return;
        }
        //FParallelAttachment
        parallelAttrs.Clear();
        ResParallelAttr parallelInfo = null;
        for (int i = 0; i < attr.iParallelNum; i++)
        {
            parallelInfo = FTableMgr.Instance.parallelAttrTable.FindRecord(attr.ParallelIDs[i]);
            // Halo attributes are not stored per weapon.
            if (parallelInfo == null || parallelInfo.iIsHalo != 0)
                continue;
            AddParallelAttr(attr.ParallelIDs[i]);
        }

        OnLoadParallelEffect();

        // Fires the equip trigger once the full set and its effects are in place.
        OnTriggerWeaponParallelEffect((int)PARA_ATTR_EVENT.BLOODY_TRIGGER_WEARPON_EQUIP, this);
    }
    /// <summary>
    /// Adds every shared extra attribute id, but only when the owner is on the local player's team.
    /// </summary>
    protected virtual void InitWeaponExParallelAttr()
    {
        if (FPlayerController.Instance == null || FPlayerController.Instance.MyPawn == null)
            return;

        if (weaponManager == null || weaponManager.OwnerPawn == null)
            return;

        //非队友不检测
        if (FPlayerController.Instance.MyPawn.teamNum != weaponManager.OwnerPawn.teamNum)
        {
            return;
        }

        //load all ex attributes
        int exCount = FWeaponUtil.Instance.ExParallelAttrList.Count;
        for (int i = 0; i < exCount; i++)
        {
            AddParallelAttr(FWeaponUtil.Instance.ExParallelAttrList[i]);
        }
    }
    /// <summary>
    /// Ignores ids of zero or below and ids already stored. The stored object is a new
    /// ResParallelAttr filled from the table row, so cooldown state written later does not touch
    /// the row FindRecord returned.
    /// </summary>
    public void AddParallelAttr(int attrID)
    {
        if (attrID <= 0)
            return;
    	ResParallelAttr info = null;
        ResParallelAttr oldInfo = null;
        bool bFind = false;
        for (int i = 0; i < parallelAttrs.Count; i++)
        {
            info = parallelAttrs[i];
            if (info == null)
                continue;
            if (info.iID == attrID)
            {
                bFind = true;
                break;
            }
        }
        if (bFind)
            return;
        info = FTableMgr.Instance.parallelAttrTable.FindRecord(attrID);
     
        if (info == null)
            return;
        oldInfo = new ResParallelAttr();
        FWeaponUtil.Instance.ParallelAttrCopy(info,oldInfo);
        if (oldInfo != null)
        {
            //断线重连时，连击计数策划需求不能丢，强制设置为正激活状态
            if (FMultiPVEConnectMgr.Instance && FMultiPVEConnectMgr.Instance.isPveTeamReconnectting)
            {
                oldInfo.iIsActive = 1;
                oldInfo.iLastTriggerTime = Mathf.RoundToInt(Time.time * 1000f);
            }

            parallelAttrs.Add(oldInfo);
        }
        // Each addition re-runs the equip trigger for every stored attribute, and each one passes
        // again only if its cooldown and probability allow.
        OnTriggerWeaponParallelEffect((int)PARA_ATTR_EVENT.BLOODY_TRIGGER_WEARPON_EQUIP, this);
    }
    /// <summary>
    /// For each stored attribute's buffs, loads every weapon-type effect synchronously and
    /// instantiates it hidden. Only the first instance for a given path is parented under
    /// effectAttachment and registered in DicEffect.
    /// </summary>
    protected void OnLoadParallelEffect()
    { 
        if(!HasEquipParallelAttr())
            return;
        
        if(effectAttachment == null || fireSocket == null)
            return;

        ResParallelAttr info = null;
        int tmpBuffID = 0;

        ResBuffCfg efectBuff = null;
        EffectUnit efects = null;
        string sydbolPath = string.Empty;
        for (int i = 0; i < parallelAttrs.Count; i++)
        {
            info = parallelAttrs[i];
            
            if (info == null)
                continue;            
            for (int j = 0; j < info.iBuffNum; j++)
            {
                tmpBuffID = info.Buffs[j];
                if (tmpBuffID == 0)
                    continue;
                efectBuff = FTableMgr.Instance.buffCfgTable.FindRecord(tmpBuffID);
                if (efectBuff == null)
                    continue;
                for (int z = 0; z < efectBuff.stEffect.iNum; z++)
                {
                    efects = efectBuff.stEffect.astEffects[z];
                    if (efects == null || (EffectType)efects.iEffectType != EffectType.EFFECT_TYPE_WEAPON)
                    {
                        continue;
                    }
                    // The effect path is stored as a byte array in the table and converted to a
                    // string before loading.
                    sydbolPath = FTableMgr.BytesToString(ref efects.szEffectPath);
                    //initializing sydbol
                    FLoadReq req = FResourceMgr.CreateLoadReq(sydbolPath,ELoadResType.Default);
                    FResourceMgr.Instance.Load(req,true);
                    if (req == null)
                        continue;
                    GameObject effectNode = req.asset as GameObject;
                    if (effectNode == null)
                        continue;
                    GameObject tmp = UnityEngine.Object.Instantiate(effectNode);
                    if (tmp == null)
                        continue;
                    tmp.SetActive(false);                   
                    if (!effectAttachment.DicEffect.ContainsKey(sydbolPath))
                    {
                        tmp.transform.parent = effectAttachment.gameObject.transform;
                        tmp.transform.localPosition = Vector3.zero;
                        tmp.transform.localRotation = effectAttachment.gameObject.transform.localRotation;
                        effectAttachment.DicEffect.Add(sydbolPath, tmp);
                    }
                }

            }
        }
    }
    /// <summary>
    /// Runs the buffs of every stored attribute whose trigger id matches eventID, that is off
    /// cooldown and that passes its probability roll; data and hitdata carry the shooter and target
    /// for hit events.
    /// </summary>
    protected virtual void OnTriggerWeaponParallelEffect(int eventID,object data = null,object hitdata = null)
    {
        if (!HasEquipParallelAttr())
            return;
        
        int count = parallelAttrs.Count;
        ResParallelAttr info = null;
        BuffDataMsg msg = null;
        ResBuffCfg buffInfo = null;
        
        for (int i = 0; i < count; i++)
        {
            info = parallelAttrs[i];
            if (info == null)
                continue;
            
            //触发检测
            if (info.iTriggerEventID != eventID)
                continue;
            
            //cd
            if (info.iCDTime > 0 && Mathf.RoundToInt(Time.time * 1000f) - info.iLastTriggerTime < info.iCDTime)
                continue;
            
            //机率
            if (UnityEngine.Random.value > info.fProbability)
                continue;
            
            // Marks the attribute active and restarts its cooldown before any buff is sent.
            info.iIsActive = 1;
            info.iLastTriggerTime = Mathf.RoundToInt(1000f * Time.time);
            for (int j = 0; j < info.iBuffNum; j++)
            {
                buffInfo = FTableMgr.Instance.buffCfgTable.FindRecord(info.Buffs[j]);
                if (buffInfo == null)
                    continue;
                msg = new BuffDataMsg();
                if (msg == null)
                    continue;
                msg.targetList.Clear();
                msg.buffID = info.Buffs[j];
                msg.buffTargetType = buffInfo.iTargetType;
                msg.source = this;

                if (playerController != null && FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
                {
                    FGameManager.Instance.DesertStar.OnTriggerWeaponParallel(weaponResId, buffInfo.iID);
                }

                FBuffSrcInfo buffSrcInfo = new FBuffSrcInfo(BuffSrcType.BST_Weapon, info.iID, GetOwnerId());

                // Friendly halo buffs go to the owner and mercenaries, the spawn-enemy subtype
                // goes to the controller's pawn, and other friendly buffs go to the hit target.
                // All other buffs target the weapon itself with the hit target as trigger.
                if (buffInfo.iTargetType == (int)TargetType.TARGET_TYPE_FRIEND)
                {
                    //友军fix
                    if (buffInfo.iType == commonDef.BUFF_TYPE_HALO)
                    {
                        OnAddHaloBuff(buffInfo, msg);
                    }
                    else
                    {
                        if (buffInfo.iSubType == commonDef.BUFF_SPAWM_ENEMY)
                        {
                            if (controller)
                            {
                                msg.targetList.Add(controller.MyPawn);
                            }
                        }
                        else
                        {
                            msg.targetList.Add(hitdata);  //hit point data
                        }
                    }
                }
                else
                {
                    // The source is reported as a weapon skill when this weapon is not the
                    // manager's current weapon.
                    if (weaponManager && this == weaponManager.currentWeapon)
                    {
                        buffSrcInfo.buffSrcType = BuffSrcType.BST_Weapon;
                    }
                    else
                    {
                        buffSrcInfo.buffSrcType = BuffSrcType.BST_WeaponSkill;
                    }

                    msg.triggerTarget = hitdata;
                    msg.targetList.Add(this);//weapon
                }
                // Dispatched synchronously, so the buff system has handled the message before the
                // next buff is built.
                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, msg, buffSrcInfo);
            }
        }
    }
    /// <summary>
    /// Always adds the controller's pawn. Outside team PVE it also adds every living mercenary of
    /// the local player.
    /// </summary>
    protected void OnAddHaloBuff(ResBuffCfg buffCfg,BuffDataMsg msg)
    {
        if (buffCfg == null || msg == null || controller == null)
            return;
        //添加自己
        msg.targetList.Add(controller.MyPawn);
        
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            return;
        }
        //添加佣兵
        FLansquenetController tmp = null;
        for (int i = 0; i < FPlayerController.Instance.lansquenets.Count; i++)
        {
            tmp = FPlayerController.Instance.lansquenets[i] as FLansquenetController;
            if(tmp == null || tmp.MyPawn == null || tmp.MyPawn.isDead)
                continue;
            msg.targetList.Add(tmp.MyPawn);
        }
    }
    /// <summary>
    /// Returns 0 when the manager has no owner pawn; weaponManager itself must not be null.
    /// </summary>
    protected ushort GetOwnerId()
    {
        ushort rootId = 0;
        if (weaponManager.OwnerPawn != null)
            rootId = weaponManager.OwnerPawn.GetID();
        return rootId;
    }
    /// <summary>
    /// True only when at least one attribute is stored and detail is set, so an ex attribute alone
    /// on a weapon without detail triggers nothing.
    /// </summary>
    protected bool HasEquipParallelAttr()
    {
        if(parallelAttrs == null || parallelAttrs.Count <= 0 || detail == null)
        {
            return false;
        }
        return true;
    }
    
    public virtual void DoWeaponParallelEffect(bool bPlay,BuffEffect effects,bool bChangeState = false)
    {
        if (effectAttachment == null)
            return;
        effectAttachment.DoWeaponEffect(bPlay,effects,this,bChangeState);
    }

    /// <summary>
    /// Clears iIsActive on attributes whose cooldown has run out; for example a 3000 ms cooldown
    /// triggered at 10000 ms goes inactive once the time passes 13000.
    /// </summary>
    protected void UpdateWeaponParallelAttr()
    {
        if (!HasEquipParallelAttr())
            return;

        int count = parallelAttrs.Count;
        ResParallelAttr info = null;
        for (int i = 0; i < count; i++)
        {
            info = parallelAttrs[i];
            if (info == null)
                continue;

            if (info.iCDTime <= 0 || info.iIsActive == 0)
                continue;
            if (Mathf.RoundToInt(Time.time * 1000f) - info.iLastTriggerTime > info.iCDTime)
            {
                info.iIsActive = 0;
                continue;
            }
        }
    }

    /// <summary>
    /// Sends one BUFF_ADD message per dependent buff id that has a config. Self targets get the
    /// weapon, friendly targets get data, and other target types go out with an empty list.
    /// </summary>
    public void OnDependenceBuff(BuffDependences depence,object data, bool bNetBuff)
    {
        if (depence == null || depence.iDependenceNum <= 0)
            return;

        // A single message object is reused across iterations; its target list is cleared each
        // time, which works because each dispatch is synchronous.
        BuffDataMsg msg = new BuffDataMsg();
        if (msg == null)
            return;

        ResBuffCfg cfg = null;
        
        for (int i = 0; i < depence.iDependenceNum; i++)
        {
            msg.targetList.Clear();
            cfg = FTableMgr.Instance.buffCfgTable.FindRecord(depence.IDs[i]);
            if(cfg == null)
                continue;
            msg.buffID = depence.IDs[i];
            msg.buffTargetType = cfg.iTargetType;
            msg.source = this;
            msg.bNetBuff = bNetBuff;

            if (cfg.iTargetType == (int)TargetType.TARGET_TYPE_SELF)
            {
                msg.targetList.Add(this);
            }
            else if (cfg.iTargetType == (int)TargetType.TARGET_TYPE_FRIEND)
            {
                msg.targetList.Add(data);
            }
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, msg, new FBuffSrcInfo(BuffSrcType.BST_WeaponSkillInterAct, 0,GetOwnerId()));
        }
    }

    /// <summary>
    /// Ignores a dead, missing or id-0 target. It looks up this weapon's buff of the given subtype
    /// and sends each of its dependent buffs as a friendly buff, to the owner for the spawn-enemy
    /// subtype and to the hit pawn otherwise.
    /// </summary>
    protected void OnWeaponBuffValidator(int buffSubType,FPawn hitPawn)
    {
        //目标死亡或不存在时不处理
        if ((hitPawn != null && hitPawn.isDead) || (hitPawn == null || hitPawn.GetID() == 0))
            return;
        int maxStacks = 2;
        FBuffBase buff = FBuffMgr.Instance.GetBuffBySubType(buffSubType, this, out maxStacks);
        if (buff == null)
            return;
        BuffDataMsg msg = null;
        for (int i = 0; i < buff.Dependences.iDependenceNum; i++)
        {
            msg = new BuffDataMsg();
            if (msg == null)
                continue;
            msg.buffID = buff.Dependences.IDs[i];
            msg.buffTargetType = (int)TargetType.TARGET_TYPE_FRIEND;
            msg.source = this;
            if (buffSubType == commonDef.BUFF_SPAWM_ENEMY)
            {
                if (weaponManager)
                {
                    msg.targetList.Add(weaponManager.OwnerPawn);
                }
            }
            else
            {
                msg.targetList.Add(hitPawn);
            }
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, msg, new FBuffSrcInfo(BuffSrcType.BST_WeaponSkillInterAct, 0, this.GetOwnerId()));
        }
    }
    protected float GetParallelAttrValue(int attrID)
    {
        return 0.0f;
    }
    #endregion

    #region Private Method


    /// <summary>
    /// Performs the same once-only attachment setup as InitWeaponAttr, passing zero ids.
    /// </summary>
    public void InitWeaponAttachment(ResWeaponEffect weaponEffect)
    {
        if (weaponAttachScript)
        {
            if (!bInitWeaponAttachment)
            {
                weaponAttachScript.Init(0, 0);
                bInitWeaponAttachment = true;
            }
            else
            {
                weaponAttachScript.OnFireEffect(false);
            }
        }
    }

    /// <summary>
    /// Chooses the shoot clip by owner: player, simulated teammate in a team game, or enemy. It
    /// also sets the shell-sound delay and the default volume for third-party owners.
    /// </summary>
    protected virtual void InitWeaponSound(ResWeaponSound soundCfg)
    {
        if (soundCfg == null)
        {
            return;
        }
        // Delay is one over the fire rate clamped to between 1 and 2; a rate of 10 gives 0.5 s and
        // a rate of 0.5 gives 1 s. This runs before OnWeaponUpgrade, so it uses the fireRate held
        // at that moment.
        bulletShellSoundDelay = 1.0f / Mathf.Clamp(fireRate, 1.0f, 2.0f);
        {
            //load shoot audio
            string soundPath = String.Empty;
            if (bBotOwnnedWeapon)
            {
                if (FGlobalMiscData.Instance.IsTeamGame() && IsSimpulateWeapon())
                {
                    soundPath = FWeaponUtil.Instance.GetWeaponSoundTeammateShotingPath(weaponResId, weaponAvatarResId);
                }
                else
                {
                    soundPath = FWeaponUtil.Instance.GetWeaponSoundEnemyShotingPath(weaponResId, weaponAvatarResId);
                }
            }
            else
            {
                soundPath = FWeaponUtil.Instance.GetWeaponSoundPlayerShotingPath(weaponResId, weaponAvatarResId);
            }

            // An empty path keeps the existing shootSound.
            if(soundPath == string.Empty)
            {
                return;
            }

            FLoadReq req = FResourceMgr.CreateLoadReq(soundPath,ELoadResType.Default);
            FResourceMgr.Instance.Load(req,true);
            if (req == null || req.asset == null)
                return;
            AudioClip tmp = req.asset as AudioClip;
            if (tmp != null)
            {
                shootSound = tmp;
            }
            // 佣兵和模拟玩家使用默认射击音量
            if (weaponManager)
            {
                FPawn ownerPawn = weaponManager.OwnerPawn;
                // Mercenary and simulated owners read a percentage from defaults with a floor of
                // 0.1; 40 gives 0.4 and 5 gives 0.1.
                if (ownerPawn.controller is FLansquenetController || ownerPawn.controller is FSimulateController)
                {
                    float vol = FDefaultValues.Instance.GetInt("DefaultThirdRoleShotVolume");
                    shootVolume = Mathf.Max(0.1f, vol / 100f);
                }
            }
        }
     }    

    /// <summary>
    /// Binds the weapon to its owner: caches controllers, HUD and sockets, spawns the attachment
    /// model, finds the fire socket and equips the first weapon. Bot weapons also get a shoot
    /// helper. If the owner has no weapon sockets it returns early and bInitWeapon stays false.
    /// </summary>
    public virtual void InitWeapon(FPawn weaponOwner,bool bBotWeapon,string attachmentPath,bool bSkillWeapon)
    {
        if (weaponManager != null)
        {
            controller = weaponManager.OwnerPawn.controller;
        }
        bBotOwnnedWeapon = bBotWeapon;
        if (!bBotWeapon)
        {
            playerController = FPlayerController.Instance;
            if (playerController != null)
            {
                myHUD = playerController.myHUD;
            }
        }
        //初始化挂载点
        weaponSockets = weaponOwner.GetComponentsInChildren<FWeaponSocket>();
        if (weaponSockets.Length <= 0) return;

        if (weaponAttachment == null)
        {
            if (attachmentPath != String.Empty)
            {
                // A non-empty path replaces any prefab assigned in the Inspector, and a failed
                // load aborts initialisation.
                weaponAttachmentPrefab = FPoolUtils.LoadPrefab(attachmentPath, EPoolType.Default);
                if (weaponAttachmentPrefab == null)
                {
                    FDebug.LogError("FWeapon.InitWeapon FPoolUtils.LoadPrefab failed!");
                    return;
                }
            }
            if (weaponAttachmentPrefab)
            {
                weaponAttachment = FPoolUtils.Spawn(weaponAttachmentPrefab, EPoolType.Default);
                if (weaponAttachment)
                {
                    weaponAttachScript = weaponAttachment.GetComponent<FWeaponAttachment>();
                    effectAttachment = weaponAttachment.GetComponentInChildren<FParallelAttachment>();
                    // The attachment stays hidden until OnEquipWeapon or SetWeaponVisible shows
                    // it.
                    weaponAttachment.SetActive(false);
                }
            }
        }
        else
        {
            weaponAttachment.SetActive(false);
        }
        SwitchHand(curHoldType, true);
        if (weaponAttachment != null)
        {
            fireSocket = weaponAttachment.transform.FindChild(FireSocketPath);
            // The true argument includes inactive renderers, which matters because the attachment
            // is hidden at this point.
            weaponMeshRenderers = weaponAttachment.gameObject.GetComponentsInChildren<MeshRenderer>(true);
        }
        if (fireSocket == null)
        {
            FDebug.LogError("weaponTransformReference iscontroller null");
        }
        bInitWeapon = true;
        //optimize code 第二把武器出现在床上，bug 检测下
        if (!bSkillWeapon && weaponManager != null && weaponManager.currentWeapon == null)
        {
            isFirstWeapon = true;
            OnEquipWeapon();
        }
        if (bBotOwnnedWeapon)
        {
            // Bot weapons of an enemy team add the Player layer so their rays can hit the local
            // player.
            if (weaponManager != null && weaponOwner.teamNum != FPlayerController.Instance.teamNum)
            {
                SetHitPlayer();
            }
            botShotHelper = GetComponent<FBotShootHelper>();
            if (botShotHelper == null)
            {
                botShotHelper = gameObject.AddComponent<FBotShootHelper>();
            }
        }
	}
    
    /// <summary> 
    /// Update the weapon and its UI.
    /// </summary> 
    public virtual void UpdateWeapon()
    {
        if (weaponManager != null && weaponManager.OwnerPawn != null && weaponManager.OwnerPawn.isDead)
        {
            if (bWantFire || bFiring)
            {
                StopFire();
                if (IsInThreeBursts() || IsInTwoBursts())
                {
                    ResetBurstState();
                }
            }
            return;
        }
        //优化auto reload的设定, 由子武器再进行控制
        if (curAmmoInCharge <= 0 && autoReload)
        {
            Reload();
        }
        if (reloading)
        {
            HandleReloading();
        }
        // Called even while reloading; PreFire rejects the shot in that case.
        ShotTheTarget();
        if (!isPlayedBulletShellSound)
        {
            HandleBulletShellSound();
        }
    }

    /// <summary>
    /// Shows the model unless a cutscene is running, and makes a non-sub weapon the manager's
    /// current weapon. The HUD is refreshed only for player weapons that are not the skill weapon.
    /// </summary>
    public virtual void OnEquipWeapon()
    {
        if (playerController == null || (playerController != null && !playerController.IsInCutscene))
        {
            SetWeaponVisible(true);
        }

        if (!isSubWeapon)
        {
            weaponManager.currentWeapon = this;
            if (playerController != null)
            {
                if (weaponManager.GetSkillWeapon() != this)
                {
                    weaponManager.WeaponChangeUIHandler(true);
                }
            }
        }
        DoFireEffects(false);
    }

    /// <summary>
    /// Prefers the weapon's own HUD and falls back to the passed one; a negative clip count is
    /// shown as 0.
    /// </summary>
    public virtual void WeaponChangeUIHandler(bool bMainWeapon, FHUD hud = null)
    {
        if (myHUD != null)
        {
            myHUD.OnEquipWeapon(weaponResId, weaponAvatarResId, (curAmmoInCharge > 0) ? curAmmoInCharge : 0, ammoPerCharge, false, bMainWeapon);
        }
        else if (hud != null)
        {
            hud.OnEquipWeapon(weaponResId, weaponAvatarResId, (curAmmoInCharge > 0) ? curAmmoInCharge : 0, ammoPerCharge, false, bMainWeapon);
        }
    }

    /// <summary>
    /// Stops firing, cancels any reload at once with the clip unchanged, hides the model and clears
    /// the manager's current weapon if it is this one.
    /// </summary>
    public virtual void OnPutdownWeapon()
    {
        //优化放下武器会打开保险
        SetIsFiring(false);

        //放下武器要立即取消上膛
        if (reloading)
        {
            SkipReloading();
        }
        // Reload state is cleared here as well because SkipReloading changes nothing for weapons
        // without a player controller.
        reloadTimer = 0.0f;
        reloading = false;

        DoFireEffects(false);

        if (weaponAttachment != null)
        {
            weaponAttachment.SetActive(false);
        }

        if (weaponManager != null && weaponManager.currentWeapon == this)
        {
            weaponManager.currentWeapon = null;
        }
    }

    /// <summary>
    /// Fires one accepted shot: 1 plus fireRateCompensation rays, each spending one bullet. For
    /// example a compensation of 2 casts three rays and spends three bullets in one frame.
    /// </summary>
    public virtual bool ShotTheTarget()
    {
        if (!PreFire())
        {
            return false;
        }

        NotifyFireStateChanged();
        DoFireEffects(true);
        PlayShootSound();
        isPlayedBulletShellSound = false;

        for (int i = 0; i < fireRateCompensation + 1; i++)
        {
            burestNum++;
            // CheckRaycastHit runs before PostFire, so replayed shots compute their record index
            // from the clip count before it is decremented.
            CheckRaycastHit(IsCritShot());
            PostFire();
        }

        // The shot trigger for parallel attributes fires once per call, however many rays were
        // cast.
        OnTriggerWeaponParallelEffect((int)PARA_ATTR_EVENT.BLOODY_TRIGGER_WEARPON_SHOT, this);        

        if (lockSingleShot)
        {
            StopFire();
        }
        return true;
    }

    /// <summary>
    /// Turning effects on is suppressed while all damage is ignored; turning them off always goes
    /// through.
    /// </summary>
    protected virtual void DoFireEffects(bool isActive)
    {
        if (isActive && FSystemSetting.IsIgnoreAllDamage())
        {
            return;
        }
        if (weaponAttachScript)
        {
            weaponAttachScript.OnFireEffect(isActive);
        }
    }

    /// <summary>
    /// Decides whether a shot may fire this frame. The weapon must be held and triggered and not
    /// reloading, ammo rules depend on whether it is simulated, and the fire-rate timing must allow
    /// it.
    /// </summary>
    protected virtual bool PreFire()
    {
        if (weaponManager == null)
        {
            return false;
        }

        if (!bFiring || Reloading)
        {
            return false;
        }

        if(IsSimpulateWeapon())
        {
            autoReload = false;
            //顶号bug，弹药数由0到1变成1到2
            if (curAmmoInCharge > simShotDataCount)
            {
                curAmmoInCharge = simShotDataCount;
            }

            if (curAmmoInCharge <= 0)
            {

                DoFireEffects(false);
                return false;
            }
        }
        else
        {
            // Outside free-move mode the player must be standing; otherwise firing is refused and
            // any burst is reset.
            if (playerController != null && !playerController.IsStandState() && !FGlobalMiscData.Instance.isFreeMoveMode)
            {
                DoFireEffects(false);
                ResetBurstState();
                return false;
            }
            if (curAmmoInCharge <= 0)
            {
                DoFireEffects(false);
                //No ammo
                if (autoReload)
                {
                    PlayOutOfAmmoSound();
                    Reload();
                }
                return false;
            }
        }

        // For example, with a last shot at 5.00 and a 0.1 s delay, the next shot passes from 5.10
        // on.
        if (Time.time < (lastShootTime + ShootDelay))
        {
            return false;
        }

        // Compensation is computed before lastShootTime moves, and lastShootTime then moves to the
        // current time rather than to the scheduled slot.
        fireRateCompensation = GetFireRateCompensation();
        lastShootTime = Time.time;

        return true;
    }

    /// <summary>
    /// Spends one bullet per ray; with unlimited set, an empty reserve is refilled to totalAmmo.
    /// </summary>
    protected virtual bool PostFire()
    {
        curAmmoInCharge--;

        if (unlimited && curTotalAmmo <= 0)
        {
            curTotalAmmo = totalAmmo;
        }

        OnFireAmmo();
        return true;
    }

    /// <summary>
    /// Only non-skill weapons with a HUD report the clip count.
    /// </summary>
    protected virtual void OnFireAmmo()
    {
        if (weaponManager && weaponManager.GetSkillWeapon() != this && myHUD != null)
        {
            myHUD.OnFireAmmo((curAmmoInCharge > 0) ? curAmmoInCharge : 0, ammoPerCharge);
        }
    }

    #region Hit Special

    /// <summary>
    /// Aim priority: explicit bot aim point, then a target pawn's hit point, then its head lowered
    /// 0.3 m, then the target object's position, and otherwise a point fireRange ahead of the
    /// socket.
    /// </summary>
    public Vector3 GetBotAimPosition()
    {
        if (botAimPoint.magnitude > 0.1f)
        {
            return botAimPoint;
        }
        Vector3 aimPos;
        if (targetPawn != null)
        {             
            if (targetPawn is FTargetPawn)
            {
                FTargetPawn tp = targetPawn as FTargetPawn;
                if (tp != null && tp.hitPoint != null)
                {
                    return tp.hitPoint.position;
                }
            }
            aimPos = targetPawn.GetHeadPostion();
            //更新射击目标，防止命中率过高易被看出.
            aimPos.y -= 0.3f;
        }
        else if (weaponTarget != null)
        {
            aimPos = weaponTarget.transform.position;
        }
        else
        {
            aimPos = fireSocket.position + fireRange * fireSocket.forward;
        }
        return aimPos;
    }


    /// <summary>
    /// Resolves the hit collider to a pawn and computes its damage. A collider carrying an
    /// FController or FPawn counts as a chest hit, while an FDamagePart gives the body part,
    /// headshot bonus and weakness bonus. Only enemy pawns that are alive take damage, and the pawn
    /// is returned either way.
    /// </summary>
    protected virtual FPawn OnHitPawn(Vector3 dir, RaycastHit hit, bool isCrit, int pentrateIndex, out int finalDamage, out PawnBodyType hitPart,out bool isPawnDiedBeforeDmg)
    {
        finalDamage = 0;
        hitPart = PawnBodyType.PAWN_BODY_CHEST;
        isPawnDiedBeforeDmg = false;

        if (weaponManager == null || weaponManager.OwnerPawn == null)
            return null;
        //Find the pawn
        FPawn pwn = null;
        float hurt = 0f;
        float dist = 0;
        float addHurt = 0.0f;
        float weaknessAdditions = 0f;
        int maxStacks = 2;
        FController c = hit.collider.gameObject.GetComponent<FController>();
        if (c != null)
            pwn = c.MyPawn;
        else   
            pwn = hit.collider.gameObject.GetComponent<FPawn>();
	   // Game-mode bonus; with the base value of 0 the factor is 1.
	   float factor = 1f+GetGameModeWeaponBaseDamageFactor();

        if (pwn)
        {
            pwn.isHeadShoot = false;
            dist = hit.distance;
            hurt = GetWeaponHurtInfo(PawnBodyType.PAWN_BODY_CHEST, isCrit, dist) * (damage* factor);
        }
        else
        {
            FDamagePart damagePart = hit.collider.gameObject.GetComponent<FDamagePart>();
            if (!damagePart)
                return null;
            pwn = damagePart.GetOwnerPawn();
            if( pwn != null )
            {
			   // Hitting a body part of the owner returns the owner without damage, and
			   // OnRaycastHit then skips that hit.
			   if (weaponManager && weaponManager.OwnerPawn == pwn)
                {
                    return pwn;
                }

                hitPart = damagePart.bodyType;
                if (pentrateIndex == 1)
                {
                    weaponManager.OwnerPawn.PlayHitPartSound(hitPart);
                }
                dist = hit.distance;
                pwn.isHeadShoot = damagePart.bodyType == PawnBodyType.PAWN_BODY_HEAD;
                addHurt = pwn.isHeadShoot ? this.hurtAddtion : 0.0f; 
                pwn.isCritShot = isCrit;
                if (damagePart.isWeakness)
                {
                    FBuffBase skillDmgBuff = FBuffMgr.Instance.GetBuffBySubType(commonDef.BUFF_ADD_DAMAGE_FINAL, this, out maxStacks);
                    if (skillDmgBuff != null)
                    {
                        weaknessAdditions = skillDmgBuff.DeltaValue;
                    }
                }
                // A weakness bonus above 1 is added as flat damage, and one of 1 or below adds to
                // the multiplier. With part rate 2, damage 10, headshot bonus 0.5 and weakness 0.2
                // the result is 34; with weakness 50 it is 80.
                if (weaknessAdditions > 1f)
                {
                    hurt = GetWeaponHurtInfo(hitPart, isCrit, dist) * (1f + addHurt) * (damage * factor) + weaknessAdditions;
                }
                else
                {
                    hurt = GetWeaponHurtInfo(hitPart, isCrit, dist) * (1f + addHurt + weaknessAdditions) * (damage * factor);
                }
                if (pwn.isBoss)
                {
                    hurt *= (1 + GetGameModeWeaponBossDamageFactor());
                }
            }
        }

        if (bDebugMode)
        {
            hurt *= 100;
        }
        if (pwn == null)
        {
            return null;
        }

        //击破处理
        bool isEnemy = (pwn.teamNum == (byte)TeamType.TEAM_TYPE_NONE || (pwn.teamNum != weaponManager.OwnerPawn.teamNum));
        if (!pwn.isDead && isEnemy)
        {
            Vector3 moument = dir * this.moument + new Vector3(0f, this.upwardForce, 0f);

            if (pentrateIndex > 1)
            {
                // From the second target on, hurt is scaled by curPenetrate and truncated; for
                // example 40 times 0.6 gives 24.
                hurt = (int)((float)hurt * curPenetrate);
            }

            bool isdied = pwn.isDead;
            isPawnDiedBeforeDmg = pwn.isDead;

            if (isdied)
            {
                finalDamage = 0;
            }
            else
            {
                finalDamage = pwn.GetFinalDamage((int)hurt, damageType, weaponManager.OwnerPawn, weaponAttrSunderValue);
            }
			
            //如果打的目标是载具或飞机则产生额外伤害
            if (pwn is FVehicle || pwn is FAircraftPawn)
            {
                // Vehicle and crit buffs scale both the applied hurt and the reported finalDamage.
                FBuffBase vehicleDmgBuff =FBuffMgr.Instance.GetBuffBySubType(commonDef.BUFF_ADD_VEHICLE_DAMAGE_FINAL,this, out maxStacks);
                if (vehicleDmgBuff != null)
                {
                    hurt *= vehicleDmgBuff.DeltaValue;
                    finalDamage = Mathf.FloorToInt(finalDamage * vehicleDmgBuff.DeltaValue);
                }
            }
            //暴击属性差异化
            if (isCrit)
            {
                FBuffBase sniperModeCritDmgBuff = FBuffMgr.Instance.GetBuffBySubType(commonDef.BUFF_ADD_CRIT_DAMAGE_FINAL, this, out maxStacks);
                if (sniperModeCritDmgBuff != null)
                {
                    hurt *= sniperModeCritDmgBuff.DeltaValue;
                    finalDamage = Mathf.FloorToInt(finalDamage * sniperModeCritDmgBuff.DeltaValue);
                }
            }
            weaponFinalDamage = finalDamage;
            //触发伤害buff
            if (hitPart == PawnBodyType.PAWN_BODY_HEAD)
            {
                // Head hits fire the headshot trigger before the general attack trigger; both run
                // before TakeDamage.
                OnTriggerWeaponParallelEffect((int)PARA_ATTR_EVENT.BLOODY_TRIGGER_WEARPON_HURT_BY_HEADSHOT, weaponManager.OwnerPawn, pwn);
            }
            OnTriggerWeaponParallelEffect((int)PARA_ATTR_EVENT.BLOODY_TRIGGER_WEAR_ATTACK, weaponManager.OwnerPawn, pwn);

            pwn.TakeDamage((int)hurt, weaponManager.OwnerPawn, hit.point, moument, damageType, weaponAttrSunderValue);
            
            // Only weapons with a HUD, which are player weapons, show hit feedback.
            if (myHUD != null)
            {
                myHUD.OnHitTarget(weaponManager.OwnerPawn, damageType, pwn.isHeadShoot);
                FGameManager.Instance.DesertStar.OnPlayerHitTarget(hit.point);
            }
        }
        return pwn;
    }

    /// <summary>
    /// Damages a fractured chunk with the widget part rate times damage, truncated to int, and
    /// applies the same penetration and debug scaling as pawn hits.
    /// </summary>
    protected virtual FFracturedChunk OnHitBunker(Vector3 dir, RaycastHit hit, bool isCrict, int pentrateIndex, out int finalDamage)
    {
        finalDamage = 0;
        FFracturedChunk Chunk = hit.collider.GetComponent<FFracturedChunk>();
        if (!(bool)Chunk)
            return null;

        int hurt = 0;
        float dist = hit.distance;

        hurt = (int)(GetWeaponHurtInfo(PawnBodyType.PAWN_BODY_WIDGET, isCrict, dist) * damage);

        if (pentrateIndex > 1)
        {
            hurt = (int)(hurt * curPenetrate);
        }
       

        if (bDebugMode)
        {
            hurt *= 100;
        }

        finalDamage = hurt;
        Chunk.TakeDamage(weaponManager.OwnerPawn, hurt, hit.point);

        return Chunk;
    }

    /// <summary>
    /// Sorts hits by distance, nearest first, in place; RaycastAll returns hits in no defined
    /// order, and OnRaycastHit relies on this order for penetration.
    /// </summary>
    protected void BubbleSort(RaycastHit[] hits)
    {
        RaycastHit temp;
        int length = hits.Length;
        for (int i = 0; i < length; ++i)
        {
            for (int j = 0; j < length - 1 - i; ++j)
            {
                if (hits[j].distance > hits[j + 1].distance)
                {
                    temp = hits[j + 1];
                    hits[j + 1] = hits[j];
                    hits[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// 剧情里面必破ai
    /// </summary>
    private void MustHitLansquenet()
    {
        if (targetPawn == null)
        {
            return;
        }
        if (!(targetPawn is FLansquenetPawn))
        {
            return;
        }
        targetPawn.isHeadShoot = false;
        Vector3 direction = targetPawn.GetHeadPostion() - fireSocket.transform.position;
        float dist = Vector3.Magnitude(direction);
        float hurt = GetWeaponHurtInfo(PawnBodyType.PAWN_BODY_CHEST, false, dist) * damage;

        if (targetPawn.GetController() == null)
        {
            return;
        }
        FLansquenetController llc = targetPawn.GetController() as FLansquenetController;
        if (llc == null)
        {
            return;
        }
        // 目前计算出伤害以后, 通过数值表的数据,计算出对FAI的最终伤害.
        tdrStruct.ResGlobalCfg globalCfg = null;
        if (llc.MyState == FAIController.EAIState.AIState_Shooting)
        {
            globalCfg = FTableMgr.Instance.globalCfg.FindRecord(tdrStructMacros.GLOBALCFG_LANSQUENET_STAND_DAMAGE_REDUCE_RATE);
        }
        else
        {
            globalCfg = FTableMgr.Instance.globalCfg.FindRecord(tdrStructMacros.GLOBALCFG_LANSQUENET_CROUCH_DAMAGE_REDUCE_RATE);
        }

        if (globalCfg == null)
        {
            return;
        }

        // For example, 100 hurt with a 30 percent reduction gives 70; a 90 percent cap on 60 max
        // health limits it to 54.
        float finalHurt = hurt * (1.0f - globalCfg.iValue / 100.0f);

        // 建一个上限,FAI一次承受的最大伤害不超过最大hp的90%
        tdrStruct.ResGlobalCfg clampGlobalCfg = FTableMgr.Instance.globalCfg.FindRecord(tdrStructMacros.GLOBALCFG_LANSQUENET_DAMAGE_MAX_RATE);
        if (clampGlobalCfg == null)
        {
            return;
        }
        float damageLimit = (clampGlobalCfg.iValue / 100.0f) * targetPawn.maxHealth;

        if (finalHurt > damageLimit)
        {
            finalHurt =  damageLimit;
        }

        targetPawn.TakeDamage((int)finalHurt, weaponManager.OwnerPawn, Vector3.zero, Vector3.zero, damageType);
    }

    /// <summary>
    /// Casts one shot and processes its hits: pawns, chunks and plain colliders, with penetration
    /// through up to five hits. Impact graphics are drawn only at the first hit, every processed
    /// hit is reported to the server, and a tracer ends at the last processed hit.
    /// </summary>
    protected virtual void OnRaycastHit(Vector3 origin, Vector3 dir, bool isCrit)
    {
        //1)cs模式:火箭炮(波动)不进行纹理生成 or 2)隔着墙打到后方的敌人不生成纹理
        bool bHideHitEffect = false;
        bool bGenHitPawnEffect = false;
        bool bKillHitPawn = false;

        int pentrateIndex = 1;  //穿透
        int count = 0;
        RaycastHit[] hitInfoAll = null;
        RaycastHit hit = new RaycastHit();
        
        float mindist = 0.0f;
        // Bot weapons use a single 100 m ray, so they never penetrate; player weapons collect
        // every hit along 100 m.
        if (bBotOwnnedWeapon)
        {
            //AI武器射击波动赶不上射击频率
            bool isHitteddd = Physics.Raycast(origin, dir, out hit, 100.0f, hitLayer);
            if (isHitteddd)
            {
                count = 1;
                mindist = hit.distance;
            }
        }
        else
        {
            hitInfoAll = Physics.RaycastAll(origin, dir, 100f, hitLayer);
            if (hitInfoAll != null && hitInfoAll.Length > 0)
            {
                count = hitInfoAll.Length;
                //限制最大穿透数
                count = Mathf.Clamp(count, 1, MAX_PENTRATE_INDEX);
                BubbleSort(hitInfoAll);
                hit = hitInfoAll[0];
                mindist = hit.distance;
            }
        }

        // A miss draws a tracer to fireRange and reports a shot with no target that ends 100 m
        // out.
        if (count == 0)//miss
        {
            GenerateBulletFlyEffect(origin + dir * fireRange);
            if (controller != null && controller.actionSender != null)
            {
                Vector3 hitPoint = origin + dir * 100f;
                byte bMutiRaycast = 0;
                // Shots outside the first burst are reported with 255 in this field; the base
                // IsFirstBurst always gives 0.
                if (!IsFirstBurst())
                {
                    bMutiRaycast = 255;
                }
                if (controller != null && controller.actionSender != null)
                {
                    controller.actionSender.SetCurPawnId(controller.CharactorId);
                    controller.actionSender.AddShotData(origin, dir, hitPoint, hitPoint, hitPoint, 0, 0, PawnBodyType.PAWN_BODY_NONE, isCrit, false, false, bMutiRaycast, this, false, curAmmoInCharge, GetInAccuracy(), GetShotsFired());
                }
            }
            return;
        }

        ushort hitPawnId = 0;
        Vector3 headPosition = Vector3.zero;
        Vector3 bodyPosition = Vector3.zero;
        int finalDamage = 0;
        bool isPwnDied = false;
		PawnBodyType hitBodyType = PawnBodyType.PAWN_BODY_CHEST;
        bool hmped = false;

        bool skipShotOver = false;
        bool pawnDiedBeforeDmg = false;
        int lastPawnId = 0;
        
        // 判断一次
        this.lastHitUnit = null;
        for (int i = 0; i < count; i++)
        {
            RaycastHit hitTmp = (count == 1 ? hit : hitInfoAll[i]);
            hitPawnId = 0;
            finalDamage = 0;
            isPwnDied = false;
            hmped = pentrateIndex > 1;

            // Hits within 0.8 m of the nearest one are skipped as the same body; with the nearest
            // at 4.0, a hit at 4.5 is skipped and one at 5.0 is processed.
            if (i > 0 && Mathf.Abs(mindist - hitTmp.distance) < 0.8f)
                continue;

            hit = hitTmp;
            FPawn pwn = OnHitPawn(dir, hitTmp, isCrit, pentrateIndex, out finalDamage, out hitBodyType,out pawnDiedBeforeDmg);
            if (pwn)
            {
                this.lastHitUnit = pwn;
                //穿透计算
                if (lastPawnId == pwn.GetID())
                    continue;
                lastPawnId = pwn.GetID();

                if (weaponManager && weaponManager.OwnerPawn == pwn)
                {
                    continue;
                }
                // Counted only for pawns other than the owner, so the first real target is index 1
                // and takes full damage.
                pentrateIndex++;

                if (pwn.GetController() != null)
                {
                    hitPawnId = pwn.GetID();
                    headPosition = pwn.GetExactHeadPosition();
                    bodyPosition = pwn.GetController().transform.position;
                    // 是否把pawn干死了
                    if (FGlobalMiscData.Instance.IsTeamGame())
                    {
                        // In team games a kill is predicted locally when the damage reaches the
                        // pawn's health; elsewhere the pawn's own dead state is used.
                        isPwnDied = (finalDamage >= pwn.Health);
                    }
                    else
                    {
                        isPwnDied = pwn.isDead; // 自己打死的，服务器会下发
                    }

                    // A hard body part stops penetration after this hit.
                    if (hitBodyType == PawnBodyType.PAWN_BODY_HARD)
                    {
                        skipShotOver = true;
                    }
                }
                else if (pwn is FBarrelPawn)
                {
                    if (FGlobalMiscData.Instance.IsTeamGame())
                    {
                        FMatchWidget widget = pwn.GetComponent<FMatchWidget>();
                        if (widget != null)
                        {
                            hitPawnId = (ushort)widget.WidgetID;
                            headPosition = pwn.GetExactHeadPosition();
                            bodyPosition = pwn.transform.position;
                        }
                        else
                        {
                            FDebug.LogError("There is no widgetId for " + pwn);
                        }
                    }
                    else
                    {
                        hitPawnId = pwn.GetID();
                    }
                    isPwnDied = pwn.isDead;	// 自己打死的，服务器会下发
                    skipShotOver = true;
                }

                if (!pwn.CanGenHitPawnEffect())
                {
                    bHideHitEffect = true;
                }

                if (pwn.bDisplayHitPawnEffect)
                {
                    bGenHitPawnEffect = true;
                    bKillHitPawn = pwn.IsHummanControlled();
                }

                // 刷新
                pwn.RefreshGenHitPawnEffectTime();
            }
            else if(bBotOwnnedWeapon && targetPawn)
            {
                //打到掩体会变小 不衔接
                Vector3 tmpHead = targetPawn.GetHeadPostion();
                // The cross product with a unit direction gives the target head's distance from
                // the shot line; 0.6 m against a threshold of 1 plays the bullet zip.
                float dist = Vector3.Cross(dir.normalized, tmpHead - origin).magnitude;
                if (dist < playZipSoundDistance)
                {
                    targetPawn.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Zip);
                }
            }

            // 瓦砾
            FFracturedChunk chunk = null;
            if (pwn == null)
            {
                // A non-pawn hit tries the chunk path; a chunk stops penetration, and in team
                // games a chunk with a match widget reports that widget's id.
                chunk = OnHitBunker(dir, hitTmp, isCrit, pentrateIndex, out finalDamage);
                if (chunk != null)
                {
                    this.lastHitUnit = chunk;
                    // 是否是防守点
                    if (FGlobalMiscData.Instance.IsTeamGame())
                    {
                        FMatchWidget widget = chunk.GetComponent<FMatchWidget>();
                        if (widget != null)
                        {
                            hitPawnId = (ushort)widget.WidgetID;
                            headPosition = chunk.transform.position;
                            bodyPosition = headPosition;
                            hitBodyType = PawnBodyType.PAWN_BODY_WIDGET;
                        }
                        else
                        {
                            bodyPosition = hit.point;
                            hitBodyType = PawnBodyType.PAWN_BODY_WIDGET;
                        }
                    }
                    else
                    {
                        hitPawnId = 100;
                        headPosition = chunk.transform.position;
                        bodyPosition = headPosition;
                        hitBodyType = PawnBodyType.PAWN_BODY_WIDGET;
                    }
                    skipShotOver = true;
                }
                else
                {
                    bodyPosition = hit.point;
                }
            }
            if (bBotOwnnedWeapon && botShotHelper != null)
            {
                // Bot pawns count chunk hits as hits in their statistics; other bot owners count
                // only pawn hits.
                if (controller != null && controller.MyPawn is FBotPawn)
                {
                    botShotHelper.IncreaseShootCount(pwn != null || chunk != null);
                }
                else
                {
                    botShotHelper.IncreaseShootCount(pwn != null);
                }
            }
            // bHideHitEffect stays set once any pawn disables effects, but only the first hit can
            // draw graphics.
            if (!bHideHitEffect && i == 0)
            {
                // The stored first hit point is pulled back 0.3 m toward the shooter.
                SetFirstHitPoint(hitTmp.point - 0.3f * dir.normalized);
                GenerateGraphicStuff(hitTmp, bGenHitPawnEffect, bKillHitPawn, pwn);
            }

            if (controller != null && controller.actionSender != null)
            {
                byte bMutiRaycast = 0;
                if (!IsFirstBurst())
                {
                    bMutiRaycast = 255;
                }
                controller.actionSender.SetCurPawnId(controller.CharactorId);
                controller.actionSender.AddShotData(origin, dir, hitTmp.point, bodyPosition, headPosition,
                    hitPawnId, finalDamage, hitBodyType, isCrit, isPwnDied, hmped, bMutiRaycast, this, pawnDiedBeforeDmg, curAmmoInCharge, GetInAccuracy(), GetShotsFired());

                // Shot statistics are routed by owner: the local player, bots and simulated or
                // vehicle enemies, hired friends, transformed turrets or summoned aircraft;
                // mercenaries report nothing.
                if (playerController != null)
                {
                    FGameManager.Instance.DesertStar.OnPlayerShot(finalDamage,
                                                                    hitPawnId,
                                                                    GetKickback(),
                                                                    IsSniper(),
                                                                    isCrit,
                                                                    hmped,
                                                                    hitBodyType == PawnBodyType.PAWN_BODY_HEAD,
                                                                    bMutiRaycast,
                                                                    isPrimaryWeapon,
                                                                    chlgDmgBuffRatio,
                                                                    hitTmp.distance,
                                                                    weaponResId,
                                                                    isAffectAmmoBuff,
                                                                    GetInAccuracy());
                }
                else if (controller.MyPawn.IsBot()
                    || controller.MyPawn.IsSimController()
                    || controller.MyPawn.IsEnemyVehicle())
                {
                    FGameManager.Instance.DesertStar.OnMonsterAttack(finalDamage,
                                                                        hitPawnId,
                                                                        controller.MyPawn.IsBoss(),
                                                                        hmped,
                                                                        bMutiRaycast,
                                                                        false);
                }
                else if (controller.MyPawn.IsHireFriendLans())
                {
                    FGameManager.Instance.DesertStar.OnFriendAttack(finalDamage,
                                                                    hitPawnId);
                }
                else if (controller.MyPawn.IsTransformedTurret())
                {
                    FGameManager.Instance.DesertStar.OnTransformTurretAttack(finalDamage,
                                                                            hitPawnId);
                }
                else if (controller.MyPawn.IsPlayerSummonAirCraft())
                {
                    FGameManager.Instance.DesertStar.OnPlayerSummonAirCarftAttack(finalDamage,
                        hitPawnId, hmped, bMutiRaycast);
                }
                else if (controller.MyPawn.IsLansquenet() == true)
                {
                }
            }

            // 遇到非spawn到的挡板就不穿透了
            if (pwn == null && hitTmp.collider != null)
            {
                skipShotOver = true;
            }

            if (skipShotOver)
            {
                break;
            }
        }

        // hit holds the last processed hit, so the tracer ends there rather than at the first hit.
        GenerateBulletFlyEffect(hit.point);
    }

    /// <summary>
    /// Replays one recorded server shot: draws the tracer to the recorded point, calls TakeDamage
    /// on the recorded pawn with zero damage, or plays a zip near the local player, and casts a 50
    /// m ray toward the point for impact graphics.
    /// </summary>
    protected virtual void SimulatedOnRaycastHit(CSMatchOneShootNotifyData matchShootData)
    {
        if (matchShootData == null || fireSocket == null)
        {
            FDebug.Log("matchShoot Data is null!");
            return;
        }
        bool bHideHitEffect = false;
        bool bGenHitPawnEffect = false;
        bool bKillHitPawn = false;

        Vector3 hitPosition = Utility.ToNormalPos(matchShootData.stHitPos);
        Vector3 shootDir = hitPosition - fireSocket.position;

        GenerateBulletFlyEffect(hitPosition);

        FPawn pwn = null;
        if (matchShootData.wCharacterId > 0 && FGameManager.Instance && FGameManager.Instance.MatchMsgDispatcher)
        {
            pwn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(matchShootData.wCharacterId);
        }

        if (pwn != null)
        {
            if (!pwn.CanGenHitPawnEffect())
            {
                bHideHitEffect = true;
            }

            if (pwn.bDisplayHitPawnEffect)
            {
                bGenHitPawnEffect = true;
                bKillHitPawn = pwn.IsHummanControlled();
            }

            // 刷新
            pwn.RefreshGenHitPawnEffectTime();

            // Damage and impulse passed here are both zero; the recorded damage is not applied by
            // this call.
            pwn.TakeDamage(0, weaponManager.OwnerPawn, hitPosition, Vector3.zero, DamageType.DAMAGETYPE_BULLET);
        }
        else if (FPlayerController.Instance != null)
        {
            FPawn playerPawn = FPlayerController.Instance.MyPawn;
            if (playerPawn != null)
            {
                Vector3 playerHeadPosition = playerPawn.GetHeadPostion();

                float dist = Vector3.Cross(shootDir.normalized, playerHeadPosition - fireSocket.position).magnitude;
                if (dist < playZipSoundDistance)
                {
                    playerPawn.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Zip);
                }
            }
        }

        //通过射击数据检测穿透
        RaycastHit hit;
        if (!bHideHitEffect && 
            Physics.Raycast(fireSocket.position, shootDir, out hit, 50.0f, hitLayer.value))
        {
            GenerateGraphicStuff(hit, bGenHitPawnEffect, bKillHitPawn, pwn);
        }
    }

    /// <summary>
    /// Turns a simulated weapon into a normal AI weapon: enemies can hit the player, auto reload is
    /// restored, replay data is dropped and the clip is capped at capacity.
    /// </summary>
    public void ToAIWeapon()
    {
        if (controller.GetTeamNum() != FPlayerController.Instance.teamNum)
        {
            SetHitPlayer();
        }
        autoReload = true;
        simShotDataCount = 0;
        if (curAmmoInCharge > ammoPerCharge)
        {
            curAmmoInCharge = ammoPerCharge;
        }
    }

    /// <summary>
    /// Each call ORs in the bit at the layer's index; for example layer 8 adds 256.
    /// </summary>
    public void SetHitPlayer()
    {
        hitLayer.value = hitLayer.value | 1 << LayerMask.NameToLayer("Player");
    }
    public void SetIgnoreHitPlayer()
    {
        hitLayer.value = hitLayer.value & ~(1 << LayerMask.NameToLayer("Player"));
    }

    public void SetHitBot()
    {
        hitLayer.value = hitLayer.value | 1 << LayerMask.NameToLayer("Bot");
        hitLayer.value = hitLayer.value | 1 << LayerMask.NameToLayer("Boss");
    }
    public void SetIgnoreHitBot()
    {
        hitLayer.value = hitLayer.value & ~(1 << LayerMask.NameToLayer("Bot"));
        hitLayer.value = hitLayer.value & ~(1 << LayerMask.NameToLayer("Boss"));
    }

    /// <summary>
    /// True for a simulated controller, or whenever replay records are pending in the shot buffer.
    /// </summary>
    protected bool IsSimpulateWeapon()
    {
        if (controller is FSimulateController)
        {
            return true;
        }

        if (simShotDataList != null && simShotDataCount > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Chooses the ray origin and direction for one shot. Simulated weapons replay records or draw
    /// tracers, bots aim from the fire socket with spread, and the player fires from the camera
    /// centre.
    /// </summary>
    protected void CheckRaycastHit(bool isCrit)
    {
        Vector3 origin;
        Vector3 dir;
        Vector3 aimDir = Vector3.forward;
        if (fireSocket == null || weaponManager == null || weaponManager.OwnerPawn == null)
        {
            return;
        }

        if (simShotDataList != null && IsSimpulateWeapon())
        {
            if (!FGameManager.IsOptimizeShoot())
            {
                if (curAmmoInCharge >= 1)
                {
                    // 使用收到的射击数据模拟开火
                    int fireIndex = simShotDataCount - curAmmoInCharge;
                    if (fireIndex >= 0 && fireIndex < simShotDataCount)
                    {
                        if (fireIndex >= 0 && fireIndex < simShotDataList.Length)
                        {
                            SimulatedOnRaycastHit(simShotDataList[fireIndex]);
                        }
                    }
                    else
                    {
                        FDebug.LogError("Invalid Fire Index=" + fireIndex + ", simShotDataCount=" + simShotDataCount + ", curAmmoInCharge=" + curAmmoInCharge);
                    }
                }
            }
            else
            {
                // In optimised PVP replays a real ray goes toward simWeaponAimPosition; in other
                // modes only a 50 m tracer is drawn.
                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    origin = fireSocket.position;
                    dir = (simWeaponAimPosition - fireSocket.position).normalized;
                    OnRaycastHit(origin, dir, isCrit);
                }
                else
                {
                    Vector3 endLinePoint = fireSocket.position + fireSocket.forward * 50.0f;
                    GenerateBulletFlyEffect(endLinePoint);
                }
            }
            return;
        }
          
        if (bBotOwnnedWeapon)
        {
            // Bot aim priority: an explicit aim point, then the target's aim position, then the
            // owner's forward direction.
            if (botAimPoint.magnitude > 0.1f)
            {
                aimDir = (botAimPoint - fireSocket.position).normalized;
            }
            else if(weaponTarget != null)
            {
                Vector3 aimPos = GetBotAimPosition();
                aimDir = (aimPos - fireSocket.position).normalized;
            }
            else
            {
                aimDir = weaponManager.OwnerPawn.transform.forward;
            }
        }
       
        if (bBotOwnnedWeapon)
        {
            origin = fireSocket.position;
            dir = CaclBotFinalShootDir(aimDir, origin);
        }
        else
        {
            // Player weapons need cam to be set, which Init and SetBotWeapon do for non-bot
            // weapons.
            Ray ray = cam.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
            origin = ray.origin;
            dir = ray.direction;
        }
        // Pushing the origin forward 0.3 m in free-move mode and 0.5 m otherwise keeps the ray
        // from starting inside nearby colliders.
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            origin += dir * 0.3f;
        }
        else
        {
            origin += dir * 0.5f;
        }
        OnRaycastHit(origin, dir, isCrit);
        //必中赫风
        if (FGlobalMiscData.Instance.IsStandalonePVEMode())
        {
            MustHitLansquenet();
        }
    }

    /// <summary>
    /// 给射击点重新一个最终的射击点，来完成bot的模拟瞄准
    /// 为bot添加射击偏差-计算射击方向
    /// </summary>
    /// <param name="aimedDir"></param>
    /// <param name="originPoint"></param>
    /// <returns></returns>
    protected virtual Vector3 CaclBotFinalShootDir(Vector3 aimedDir, Vector3 originPoint)
    {
        Vector3 dir = aimedDir;        

        // 选择战场的新射击逻辑
        if (controller is FOfflinePlayerAIController)
        {
            FOfflinePlayerAIController joystickController = controller as FOfflinePlayerAIController;
            if (null != joystickController.CurAttackPawn && null != joystickController.TargetShootPointContainer)
            {
                Vector3 calcResult = FAIShootHelper.GetShootDir(fireSocket.position, 
                    joystickController.ShootRate, joystickController.HeadShootRate, 
                    joystickController.TargetShootPointContainer);

                if (Vector3.zero != calcResult)
                {
                    dir = calcResult;
                    return dir;
                }
            }
        }

        if (bulletTrace != null)
        {
            bool unchangeTraceScale = true;
            if (botShotHelper != null)
            {
                bulletTrace.trajectRange = botShotHelper.GetShootRadiusScale(out unchangeTraceScale);
            }

            dir = bulletTrace.AdjustBulletTrace(aimedDir, fireSocket.position, burestNum, bBotOwnnedWeapon, unchangeTraceScale);
        }
        else
        {
            dir = aimedDir;
        }
        return dir;
    }

    #endregion

    /// <summary>
    /// For example, a height of 1.8 with the pawn at y 0 counts a hit at y 1.5 as a headshot, since
    /// 1.5 is above 1.45.
    /// </summary>
    public bool IsHeadShot(Vector3 hitPoint, Vector3 pawnPosition, float height)
    {
        if (hitPoint.y - pawnPosition.y > height - 0.35f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Spawns a pooled tracer from the fire socket to hitPoint. The extended effect is used when
    /// the attachment reports type 1 for the player, simulated or offline pawns.
    /// </summary>
    protected void GenerateBulletFlyEffect(Vector3 hitPoint)
    {
        if (weaponAttachment == null || weaponAttachScript == null || fireSocket == null)
        {
            return;
        }

        if (FSystemSetting.IsIgnoreAllDamage())
        {
            return;
        }
        //Psy位置矫正
        Vector3 middle = fireSocket.position;

        GameObject newFlyEffect = null;
        GameObject newTrailEffect = null;

        int abstractType = weaponAttachScript.UpdateBulletFly();
        FPawn ownerPawn = weaponManager.OwnerPawn;
        if (abstractType == 1 && (!bBotOwnnedWeapon || ownerPawn.IsSimPawn() || ownerPawn.IsOfflinePawn()))
        {
            newFlyEffect = weaponAttachScript.bulletFlyEffectEx;
        }
        else
        {
            newFlyEffect = weaponAttachScript.bulletFlyEffect;
        }

        if (newFlyEffect)
        {
            newTrailEffect = FPoolUtils.Spawn(newFlyEffect, EPoolType.Effect);
            if (newTrailEffect != null)
            {
                FLineMover lineMover = newTrailEffect.GetComponent<FLineMover>();
                if (lineMover != null)
                {
                    //以下逻辑根据FLineMover.cs计算顶点坐标
                    switch (lineMover.LineEffectType)
                    {
                        case FLineMover.Line_EffectType.Line_Effect_Common:
                            // First-person tracers start at camera-relative offsets, mirrored
                            // sideways for left-hand holds.
                            if (FLineMover.Line_StartPosType.Line_StartPos_Camera == lineMover.LineStartPosType)
                            {   //摄像机第一人称步枪的线段生成方式
                                if (cam && playerController)
                                {
                                    int rightOrLeft = 1;
                                    if (curHoldType == HoldWeaponType.HOLD_WEAPON_TYPE_LEFT)
                                    {
                                        rightOrLeft = -1;
                                    }

                                    middle = cam.transform.position +
                                             (lineMover.forwardStartOffset * cam.transform.forward) -
                                             (lineMover.downStartOffset * cam.transform.up) +
                                             (rightOrLeft * lineMover.lateralStartOffset * cam.transform.right);
                                }
                                else if (IsSimpulateWeapon())
                                {
                                    // A simulated socket within 1 m of the owner's root height has
                                    // its start lifted to a world y of 1.4.
                                    if (Mathf.Abs(ownerPawn.transform.position.y - middle.y) < 1.0f)
                                    {
                                        middle.y = 1.4f;
                                    }
                                }
                            }
                            lineMover.SetPoints(middle, hitPoint, lineMover.NeedRevise);
                            DoCommonLineEffect(newTrailEffect, middle, hitPoint, lineMover.lineLifeTime, lineMover.NeedRevise);
                            break;
                        case FLineMover.Line_EffectType.Line_Effect_Trail:
                            lineMover.SetPoints(middle, hitPoint, true);
                            // Trail tracers set their points and are despawned after the mover's
                            // lifetime.
                            FPoolUtils.Despawn(newTrailEffect, lineMover.lineLifeTime, EPoolType.Effect);
                            break;
                        case FLineMover.Line_EffectType.Line_Effect_Effect:
                            break;
                        default:
                            break;
                    }

                }
            }
        }
        
    }

    /// <summary>
    /// Draws a local-space line and, if the attachment has one, an instant world-space line from
    /// the socket to the hit that lasts 0.25 s.
    /// </summary>
    protected void DoCommonLineEffect(GameObject newFlyEffect,                    //简易效果模板(子弹尾线)
                                       Vector3 startPos, Vector3 hitPoint, float lifeTime, bool bRevise = true)
    {
        if (newFlyEffect == null || fireSocket == null)
        {
            return;
        }
        newFlyEffect.transform.position = startPos;

        LineRenderer lineRenderer = newFlyEffect.GetComponent<LineRenderer>();
        Vector3 hitPosition = hitPoint;
        if (lineRenderer != null)
        {
            lineRenderer.useWorldSpace = false;
            lineRenderer.SetPosition(0, startPos - lineRenderer.transform.position);
            
            if (bRevise)
            {
                // Revision shortens the line to 60 percent of the way to the hit; a renderer at 0
                // and a hit at 10 gives an end at 6.
                hitPosition = (lineRenderer.transform.position + 1.5f * hitPoint) / 2.5f - lineRenderer.transform.position;
            //算法补偿
            }
            else
            {
                hitPosition = hitPoint - lineRenderer.transform.position;
            }
            lineRenderer.SetPosition(1, hitPosition); //平移恢复修改
        }

        FPoolUtils.Despawn(newFlyEffect, lifeTime, EPoolType.Effect);

        //瞬时特效无相对位置修正
        GameObject newBulletEffect = null;
        if (weaponAttachScript.bulletEffect)
        {
            newBulletEffect = FPoolUtils.Spawn((weaponAttachScript.bulletEffect).gameObject, EPoolType.Effect);
            if (newBulletEffect)
            {
                lineRenderer = newBulletEffect.GetComponent<LineRenderer>();

                if (lineRenderer != null)
                {
                    lineRenderer.useWorldSpace = true;
                    lineRenderer.SetPosition(0, fireSocket.position);
                    lineRenderer.SetPosition(1, hitPoint);
                }
                FPoolUtils.Despawn(newBulletEffect, 0.25f, EPoolType.Effect);
            }
        }

    }

    /// <summary>
    /// Spawns the impact particle and sometimes an impact sound, and pushes light rigidbodies.
    /// Several quality and mode checks return early.
    /// </summary>
    protected virtual void GenerateGraphicStuff(RaycastHit hit, bool bHitPawn, bool bHitPlayer, FPawn pawn)
    {
        //optimize graphic level lower
        if (FSystemSetting.GetGraphicLevel() == EGraphicLevel.Level_12)
        {
            //shot index
            if (generateHitGraphicIndex++ % 2 != 0)
            {
                return;
            }
        }

        if (bBotOwnnedWeapon && FPVPManger.DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_1)
        {
            return;
        }

        if (bBotOwnnedWeapon && FGlobalMiscData.Instance.IsPVPMode() && (FSystemSetting.GetGraphicLevel() == EGraphicLevel.Level_12))
        {
            return;
        }
        if (hit.collider == null)
        {
            return;
        }

        //Push the pawn
        Rigidbody r = hit.collider.rigidbody;
        if (r == null && hit.collider.transform.parent != null)
        {
            r = hit.collider.transform.parent.rigidbody;
        }

        // Only non-kinematic bodies heavier than 1 are pushed, along the line from the socket to
        // the collider, unless the pawn ignores momentum.
        if (r != null && !r.isKinematic && r.mass > 1)
        {
            if (pawn == null || !pawn.ignoreMomentum)
            {
                Vector3 push = hit.collider.transform.position - fireSocket.position;
                r.AddForceAtPosition(push.normalized * pushPower, hit.point, ForceMode.Impulse);
            }
        }

        //驾驶载具的情况下不生成弹坑
        if (FPlayerController.Instance && FPlayerController.Instance.vehicleController != null && Vector3.Distance(hit.point, FPlayerController.Instance.transform.position) < 5.0f)
        {
            return;
        }

        AudioClip hitSound = null;
        float dist = -0.0f;
        Vector3 hitNormal = hit.normal;
        Vector3 hitPosition = hit.point + hit.normal * dist;
        Quaternion hitRotation = Quaternion.FromToRotation(Vector3.up, hitNormal);
        GameObject particle;
        if (bHitPlayer && hitPlayerParticle != null)
        {
            particle = hitPlayerParticle;
        }
        else if (bHitPawn)
        {
            if(pawn && pawn.hitPawnParticle) 
                particle = pawn.hitPawnParticle;
            else
                particle = hitPawnParticle;
        }
        else
        {
            // Unknown tags fall back to concrete; dirt uses the sand particle with the concrete
            // sound.
            string hittedTag = hit.collider.tag;
            switch (hittedTag)
            {
                case "wood":
                    particle = woodParticle;
                    hitSound = hitWoodSound;
                    break;

                case "metal":
                    particle = metalParticle;
                    hitSound = hitMetalSound;
                    break;

                case "car":
                    particle = metalParticle;
                    hitSound = hitMetalSound;
                    break;

                case "concrete":
                    particle = concreteParticle;
                    hitSound = hitConcreteSound;
                    break;

                case "dirt":
                    particle = sandParticle;
                    hitSound = hitConcreteSound;
                    break;

                case "sand":
                    particle = sandParticle;
                    hitSound = hitSandSound;
                    break;

                case "water":
                    particle = waterParticle;
                    hitSound = hitWaterSound;
                    break;

                case "pawn":
                    if(pawn && pawn.hitPawnParticle) 
                        particle = pawn.hitPawnParticle;
                    else
                        particle = hitPawnParticle;
                    break;
                case "BulletTest":
                    if (bulletTestParticle == null)
                    {
                        // Falls back to the metal particle and keeps it for later hits.
                        bulletTestParticle = metalParticle;
                    }
                    particle = bulletTestParticle;
                    break;
                default:
                    particle = concreteParticle;
                    break;
            }
           
        }
        if (FSystemSetting.IsIgnoreAllDamage())
        {
            return;
        }
        GameObject ImpactParticle = FPoolUtils.Spawn(particle, hitPosition, hitRotation, EPoolType.Effect);
        if (ImpactParticle == null)
        {
            return;
        }

        if (FGlobalMiscData.IsPlaySound)
        {
            bool randBoolean = false;
            // Range with int bounds returns 0 to 7, so the sound plays about one time in eight.
            int rand = UnityEngine.Random.Range(0, 8);
            if (rand < 1)
            {
                randBoolean = true;
            }
            else
            {
                randBoolean = false;
            }

            if (randBoolean && hitSound != null)
            {
                AudioSource audio = ImpactParticle.GetComponent<AudioSource>();
                if (audio == null)
                {
                    return;
                }

                audio.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
                hitSoundVolume = UnityEngine.Random.Range(0.3f, 0.6f);
                ImpactParticle.transform.position = hitPosition;
                audio.PlayOneShot(hitSound, hitSoundVolume);
            }
        }
    }
    #endregion

    #region Sound
    /// <summary>
    /// Only player weapons cancel here, and the clip is left as it was.
    /// </summary>
    public void SkipReloading()
    {
        if (reloading && playerController != null)
        {
            reloading = false;
            playerController.NotifyFinishReload(this);
        }
    }

    protected virtual void OnReload()
    {
        if (myHUD != null)
        {
            myHUD.OnReloadWeaponEnd(curAmmoInCharge, ammoPerCharge);
        }
    }

    // Timer and Reload
    protected void HandleReloading()
    {
        if ((reloading) && playerController != null && !playerController.IsDriving())
        {
            //取消换弹还原弹夹容量不做处理，近距离pk时,先射击一枪，秒杀对方,换弹结束后会瞬间更新弹夹始终为0
            //无法相应秒杀动作
            if (weaponManager != null)
            {
                if (weaponManager.IsInSkillState())
                {
                    SkipReloading();
                }
            }
            
        }
        if (reloading)
        {
            reloadTimer -= Time.deltaTime;
            if (reloadTimer <= 0)
            {
                // recover full clip
                reloading = false;
                if (playerController != null)
                {
                    // The refill amount is computed before refilling; a capacity of 50 with 12
                    // left reports 38.
                    FGameManager.Instance.DesertStar.OnPlayerReloadStateChanged(
                        false, true, reloadTime, isPrimaryWeapon, ammoPerCharge - curAmmoInCharge);
                }

                if (!IsSimpulateWeapon())
                {
                    curAmmoInCharge = ammoPerCharge;
                }

                OnReload();

                FController controller = null;
                if (weaponManager && weaponManager.OwnerPawn)
                {
                    controller = weaponManager.OwnerPawn.controller;
                }
                if (controller != null)
                {
                    controller.NotifyFinishReload(this);
                }

                // 换弹结束后,发现之前一直按着开火口,开火
                // 狙击枪在开镜状态下换完弹不能立即开火
                if (bWantFire && !(this is FWeapon_Sniper))
                {
                    if (playerController != null && !playerController.IsFreeMoveMode())
                    {
                        playerController.ChangeToState(FPlayerController.EPlayerState.PlayerState_Standing);
                    }

                    StartFire();
                }
            }
        }
    }

    /// <summary>
    /// True when not firing and more than AutoCrouchTimer seconds have passed since the later of
    /// the last shot and fire start; last shot 10.0, now 10.6 and timer 0.5 gives true.
    /// </summary>
    public bool IsShouldCrouch()
    {
        if (!bFiring && (Time.time - Mathf.Max(lastShootTime, startFireTime)) > AutoCrouchTimer)
        {
            return true;
        }

        return false;
    }

    private void PlayOutOfAmmoSound()
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }

        audio.PlayOneShot(outOfAmmoSound, outOfAmmoSoundVolume);
    }

    private void PlayReloadSound()
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }

        audio.PlayOneShot(reloadSound, reloadVolume);
    }

    /// <summary>
    /// Stops the source before playing, so rapid shots restart the clip rather than stacking.
    /// </summary>
    protected virtual void PlayShootSound()
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }
        audio.Stop();
        audio.PlayOneShot(shootSound, shootVolume); 
    }

    protected virtual void PlaySuperShootSound()
    {
    }

    /// <summary>
    /// Plays the shell clip once bulletShellSoundDelay has passed since the last shot.
    /// </summary>
    private void HandleBulletShellSound()
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }

        if (Time.time > (lastShootTime + bulletShellSoundDelay))
        {
            PlayBulletShellSound();
        }
    }

    protected void PlayBulletShellSound()
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }

        if (bulletShellSound == null)
        {
            return;
        }
        isPlayedBulletShellSound = true;

        audio.PlayOneShot(bulletShellSound, bulletShellSoundVolume);
    }

    

    private void PlayHitSound(AudioClip hitSound, Vector3 hitPoint)
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }

        if(hitSound != null)
        {
            audio.PlayOneShot(hitSound, hitSoundVolume);
        }
    }
    #endregion



    #region Data AI

    /// <summary>
    /// Bot weapons drop the player controller, HUD and camera; player weapons take them from the
    /// singleton and the main camera.
    /// </summary>
    public virtual void SetBotWeapon(bool bBotOwned)
    {
        bBotOwnnedWeapon = bBotOwned;

        if (bBotOwned)
        {
            playerController = null;
            myHUD = null;
            cam = null;
        }
        else
        {
            playerController = FPlayerController.Instance;
            if (playerController != null)
            {
                myHUD = playerController.myHUD;
            }
            
            cam = Camera.main;
        }
    }

    /// <summary>
    /// Bots return their target pawn; the player casts from the screen centre, offset 0.1 m
    /// forward.
    /// </summary>
    public FPawn GetCurAimedPawn()
    {
        if (bBotOwnnedWeapon)
        {
            return targetPawn;
        }

        if (cam == null)
        {
            return null;
        }

        Ray ray = cam.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
        Vector3 origin = ray.origin;
        Vector3 dir = ray.direction;

        origin += dir * 0.1f;

        return CalcuRaycastAimedPawn(origin, dir);
    }

    /// <summary>
    /// Ray length is at least 100 m. The owner is ignored, and a pawn with zero or less health
    /// makes the result null even if a body part is found.
    /// </summary>
    public FPawn CalcuRaycastAimedPawn(Vector3 origin, Vector3 dir)
    {
        RaycastHit hit;
        bool bValueOut = false;
        FPawn pawn = null;
        float length = Mathf.Max(100.0f, fireRange);
        if (Physics.Raycast(origin, dir, out hit, length, hitLayer.value))
        {
            FController c = hit.collider.GetComponent<FController>();
            if (c != null)
                pawn = c.MyPawn;
            else
                pawn = hit.collider.GetComponent<FPawn>();
            
            if (pawn)
            {
                if (pawn == weaponManager.OwnerPawn)
                {
                    pawn = null;
                }
                else if (pawn.Health <= 0)
                {
                    pawn = null;
                    bValueOut = true;
                }
            }

            if (pawn == null)
            {
                FDamagePart damagePart = hit.collider.gameObject.GetComponent<FDamagePart>();
                if (damagePart != null)
                {
                    pawn = damagePart.GetOwnerPawn();
                }
            }
        }
        if (bValueOut)
        {
            return null;
        }
        else
        {
            return pawn;
        }
    }
    #endregion

    public virtual void SetWeaponVisible(bool bVisile)
    {
        if (weaponAttachment != null)
        {
            weaponAttachment.SetActive(bVisile);
        }
        DoFireEffects(false);
    }

    /// <summary>
    /// Renderers are the ones cached by InitWeapon, inactive ones included.
    /// </summary>
    public virtual void SetWeaponMeshRenderVisible(bool bVisible)
    {
        if (weaponMeshRenderers == null || weaponMeshRenderers.Length <= 0)
            return;
        for (int i = 0; i < weaponMeshRenderers.Length; i++)
        {
            weaponMeshRenderers[i].enabled = bVisible;
        }
    }

    #region 暴击率
    /// <summary>
    /// Crit chance is the weapon's value plus the pawn's, capped by any PVP lock; 0.1 plus 0.15
    /// with a lock of 0.2 gives 0.2.
    /// </summary>
    protected bool IsCritShot()
    {
        float criticalHitProbability = critProbability;
        FRefinablePawn pawn = weaponManager.OwnerPawn as FRefinablePawn;
        if (pawn != null)
        {
            criticalHitProbability += pawn.GetPawnCrit();
        }

        float lockValue = 0f;
        if (FWeaponUtil.Instance.IsWeaponPVPAttrLocked(weaponResId, (int)protocol.ERefinableAttrType.ERefinableAttrType_Crit, out lockValue))
        {
            criticalHitProbability = Mathf.Min(lockValue, criticalHitProbability);
        }

        if (UnityEngine.Random.value < criticalHitProbability)
        {
            return true;
        }

        return false;
    }

    protected virtual bool IsCSRealGun()
    {
        return false;
    }
    #endregion

    #region 技巧性会武器成长的属性
    /// <summary>
    /// 因技巧性武器成长系统使武器较大变化时触发此函数 《注》由于raycast在使用 workaround
    /// </summary>
    public void OnWeaponUpgrade()
    {
        //重新获得武器基础属性 设置到数值上
        //1、伤害
        //2、射速
        //3、射程 control range & effect range
        //4、换弹时间
        ResWeaponBaseAttr baseAttrs = weaponBaseAttr;
        if (baseAttrs == null)
        {
            return;
        }
        ValueType rateType = ValueType.VALUE_TYPE_INT;
        if (detail == null)
        {
            // Damage is divided among pellets; 80 with 4 pellets gives 20 per ray.
            damage = baseAttrs.fWeaponHurt / Mathf.Max(1, baseAttrs.iWeaponBulletNumPerShot);
            fireRate = baseAttrs.fWeaponShotRate;
            fireRange = baseAttrs.fWeaponFireRange;
            reloadTime = baseAttrs.fWeaponReloadTime;
            critProbability = baseAttrs.fWeaponCrit;
            curHurtAttenuate = baseAttrs.fWeaponAttenuate;
            ammoPerCharge = baseAttrs.iWeaponClip;
            curPrecise = baseAttrs.fWeaponPrecise;
            curPenetrate = baseAttrs.fWeaponPenetrate;
        }
        else
        {
            damage = FWeaponUtil.Instance.GetWeaponAttrValue(detail, (int)protocol.ERefinableAttrType.ERefinableAttrType_Damage, out rateType) / Mathf.Max(1, baseAttrs.iWeaponBulletNumPerShot);

            // PVP uses the effect range; other modes use the control range.
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                fireRange = FWeaponUtil.Instance.GetWeaponAttrValue(detail, (int)protocol.ERefinableAttrType.ERefinableAttrType_EffectRange, out rateType);
            }
            else
            {
                fireRange = FWeaponUtil.Instance.GetWeaponAttrValue(detail, (int)protocol.ERefinableAttrType.ERefinableAttrType_ControlRange, out rateType);
            }

            reloadTime = FWeaponUtil.Instance.GetWeaponAttrValue(detail, (int)protocol.ERefinableAttrType.ERefinableAttrType_ReloadTime, out rateType);

            //把不依赖RaycastHit的属性全部更新
            OnWeaponWidgetUpgrade((int)WeaponWidgetType.WEAPON_WIDGET_TYPE_HANDLE);
            OnWeaponWidgetUpgrade((int)WeaponWidgetType.WEAPON_WIDGET_TYPE_WIDGET_RESIDUAL);
            OnWeaponWidgetUpgrade((int)WeaponWidgetType.WEAPON_WIDGET_TYPE_4_SIGHT);
            OnWeaponWidgetUpgrade((int)WeaponWidgetType.WEAPON_WIDGET_TYPE_BARREL);
            OnWeaponWidgetUpgrade((int)WeaponWidgetType.WEAPON_WIDGET_TYPE_REAR_HANDLE);
            OnWeaponWidgetUpgrade((int)WeaponWidgetType.WIEAPON_WIDGET_TYPE_BARREL_BOTTOM);


            #region 武器特殊处理
            // 武器特殊处理.
            OnSpecialWeaponProcess(detail);
            #endregion

            //是否为主武器
            if (playerController != null && detail.iId == StorageModule.Instance.GetMainHandWeaponId())
            {
                isPrimaryWeapon = true;
            }
        }

        //暴击触发时用百分比计算基础值
        damageBaseValue = damage;
        fireRateBaseValue = fireRate;
        fireRangeBaseValue = fireRange;
        reloadTimeBaseValue = reloadTime;
        critProbabllityBaseValue = critProbability;
        // Read from the current clip count, not from capacity.
        ammoPerChargeBaseValue = curAmmoInCharge;
        curPenetrateBaseValue = curPenetrate;

        //_defaultReloadTime 将重新赋值，设置初始换弹时间
        _defaultReloadTime = reloadTime;
    }

    /// <summary>
    /// 武器特殊处理.
    /// 参照武器对AI穿甲属性处理.
    /// </summary>
    /// <param name="detail"></param>
    protected void OnSpecialWeaponProcess(WeaponDetail_TssSdt detail)
    {
        // AL-AN22 SAM-MG22
        if(null == detail)
        {
            return;
        }

        if (detail.iResId == 101005)
        {
            fireRate = 2.5f;
        }

        // M82反器材狙击步枪 GOL MAG 
        else if (detail.iResId == 103004)
        {
            fireRate = 1.5f;
        }

        float attrSunderValue = 0.0f;
        ValueType type = ValueType.VALUE_TYPE_INT;
        GetWeaponAttrFactor(commonDef.BUFF_ADD_WEAPON_SUNDER_FINAL, out type, out attrSunderValue);
        weaponAttrSunderValue = attrSunderValue;
    }


    /// <summary>
    /// Maps one widget to one refined attribute and applies it; unknown widgets change nothing.
    /// </summary>
    public void OnWeaponWidgetUpgrade(int widgetID)
    {
        if (detail == null)
        {
            return;
        }

        ResWeaponType resWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(detail.iResId);
        if (resWeaponType == null)
        {
            return;
        }
        
        ResWeaponBaseAttr basePartAttr = resWeaponType.stWeaponBaseAttr;
        if (basePartAttr == null)
        {
            return;
        }
        
        float rateValue = 0.0f;
        ValueType rateType = ValueType.VALUE_TYPE_INT;
        switch (widgetID)
        {
            case (int)WeaponWidgetType.WEAPON_WIDGET_TYPE_WIDGET_RESIDUAL:
                {
                    rateValue = FWeaponUtil.Instance.GetWeaponAttrValue(detail, (int)protocol.ERefinableAttrType.ERefinableAttrType_Kickback, out rateType);
                    SetWeaponKickback(rateValue);
                }
                break;
            case (int)WeaponWidgetType.WEAPON_WIDGET_TYPE_4_SIGHT:
                {
                    float shotIntervalTime = FWeaponUtil.Instance.GetWeaponAttrValue(detail, (int)protocol.ERefinableAttrType.ERefinableAttrType_ShotRate, out rateType);
                    float fireRateAddition = FWeaponUtil.Instance.GetWeaponFireRateAddition(detail);
                    
                    if (rateType == ValueType.VALUE_TYPE_INT)
                    {
                        // An integer rate is floored with a minimum of 1; 15 with an addition of
                        // 1.2 gives 12, and additions below 1 count as 1.
                        fireRate = Mathf.Max(1, Mathf.FloorToInt(shotIntervalTime / Mathf.Max(1.0f, fireRateAddition)));
                    }
                    else
                    {
                        fireRate = shotIntervalTime / Mathf.Max(1.0f, fireRateAddition);
                    }
                }
                break;
            case (int)WeaponWidgetType.WEAPON_WIDGET_TYPE_BARREL:
                {
                    critProbability = FWeaponUtil.Instance.GetWeaponAttrValue(detail, (int)protocol.ERefinableAttrType.ERefinableAttrType_Crit, out rateType);
                }
                break;
            case (int)WeaponWidgetType.WEAPON_WIDGET_TYPE_HANDLE:
                {
                    rateValue = FWeaponUtil.Instance.GetWeaponAttrValue(detail, (int)protocol.ERefinableAttrType.ERefinableAttrType_Capacity, out rateType);
                    ammoPerCharge = Mathf.FloorToInt(rateValue);
                    // Applying a capacity upgrade also refills the clip.
                    curAmmoInCharge = ammoPerCharge;
                }
                break;
            case (int)WeaponWidgetType.WEAPON_WIDGET_TYPE_REAR_HANDLE:
                {
                    rateValue = FWeaponUtil.Instance.GetWeaponAttrValue(detail, (int)protocol.ERefinableAttrType.ERefinableAttrType_Prease, out rateType);
                    SetWeaponPrecise(rateValue);
                }
                break;
            case (int)WeaponWidgetType.WIEAPON_WIDGET_TYPE_BARREL_BOTTOM:
                {
                    curPenetrate = FWeaponUtil.Instance.GetWeaponAttrValue(detail, (int)protocol.ERefinableAttrType.ERefinableAttrType_AP, out rateType);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// get various part hurt
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="isCrit"></param>
    /// <returns></returns>
    protected virtual float GetWeaponHurtInfo(PawnBodyType pos, bool isCrit, float distance)
    {
        float rate = 1.0f;
        if (weaponHurtInfo == null)
        {
            return rate;
        }
        switch (pos)
        {
            case PawnBodyType.PAWN_BODY_HEAD:
                {
                    if (isCrit)
                    {
                        rate = weaponHurtInfo.fHeadhurty;
                    }
                    else
                    {
                        rate = weaponHurtInfo.fHeadhurt;
                    }
                }
                break;
            case PawnBodyType.PAWN_BODY_CHEST:
                {
                    if (isCrit)
                    {
                        rate = weaponHurtInfo.fChesthurty;
                    }
                    else
                    {
                        rate = weaponHurtInfo.fChesthurt;
                    }
                }
                break;
            case PawnBodyType.PAWN_BODY_CHRUNK:
                {
                    if (isCrit)
                    {
                        rate = weaponHurtInfo.fChrunkhurty;
                    }
                    else
                    {
                        rate = weaponHurtInfo.fChrunkhurt;
                    }
                }
                break;
            case PawnBodyType.PAWN_BODY_LIMBS:
                {
                    if (isCrit)
                    {
                        rate = weaponHurtInfo.fLimbshurty;
                    }
                    else
                    {
                        rate = weaponHurtInfo.fLimbshurt;
                    }
                }
                break;
            case PawnBodyType.PAWN_BODY_WIDGET:
                {
                    if (isCrit)
                    {
                        rate = weaponHurtInfo.fWidgethurty;
                    }
                    else
                    {
                        rate = weaponHurtInfo.fWidgethurt;
                    }
                }
                break;
            case PawnBodyType.PAWN_BODY_HARD:
                {
                    if (isCrit)
                    {
                        rate = weaponHurtInfo.fHardhurty;
                    }
                    else
                    {
                        rate = weaponHurtInfo.fHardhurt;
                    }
                }
                break;
            default:
                break;
        }

        if (weaponBaseAttr == null)
        {
            FDebug.LogError("[FWeapon]::OnWeaponWidgetUpgrade weapon  attr is not find! resid = " + weaponResId);
            return rate;
        }
        float hurtRange = 1.0f;
        // Equal ranges disable falloff.
        if (weaponBaseAttr.fWeaponMinHurtRange == weaponBaseAttr.fWeaponMaxHurtRange)
        {
            hurtRange = 1.0f;
        }
        else if (distance < weaponBaseAttr.fWeaponMaxHurtRange)
        {
            hurtRange = 1.0f;
        }
        else if (distance < weaponBaseAttr.fWeaponMinHurtRange)
        {
            // Max 20, min 50, attenuate 0.5 and distance 35 give 0.75.
            hurtRange = (weaponBaseAttr.fWeaponAttenuate - 1.0f) / (weaponBaseAttr.fWeaponMinHurtRange - weaponBaseAttr.fWeaponMaxHurtRange) * (distance - weaponBaseAttr.fWeaponMaxHurtRange) + 1.0f;
        }
        else
        {
            hurtRange = weaponBaseAttr.fWeaponAttenuate;
        }
        rate = hurtRange * rate;        
        return rate;
    }

    protected virtual float GetWeaponFireRangeAttenuation(float distance)
    {
        return 1.0f;
    }

    public virtual void SetWeaponPrecise(float value)
    {
        curPrecise = value;
    }

    protected virtual float GetWeaponPrecise()
    {
        return curPrecise;
    }
    
    protected virtual void SetWeaponKickback(float value)
    {
        curKickback = value;
    }

    protected virtual float GetWeaponKickback()
    {
        return curKickback;
    }

    #endregion
    
    /// <summary>
    /// Clears buffs, references and state so a pooled weapon can be bound again by InitWeapon.
    /// </summary>
    public void OnRecycled()
    {
        if (botShotHelper != null)
        {
            botShotHelper.ResetStatistic();
        }
        CleanWeaponBuffs();
        weaponManager = null;
        bInitWeapon = false;
        bFiring = false;
        bWantFire = false;
        playerController = null;
        myHUD = null;
        bBotOwnnedWeapon = false;
        targetPawn = null;
        weaponTarget = null;
        cam = null;
        DoFireEffects(false);
    }

    /// <summary>
    /// Sends a removal for buffs targeting this weapon.
    /// </summary>
    protected void CleanWeaponBuffs()
    {
        BuffDataMsg msg = new BuffDataMsg();
        if (msg != null)
        {
            msg = new BuffDataMsg();
            msg.buffTargetType = (int)TargetType.TARGET_TYPE_SELF;
            msg.targetList.Add(this);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_REMOVE_EVENT, msg, null);
        }
    }

    /// <summary>
    /// Base values that subclasses override; shot reports use them for kickback, shots fired and
    /// inaccuracy.
    /// </summary>
    public virtual float GetKickback()
    {
        return 0.0f;
    }

    public virtual int GetLastCalcuKickBackShotFired()
    {
        return 0;
    }

    public virtual int GetShotsFired()
    {
        return 0;
    }

    protected virtual float GetInAccuracy()
    {
        return 0.0f;
    }

    public virtual bool IsSniper()
    {
        return false;
    }

    public virtual void SetSkillId(int newSkillId,float skillPower)
    {
    }

    public virtual void OnPawnCrouched(bool isMove = false, bool isJump = false)
    { 
    }

    public virtual void OnPawnStand(bool isMove = false, bool isJump = false)
    {
    }

    public virtual float GetWeaponCrosshairStandScale()
    {
        return 1.0f;
    }

    public virtual float GetWeaponCrosshairCrouchScale()
    { 
        return 1.0f; 
    }

    public virtual float GetWeaponCrosshairMoveScale()
    {
        return 1.0f;
    }

    public virtual float GetWeaponCrosshairJumpScale()
    {
        return 1.0f;
    }

    public virtual float GetWeaponCrosshairMaxScale()
    {
        return 0.0f;
    }

    /// <summary>
    /// Returning true marks every shot as first burst.
    /// </summary>
    protected virtual bool IsFirstBurst()
    {
        return true;
    }
    //用于动态调整属性
    public void RecaculateWeapon()
    {
        shootDelay = 1.0f / fireRate;
    }

    [ContextMenu("PrintWeaponInfo")]
    public void PrintWeaponInfo()
    {
        PrintWeaponInfo(0);
    }
    public void PrintWeaponInfo(int reason)
    {
        FFileLogger.Log("======WeaponInfo=======reason = "+reason);
        FFileLogger.Log("damage=" + damage + " SimpulateWeapon = " + IsSimpulateWeapon());
        FFileLogger.Log("ReloadTime = " + reloadTime + " ReloadResetTime = " + reloadTimer+ "_defaultReloadTime="+_defaultReloadTime +" reloadFactor = "+reloadFactor);
        FFileLogger.Log("shootDelay=" + shootDelay);
        FFileLogger.Log("ammoPerCharge=" + ammoPerCharge + " toltaAmmo = " + totalAmmo + " curAmmoInCharge" + curAmmoInCharge);
        FFileLogger.Log("curHitPercent=" + GetBotHitPercent());
        FFileLogger.Log("isPrimaryWeapon=" + isPrimaryWeapon);
        if (controller != null && controller.MyPawn != null)
        {
            FFileLogger.Log("CriticalPercent=" + (critProbability+controller.MyPawn.GetPawnCrit()));
        }
    }

    protected virtual bool IsInThreeBursts()
    {
        return false;
    }

    protected virtual bool IsInTwoBursts()
    {
        return false;
    }

    protected virtual bool ResetBurstState()
    {
        return true;
    }

    /// <summary>
    /// True when there is no manager or owner, or the owner's health is 0 or less.
    /// </summary>
    protected bool GetOwnPawnDieadState()
    {
        if (weaponManager == null)
        {
            return true;
        }

        if (weaponManager.OwnerPawn == null)
        {
            return true;
        }

        if (weaponManager.OwnerPawn.Health > 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Clears super mode, which chooses the super shoot sound in SimuatePawnStartFire.
    /// </summary>
    public virtual void OnWeaponStateChange(EWeaponStateMask stateMask, Vector3 targetPos)
    {
        bHasEnterSuperMode = false;
    }
    public virtual void OnGameEnd()
    {
    
    }

    public bool IsPlayerWeapon()
    {
        return playerController != null;
    }

    /// <summary>
    /// 获取武器补帧
    /// </summary>
    protected virtual int GetFireRateCompensation()
    {
        //模拟射击或者定速发射武器时不补帧
        if (IsSimpulateWeapon() || weaponSubType == tdrStructMacros.WEAPON_SUBTYPE_TWOSHOTS || weaponSubType == tdrStructMacros.WEAPON_SUBTYPE_THREESHOTS)
        {
            return 0;
        }
        //重新开枪
        if (compensationIndex == 0)
        {
            compensationStartime = Time.time;
            compensationIndex = 1;
            return 0;
        }
        int ret = 0;
        while (compensationStartime + compensationIndex * ShootDelay < Time.time)
        {
            ret++;
            compensationIndex++;
        }
        // One slot is the shot being fired, so the extra count is one less.
        return Mathf.Max(0, ret - 1);
    }

    
    /// <summary>
    /// 动作换弹时间补偿
    /// </summary>
    /// <returns></returns>
    public float GetWeaponReloadAnimSpeed()
    {
        float speed = 1.0f;
        float referenceValue = 1.0f;
        switch (weaponType)
        {
            case (int)WeaponType.WEAPON_TYPE_PISTOL: //手枪
                referenceValue = 2.0f;
                break;
            case (int)WeaponType.WEAPON_TYPE_EXCLUSIVE://独占
                referenceValue = 3.33f;
                break;
            case (int)WeaponType.WEAPON_TYPE_LIGHT://轻机枪
                referenceValue = 2.0f;
                break;
            case (int)WeaponType.WEAPON_TYPE_RIFLE://步枪
                referenceValue = 1.5f;
                break;
            default:
                referenceValue = 1.0f;
                break;
        }
        speed = Mathf.CeilToInt(10.0f * reloadTime / referenceValue) / 10.0f;
        return speed;
    }

    /// <summary>
    /// Empties the clip and the replay data so IsSimpulateWeapon falls back to the controller type,
    /// then stops firing.
    /// </summary>
    public void OnSimControllerDie()
    { 
        curAmmoInCharge = 0;
        simShotDataCount = 0;
        StopFire();
    }

    public virtual void SwitchWeaponDualMode()
    {
    
    }


    /// <summary>
    /// 用于响应特殊武器表现的回调
    /// </summary>
    public virtual void OnUIWeaponCallBack(bool bPressed)
    {
    
    }

    /// <summary>
    /// 用于录像回放时，射击方向和命中点不一致的问题
    /// </summary>
    /// <param name="aimPositon"></param>
    public virtual void SetSimWeaponAimPostion(Vector3 aimPositon)
    {
        simWeaponAimPosition = aimPositon;
    }

    /// <summary>
    /// 设置实际第一个命中的位置
    /// </summary>
    /// <param name="hitPoint"></param>
    protected void SetFirstHitPoint(Vector3 hitPoint)
    {
        firstHitPoint = hitPoint;
    }

    protected virtual float GetGameModeWeaponBaseDamageFactor()
    {
        return 0.0f;
    }

    protected virtual float GetGameModeWeaponBossDamageFactor()
    {
        return 0.0f;
    }

    protected virtual float GetGameModeWeaponPartDamageFactor(PawnBodyType type)
    {
        return 0.0f;
    }

	protected virtual void GetUnitTypeDamageFactor(int ID, out ValueType valueType, out float value)
    {
	    valueType = ValueType.VALUE_TYPE_INT;
	    value = 0.0f;	
    }

	protected virtual void GetWeaponAttrFactor(int ID, out ValueType valueType, out float value)
    {
	    valueType = ValueType.VALUE_TYPE_INT;
	    value = 0.0f;	
    }
    public virtual void ResetWeapon()
    {
    }
    public virtual bool IsSlowWeapon()
    {
        return false;
    }

    /// <summary>
    /// Sent with fast reloads; 0 without detail.
    /// </summary>
    public int GetWeaponInstId()
    {
        if (detail != null)
            return detail.iId;
        return 0;
    }
    public virtual void TestIgnoreGunShake()
    {
    
    }

    public virtual void TestIgnoreKickback()
    {
    
    }

    public delegate void ShootTimeChangeHandler(FWeapon weapon);
}
