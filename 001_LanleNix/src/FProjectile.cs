/*
 * Runs a pooled explosive projectile: it resets on spawn, waits for a collision or its lifetime to
 * run out, explodes once, damages what is in range, reports the results through the owner's action
 * sender, and despawns after a delay. Awake picks the damage routine, either a scan of match
 * player, AI and barrel IDs in PVP or a physics sphere overlap otherwise, and an optional
 * per-target damage function. Update handles timing, and Explode runs ExplodeLogic, then
 * CalcDamage, then ProsDamage, whose collectors call TakeDmg to build result records for
 * SendSkillDataAndDesertStar. Free-move grenades also sweep their path in FixedUpdate and bounce
 * off what they meet.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class FProjectile : MonoBehaviour
{
    public float minY = -10f;
    public float explosionRadius = 2f;

    protected Transform thisTransform = null;

    public GameObject flyEffect;
    public GameObject explosionEffect;
    public float explosionForce = 0.0f;

	/// <summary>
	/// Explode sets this to lifeSpanAfterExplosion and Update counts it down to the despawn; with a
	/// zero or negative lifespan the countdown never starts, so Update does not despawn the object.
	/// </summary>
	protected float destroyTimer = 0.0f;

    /// <summary>
    /// CalcDamage sets this from AttenuationType on every explosion; TakeDmg and the chunk pass
    /// read it to decide whether falloff applies.
    /// </summary>
    protected bool IsAttenuation = false;
    public tdrStruct.SkillAttenuationType AttenuationType = tdrStruct.SkillAttenuationType.Attenuation_None;
    public float AttenuationRadius;
    public float MaxAttenuation;
    /// <summary>
    /// Width of the linear falloff band, computed by CalcDamage and read by AttenuationDamage_Line,
    /// so linear falloff depends on CalcDamage having run first.
    /// </summary>
    protected float _attenuationCalcOpt = 0;//衰减系数计算参数

    /// <summary>
    /// False until EnableColliderTimer fires; while false, FixedUpdate ignores swept hits on the
    /// owner pawn, and after it the owner can deflect the projectile too.
    /// </summary>
    private bool _isHitBySelf = false;

    private bool _isCheckFixedUpdate = false;
    /// <summary>
    /// Settle height for free-move grenades; Init sets it to -99 when no floor is found below, so
    /// the settle check in FixedUpdate then never passes.
    /// </summary>
    private float _floorPosY = 0;

    private GameObject _rangeDrawer = null;
	/// <summary>
	/// Setting a different non-null drawer despawns the old one, but setting null only drops the
	/// reference, so Explode and OnDespawned despawn it themselves before clearing.
	/// </summary>
	public GameObject RangeDrawer
	{
		set		 
		{
			if(null != value && null != _rangeDrawer && _rangeDrawer != value)
			{
				FPoolUtils.Despawn(_rangeDrawer, EPoolType.Effect);
			}
			_rangeDrawer = value;
		}
		get	{ return _rangeDrawer; }
	}

    public  MeshRenderer Renderer = null;
	/// <summary>
 	/// 爆炸效果，用来生成爆炸飘字的样式Type
 	/// </summary>
	protected DamageNumberType explodeDamageTextType = DamageNumberType.TEXT_COMMSHOT;
	[HideInInspector]
	public DamageNumberType ExploeDamageTextType
	{
		get { return explodeDamageTextType;}
		set { explodeDamageTextType = value;}
	}
	/// <summary>
 	/// 爆炸效果，用于生成飘字的大小
 	/// </summary>
	public float exploeDamageTextScale = 1f;
	
	public AudioClip[] nearSounds;
	public AudioClip[] farSounds;
	public float maxVibrateCameraPitch;
	public float minVibrateCameraPitch;
	public int vibrateCameraFrequency;
	public float vibrateCamaerFadeFactor;
	public float vibrateCameraRange;
	/// <summary>
	/// Init and OnDespawned clear this; the damage code accepts a null owner and then treats no hit
	/// pawn as the owner.
	/// </summary>
	public FPawn ownerPawn { get; set; }
	
	/// <summary>
	/// Cached in Init from the player controller instance; VibrationCamera measures distance to it.
	/// </summary>
	GameObject player = null;

    /// <summary>
    /// OnCollide reads its Length directly, so it must be at least an empty array.
    /// </summary>
    public string[] excludeColLayers;

    public bool exploded { get; protected set; }

	public float farSoundDistance = 25f;
	
	public DamageType damageType = DamageType.DAMAGETYPE_EXPLOSION;
	public int damage = 100;
	/// <summary>
	/// Multiplied by the hit direction to give the push vector passed to each pawn's TakeDamage.
	/// </summary>
	public float moument = 2f;
	protected RaycastHit hit;
	
	protected float startTime = 0;
	/// <summary>
	/// Zero means no collision yet; OnCollide sets it once and Update starts the explosion delay
	/// from it.
	/// </summary>
	protected float firstCollideTime = 0;
	
	public bool bDisableRigidBodyWhenCollide = false;
	public float disableRigidBodyDelay;

	/// <summary>
	/// Init resets this to 1 on every spawn, so chunk damage (bit value 2) needs SetTargetType
	/// after each spawn.
	/// </summary>
	private int targetType;//设置能伤害角色 bit0 角色，bit1 地块。默认只伤害角色（和其他FChunk区分）。

	/// <summary>
	/// Used only by the FixedUpdate sweep; the default -1 includes every layer.
	/// </summary>
	public LayerMask collideLayers = -1;
    public float checkCollisionDelay = 0.1f;
    public float collideExplosionDelay = 0.5f;
    public float lifeSpanAfterExplosion = 2f;
    /// <summary>
    /// Neither Init nor OnDespawned resets this, so a value given to SetProjectileLifeSpan carries
    /// over to later reuses of the pooled object.
    /// </summary>
    protected float projectilelifeSpan = 10f;
	
	/// <summary>
	/// Init re-enables the previous list before fetching it again, so renderers hidden by Explode
	/// come back on reuse; on the first Awake the list is still null.
	/// </summary>
	protected Renderer[] renderers = null;
	/// <summary>
	/// Sound on flyEffect; Init enables it to match the global sound setting and Explode turns it
	/// off.
	/// </summary>
	protected AudioSource diidAudioSource = null;
	
	protected Rigidbody projRigidBody = null;
	protected Collider projCollider = null;

    //仅进入格斗模式存在的逻辑变量
    public int skillId = 0;
    public float skillPower = 0;

    public float fWidgetScale = 1;
    public float fMetalScale = 1;

    public float fPawnScale = 1;

    public float fHardScale = 0.8f;

    protected List<FPawn> targetPawnList = new List<FPawn>();
    /// <summary>
    /// Both lists are reused for each explosion: cleared when collection starts and again on
    /// despawn.
    /// </summary>
    protected List<FFracturedChunk> targetChrunkList = new List<FFracturedChunk>();

    /// <summary>
    /// Chooses the damage type that SendSkillDataAndDesertStar reports; the parallel flag wins over
    /// the howitzer flag, and OnDespawned resets neither.
    /// </summary>
    private bool isPrallelProjectile = false;
    private bool isHowitzerProjectile = false;

    [Tooltip("是否有视野阻挡")]
    public bool isVisionDisorder = false;

    /// <summary>
    /// Read once in Awake, so a pooled instance keeps the mode it was created under.
    /// </summary>
    protected bool IsFreeMovePvpMode = false;

    [Tooltip("自由模式下碰撞速度衰减")]
    public float FreeMoveVelocityReflectAttenuation = 0.44f;
    public float FreeMoveModeGrenadeExplosionDelay = 1.5f;

    protected static int PickupLayer = LayerMask.NameToLayer("PickUpItem");
    protected static int CeilingLayer = LayerMask.NameToLayer("Ceiling");
    /// <summary>
    /// Vector3.zero means no sweep is tracked; FixedUpdate skips until DelayEnableCollider records
    /// a start point in free-move mode.
    /// </summary>
    private Vector3 _prePosition = Vector3.zero;

    /// <summary>
    /// -1 or any value of 0 or less means no cap; a positive value caps the pawns hit in
    /// CollectPawnsAndDoDamage but not in DoDamage_PVP.
    /// </summary>
    protected int maxEffectPawnNum = -1;

    /// <summary>
    /// Sent with every skill result; OnDespawned resets it to 1.
    /// </summary>
    protected int repeatNum = 1;

    public int MaxEffectPawnNum { get { return maxEffectPawnNum; } set { maxEffectPawnNum = value; } }

    public int RepeatNum { get { return repeatNum; } set { repeatNum = value; } }

    //抛射物之类的跳弹属性不需要同步
    public bool IsParallelProjectile { set { isPrallelProjectile = value; } }

    public bool IsHowitzerProjectile { set { isHowitzerProjectile = value; } }

    [Tooltip("是否燃烧弹")]
    public bool isFireball = false;

    protected ImpactInfo projImpactInfo = new ImpactInfo();

    //预先绑定,在初始化的时候确认该走哪个分支,之前走这个if else if if else 会频繁执行导致不必要的耗费情况
    private Action<Vector3> ProsDamage = null;

    /// <summary>
    /// Null outside challenge mode, and TakeDmg then uses the plain damage field.
    /// </summary>
    private Func<FPawn,float> GetDmgAddByPawnFunc = null;

    /// <summary>
    /// Components are fetched and the mode is read before Init, because Init enables projCollider
    /// and runs the grenade floor probe only in free-move mode.
    /// </summary>
    protected virtual void Awake()
    {
        projRigidBody = GetComponent<Rigidbody>();
        projCollider = GetComponent<Collider>();

        IsFreeMovePvpMode = FGlobalMiscData.Instance.IsFreeMovePVP();

        Init();

        // Bullets keep the physics overlap routine even in PVP; everything else in PVP scans match
        // IDs.
        if(FGlobalMiscData.Instance.IsPVPMode() && !IsBullet()) //非战场伤害检测
        {
            ProsDamage = DoDamage_PVP;
        }
        else
        {
            ProsDamage = DoDamage;
        }

        if(FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            GetDmgAddByPawnFunc = GetDmgAddByPawn_Chlg;
        }
    }
    public void SetMaterial(Material material)
    {
        if(null != Renderer)
        {
            Renderer.material = material;
        }
    }

    protected virtual void Start()
    {
    }
	
	protected virtual void Init()
    {
		ownerPawn = null;
        // Each use starts facing world forward; Explode resets it the same way.
        transform.forward = Vector3.forward;

        if (renderers != null)
        {
            foreach (var renderer in renderers)
            {
                renderer.enabled = true;
            }
        }
		if (flyEffect != null)
        {
			flyEffect.SetActive(true);
		}
        if (projCollider != null)
        {
            projCollider.enabled = true;
        }

#region init projectile behaviour
        startTime = Time.time;
        if (FPlayerController.Instance != null)
        {
            player = FPlayerController.Instance.gameObject;
        }

		targetType = 1;
		exploded = false;
		destroyTimer = 0.0f;
        _isHitBySelf = false;

         // IsGrenade is true unless a subclass overrides it, so by default any projectile in
         // free-move mode gets the floor probe and sweep.
         if (IsGrenade() && IsFreeMovePvpMode)
        {
            //这里检测对应爆炸预设的高度：一般经过几帧爆炸点会更为落底,检测不会错太多
            _floorPosY = -99;
            _isCheckFixedUpdate = true;
            // Looks up to 5 units down for a Floor object on each use. The floor height is that
            // object's transform y plus 0.1, and it stays -99 if none is found.
            RaycastHit[] hits = Physics.RaycastAll(transform.position, Vector3.down,5f);
            if (null != hits)
            {
                for (int i = 0 ,maxCount = hits.Length;i < maxCount;++i)
                {
                    var temp = hits[i];
                    if (temp.collider.gameObject.layer == LayerMask.NameToLayer("Floor"))
                    {
                        _floorPosY = hits[i].collider.gameObject.transform.position.y + 0.1f;
                        break;
                    }
                }
            }
        }
        else
        {
            _isCheckFixedUpdate = false;
            _floorPosY = 0;
        }
		firstCollideTime = 0;
        _prePosition = Vector3.zero;
#endregion
        // Cached for DoDamage, CalcDamage and VibrationCamera, which read the position after the
        // explosion.
        thisTransform = transform;

		// The explosion effect stays hidden until Explode turns it on.
		if (explosionEffect != null)
        {
            FSystemSetting.SetEffectQualityRecursively(explosionEffect);
			explosionEffect.SetActive(false); 
		}
		renderers = GetComponentsInChildren<Renderer>();
		if (flyEffect)
        {
			diidAudioSource = flyEffect.GetComponent<AudioSource>();
			if (diidAudioSource)
            {
				if (FGlobalMiscData.IsPlaySound)
                {
					diidAudioSource.enabled = true;
				}
                else
                {
					diidAudioSource.enabled = false;
				}
			}
		}
    }

    /// <summary>
    /// 切换场景时销毁子弹，调用此函数，防止派发已经销毁的子弹Autho对象
    /// </summary>
    public void OnGameEnd(bool bPlayerWin)
    {
        // Projectiles of a human-controlled owner are kept; all others despawn after 0.01 seconds.
        if (null != ownerPawn && ownerPawn.IsHummanControlled())
        {
            return;
        }
        FPoolUtils.Despawn(gameObject,0.01f, EPoolType.Projectile);
    }

	/// <summary>
	/// Returns true in both cases; an exploded projectile is left to the despawn countdown in
	/// Update.
	/// </summary>
	public virtual bool Stop()
	{
		if (exploded)
        {
			return true;
		}
		FPoolUtils.Despawn(gameObject, EPoolType.Projectile);
		return true;
	}

	/// <summary>
	/// Values for SetTargetType: hostile hurts characters only (bit0).
	/// </summary>
	public static class TargetType
	{
		public const int TT_HOSTILE = 1;
	}

	/// <summary>
	/// A value of 3 sets both bits, so characters and chunks both take damage.
	/// </summary>
	public void SetTargetType(int type)//设置能伤害角色 bit0 角色，bit1 地块。默认只伤害角色（和其他FChunk区分）。
	{
		targetType = type;
	}

	/// <summary>
	/// 开关碰撞
	/// </summary>
	public void DelayEnableCollider(float delayTime)
	{
        // Cancels a pending enable, so an earlier, shorter delay cannot switch the collider on
        // early.
        base.CancelInvoke("EnableColliderTimer");
        projCollider.enabled = false;
        _isHitBySelf = false;
        
        // In free-move mode the delay is forced to 0.2 and startTime is reset, so with the default
        // 1.5 second grenade delay the grenade explodes about 1.5 seconds after this call once
        // firstCollideTime is set here.
        if(IsFreeMovePvpMode)
        {
            startTime = Time.time;
            firstCollideTime = Time.time;
            _prePosition = transform.position;
            delayTime = 0.2f;
        }

        // Delays under 0.01 seconds enable at once instead of through Invoke.
        if (delayTime < 0.01f)
        {
            EnableColliderTimer();
        }
        else
        {
            Invoke("EnableColliderTimer", delayTime);
        }
	}
    /// <summary>
    /// Called by name through Invoke, so renaming it stops the delayed enable. In free-move mode
    /// the collider stays off, and the FixedUpdate sweep detects hits instead.
    /// </summary>
    public void EnableColliderTimer()
    {
        if(!IsFreeMovePvpMode)
        {
            projCollider.enabled = true;
        }
        _isHitBySelf = true;
    }
	
	public virtual void AutoExplode()
    {
		Explode();
	}

	public virtual void SetSpeed(Vector3 speed)
	{
		rigidbody.velocity = speed;
	}

    protected virtual bool IsRocket()
    {
        return false;
    }

    protected virtual bool IsGrenade()
    {
        // True in this class, so the base projectile follows the grenade paths in Init, OnCollide,
        // FixedUpdate and Update.
        return true;
    }

    protected virtual bool IsBullet()
    {
        return false;
    }
	
	/// <summary>
	/// The exploded flag keeps this to one run; repeated collisions, timers or Stop calls return at
	/// once.
	/// </summary>
	public virtual void Explode()
	{
		if (exploded)
        {
			return;
		}
        if(null != RangeDrawer)
        {
            FPoolUtils.Despawn(RangeDrawer, EPoolType.Effect);
            RangeDrawer = null;
        }

        // Listeners receive this event while exploded is still false.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PROJECTILE_EXPLODE, this ,null);
        // The sleep is scheduled through Invoke, so CalcDamage below still reads the live
        // velocity.
        DisableRigidBody(false);
        transform.forward = Vector3.forward;
		
        exploded  = true;
		destroyTimer = lifeSpanAfterExplosion;
		// When the root object has its own renderer, only it and flyEffect are hidden; otherwise
		// every cached child renderer is turned off.
		if (renderer != null)
        {
			renderer.enabled = false;	
			if (flyEffect != null)
            {
				flyEffect.SetActive(false);
			}
		}
        else if (renderers != null)
        {
            foreach (var renderer in renderers)
            {
                renderer.enabled = false;
            }
        }
		// When this object also carries a controller whose pawn closes colliders on death, all
		// colliders under that pawn are disabled.
		FController myController = GetComponent<FController>();
		if (null != myController && null != myController.MyPawn && myController.MyPawn.isCloseColliderWhenDied)
        {
			/*影子体死亡*/
			Collider[] cols = myController.MyPawn.GetComponentsInChildren<Collider>();
			for (int i=0;i<cols.Length;++i)
            {
				cols[i].enabled = false;
			}
		}
        if (diidAudioSource != null)
        {
            diidAudioSource.enabled = false;
        }
        // The fixed distance of 10 is below the default farSoundDistance of 25, so near sounds are
        // picked unless that field is set to 10 or less.
        PlaySound(10.0f);
		if (explosionEffect != null)
        {
            explosionEffect.SetActive(true);
		}
        if (projCollider != null)
        {
            projCollider.enabled = false;
        }

        // Runs after the projectile's own collider is disabled, so the sphere overlap in DoDamage
        // does not return it.
        ExplodeLogic();
	}

	/// <summary>
	/// 抽离Explode的爆炸子弹击中时的 逻辑部分
	/// </summary>
	protected virtual void ExplodeLogic()
	{
        // In PVP, projectiles owned by a remote pawn skip damage unless the radar optimisation
        // flag is set; camera shake runs either way.
        if (FGlobalMiscData.Instance.IsPVPMode()
            && null != ownerPawn && !ownerPawn.IsLocallyControlled()
            && !FPVPManger.DISABLE_RADAR_MAP_OPTIMIZE)
        {
			/*非本人控制的对象 不需要进入 具体的伤敌桥段*/
		}
        else
        {
            CalcDamage();
        }

		VibrationCamera();
	}
    /// <summary>
    /// Adjusts damage and explosionRadius for owner and buff effects, sets up falloff, gets a hit
    /// direction and runs the chosen damage routine.
    /// </summary>
    private void CalcDamage()
    {
        IsAttenuation = !(AttenuationType == tdrStruct.SkillAttenuationType.Attenuation_None);
        int baseDamage = damage;
        float baseExplosionRadius = explosionRadius;

        if (ownerPawn != null && ownerPawn is FVehicle && !(ownerPawn is FPlayerVehicle))
        { //由于载具ai不是通过技能id释放普通攻击，故需要手动计算载具技能的damage
            // Damage and explosionRadius are fields, so each explosion multiplies or adds to them
            // in place. Their earlier values are restored once the damage pass ends.
            damage = damage * ownerPawn.level;
        }

        //监获buff技能伤害加成万分比fReleasePercent
        //1为冲击炸开1001                          2为地雷炸开1002
        int nBuffRelativeReleaseTime = 1;
        // Only these two skill IDs read buffs on the owner; nBuffRelativeReleaseTime must come
        // back as 1 for a buff to apply.
        if (skillId == 1001 || skillId == 1002)
        {
            int nSubType = -1;
            if (skillId == 1001)
            {
                nSubType = (int)BuffSubType.BUFF_M88cd_RPG; //快速填装 
            }
            else if (skillId == 1002)
            {
                nSubType = (int)BuffSubType.BUFF_APScpit_SpecAmmo; //改善火药
            }

            var buff = FBuffMgr.Instance.GetBuffBySubType(nSubType, ownerPawn, out nBuffRelativeReleaseTime);
            if (nBuffRelativeReleaseTime == 1 && null != buff)
            {
                if (buff.DeltaValueType == ValueType.VALUE_TYPE_RATIO)
                {
                    // Ratio example: damage 200 and DeltaValue 0.25 give floor(250) = 250; flat
                    // example: 200 plus 15.5 gives floor(215.5) = 215.
                    damage = Mathf.FloorToInt(damage * (1 + buff.DeltaValue));
                }
                else
                {
                    damage = Mathf.FloorToInt(damage + buff.DeltaValue);
                }

            }

            //监获buff爆炸半径加成
            //25为改善弹药
            buff = FBuffMgr.Instance.GetBuffBySubType((int)BuffSubType.BUFF_MostImprEXPLO_SpecAmmo, ownerPawn, out nBuffRelativeReleaseTime);
            if (nBuffRelativeReleaseTime == 1 && null != buff)
            {
                if (buff.DeltaValueType == ValueType.VALUE_TYPE_RATIO)
                {
                    explosionRadius *= (1 + buff.DeltaValue);
                }
                else
                {
                    explosionRadius += buff.DeltaValue;
                }
            }
        }

        if (AttenuationType == tdrStruct.SkillAttenuationType.Attenuation_Linear)
        {
            // Example: explosionRadius 5, AttenuationRadius 2 and MaxAttenuation 0.4 give 3 / 0.6
            // = 5; a target at the explosion edge then keeps exactly 0.4 of the damage.
            _attenuationCalcOpt = ((explosionRadius - AttenuationRadius) / (1 - MaxAttenuation));
        }

        Vector3 hitDir;
        if (projRigidBody != null)
        {
            // A stationary body gives a zero direction and so no push.
            hitDir = projRigidBody.velocity.normalized;//还原碰撞的方向防止汽油弹方向不正确
        }
        else
        {
            FDebug.Log("projectile " + this + " rigidbody is none!");
            if (ownerPawn != null)
            {
                hitDir = (thisTransform.position - ownerPawn.transform.position).normalized;//自由模式下取方向是不对的
            }
            else
            {
                // With no rigidbody and no owner, pawns are hit with no push.
                hitDir = Vector3.zero;
            }

        }
        ProsDamage(hitDir);
        // The base values come back after the pass, so buff and level changes never pile up across
        // explosions or pooled reuse.
        damage = baseDamage;
        explosionRadius = baseExplosionRadius;
    }

    /// <summary>
    /// Collects everything inside explosionRadius once, then damages pawns, then chunks, then
    /// pushes rigidbodies, all from the same collider array.
    /// </summary>
    private void DoDamage(Vector3 hitDir)
    {
        Vector3 explosionPosition = thisTransform.position; 
        Collider[] col = Physics.OverlapSphere(explosionPosition, explosionRadius);
        if (col != null)
        {
            CollectPawnsAndDoDamage(ref col, hit.point, hitDir, ref explosionPosition);
            CollectChunksAndDoDamage(ref col, hit.point, ref explosionPosition);
            CollectAddAddExplosionForce(ref col, ref explosionPosition);
        }
    }

    /// <summary>
    /// Adds a living, enemy, active pawn that is not the owner and is not blocked by IsAffected,
    /// measuring to its transform position; its hit area is always recorded as the chest.
    /// </summary>
    private void AddPVPPawn(ushort playerID,Vector3 explosionPosition)
    {
        FPawn pawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(playerID);
        if (pawn != null && !pawn.isDead && pawn != ownerPawn)
        {
            if (pawn.controller != null && !pawn.controller.gameObject.activeSelf)
            {
                return;
            }
            if (!FPawn.IsSameTeam(ownerPawn, pawn))
            {
                if (IsAffected(pawn, ref explosionPosition))//判断玩家与目标间有没有 阻挡物
                {
                    // The Contains check runs first, so a pawn reached through several ID lists is
                    // checked and added once.
                    if (!targetPawnList.Contains(pawn))
                    {
                        Vector3 pawnPosition = pawn.transform.position;
                        if (Vector3.Distance(explosionPosition, pawnPosition) > explosionRadius)
                        {
                            return;
                        }
                        targetPawnList.Add(pawn);
                        pawn.exploreDamageHitBodyType = PawnBodyType.PAWN_BODY_CHEST;
                        pawn.exploreDamageHitPosition = pawnPosition;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds targets by ID from the match lists instead of physics, so pawns without colliders in
    /// range can still be hit.
    /// </summary>
    private void DoDamage_PVP(Vector3 hitDir)
    {
        Vector3 explosionPosition = thisTransform.position;
        targetPawnList.Clear();

        FMatchMsgDispatcher matchMsgDispathcer = FGameManager.Instance.MatchMsgDispatcher;
        ushort[] playerIDs = matchMsgDispathcer.PlayerIDList;
        if (playerIDs != null) for (int i = 0, count = playerIDs.Length; i < count; i++) AddPVPPawn(playerIDs[i], explosionPosition);

        List<ushort> aiIDs = matchMsgDispathcer.AIManager.AIIDList;
        if (aiIDs != null) for (int i = 0, count = aiIDs.Count; i < count; i++) AddPVPPawn(aiIDs[i], explosionPosition);

        //施加伤害
        Dictionary<int, FBarrelPawn> barrelPawns = FMatchMapMgr.Instance.GetBarrelMapping();
        // Barrel keys are cast to ushort to share the player lookup; the cast keeps only the low
        // 16 bits of a key.
        foreach (KeyValuePair<int, FBarrelPawn> kp in barrelPawns)
        {
            AddPVPPawn((ushort)kp.Key, explosionPosition);
        }

        Vector3 mount = hitDir * moument;
        List<protocol.CSMatchSkillResultData> skillData = new List<protocol.CSMatchSkillResultData>();
        for (int i = 0; i < targetPawnList.Count; i++)
        {
            FPawn pawn = targetPawnList[i];
            if (pawn == null)
                continue;
            // The PVP path passes a zero hit point; each pawn's recorded position is used for
            // falloff and reporting.
            TakeDmg(pawn, skillData, Vector3.zero, mount, ref explosionPosition);
            if (isFireball)
            {
                if (pawn.controller is FPlayerController)
                    FPlayerController.Instance.ShowLavaTips();
            }
        }

        SendSkillDataAndDesertStar(skillData);
    }

    protected virtual void VibrationCamera()
    {
        if (player != null)
        {
            // Example: with vibrateCameraRange 15, a player 12 units away feels the shake and one
            // 16 units away does not.
            if ((player.transform.position - thisTransform.position).magnitude <= vibrateCameraRange)
            {
                FPlayerController cc = player.GetComponentInChildren<FPlayerController>();
                if (cc != null)
                {
                    cc.ViberateCamera(maxVibrateCameraPitch,
                                minVibrateCameraPitch,
                                vibrateCameraFrequency,
                                vibrateCamaerFadeFactor,
                                vibrateCameraRange);
                }
            }
        }

    }
	
    /// <summary>
    /// Skips kinematic bodies and the projectile's own body, and an explosionForce of 0 or less
    /// pushes nothing; the 3.0 modifier lifts the force point below each body.
    /// </summary>
    protected virtual void CollectAddAddExplosionForce(ref Collider[] col,ref Vector3 explosionPosition)
    {
        for (int i = 0; i < col.Length; ++i)
        {
            Rigidbody rb = col[i].gameObject.rigidbody;
            if (rb != null && !rb.isKinematic)
            {
                if (explosionForce > 0.0f && rb != projRigidBody)
                {
                    rb.AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 3.0F);
                }
            }
        }
    }

    /// <summary>
    /// The first pass gathers unique, living enemy pawns, resolving damage parts to their owner;
    /// the second pass applies line of sight and the cap before damage.
    /// </summary>
    protected virtual void CollectPawnsAndDoDamage(ref Collider[] col, Vector3 hitPoint, Vector3 dir,ref Vector3 explosionPosition)
    {

        if (col != null)
        {
            if (this.targetPawnList == null) return;

            targetPawnList.Clear();
            for (int i = 0; i < col.Length; ++i)
            {

                // A collider on the pawn itself counts as the main body; only damage parts give
                // their own body type.
                PawnBodyType colliderBodyType = PawnBodyType.PAWN_BODY_CHRUNK;

                FPawn pawn = col[i].gameObject.GetComponent<FPawn>();
                if(pawn == null)
                {
                    FDamagePart damagePart = col[i].gameObject.GetComponent<FDamagePart>();
                    if (damagePart != null)
                    {
                        pawn = damagePart.GetOwnerPawn();
                        colliderBodyType = damagePart.bodyType;
                    }
                }

                if (pawn != null && 
                    !pawn.isDead && 
                    pawn != ownerPawn &&
                    !FPawn.IsSameTeam(ownerPawn, pawn) && 
                    !this.targetPawnList.Contains(pawn))
                {
                    this.targetPawnList.Add(pawn);
                    pawn.exploreDamageHitBodyType  = colliderBodyType;
                    // The nearest point on the collider bounds is what falloff distance and the
                    // reported position use later.
                    pawn.exploreDamageHitPosition = col[i].ClosestPointOnBounds(explosionPosition);
                }
            }
			
            Vector3 mount = dir * moument;
            List<protocol.CSMatchSkillResultData> skillData = new List<protocol.CSMatchSkillResultData>();
            var currCount = 0;
            for (int i = 0; i < this.targetPawnList.Count; ++i)
            {
                FPawn pawn = this.targetPawnList[i];
                if (pawn == null)
                    continue;
                if (!FPawn.IsSameTeam(ownerPawn, pawn) && IsAffected(pawn, ref explosionPosition))//判断玩家与目标间有没有 阻挡物
                {
                    currCount++;
                    // Example: with a cap of 2 and three unblocked pawns, the third ends the loop;
                    // pawns blocked by IsAffected do not count toward the cap.
                    if(maxEffectPawnNum > 0 && currCount > maxEffectPawnNum){
                        break;
                    }
                    this.TakeDmg(pawn, skillData, hitPoint, mount,ref explosionPosition);
                    if (isFireball)
                    {
                        if (pawn.controller is FPlayerController)
                            FPlayerController.Instance.ShowLavaTips();
                    }
                }
            }
            
            SendSkillDataAndDesertStar(skillData);
        }
    }
    /// <summary>
    /// Sends nothing for an empty list, or when the owner, controller or sender is missing; the
    /// DesertStar calls run only after a send.
    /// </summary>
    protected virtual void SendSkillDataAndDesertStar(List<protocol.CSMatchSkillResultData> skillData)
    {
        if (skillData.Count > 0)
        {
            if (null != ownerPawn && null != ownerPawn.controller && null != ownerPawn.controller.actionSender)
            {
                if (isPrallelProjectile)
                {
                    ownerPawn.controller.actionSender.SendSkillResult(skillId, protocol.CSDamageType.E_CSDAMAGE_PARALLEL_BULLET, skillData, transform.position, repeatNum);
                }
                else if (isHowitzerProjectile)
                {
                    ownerPawn.controller.actionSender.SendSkillResult(skillId, protocol.CSDamageType.E_CSDAMAGE_ARTILLERY, skillData, transform.position, repeatNum);
                }
                else
                {
                    ownerPawn.controller.actionSender.SendSkillResult(skillId, (protocol.CSDamageType)damageType, skillData, transform.position, repeatNum);
                }

                //将子弹命中数据送给沙漠之星埋点用
                if (ownerPawn.IsPlayerControlledPawn())
                {
                    FGameManager.Instance.DesertStar.OnPlayerMakeSkillDmg(IsRocket(), IsGrenade(), skillData);
                }
                else if (ownerPawn.IsBot() || ownerPawn.IsSimController())
                {
                    FGameManager.Instance.DesertStar.OnMonsterMakeSkillDmg(skillData, ownerPawn.IsBoss());
                }
                else if (ownerPawn.IsHireFriendLans())
                {
                    FGameManager.Instance.DesertStar.OnFriendMakeSkillDmg(skillData);
                }

                // These two skill IDs also report their damage through the DesertStar
                // charge-explosion hook.
                if (skillId == 103018 || skillId == 103017)
                {
                    if (FGameManager.Instance.DesertStar)
                    {
                        FGameManager.Instance.DesertStar.OnWeaponXSChargeExplosionDamage(skillData);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Applies only to these two skills hitting a bot while the owner is the local player's pawn;
    /// any other case returns the plain damage.
    /// </summary>
    private float GetDmgAddByPawn_Chlg(FPawn targetPawn)
    {
        if ((skillId == 1001 || skillId == 1002) && targetPawn is FBotPawn && ownerPawn == FPlayerController.Instance.MyPawn)
        {
            tdrStruct.ResSkillBase res = FTableMgr.Instance.skillBaseTable.FindRecord(skillId);
            var maxDamage = skillPower * res.fPlayerSkillPercentMaxFactor;
            var damageValue = res.fPlayerSkillPercentFactor * targetPawn.maxHealth;
            // Example: maxHealth 1000 and fPlayerSkillPercentFactor 0.1 give 100; with skillPower
            // 500 and max factor 0.15 the cap is 75, so 75 plus damage is returned and 7.5 is
            // reported as the percentage.
            if (res.fPlayerSkillPercentMaxFactor <= 0)
            {
                return damageValue + damage;
            }
            else
            {
                var isMaxDamage = damageValue > maxDamage;
                var calculateDamage = isMaxDamage ? maxDamage : damageValue;
                var scaleDamage = 0f;
                if (targetPawn.maxHealth > 0)
                {
                    scaleDamage = calculateDamage * 100 / targetPawn.maxHealth;
                }

                if (IsGrenade())
                {
                    FGameManager.Instance.DesertStar.OnNewChlgGrenadeTakeDamage((int)calculateDamage, scaleDamage);
                }
                else if (IsRocket())
                {
                    FGameManager.Instance.DesertStar.OnNewChlgRocketTakeDamage((int)calculateDamage, scaleDamage);
                }

                return calculateDamage + damage;
            }
        }
        return damage;
    }
    /// <summary>
    /// Works out the final damage for one pawn, applies it, then adds a result record for the
    /// server with target id, damage dealt, kill flag and position.
    /// </summary>
    protected void TakeDmg(FPawn pawn, List<protocol.CSMatchSkillResultData> skillData, Vector3 hitPoint, Vector3 moumentVec, ref Vector3 explosionPosition)
    {
        float tdr_damage = 0.0f;


        if(null != GetDmgAddByPawnFunc)
        {
            tdr_damage = GetDmgAddByPawnFunc(pawn);
        }
        else
        {
            tdr_damage = damage;
        }

        // Vehicles use fMetalScale, hard body parts fHardScale and everything else fPawnScale; for
        // example, 300 on a hard part with 0.8 gives 240.
        if (pawn is FVehicle)
        {
            tdr_damage = GetProjectHurtInfo(PawnBodyType.PAWN_BODY_WIDGET, true) * tdr_damage;
        }
        else if (pawn.exploreDamageHitBodyType == PawnBodyType.PAWN_BODY_HARD)
        {
            tdr_damage = GetProjectHurtInfo(PawnBodyType.PAWN_BODY_HARD) * tdr_damage;
        }
        else
        {
            tdr_damage = GetProjectHurtInfo(PawnBodyType.PAWN_BODY_CHRUNK) * tdr_damage;
        }

        Vector3 explosionPosi = pawn.exploreDamageHitPosition;
        //如果是渐变类型测判断技能影响对象是否在一可生效范围内
        int realDamage = Mathf.RoundToInt((IsAttenuation && pawn.IsAttenuationExplosionByDistance() ? GetAttenuationDmg(tdr_damage, explosionPosi, ref explosionPosition) : tdr_damage));

        //监获buff技能伤害减免百分比BUFF_BULLET_BARBWIRE
        //1为冲击炸开1001                          2为地雷炸开1002
        int nBuffRelativeReleaseTime = 1;
        if (skillId == 1001 || skillId == 1002)
        {
            // This reduction buff is looked up on the target, not the owner; ratio 0.3 turns 240
            // into floor(168) = 168.
            var buff = FBuffMgr.Instance.GetBuffBySubType((int)BuffSubType.BUFF_BULLET_BARBWIRE, pawn, out nBuffRelativeReleaseTime);
            if (nBuffRelativeReleaseTime == 1 && null != buff)
            {
                if (buff.DeltaValueType == ValueType.VALUE_TYPE_RATIO)
                {
                    realDamage = Mathf.FloorToInt(realDamage * (1 - buff.DeltaValue));
                }
                else
                {
                    realDamage = Mathf.FloorToInt(realDamage - buff.DeltaValue);
                }
            }
        }

        // Captured before TakeDamage, so the kill flag compares the state before the hit with the
        // damage dealt.
        bool isPawnDeadBefore = pawn.isDead;
        int healthBeforeHit = pawn.Health;

        //计算完最终受击伤害后再设置爆炸后飘字类型及大小
        pawn.ExploeDamageTextType = ExploeDamageTextType;
        pawn.ExploeDamageTextScale = exploeDamageTextScale;
        pawn.TakeDamage(realDamage, ownerPawn, hitPoint, moumentVec,
            damageType, 0.0f);

        protocol.CSMatchSkillResultData guid = new protocol.CSMatchSkillResultData();

        guid.iTargetId = pawn.GetID();
        // A pawn that was already dead reports zero damage and can never be flagged as killed.
        if (isPawnDeadBefore)
        {
            guid.iDamage = 0;
        }
        else
        {
            guid.iDamage = pawn.GetFinalDamage(realDamage, DamageType.DAMAGETYPE_EXPLOSION, null, 0f);
        }
        if (FGlobalMiscData.Instance.IsStandalonePVEMode())
        {
            guid.bKilled = pawn.isDead ? (byte)1 : (byte)0;
        }
        else
        {
            //服务器广播的玩家血量 没有经过 FPawn 的 damageReduce 状态影响,直接广播血量会造成 显示差异
            //玩家击杀玩家或者怪物 都需要广播给服务器 同时 显示经过 damageReduce 状态影响的血量
            guid.bKilled = !isPawnDeadBefore && guid.iDamage >= healthBeforeHit ? (byte)1 : (byte)0;
        }

        Utility.ToProtoPos(guid.stPosition, explosionPosi);
        skillData.Add(guid);
    }

    protected virtual void CollectChunksAndDoDamage(ref Collider[] col, Vector3 hitPoint, ref Vector3 explosionPosition)
    {
        // Runs only when bit value 2 of targetType is set.
        if ((targetType & 2) != 0 && col != null)
        {
            if (this.targetChrunkList == null) return;

            targetChrunkList.Clear();
            for (int i = 0; i < col.Length; ++i)
            {
                FFracturedChunk chunk = col[i].gameObject.GetComponent<FFracturedChunk>();
                if (chunk != null)
                {
                    if (!this.targetChrunkList.Contains(chunk))
                    {
                        this.targetChrunkList.Add(chunk);
                    }
                }
            }

            if (FGlobalMiscData.Instance.IsTeamGame())
            {
                // In team games only ownerless or human-controlled projectiles damage chunks.
                if (ownerPawn == null || ownerPawn.IsHummanControlled())
                {
                    if (targetChrunkList.Count > 0)
                    {
                        // The damage is split evenly with integer division: 100 over 3 chunks
                        // gives 33 each.
                        int _damage = damage / targetChrunkList.Count;
                        for (int i = 0; i < targetChrunkList.Count; ++i)
                        {
                            // Each chunk's falloff is applied to the same share, so with a 100
                            // share and factors 0.5 and 0.5, each chunk gets 50.
                            int _chunkDamage = IsAttenuation ? Mathf.RoundToInt(GetAttenuationDmg(_damage, this.targetChrunkList[i].transform.position, ref explosionPosition)) : _damage;
                            targetChrunkList[i].TakeDamage(ownerPawn, _chunkDamage, hitPoint);
                        }
                    }
                }
            }
            else
            {
                if (targetChrunkList.Count > 0)
                {
                    // Scaled by fWidgetScale before splitting, then rounded: 100 times 1, divided
                    // by 3, rounds to 33.
                    int _damage = Mathf.RoundToInt(GetProjectHurtInfo(PawnBodyType.PAWN_BODY_WIDGET) * damage / targetChrunkList.Count);
                    for (int i = 0; i < targetChrunkList.Count; ++i)
                    {
                        int _chunkDamage = IsAttenuation ? Mathf.RoundToInt(GetAttenuationDmg(_damage, this.targetChrunkList[i].transform.position, ref explosionPosition)) : _damage;
                        targetChrunkList[i].TakeDamage(ownerPawn, _chunkDamage, hitPoint);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Attenuation_None and any other type return the damage unchanged.
    /// </summary>
    protected float GetAttenuationDmg(float damage, Vector3 exploreDamageHitPosition,ref Vector3 explosionPosition)
    {
        float result = damage;
        switch (AttenuationType)
        {
            case tdrStruct.SkillAttenuationType.Attenuation_Linear:
                result = AttenuationDamage_Line(damage, exploreDamageHitPosition, ref explosionPosition);
                break;
            case tdrStruct.SkillAttenuationType.Attenuation_Percent:
                result = AttenuationDamage_Percentage(damage, exploreDamageHitPosition,ref explosionPosition);
                break;
        }
        return result;
    }

    /// <summary>
    /// Body types outside these three cases use a factor of 1.
    /// </summary>
    protected virtual float GetProjectHurtInfo(PawnBodyType pos, bool isvech = false)
    {
        float ret = 1;
        switch (pos)
        {
            case PawnBodyType.PAWN_BODY_WIDGET:
                if (isvech)
                {
                    ret = fMetalScale;
                }
                else
                {
                    ret = fWidgetScale;
                }
                break;
            case PawnBodyType.PAWN_BODY_CHRUNK:
                ret = fPawnScale;
                break;
            case PawnBodyType.PAWN_BODY_HARD:
                ret = fHardScale;
                break;
            default:
                break;
        }
        return ret;
    }

	/// <summary>
	/// Ignores own damage parts and excluded layers first; an ignored collision neither stops
	/// rotation nor starts the explosion timer.
	/// </summary>
	protected virtual void OnCollide(Collision c)
    {
        var damagePart = c.gameObject.GetComponent<FDamagePart>();
        if (null != damagePart && damagePart.GetOwnerPawn() == ownerPawn)
        {//mesh的碰撞且是自己人 不进行碰撞处理
            return;
        }

        for (int i = 0; i < this.excludeColLayers.Length; ++i)
        {
            if (c.gameObject.layer == LayerMask.NameToLayer(this.excludeColLayers[i]))
            {
                return;
            }
        }

        if (this.bDisableRigidBodyWhenCollide && c.gameObject.layer == LayerMask.NameToLayer("Floor"))
        {
            this.DisableRigidBody(false);
        }

        if(IsGrenade() && !IsFreeMovePvpMode)
        {
            FAutoRotate tempRotate = GetComponent<FAutoRotate>();
            if (null != tempRotate)
            {
                tempRotate.enabled = false;
            }
        }

        // Set only on the first counted collision, so later Stay or Exit events do not push the
        // explosion back.
        if (firstCollideTime <= 0)
            firstCollideTime = Time.time;
    }
    /// <summary>
    /// 分段函数1：先计算目标和爆炸中心距离小于指定范围，返回设定的伤害，否则默认进入渐变区相应属性状态返回，渐变系数按照外面需求自定义
    /// </summary>
    /// <param name="damage">基础伤害值</param>
    /// <param name="targetPosition">技能命中对象位置</param>
    /// <returns></returns>
    protected float AttenuationDamage_Line(float damage, Vector3 targetPosition ,ref Vector3 explosionPosition)
    {
        // Full damage inside AttenuationRadius; outside it, using the earlier example band of 5, a
        // target 4.5 away gets 1 - 2.5 / 5 = 0.5 of the damage, kept within 0 to 1 by Clamp01.
        float distance = Vector3.Distance(targetPosition, explosionPosition);
        if (distance < AttenuationRadius)
        {
            return damage;
        }

        return Mathf.Clamp01(1 - ((distance - AttenuationRadius) / _attenuationCalcOpt)) * damage;
    }

    /// <summary>
    /// 分段函数2：给定系数衰减
    /// </summary>
    /// <param name="damage">基础伤害值</param>
    /// <param name="targetPosition">技能命中对象位置</param>
    /// <returns></returns>
    protected float AttenuationDamage_Percentage(float damage, Vector3 targetPosition, ref Vector3 explosionPosition)
    {
        // Outside AttenuationRadius the damage drops to a flat share: MaxAttenuation 0.4 on 200
        // gives 80, however far the target is.
        float distance = Vector3.Distance(targetPosition, explosionPosition);
        if (distance < AttenuationRadius)
        {
            return damage;
        }

        return MaxAttenuation * damage;
    }

    private void EnableRigidBody()
    {
        if (projRigidBody != null)
        {
            projRigidBody.WakeUp();
        }
    }
	
    /// <summary>
    /// Called by name through Invoke, so its name must match the string in DisableRigidBody.
    /// </summary>
    private void DoDisableRigidBody()
    {
        projRigidBody.Sleep();
    }
    protected void DisableRigidBody(bool immediately = false)
    {
        if (projRigidBody != null)
        {
            if (immediately)
            {
                DoDisableRigidBody();
            }
            else
            {
                Invoke("DoDisableRigidBody", disableRigidBodyDelay);
            }
        }
    }
    /// <summary>
    /// Random.Range with integers excludes the upper bound, so an empty array gives index 0, the
    /// bounds check fails, and nothing plays.
    /// </summary>
    public void PlaySound(float distance)
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return;
        }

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

    //直接调用此函数设置子弹时限
    public void SetProjectileLifeSpan(float value)
    {
        projectilelifeSpan = value;
    }
    /// <summary>
    /// Sweeps from the last stored position to the current one, plus 0.1, against collideLayers, so
    /// fast free-move grenades cannot pass through thin geometry between physics steps.
    /// </summary>
    virtual protected void FixedUpdate(){
        if(!IsFreeMovePvpMode && !IsGrenade()){
            return;
        }

        if(exploded || _prePosition == Vector3.zero || null == projRigidBody || !_isCheckFixedUpdate)
        {
            return;
        }
        
        Vector3 direction = transform.position - _prePosition;
        RaycastHit[] hits = Physics.RaycastAll(_prePosition, direction.normalized,direction.magnitude + 0.1f, collideLayers);
        if(null == hits || hits.Length == 0)
        {
            _prePosition = transform.position;
            return;
        }
        var count = hits.Length;
        for(var i = 0;i < count;++i)
        {
            var hit = hits[i];
            var collider = hit.collider;
            if(collider == this.collider)
            {
                continue;
            }
            var layer = collider.gameObject.layer;
            // A pickup or ceiling hit is passed through only when it is the last entry; otherwise
            // the loop goes on to the next hit.
            if(layer == PickupLayer || layer == CeilingLayer)
            {
                if(i == count - 1)
                {
                    //最后一个 是掉落物 可以穿过
                    _prePosition = transform.position;
                    return;
                }
            }
            else
            {
                if(!_isHitBySelf)
                {
                    FPawn pawn = collider.gameObject.GetComponent<FPawn>();
                    if (pawn == null)
                    {
                        FDamagePart damagePart = collider.gameObject.GetComponent<FDamagePart>();
                        if (damagePart != null)
                        {
                            pawn = damagePart.GetOwnerPawn();
                        }
                    }
                    if(pawn == null)
                    {//炸中角色texture获得脚本
                        FController control = collider.gameObject.GetComponent<FController>();
                        if(null != control)
                        {
                            pawn = control.MyPawn;
                        }
                    }
                    if(pawn == ownerPawn)
                    {
                        continue;
                    }
                }
                // Rewinds to the last position before the hit and reflects the velocity; for
                // example (0, -10, 0) off an upward normal becomes (0, 10, 0) times 0.44, which is
                // (0, 4.4, 0).
                transform.position = _prePosition;
                projRigidBody.velocity = Vector3.Reflect(projRigidBody.velocity,hit.normal) * FreeMoveVelocityReflectAttenuation;

                // A squared speed under 0.2, about 0.45 units per second, below the floor height
                // counts as stuck: the real collider comes back on and sweeping stops so normal
                // collisions take over.
                if(transform.position.y < _floorPosY && projRigidBody.velocity.sqrMagnitude < 0.2f)
                {//手雷自由模式下被卡住会横着爆炸，在这里做一次检测
                    projCollider.enabled = true;
                    _isCheckFixedUpdate = false;
                    FAutoRotate tempRotate = GetComponent<FAutoRotate>();
                    if (null != tempRotate)
                    {
                        tempRotate.enabled = false;
                    }
                }
                break;
            }
        }
    }
	protected virtual void Update()
    {
		if (exploded && destroyTimer > 0.0f)
        {
			destroyTimer -= Time.deltaTime;
			if (destroyTimer <= 0.0f)
            {
				FPoolUtils.Despawn(gameObject, EPoolType.Projectile);
			}
		}
        if (!exploded && firstCollideTime > 0f)
        {

            //自由模式下,手雷受到碰撞需要更长的一段爆炸延迟
            if(IsGrenade() && IsFreeMovePvpMode)
            {
                // Free-move grenades measure from startTime, which DelayEnableCollider resets, not
                // from firstCollideTime.
                if(Time.time - startTime > FreeMoveModeGrenadeExplosionDelay)
                {
                    FAutoRotate tempRotate = GetComponent<FAutoRotate>();
                    if (null != tempRotate)
                    {
                        tempRotate.enabled = false;
                    }
                    Explode();
                }

            }
            else if (Time.time > firstCollideTime + collideExplosionDelay)
            {
                Explode();
            }
        }
        // This lifetime check runs whether or not a collision happened, so every projectile
        // explodes once projectilelifeSpan has passed.
        if (!exploded && Time.time - startTime > projectilelifeSpan)
        {
            Explode();
        }
	}

	/// <summary>
	/// Enter, Stay and Exit all go to OnCollide, so even a resting contact starts the timer;
	/// nothing runs after the explosion.
	/// </summary>
	protected virtual void OnCollisionEnter(Collision c)
    {
        if (exploded)
        {
            return;
        }
        OnCollide(c);
	}

    protected virtual void OnCollisionStay(Collision c)
    {
        if (exploded)
        {
            return;
        }
        OnCollide(c);
    }

	protected virtual void OnCollisionExit(Collision c)
    {
        if (exploded)
        {
            return;
        }
        OnCollide(c);
	}

    /// <summary>
    /// The rigidbody is woken before Init, which restarts the timers and the grenade floor probe.
    /// </summary>
    protected virtual void OnSpawned()
    {
        EnableRigidBody();
        // Awake also calls Init, so first use and pooled reuse share one reset path, floor height
        // probe included.
        Init();
    }

    protected virtual void OnDespawned()
    {
        // Cancels any pending collider enable or delayed sleep before the immediate sleep below,
        // so they cannot fire on a pooled object.
        CancelInvoke();
        StopAllCoroutines();
		DisableRigidBody(true);
        if(null != RangeDrawer)
        {
            FPoolUtils.Despawn(RangeDrawer, EPoolType.Effect);
            RangeDrawer = null;
        }

        this.skillId = 0;
        this.skillPower = 0;
        ownerPawn = null;
        repeatNum = 1;
        targetPawnList.Clear();
        targetChrunkList.Clear();
    }
    /// <summary>
    /// Writes five tuning values as string attributes on the given element.
    /// </summary>
    public virtual void SerializeToXml(XmlDocument doc, XmlElement parent)
    {
        parent.SetAttribute("explosionRadius", explosionRadius.ToString());
        parent.SetAttribute("explosionForce", explosionForce.ToString());
        parent.SetAttribute("damage", damage.ToString());
        parent.SetAttribute("attenuationRadius", AttenuationRadius.ToString());
        parent.SetAttribute("maxAttenuation", MaxAttenuation.ToString());
    }

	public void SetVisionDisorder(bool state)
    {
		isVisionDisorder = state;
	}

    /// <summary>
    /// With line of sight off, every collected target counts; otherwise the first object on the
    /// line to the pawn's bounds centre must resolve to that same pawn within explosionRadius, and
    /// a clear line also counts.
    /// </summary>
    protected virtual bool IsAffected(FPawn pawn, ref Vector3 espPos)
    {
        if (!isVisionDisorder) return true;

        RaycastHit hit;
        if (Physics.Linecast(espPos, pawn.GetBoundCenter(), out hit))
        {
            if (hit.distance > explosionRadius)
            {
                return false;
            }
            FPawn hitPawn = GetTargetPawn(hit.transform.gameObject);
            return hitPawn == pawn;
        }

        return true;
    }

    protected virtual FPawn GetTargetPawn(GameObject go)
    {
        FPawn fpawn = go.GetComponent<FPawn>();
        if(null == fpawn)
        {
            FDamagePart part = go.GetComponent<FDamagePart>();
            if (null != part)
            {
                fpawn = part.GetOwnerPawn();
            }
        }

        if(null == fpawn && FGlobalMiscData.Instance.isFreeMoveMode)
        {
            FController control = go.GetComponent<FController>();
            if(null != control)
            {
                fpawn = control.MyPawn;
            }
        }

        if (null != fpawn && !fpawn.isDead && fpawn != ownerPawn)
        {
            // A teamNum of 255 counts as hostile to every owner, and an ownerless projectile
            // treats any living pawn as a target.
            if (ownerPawn == null || fpawn.teamNum == 255 || fpawn.teamNum != ownerPawn.teamNum)
            {
                return fpawn;
            }
        }
        return null;
    }

    public virtual void RealUpdate(float dt)
    {

    }
}
