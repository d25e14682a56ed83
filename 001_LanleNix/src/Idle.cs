/// <summary>
/// Holds the controller in the Idle state for duration seconds (0.1 by default), fails early when a
/// configured event fires, and switches to the None state on end.
/// </summary>
public class Idle : FKAction
{
    public float duration = 0.1f;
    protected float startTime = 0.0f;
    public override void OnStart()
    {
        base.OnStart();
        this.startTime = UnityEngine.Time.time;
        aiController.SwitchState(FAIController.EAIState.AIState_Idle);
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        // The event check runs only inside the window; once duration has passed, the result is
        // Success.
        if (UnityEngine.Time.time - startTime < duration)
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
        aiController.SwitchState(FAIController.EAIState.AIState_None);
    }
}
