/*
 * Stop trigger that, instead of resuming the paused vehicle, restarts it on newRoute after
 * stopTime. Both ContinueMove overrides are empty, so the base timer and start event leave the
 * vehicle paused. Each trigger queues one restart and schedules one TryRestartVehicle, which runs
 * queued restarts first-in first-out.
 */
using System.Collections.Generic;
using UnityEngine;

public class Trigger_Vehicle_SwitchRoute : Trigger_Vehicle_Stop
{
    public GameObject newRoute;

    private readonly Queue<System.Action> pendingRestarts = new Queue<System.Action>();

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        if (!base.OnTrigger(wayPoint,sender))
        {
            return false;
        }

        if (myVehicleController != null && myVehicleController.SpawnWaveItem !=null &&  newRoute !=null)
        {
            FRoute fr = newRoute.GetComponent<FRoute>();
            if (fr != null )
            {
                // 暂停一段时间后继续按新路线前进
                var vc = myVehicleController;
                // The controller is captured now because myVehicleController is overwritten by the
                // next vehicle to trigger.
                pendingRestarts.Enqueue(() =>
                {
                    if (vc != null && vc.SpawnWaveItem != null)
                    {
                        vc.SpawnWaveItem.StartVehicle(vc.VehicleSpawn, vc.MyLevel, fr, false);
                    }
                });
                Invoke("TryRestartVehicle", stopTime);
                return true;
            }
        }
        return false;
    }

    void TryRestartVehicle()
    {
        if (pendingRestarts.Count > 0)
        {
            pendingRestarts.Dequeue()();
        }
    }


    public override void ContinueMove()
    {
    }

    protected override void ContinueMove(FVehicleController vehicle)
    {
    }
}
