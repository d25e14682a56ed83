/*
 * Heals a pawn by a percentage of its own maxHealth. Execute forwards server-notified skills to
 * the owner's FNetController and then picks the recipients by addHpType. AddHp turns the
 * percentage into hit points for each recipient, heals only for locally started calls, and
 * attaches a pooled particle effect. It has no skill-power scaling, team mode or skill-result
 * sending. SerializeToXml writes the percentage and the type.
 */
using System;
using System.Xml;
using protocol;
using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// 根据目标最大生命的百分比增加HP
    /// 
    /// </summary>
    public class SkillEffectAddHpPercent : SkillEffect
    {
        /// <summary>
        /// Stored by SerializeToXml as Self=0, Target=1, SelfAndTarget=2.
        /// </summary>
        public enum AddHpType
        {
            Self,
            Target,
            SelfAndTarget
        }

        /// <summary>
        /// A whole-number percentage: 25 means a quarter of the recipient's maxHealth.
        /// </summary>
        public int addHpPercent = 0;
        [Tooltip("给谁增加HP")]
        public AddHpType addHpType = AddHpType.Self;
        [Tooltip("加血粒子效果")]
        public GameObject healEffectTemplate = null;//加血粒子效果

        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);

            if (null == parentSkill)
            {
                FFileLogger.LogError("SkillEffectReborn::Execute\tparentSkill == null");
                return false;
            }

            // On a server notify the heal is not applied locally; the serial number and step go to
            // the network controller.
            if (isServerNotify && parentSkill.OwnerPawn != null && parentSkill.OwnerPawn.GetController() != null)
            {
                FNetController controller = parentSkill.OwnerPawn.GetController() as FNetController;
                if (controller != null)
                {
                    controller.ExecEffect_Skill(parentSkill.SerialNumber, parentSkill.Step);
                }
            }
            switch (addHpType)
            {
                case AddHpType.Self:
                    AddHp(isServerNotify, addHpPercent, parentSkill.OwnerPawn, parentSkill.OwnerPawn);
                    break;
                case AddHpType.SelfAndTarget:
                    // SelfAndTarget heals the owner first, even when skillTarget is missing; each
                    // pawn gets its own percentage of its own maxHealth.
                    AddHp(isServerNotify, addHpPercent, parentSkill.OwnerPawn, parentSkill.OwnerPawn);
                    if (null != parentSkill.skillTarget)
                    {
                        FPawn targetPawn = parentSkill.skillTarget.GetComponentInChildren<FPawn>();
                        AddHp(isServerNotify, addHpPercent, targetPawn, parentSkill.OwnerPawn);
                    }
                    else
                    {
                        FFileLogger.LogError(string.Format("SkillEffectReborn::Execute\tnull == parentSkill.skillTarget addHpType:{0}", addHpType));
                    }
                    break;
                case AddHpType.Target:
                    if (null != parentSkill.skillTarget)
                    {
                        // The target pawn is searched among skillTarget's children; a null result
                        // is logged in AddHp.
                        FPawn targetPawn = parentSkill.skillTarget.GetComponentInChildren<FPawn>();
                        AddHp(isServerNotify, addHpPercent, targetPawn, parentSkill.OwnerPawn);
                    }
                    else
                    {
                        FFileLogger.LogError(string.Format("SkillEffectReborn::Execute\tnull == parentSkill.skillTarget addHpType:{0}", addHpType));
                    }
                    break;
            }

            // Returns true even when the target was missing.
            return true;
        }

        /// <summary>
        /// The amount is computed per recipient, so in SelfAndTarget the owner and the target can
        /// receive different hit points.
        /// </summary>
        private void AddHp(bool isServerNotify, int hpPercent, FPawn targetPawn, FPawn sourcePawn)
        {
            if (null == targetPawn)
            {
                FFileLogger.LogError("SkillEffectAddHp::AddHp\tnull == targetPawn");
                return;
            }
            // The result is rounded up: maxHealth 1234 at 10% gives 123.4 and heals 124, so any
            // positive percent of a positive maxHealth heals at least 1.
            int hp = Mathf.CeilToInt(targetPawn.maxHealth * (hpPercent / 100f));
            // On a server notify only the visual effect plays here.
            if (!isServerNotify)
            {
                targetPawn.HealDamage(hp, sourcePawn);
            }

            if (null != healEffectTemplate)
            {
                try
                {
                    // The effect comes from the Effect pool; if spawning fails this is logged and
                    // skipped after the heal.
                    GameObject healEffect = FPoolUtils.Spawn(healEffectTemplate, EPoolType.Effect);
                    if (null == healEffect)
                    {
                        FFileLogger.LogError("SkillEffectAddHpPercent::AddHp\tnull == healEffect");
                        return;
                    }
                    // The pawn is given the effect to despawn, and a zero local pose keeps it on
                    // the pawn's origin.
                    targetPawn.AddDespawnEffect(healEffect);
                    healEffect.transform.parent = targetPawn.transform;
                    healEffect.transform.localPosition = Vector3.zero;
                    healEffect.transform.localEulerAngles = Vector3.zero;

                    ParticleSystem ps = healEffect.GetComponent<ParticleSystem>();
                    if (null != ps)
                    {
                        // Restarting via Stop and Play makes a reused pooled system play from the
                        // beginning.
                        ps.Stop();
                        ps.Play();
                    }
                }
                catch (Exception ex)
                {
                    FFileLogger.LogError(string.Format("SkillEffectAddHp::AddHp play healEffect error!ex.StackTrace:{0}\r\nex.Message:{1}", ex.StackTrace, ex.Message));
                }
            }
        }

        /// <summary>
        /// Only addHpPercent and addHpType are written; the node is attached only when parent is
        /// non-null.
        /// </summary>
        public override void SerializeToXml(XmlDocument doc, XmlElement parent)
        {
            XmlElement nodeNew = doc.CreateElement(GetType().Name);
            nodeNew.SetAttribute("addHpPercent", addHpPercent.ToString());
            nodeNew.SetAttribute("addHpType", ((int)addHpType).ToString());
            if (null != parent)
            {
                parent.AppendChild(nodeNew);
            }
        }
    }
}
