/*
 * Applies an explosion's damage to the enemy pawns behind a set of colliders. Each collider maps
 * to a pawn directly or through an FDamagePart's owner. Dead pawns, the owner, teammates,
 * FHostagePawn instances and repeats are dropped. Each remaining pawn goes through TakeDmg, which
 * fills one result list that SendSkillDataAndDesertStar sends once at the end. The inherited
 * targetPawnList is reused and cleared on each call, and nothing happens if it or the collider
 * array is null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class FProjectile_IceExplode : FProjectile
{
    protected override void CollectPawnsAndDoDamage(ref Collider[] col, Vector3 hitPoint, Vector3 dir, ref Vector3 explosionPosition)
    {
        if (col != null)
        {
            if (targetPawnList == null)
                return;

            // Clearing first keeps pawns from an earlier explosion out of this one's damage.
            targetPawnList.Clear();
            for (int i = 0; i < col.Length; i++)
            {
                FPawn pawn = col[i].gameObject.GetComponent<FPawn>();
                if (pawn == null)
                {
                    FDamagePart damagePart = col[i].gameObject.GetComponent<FDamagePart>();
                    if (damagePart != null)
                        pawn = damagePart.GetOwnerPawn();
                }

                if (pawn != null
                    && pawn.isDead == false
                    && pawn != ownerPawn)
                {
                    if (pawn is FHostagePawn)
                    {
                        FDebug.LogError("---------------------");
                    }

                    if (FPawn.IsSameTeam(ownerPawn, pawn) == false
                        && !(pawn is FHostagePawn)
                        && targetPawnList.Contains(pawn) == false)
                    {
                        targetPawnList.Add(pawn);
                    }
                }
            }


            // Every target gets the same force: dir (0,0,1) with moument 10 gives (0,0,10), and a
            // zero dir gives no force.
            Vector3 damageForce = dir * moument;

            // One list is shared by all TakeDmg calls, so the results of every target leave in a
            // single send.
            List<protocol.CSMatchSkillResultData> resultDataForArea = new List<protocol.CSMatchSkillResultData>();
            for (int i = 0; i < targetPawnList.Count; i++)
            {
                FPawn pawn = targetPawnList[i];
                if (pawn == null)
                    continue;


                if (FPawn.IsSameTeam(ownerPawn, pawn))
                    continue;

                if (pawn is FHostagePawn)
                    continue;

                TakeDmg(pawn, resultDataForArea, hitPoint, damageForce, ref explosionPosition);

                #region 是否火球
                if (isFireball && pawn.controller is FPlayerController)
                {
                    FPlayerController.Instance.ShowLavaTips();
                }
                #endregion
            }

            SendSkillDataAndDesertStar(resultDataForArea);
        }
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
