/*
 * Vehicle trigger that takes the player out of the vehicle. Once the base check passes, it clears
 * isInVehicle and places the player at tranformPoint, optionally firing PlayerMoveTrigger one
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trigger_VehiclePlayerGetoff : Trigger_Vehicle
{
    public Transform tranformPoint = null;                  // 玩家离开载具后所在位置
    public bool notifyPlayerMove = false;

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        // The base limit and vehicle check gate everything below, including the delayed
        // notification.
        if (!base.OnTrigger(wayPoint, sender))
        {
            return false;
        }

        if (tranformPoint != null)
        {
            if (FPlayerController.Instance != null)
            {
                FPlayerController.Instance.isInVehicle = false;
                FPlayerController.Instance.transform.position = tranformPoint.position;
                FPlayerController.Instance.transform.rotation = tranformPoint.rotation;
            }
        }
        else
        {
            FDebug.LogError("Trigger_VehiclePlayerGetoff, tranformPoint == null");
        }

        if (notifyPlayerMove )
        {
            // The coroutine runs on this trigger, so it stops if this object is disabled or
            // destroyed within the second.
            StartCoroutine(DelayNotifyPlayerMove(1.0f));
        }

        return false;
    }

    IEnumerator DelayNotifyPlayerMove(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PlayerMoveTrigger, null, null);
        yield return null;

    }

}
