/// <summary>
/// Timed action that holds the controller in the FixBomb state for duration seconds, then clears
/// the animator's BeManipulate flag when it ends.
/// </summary>
public class FixBomb : FKAction
{
    public override float OnAnimStart()
    {
        return aiController.SwitchState(FAIController.EAIState.AIState_FixBomb);
    }

    public override void OnAnimEnd()
    {
        this.myAnimator.SetBool("BeManipulate", false);
    }
    public override void OnAwake()
    {
        base.OnAwake();
    }

    public BehaviorDesigner.Runtime.SharedFloat duration;
    private float startTime;

    public override void OnStart()
    {
        base.OnStart();
        this.startTime = UnityEngine.Time.time;
        this.OnAnimStart();
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();
        // With duration 2 and a start at 10.0, this returns Running through 11.99 and Success from
        // 12.0 on.
        if (UnityEngine.Time.time - startTime < this.duration.Value)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;

    }

    public override void OnEnd()
    {
        base.OnEnd();

        this.OnAnimEnd();
    }
}
