/*
 * Applies one hit to the pawn found under the skill target. Execute runs base.Execute, then
 * CanExecute, and returns false for simulated owner pawns. With isServerNotify it hands the step
 * to the owner's FNetController by serial number and step. Otherwise it deals damage locally,
 * reports it with SendSkillResult, and passes the amount to one DesertStar handler chosen by the
 * attacker's kind. CanExecute adds range and crouch rules for melee, and SerializeToXml writes the
 * configuration as attributes.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

namespace LanleNix
{
    /// <summary>
    /// 伤害效果
    /// </summary>
    [System.Serializable]
    public class SkillEffectDamage : SkillEffect
    {
        [Tooltip("是使用技能伤害,还是使用effect中配置的伤害FA")]
        public bool useSkillEffectDamage = false;
        /// <summary>
        /// Used only when useSkillEffectDamage is set; otherwise the skill value is the damage.
        /// </summary>
        public int damage = 0;
        public DamageType damageType;

        [Tooltip("是否需要判断目标蹲下，跟类型DAMAGETYPE_MELEE配合使用")]
        public bool checkTargetCrouch = false;

        [Tooltip("近战可以攻击到的距离，跟类型DAMAGETYPE_MELEE配合使用")]
        public float attackDistance = 1;

        /// <summary>
        /// execute the effect 
        /// </summary>
        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);

            // base.Execute has already run, even when the checks below fail.
            if (!CanExecute())
            {
                return false;
            }
            if(parentSkill.OwnerPawn.IsSimPawn())
            {
                return false;
            }
            // The server-notify path applies no damage here and still returns true, even when the
            // controller is not an FNetController.
            if(isServerNotify)
            {
                if (parentSkill.OwnerPawn != null && parentSkill.OwnerPawn.GetController() != null)
                {
                    FNetController controller = parentSkill.OwnerPawn.GetController() as FNetController;
                    if (controller != null)
                    {
                        controller.ExecEffect_Skill(parentSkill.SerialNumber, parentSkill.Step);
					}
				}
            }
            else
            {
                if (useSkillEffectDamage)
                {
                    FDebug.LogError("useSkillEffectDamage will be discard in next version, skillId=" + this.parentSkill.skillId + ",prefab damage=" + this.damage);
                }


                int clientDamage = 0;

                // CanExecute has already made sure this pawn exists.
                FPawn pawn = parentSkill.skillTarget.GetComponentInChildren<FPawn>();
                if (useSkillEffectDamage)
                {
                    // The configured damage path uses skillTargetPoint as the hit point, while the
                    // skill value path uses the target's head position.
                    clientDamage = pawn.TakeDamage(damage, parentSkill.OwnerPawn, parentSkill.skillTargetPoint, Vector3.zero, damageType, 0f);

                    if (useSkillEffectDamage)
                    {
                        // -999 takes the place of the skill id when the effect's own damage is
                        // used.
                        SendSkillResult(parentSkill.OwnerPawn, pawn, -999, clientDamage, damageType);
                    }
                    else
                    {
                        SendSkillResult(parentSkill.OwnerPawn, pawn, parentSkill.skillId, clientDamage, damageType);
                    }
                }
                else
                {
                    clientDamage = pawn.TakeDamage(parentSkill.skillEnv.skillValue, parentSkill.OwnerPawn, pawn.GetHeadPostion(), Vector3.zero, damageType, 0f);

                    SendSkillResult(parentSkill.OwnerPawn, pawn, parentSkill.skillId, clientDamage, damageType);
                }

                FPawn attackerPawn = parentSkill.OwnerPawn;
                if (attackerPawn != null)
                {
                    // The checks run in order and only the first match reports: player-controlled,
                    // then bot or simulated, then hired friend, then lansquenet.
                    if (attackerPawn.IsPlayerControlledPawn())
                    {
                        FGameManager.Instance.DesertStar.OnPlayerMakeSkillDmg(clientDamage, pawn.GetID(), false, false);
                    }
                    else if (attackerPawn.IsBot() || attackerPawn.IsSimController())
                    {
                        FGameManager.Instance.DesertStar.OnMonsterAttack(clientDamage, pawn.GetID(), attackerPawn.IsBoss());
                    }
                    else if (attackerPawn.IsHireFriendLans())
                    {
                        FGameManager.Instance.DesertStar.OnFriendMakeSkillDmg(clientDamage, pawn.GetID());
                    }
                    else if (attackerPawn.IsLansquenet())
                    {
                        float distance = 0;
                        if (null != attackerPawn && null != pawn)
                        {
                            distance = Vector3.Distance(attackerPawn.transform.position, pawn.transform.position);
                        }
                        FGameManager.Instance.DesertStar.OnLansMakeSkillDmg(parentSkill.skillId, clientDamage, pawn.GetID(), distance);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 检测目标是否可以执行
        /// </summary>
        /// <returns></returns>
        public bool CanExecute()
        {
            // Returns false when there is no skill, no target, or no pawn under the target; only
            // melee damage adds further checks.
            if (null == parentSkill || null == parentSkill.skillTarget)
            {
                return false;
            }

            FPawn pawn = parentSkill.skillTarget.GetComponentInChildren<FPawn>();
            if (null == pawn)
            {
                return false;
            }

            if (damageType == DamageType.DAMAGETYPE_MELEE)
            {
                Vector3 attackerPos = parentSkill.OwnerPawn.transform.position;
                Vector3 enemyPos = pawn.transform.position;

                //获取敌人所在的角色检测体的大小
                NavMeshAgent meshAgent = pawn.GetComponentInParent<NavMeshAgent>();
                // A target without a NavMeshAgent skips the range and crouch checks and passes.
                if (null == meshAgent)
                {
                    return true;
                }
                
                //算出攻击距离
                float distance = Vector3.Distance(attackerPos, enemyPos) - meshAgent.radius;
                
                //不是近战单位跳过
                if (distance > attackDistance)
                {
                    // Distance counts from the target's agent radius. Example: centers 2.5 apart
                    // with radius 0.5 give 2.0, which is beyond an attackDistance of 1, so the hit
                    // is refused.
                    return false;
                }

                //检测对方是否在蹲下
                if (checkTargetCrouch && (pawn.GetController() is FPlayerController))
                {
                    FPlayerController fpc = pawn.GetController() as FPlayerController;
                    // When checkTargetCrouch is set, a crouching player-controlled target cannot
                    // be hit.
                    if (fpc.IsCrouchState())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// serialize it to xml element
        /// </summary>
		public override void SerializeToXml(XmlDocument doc, XmlElement parent)
        {
            XmlElement xmlelem = doc.CreateElement(GetType().Name);
            // This flag is written as 1 or 0, while checkTargetCrouch below is written with
            // bool.ToString.
            xmlelem.SetAttribute("useSkillEffectDamage", (useSkillEffectDamage ? 1 : 0).ToString());
            xmlelem.SetAttribute("damage", damage.ToString());
            xmlelem.SetAttribute("damageType", ((int)damageType).ToString());
            xmlelem.SetAttribute("attackDistance", attackDistance.ToString());
            xmlelem.SetAttribute("checkTargetCrouch", checkTargetCrouch.ToString());


            // With a null parent the element is created but not attached to the document tree.
            if (parent != null)
            {
                parent.AppendChild(xmlelem);
            }
        }
    }
}
