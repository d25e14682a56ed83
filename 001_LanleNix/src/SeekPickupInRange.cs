/*
 * Lets an offline player AI claim a pickup in range and commit to it for 0.4 seconds. OnStart
 * finds and reserves the pickup. OnUpdate fails at once without one, and it fails and cancels the
 * reservation if an interrupt event fires during the wait; otherwise it succeeds.
 */
using UnityEngine;

public class SeekPickupInRange : FKAction
{
    private float duration = 0.4f;

    private bool isFindPickup;

    private float startTime;

    private FOfflinePlayerAIController _offlinePlayerAiController;
    public override void OnAwake()
    {
        base.OnAwake();
        _offlinePlayerAiController = aiController as FOfflinePlayerAIController;
    }

    public override void OnStart()
    {
        base.OnStart();

        GameObject pick = _offlinePlayerAiController.SeekPickupInRange();
        // The pickup counts as found only when OnWillOccupyBunker accepts it.
        if (pick != null && aiController.OnWillOccupyBunker(pick))
        {
            isFindPickup = true;
            startTime = Time.time;
        }
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        if (!isFindPickup)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }

        base.OnUpdate();


        if (Time.time - startTime < duration)
        {
            if (CheckEventCondition())
            {
                // Releases the reservation made in OnStart before failing.
                aiController.OnCancleWillOccupyBunker();
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }

        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
    }

    public override void OnEnd()
    {
        base.OnEnd();

        // Cleared so the next run fails unless its own OnStart finds a pickup.
        isFindPickup = false;
    }
}
