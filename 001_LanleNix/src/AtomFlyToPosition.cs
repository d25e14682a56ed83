/*
 * Moves the AI in a straight line to the Desition object by rewriting its transform every frame,
 * with no nav mesh. OnStart needs aiController.OnMoveStart to accept the goal. OnUpdate steps
 * toward the goal and reports arrival through OnMoveEnd. OnEnd reports OnCancelMove when arrival
 * never happened, then returns to Idle.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class AtomFlyToPosition : FKAction
{
    public SharedGameObject Desition;

    private bool IsMoving;
    private bool IsMoveFinish;

    public bool LookAtDesition = true;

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
        IsMoveFinish = false;
        // When OnMoveStart refuses or Desition is empty, IsMoving stays false and OnUpdate fails
        // at once.
        if (Desition.Value != null && aiController.OnMoveStart(Desition.Value))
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

        Vector3 destination = Desition.Value.transform.position;
        Vector3 targetPos = aiController.transform.position - destination;

        // Arrival means a squared distance under 0.1, about 0.32 units. A goal 0.3 units away
        // gives 0.09 and counts as reached.
        if (targetPos.sqrMagnitude < 0.1f)
        {
            aiController.OnMoveEnd(Desition.Value);
            if (myAnimator != null)
            {
                myAnimator.SetFloat("MoveSpeed", 0.0f);
            }
            aiController.SwitchState(FAIController.EAIState.AIState_Hiding);
            IsMoveFinish = true;
            return TaskStatus.Success;
        }
        else
        {
            // LookAt turns the unit fully toward the goal, including up or down, so the step of
            // GetMoveSpeed() times deltaTime follows the straight line. A speed of 4 at 0.02
            // seconds per frame moves 0.08 units.
            aiController.transform.LookAt(destination);
            float tempMove = aiController.GetMoveSpeed() * Time.deltaTime;
            aiController.transform.position += aiController.transform.forward * tempMove;
        }
        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        IsMoving = false;
        if (IsMoveFinish == false)
        {
            aiController.OnCancelMove(Desition.Value);
        }
        OnAnimEnd();
        base.OnEnd();
    }
}
