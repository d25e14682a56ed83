/*
 * Base for route triggers that act on a vehicle. OnTrigger caches the sender's FVehicleController
 * in myVehicleController for subclasses and enforces an optional trigger limit. From Awake to
 * OnDestroy, each instance listens for InLevelEvent through the root dispatcher and hands its
 * eventID to OnInLevelEvent, which subclasses override.
 */
using System;
using UnityEngine;

public abstract class Trigger_Vehicle : RouteTrigger, IEventListener
{
    /// <summary>
    /// Zero or negative means unlimited. For example, 2 lets the first two vehicle triggers through
    /// and refuses every later one.
    /// </summary>
    public int maxTriggerNumber = 0 ;               // 最多触发次数
    protected int currentTriggerCount = 0 ;        // 当前触发次数

    protected FVehicleController myVehicleController;

    private uint[] eventKeyArray = new uint[] {
        FEventDefine.InLevelEvent, 
    };


    public override void Awake()
    {
        base.Awake();

        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }


    public override bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        // Overwritten on every call, so it becomes null when the sender has no vehicle controller,
        // and the method then returns false.
        myVehicleController = sender.GetComponent<FVehicleController>();
        if (myVehicleController != null)
        {
            if (maxTriggerNumber > 0)
            {
                if (currentTriggerCount < maxTriggerNumber)
                {
                    currentTriggerCount++ ;
                    return true ;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        return false;

    }


    /// <summary>
    /// Empty hook called for each InLevelEvent received; subclasses react to their own event IDs
    /// here.
    /// </summary>
    public virtual void OnInLevelEvent(int eventID)
    {

    }

    #region IEventListener
    public virtual bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case FEventDefine.InLevelEvent:
                {
                    // param1 must be an InLevelEvent; anything else is ignored.
                    InLevelEvent inLevelEvent = param1 as InLevelEvent;
                    if (inLevelEvent != null)
                    {
                        OnInLevelEvent(inLevelEvent.eventID);
                    }
                }
                break;

            default:
                {
                    FDebug.Log("OnFireEvent, unknown msg:" + key);
                }
                break;
        }

        return true;


    }

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;

    }

    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }
    #endregion

}
