/*
 * Vehicle trigger that fires InLevelEvent with eventID synchronously, which Trigger_Vehicle
 * listeners receive through OnInLevelEvent.
 */
using UnityEngine;

public class Trigger_Vehicle_SendLevelEvent : Trigger_Vehicle
{
    public int eventID;

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        InLevelEvent evt = new InLevelEvent(eventID);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.InLevelEvent, evt, null);

        return true;
    }

}
