/*
 * Makes an FExplosionPawn owner blow itself up with the skill value as its damage. For server
 * notifications, it hands the step to the owner's FNetController instead. SerializeToXml writes
 * explosionRadius and the numeric damageType as attributes.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

namespace LanleNix
{
    /// <summary>
    /// 爆炸效果
    /// </summary>
    public class SkillEffectExplosion : SkillEffect
    {
        public float explosionRadius = 2.0f;
        public DamageType damageType = DamageType.DAMAGETYPE_EXPLOSION;

        /// <summary>
        /// execute the effect 
        /// </summary>
        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);

            if (!isServerNotify)
            {                
                if (null != parentSkill && null != parentSkill.OwnerPawn)
                {
                    FExplosionPawn pawn = parentSkill.OwnerPawn as FExplosionPawn;
                    // Owners that are not FExplosionPawn are left untouched, and Execute still
                    // returns true.
                    if (null != pawn)
                    {
                        // The damage is assigned before Suicide is called, so the pawn already
                        // holds the skill value then.
                        pawn.damage = parentSkill.skillEnv.skillValue;
                        pawn.Suicide(protocol.SuicideReason.SuicideReason_Skill);
                    }
                }   
            }
            else
            {
                if (null != parentSkill.OwnerPawn && null != parentSkill.OwnerPawn.GetController())
                {
                FNetController controller = parentSkill.OwnerPawn.GetController() as FNetController;
                // A controller that is not an FNetController does nothing here.
                if (controller != null)
                {
                        controller.ExecEffect_Skill(parentSkill.SerialNumber, parentSkill.Step);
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
            xmlelem.SetAttribute("explosionRadius", explosionRadius.ToString());
            xmlelem.SetAttribute("damageType", ((int)damageType).ToString());

            // With a null parent the element is created but not attached to the document tree.
            if (parent != null)
            {
                parent.AppendChild(xmlelem);
            }
        }
    }
}
