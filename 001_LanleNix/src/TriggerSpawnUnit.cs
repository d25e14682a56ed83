/*
 * Schedules an in-level event by id after a delay and succeeds at once, without waiting for the
 * event to fire.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class TriggerSpawnUnit : FKAction
{
    public SharedInt eventId;
    public SharedFloat delayTime;

    public override TaskStatus OnUpdate()
    {
        FGameManager.Instance.GameLevel.DelaySendInLevelEvent(eventId.Value, delayTime.Value);
        return TaskStatus.Success;
    }
}
