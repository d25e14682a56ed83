/*
 * Route trigger that asks the arriving sender's AI controller to start a timer of duration seconds
 * for this waypoint's GameObject. It returns the controller's result, or true without a
 * controller.
 */
using UnityEngine;

public class Trigger_StartTimer : RouteTrigger
{
    public float duration;

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        if (sender != null)
        {
            FAIController aiController = sender.GetComponent<FAIController>();
            if (aiController != null)
            {
                return aiController.OnStartTimer(wayPoint.gameObject, duration);
            }
        }
        return true;
    }
}
