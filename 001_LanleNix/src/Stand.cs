/*
 * Puts the AI in its stand state and holds it for one second, succeeding afterwards or failing
 * early if an interrupt event fires.
 */
using UnityEngine;

public class Stand : FKAction
{
    private float duration = 1.0f;
    private float startTime;

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart()
    {
        base.OnStart();
        
        startTime = Time.time;

        if (null != aiController)
        {
            // Without a controller, the task still waits out the second.
            aiController.SwitchState(FAIController.EAIState.AIState_Stand);
        }
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if (Time.time - startTime < duration)
        {
            if (CheckEventCondition())
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }

        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
    }

    public override void OnEnd()
    {
        base.OnEnd();
    }
}
