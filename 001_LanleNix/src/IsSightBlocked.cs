/*
 * Behavior tree condition that succeeds when the controller's current attack target exists but is
 * not visible to it.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class IsSightBlocked : Conditional
{
    protected FAIController aiController;

    public override void OnAwake()
    {
        base.OnAwake();
        aiController = transform.GetComponentInChildren<FAIController>();
    }

    public override TaskStatus OnUpdate()
    {
        // Having no current target counts as not blocked. aiController is used without a null
        // check, so the object must have one.
        if (aiController.curAttackTarget != null)
        {
            bool isVisible = aiController.IsTargetVisible(aiController.curAttackTarget);

            // Inverted logic: a visible target means sight is clear, so the task fails.
            return isVisible == true ? TaskStatus.Failure : TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
