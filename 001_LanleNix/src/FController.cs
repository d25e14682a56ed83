/*
 * Provides the abstract Unity component base for characters. It finds the pawn, weapon manager,
 * animator and navigation agent among its children, and forwards fire, reload and skill requests
 * to the weapon manager. Start must run that component lookup before events are attached, and the
 * position it records is what GetSpawnPoint later returns. Vehicle entry and exit each have two
 * halves: a start call stores a finish time, and the per-frame check in Update completes the step
 * once that time passes. Blindness is tracked by a stacking timer and an optional particle effect
 * parented to the pawn's head, while many other virtual members are plain defaults for subclasses
 * to override.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
  /// <summary>
  /// Skill resource IDs kept as public static fields rather than constants, so any code can
  /// reassign them at run time; none of them is read in this class.
  /// </summary>
  public class SkillResID
{
    
	public static int HEAL = 3011;
	public static int GRENADE = 3031;
	public static int FOCUS_ATK = 3041;
	public static int RPG = 3021;
	public static int UAV = 3131;
	public static int CRAZY = 3101;
	public static int RECOVERY = 3091;
	public static int NUCLEAR = 3081;
}

/// <summary>
/// 特殊移动点
/// </summary>
[Serializable] 
public class SpecialAttackPoint
{    
    /// <summary>
    /// 类型
    /// </summary>
    public eSpecialAttackPoint type;
    
    /// <summary>
    /// 攻击位置
    /// </summary>
    public FAIAttackPosition attackPoint = null;
}

/// <summary>
/// 掌握巡逻路径的控制
/// </summary>
public abstract class FController : MonoBehaviour, IEventListener
{
	/// <summary>
	/// Weapon resource IDs. IsMachineGun, IsShotGun and IsAssaultGun compare the soldier config's
	/// main weapon ID against these, so a soldier counts as that gun type only on an exact ID
	/// match.
	/// </summary>
	public const int Assault_Gun_ID = 105001;		// 突击步枪唯一ID
	public const int Machine_Gun_ID = 108004;		// 机关枪唯一ID
    public const int Sniper_Gun_ID = 106002;		// 狙击步枪唯一ID
    public const int Sniper_Gun_ID2 = 106003;       // 狙击步枪唯一ID
	public const int Shot_Gun_ID = 107003;			// 霰弹枪唯一ID

	/// <summary>
	/// Serialized array scanned in order by FindSpecialAttackPoint. The first entry whose type
	/// matches wins, so a later entry with a duplicate type is never returned.
	/// </summary>
	public SpecialAttackPoint[] mSpecialAttackPoints;

   /// <summary>
   /// Read and written only through ServerSpawnTime; nothing else in this class uses it.
   /// </summary>
   protected uint serverSpawnTime = 0;

    [HideInInspector]
    public NavMeshAgent myNavMeshAgent;
    protected Animator myAnimator;
    protected FPawn myPawn;
    protected FWeaponManager myWeaponManager;
    protected FWeaponHitPartSoundMgr partSoundMgr;
    protected bool isFiring;
    protected bool isRealStartFire;
    protected FVehicle drivenVehicle;
    [HideInInspector]
    public FHUD myHUD;
    [HideInInspector]
    public FControllerActionSender actionSender;
    protected ushort charactorId;
    protected ushort childCharactorId;
    /// <summary>
    /// Absolute Time.time values at which the pending enter or leave step completes; 0 means no
    /// step is pending, and Update tests both each frame.
    /// </summary>
    float finishEnterVehicleTime;
    float finishLeaveVehicleTime;
    protected MoveState moveBehavior;
    [HideInInspector]
    public int nowInRouteIndex;
    [HideInInspector]
    public FPVPSkillManager pvpSkillMananger;
    [HideInInspector]
    public FRefinablePawn lastControlledPawn;

    #region 属性
    public uint ServerSpawnTime
    {
        get { return serverSpawnTime; }
        set { serverSpawnTime = value; }
    }

    public EFlagType[] flags;

    /// <summary>
    /// Bitwise OR of the serialized flags array, built once in Awake and exposed read-only through
    /// Flag.
    /// </summary>
    uint flag = 0;
    public uint Flag
    {
        get { return flag; }
    }


    public Animator MyAnimator
    {
        get { return myAnimator; }
        set { myAnimator = value; }
    }
    /// <summary>
    /// 对应的Pawn对象
    /// </summary>
    public FPawn MyPawn
    {
        get { return myPawn; }
        set { myPawn = value; }
    }
    /// <summary>
    /// 对应的武器管理器
    /// </summary>
    public FWeaponManager MyWeaponManager
    {
        get { return myWeaponManager; }
        set { myWeaponManager = value; }
    }

    public FWeaponHitPartSoundMgr PartSoundMgr
    {
        get { return partSoundMgr; }
    }

    /// <summary>
    /// 是否已经真正开火
    /// </summary>
    public bool IsRealStartFire
    {
        get { return isRealStartFire; }
        set { isRealStartFire = value; }
    }
    /// <summary>
    /// 所操作的场景交互物件交通工具
    /// </summary>
    public FVehicle DrivenVehicle
    {
        get { return drivenVehicle; }
    }
    /// <summary>
    /// 当前士兵配置信息
    /// </summary>
    public tdrStruct.ResSoldierBase MySoldierBase
    {
        // Yields null instead of throwing while no pawn is bound; the gun checks and IsForbid
        // checks below test for that null before reading the config.
        get { return null == myPawn ? null : myPawn.SoldierBase; }
    }
    /// <summary>
    /// 当前武器配置信息
    /// </summary>
    public tdrStruct.ResWeaponBaseAttr MyWeaponBaseAttr
    {
        get { return null == myPawn ? null : myPawn.WeaponBaseAttr; }
    }
    /// <summary>
    /// HUD界面
    /// </summary>
    public FHUD MyHUD
    {
        get { return myHUD; }
    }
    
    public ushort CharactorId
    {
        get { return charactorId; }
        set { charactorId = value; }
    }
    public ushort ChildCharactorId
    {
        get { return childCharactorId; }
        set { childCharactorId = value; }
    }

    public MoveState MoveBehavior
    {
        get { return moveBehavior; }
        set { moveBehavior = value; }
    }
  
    
    #endregion


    #region 接口

    #region 生命周期
    
    public virtual void Awake()
    {
        flag = 0;
        // Each enum value is cast to uint and OR-ed in, so repeated entries add nothing. An empty
        // array leaves Flag at 0.
        for (int i = 0; i < flags.Length; i++)
        {
            flag |= (uint)(flags[i]);
        }
    }

    /// <summary>
    /// 属性重构
    /// </summary>
    /// <param name="isSwitchPawn"></param>
    public virtual void InitPawnAndAnimator(bool isSwitchPawn)
    {
        // Each reference is looked up only while it is still missing. When isSwitchPawn is true,
        // every lookup runs again, so a newly swapped-in pawn's components replace the old
        // references.
        if (myNavMeshAgent == null || isSwitchPawn)
        {
            myNavMeshAgent = GetComponentInChildren<NavMeshAgent>();
        }

        if (null == myWeaponManager || isSwitchPawn)
        {
            myWeaponManager = GetComponentInChildren<FWeaponManager>();
        }

        if (null == myPawn || isSwitchPawn)
        {
            myPawn = GetComponentInChildren<FPawn>();
        }

        if (null == myAnimator || isSwitchPawn)
        {
            myAnimator = GetComponentInChildren<Animator>();
            if (null != myAnimator)
            {
                // Animator warning logging is turned off whenever an animator is found here.
                myAnimator.logWarnings = false;
            }
        }
    }

    /// <summary>
    /// 描述：外部组件初始化
    /// 参数：无
    /// 返回：无
    /// </summary>
    public virtual void Start()
    {
        // The component lookup runs first, so the pawn, weapon manager and animator fields are
        // filled by the time InitControllerActionSender and AttachEvent run.
        InitPawnAndAnimator(false);
     
        if (null != myAnimator)
        {
            myAnimator.logWarnings = false;
        }

        //初始化ControllerActionSender
        InitControllerActionSender();


        // AttachEvent pairs with DetachEvent in OnDestroy. After it, the starting position is
        // stored as the first spawn point that GetSpawnPoint returns.
        AttachEvent();

        // 记录用于BotPlayer的返回

        lastSpawnLocation = this.transform.position;
    }

    /// <summary>
    /// InitControllerActionSender
    /// </summary>
    protected virtual void InitControllerActionSender()
    {

    }

    /// <summary>
    /// 描述：自动检查器采用模式
    /// 参数：无
    /// 返回：无
    /// </summary>
    protected virtual void OnEnable()
    {
    }
    /// <summary>
    /// 描述：自动检查器采用模式
    /// 参数：无
    /// 返回：无
    /// </summary>
    protected virtual void OnDisable()
    {
    }
    /// <summary>
    /// 描述：删除前清理的数据
    /// 参数：无
    /// 返回：无
    /// </summary>
    protected virtual void OnDestroy()
    {
        // Undoes the AttachEvent call made in Start.
        DetachEvent();
    }
    #endregion

    #region 状态处理
    public virtual void OnSpawn(GameObject sender)
    {
    }

    public virtual void OnDied(GameObject sender)
    {
        // Goes through the IsInBlind setter rather than the field, so an active blind timer is
        // cancelled and its effect destroyed on death; when not blind, the setter returns at once.
        IsInBlind = false;
    }

    public virtual void OnPhaseChanged_Start(GameObject sender)
    {
    }

    public virtual void OnPhaseChanged_End(GameObject sender)
    {
    }

    public virtual void OnHurt(GameObject sender)
    {

    }
    #endregion

    #region 战斗控制
    public bool IsFiring
    {
        get { return isFiring; }
    }

    /// <summary>
    /// 开始射击
    /// </summary>
    public virtual void StartFire()
    {
        if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
        {
            // isFiring takes the weapon's own StartFire result, so a weapon that refuses to fire
            // leaves the flag false.
            isFiring = myWeaponManager.currentWeapon.StartFire();
        }
    }

    /// <summary>
    /// 停止射击
    /// </summary>
    public virtual void StopFire()
    {
        // isFiring is cleared only when a current weapon exists, but the pawn is told to stop
        // firing in either case.
        if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
        {
            myWeaponManager.currentWeapon.StopFire(false);
            isFiring = false;
        }

        if (MyPawn)
        {
            MyPawn.OnPawnStopFire();
        }
    }

    #endregion


    #region 事件处理
    public virtual void AttachEvent()
    {

    }
    public virtual void DetachEvent()
    {

    }
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        return false;
    }
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual bool OnUnitSpawnEvent(UnitSpawnEvent unitSpawnEvent) { return true; }

    public virtual bool OnUnitDiedEvent(UnitDiedEvent unitDiedEvent) { return true;}

    public virtual bool OnUnitArriveWaypointEvent(UnitArriveWayPointEvent unitArriveWaypointEvent) { return true;}

    public virtual void OnSceneChanged()
    {

    }

    #endregion 事件处理


    #region PVE技能控制
    /// <summary>
    /// 是否可以躲藏
    /// </summary>
    public virtual bool CanSeekAttackBunker() { return true; }

    /// <summary>
    /// 是否投掷手榴弹
    /// </summary>
    /// <returns></returns>
    public virtual bool CanThrowGenade() 
    {
        if (myWeaponManager != null)
        {
            // Checks skill type 1, the same value ThrowGrenade passes. Without a weapon manager
            // the answer is false, and the matching Throw method returns 0.
            return myWeaponManager.CanUseSkillByType(1);
        }
        return false;
    }
    /// <summary>
    /// 投掷手榴弹
    /// </summary>
    /// <returns></returns>
    public virtual float ThrowGrenade(GameObject targetObj)
    {
        if (myWeaponManager != null)
        {
            // Returns whatever float the weapon manager's UseSkillByType yields for type 1, or 0
            // when there is no manager.
            return myWeaponManager.UseSkillByType(1, targetObj, myAnimator);
        }
        return 0;
    }

    /// <summary>
    /// 是否投掷emp手雷
    /// </summary>
    /// <returns></returns>
    public virtual bool CanThrowGenadePoison()
    {
        // Same pattern as the grenade pair, but with type 5; ThrowGrenadePoison passes the same
        // value.
        if (myWeaponManager != null)
        {
            return myWeaponManager.CanUseSkillByType(5);
        }
        return false;
    }
    /// <summary>
    /// 投掷emp手雷
    /// </summary>
    /// <returns></returns>
    public virtual float ThrowGrenadePoison(GameObject targetObj)
    {
        if (myWeaponManager != null)
        {
            return myWeaponManager.UseSkillByType(5, targetObj, myAnimator);
        }
        return 0;
    }

    /// <summary>
    /// 是否发射火箭
    /// </summary>
    /// <returns></returns>
    public virtual bool CanLaunchRocket()
    { 
        // Same pattern with type 3, which LaunchRocket also uses.
        if(myWeaponManager != null)
        {
            return myWeaponManager.CanUseSkillByType(3);
        }
        return false;
    }

	/// <summary>
	/// 发射火箭
	/// </summary>
	/// <returns></returns>
	public virtual float LaunchRocket(GameObject targetObj)
	{
		if (myWeaponManager != null)
		{
			return myWeaponManager.UseSkillByType(3, targetObj, myAnimator);
		}
		return 0;
	}

    /// <summary>
    /// 是否可以丢药箱
    /// </summary>
    /// <returns></returns>
    public virtual bool CanThrowMedicKit()
    {
        // Same pattern with type 2, which ThrowMedicKit also uses.
        if (myWeaponManager != null)
        {
            return myWeaponManager.CanUseSkillByType(2);
        }
        return false;
    }
	/// <summary>
	/// 丢药箱
	/// </summary>
	/// <returns></returns>
	public virtual float ThrowMedicKit(GameObject targetObj)
	{
		if (myWeaponManager != null)
		{
			return myWeaponManager.UseSkillByType(2, targetObj, myAnimator);
		}
		return 0;
	}
    /// <summary>
    /// 换弹药
    /// </summary>
    /// <returns></returns>
    public virtual float Reload()
    {
        // Starts the reload and then returns the weapon's reload time, so the caller gets the
        // duration to wait. With no current weapon it returns 0 and nothing reloads.
        if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
        {
            myWeaponManager.currentWeapon.Reload();
            return myWeaponManager.currentWeapon.GetReloadTime();
        }
        return 0;
    }
    #endregion


    #region 基本姿态控制
    public virtual bool StandUp()
    {
        return true;
    }

    public virtual bool Crouch()
    {
        return true;
    }
    
    // 在站姿状态
    public virtual bool IsStandState()
    {
        return true;
    }

    // 是否正在站姿状态
    public virtual bool IsStandingState()
    {
        return true;
    }

    // 在蹲姿状态
    public virtual bool IsCrouchState()
    {
        return true;
    }

    // 是否正在蹲姿状态
    public virtual bool IsCrouchingState()
    {
        return true;
    }

    // 是否移动状态
    public virtual bool IsMoveState()
    {
        return false;
    }

    // 是否跳跃状态
    public virtual bool IsJumpingState()
    {
        return false;
    }
    #endregion

    /// <summary>
    /// 描述：默认更新
    /// 参数：
    /// 返回：无
    /// </summary>
    protected virtual void Update()
    {
        // A stored time of 0 means no step is pending. Otherwise the finish call fires on the
        // first frame after the time passes, and the finish method resets the time to 0 so it runs
        // only once. For example, entering at Time.time 20 with a 1.5 second duration completes on
        // the first frame past 21.5.
        if (finishEnterVehicleTime > 0 && Time.time > finishEnterVehicleTime)
        {
            NotifyFinishEnterVehicle();
        }

        if (finishLeaveVehicleTime > 0 && Time.time > finishLeaveVehicleTime)
        {
            NotifyFinishLeaveVehicle();
        }
    }

    /// <summary>
    /// 描述：在所有UPDATE之后执行
    /// 参数：无
    /// 返回：无
    /// </summary>
    protected virtual void LateUpdate()
    {

    }

    #region 交通工具

    /// <summary>
    /// 描述：玩家登车
    /// 参数：
    /// vehicle     FVehicle        交通工具
    /// 返回： bool                 true为登车成功, false为登车失败
    /// </summary>
    public virtual bool EnterVehicle(FVehicle vehicle)
    {
        //玩家登车
        if (vehicle == null)
        {
            // A null vehicle is logged and refused. Otherwise the vehicle's PassengerEnter
            // decides, and its result is returned unchanged.
            FDebug.Log("vehicle is null, GetOnVehicle failed!");
            return false;
        }

        bool isEnter = vehicle.PassengerEnter(this);

        return isEnter;
    }

    /// <summary>
    /// 描述：开始登车
    /// 参数：
    /// getOnDuration      float        登车时间
    /// 返回：无
    /// </summary>
    public virtual void NotifyStartEnterVehicle(float getOnDuration, FVehicle vehicle)
    {
        // Stores the finish time that Update polls. Root motion is turned on for the boarding
        // animation and VehicleType selects it. Because vehicle is read whenever an animator
        // exists, it must not be null then.
        finishEnterVehicleTime = Time.time + getOnDuration;
        //显示登车动画
        if(myAnimator != null)
        {
            myAnimator.applyRootMotion = true;
            myAnimator.SetInteger("VehicleType", (int)vehicle.vehicleType);
        }

        if(myPawn != null)
        {
            myPawn.OnEnterVehicle(vehicle);
        }
    }

    /// <summary>
    /// 描述：完成登车
    /// 参数：无
    /// 返回：无
    /// </summary>
    protected virtual void NotifyFinishEnterVehicle()
    {
        // Clearing the time stops Update from calling this again. Setting VehicleType to 0 and
        // turning root motion off return the animator to normal movement.
        finishEnterVehicleTime = 0;

        if (myAnimator != null)
        {
            myAnimator.SetInteger("VehicleType", 0);
            myAnimator.applyRootMotion = false;
        }
    }

    /// <summary>
    /// 描述：开始下车
    /// 参数：
    /// getOffDuration           float         下车时间
    /// 返回：无
    /// </summary>
    public virtual void NotifyStartLeaveVehicle(float getOffDuration, int vehicleType)
    {
        // Unlike entering, this takes the vehicle type as an int and also sets IsGetoff for the
        // exit animation.
        finishLeaveVehicleTime = Time.time + getOffDuration;

        //显示下车动画
        if (myAnimator != null)
        {
            myAnimator.applyRootMotion = true;
            myAnimator.SetInteger("VehicleType", vehicleType);
            myAnimator.SetBool("IsGetoff", true);
        }

        // Re-enables the component so Unity keeps calling Update, which is what completes the exit
        // once finishLeaveVehicleTime passes.
        enabled = true;
    }

	/// <summary>
	/// 下车完成
	/// </summary>
    protected virtual void NotifyFinishLeaveVehicle()
    {
        // Resets all three animator values set at the start, then tells the pawn it has left the
        // vehicle.
        finishLeaveVehicleTime = 0;
        if(myAnimator!=null)
        {
            myAnimator.SetInteger("VehicleType", 0);
            myAnimator.SetBool("IsGetoff", false);
            myAnimator.applyRootMotion = false;
        }

        if(myPawn != null)
        {
            myPawn.OnLeaveVehicle();
        }
    }
    #endregion

    #region 技能
    /// <summary>
    /// 当前技能是否能使用（cd中不能使用）
    /// </summary>
    public virtual bool CanUseSkillByIndex(int skillIndex)
    {
        // Unlike the by-type methods, the by-index and by-ID skill methods use the weapon manager
        // without a null check, so it must be set before they are called.
        return myWeaponManager.CanUseSkillByIndex(skillIndex);
    }

    /// <summary>
    /// 停止技能
    /// </summary>
    public virtual bool StopSkillByIndex(int skillIndex)
    {
        return myWeaponManager.StopSkillByIndex(skillIndex);
    }

  

    public virtual bool StopSkillById( int skillId , bool isInCooldown = false )
    {
        return MyWeaponManager.StopSkillById(skillId , isInCooldown );
    }

    /// <summary>
    /// 获取技能状态
    /// </summary>
    public virtual LanleNix.SkillBase.SkillState GetSkillStateByIndex(int skillIndex)
    {
        return myWeaponManager.GetSkillStateByIndex(skillIndex);
    }

    /// <summary>
    /// 使用技能
    /// </summary>
    public virtual float UseSkillByIndex(int skillIndex, GameObject target = null)
    {
        // Returns 0 without using the skill when the manager reports it unavailable, such as
        // during cooldown; otherwise it returns the manager's float result.
        if (!myWeaponManager.CanUseSkillByIndex(skillIndex))
        {
            return 0;
        }
        return myWeaponManager.UseSkillByIndex(skillIndex, target, myAnimator);
    }

    /// <summary>
    /// 带偏移目标点的使用技能--> 打卡换打靶技能
    /// </summary>
    public virtual float UseSkillByIndex(int skillIndex, GameObject target, Vector3 destPos )
    {
        // Same gate as the overload above, but destPos is passed to the manager as the offset
        // target point.
        if (!myWeaponManager.CanUseSkillByIndex(skillIndex))
        {
            return 0;
        }
        return myWeaponManager.UseSkillByIndex(skillIndex, target, myAnimator , destPos );
    }


    /// <summary>
    /// 技能是否可用（判断技能类型）
    /// </summary>
    public virtual bool CanUseSkillByType(int skillType)
    {
        if (myWeaponManager != null)
        {
            return myWeaponManager.CanUseSkillByType(skillType);
        }
        return false;
    }
    /// <summary>
    /// 使用技能（判断技能类型）
    /// </summary>
    public virtual float UseSkillByType(int skillType, GameObject target)
    {
        if (myWeaponManager != null)
        {
            return myWeaponManager.UseSkillByType(skillType, target, myAnimator);
        }
        return 0;
    }

    public virtual float UseSkillByID(int skillResID, GameObject target)
    {
        // Same gate as UseSkillByIndex, but keyed by skill resource ID; the final false argument
        // is passed to the manager unchanged.
        if(!myWeaponManager.CanUseSkillById(skillResID))
        {
            return 0;
        }
        return myWeaponManager.UseSkillById(skillResID, target, myAnimator, false);
    }

    public virtual void OnSkillUseTimeChanged(int skillId, float coolDown)
    {

    }

    #endregion
        
    #region 其他
    /// <summary>
    /// 描述：处理玩家事件
    /// 参数：
    /// player          GameObject      玩家对象
    /// evtType         EPlayerEvent    事件类型
    /// 返回：无
    /// </summary>
    public virtual void OnPlayerEvent(GameObject player, EPlayerEvent evtType)
    {
    }
    #endregion
    /// <summary>
    /// 描述：创建重生点
    /// 参数：无
    /// 返回：无
    /// </summary>
    public virtual void Reborn()
    {
        // Despawn runs first, so firing, the driven vehicle and both vehicle timers are cleared
        // before the current position is saved as the new spawn point.
        OnDespawned();
        OnSpawned();
    }

	/// <summary>
	/// 描述：保存重生（出生）点数据
	/// 参数：无
	/// 返回：无
	/// </summary>
	protected virtual void OnSpawned()
	{
        lastSpawnLocation = this.transform.position;
	}

	/// <summary>
	/// 描述：重置重生点数据
	/// 参数：无
	/// 返回：无
	/// </summary>
	protected virtual void OnDespawned()
	{
		// Zeroing both timers keeps Update from finishing a vehicle step that began before the
		// reset.
		isFiring = false;
		drivenVehicle = null;		
		finishEnterVehicleTime = 0;
		finishLeaveVehicleTime = 0;
	}

    public virtual bool OnTauntOn(GameObject target)
    {
        return true;
    }

    public virtual bool OnTauntOff(GameObject target)
    {
        return true;
    }

    /// <summary>
    /// 技能被打断。（非异步回调，警惕与OnSkillBreak区分；OnSkillBreak为打断消息后的同一帧调用）
    /// </summary>
    public virtual bool OnSkillBreak(int skillId)
    {
        return true;
    }

    #region 武器换弹

    /// <summary>
    /// 开始换弹（通知表现可能需要的逻辑）
    /// </summary>
    public virtual void NotifyStartReload(FWeapon weapon)
    {
        FDebug.Log("[FContoller]::NotifyFinishReload weapon = " + weapon);
    }

    /// <summary>
    /// 换弹完成（通知表现可能需要的逻辑）
    /// </summary>
    public virtual void NotifyFinishReload(FWeapon weapon)
    {
        FDebug.Log("[FContoller]::NotifyFinishReload weapon = " + weapon);
    }

    /// <summary>
    /// 是否换弹完成
    /// </summary>
    public virtual bool IsReloadFinish()
    {
        return true;
    }

    #endregion

    #region VeChile相关

    /// <summary>
    /// 开始切换武器
    /// </summary>
    public virtual void NotifyStartSwitchWeapon(int desireWeaponResId, int desireWeaponAvatarResId, bool isNofitySrv)
    {
    }

    /// <summary>
    /// 完成切换武器
    /// </summary>
    public virtual void NotifyFinishSwitchWeapon()
    {
    }

    /// <summary>
    /// 开始开火
    /// </summary>
    public virtual void NotifyStartFire(bool bLoopFireAnim)
    {
    }

    /// <summary>
    /// 停止开火
    /// </summary>
    public virtual void NotifyStopFire()
    {
    }

    #endregion

    #region PVP相关

    public virtual int GetTeamNum()
    {
        // Default team number returned when a subclass does not override this.
        return 255;
    }

    public virtual void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
    }

    public virtual bool IsSniperGun()
    {
        // True only when the current weapon's type is 2 and the pawn is a bot; a pawn that is not
        // a bot never counts here, whatever its weapon.
        if (null != myWeaponManager && null != myWeaponManager.currentWeapon &&
            myWeaponManager.currentWeapon.weaponType == 2 && null != MyPawn && MyPawn.IsBot())
                return true;
        return false;
    }

	public virtual bool IsMachineGun()
	{
		// Returns false while no soldier config is available; the same holds for IsShotGun and
		// IsAssaultGun.
		if (MySoldierBase != null)
		{
			return MySoldierBase.iMainWeaponResId == Machine_Gun_ID;
		}
		return false;
	}

	public virtual bool IsShotGun()
	{
		if (MySoldierBase != null)
		{
			return MySoldierBase.iMainWeaponResId == Shot_Gun_ID;
		}
		return false;
	}

	public virtual bool IsAssaultGun()
	{
		if (MySoldierBase != null)
		{
			return MySoldierBase.iMainWeaponResId == Assault_Gun_ID;
		}
		return false;
	}

    #endregion

    #region 速度设置

    /// <summary>
    /// 设置速度
    /// </summary>
    public virtual void SetMoveSpeed(float speed)
    {
        // Writes the same speed to the pawn and the NavMeshAgent, skipping either one when it is
        // missing. GetMoveSpeed reads back only the pawn's value and gives 0 without a pawn.
        if (myPawn)
        {
            myPawn.moveSpeed = speed;
        }


        if(myNavMeshAgent != null)
        {
            myNavMeshAgent.speed = speed;
        }
    }

    public virtual float GetMoveSpeed()
    {
        if (myPawn)
        {
            return myPawn.moveSpeed;
        }
        return 0;
    }
    #endregion

    /// <summary>
    /// 通知播放死亡剧情
    /// </summary>
    public virtual void NotifyDeadCutscenes()
    {

    }

    /// <summary>
    /// 停止所有技能
    /// </summary>
    /// <param name="isInCooldown"> isInCooldown表示停止技能时会进入CD状态(默认为False) </param>
    public void StopAllSkill( bool isInCooldown = false )
    {
        // Stops skills in two passes over the weapon manager's lists. First, routines that are in
        // their skill state are stopped and, when isInCooldown is true, put into cooldown. Then
        // every entry in skillList gets Break(false, false). Null entries are skipped in both
        // lists.
        if (null == myWeaponManager)
        {
            return;
        }

        List<FSkillRoutine> skillRoutineList = myWeaponManager.skillRoutineList;
        if (null != myWeaponManager && null != skillRoutineList)
        {
            for (int i = 0 , iMax = skillRoutineList.Count; i < iMax; ++i)
            {
                FSkillRoutine skillRoutineItem = skillRoutineList[i];
                if (null == skillRoutineItem)
                {
                    continue;
                }
                if (!skillRoutineItem.IsInSkillState())
                {
                    continue;
                }
                skillRoutineItem.StopSkill();
                if (isInCooldown)
                {
                    skillRoutineItem.SetInCooldown();
                }
            }
        }
        List<LanleNix.SkillBase> skillList = myWeaponManager.skillList;
        if (null != myWeaponManager && null != skillList)
        {
            for (int i = 0, iMax = skillList.Count; i < iMax; ++i)
            {
                LanleNix.SkillBase skillBaseItem = skillList[i];
                if (null == skillBaseItem)
                {
                    continue;
                }
                skillBaseItem.Break( false , false );
            }
        }
    }

    public virtual float GetTauntValue()
    {
        return 0.5f;
    }


	public virtual float GetHateValue4Mercenary()
	{
		return 0.5f;
	}
    /// <summary>
    /// 即时战斗力
    /// </summary>
    /// <returns></returns>
    public virtual float GetBattlePower()
    {
        // The result never falls below 1. A weapon power of 0.4 is returned as 1, while 3.2 passes
        // through, and with no weapon detail the value stays at 1.
        float power = 1;  // 战斗力最低值

        if (myWeaponManager != null && myWeaponManager.currentWeapon != null && myWeaponManager.currentWeapon.Detail != null)
        {
            power = FWeaponUtil.Instance.GetWeaponBattlePower(myWeaponManager.currentWeapon.Detail, true);
        }

        return power < 1 ? 1 : power;
    }

    protected void ShowReloadCDIndicator(bool bShow, bool mainWeapon)
    {
        // Does nothing when the HUD or its main reload indicator is missing.
        if (null == myHUD)
            return;

        if (null == myHUD.reloadIndicator)
            return;

        // In a vehicle level, the main weapon shows both the vehicle UI's first indicator and the
        // main one, while the other weapon shows only the second vehicle indicator. Outside
        // vehicle levels only the main indicator is used, and mainWeapon is ignored.
        if (IsVehicleLevel())
        {
            if (mainWeapon)
            {
                myHUD.fkVehicleLevelUI.reloadIndicator1.Visible = bShow;
                myHUD.reloadIndicator.Visible = bShow;
            }
            else
            {
                myHUD.fkVehicleLevelUI.reloadIndicator2.Visible = bShow;
            }
        }
        else
        {
            myHUD.reloadIndicator.Visible = bShow;
        }
    }


    protected bool IsVehicleLevel()
    {
        // Without a game root the answer is false; otherwise the section manager decides.
        if (null == FGameRoot.Instance)
            return false;

        return FSectionMgr.Instance.IsInVehicleLevel();
    }

    #region 致盲

    /// <summary>
    /// _endBlindTime holds the absolute Time.time at which blindness ends, and _isInBlind whether
    /// blindness is active with an EndBlind invoke pending.
    /// </summary>
    float _endBlindTime;
    bool  _isInBlind;

    /// <summary>
    /// 是否处于致盲状态
    /// </summary>
    public bool IsInBlind { get { return _isInBlind; } private set {
        // Only a change of value does anything, and only the change to false does work: it cancels
        // the pending EndBlind invoke and runs EndBlind at once. The setter is private, so
        // blindness is ended from within this class, as OnDied does.
        if (_isInBlind == value)
        {
            return;
        }
        _isInBlind = value;
        if (!_isInBlind)
        {
            // 盲目结束
            CancelInvoke("EndBlind");
            EndBlind();
        }
    } }

    /// <summary>
    /// Holds at most one effect instance; a new SetBlind destroys the previous one before creating
    /// its own.
    /// </summary>
    ParticleSystem _blindEffect = null;

    public virtual void SetBlind(float blindTime, ParticleSystem effect)
    {
        // A fresh blind schedules EndBlind after blindTime. A repeat adds blindTime to the
        // existing end and reschedules for whatever remains. For example, blinded for 3 seconds at
        // Time.time 10 ends at 13; another 2 seconds at 11 moves the end to 15 and reschedules for
        // 4 seconds.
        if (!_isInBlind)
        {
            _isInBlind = true;
            _endBlindTime = Time.time + blindTime;
            Invoke("EndBlind", blindTime);
        }
        else
        {
            // 已经被致盲时
            CancelInvoke("EndBlind");
            _endBlindTime = _endBlindTime + blindTime;
            float delayTime = _endBlindTime - Time.time;
            Invoke("EndBlind", delayTime);
        }

        // The effect appears only when IsShowBlindEffect, false by default, is overridden to
        // return true and an effect template is given; the blind timer runs either way.
        if (IsShowBlindEffect() && effect)
		{
            if (null != _blindEffect)
            {
                GameObject.Destroy(_blindEffect.gameObject);
                _blindEffect = null;
            }

            // 启动致盲特效
            _blindEffect = ParticleSystem.Instantiate(effect);
            if (null != _blindEffect)
            {
                // The copy is parented to the pawn's head with zero local position and rotation,
                // so it follows the head; myPawn must be bound at this point.
                _blindEffect.gameObject.SetActive(true);
                // 绑定在头上
                _blindEffect.transform.parent = myPawn.GetHeadTransform();
                _blindEffect.transform.localPosition = Vector3.zero;
                _blindEffect.transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    virtual public void EndBlind()
    {
        // Reached through the Invoke timer or the IsInBlind setter. It clears the state, destroys
        // any effect and zeroes the end time, so a later SetBlind starts fresh.
        _isInBlind = false;
        if (null != _blindEffect)
        {
            // 销毁特效
            GameObject.Destroy(_blindEffect.gameObject);
            _blindEffect = null;
        }
        _endBlindTime = 0;
    }

    /// <summary>
    /// Runs from the Inspector context menu; it reads myPawn without a check, so a pawn must be
    /// bound.
    /// </summary>
    [ContextMenu("PrintControllerInfo")]
    public void PrintControllerInfo()
    {
        FDebug.Log("======ControllerInfo=======");
        FDebug.Log("charactorId=" + CharactorId);
        FDebug.Log("MyPawn.PawnId=" + myPawn.GetID());
    }
    #endregion

    public virtual bool IsShowBlindEffect()
    {
        return false;
    }


    /// <summary>
    /// 根据技能Index 查找SkillId
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetSkillIdByIndex(int index)
    {
        // Without a manager this returns 0, while GetSkillIndexByID returns -1, so callers test
        // each against its own missing value.
        if (myWeaponManager == null)
            return 0;

        return myWeaponManager.GetSkillIdByIndex(index);
    }

    /// <summary>
    /// 根据技能Id 查找SkillIndex
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public int GetSkillIndexByID(int skillId)
    {
        if (myWeaponManager == null)
            return -1;

        return myWeaponManager.GetSkillIndex(skillId);
    }

    /// <summary>
    /// 获取技能范围
    /// </summary>
    public virtual float GetSkillRangeByIndex(int idx)
    {
        // Gives a range of 0 when there is no weapon manager.
        if (myWeaponManager == null)
        {
            return 0;
        }
        return myWeaponManager.GetSkillRange(idx);
    }
    #region 自由移动

    public virtual FFreeMoveSender GetFreeMoverSender()
    {
        return null;
    }

    public virtual Quaternion GetFaceRotation()
    {
        return this.transform.rotation;
    }
    #endregion

    #region 战场重生相关
    /// <summary>
    /// Set in Start and OnSpawned, and returned by GetSpawnPoint.
    /// </summary>
    Vector3 lastSpawnLocation;

    /// 获得重生点(用于BotPlayer和自动战斗重生)
    public virtual Vector3 GetSpawnPoint()
    {
        return lastSpawnLocation;
    }

    #endregion

    public virtual BehaviorDesigner.Runtime.BehaviorTree GetBehavior(int groupId)
    {
        return null;
    }

    public virtual bool SwitchBehavior(BehaviorDesigner.Runtime.BehaviorTree bt)
    {
        return false;
    }

    public virtual void OnSkillStepChange(int skillId, uint serialNumber, int step, bool serverNotify = false)
    {
    }

    public virtual Vector3 GetAimPositon()
    {
        return Vector3.zero;
    }

    public virtual void OnJump(bool isJump)
    {
    }

    protected int GetWeaponInstId(ref int weaponResId)
    {
        // weaponResId is always written: it is reset to 0 first, then set from the current weapon
        // when there is one. The return value is the weapon's instance ID, or 0 with no weapon.
        weaponResId = 0;
        if (null != myWeaponManager && null != myWeaponManager.currentWeapon)
        {
            weaponResId = myWeaponManager.currentWeapon.weaponResId;
            return myWeaponManager.currentWeapon.GetWeaponInstId();
        }

        return 0;
    }

    public virtual int PossessPawn(FPawn pawn)
    {
        return -1;
    }

    public virtual void CheckWeaponHand(FBunker bunker = null)
    {

    }


    #endregion
    public virtual FBunker GetCurBunker()
    {
        return null;
    }

    public virtual void SetCurBunker(FBunker newBunker)
    {
    }

    public virtual void TransportToBunker(FBunker targetBunker, float offsetTime = 0f, bool isShowTransferEffect = false)
    {
    }

    /// <summary>
    /// 寻找特殊攻击点
    /// </summary>
    /// <param name="type">攻击点类型</param>
    /// <returns>AI攻击点</returns>
    public virtual FAIAttackPosition FindSpecialAttackPoint(eSpecialAttackPoint type)
    {
        // mSpecialAttackPoints and each entry it reaches are dereferenced, so they must not be
        // null. Returns the first match in array order, or null when none matches.
        for (int i = 0; i < mSpecialAttackPoints.Length; ++i)
        {
            if (mSpecialAttackPoints[i].type == type)
            {
                return mSpecialAttackPoints[i].attackPoint;
            }
        }

        return null;
    }

    public ushort GetCharactorId()
    {
        // Unlike the CharactorId property, which returns the stored field, this reads the ID from
        // the bound pawn and gives 0 when none is bound.
        if (myPawn != null)
            return myPawn.GetID();

        return 0;
    }

    public virtual void MoveToAttackPosEnd()
    {

    }

    public virtual bool CanResponseBreakBehavior()
    {
        return false;
    }

    /// <summary>
    /// 计算X、Y轴攻击范围内枪口转动到targetDir方向时需要设置的Aixmx、AimY的值
    /// </summary>
    /// <param name="controller">播放动作的story对象</param>
    /// <param name="animator">playerModeAnimator对象(方向运算是偏转90度)</param>
    /// <param name="rangeAngleX">x方向最大旋转角度（x对应水平）</param>
    /// <param name="rangeAngleY">y方向最大旋转角度（y对应垂直）</param>
    /// <param name="targetDir">玩家角色指向目标的方向，为Normalized向量</param>
    /// <param name="outAimX">玩家角色做水平射击时的动作系数值</param>
    /// <param name="outAimY">玩家角色做垂直射击时的动作系数值</param>
    /// <returns></returns>
    public static bool CalcuAimXAndAimY(FController controller, Animator animator, float rangeAngleX, float rangeAngleY, Vector3 targetDir, ref float outAimX, ref float outAimY)
    {
        // Returns false early when either argument is null. The outputs are then seeded with the
        // animator's current AimX and AimY, so a caller keeps the last values when the method
        // exits before computing new ones.
        if (controller == null || animator == null)
        {
            FDebug.LogForDebug("CalcuAimXAndAimY failed, controller=" + controller + ",animator=" + animator);
            return false;
        }
        // 修改之前的值
        float fOldValueAimX = animator.GetFloat("AimX");
        float fOldAimY = animator.GetFloat("AimY");
        outAimX = fOldValueAimX;
        outAimY = fOldAimY;

        //计算枪口焦点在Y轴Z轴所在平面的投影的角度,然后换算成比例值设置到动作系数中
        Vector3 targetUpDir = Vector3.Project(targetDir, controller.gameObject.transform.up);
        Vector3 targetRightDir = Vector3.Project(targetDir, controller.gameObject.transform.right);
        Vector3 targetForwardDir = Vector3.Project(targetDir, controller.gameObject.transform.forward);

        // if target object is behind myself, ignore it
        float dot = Vector3.Dot(targetForwardDir, controller.gameObject.transform.forward);
        // A target behind the controller, with a negative forward part, leaves the outputs at the
        // animator's current values.
        if (dot < 0)
        {
            return false;
        }

        // 处理Y轴、Z轴平面逻辑
        Vector3 AimYRalationDir = targetForwardDir + targetUpDir;

        float fDiffAngleY = Vector3.Angle(targetForwardDir, AimYRalationDir);

        float dotUp = Vector3.Dot(targetUpDir,controller.gameObject.transform.up);

        bool bleftOrRight = false;

        // A downward up part flips the sign of AimY.
        if(dotUp < 0)
        {
            bleftOrRight = true;
        }
        // An angle beyond the rangeAngleY limit aborts with the old outputs kept.
        if (fDiffAngleY > rangeAngleY && fDiffAngleY < (360 - rangeAngleY))
        {
            return false;
        }

        if (fDiffAngleY >= (360 - rangeAngleY))
        {
            fDiffAngleY = fDiffAngleY - 360;
        }

        // Scales the angle to a ratio of the allowed range. A target 30 degrees above forward with
        // rangeAngleY 60 gives AimY 0.5, and 30 degrees below gives -0.5.
        fOldAimY = fDiffAngleY / rangeAngleY;
        if ( bleftOrRight)
        {
            fOldAimY = -fOldAimY;
        }

        // 处理X轴平面逻辑
        Vector3 AimXRalationDir = targetForwardDir + targetRightDir;

        float fDiffAngleX = Vector3.Angle(targetForwardDir, AimXRalationDir);

        // A leftward right part flips the sign of AimX.
        float dotRight = Vector3.Dot(targetRightDir, controller.gameObject.transform.right);
        bool bleftOrRightX = false;
        if(dotRight < 0)
        {
            bleftOrRightX = true;
        }

        // An angle beyond the rangeAngleX limit aborts; outAimY is still the old value, because
        // the computed AimY is written only at the end.
        if (fDiffAngleX > rangeAngleX && fDiffAngleX < (360 - rangeAngleX))
        {
            return false;
        }

        if (fDiffAngleX >= (360 - rangeAngleX))
        {
            fDiffAngleX = fDiffAngleX - 360;
        }

        // 根据射击方向调整
        fOldValueAimX = fDiffAngleX / rangeAngleX;
        // Same ratio as for AimY: 20 degrees to the right with rangeAngleX 40 gives AimX 0.5, and
        // 20 degrees to the left gives -0.5.
        if ( bleftOrRightX )
        {
            fOldValueAimX = -fOldValueAimX;
        }

        // Both outputs are written together, only when both angles are in range. Every path, this
        // one included, returns false, so the out values are the only result.
        outAimX = fOldValueAimX;
        outAimY = fOldAimY;

        return false;
    }



    public bool IsForbidNurse()
    {
        // Each IsForbid check returns true when no soldier config is available. Otherwise it tests
        // one bit of dwUnitBitFlag: 0x0001, 0x0002, 0x0004 and 0x0008 for the four checks in
        // order.
        if(MySoldierBase == null)
        {
            return true;
        }

        return (MySoldierBase.dwUnitBitFlag & 0x0001) != 0;
    }
    public bool IsForbidShield()
    {
        if(MySoldierBase == null)
        {
            return true;
        }

        return (MySoldierBase.dwUnitBitFlag & 0x0002) != 0;
    }
    public bool IsForbidCount()
    {
        if(MySoldierBase == null)
        {
            return true;
        }

        return (MySoldierBase.dwUnitBitFlag & 0x0004) != 0;
    }
    public bool IsForbidcommander()
    {
        if(MySoldierBase == null)
        {
            return true;
        }

        return (MySoldierBase.dwUnitBitFlag & 0x0008) != 0;
    }



    public virtual void OnNewSkillEnd(int skillId)
    {

    }
    public virtual void OnNewSkillBreak(int skillId)
    {

    }
}
