/*
 * Runs an explosive barrel-like prop through its life: spawn reset, damage filtering, then an
 * explosion that damages its surroundings. TakeDamage ignores hits from non-player sources while
 * onlyDamageByPlayer is set. In team games it sends a single destroy-widget request when a hit
 * would be lethal, and isSendDestroyWidgetMsg limits that to once per spawn. Died shows the
 * effects and shakes the camera, then calls MakeDamage for the area explosion and swaps to the
 * remains model. It then turns off colliders, despawns in team games and, with onlyHurtPlayer,
 * also kills ownerPawn. OnSpawned and OnDespawned restore the meshes, collider, flag and effects
 * so pooled instances can be reused.
 */
using UnityEngine;
using protocol;
public class FBarrelPawn : FPawn
{
    public GameObject modelMesh;
    public GameObject remainModelMesh;
    public GameObject explosionEffect;
    public GameObject smokeEffect;

    private GameObject Player;

    /// <summary>
    /// Passed through to MakeExplosionDamage; also makes Died deal a killing hit to ownerPawn.
    /// </summary>
    public bool onlyHurtPlayer;
    /// <summary>
    /// When set, MakeDamage takes its damage from the skillValue of ownerPawn's first skill instead
    /// of the damage field.
    /// </summary>
    public bool useGrowthDamage;
    public FPawn ownerPawn;

    public float explosionRadius = 2.0f;
    public int damage = 100;
    public float moument = 2.0f;
    public float blownUpMoument = 0.5f;
    public DamageType damageType = DamageType.DAMAGETYPE_EXPLOSION;
    public float explosionForce = 200.0f;
    [Tooltip("爆炸效果是否强制朝上")]
    public bool IsExplosionEffectShowUp = true;

    //摄像机抖动参数
    public float MaxVibrateCameraPitch = 25.0f;
    public float MinVibrateCameraPitch = 1.0f;
    public int VibrateCameraFrequency = 10;
    public float VibrateCamaerFadeFactor = 0.6f;
    public float VibrateCameraRange = 10.0f;
    //只受玩家的伤害
    public bool onlyDamageByPlayer = true;

    /// <summary>
    /// Makes sure the destroy-widget request goes out at most once per life; OnSpawned clears it.
    /// </summary>
    private bool isSendDestroyWidgetMsg = false;

    public float growthDamageValue = 1.0f;
    
    protected override void Awake()
    {
        base.Awake();
        pawnCat = EPawnCategory.PAWN_CAT_BARREL;
    }

    /// <summary>
    /// Cached in Start and read by Died for the widget ID.
    /// </summary>
    protected FMatchWidget _matchWidget = null;
    protected override void Start()
    {
        base.Start();
        if (explosionEffect != null)
            explosionEffect.SetActive(false);
        if (remainModelMesh != null)
            remainModelMesh.SetActive(false);
        if (modelMesh != null)
            modelMesh.SetActive(true);

        if (smokeEffect != null)
        {
            smokeEffect.SetActive(false);
        }
        // Full health is restored here at first start.
        Health = maxHealth;

        // Set unconditionally, so Died always disables every child collider of a barrel.
        isCloseColliderWhenDied = true;

        //初始化器官的伤害倍率
        this.InitDamageParts();

        _matchWidget = GetComponent<FMatchWidget>();
    }
    /// <summary>
    /// In standalone PVE mode, the born message is retried each frame until a local controller with
    /// an action sender exists, then sent once. base.Update runs every frame either way.
    /// </summary>
    protected override void Update()
    {
        if (needSendBornMsg)
        {
            if (FGlobalMiscData.Instance.IsStandalonePVEMode())
            {
                FPlayerController localPC = FPlayerController.Instance;
                if (localPC != null && localPC.actionSender != null)
                {
                    localPC.actionSender.SendPawnBorn(this);
                    needSendBornMsg = false;
                }
                else
                {

                }
            }
        }

        base.Update();
    }

