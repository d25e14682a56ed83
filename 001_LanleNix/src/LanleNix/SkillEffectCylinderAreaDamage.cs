/*
 * Deals repeated damage along a sphere cast from a weapon socket on the skill owner. Execute
 * resets the timer and caches castPoint, so it must run before RealUpdate. RealUpdate adds each
 * frame's time and calls TakeDamage once each time the total reaches oneHitTime. TakeDamage maps
 * each hit collider to its pawn, directly or through FDamagePart, and damages each distinct pawn
 * at most once per tick, skipping the owner's team. It gathers the results of that tick and sends
 * them together in one message.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace LanleNix
{
    /// <summary>
    /// 通过创建圆柱，来检查伤害对象，主要用于激光
    /// </summary>
    public class SkillEffectCylinderAreaDamage : SkillEffect
    {
        [Tooltip("伤害的间隔时间")]
        public float oneHitTime;
        /// <summary>
        /// Seconds gathered since the last damage tick; reset by Execute and after each tick.
        /// </summary>
        private float nowoffsetTime; 

        [Tooltip("圆柱检测半径")]
        public float rycastRadius;
        [Tooltip("圆柱检测长度")]
        public float rycastDistence;
        [Tooltip("是使用技能伤害,还是使用effect中配置的伤害FA")]
        public bool UseSkillEffectDamage;
        [Tooltip("若UseSkillEffectDamage被勾选,则造成的固定伤害值")]
        public int Damage;
        [Tooltip("伤害类型")]
        public DamageType damageType;

        [Tooltip("检测的起点类型")]
        public HoldWeaponType ryCastPointType;//开始点
        [Tooltip("是否为百分比伤害")]
        public bool isPercentDamge;//是否为百分比伤害
        [Tooltip("百分比的最大伤害")]
        public int percentMaxDamage;//百分比的最大伤害

        /// <summary>
        /// Set in Execute from the socket named by ryCastPointType; TakeDamage reads its position
        /// and forward.
        /// </summary>
        private Transform castPoint;

        public override bool Execute(bool isServerNotify = false)
        {
            nowoffsetTime = 0;

            //获取检测点
            castPoint = parentSkill.OwnerPawn.GetWeponSocketTransform(ryCastPointType); 
            
            return true;
        }
        //更新
        public override void RealUpdate(float dt)
        {
            nowoffsetTime += dt;
            // Example: oneHitTime 0.2 and dt 0.016 reach 0.208 on the 13th frame; the timer then
            // returns to 0, so the extra 0.008 is dropped.
            if (nowoffsetTime >= oneHitTime)
            {              
                TakeDamage();
                nowoffsetTime = 0;
            }
        }

        public void TakeDamage()
        {
            FPawn ownerPawn = parentSkill.OwnerPawn;
            if (null == ownerPawn)
            {
                FDebug.LogError("owenerPawn is null");
                return;
            }
            Vector3 startPos = castPoint.position;//圆柱检测起点
            Vector3 forward = castPoint.forward;//向前的方向;
            // In PVP, a player owner aims the cast at its aim position instead of along the
            // socket's forward.
            if (FGlobalMiscData.Instance.IsPVPMode() && ownerPawn.controller is FPlayerController)
            {
                forward = (FPlayerController.Instance.GetAimPositon() - startPos).normalized;
            }
            //检测其他的物体
            RaycastHit[] results = Physics.SphereCastAll(startPos, rycastRadius, forward, rycastDistence);
            // Damage is used when UseSkillEffectDamage is set, and the skill value otherwise.
            // Percent damage below can replace this per pawn.
            int damage = UseSkillEffectDamage ? Damage : parentSkill.skillEnv.skillValue;

            List<protocol.CSMatchSkillResultData> lsitDamageResult = new List<protocol.CSMatchSkillResultData>();
            List<FPawn> hitChecker = new List<FPawn>();
            for (var i = 0; i < results.Length; i++)
            {
                // A collider without FPawn may belong to a damage part, which resolves to its
                // owner pawn.
                FPawn pawn = results[i].transform.gameObject.GetComponent<FPawn>();
                if (null == pawn)
                {
                    FDamagePart damagePart = results[i].transform.gameObject.GetComponent<FDamagePart>();
                    if (null != damagePart) pawn = damagePart.GetOwnerPawn();
                }

                // A pawn hit through several colliders in one cast is handled only for its first
                // hit.
                if (hitChecker.Contains(pawn)) continue;
                
                if (null != pawn)
                {                                                            
                    pawn.exploreDamageHitPosition = results[i].point;
                    // Percent damage applies only outside PVP. It is a share of the target's
                    // maxHealth, capped at percentMaxDamage.
                    if (isPercentDamge && !FGlobalMiscData.Instance.IsPVPMode())
                    {
                        // Example: maxHealth 1000 with factor 0.05 gives 50; with percentMaxDamage
                        // 30 the damage becomes 30.
                        float percentDamage = pawn.maxHealth * ((ownerPawn is FPlayerPawn) ? parentSkill.skillEnv.skillBase.fPlayerSkillFactor : parentSkill.skillEnv.skillBase.fEnemySkillFactor);
                        #region 技能伤害计算模式-参考{异星矿场探索玩法——佣兵队伍伤害和治疗}文档
                        if (ownerPawn is FLansquenetPawn)
                        {
                            // Example: base 10, maxHealth 1000, factor 0.05 and skillPower 200
                            // give 10 + 1000 × 0.05 × 200 / 100 = 110.
                            percentDamage = parentSkill.skillEnv.skillBase.iLansquenetBaseDamage + pawn.maxHealth * parentSkill.skillEnv.skillBase.fLansquenetSkillFactor * parentSkill.skillEnv.skillPower / 100f;
                        }
                        #endregion
                        if (percentDamage > percentMaxDamage)
                        {
                            damage = percentMaxDamage;
                        }
                        else
                        {
                            damage = (int)percentDamage;
                        }
                    }

                    //如果是敌人才造成伤害
                    if (!FPawn.IsSameTeam(parentSkill.OwnerPawn, pawn))
                    {
                        // The returned amount is passed only to the lansquenet report below; the
                        // result record uses GetFinalDamage instead.
                        int finalDamage = pawn.TakeDamage(
                            damage, 
                            parentSkill.OwnerPawn, 
                            results[i].point, 
                            Vector3.zero, 
                            damageType, 
                            0f);

                        protocol.CSMatchSkillResultData stTmp = new protocol.CSMatchSkillResultData();

                        stTmp.iTargetId = pawn.GetID();
                        stTmp.iDamage = pawn.GetFinalDamage(damage, damageType);
                        stTmp.bKilled = (byte)(pawn.isDead ? 1 : 0);
                        Utility.ToProtoPos(stTmp.stPosition, pawn.GetHeadPostion());
                        lsitDamageResult.Add(stTmp);
                        
                        #region 异星矿场探索玩法——佣兵队伍伤害和治疗
                        if (null != parentSkill.OwnerPawn && parentSkill.OwnerPawn.IsLansquenet())
                        {
                            float distance = 0;
                            if (null != parentSkill.OwnerPawn && null != pawn)
                            {
                                distance = Vector3.Distance(parentSkill.OwnerPawn.transform.position, pawn.transform.position);
                            }
                            FGameManager.Instance.DesertStar.OnLansMakeSkillDmg(parentSkill.skillId, finalDamage, pawn.GetID(), distance);
                        }
                        #endregion
                    }

                    // Same-team pawns are recorded too, so each pawn is checked only once per
                    // tick.
                    hitChecker.Add(pawn);
                }
               
            }

            // Sent once per tick, after the loop, with the results of every pawn hit. -999 marks
            // damage that does not come from the skill value.
            if (null != parentSkill.OwnerPawn && null != parentSkill.OwnerPawn.controller && null != parentSkill.OwnerPawn.controller.actionSender)
            {
                if (UseSkillEffectDamage)
                {
                    parentSkill.OwnerPawn.controller.actionSender.SendSkillResult(-999, damageType, lsitDamageResult, parentSkill.OwnerPawn.transform.position);
                }
                else
                {
                    parentSkill.OwnerPawn.controller.actionSender.SendSkillResult(parentSkill.skillId, damageType, lsitDamageResult, parentSkill.OwnerPawn.transform.position);
                }
            }
        }
    }
}
