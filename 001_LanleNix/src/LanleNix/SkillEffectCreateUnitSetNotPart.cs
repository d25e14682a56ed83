/*
 * When the base effect succeeds, detaches the pawn of the skill's last created object from its
 * parent pawn by clearing ParentPawn.
 */
using UnityEngine;

namespace LanleNix
{  
    /// <summary>
    /// 从spawn点上创建单位并将其部件设置为NA
    /// </summary>
    public class SkillEffectCreateUnitSetNotPart : SkillEffect
    {
        public override bool Execute(bool isServerNotify = false)
        {
            // A failed base effect returns false and changes nothing.
            if (!base.Execute(isServerNotify))
            {
                return false;
            }

            // Nothing is changed when no object was recorded or it has no controlled pawn.
            if (null != parentSkill.skillEnv.lastCreateObject)
            {
                FController ct = parentSkill.skillEnv.lastCreateObject.GetComponent<FController>();
                if (null != ct && ct.MyPawn != null)
                {
                    ct.MyPawn.ParentPawn = null;
                }
            }

            return true;
        }
    }
}
