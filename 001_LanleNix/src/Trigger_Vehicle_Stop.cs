/*
 * Vehicle trigger that pauses the arriving vehicle and resumes it when stopTime passes or when an
 * InLevelEvent with startEventID arrives. Once that event has arrived, eventReceived stays set, so
 * later triggers no longer pause vehicles.
 */
using System.Collections;
using UnityEngine;

public class Trigger_Vehicle_Stop : Trigger_Vehicle
{
    public int startEventID;
    private bool eventReceived = false;
    public float stopTime = 5;

    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        if (!base.OnTrigger(wayPoint,sender))
        {
            return false;
        }

        if (myVehicleController != null)
        {
            if (!eventReceived)
            {
                myVehicleController.PauseMove();

                // A stopTime of zero or less leaves the vehicle paused until the start event.
                if(stopTime > 0)
                {
                    var vehicle = myVehicleController;
                    StartCoroutine(DelayedAction(stopTime, () =>
                    {
                        // The timer resumes the vehicle cached at trigger time unless the event
                        // has already resumed it. After the event, it still resumes a vehicle that
                        // has since been replaced in myVehicleController.
                        if (vehicle != null && (!eventReceived || vehicle != myVehicleController))
                        {
                            ContinueMove(vehicle);
                        }
                    }));
                }
            }
            
            return true;
        }

        return false;
        
    }

    public override void OnInLevelEvent(int eventID)
    {
        if (eventID == startEventID)
        {
            eventReceived = true;
            // Cancels any pending ContinueMove call; the timer skips the vehicle resumed here.
            CancelInvoke("ContinueMove");
            // Resumes whichever vehicle last went through OnTrigger.
            ContinueMove();
        }
    }


    private IEnumerator DelayedAction(float delay, System.Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    /// <summary>
    /// 继续移动
    /// </summary>
    public virtual void ContinueMove()
    {
        if (myVehicleController != null)
        {
            myVehicleController.ResumeMove();
        }
    }

    /// <summary>
    /// Resumes the vehicle cached when its stop timer was set.
    /// </summary>
    protected virtual void ContinueMove(FVehicleController vehicle)
    {
        vehicle.ResumeMove();
    }
}
