/*
 * Stops the vehicle as Trigger_Vehicle_Stop does, then makes all its passengers leave. It returns
 * false when the sender has no vehicle controller.
 */
using UnityEngine;

public class Trigger_Vehicle_GetoffPassengers : Trigger_Vehicle_Stop
{

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        base.OnTrigger(wayPoint, sender);

        if (myVehicleController != null)
        {
            myVehicleController.AllPassengerLeave();
            return true;
        }
        return false;
    }
}