    /// <summary>
    /// Freezes every child rigidbody so the barrel stays put. Velocity is cleared only on bodies
    /// that are still dynamic, before they switch to kinematic.
    /// </summary>
    protected override void InitAnimatorAndRigidBody()
    {
        Rigidbody[] bodies = this.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < bodies.Length; ++i)
        {
            if (!bodies[i].isKinematic)
            {
                bodies[i].velocity = Vector3.zero;
            }
            bodies[i].isKinematic = true;
            bodies[i].useGravity = false;
        }
    }

    public override int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float  weaponSunder = 0)
    {
        // && binds tighter than ||. A hit passes if onlyDamageByPlayer is off, or if the
        // instigator is non-null and is a player pawn, a player vehicle, or driven by an
        // FPlayerController. Any other hit returns 0 and leaves Health unchanged.
        if (!onlyDamageByPlayer || instigatedBy && (instigatedBy is FPlayerPawn || instigatedBy is FPlayerVehicle || instigatedBy.controller is FPlayerController))
        {
            if (FGlobalMiscData.Instance.IsTeamGame() && !isSendDestroyWidgetMsg)
            {
                //发一次销毁Widget的消息
                if (GetFinalDamage(damage, damageType, null) >= Health)
                {
                    // Offline PVP handles the destruction locally through an event and
                    // FMatchMapMgr. Otherwise only a locally controlled instigator may send the
                    // request. A lethal hit that meets neither condition leaves the flag false, so
                    // a later hit can still send it.
                    if (FPVPOfflineManager.instance.IsInOfflinePvp())
                    {
                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.ScenePVE_DestroyWidget, GetID(), null);
                        isSendDestroyWidgetMsg = true;
                        FMatchMapMgr.Instance.DestroyWidget(GetID(), instigatedBy);
                    }
                    else if (instigatedBy != null && instigatedBy.IsLocallyControlled() && instigatedBy.controller != null && instigatedBy.controller.actionSender != null)
                    {
                        instigatedBy.controller.actionSender.SendDestroyWidget(GetID());
                        isSendDestroyWidgetMsg = true;
                    }
                }
            }

            // Damage is applied whether or not a widget request went out.
            return base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType, weaponSunder);
        }

        return 0;
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        if (IsDied())
        {
            return;
        }

        isDead = true;
        // Reports every barrel explosion to the DesertStar counter when one exists.
        if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
        {
            FGameManager.Instance.DesertStar.OnBarrelExplodeCount();
        }

        //销毁widget
        if (FGlobalMiscData.Instance.IsTeamGame() && !FPVPOfflineManager.instance.IsInOfflinePvp() && !bServerNotifyDied && killer != null && killer.controller != null && killer.controller.actionSender != null)
        {
            if (_matchWidget != null)
            {
                killer.controller.actionSender.SendDestroyWidget(_matchWidget.WidgetID);
                return;
            }
        }

        if (FPlayerController.Instance != null)
        {
            Player = FPlayerController.Instance.gameObject;
        }

        if (explosionEffect != null)
        {
            //还有这种操作。箱子爆炸，还本正经地朝上翻。
            if (IsExplosionEffectShowUp)
                explosionEffect.transform.eulerAngles = new Vector3(0, 1, 0);
            explosionEffect.SetActive(true);
            ParticleSystem partilceSystem = explosionEffect.transform.GetComponent<ParticleSystem>();
            if (partilceSystem != null)
            {
                partilceSystem.Play();
            }
        }
        //音效:播放爆炸音
        this.PlaySound(10);
        if (Player != null)
        {
            if ((Player.transform.position - transform.position).magnitude <= VibrateCameraRange)
            {
                FPlayerController pc = Player.GetComponentInChildren<FPlayerController>();
                if (pc != null)
                {
                    pc.ViberateCamera(
                        MaxVibrateCameraPitch,
                        MinVibrateCameraPitch,
                        VibrateCameraFrequency,
                        VibrateCamaerFadeFactor,
                        VibrateCameraRange);
                }
            }
        }
        if (smokeEffect != null)
        {
            smokeEffect.SetActive(true);
        }
        if (modelMesh != null)
            modelMesh.SetActive(false);

        // The explosion is dealt before the remains appear and before the died callbacks run.
        MakeDamage();

        ShowRemainModel();

        DoOnDiedCallBack();

        if (isCloseColliderWhenDied)
        {
            Collider[] colliders = this.GetComponentsInChildren<Collider>();
            for (int i = 0; i < colliders.Length; ++i)
            {
                colliders[i].enabled = false;
            }
        }

        // When the parent carries an FController, the parent is the pooled unit and is despawned;
        // otherwise the barrel's own object is.
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            FController controller = null;
            if (transform.parent != null)
            {
                controller = transform.parent.GetComponent<FController>();
            }
            if (controller)
            {
                FPoolUtils.Despawn(transform.parent.gameObject, this.deadBodyExitsTime, EPoolType.Unit);
            }
            else
            {
                FPoolUtils.Despawn(this.gameObject, this.deadBodyExitsTime, EPoolType.Unit);
            }
        }

        if (onlyHurtPlayer && this.ownerPawn != null)
        {
            // Uses 999999 as an overwhelming hit with this barrel as instigator; whether the owner
            // actually dies is left to its own TakeDamage.
            ownerPawn.TakeDamage(999999, this, Vector3.zero, Vector3.zero, DamageType.DAMAGETYPE_EXPLOSION);
        }
    }

    private void MakeDamage()
    {
        // Example: with damage 100, useGrowthDamage set and an owner whose first skill has skillId
        // 5 and skillValue 300, the explosion deals 300. With skillId 0, or an empty skill list,
        // it stays at 100.
        float finalDamage = damage;
        if (useGrowthDamage && this.ownerPawn != null && this.ownerPawn.weaponManager != null && this.ownerPawn.weaponManager.skillList != null && this.ownerPawn.weaponManager.skillList.Count > 0)
        {
            LanleNix.SkillBase skillBase = this.ownerPawn.weaponManager.skillList[0];
            if (skillBase != null && skillBase.skillId > 0)
            {
                finalDamage = skillBase.skillEnv.skillValue;
            }
        }

        base.MakeExplosionDamage(damageType, finalDamage, explosionRadius, explosionForce, blownUpMoument, moument, true,onlyHurtPlayer);

        // The barrel's own collider is switched off after exploding; OnSpawned turns it back on.
        if (collider != null)
        {
            collider.enabled = false;
        }

        FTaskManager.NotifyKillOf(new FTaskTargetBarrel
        {
            obj = this
        });
    }

    private void ShowRemainModel()
    {
        if (remainModelMesh != null)
            remainModelMesh.SetActive(true);
    }

    public override void ServerTakeDamage(int finalDamage, FPawn instigatedBy)
    {
        base.ServerTakeDamage(finalDamage, instigatedBy);
    }

    /// <summary>
    /// Resets the state that Died changed, for pool reuse; the explosion and smoke effects are
    /// hidden in OnDespawned instead.
    /// </summary>
    protected override void OnSpawned()
    {
        base.OnSpawned();
        isSendDestroyWidgetMsg = false;
        if (modelMesh != null)
        {
            modelMesh.SetActive(true);
        }
        if (remainModelMesh != null)
        {
            remainModelMesh.SetActive(false);
        }
        if (collider != null)
        {
            collider.enabled = true;
        }
    }

    public override void OnDespawned()
    {
        base.OnDespawned();

        if (smokeEffect != null)
        {
            smokeEffect.SetActive(false);
        }

        if (explosionEffect != null)
        {
            explosionEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Reports area damage as the result type of this pawn's explode skill.
    /// </summary>
    protected override protocol.CSSpicielSkillResult GetPawnExploreSkillResult()
    {
        return protocol.CSSpicielSkillResult.SpicielSkillType_AreaDamage;
    }
}
