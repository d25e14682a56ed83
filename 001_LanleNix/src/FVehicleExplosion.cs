/*
 * Extends the vehicle with a self-destruct blast, a model hidden on death and gold paid per slice
 * of damage taken. Died and Suicide both turn off the task manager's level-end check, run the base
 * death, set a 1.3 s task-fail delay and hide modelMesh before turning the check back on. Suicide
 * always applies the blast, while Died applies it only when IsExplosionWhenDied is set or the
 * vehicle is its own killer. TakeDamage accumulates damage and converts whole multiples of
 * rewardMaxHurt into gold through HurtRewardGold. OnSpawned and OnDespawned reset the counter,
 * objects and meshes for reuse.
 */
using UnityEngine;

public class FVehicleExplosion : FVehicle
{
    [Tooltip("是否对同队造成伤害")]
    public bool HitSameTeam = true;

    [Tooltip("死亡后是否自爆")]
    public bool IsExplosionWhenDied = true;

    public GameObject modelMesh;
    public GameObject[] HideOnDied;
    public int hurtRewardGold;
    public int rewardMaxHurt = 30;
    private int rewardTotalHurt;
    private bool _isHurtGetGlod;
    private FTaskTargetGetGold _taskTargetGetGold;

    protected override void Start()
    {
        base.Start();
        if (modelMesh != null)
        {
            modelMesh.SetActive(true);
        }
        // Gold rewards are enabled only when hurtRewardGold is positive, and this is checked once
        // at Start.
        _isHurtGetGlod = this.hurtRewardGold > 0;
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        if (IsDied())
            return;

        // The level-end check stays off from here until the last line of this method.
        FTaskManager.enableCheckLevelEnd = false;

        base.Died(damageType, bServerNotifyDied);

        FTaskManager.taskFailDelay = 1.3f;

        if (IsExplosionWhenDied
           || this == killer)
        {
            MakeExplosionDamage(damageType, damage, explosionRadius, explosionForce, blownUpMoument, moument, HitSameTeam);

            if (explosionEffect != null)
            {
                explosionEffect.transform.eulerAngles = new Vector3(0.0f, 1.0f, 0.0f);
                explosionEffect.SetActive(true);
                ParticleSystem pSystem = explosionEffect.transform.GetComponent<ParticleSystem>();
                if (pSystem != null)
                {
                    pSystem.Play();
                }
            }


            if (FPlayerController.Instance != null)
            {
                if ((FPlayerController.Instance.transform.position - transform.position).magnitude <= this.VibrateCameraRange)
                {
                    FPlayerController.Instance.ViberateCamera(MaxVibrateCameraPitch, MinVibrateCameraPitch, VibrateCameraFrequency, VibrateCamaerFadeFactor, VibrateCameraRange);
                }
            }
        }

        if (modelMesh != null)
        {
            modelMesh.SetActive(false);
        }


        FTaskManager.enableCheckLevelEnd = true;
    }


    public override void Suicide(protocol.SuicideReason reason)
    {
        // Marks the vehicle as its own killer, then calls FVehicle.Died directly, so the Died
        // override above does not run for a suicide.
        killer = this;
        FTaskManager.enableCheckLevelEnd = false;

        base.Died(DamageType.DAMAGETYPE_EXPLOSION);

        SendSuicide(reason);

        FTaskManager.taskFailDelay = 1.3f;

        // damageType here is the inherited field, not the suicide reason.
        MakeExplosionDamage(damageType, damage, explosionRadius, explosionForce, blownUpMoument, moument, HitSameTeam);


        FTaskTarget taskParam = new FTaskTarget();
        taskParam.obj = this;
        FTaskManager.NotifyKillOf(taskParam);

        if (explosionEffect != null)
        {
            explosionEffect.transform.eulerAngles = new Vector3(0.0f, 1.0f, 0.0f);
            explosionEffect.SetActive(true);
            ParticleSystem pSystem = explosionEffect.transform.GetComponent<ParticleSystem>();
            if (pSystem != null)
            {
                pSystem.Play();
            }
        }


        FPlayerController playerCtrl = FPlayerController.Instance;
        if (playerCtrl != null)
        {
            if ((playerCtrl.transform.position - transform.position).magnitude <= this.VibrateCameraRange)
            {
                playerCtrl.ViberateCamera(MaxVibrateCameraPitch, MinVibrateCameraPitch, VibrateCameraFrequency, VibrateCamaerFadeFactor, VibrateCameraRange);
            }
        }

        if (modelMesh != null)
        {
            modelMesh.SetActive(false);
        }

        FTaskManager.enableCheckLevelEnd = true;
    }

    public override int TakeDamage(
            int damage,
            FPawn instigatedBy,
            Vector3 hitLocation,
            Vector3 momentum,
            DamageType damageType,
            float weaponSunder = 0)
    {
        // Health is read before the hit so that a killing blow counts only the health it actually
        // removed.
        int health = this.Health;
        int hurt = base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType, weaponSunder);

        rewardTotalHurt += this.isDead ? health : hurt;
        if (_isHurtGetGlod && rewardTotalHurt >= rewardMaxHurt)
        {
            // E.g. rewardMaxHurt 30, hurtRewardGold 5 and an accumulated 75 give 5 × 2 = 10 gold,
            // leaving 75 % 30 = 15 toward the next payout.
            int getGold = this.hurtRewardGold * (rewardTotalHurt / rewardMaxHurt);
            HurtRewardGold(getGold);

            rewardTotalHurt = rewardTotalHurt % rewardMaxHurt;
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_UI_PLAY_COINMOVE, hitLocation, getGold);
        }

        return hurt;
    }

    private void HurtRewardGold(int getGold)
    {
        // Non-positive amounts send no notification.
        if (getGold <= 0)
        {
            return;
        }
        // One task-target object is created lazily and reused for every gold notification, with
        // only param updated.
        if (_taskTargetGetGold == null)
        {
            _taskTargetGetGold = new FTaskTargetGetGold();
        }
        _taskTargetGetGold.param = getGold;
        FTaskManager.NotifyGetGold(_taskTargetGetGold);
    }

    protected override void OnSpawned()
    {
        base.OnSpawned();

        // The damage counter restarts for each spawn, so a partial slice from a previous life pays
        // nothing.
        rewardTotalHurt = 0;

        if (HideOnDied != null && HideOnDied.Length > 0)
        {
            // Reactivates every assigned object in HideOnDied on spawn, skipping null entries.
            for (int i = 0; i < HideOnDied.Length; i++)
            {
                GameObject go = HideOnDied[i];
                if (null == go)
                    continue;
                go.SetActive(true);
            }
        }
    }

    public override void OnDespawned()
    {
        base.OnDespawned();

        // Restores the model and hides the explosion so a pooled instance starts intact.
        if (modelMesh != null)
        {
            modelMesh.SetActive(true);
        }

        if (explosionEffect != null)
        {
            explosionEffect.SetActive(false);
        }
    }
}
