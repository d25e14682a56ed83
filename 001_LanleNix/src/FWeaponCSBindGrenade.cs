/*
 * Implements a grenade-launching sub-weapon with a limited number of grenades that recharge over
 * time. It reads its tuning from a parameter table, then runs a press cycle. A first press starts
 * a short preparation. Each frame, Update ends the preparation, switches the weapon into the Shoot
 * (aiming) state and draws a predicted arc and landing marker, which also sets the landing point.
 * A later press launches a pooled projectile toward that point and broadcasts the point, so other
 * copies replay it through OnWeaponStateChange. weaponStateMask, grenadeBulletLandPos and the
 * count and cooldown fields are shared by all these steps. The HUD button is created by a
 * coroutine once the HUD exists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using protocol;
using UnityEngine.UI;
using tdrStruct;

public class FWeaponCSBindGrenade : FWeaponCSBase
{
	/// <summary>
	/// Line launches fly straight with gravity turned off on the rigidbody; Parabola launches fly
	/// under gravity toward the computed landing point. Config value 1 selects Parabola and 2
	/// selects Line.
	/// </summary>
	public enum GrenadeFlyType:int
	{
		GrenadeFlyType_Line     =   1000,
		GrenadeFlyType_Parabola =   1001,
	}

    /// <summary>
    /// Prefab that DoLaunchGrenadeBullet takes from the projectile pool on each launch.
    /// </summary>
    public Transform tranExplosionBullet;
    /// <summary>
    /// Used both as the projectile's explosion radius and as the size of the landing marker; config
    /// clamps it to at least 1.
    /// </summary>
    protected float bulletExplodeRange = 1f;
    /// <summary>
    /// Applied as the projectile's MaxAttenuation only outside PvP and only when
    /// bulletExplodeAttenuationRadius is not negative.
    /// </summary>
    protected float bulletExplodeAttenuation = 0.1f;
    /// <summary>
    /// Config parameter 13 overwrites this only when it rounds to 1 or 2; any other value keeps the
    /// current type.
    /// </summary>
    public GrenadeFlyType grenadeFlyType = GrenadeFlyType.GrenadeFlyType_Parabola;
    public FParabolaDrawer parabolaDrawer;
    public ExplodeRangeDrawer landPointDrawer;

    /// <summary>
    /// Fire means idle and Shoot means aiming with the flag shown. Writing through the
    /// WeaponStateMask property broadcasts the change, while OnWeaponStateChange writes this field
    /// directly so that a received state is not sent back out.
    /// </summary>
    protected protocol.EWeaponStateMask weaponStateMask = protocol.EWeaponStateMask.LJGrenadeCSShootStateFire;


	// 武器填写属性

	protected float qualityDamageBase			=	100f;
	protected float qualityDamageAdd			=	100f;
	protected float explodePVPDamage			=	500f;
	/// <summary>
	/// Derived in InitWeaponAttr from the quality fields, or copied from the inherited damage when
	/// no detail is set.
	/// </summary>
	protected float baseDamage				=	100f;

	// 武器的ResParam属性
	protected float grenadeBulletLaunchSpeed 	= 	25f;			// 发射速度
	/// <summary>
	/// Only the aim preview adds this upward speed; the real parabolic launch velocity comes from
	/// GetTrajectoryVelocity.
	/// </summary>
	protected float antiGravityVelocity 		= 	2f;				// 抛物线起始速度
	/// <summary>
	/// Passed unchanged to the projectile's MaxEffectPawnNum; config floors it to an integer.
	/// </summary>
	protected int   maxeffectUnitNum		  	= 	-1;				// 最大影响单位数 默认值是无限
	protected int   pveGrenadeNum		  		= 	1;				// pve下同时含有的炸弹数	
	protected int   pvpGrenadeNum				= 	1;				// pvp下同时含有的炸弹数	
	/// <summary>
	/// A negative value turns distance falloff off for the projectile.
	/// </summary>
	private float bulletExplodeAttenuationRadius;  

	// 公共属性
    protected float grenadeBulletLaundhInterval = 	1f;				// 发射间隔
	/// <summary>
	/// Seconds the preparation must last before aiming starts; unlike speed and interval, config
	/// does not clamp it.
	/// </summary>
	protected float launchGrenadeBulletShake	 =	0.5f;			// 发射准备时间
	/// <summary>
	/// Becomes the pitch of the camera punch angle on each launch.
	/// </summary>
	protected float launchGrenadeKickback		 =  0.1f;			// 后坐力
	protected AudioClip launchGrenadeSoundClip		=	null;
    /// <summary>
    /// Written by the aim preview, and by a Line launch in fixed mode. Read by LaunchGrenadeBullet
    /// and sent with the SimLaunch state so remote copies aim at the same point.
    /// </summary>
    private Vector3 grenadeBulletLandPos 			= 	Vector3.zero;

	/// <summary>
	/// Time.time of the last launch or last recharge tick. It stays -1 until the first launch.
	/// </summary>
	protected float grenadeBulletLastLuanchTime 	=	-1;
	/// <summary>
	/// True while a recharge timer is running; UpdatesGrenadeBulletCD clears it once the count
	/// reaches grenadeBulletNumInCharge.
	/// </summary>
	protected bool	isGrenadeBulletInCding			=	false;
	protected int   curGrenadeBulletNum				=	0;
	/// <summary>
	/// Capacity for the current mode, fixed at InitWeaponAttr to pvpGrenadeNum or pveGrenadeNum.
	/// </summary>
	protected int   grenadeBulletNumInCharge		=	0;

	// 发射炸弹准备动作
	protected bool 	 bInLaunchPreShakeState			=	false;
	protected float  beginLaunchPreShakeTime		=	0f;
	
	Rigidbody grenadeBulletRigidBody;
	FProjectile grenadeBulletProjectile;
	/// <summary>
	/// Pooled landing-marker object. DoLaunchGrenadeBullet hands it to the projectile and clears
	/// it, so HideGrenadeBulletAttackPointFlag never despawns a marker the projectile now owns.
	/// </summary>
	GameObject curRangeDrawer;

	bool 	disableReloading = false;

	/// <summary>
	/// One button per free-move operating slot, indexed by FGlobalMiscData.CurOperateID;
	/// grenadeLaunchBtn is the button for the active slot.
	/// </summary>
	protected List<FUIWeaponLaunchBtn> grenadeLaunchBtnFreeMoveMode		=	new List<FUIWeaponLaunchBtn>();
	protected FUIWeaponLaunchBtn grenadeLaunchBtn					=	null;

	#region Get Set

	/// <summary>
	/// The setter does nothing when the value is unchanged. Otherwise it stores the value and, when
	/// the controller has an actionSender, sends the new mask with a zero position.
	/// </summary>
	public EWeaponStateMask WeaponStateMask 
	{ 
		get { return weaponStateMask; }
		set 
		{
			if(weaponStateMask == value)
				return;
			weaponStateMask = value;
			
			if (controller != null && controller.actionSender != null) {
				controller.actionSender.SendWeaponStateChange(this.weaponResId,(int)weaponStateMask,Vector3.zero);
			}
		}
	}

	#endregion

    /// <summary>
    /// initial weapon 
    /// </summary>
    /// <param name="weaponOwner"></param>
    /// <param name="bBotWeapon"></param>
    /// <param name="attachmentPath"></param>
    /// <param name="bSkillWeapon"></param>
    public override void InitWeapon(FPawn weaponOwner, bool bBotWeapon, string attachmentPath, bool bSkillWeapon)
    {
        base.InitWeapon(weaponOwner, bBotWeapon, attachmentPath, bSkillWeapon);

        // Drawers not assigned in the inspector are looked up among child components after the
        // base init.
        if (parabolaDrawer == null)
        {
            parabolaDrawer = GetComponentInChildren<FParabolaDrawer>();
        }

        if (landPointDrawer == null)
        {
            landPointDrawer = GetComponentInChildren<ExplodeRangeDrawer>();
        }
    }

    /// <summary>
    /// initial weapon attribute
    /// </summary>
    /// <param name="info"></param>
    public override void InitWeaponAttr(ResWeaponType info, int level = 0, WeaponDetail_TssSdt detail = null)
    {
        base.InitWeaponAttr(info, level, detail);

		// The launch sound is loaded synchronously; it replaces the clip only when the loaded
		// asset is an AudioClip.
		if (info != null && info.stWeaponSound != null)
		{
			string strOpenSoundSrc;
			
			strOpenSoundSrc = FTableMgr.BytesToString(ref info.stWeaponSound.szSoundOpenAmming);
			FLoadReq launchSoundAudioReq = FResourceMgr.CreateLoadReq(strOpenSoundSrc);
			FResourceMgr.Instance.Load(launchSoundAudioReq);
			
			if( launchSoundAudioReq != null && launchSoundAudioReq.asset != null )
			{
				AudioClip launchBulletClip = launchSoundAudioReq.asset as AudioClip;
				
				if (launchBulletClip != null)
				{
					this.launchGrenadeSoundClip = launchBulletClip;
				}
			}
		}

		if (info != null) {
			
			// Parameters are read by fixed index: 0–2 damage, 3 preparation time, 4–6 speeds and
			// interval, 7 unit cap, 8–10 explosion and falloff, 11–12 counts, 13 fly type, 14
			// kickback. For example, Params[4] = 0 becomes a speed of 0.1, so later divisions by
			// the speed never divide by zero.
			tdrStruct.ResWeaponSpecialParam weaponParamData			=	FTableMgr.Instance.resWeaponSpecialParamCfg.FindRecord(info.iWeaponResId);
			if (weaponParamData != null) {
				
				this.qualityDamageBase				=	weaponParamData.Params[0];
				this.qualityDamageAdd				=	weaponParamData.Params[1];
				this.explodePVPDamage				=	weaponParamData.Params[2];
				
				this.launchGrenadeBulletShake		=	weaponParamData.Params[3];
				this.grenadeBulletLaunchSpeed		=	Mathf.Max(0.1f,weaponParamData.Params[4]);
				this.grenadeBulletLaundhInterval	=	Mathf.Max(0.1f,weaponParamData.Params[5]);
				this.antiGravityVelocity			=	Mathf.Max(0.1f,weaponParamData.Params[6]);
				this.maxeffectUnitNum				=	Mathf.FloorToInt(weaponParamData.Params[7]);
				this.bulletExplodeRange				=	Mathf.Max(1f,weaponParamData.Params[8]);
				
				this.bulletExplodeAttenuation 		= 	weaponParamData.Params[9];
				this.bulletExplodeAttenuationRadius	=	weaponParamData.Params[10];
				
				this.pveGrenadeNum					=		Mathf.RoundToInt(weaponParamData.Params[11]);
				this.pvpGrenadeNum					=		Mathf.RoundToInt(weaponParamData.Params[12]);
				if(Mathf.RoundToInt(weaponParamData.Params[13]) == 1)
				{
					this.grenadeFlyType					=		GrenadeFlyType.GrenadeFlyType_Parabola;
				}
				else if(Mathf.RoundToInt(weaponParamData.Params[13]) == 2)
				{
					this.grenadeFlyType 				=		GrenadeFlyType.GrenadeFlyType_Line;
				}
				this.launchGrenadeKickback				=		weaponParamData.Params[14];
				
				// Grenades start full, and the capacity equals the starting count for the current
				// mode.
				if(FGlobalMiscData.Instance.IsPVPMode ())
				{
					curGrenadeBulletNum 					=		pvpGrenadeNum;
				}
				else 
				{
					curGrenadeBulletNum 					= 		pveGrenadeNum;
				}
				grenadeBulletNumInCharge 				= 		curGrenadeBulletNum;
			}
		}

		
		// Quality above 6 adds qualityDamageAdd per level. For example, base 100, add 100 and
		// quality 8 give 100 + 2 × 100 = 300, while any quality of 6 or lower gives 100.
		if (this.detail != null) {
			this.baseDamage 			= qualityDamageBase + Mathf.Max(0, (detail.bQuality - 6)) * qualityDamageAdd;
		} else {
			this.baseDamage				= this.damage;
		}

		// Only a weapon not owned by a bot gets a HUD button. The coroutine waits until the HUD
		// chain exists before creating it.
		if (!bBotOwnnedWeapon) 
		{
			// 等待上层加载完成
			StartCoroutine(WaitForLoadLaunchBtn());
		}
    }
	
	/// <summary>
	/// add weapon event process function to eventdispatcher
	/// </summary>
	public override void AttachEvent ()
	{
		base.AttachEvent ();
		// These three events are handled in OnFireEvent; DetachEvent removes the same three.
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.OnDragScreenView);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.OnEnableGrenadeBtn);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.OnFreeMoveOperationID);
	}
	
	/// <summary>
	/// remove weapon event process function from eventdispatcher
	/// </summary>
	public override void DetachEvent ()
	{
		base.DetachEvent ();
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OnDragScreenView);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OnEnableGrenadeBtn);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OnFreeMoveOperationID);
	}

    #region Input

    public override bool StartFire()
    {		
		// 网络模式发送预备命令
		if (weaponStateMask == EWeaponStateMask.LJGrenadeCSShootStateShoot ) {
			OnUIWeaponCallBack(true);
		}
		else 
		{
			CloseLaunchGrenadeBullet();
		}

        return base.StartFire();
    }

    public override bool StopFire(bool wantFire = false)
    {
		// Releasing fire always drops aiming and hides the preview.
		CloseLaunchGrenadeBullet();
        return base.StopFire(wantFire);
    }

    public override void OnUIWeaponCallBack(bool bPressed)
	{
		// A press is ignored without a controller, while crouching, or when
		// IsCanLuachGrenadeBullet refuses. Otherwise it stops the bomb operation and dispatches by
		// control mode.
		if(controller == null)
			return;
		
		if(controller.IsCrouchingState())
			return;
		
		if (!IsCanLuachGrenadeBullet ())
			return;
		
		if (playerController) {
			playerController.StopBombOpreation();
		}
		
		if (FGlobalMiscData.Instance.isFreeMoveMode)
		{
			OnFreeMoveOpType();
		}
		else 
		{
			OnCommonOpType();
		}
		
	}
	
	/// <summary>
	/// Handles a press in free-move mode. It first cancels a forward spring-up, restoring the stand
	/// animation if needed. A standing-up or crouching transition, or the Fire state, starts
	/// preparation. Otherwise the weapon is aiming, so it sends SimLaunch with the landing point,
	/// launches locally and returns to Fire. That last step broadcasts Fire after the SimLaunch
	/// message.
	/// </summary>
	protected void OnFreeMoveOpType()
	{
		if (playerController == null)
			return;
		
		// 跳跃中取消向前弹跳状态
		if (playerController.InForwardSpringUp())
		{
			playerController.SetForwardSpringUp(false);
			if (playerController.IsStand() || playerController.IsStanding())
				playerController.DoCharacterAnimationStand(playerController.MoveBehavior != MoveState.Non);
		}
		
		if(controller.IsStandingState() || controller.IsCrouchingState())
		{
			EnterLaunchGrenadeBulletPreShake();
			return;
		}
		
		if (weaponStateMask == EWeaponStateMask.LJGrenadeCSShootStateFire) {
			EnterLaunchGrenadeBulletPreShake();
		} else {
			if(controller != null && controller.actionSender != null)
			{
				controller.actionSender.SendWeaponStateChange(weaponResId, (int)EWeaponStateMask.LJGrenadeSimLaunchBullet,this.grenadeBulletLandPos);
			}	
			LaunchGrenadeBullet();
			disableReloading = false;
			WeaponStateMask = EWeaponStateMask.LJGrenadeCSShootStateFire;
		}
	}
	
	/// <summary>
	/// Handles a press in fixed mode. Movement counts only in PvP. When crouched or moving, it
	/// starts preparation and asks the player to stand. A Parabola weapon in Fire also starts
	/// preparation, while a Line weapon in Fire that is standing launches at once without
	/// preparation. For a Line launch, the landing point is the current aim, because no preview
	/// traced one.
	/// </summary>
	protected void OnCommonOpType()
	{
		bool bMoving = false;
		if(playerController)
		{
			bMoving = playerController.IsMoving();
			if(playerController.IsBunkerMoving)
			{
				playerController.CheckWeaponHand(playerController.GetNowBunker());
			}
		}

		if(!FGlobalMiscData.Instance.IsPVPMode())
			bMoving = false;
		
		// 蹲下或移动时先站起来
		if(controller.IsCrouchState() || bMoving)
		{
			this.EnterLaunchGrenadeBulletPreShake();
			FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Standing));
			return;
		}
		
		if(controller.IsStandingState())
		{
			EnterLaunchGrenadeBulletPreShake();
			return;
		}
		
		if (weaponStateMask == EWeaponStateMask.LJGrenadeCSShootStateFire && this.grenadeFlyType == GrenadeFlyType.GrenadeFlyType_Parabola) {
			EnterLaunchGrenadeBulletPreShake();
		} else if (controller.IsStandState()) {
			if (this.grenadeFlyType == GrenadeFlyType.GrenadeFlyType_Line)
			{
				grenadeBulletLandPos = (playerController != null) ? playerController.GetAimPositon() : simWeaponAimPosition;
			}
			if(controller != null && controller.actionSender != null)
			{
				controller.actionSender.SendWeaponStateChange(weaponResId, (int)EWeaponStateMask.LJGrenadeSimLaunchBullet,this.grenadeBulletLandPos);
			}	
			LaunchGrenadeBullet();
			disableReloading = false;
			WeaponStateMask = EWeaponStateMask.LJGrenadeCSShootStateFire;
		}
	}
	
	/// <summary>
	/// A launch is refused in a skill state, when the owner is dead, during preparation, or when
	/// the count is zero while a recharge runs.
	/// </summary>
	protected bool IsCanLuachGrenadeBullet()
	{
		if(weaponManager)
		{
			if (weaponManager.IsInSkillState())
				return false;
			
			if(weaponManager.OwnerPawn.isDead)
				return false;
		}
		
		if(bInLaunchPreShakeState)
			return false;
		
		if (curGrenadeBulletNum <= 0 && isGrenadeBulletInCding)
			return false;
		
		return true;
	}
	
	protected void HideGrenadeBulletAttackPointFlag()
	{
		if (parabolaDrawer) {
			parabolaDrawer.HideLine();
		}
		
		// The marker is returned to the pool only when a landPointDrawer exists, which is the same
		// condition under which one is drawn.
		if (landPointDrawer != null && curRangeDrawer) {
			FPoolUtils.Despawn(curRangeDrawer,EPoolType.Effect);
			curRangeDrawer = null;
		}
	}
	
	/// <summary>
	/// Returns at once when playerController is unset. With bFast the flag is drawn immediately.
	/// Otherwise any pending call is cancelled and a new one is scheduled 0.3 s later, so a burst
	/// of calls draws only once.
	/// </summary>
	protected void UpdateGrenadeBulletAttackPointFlag( bool bFast = false)
	{
		if(!playerController)
			return;

		if(bFast)
		{
			ShowGrenadeBulletAttackPointFlag();
			return;
		}

		if (IsInvoking("ShowGrenadeBulletAttackPointFlag"))
		{
			CancelInvoke("ShowGrenadeBulletAttackPointFlag");
		}
		Invoke ("ShowGrenadeBulletAttackPointFlag", 0.3f);
	}

	// 更新自由模式
	void UpdateFreeMoveGrenadeBulletAttackPointFlag()
	{
		// Runs every frame in free-move mode and redraws the preview while moving, jumping,
		// standing or crouching. ShowGrenadeBulletAttackPointFlag returns at once outside the
		// Shoot state.
		if( !FGlobalMiscData.Instance.isFreeMoveMode)
			return;
		
		if (playerController == null)
			return;
		
		if (playerController.MoveBehavior != MoveState.Non || playerController.IsJumpingState()) {
			ShowGrenadeBulletAttackPointFlag ();
		}
		
		if (playerController.IsStanding() || playerController.IsCrouching()) {
			ShowGrenadeBulletAttackPointFlag ();
		}
	}
	
	protected void ShowGrenadeBulletAttackPointFlag()
	{
		// Draws only while aiming. A Line weapon just records the aim point as the landing point
		// and draws nothing.
		if (weaponStateMask != protocol.EWeaponStateMask.LJGrenadeCSShootStateShoot) {
			return;
		}

		Vector3 targetPos = Vector3.zero;
		if (playerController) {
			targetPos = playerController.GetAimPositon();
		} else {
			targetPos						= 	simWeaponAimPosition;
		}

		if(grenadeFlyType == GrenadeFlyType.GrenadeFlyType_Line)
		{
			grenadeBulletLandPos = targetPos;
			return;
		}

		Vector3 startPos				= 	fireSocket.position;
		Vector3 direction 				= 	(targetPos - startPos).normalized;
		// The preview velocity is the launch speed toward the aim point plus antiGravityVelocity
		// straight up.
		Vector3 launchVelocity   		=	direction * grenadeBulletLaunchSpeed + Vector3.up * antiGravityVelocity;
		
		// Estimates where the arc would be after a lob of 1.3. With a fixedDeltaTime of 0.02 that
		// is 65 steps, giving start + 1.3 × v + 0.858 × gravity; this is the fallback landing
		// point when no sample hits anything.
		Vector3 endPos					=	GetTrajectoryEndPos(startPos,launchVelocity,1.3f,Physics.gravity);
		Vector3 pointPos				=	endPos;
		
		float 	distance				=	Vector3.Distance(startPos,endPos);
		// The loop count is the straight distance to that estimate divided by 0.05. For example,
		// 10 units give 200 parts, and sample i is taken at i × 0.05 seconds of flight.
		int 	lineParts				= 	(int)(distance / 0.05f);

		Vector3 fromPoint				=	startPos;
		Vector3 CrossPoint				=	Vector3.zero;
		
		RaycastHit hit;
		for(int i = 1; i < lineParts; i++)
		{

			// 获取物理轨迹点
			CrossPoint			=	CalcuPoint(i * 0.05f, startPos, launchVelocity);

			// Each segment between consecutive samples is linecast against hitLayer. The first hit
			// becomes the landing point and ends the trace.
			bool bCollider		= 	Physics.Linecast(fromPoint, CrossPoint, out hit, (int)hitLayer);
			if (bCollider ) {
				pointPos 				= 	hit.point;
				break;
			}

			fromPoint			=	CrossPoint;
		}

		grenadeBulletLandPos = pointPos;
		if (parabolaDrawer) {
			parabolaDrawer.StartDraw(startPos, pointPos, launchVelocity, false);
		}
		
		// Any previous marker goes back to the pool before a new one is drawn at the landing
		// point, so only one marker exists at a time.
		if (landPointDrawer != null) {
			if (curRangeDrawer)
				FPoolUtils.Despawn(curRangeDrawer,EPoolType.Effect);
			curRangeDrawer = landPointDrawer.DrawRange(grenadeBulletProjectile, ref pointPos,true,bulletExplodeRange);
		}
	}
	
	// 计算轨迹
	protected Vector3 CalcuPoint(float elapsedTime,Vector3 startPoint,Vector3 velocity){
		// Closed-form projectile position: start + v·t + ½·g·t².
		Vector3 pos = startPoint + velocity * elapsedTime;
		pos += 0.5f*Physics.gravity*elapsedTime*elapsedTime;
		return pos;
	}

	/// <summary>
	/// Returns the position after lob seconds of fixed-step motion. With n = lob × steps per
	/// second, stepping velocity before position each step sums gravity to g·dt²·(n² + n)/2 rather
	/// than g·dt²·n²/2.
	/// </summary>
	protected Vector3 GetTrajectoryEndPos(Vector3 startPos, Vector3 velocity, float lob, Vector3 gravity){
		float elapsed_time = Time.fixedDeltaTime;
		float steps		   = Mathf.Ceil(1/elapsed_time);
		float n = lob * steps;
		Vector3 GravityFactor = (elapsed_time*elapsed_time)*gravity;
		Vector3 endingPos = startPos;
		Vector3 distance = endingPos + ((n * n) + n)*(GravityFactor/2) + velocity*elapsed_time*n;
		return distance;			
	}

	/// <summary>
	/// Inverts the GetTrajectoryEndPos formula: velocity = (target − start − g·dt²·(n² + n)/2) /
	/// (n·dt), so a fixed-step body reaches the target after lob seconds. Here lob acts as flight
	/// time and may be fractional.
	/// </summary>
	protected Vector3 GetTrajectoryVelocity(Vector3 startingPosition, Vector3 targetPosition, float lob, Vector3 gravity){
		float elapsed_time = Time.fixedDeltaTime;
		float steps		   = Mathf.Ceil(1/elapsed_time);
		float n = lob * steps;
		Vector3 GravityFactor = (elapsed_time*elapsed_time)*gravity;
		Vector3 endingPos = targetPosition;
		Vector3 startingPos = startingPosition;
		Vector3 velocity = ((startingPos + ((n * n) + n)*(GravityFactor/2) - endingPos)*-1)/n;
		velocity = velocity/elapsed_time;
		return velocity;
	}
	
	protected void LaunchGrenadeBullet()
	{

        if (FGlobalMiscData.IsPlaySound)
        {
			// Both the sound and the kickback are local effects. The punch angle is replaced with
			// a pure pitch of launchGrenadeKickback.
			audio.PlayOneShot(launchGrenadeSoundClip, shootVolume);
		}
		
		// 后坐力
		if(cameraController)
		{
			Vector3 punchAngle = cameraController.GetPunchAngle();
			punchAngle = new Vector3(launchGrenadeKickback, 0, 0);
			cameraController.SetPunchAngle(punchAngle);
		}
		
		// 表现动作
		if (playerController) 
		{
			// Switches to launch animation type 3 and restores the weapon's own type 0.2 s later
			// through DoCloseLaunchAnimation.
			playerController.DoCharacterAnimationWeaponType(3);
			playerController.DoCharacterAnimationShot(false);

			Invoke ("DoCloseLaunchAnimation", 0.2f);
		}
		
		// switch to cd state
		if(isGrenadeBulletInCding)
		{}
		else 
		{
			isGrenadeBulletInCding				= 	true;
			grenadeBulletLastLuanchTime			=	Time.time;
			if(FGameManager.Instance && FGameManager.Instance.DesertStar && !bBotOwnnedWeapon)
				FGameManager.Instance.DesertStar.OnGrenadeReloadBegin(this.curGrenadeBulletNum,this.grenadeBulletNumInCharge);
		}

		Vector3 targetPos = Vector3.zero;
		if (playerController) {
			targetPos = playerController.GetAimPositon();
		} else {
			targetPos						= 	simWeaponAimPosition;
		}

		Vector3 startPos				= 	fireSocket.position;
		Vector3 direction 				= 	(targetPos - startPos).normalized;
		
		Vector3 launchVelocity			= 	Vector3.zero;

		// A Line launch flies straight toward the current aim point at the launch speed.
		if(grenadeFlyType == GrenadeFlyType.GrenadeFlyType_Line)
		{
			launchVelocity					= 	direction * grenadeBulletLaunchSpeed;
		}
		else 
		{
			float 	distance 				= 	Vector3.Distance(startPos,grenadeBulletLandPos);
			// Treats the throw as covering the horizontal leg of a right triangle with a 1.5 side;
			// if the land point is not farther than 1.5 the straight distance is used instead.
			float 	px						=	distance > 1.5f ? Mathf.Sqrt(distance * distance - 1.5f * 1.5f) : distance;
			// Flight time is px over the launch speed. For example, a distance of 5 gives px =
			// √22.75 ≈ 4.77, which at speed 25 is about 0.19 s.
			float 	tframe					=	px/grenadeBulletLaunchSpeed;
			launchVelocity					=	GetTrajectoryVelocity(startPos,grenadeBulletLandPos,tframe,Physics.gravity);
		}

		DoLaunchGrenadeBullet(startPos, launchVelocity , grenadeBulletLandPos);
	}

	// 下位机模拟出生
	protected void LaunchSimGrenadeBullet(Vector3 lanPos)
	{
		if (fireSocket == null) {
			return;
		}
		
		Vector3 targetPos = Vector3.zero;
		if (!playerController) {
			targetPos						= 	simWeaponAimPosition;
		}
		
		var startPos                    =  fireSocket.transform.position;
		Vector3 launchVelocity			= 	Vector3.zero;
		
		if(grenadeFlyType == GrenadeFlyType.GrenadeFlyType_Line)
		{
			Vector3 direction 				= 	(lanPos - startPos).normalized;
			launchVelocity					= 	direction * grenadeBulletLaunchSpeed;
		}
		else 
		{
			float distance					=	Vector3.Distance(startPos,lanPos);
			float px 						=	distance > 1.5f ? Mathf.Sqrt(distance * distance - 1.5f * 1.5f) : distance;
			float tframe					=	px/grenadeBulletLaunchSpeed;
			launchVelocity					=	GetTrajectoryVelocity(startPos,lanPos,tframe,Physics.gravity);
		}
		
		DoLaunchGrenadeBullet(startPos, launchVelocity , lanPos);
	}
	
	/// <summary>
	/// Shared by local and replayed launches. It configures the pooled projectile by mode: PvP uses
	/// vision disorder, PvP damage and no falloff. Outside PvP, base damage is used, with linear
	/// falloff when the falloff radius is not negative. Damage is floored to an integer.
	/// </summary>
	void DoLaunchGrenadeBullet(Vector3 startPos, Vector3 launchVelocity, Vector3 landPos)
	{
		GameObject bulletObject = FPoolUtils.Spawn(tranExplosionBullet.gameObject, startPos, Quaternion.identity, EPoolType.Projectile);
		
		if (bulletObject == null) {
			return;
		}

		grenadeBulletProjectile = bulletObject.GetComponent<FProjectile>();
		if (grenadeBulletProjectile) {
			if (FGlobalMiscData.Instance.IsPVPMode()) {
				grenadeBulletProjectile.SetVisionDisorder(true);
			} else {
				grenadeBulletProjectile.SetVisionDisorder(false);
			}
			
			grenadeBulletProjectile.IsHowitzerProjectile = true;
			grenadeBulletProjectile.skillId = this.weaponResId;
			grenadeBulletProjectile.MaxEffectPawnNum = this.maxeffectUnitNum;
			grenadeBulletProjectile.explosionRadius = bulletExplodeRange;

			if(this.bulletExplodeAttenuationRadius >= 0 && !FGlobalMiscData.Instance.IsPVPMode ())
			{
				grenadeBulletProjectile.AttenuationRadius = this.bulletExplodeAttenuationRadius;
				grenadeBulletProjectile.MaxAttenuation = this.bulletExplodeAttenuation;
				grenadeBulletProjectile.AttenuationType = tdrStruct.SkillAttenuationType.SKILL_ATTENUATION_LINER;
			}
			else 
			{
				grenadeBulletProjectile.AttenuationType = tdrStruct.SkillAttenuationType.SKILL_ATTENUATION_UNDEFINED;
			}
			
			if(FGlobalMiscData.Instance.IsPVPMode())
			{
				grenadeBulletProjectile.damage = Mathf.FloorToInt(this.explodePVPDamage);
			}
			else 
			{
				grenadeBulletProjectile.damage = Mathf.FloorToInt(this.baseDamage);
			}
			
			
			if(weaponManager)
			{
				grenadeBulletProjectile.ownerPawn = weaponManager.OwnerPawn;
			}
			
			// The marker passes to the projectile before HideGrenadeBulletAttackPointFlag runs
			// below, so it stays visible after the launch instead of returning to the pool.
			grenadeBulletProjectile.RangeDrawer = this.curRangeDrawer;
			this.curRangeDrawer = null;
		}

		bulletObject.transform.LookAt(landPos);

		bulletObject.SetActive(true);
		grenadeBulletRigidBody = bulletObject.rigidbody;
		
		if(grenadeBulletRigidBody)
		{
			// Line projectiles fly with gravity off and keep their velocity, while Parabola
			// projectiles rely on gravity to follow the computed arc.
			if(grenadeFlyType == GrenadeFlyType.GrenadeFlyType_Line)
			{
				grenadeBulletRigidBody.useGravity = false;
			}
			else 
			{
				grenadeBulletRigidBody.useGravity = true;
			}
			grenadeBulletRigidBody.velocity    = launchVelocity;
		}
		
		// 包括首次隐藏
		PostLaunchGrenadeBullet();
		HideGrenadeBulletAttackPointFlag();
	}
	
	// post effect
	void PostLaunchGrenadeBullet()
	{
		// The count never goes below zero. The HUD update and the request to crouch apply only to
		// the player's own weapon, and the crouch request only outside free-move mode.
		this.curGrenadeBulletNum 					= 	Mathf.Max(0, this.curGrenadeBulletNum - 1);
	
		// 玩家自己刷新UI
		if(!bBotOwnnedWeapon)
		{
			if (grenadeLaunchBtn) {
				UpdateUIGrenadeBulletNum();
			}
			
			if(!FGlobalMiscData.Instance.isFreeMoveMode)
			{
				FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Crouching));
			}
		}
	}
	
	void DoCloseLaunchAnimation()
	{
		if (playerController)
		{
			playerController.DoCharacterAnimationShot(true);
			playerController.DoCharacterAnimationWeaponType(this.weaponType);
		}
	}
	
	public override void OnWeaponStateChange(protocol.EWeaponStateMask stateMask, Vector3 targetPos)
	{
		// Bits are tested in priority order Fire, Shoot, SimLaunch, so a mask with several bits
		// acts only on the first. The field is written directly so no state change is sent back
		// out.
		if(((uint)stateMask & (uint)EWeaponStateMask.LJGrenadeCSShootStateFire) != 0)
		{
			
			weaponStateMask = EWeaponStateMask.LJGrenadeCSShootStateFire;
			
		}
		else if(((uint)stateMask & (uint)EWeaponStateMask.LJGrenadeCSShootStateShoot) != 0)
		{
			weaponStateMask = EWeaponStateMask.LJGrenadeCSShootStateShoot;
			UpdateGrenadeBulletAttackPointFlag(false);
		}
		else if(((uint)stateMask & (uint)EWeaponStateMask.LJGrenadeSimLaunchBullet) != 0)
		{
			LaunchSimGrenadeBullet(targetPos);
		}
	}

    #endregion

    
    #region Logic

    protected override void Update()
    {
        base.Update();
		
        // Recharge runs before the preparation check, and the free-move preview is refreshed last.
        UpdatesGrenadeBulletCD();

		UpdateLaunchGrenadeBulletPreShake();
		
		UpdateFreeMoveGrenadeBulletAttackPointFlag();
    }

    void UpdatesGrenadeBulletCD()
    {
        // Without a HUD button this returns early, so a weapon that has none never recharges here.
        if (grenadeLaunchBtn == null)
        {
            return;
        }
		
		if(!this.isGrenadeBulletInCding)
			return;
		
		// Each time one interval passes, one grenade is added. For example, with capacity 3,
		// interval 2 and count 1, the count reaches 2 after 2 s and the timer restarts. It reaches
		// 3 after another 2 s, and cooling stops.
		if(Time.time - this.grenadeBulletLastLuanchTime > grenadeBulletLaundhInterval)
		{
			curGrenadeBulletNum++;
			if(FGameManager.Instance && FGameManager.Instance.DesertStar && !bBotOwnnedWeapon)
				FGameManager.Instance.DesertStar.OnGrenadeReloadEnd(this.curGrenadeBulletNum,this.grenadeBulletNumInCharge);
			
			if(curGrenadeBulletNum  >= grenadeBulletNumInCharge)
			{
				curGrenadeBulletNum 				= 	this.grenadeBulletNumInCharge;
				isGrenadeBulletInCding				= 	false;
			}
			else 
			{
				if(FGameManager.Instance && FGameManager.Instance.DesertStar && !bBotOwnnedWeapon)
					FGameManager.Instance.DesertStar.OnGrenadeReloadBegin(this.curGrenadeBulletNum,this.grenadeBulletNumInCharge);
				grenadeBulletLastLuanchTime 		= 	Time.time;
				isGrenadeBulletInCding				= 	true;
			}
			
			UpdateUIGrenadeBulletNum();
		}

        // The button gets the total interval and the elapsed time every frame, even when the
        // weapon is not cooling.
        grenadeLaunchBtn.UpdateCDTime(grenadeBulletLaundhInterval,Time.time - grenadeBulletLastLuanchTime);
    }

    #endregion


    #region Event

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        base.OnFireEvent(key, param1, param2);
		
        // The base handler always runs first; a disabled weapon then reports the event as
        // unhandled.
        if (!this.enabled)
        {
            return false;
        }
		
		switch (key) {
		case FEventDefine.OnDragScreenView:
		{
			if (controller is FPlayerController) 
			{
				if (FGlobalMiscData.Instance.isFreeMoveMode)
				{
					// Dragging the view redraws the preview at once, without the 0.3 s delay, in
					// free-move mode or while standing.
					UpdateGrenadeBulletAttackPointFlag(true);
				}
				else if (controller.IsStandState())
				{
					UpdateGrenadeBulletAttackPointFlag(true);
				}
			}
			break;
		}
		case FEventDefine.OnEnableGrenadeBtn:
		{
			if (controller is FPlayerController) 
			{
				// Enabling the button cancels preparation and aiming unless the player is standing
				// or standing up.
				if (controller.IsStandState() || controller.IsStandingState()) {

				} else {
					BreakLaunchGrenadeBulletPreShake ();
				}
			}
			break;
		}
		
		case FEventDefine.OnFreeMoveOperationID:
		{
			// Switching the free-move slot swaps in that slot's button, then runs the recharge
			// catch-up and the button refresh.
			if (FGlobalMiscData.Instance.isFreeMoveMode && FGlobalMiscData.Instance.CurOperateID < grenadeLaunchBtnFreeMoveMode.Count) 
			{
				grenadeLaunchBtn	=	grenadeLaunchBtnFreeMoveMode[FGlobalMiscData.Instance.CurOperateID];
				RefreshWeaponOpreaUI();
			}
			break;
		}
		}
		
		return true;
    }
	
	protected override void OnReload()
	{
		// Reloading cancels preparation and aiming before the base reload runs.
		BreakLaunchGrenadeBulletPreShake();
		
		base.OnReload();
	}
	
	void OpenLaunchGrenadeBullet()
	{}
	
	void CloseLaunchGrenadeBullet()
	{
		// Goes back to Fire, broadcasting if the state changed, then cancels preparation and hides
		// the preview.
		WeaponStateMask = EWeaponStateMask.LJGrenadeCSShootStateFire;
        BreakLaunchGrenadeBulletPreShake();
		HideGrenadeBulletAttackPointFlag();
	}

	void LeaveLaunchGrenadeBulletPreShake()
	{
		// Entering Shoot broadcasts the state and draws the preview at once, which also sets the
		// landing point used by the next launch.
		WeaponStateMask = EWeaponStateMask.LJGrenadeCSShootStateShoot;
		this.bInLaunchPreShakeState = false;

		UpdateGrenadeBulletAttackPointFlag(true);
	}
	
	void BreakLaunchGrenadeBulletPreShake()
	{
		this.bInLaunchPreShakeState = false;
		WeaponStateMask = EWeaponStateMask.LJGrenadeCSShootStateFire;
        HideGrenadeBulletAttackPointFlag();
	}
	
	void EnterLaunchGrenadeBulletPreShake()
	{
		this.bInLaunchPreShakeState 		= 	true;
		this.beginLaunchPreShakeTime    	= 	Time.time;
	}
	
	/// <summary>
	/// Free-move mode counts as standing. Otherwise the player, or the controller for copies
	/// without a player, must be standing. For example, preparation begun at 10 s with a 0.5 s
	/// duration ends on the first standing frame after 10.5 s.
	/// </summary>
	void UpdateLaunchGrenadeBulletPreShake()
	{
		if(bInLaunchPreShakeState == false)
			return;

		bool bStanding				    	= 	false;
		if(FGlobalMiscData.Instance.isFreeMoveMode)
		{
			bStanding						= 	true;
		}
		else 
		{
			if (playerController) {
				bStanding					=	playerController.IsStand();
			} else if (controller) {
				bStanding					= 	controller.IsStandState();
			}
		}
		
		if ((Time.time - beginLaunchPreShakeTime > this.launchGrenadeBulletShake) && bStanding) {
			bInLaunchPreShakeState 			= 	false;
			LeaveLaunchGrenadeBulletPreShake();
		}
	}
	
	public override void OnPutdownWeapon()
	{
		// Putting the weapon away cancels aiming and hides its HUD button.
		base.OnPutdownWeapon();
		
		CloseLaunchGrenadeBullet();
		
		if(grenadeLaunchBtn)
		{
			grenadeLaunchBtn.SetBtnVisible(false);
		}
	}
	
	/// <summary>
	/// Shows the button and catches up on recharges, working in milliseconds. For example, with
	/// interval 2 s, count 0 of 3 and a last launch 5.5 s ago, elspTime goes 3500 → count 1 → 1500
	/// → count 2 → −500. The timer is then set so 1.5 s of the next recharge have already passed.
	/// </summary>
	void RefreshWeaponOpreaUI()
	{
		if(grenadeLaunchBtn)
		{
			grenadeLaunchBtn.SetBtnVisible(true);
		}
		
		int elspTime = Mathf.FloorToInt(Time.time * 1000 - this.grenadeBulletLastLuanchTime * 1000);
		elspTime	 = Mathf.FloorToInt(elspTime - this.grenadeBulletLaundhInterval * 1000);
		if(elspTime > 0)
		{
			while(elspTime > 0)
			{
				curGrenadeBulletNum++;
				if(curGrenadeBulletNum >= this.grenadeBulletNumInCharge)
				{
					curGrenadeBulletNum 				= 	this.grenadeBulletNumInCharge;
					isGrenadeBulletInCding				= 	false;
					break;
				}
				elspTime	 = Mathf.FloorToInt(elspTime - this.grenadeBulletLaundhInterval * 1000);
			}
			this.grenadeBulletLastLuanchTime    = Time.time - (this.grenadeBulletLaundhInterval + elspTime / 1000.0f);
		}
		UpdateUIGrenadeBulletNum();
		
		if(grenadeLaunchBtn && isGrenadeBulletInCding == false)
		{
			grenadeLaunchBtn.ClearCDTime();
		}
	}
	
	public override void OnEquipWeapon()
	{
		base.OnEquipWeapon();
		
		// In free-move mode the button for the current slot becomes active before the refresh.
		if (FGlobalMiscData.Instance.isFreeMoveMode && FGlobalMiscData.Instance.CurOperateID < grenadeLaunchBtnFreeMoveMode.Count) {
			grenadeLaunchBtn	=	grenadeLaunchBtnFreeMoveMode[FGlobalMiscData.Instance.CurOperateID];
		}

		RefreshWeaponOpreaUI();		
	}
	
	void UpdateUIGrenadeBulletNum()
	{
		if (grenadeLaunchBtn == null)
			return;
		
		// A single-grenade weapon shows no number; −1 is sent instead.
		if(grenadeBulletNumInCharge > 1)
		{
			grenadeLaunchBtn.UpdateCDNum(curGrenadeBulletNum);
		}
		else 
		{
			grenadeLaunchBtn.UpdateCDNum(-1);
		}
	}

	/// <summary>
	/// Returns the seconds left on the running recharge, or 0 when not cooling.
	/// </summary>
	public override float GetSubLeftReloadTime ()
	{
		if(isGrenadeBulletInCding == true)
		{
			return this.grenadeBulletLaundhInterval - (Time.time - this.grenadeBulletLastLuanchTime);
		}
		return 0;
	}
	
	public override int GetSubWeaponCurAmmoInCharge ()
	{
		return this.curGrenadeBulletNum;
	}

	public override void InitChallengeNew ()
	{
		base.InitChallengeNew ();
		// Restores a saved challenge state. iSaveTime is compared with Time.time × 1000, so it is
		// read as milliseconds on the same clock.
		ChallengeLevelSaveData.GameWeaponSaveData weaponSaveData	=	FChallengeNewManager.Instance.GetWeaponChallengeGameData(this.Detail);
		if(weaponSaveData == null)
			return;
		
		curGrenadeBulletNum				=	weaponSaveData.iSubWeaponCurAmmoInCharge;
		if(curGrenadeBulletNum < this.grenadeBulletNumInCharge)
		{
			isGrenadeBulletInCding		=	true;			
		}
		else 
		{
			isGrenadeBulletInCding		=	false;
		}
		
		if(isGrenadeBulletInCding == true)
		{
			int elspTime				=	Mathf.FloorToInt(Time.time * 1000 - weaponSaveData.iSaveTime);
			// This is the time elapsed past the saved recharge's finish. For example, with
			// interval 2000 ms, count 1 of 3 and 500 ms left, 800 ms since saving gives 300: one
			// grenade is added, and the timer is set 0.3 s into the next recharge. At 200 ms the
			// loop is skipped and 0.3 s remain.
			int leftTime				=	elspTime - weaponSaveData.iSubWeaponReloadLeftTime;
			while(leftTime > 0)
			{
				curGrenadeBulletNum++;
				if(curGrenadeBulletNum >= this.grenadeBulletNumInCharge)
				{
					curGrenadeBulletNum = 	this.grenadeBulletNumInCharge;
					isGrenadeBulletInCding = false;
					break;
				}
				leftTime				-=	Mathf.FloorToInt(1000 * this.grenadeBulletLaundhInterval);
			}
			this.grenadeBulletLastLuanchTime = (Time.time *1000 - (this.grenadeBulletLaundhInterval *1000 + leftTime)) / 1000;
		}
		UpdateUIGrenadeBulletNum();
	}

	// 等待加载发射按钮
	IEnumerator WaitForLoadLaunchBtn()
	{
		// Polls once per frame, at the end of the frame, until the full HUD chain exists, then
		// builds the button.
		while (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null ||
		       FPlayerController.Instance.myHUD.obleRoUIRoot == null || 
		       FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel == null) {
			yield return new WaitForEndOfFrame();
		}
		OnLoadLaunchBtnRes();
	}
	
	/// <summary>
	/// init container object
	/// </summary>
	void OnLoadLaunchBtnRes()
	{
		if(FGlobalMiscData.Instance.isFreeMoveMode)
		{
			OnLoadFreeMoveLaunchButtonRes();
		}
		else
		{
			OnLoadFixModeLaunchButtonRes();
		}
		
		UpdateUIGrenadeBulletNum();
	}

	/// <summary>
	/// init free move mode scope
	/// </summary>
	void OnLoadFreeMoveLaunchButtonRes()
	{
		// Creates one button per free-move operating slot. The list index matches the slot id used
		// by OnFireEvent and OnEquipWeapon, and the slot equal to CurOperateID becomes the active
		// button.
		if (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null ||
		    FPlayerController.Instance.myHUD.obleRoUIRoot == null || 
		    FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel == null)
		{
			return;
		}

		grenadeLaunchBtnFreeMoveMode.Clear();
		Transform gameUITrans	=	FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel.transform;
		List<Transform> operatingArray = new List<Transform>();
		if (operatingArray == null) {
			return;
		}
		operatingArray.Add (gameUITrans.FindChild("BattleCtrlPanel/Operatings/Operating1/BtnContainer"));
		operatingArray.Add (gameUITrans.FindChild("BattleCtrlPanel/Operatings/Operating2/BtnContainer"));
		operatingArray.Add (gameUITrans.FindChild("BattleCtrlPanel/Operatings/Operating3/BtnContainer"));

		string destObjPath	=	FDefaultValues.Instance.GetString("DefaultLaunchBtn");
		FLoadReq asstLunchBtnRes				=	FResourceMgr.CreateLoadReq(destObjPath);
		FResourceMgr.Instance.Load(asstLunchBtnRes, false);
		
		if( asstLunchBtnRes == null || asstLunchBtnRes.asset == null || !(asstLunchBtnRes.asset is GameObject) )
		{
			return;
		}
		
		GameObject goAssetLunchButton						=	asstLunchBtnRes.asset as GameObject;
		GameObject goBtnLunch					=	null;
		FUIWeaponLaunchBtn uiWeaponBtn			=	null;

		for (int i = 0; i < 3; ++i) {

			if (i >= operatingArray.Count) {
				break;
			}

			// A button is created and added to the list even when its slot container is missing;
			// it is then just left unparented. It starts visible only when this is the current
			// weapon.
			goBtnLunch			=	Instantiate(goAssetLunchButton);
			
			if(goBtnLunch != null)
			{
				if(weaponManager && weaponManager.currentWeapon != null && weaponManager.currentWeapon == this)
				{
					goBtnLunch.SetActive(true);
				}
				else
				{
					goBtnLunch.SetActive(false);
				}

				if (operatingArray[i] != null) {
					goBtnLunch.transform.parent			=	operatingArray[i].transform;
				}
				goBtnLunch.transform.localPosition	=	Vector3.zero;
				goBtnLunch.transform.localScale		=	new Vector3(1f,1f,1f);
				uiWeaponBtn							=	goBtnLunch.GetComponent<FUIWeaponLaunchBtn>();
				grenadeLaunchBtnFreeMoveMode.Add(uiWeaponBtn);
				if (FGlobalMiscData.Instance.CurOperateID == i) {
					grenadeLaunchBtn		=	uiWeaponBtn;
				}
			}
		}
	}

	// 固定模式直接创建在HUD上
	void OnLoadFixModeLaunchButtonRes()
	{
		// Fixed mode uses one button under the bottom-right container and creates nothing when
		// that container or the prefab is missing.
		if (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null ||
		    FPlayerController.Instance.myHUD.obleRoUIRoot == null || 
		    FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel == null)
		{
			return;
		}
		Transform gameUITrans	=	FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel.transform;

		Transform operatingFixModeArray		=	null;
		
		operatingFixModeArray = gameUITrans.FindChild("BtnRightDown/BtnContainer");
		
		if(operatingFixModeArray == null)
		{
			return;
		}
		
		string destObjPath	=	FDefaultValues.Instance.GetString("DefaultLaunchBtn");
		FLoadReq asstLunchBtnRes				=	FResourceMgr.CreateLoadReq(destObjPath);
		FResourceMgr.Instance.Load(asstLunchBtnRes, false);

		if( asstLunchBtnRes == null || asstLunchBtnRes.asset == null || !(asstLunchBtnRes.asset is GameObject) )
		{
			return;
		}
		
		GameObject goAssetLunchButton						=	asstLunchBtnRes.asset as GameObject;
		GameObject goBtnLunch								=	null;
		goBtnLunch			=	Instantiate(goAssetLunchButton);

		if(goBtnLunch != null)
		{
			if(weaponManager && weaponManager.currentWeapon != null && weaponManager.currentWeapon == this)
			{
				goBtnLunch.SetActive(true);
			}
			else
			{
				goBtnLunch.SetActive(false);
			}
			goBtnLunch.transform.parent		=	operatingFixModeArray;
			goBtnLunch.transform.localPosition	=	Vector3.zero;
			goBtnLunch.transform.localScale		=	new Vector3(1f,1f,1f);
			grenadeLaunchBtn					=	goBtnLunch.GetComponent<FUIWeaponLaunchBtn>();
		}
	}
	
	protected override void OnDestroy()
	{
		// The button reference is dropped before the base teardown runs.
		grenadeLaunchBtn	=	null;
		base.OnDestroy();
	}

    #endregion
}
