/*
 * Bot that blows up with area damage, a blast effect, smoke and camera shake. Start and OnSpawned
 * prepare the pooled instance: mesh shown, effects off, collider on and life timer reloaded from
 * LiveTime. OnDespawned restores the mesh and effects for reuse. Update counts the timer down and,
 * at zero, either calls Suicide or disappears without exploding. Suicide calls Died, reports the
 * suicide, applies MakeExplosionDamage with the inspector settings, reports the kill to tasks,
 * switches visuals and disables the collider a second later.
 */
using UnityEngine;
using protocol;

/// <summary>
/// 可爆炸pawn，包括机器人地雷、磁力吸引炸弹、主动爆炸技能炸弹、自爆技能炸弹、清道夫车队、炸弹NPC
/// </summary>
public class FExplosionPawn : FBotPawn
{
    public GameObject modelMesh;
    public GameObject explosionEffect;
    public GameObject smokeEffect;

    /// <summary>
    /// Inspector settings passed unchanged to MakeExplosionDamage in Suicide.
    /// </summary>
    public float explosionRadius = 2f;
    public int damage = 100;
    public float moument = 2f;
    public float blownUpMoument = 0.5f;
    public DamageType damageType = DamageType.DAMAGETYPE_EXPLOSION;
    public float explosionForce = 200f;
    [Tooltip("是否对同队造成伤害")]
    public bool HitSameTeam = true;
    [Tooltip("存在时间,时间到后自爆,小于0则代表不限制时间" )]
    public float LiveTime = -1f;
    [Tooltip("存在时间到后自爆还是消失")]
    public bool LiveTimeEndExplosion = true;

    //摇晃摄像机
    public float MaxVibrateCameraPitch = 25f;    // 最大振动角度 25度
    public float MinVibrateCameraPitch = 1f;     // 最小振动角度 1度
    public int VibrateCameraFrequency = 10;       // 频率（震动强度）10
    public float VibrateCamaerFadeFactor = 0.6f;  //FadeFactor   [0.5,0.7f]，数值小会晃动时间长
    public float VibrateCameraRange = 10f;       // 只对一定范围内的Player有作用
    protected BoxCollider boxCollider;

    /// <summary>
    /// Runtime countdown reloaded from LiveTime; at or below 0 no timer runs, so a negative
    /// LiveTime never expires.
    /// </summary>
    private float _liveTime;
    public GameObject[] HideOnDied;
    public GameObject[] HideOnSpawn;

    protected override void Start()
    {
        // In PVP mode this only logs an error; setup still continues.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            FDebug.LogError(this + " FExplosionPawn should not exited in pvp mode! resId=" + GetResId() + ", modelMesh=" + modelMesh);
        }

        base.Start();
        if (null != explosionEffect)
        {
            explosionEffect.SetActive(false);
        }

        if (null != modelMesh)
        {
            modelMesh.SetActive(true);
        }

