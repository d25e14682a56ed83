/*
 * Extends the rocket projectile with one direct impact hit on top of the base explosion. A hit is
 * found either from a physics contact in OnCollide or from the base's projImpactInfo while
 * _isCrossObj is set, in FixedUpdate. Update and OnCollide also call FixedUpdate directly after
 * zeroing velocity. OnCollideHitDamage scales impactDamage by body part, applies it, and builds a
 * skill result that SendImpactDataAndDesertStar passes to the owner's action sender and to
 * DesertStar. After the base explosion, CollectPawnsAndDoDamage also spawns a pooled hit effect on
 * listed targets.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FProjectile_Arrow : FProjectile_Rocket
{
    public bool isCritImpact = false;
    /// <summary>
    /// Extra fraction added for head hits: 0.5 makes a head hit 1.5 times the chunk-body value.
    /// </summary>
    public float impactHeadAddFactor = 0f;
    public float impactDamage = 100f;
    /// <summary>
    /// Together with isImpacted, limits the arrow to one impact hit until Explode resets both.
    /// </summary>
    protected FPawn lastImpactPawn;
    protected bool isImpacted = false;
    protected List<GameObject> listHitEffect = new List<GameObject>();
    public GameObject explosionHitEffects;

    /// <summary>
    /// Runs the base explosion first so targetPawnList is filled, then spawns one hit effect per
    /// listed pawn; the list of spawned effects is cleared on each call.
    /// </summary>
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

                // The loop stops at the first pawn IsAffected rejects, so pawns listed after it
                // get no effect.
                if (!IsAffected(pawn, ref explosionPosition))
                {
                    break;
                }

                Vector3 hitPosition = new Vector3(0, 0.5f, 0);
                // Uses the hit point raised 0.5 when that stays within 2 of the pawn origin:
                // origin (0,0,0) and hit (0,1,0) give (0,1.5,0); hit (0,3,0) would be 3.5 away, so
                // (0,3,0) is used as is.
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
    protected override void OnCollide(Collision c)
    {
        // Stops the body and runs the impact check in FixedUpdate right away rather than waiting
        // for the next physics step.
        if (null != this.rigidbody)
        {
            this.rigidbody.velocity = Vector3.zero;
            FixedUpdate();
        }

        if (null != c && null != c.gameObject)
        {
            FDamagePart damPart = c.gameObject.GetComponent<FDamagePart>();
            if (damPart != null)
            {
                // Touching one of the owner's own parts returns before base.OnCollide, so that
                // contact is ignored entirely.
                if (damPart.GetOwnerPawn() == ownerPawn)
                {
                    return;
                }
                OnCollideHitDamage(damPart.GetOwnerPawn(), c.transform.position, damPart.bodyType);
            }
        }
        base.OnCollide(c);
    }
    private void OnCollideHitDamage(FPawn pawn, Vector3 hitPoint, PawnBodyType bodyType)
    {
        if (pawn == null)
        {
            return;
        }
        if (lastImpactPawn == pawn || isImpacted)
        {
            return;
        }
        // The latch is set before the team check below, so striking a teammate still uses up the
        // arrow's one impact.
        isImpacted = true;
        lastImpactPawn = pawn;
        List<CSMatchSkillResultData> skillData = new List<CSMatchSkillResultData>();
        float damPercent = 0f;
        if (FPawn.IsSameTeam(ownerPawn, pawn))
        {
            return;
        }
        // Vehicles use the widget multiplier with the second flag true; head hits take the chunk
        // multiplier times (1 + impactHeadAddFactor). If GetProjectHurtInfo returned 0.5 with
        // impactDamage 100 and factor 0.2, a head hit would deal 60.
        if (pawn is FVehicle)
        {
            damPercent = GetProjectHurtInfo(PawnBodyType.PAWN_BODY_WIDGET, true) * impactDamage;
        }
        else if (PawnBodyType.PAWN_BODY_HARD == bodyType)
        {
            damPercent = GetProjectHurtInfo(PawnBodyType.PAWN_BODY_HARD, false) * impactDamage;
        }
        else if (PawnBodyType.PAWN_BODY_HEAD == bodyType)
        {
            damPercent = GetProjectHurtInfo(PawnBodyType.PAWN_BODY_CHRUNK, false) * (1.0f + impactHeadAddFactor) * impactDamage;
        }
        else
        {
            damPercent = GetProjectHurtInfo(PawnBodyType.PAWN_BODY_CHRUNK, false) * impactDamage;
        }

        // Pushes opposite the target's facing, scaled by moument.
        Vector3 damageDir = -1 * pawn.transform.forward * moument;

        pawn.isHeadShoot = bodyType == PawnBodyType.PAWN_BODY_HEAD;

        // Both values are read before TakeDamage, so an already dead target reports zero damage
        // and the kill check below uses pre-hit Health.
        bool isPawnDied = pawn.isDead;
        int healthBeforeHit = pawn.Health;
        pawn.TakeDamage((int)damPercent, ownerPawn, hitPoint, damageDir, DamageType.DAMAGETYPE_IMPACT);
        CSMatchSkillResultData skillResult = new CSMatchSkillResultData();
        skillResult.iTargetId = pawn.GetID();
        if (isPawnDied)
        {
            skillResult.iDamage = 0;
        }
        else
        {
            skillResult.iDamage = pawn.GetFinalDamage((int)damPercent, DamageType.DAMAGETYPE_IMPACT);
        }
        if (FGlobalMiscData.Instance.IsStandalonePVEMode())
        {
            skillResult.bKilled = (byte)(pawn.isDead ? 1 : 0);
        }
        else
        {
            // Outside standalone PVE, the kill flag is predicted by comparing reported damage with
            // Health as read before TakeDamage.
            skillResult.bKilled = (byte)((!isPawnDied && skillResult.iDamage >= healthBeforeHit) ? 1 : 0);
        }
        Utility.ToProtoPos(skillResult.stPosition, hitPoint);
        skillData.Add(skillResult);
        SendImpactDataAndDesertStar(skillData);

    }
    protected override void Update()
    {
        base.Update();
        if (_isCrossObj && null != rigidbody && false == exploded)
        {
            rigidbody.velocity = Vector3.zero;
            FixedUpdate();
            if (firstCollideTime <= 0f)
            {
                firstCollideTime = Time.time;
            }
        }
    }
    protected override void FixedUpdate()
    {
        // Acts only while the base flags a crossing, has not exploded, and has an impact object
        // recorded.
        if (_isCrossObj && false == exploded && null != projImpactInfo && null != projImpactInfo.impactOb)
        {
            FPawn pawn = null;
            PawnBodyType bodyType = PawnBodyType.PAWN_BODY_CHRUNK;
            if(FGlobalMiscData.Instance.isFreeMoveMode)
            {
                pawn = projImpactInfo.impactOb.GetComponent<FPawn>();
                if (pawn != null)
                {
                    Vector3 headPosition = pawn.GetHeadPostion();
                    // In free-move mode a point within 0.4 of the head counts as a head hit;
                    // anything else counts as chunk.
                    if (Vector3.Distance(headPosition, projImpactInfo.impactPos) < 0.4f)
                    {
                        bodyType = PawnBodyType.PAWN_BODY_HEAD;
                    }
                }
                else
                {
                    // Returning here, and at the owner-part check below, also skips
                    // base.FixedUpdate for this call.
                    return;
                }
            }
            else
            {
                FDamagePart damPart = projImpactInfo.impactOb.GetComponent<FDamagePart>();
                if (damPart != null && damPart.GetOwnerPawn() != ownerPawn)
                {
                    pawn = damPart.GetOwnerPawn();
                    bodyType = damPart.bodyType;
                }
                else
                {
                    return;
                }
            }

            if (pawn != null)
            {
                OnCollideHitDamage(pawn, projImpactInfo.impactPos, bodyType);
            }
        }
        base.FixedUpdate();
    }
    public override void Explode()
    {
        // Clears the one-hit latch and the crossing flag before the base explosion runs.
        isImpacted = false;
        lastImpactPawn = null;
        _isCrossObj = false;
        base.Explode();
    }
    private void SendImpactDataAndDesertStar(List<CSMatchSkillResultData> skillData)
    {
        // An empty list or a missing owner, controller or sender sends nothing and skips
        // DesertStar too.
        if (skillData.Count <= 0)
        {
            return;
        }

        if (null == ownerPawn || null == ownerPawn.controller || null == ownerPawn.controller.actionSender)
        {
            return;
        }
        ownerPawn.controller.actionSender.SendSkillResult(skillId, CSDamageType.CS_DMGTYPE_ROCKET_IMPACT, skillData, transform.position, repeatNum);

        // Only the first matching owner kind is reported to DesertStar; other owners are only sent
        // through the action sender.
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
    }
}
