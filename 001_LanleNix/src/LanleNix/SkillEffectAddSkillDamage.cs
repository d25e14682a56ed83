/*
 * Multiplies the skillValue of another skill, found in the owner's weaponManager.skillList by
 * skillId, by addDamageRate. The value is changed in place and truncated, so repeated runs
 * compound: 150 × 1.5 gives 225, and a second run gives 337.5, stored as 337.
 */
using System.Xml;
using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// 增加fPawn某个技能的伤害
    /// 
    /// </summary>
    public class SkillEffectAddSkillDamage : SkillEffect
    {
        public int skillId;
        /// <summary>
        /// A rate of 1 leaves the skill unchanged; values below 1 lower it.
        /// </summary>
        public float addDamageRate = 1;

        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);

            // A missing owner or weaponManager leaves everything unchanged, and Execute still
            // returns true.
            if (null != parentSkill && null != parentSkill.OwnerPawn && null != parentSkill.OwnerPawn.weaponManager)
            {
                for (int i = 0; i < parentSkill.OwnerPawn.weaponManager.skillList.Count; i++)
                {
                    // Only the first skill with a matching skillId is changed.
                    if (parentSkill.OwnerPawn.weaponManager.skillList[i].skillId == skillId)
                    {
                        float damge = parentSkill.OwnerPawn.weaponManager.skillList[i].skillEnv.skillValue * addDamageRate;
                        parentSkill.OwnerPawn.weaponManager.skillList[i].skillEnv.skillValue = (int)damge;
                        break;
                    }
                }
            }

            return true;
        }

        public override void SerializeToXml(XmlDocument doc, XmlElement parent)
        {
            XmlElement nodeNew = doc.CreateElement(GetType().Name);
            nodeNew.SetAttribute("skillId", skillId.ToString());
            nodeNew.SetAttribute("addDamageRate", addDamageRate.ToString());
            if (null != parent)
            {
                parent.AppendChild(nodeNew);
            }
        }
    }
}
