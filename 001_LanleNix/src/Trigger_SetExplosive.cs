/*
 * Route trigger whose handler takes no action and returns true.
 */
using UnityEngine;

public class Trigger_SetExplosive : RouteTrigger
{
    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        return true;
    }
}
