using UnityEngine;

/// <summary>
/// Pauses the vehicle and resumes it after stopTime or when the start event arrives.
/// </summary>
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
            // Once the start event has been seen, later passes do not stop the vehicle.
            if (!eventReceived)
            {
                myVehicleController.PauseMove();

                // With zero or less, only the start event resumes the vehicle.
                if(stopTime > 0)
                {
                    Invoke("ContinueMove", stopTime);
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
            // Cancels the pending timer so the vehicle is not resumed twice.
            CancelInvoke("ContinueMove");
            ContinueMove();
        }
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
}
