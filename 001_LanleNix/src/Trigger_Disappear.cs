/*
 * Way point action that makes the arriving unit's pawn disappear into the Unit pool.
 */
using UnityEngine;

public class Trigger_Disappear : RouteTrigger
{
    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        if (sender != null)
        {
            FController receiver = sender.GetComponent<FController>();
            if (receiver != null && receiver.MyPawn != null)
            {
                receiver.MyPawn.Disappear(true, EPoolType.Unit);
            }
        }

        // Always returns false, unlike the base default of true, even when nothing was removed.
        return false;
    }
}
