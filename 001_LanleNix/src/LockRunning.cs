/*
 * Decorator that keeps re-running its child for a fixed time window, lockTime seconds from the
 * moment the decorator starts.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class LockRunning : Decorator
{
    public SharedFloat lockTime;

    private TaskStatus executionStatus = TaskStatus.Inactive;
    private float startTime = 0;

    public override void OnStart()
    {
        base.OnStart();
        startTime = Time.time;
    }

    /// <summary>
    /// Before the child reports any status it may always run. After that, it may re-run only while
    /// fewer than lockTime seconds have passed since OnStart. For example, lockTime 2 started at
    /// time 10 allows runs until time 12.
    /// </summary>
    public override bool CanExecute()
    {
        if (executionStatus == TaskStatus.Inactive
            || (Time.time - startTime) < lockTime.Value)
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
    /// Resetting to Inactive lets the next activation run the child at least once.
    /// </summary>
    public override void OnEnd()
    {
        executionStatus = TaskStatus.Inactive;
    }
}
