/*
 * A move task that swaps the default movement animation state for a stealthy one, with the base
 * Move handling travel and arrival. Each tick it fails on an interrupt event or when not moving,
 * succeeds when UpdateMove reports arrival, and otherwise keeps running.
 */
using UnityEngine;

public class StealthyMove : Move
{
    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override float OnAnimStart()
    {
        // Returns 1 second as the animation length; OnAnimEnd restores the default move state.
        aiController.SwitchState(FAIController.EAIState.AIState_StealthyMove);

        return 1f;
    }

    public override void OnAnimEnd()
    {
        aiController.SwitchState(FAIController.EAIState.AIState_DefaultMove);
    }

    public override void OnStart()
    {
        base.OnStart();
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();

        // check if need to quit(enter bullet)
        if (CheckEventCondition())
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }

        if (!isMoving)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }

        // update moving
        if (UpdateMove())
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        }

        // keep moving if not reach 
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    public override void OnEnd()
    {
        base.OnEnd();
    }

    public override void OnReset()
    {
        base.OnReset();
    }
}
