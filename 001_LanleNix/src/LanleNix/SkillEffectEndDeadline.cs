/*
 * After the base effect, ends the fire deadline countdown on the local player controller, whoever
 * owns the skill.
 */
using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// 火焰喷射器的倒计时Event
    /// </summary>
    public class SkillEffectEndDeadline : SkillEffect
    {
        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);
            FPlayerController.Instance.EndFireDeadline();
            return true;
        }
    }
}
