/*
 * Vehicle trigger that has the vehicle cached by the base call clear its enemy, returning false
 * when the sender has none.
 */
using UnityEngine;

public class Trigger_Vehicle_ClearEnemy : Trigger_Vehicle
{

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        base.OnTrigger(wayPoint, sender);

        if (myVehicleController != null)
        {
            myVehicleController.ClearEnemy();
            return true;
        }
        return false;
    }

}
