/*
 * Adds a one-shot warning to the countdown. When IsComplete is polled and the truncated remaining
 * time has reached conf.iParam2, it fires EVENT_TIME_LIMIT_WARNNING once.
 */
using UnityEngine;

public class TaskTimeLimitWarnning: TaskGameTimeReached
{
    private bool hasTriggerEvent = false;

    public override void RegisterToManager()
    {
        base.RegisterToManager();
        // The flag is cleared only here, not at game start.
        hasTriggerEvent = false;
    }

    public override bool IsComplete
    {
        get
        {
            if (null == conf) return false;

            if (remainTime <= 0)
            {
                return true;
            }

            if (hasTriggerEvent == false && (int)remainTime <= conf.iParam2)
            {
                hasTriggerEvent = true;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_TIME_LIMIT_WARNNING, new TimeLimitWarnningEvent(remainTime), null);
            }

            return false;
        }
    }
}
