/*
 * Vehicle trigger that has the cached vehicle controller select an enemy with the given priority,
 * passing true. It returns false without a controller.
 */
using UnityEngine;


// 选择车内乘客目标
public class Trigger_Vehicle_SelectEnemy : Trigger_Vehicle
{

    public EVehicleEnemyPriority priority;

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        base.OnTrigger(wayPoint, sender);

        if (myVehicleController != null)
        {
            myVehicleController.SelectEnemy(priority, true);
            return true;
        }
        return false;
    }
}
