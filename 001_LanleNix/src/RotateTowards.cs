/*
 * Rotates the agent toward a goal orientation fixed at start. The goal is the forward direction of
 * a target transform if one is set, otherwise Euler angles from a shared vector. OnUpdate turns at
 * most maxLookAtRotationDelta degrees per update and compares the remaining Quaternion.Angle, in
 * degrees, against rotationEpsilon to finish.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

public class RotateTowards : BehaviorDesigner.Runtime.Tasks.Action {
    [Tooltip("The transform that the agent is rotating towards")]
    public SharedTransform targetTransform;
    [Tooltip("If target is null then use the target rotation")]
    public SharedVector3 targetRotation;
    [Tooltip("The agent is done rotating when the square magnitude is less than this value")]
    public float rotationEpsilon = 0.5f;
    [Tooltip("Max rotation delta")]
    public float maxLookAtRotationDelta = 5f;

    private Quaternion rotation;

    public override void OnStart(){
        if ((targetTransform == null || targetTransform.Value == null) && targetRotation == null){
            FDebug.LogError("Error: A RotateTowards target value is not set.");
            targetRotation = new SharedVector3();
        }
        // Computed once here, so later movement of the target transform is not followed.
        rotation = Target();
    }

    public override TaskStatus OnUpdate(){   
        float angle = Quaternion.Angle(transform.rotation, rotation);
        if (angle < rotationEpsilon){
            return TaskStatus.Success;
        }

        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, maxLookAtRotationDelta);
        return TaskStatus.Running;
    }

    private Quaternion Target(){
        if (targetTransform == null || targetTransform.Value == null){
            return Quaternion.Euler(targetRotation.Value);
        }
        // Copies the target's facing rather than looking toward its position.
        return Quaternion.LookRotation(targetTransform.Value.forward);
    }

    public override void OnReset(){
        // Only the epsilon is restored; maxLookAtRotationDelta keeps its current value.
        rotationEpsilon = 0.5f;
    }
}
