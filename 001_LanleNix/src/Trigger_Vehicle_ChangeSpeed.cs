/*
 * Vehicle trigger that sets the moveSpeed of the sender vehicle's pawn, default 4. The base
 * trigger limit does not gate the change.
 */
using UnityEngine;

public class Trigger_Vehicle_ChangeSpeed : Trigger_Vehicle
{
    public float moveSpeed = 4;

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        base.OnTrigger(wayPoint, sender);
        if (sender != null)
        {
            FVehicleController vc = sender.GetComponent<FVehicleController>();
            if (vc != null && vc.MyPawn != null)
            {
                vc.MyPawn.moveSpeed = moveSpeed;
            }
        }

        return true;
    }
}
