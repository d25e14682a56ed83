/*
 * Exploding bot whose death picks between two outcomes: it explodes when IsExplosionWhenDied is
 * set or it killed itself, and otherwise shows its own death effect and smoke without dealing
 * damage. Suicide marks the pawn as its own killer, calls Died locally except in team PVE mode,
 * and always reports the suicide.
 */
using UnityEngine;
using protocol;

public class FExplosionZombiePawn : FExplosionPawn {

    public GameObject DiedEffect;
    public GameObject DiedSmokeEffect;

    [Tooltip("死亡后是否自爆")]
    public bool IsExplosionWhenDied = true;

    public override void Suicide(SuicideReason reason)
    {
        killer = this;
        if (!FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            Died(DamageType.DAMAGETYPE_SUICIDE, false);
        }
        SendSuicide(reason);
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        // Repeat deaths are ignored, so the explosion cannot run twice.
        if(IsDied())
        {
            return;
        }
        // Level-end checks are paused around the base death and effects and turned back on at the
        // end.
        FTaskManager.enableCheckLevelEnd = false;
        base.Died(damageType, bServerNotifyDied);

        FTaskManager.taskFailDelay = 1.3f;
        // Suicide sets killer to this pawn, so a suicide explodes even when IsExplosionWhenDied is
        // false.
        if (IsExplosionWhenDied || this == killer)
        {
            PlaySound(10);
            // Damage type here is fixed to explosion rather than the inherited damageType field.
            MakeExplosionDamage(DamageType.DAMAGETYPE_EXPLOSION, damage, explosionRadius, explosionForce, blownUpMoument, moument,HitSameTeam);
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

            if (null != FPlayerController.Instance)
            {
                if ((FPlayerController.Instance.transform.position - this.transform.position).magnitude <= VibrateCameraRange)
                {
                    FPlayerController.Instance.ViberateCamera(MaxVibrateCameraPitch, MinVibrateCameraPitch, VibrateCameraFrequency, VibrateCamaerFadeFactor, VibrateCameraRange);
                }
            }

            if (null != smokeEffect)
            {
                smokeEffect.SetActive(true);
            }
        }
        else
        {
            if (null != DiedEffect)
            {
                DiedEffect.transform.eulerAngles = new Vector3(0, 1, 0);
                DiedEffect.SetActive(true);
                var sys = DiedEffect.transform.GetComponent<ParticleSystem>();
                if (null != sys)
                {
                    sys.Play();
                }
            }

            if (null != DiedSmokeEffect)
            {
                DiedSmokeEffect.SetActive(true);
            }
        }

        if (null != modelMesh)
        {
            modelMesh.SetActive(false);
        }
        // The collider is turned off a second later in both branches; the inherited OnSpawned
        // cancels this on respawn.
        Invoke("DisableCollider", 1f);
        FTaskManager.enableCheckLevelEnd = true;
    }

	protected override CSSpicielSkillResult GetPawnExploreSkillResult()
    {
        return CSSpicielSkillResult.RESULT_EXPLODE_AND_ZOMBIE;
    }
}
