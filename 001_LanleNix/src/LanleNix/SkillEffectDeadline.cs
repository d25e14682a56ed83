/*
 * Shows the fire deadline countdown of DeadlineTime on the local player controller, only when the
 * skill owner is controlled by FPlayerController.
 */
using UnityEngine;

namespace LanleNix
{
    /// <summary>
    /// 火焰喷射器的倒计时Event
    /// </summary>
    public class SkillEffectDeadline : SkillEffect
    {
        public int DeadlineTime;
        
        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);

            if (parentSkill.OwnerPawn.controller is FPlayerController)
            {
                FPlayerController.Instance.ShowFireDeadline(DeadlineTime);
            }
            return true;
        }	
    }
}
