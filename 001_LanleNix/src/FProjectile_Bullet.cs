/*
 * Bullet projectile built on the base explosion logic: after the base sends skill results, it also
 * reports them to DesertStar together with hasWeaponT2DamageBuff. CollectPawnsAndDoDamage adds a
 * pooled hit effect per affected target and keeps it in listHitEffect. OnDespawned returns those
 * effects to the pool and clears the buff flag. The type overrides report it as a bullet, not a
 * rocket or grenade.
 */
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FProjectile_Bullet : FProjectile
{
    /// <summary>
    /// Passed to DesertStar with each skill result batch and reset to false on despawn, so it must
    /// be set again for each use.
    /// </summary>
    public bool hasWeaponT2DamageBuff = false;
    public GameObject explosionHitEffects;
    protected List<GameObject> listHitEffect = new List<GameObject>();

    protected override void SendSkillDataAndDesertStar(List<CSMatchSkillResultData> skillData)
    {
        base.SendSkillDataAndDesertStar(skillData);
        if (FGameManager.Instance && FGameManager.Instance.DesertStar)
        {
            FGameManager.Instance.DesertStar.OnWeaponT2MakeExploreDamage(transform.position, skillData, hasWeaponT2DamageBuff);
        }
    }

    protected override void CollectPawnsAndDoDamage(ref Collider[] col, Vector3 hitPoint, Vector3 dir, ref Vector3 explosionPosition)
    {
        base.CollectPawnsAndDoDamage(ref col, hitPoint, dir, ref explosionPosition);
        if (explosionHitEffects != null)
        {
            FPawn pawn = null;
            int count = targetPawnList.Count;
            listHitEffect.Clear();
            for (int i = 0; i < count; i++)
            {
                pawn = targetPawnList[i];
                if (pawn == null)
                {
                    continue;
                }

                // Stops at the first pawn IsAffected rejects; later pawns get no effect.
                if (!IsAffected(pawn, ref explosionPosition))
                {
                    break;
                }

                Vector3 hitPosition = new Vector3(0, 0.5f, 0);
                // The effect is raised by 0.5 only when that point stays within 2 of the pawn
                // origin.
                if (Vector3.Distance(pawn.transform.position, pawn.exploreDamageHitPosition + hitPosition) < 2.0f)
                {
                    hitPosition = pawn.exploreDamageHitPosition + hitPosition;
                }
                else
                {
                    hitPosition = pawn.exploreDamageHitPosition;
                }

                GameObject hitEffect = FPoolUtils.Spawn(explosionHitEffects, hitPosition, Quaternion.identity, EPoolType.Effect);
                if (hitEffect)
                {
                    hitEffect.SetActive(true);
                    listHitEffect.Add(hitEffect);
                }
            }
        }
    }

    protected override void OnDespawned()
    {
        base.OnDespawned();
        if (explosionHitEffects != null)
        {
            // Each spawned effect is hidden at once and handed back to the effect pool with a 0.6
            // delay.
            int count = listHitEffect.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject hitEffect = listHitEffect[i];
                if (hitEffect == null)
                {
                    continue;
                }

                hitEffect.SetActive(false);
                FPoolUtils.Despawn(hitEffect, 0.6f, EPoolType.Effect);
            }
        }
        hasWeaponT2DamageBuff = false;
    }

    protected override bool IsRocket()
    {
        return false;
    }

    protected override bool IsGrenade()
    {
        return false;
    }

    protected override bool IsBullet()
    {
        return true;
    }
}
