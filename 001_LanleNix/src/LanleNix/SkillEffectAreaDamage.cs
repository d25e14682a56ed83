/*
 * Applies one area hit around the skill owner: a sphere of DamageRadius is tested, each collider
 * is resolved to a pawn either directly or through its FDamagePart, and enemies inside the
 * configured arc are hit. Execute first runs CheckIsHitted, which only asks whether the local
 * player's pawn is such an enemy. It then either hands the effect to the owner's FNetController
 * for a server notification or calls AreaDamageOnece. AreaDamageOnece damages and reports victims
 * only when the owner is the local player's pawn, and both methods share the arc rules through
 * IsInAngle.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using protocol;
using UnityEngine;

namespace LanleNix
{
    public class SkillEffectAreaDamage : SkillEffect
    {
        [Tooltip("是否使用技能伤害,还是使用effect上配置的伤害FA")]
        public bool UseSkillEffectDamage;
        [Tooltip("当UseSkillEffectDamage不勾选,而填的固定伤害值")]
        public int Damage;
        [Tooltip("伤害类型")]
        public DamageType damageType;

        /// <summary>
        /// Full arc width in degrees: 360 or -360 hits all around and 0 hits nothing. A positive
        /// value is a cone around the owner's forward, and a negative one is a cone of width
        /// -DamageAngle around the owner's back.
        /// </summary>
        [Tooltip("")]
        public int DamageAngle = 180;
        [Tooltip("伤害半径")]
        public float DamageRadius = 2.0f;

        /// <summary>
        /// 0 hits nothing, any negative value means no cap, and a positive value stops after that
        /// many enemies.
        /// </summary>
        [Tooltip("最大的伤害目标")]
        public int MaxTarget = -1;
      
        /// <summary>
        /// Returns CheckIsHitted's result on both branches; the server-notify branch deals no
        /// damage itself.
        /// </summary>
        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);
            bool retIsMainRole = CheckIsHitted();
            if(isServerNotify)
            {
                if (null != parentSkill.OwnerPawn && null != parentSkill.OwnerPawn.GetController())
                {
                    FNetController controller = parentSkill.OwnerPawn.GetController() as FNetController;
                    if (null != controller)
                    {
                        controller.ExecEffect_Skill(parentSkill.SerialNumber, parentSkill.Step);
                    }
                }
                return retIsMainRole;
            }
            else
            {
                return AreaDamageOnece(retIsMainRole);
            }
        }

        public bool AreaDamageOnece(bool isHitMainRole)
        {
            if (UseSkillEffectDamage)
                FDebug.LogError("UseSkillEffectDamage will be discard in next version, skillId=" + parentSkill.skillId + ",prefab damage=" + Damage);
            FPawn MainPawn = parentSkill.OwnerPawn;
            // Skills owned by any pawn other than the local player's pawn deal no damage here and
            // return isHitMainRole unchanged.
            if (null == MainPawn || MainPawn != FPlayerController.Instance.MyPawn)
            {
                return isHitMainRole;
            }
            if (DamageAngle == 0 || MaxTarget == 0)
            {
                return isHitMainRole;
            }
            bool isAllAngle = Math.Abs(DamageAngle) == 360;
            bool isAngleOver0 = DamageAngle < 0 ? false : true;
            // Half-arc compared against Vector3.Angle, which lies in 0..180. Example: DamageAngle
            // 180 gives 90, so targets under 90 degrees off forward are hit; DamageAngle -90 gives
            // (-90+360)>>1 = 135, and IsInAngle then hits targets over 135 degrees off forward,
            // which is a 90-degree cone behind.
            int effectAngle = (isAngleOver0 ? DamageAngle : (DamageAngle + 360)) >> 1;
            int damage = UseSkillEffectDamage ? Damage : parentSkill.skillEnv.skillValue;
            bool isLimitedPop = MaxTarget > 0;

            int popCount = 0;
            // Colliders are not sorted here, so a positive MaxTarget takes the first enemies in
            // collider order, not the nearest.
            Collider[] colliders = Physics.OverlapSphere(MainPawn.transform.position, DamageRadius);
            if (null != colliders && colliders.Length > 0)
            {
                List<CSMatchSkillResultData> victims = new List<CSMatchSkillResultData>();
                List<FPawn> AllPawns = new List<FPawn>();
                for (int j = 0; j < colliders.Length; j++)
                {
                    FPawn pawn = colliders[j].gameObject.GetComponent<FPawn>();
                    if (null == pawn)
                    {
                        FDamagePart damagePart = colliders[j].gameObject.GetComponent<FDamagePart>();
                        if (null != damagePart)
                        {
                            pawn = damagePart.GetOwnerPawn();
                        }
                    }
                    if (null == pawn || pawn.isDead || pawn == MainPawn)
                        continue;
                    // A pawn with several colliders in the sphere is handled once, not once per
                    // collider.
                    if (AllPawns.Contains(pawn))
                        continue;
                    AllPawns.Add(pawn);
                    if (!FPawn.IsSameTeam(MainPawn, pawn))
                    {
                        if (isAllAngle || IsInAngle(MainPawn.transform.forward, (pawn.transform.position - MainPawn.transform.position).normalized, isAngleOver0, effectAngle))
                        {
                            pawn.TakeDamage(damage, parentSkill.OwnerPawn, parentSkill.skillTargetPoint, Vector3.zero, damageType);
                            CSMatchSkillResultData oneVictim = new CSMatchSkillResultData();
                            oneVictim.iTargetId = pawn.GetID();
                            // The reported damage is recomputed with GetFinalDamage, and the kill
                            // flag is read after TakeDamage so it includes this hit.
                            oneVictim.iDamage = pawn.GetFinalDamage(damage, damageType);
                            oneVictim.bKilled = ((byte)(pawn.isDead ? 1 : 0));
                            Utility.ToProtoPos(oneVictim.stPosition, pawn.GetHeadPostion());
                            victims.Add(oneVictim);
                            if (isLimitedPop)
                            {
                                if ((++popCount) >= MaxTarget)
                                    break;
                            }
                        }
                    }
                }
                // A result is sent whenever the sphere found any collider, even with no victims,
                // while an empty sphere sends nothing. With UseSkillEffectDamage the skill id sent
                // is -999.
                if (null != MainPawn && null != MainPawn.controller && null != MainPawn.controller.actionSender)
                {
                    if (UseSkillEffectDamage)
                        MainPawn.controller.actionSender.SendSkillResult(-999, damageType, victims, MainPawn.transform.position);
                    else
                        MainPawn.controller.actionSender.SendSkillResult(parentSkill.skillId, damageType, victims, MainPawn.transform.position);
                }
            }
            return isHitMainRole;
        }

    
        /// <summary>
        /// 是否在伤害范围内
        /// </summary>
        private bool IsInAngle(Vector3 forwardVector, Vector3 toTargetVector, bool isAngleOver0, int effectAngle)
        {
            // Both comparisons are strict, so a target exactly on the half-arc edge is outside.
            float targetAngle = Vector3.Angle(forwardVector, toTargetVector);
            return isAngleOver0 ? Math.Abs(targetAngle) < effectAngle : Math.Abs(targetAngle) > effectAngle;
        }

        public override void SerializeToXml(XmlDocument doc, XmlElement parent)
        {
            // The element is named after the runtime type, so subclasses are written under their
            // own names; the bool is written as 1 or 0 and damageType as its integer.
            XmlElement node = doc.CreateElement(GetType().Name);
            node.SetAttribute("damageType", ((int)damageType).ToString());
            int useSkillEffect = UseSkillEffectDamage ? 1 : 0;
            node.SetAttribute("useSkillEffectDamage", useSkillEffect.ToString());
            node.SetAttribute("Damage", Damage.ToString());
            node.SetAttribute("DamageAngle", DamageAngle.ToString());
            node.SetAttribute("DamageRadius", DamageRadius.ToString());
            node.SetAttribute("MaxTarget", MaxTarget.ToString());
            // With a null parent the node is built but not attached.
            if (null != parent)
                parent.AppendChild(node);
        }

        /// <summary>
        /// Uses the same sphere and arc as AreaDamageOnece but considers only the local player's
        /// pawn. It returns true on the first match, deals no damage and does not check whether
        /// that pawn is dead.
        /// </summary>
        protected bool CheckIsHitted()
        {
            FPawn MainPawn = parentSkill.OwnerPawn;
            if (null == MainPawn)
            {
                return false;
            }
            if (DamageAngle == 0 || MaxTarget == 0)
            {
                return false;
            }
            bool isAllAngle = Math.Abs(DamageAngle) == 360;
            bool isAngleOver0 = DamageAngle < 0 ? false : true;
            int effectAngle = (isAngleOver0 ? DamageAngle : (DamageAngle + 360)) >> 1;
            int damage = UseSkillEffectDamage ? Damage : parentSkill.skillEnv.skillValue;
            bool isLimitedPop = MaxTarget > 0;
            Collider[] colliders = Physics.OverlapSphere(MainPawn.transform.position, DamageRadius);
            if (null != colliders && colliders.Length > 0)
            {
                List<CSMatchSkillResultData> victims = new List<CSMatchSkillResultData>();
                List<FPawn> AllPawns = new List<FPawn>();
                for (int j = 0; j < colliders.Length; j++)
                {
                    FPawn pawn = colliders[j].gameObject.GetComponent<FPawn>();
                    if (null == pawn)
                    {
                        FDamagePart damagePart = colliders[j].gameObject.GetComponent<FDamagePart>();
                        if (null != damagePart)
                        {
                            pawn = damagePart.GetOwnerPawn();
                        }
                    }
                    if(pawn != FPlayerController.Instance.MyPawn)
                    {
                        continue;
                    }

                    if (AllPawns.Contains(pawn))
                        continue;
                   
                    if (!FPawn.IsSameTeam(MainPawn, pawn))
                    {
                        if (isAllAngle || IsInAngle(MainPawn.transform.forward, (pawn.transform.position - MainPawn.transform.position).normalized, isAngleOver0, effectAngle))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
