/*
 * Flies the AI straight at the Target object every frame, re-aiming as the target moves, with no
 * nav mesh. It succeeds once within StopDistance. Unlike AtomFlyToPosition, it makes no
 * OnMoveStart, OnMoveEnd or OnCancelMove calls, so starting only needs Target to be set.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class AtomFlyToUnit : FKAction {
    public SharedGameObject Target;

    private bool IsMoving;
    public bool LookAtDesition = true;
    /// <summary>
    /// Compared against the squared distance in OnUpdate.
    /// </summary>
    public float StopDistance = 1.0f;
    //记录当前位置
    private Vector3 CurDestPos = Vector3.zero;


    public override float OnAnimStart()
    {
        aiController.SwitchState(FAIController.EAIState.AIState_DefaultMove);
        return 1.0f;
    }

    public override void OnAnimEnd()
    {
        myAnimator.SetBool("beFighting", false);
        myAnimator.SetFloat("MoveSpeed", 0.0f);

        aiController.SwitchState(FAIController.EAIState.AIState_Idle);
    }

    public override void OnStart()
    {
        base.OnStart();

        IsMoving = false;
        if (Target.Value != null)
        {
            animPlayTime = OnAnimStart();
            IsMoving = true;
        }
    }

    public override TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if (!IsMoving)
        {
            return TaskStatus.Failure;
        }

        Vector3 destination = Target.Value.transform.position;
        Vector3 targetPos = aiController.transform.position - destination;

        // Because the distance is squared, the default 1.0 stops at 1 unit, while a StopDistance
        // of 4 stops at 2 units rather than 4.
        if (targetPos.sqrMagnitude < StopDistance)
        {
            if (myAnimator != null)
            {
                myAnimator.SetFloat("MoveSpeed", 0.0f);
            }
            // Hiding lasts only until OnEnd calls OnAnimEnd, which switches to Idle.
            aiController.SwitchState(FAIController.EAIState.AIState_Hiding);
            return TaskStatus.Success;
        }
        else
        {
            // Facing the target and then moving along forward gives a step of GetMoveSpeed() times
            // deltaTime along the line to it.
            aiController.transform.LookAt(destination);
            float tempMove = aiController.GetMoveSpeed() * Time.deltaTime;
            aiController.transform.position += aiController.transform.forward * tempMove;
        }
        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        IsMoving = false;
        OnAnimEnd();
        base.OnEnd();
    }
}
