/*
 * Vehicle trigger that has the cached vehicle select an enemy by priority, passing false, then
 * start using skills with duration, firstDelay and intervalDelay. It returns false without a
 * vehicle controller.
 */
using UnityEngine;

public class Trigger_Vehicle_UseSkill : Trigger_Vehicle
{
    [TooltipAttribute("选敌优先级")]
    public EVehicleEnemyPriority priority;
    [TooltipAttribute("首次延时")]
    public float firstDelay;
    [TooltipAttribute("持续时间")]
    public float duration = 5;
    [TooltipAttribute("间隔延时")]
    public float intervalDelay = 5;

    public override bool OnTrigger (FWayPoint wayPoint, GameObject sender)
    {
        base.OnTrigger(wayPoint, sender);

        if (myVehicleController != null)
        {
            myVehicleController.SelectEnemy(priority, false);
            myVehicleController.StartUseSkill(duration, firstDelay, intervalDelay);
            return true;
        }
        return false;
    }
}
