/*
 * Vehicle trigger that enables or disables the bots' AI on the sender's vehicle controller
 * according to isActive.
 */
using UnityEngine;

public class Trigger_Vehicle_ChangeBotsAIState : Trigger_Vehicle
{
    public bool isActive;

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        // The base result is not consulted, so the trigger count advances but does not stop the
        // switch.
        base.OnTrigger(wayPoint,sender);
        if (sender != null)
        {
            FVehicleController vc = sender.GetComponent<FVehicleController>();
            if (vc != null )
            {
                if (isActive)
                {
                    vc.EnableBotsAI();
                }
                else
                {
                    vc.DisableBotsAI();
                }
            }
        }

        return true;
    }
}
