/*
 * Sets the shared target GameObject active or inactive in one tick, returning Failure when the
 * shared variable or its value is unset.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class SetObjectActive : BehaviorDesigner.Runtime.Tasks.Action
{
    public SharedGameObject target;

    [BehaviorDesigner.Runtime.Tasks.Tooltip("Active state of the GameObject")]
    public bool active;

    public override TaskStatus OnUpdate()
    {
        if(target != null && target.Value != null)
        {
            target.Value.SetActive(active);
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }

    }
}
