/*
 * Trigger that forwards arrival at a way point to the receiver's AI controller.
 */
using UnityEngine;

public class Trigger_FixBomb_CheckFireControl : TriggerBase
{
    public GameObject[] targetPlayerBunkers;

    public override bool OnTrigger(GameObject receiver, GameObject sender)
    {
        if (receiver != null)
        {
            FAIController ai = receiver.GetComponent<FAIController>();
            if (ai != null)
            {
                // The controller's own result is returned. Without a receiver or a controller, the
                // trigger reports true.
                return ai.OnEnterWayPoint(sender);
            }
        }

        return true;
    }
}
