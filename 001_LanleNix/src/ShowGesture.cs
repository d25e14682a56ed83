/*
 * Plays a tactical gesture for an AI. OnStart picks the animation state and its length from the
 * controller's gesture role. OnUpdate stays Running for that many seconds without checking
 * interrupt events, and OnEnd clears both gesture animator flags.
 */
using UnityEngine;

public class ShowGesture : FKAction
{
    /// <summary>
    /// Replaced by OnAnimStart's result on each start.
    /// </summary>
    private float duration = 3f;

    private float startTime;

    public override float OnAnimStart()
    {
        if(aiController.curTacticalGestureType == FAIController.ETacticalGestureType.ETacticalGestureType_Sender)
        {
            aiController.SwitchState(FAIController.EAIState.AIState_Gesture);
            return 1.7f;
        }
        else if(aiController.curTacticalGestureType == FAIController.ETacticalGestureType.ETacticalGestureType_Receiver)
        {
            aiController.SwitchState(FAIController.EAIState.AIState_Roger);
            return 1f;
        }
        else
        {
            // With no gesture role, no state is switched and the task just waits one second.
            return 1f;
        }
    }

    public override void OnAnimEnd()
    {
        // Both flags are cleared, whichever one was set.
        myAnimator.SetBool("BeGesture", false);
        myAnimator.SetBool("BeRoger", false);
    }

    public override void OnStart()
    {
        base.OnStart();

        startTime = Time.time;

        duration = OnAnimStart();
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if (Time.time - startTime < duration)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }

        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
    }

    public override void OnEnd()
    {
        base.OnEnd();

        OnAnimEnd();
    }
}
