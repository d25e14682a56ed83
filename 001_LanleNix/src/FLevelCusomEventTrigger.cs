/*
 * Level event trigger with a trigger mode, delay, custom event ID and trigger limit set in the
 * inspector. AttachEvent registers only for the force-kill-all event, and the handler accepts
 * every event without acting on it.
 */
using UnityEngine;

public class FLevelCusomEventTrigger : FLevelEventTrigger
{
    public FLevelCusomEventTrigger()
    {
    }

    public ETriggerMode triggerMode=ETriggerMode.ETM_OnSpawned;
    public float delay = 0.0f;
    public int customEventID = 0;
    

    public int maxTriggerTimes = 1;

    protected bool eventTimerStarted = false;
    protected float eventTimerStartTime = 0.0f;
    
    
    public enum ETriggerMode
    {
        ETM_OnSpawned,
        ETM_OnDied,
        ETM_HealthValue
    }


    /********************
     * Event
     *******************/
    uint[] eventKeyArray = { FEventDefine.IGE_ForceKillAll
                           };
    
    protected override void Start()
    {
        // Only the on-spawned mode starts the timer here, stamping the start time; other modes
        // leave eventTimerStarted false.
        if (triggerMode == ETriggerMode.ETM_OnSpawned)
        {
            eventTimerStartTime = Time.time;
            eventTimerStarted = true;
        }
    }


    #region IEventListener implementation

    /// <summary>
    /// 接收消息的源头(通常注册在这一个地方就可以了)
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {

        // Returns true for every key without handling it.
        return true;
    }
    public override int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public override void AttachEvent()
    {
        // 逐个注册关注的消息
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public override void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }
    #endregion
}
