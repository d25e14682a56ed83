/*
 * Shows or hides the skill owner when executed by setting its visibility to the opposite of
 * isHide, so false makes it visible; nothing changes when there is no skill or owner.
 */
using UnityEngine;
using tdrStruct;

namespace LanleNix
{
    public class SkillEffectHide : SkillEffect
    {
        public bool isHide = false;

        public SkillEffectHide()
        {
        }

        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);

            if (parentSkill != null && parentSkill.OwnerPawn != null)
            {
                parentSkill.OwnerPawn.IsVisible = !isHide;
            }

            return true;
        }
        
    }
}//end of namespace LanleNix