        if (null != smokeEffect)
        {
            smokeEffect.SetActive(false);
        }
        boxCollider = GetComponent<BoxCollider>();
        _liveTime = this.LiveTime;
    }

    protected override void Update()
    {
        base.Update();
        // Once the countdown first reaches 0, this early return stops further ticks, so the
        // suicide or disappearance happens once.
        if(isDead || _liveTime <= 0)
        {
            return;
        }
        
        _liveTime -= Time.deltaTime;
        if(_liveTime <= 0)
        {
            if (LiveTimeEndExplosion)
            {
                this.Suicide(SuicideReason.SUICIDE_REASON_TIMING_EXPLOSIVES);
            }
            else
            {
                Disappear(true, EPoolType.Unit);
            }
        }
    }

    #region PublicMethod

    public override int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float weaponSunder=0)
    {
        return base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType, weaponSunder);
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        base.Died(damageType, bServerNotifyDied);
        // Runs after the base death logic; null entries are skipped.
        if (null != HideOnDied && HideOnDied.Length > 0)
        {
            for(int i = 0; i < HideOnDied.Length; ++i)
            {
                GameObject hideObj = HideOnDied[i];
                if (null == hideObj)
                {
                    continue;
                }
                hideObj.SetActive(false);
            }
        }
    }

    public override void Suicide(SuicideReason reason)
    {
        // The pawn is recorded as its own killer before it dies.
        killer = this;
        // Level-end checks are paused while Died, the damage and the kill notification run, and
        // turned back on at the end.
        FTaskManager.enableCheckLevelEnd = false;
        // 这里直接调用死亡, 因为Died是客户端逻辑, 服务器pawn是SvrPawn没有该函数, 会导致找不到Died
        Died(DamageType.DAMAGETYPE_EXPLOSION);
        SendSuicide(reason);
        FTaskManager.taskFailDelay = 1.3f;
        // Area damage uses the inspector damageType, while Died above is given the explosion type;
        // HitSameTeam decides whether teammates are hit.
        MakeExplosionDamage(damageType, damage, explosionRadius, explosionForce, blownUpMoument, moument, HitSameTeam);
        FTaskManager.NotifyKillOf(new FTaskTarget { obj = this });
        if (null != explosionEffect)
        {
            explosionEffect.transform.eulerAngles = new Vector3(0, 1, 0);
            explosionEffect.SetActive(true);
            var sys = explosionEffect.transform.GetComponent<ParticleSystem>();
            if (null != sys)
            {
                sys.Play();
            }
        }
        PlaySound(10);

        FPlayerController playerController = FPlayerController.Instance;
        if (null != playerController)
        {
            // The camera shakes only when the local player is within VibrateCameraRange of the
            // blast.
            if ((playerController.transform.position - this.transform.position).magnitude <= VibrateCameraRange)
            {
                playerController.ViberateCamera(MaxVibrateCameraPitch, MinVibrateCameraPitch, VibrateCameraFrequency, VibrateCamaerFadeFactor, VibrateCameraRange);
            }
        }
        
        if (null != smokeEffect)
        {
            smokeEffect.SetActive(true);
        }
        
        if (null != modelMesh)
        {
            modelMesh.SetActive(false);
        }
        // The collider is disabled after a 1-second delay instead of at once.
        Invoke("DisableCollider", 1f);
        FTaskManager.enableCheckLevelEnd = true;
    }

    protected override void OnSpawned()
    {
        base.OnSpawned();
        _liveTime = this.LiveTime;
        // A DisableCollider still pending from the previous life is cancelled, so a quickly
        // respawned instance keeps its collider enabled.
        CancelInvoke("DisableCollider");
        if (null != boxCollider)
        {
            boxCollider.enabled = true;
        }

        // Objects hidden by Died are shown again, then HideOnSpawn objects are hidden.
        if (null != HideOnDied && HideOnDied.Length > 0)
        {
            for (int i = 0; i < HideOnDied.Length; ++i)
            {
                GameObject hideObj = HideOnDied[i];
                if (null == hideObj)
                {
                    continue;
                }
                hideObj.SetActive(true);
            }
        }

        if (null != HideOnSpawn && HideOnSpawn.Length > 0)
        {
            for (int i = 0; i < HideOnSpawn.Length; ++i)
            {
                if (null != HideOnSpawn[i])
                {
                    HideOnSpawn[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Mesh on and effects off, so the pooled instance looks intact when reused.
    /// </summary>
    public override void OnDespawned()
    {
        base.OnDespawned();

        if (null != modelMesh)
        {
            modelMesh.SetActive(true);
        }

        if (null != explosionEffect)
        {
            explosionEffect.SetActive(false);
        }
        
        if (null != smokeEffect)
        {
            smokeEffect.SetActive(false);
        }
    }

    private void DisableCollider()
    {
        if (null != boxCollider)
        {
            boxCollider.enabled = false;
        }
    }

    /// <summary>
    /// Reports explode-and-blood as this pawn's special skill result; the zombie variant overrides
    /// it.
    /// </summary>
    protected override CSSpicielSkillResult GetPawnExploreSkillResult()
    {
        return CSSpicielSkillResult.RESULT_EXPLODE_AND_BLOOD;
    }

    #endregion
}
