/*
 * Flashbang projectile that blinds instead of damaging terrain or pushing objects.
 * CollectPawnsAndDoDamage gathers candidates, and CheckAddTarget filters each through
 * GetTargetPawn's team rules, a facing test and a line-of-sight test. Every target then takes
 * damage and is blinded for a duration chosen in Awake by game mode. Pawns rejected once go into
 * exculdeList and stay rejected until despawn. Chunk damage, explosion force and camera shake are
 * overridden to do nothing.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;

public class FProjectile_Flash : FProjectile
{
    public AudioClip HitAudioClip;
    /// <summary>
    /// Full blind duration, fixed at Awake from PVPFullDuring or PVEFullDuring.
    /// </summary>
    private float _fullDuring;

    public ParticleSystem blindEffectTeamplate;

    public float PVPFullDuring = 4.0f;
    public float PVEFullDuring = 3.0f;
    public float ExplodeOffSetY = 0.3f;

    public float IngoreAngleYDis = 1.8f;
    public float IngoreAngleHeight = 2.0f;

    //排除列表用于在查找闪光弹爆炸范围的目标后，再根据摄像机夹角进行二次筛选，添加到该排除列表的对象无论后面如何发展都会被排除
    private List<FPawn> exculdeList = new List<FPawn>();

    protected override void Awake()
    {
        base.Awake();
        _fullDuring = FGlobalMiscData.Instance.IsPVPMode() ? PVPFullDuring : PVEFullDuring;
    }

    protected override void CollectPawnsAndDoDamage(ref Collider[] col, Vector3 hitPoint, Vector3 dir, ref Vector3 explosionPosition)
    {
        if (null != col)
        {
            if (null == targetPawnList)
                return;
            targetPawnList.Clear();
            exculdeList.Clear();
            // In free-move PVP only the local player is tested, by distance to explosionRadius,
            // not the colliders found.
            if (FGlobalMiscData.Instance.isFreeMoveMode && FGlobalMiscData.Instance.IsPVPMode())
            {
                if(Vector3.Distance(FPlayerController.Instance.transform.position, explosionPosition) < explosionRadius)
                {
                    CheckAddTarget(GetTargetPawn(FPlayerController.Instance.gameObject), ref explosionPosition);
                }
            }
            else
            {
                for (int i = 0; i < col.Length; ++i)
                {
                    FPawn pawn = GetTargetPawn(col[i].gameObject);
                    CheckAddTarget(pawn, ref explosionPosition);
                }
            }

            // The hit sound plays once per explosion, not per target.
            if (targetPawnList.Count > 0 && null != HitAudioClip)
            {
                audio.PlayOneShot(HitAudioClip);
            }

            Vector3 realDamageDir = dir * moument;
            List<CSMatchSkillResultData> skillData = new List<CSMatchSkillResultData>();
            for (int i = 0; i < targetPawnList.Count; i++)
            {
                FPawn pawn = targetPawnList[i];
                if(null == pawn)
                {
                    continue;
                }
                TakeDmg(pawn, skillData, hitPoint, realDamageDir, ref explosionPosition);
                // Bosses get half: a 4 second PVP blind becomes 2 seconds, after any distance
                // attenuation.
                float during = IsAttenuation ? GetAttenuationDmg(_fullDuring, pawn.transform.position, ref explosionPosition) : _fullDuring;
                targetPawnList[i].controller.SetBlind(pawn.pawnType == EPawnType.EPawnType_Boss ? during / 2.0f : during, blindEffectTeamplate);
            }
            // All targets are sent in one batch after the loop.
            SendSkillDataAndDesertStar(skillData);
        }
    }

    protected override void CollectChunksAndDoDamage(ref Collider[] col, Vector3 hitPoint, ref Vector3 explosionPosition)
    {
    }

    protected override void CollectAddAddExplosionForce(ref Collider[] col, ref Vector3 explosionPosition)
    {
    }

    protected override void VibrationCamera()
    {
    }
    
    protected override bool IsAffected(FPawn pawn, ref Vector3 espPos)
    {
        RaycastHit hitInfo;
        // Counts as visible when nothing lies between the point and the head, or when the first
        // thing hit belongs to this same pawn.
        if (Physics.Linecast(espPos, pawn.GetHeadPostion(), out hitInfo))
        {
            FPawn effectedPawn = GetTargetPawn(hitInfo.transform.gameObject);
            if (effectedPawn == pawn)
            {
                return true;
            }
            return false;
        }
        return true;
    }
    protected override FPawn GetTargetPawn(GameObject go)
    {
        FPawn pawn = go.GetComponent<FPawn>();
        if (null == pawn)
        {
            FDamagePart dp = go.GetComponent<FDamagePart>();
            if (null != dp)
            {
                pawn = dp.GetOwnerPawn();
            }
        }
        //由于自由移动模式下暂不支持怪物，故做个特殊处理
        if (null == pawn && FGlobalMiscData.Instance.isFreeMoveMode)
        {
            FController ctrl = go.GetComponent<FController>();
            if(null != ctrl)
            {
                pawn = ctrl.MyPawn;
            }
        }
        // Returns only a living pawn with a controller that is not the owner, and only when there
        // is no owner, the pawn's teamNum is 255, or the teams differ.
        if (null != pawn && null != pawn.controller && !pawn.isDead && pawn != ownerPawn)
        {
            if (null == ownerPawn || pawn.teamNum == 255 || pawn.teamNum != ownerPawn.teamNum)
            {
                return pawn;
            }
        }
        return null;
    }

    private void CheckAddTarget(FPawn pawn, ref Vector3 explosionPosition)
    {
        if(null == pawn)
        {
            return;
        }

        if(pawn is FVehicle)
        {
            return;
        }

        if(exculdeList.Contains(pawn))
        {
            return;
        }

        if (!targetPawnList.Contains(pawn))
        {
            // Tests are made from the explosion point raised by ExplodeOffSetY.
            Vector3 explosionOff = explosionPosition;
            explosionOff.y += ExplodeOffSetY;
            bool isNotAsIngore;
            Vector3 headPos = pawn.GetHeadPostion();
            // A head within IngoreAngleHeight vertically and within IngoreAngleYDis in distance
            // skips the facing test: with the point at y 0.3 and a head 1.5 away at y 1.7, the
            // pawn is blinded whichever way it faces.
            if(Math.Abs(explosionOff.y - headPos.y) <= IngoreAngleHeight)
            {
                Vector3 pawnF = headPos;
                Vector3 explosionF = explosionOff;
                isNotAsIngore = Vector3.Distance(pawnF, explosionF) > IngoreAngleYDis;
            }
            else
            {
                isNotAsIngore = true;
            }
            // && binds before ||: a pawn is excluded if the facing test applies and the angle
            // between its controller's forward and the direction from the flash is under 90
            // degrees, or if its head is blocked from the raised point.
            if (isNotAsIngore && Vector3.Angle(pawn.controller.gameObject.transform.forward, pawn.controller.gameObject.transform.position - explosionOff) < 90 
                || !IsAffected(pawn, ref explosionOff))
            {
                exculdeList.Add(pawn);
                return;
            }
            targetPawnList.Add(pawn);
        }
    }

    protected override void OnDespawned()
    {
        base.OnDespawned();
        // Clears exclusions so they do not carry into the next use.
        exculdeList.Clear();
    }
}
