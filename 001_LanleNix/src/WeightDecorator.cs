/*
 * Decorator that lets its child start or keep running, but blocks it once the child has finished,
 * until the decorator ends.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class WeightDecorator : Decorator
{
    public SharedInt Weight;

    private TaskStatus executionStatus = TaskStatus.Inactive;

    /// <summary>
    /// The child may start while the decorator is idle or continue while it is running. Once the
    /// child returns Success or Failure, it is not re-run until OnEnd resets the state.
    /// </summary>
    public override bool CanExecute()
    {
        if (executionStatus == TaskStatus.Inactive
            || executionStatus == TaskStatus.Running)
        {
            return true;
        }
        return false;
    }

    public override void OnChildExecuted(TaskStatus childStatus)
    {
        executionStatus = childStatus;
    }

    /// <summary>
    /// Passes the child's status through unchanged.
    /// </summary>
    public override TaskStatus Decorate(TaskStatus status)
    {
        return status;
    }

    public override void OnEnd()
    {
        executionStatus = TaskStatus.Inactive;
    }
}
