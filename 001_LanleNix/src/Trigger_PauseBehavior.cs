/*
 * Route trigger that asks the arriving sender's AI controller to pause its behavior and returns
 * its result. Without a controller it returns true.
 */
using UnityEngine;

public class Trigger_PauseBehavior : RouteTrigger
{
    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        if (sender != null)
        {
            FAIController aiController = sender.GetComponent<FAIController>();
            if (aiController != null)
            {
                return aiController.OnPauseBehavior(sender);
            }
        }
        return true;
    }
}
