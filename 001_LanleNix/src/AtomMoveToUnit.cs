/*
 * Chases another unit over the nav mesh. The agent's destination follows the Target object, and
 * the task succeeds once the remaining path is within MoveStopRadius. It fails if the target's
 * pawn dies. Unlike AtomMoveToPosition, it makes no OnMoveStart, OnMoveEnd or OnCancelMove calls
 * and ends in the Idle state. OnStart needs Target to have an FController with a pawn. OnEnd and
 * OnPause turn the agent off and back on around the chase.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class AtomMoveToUnit : FKAction {
    public SharedGameObject Target;

    private bool IsMoving;
    private bool IsMoveFinish;
    /// <summary>
    /// Target's pawn, checked on every update so that a death ends the chase with Failure.
    /// </summary>
    private FPawn targetPawn;
    /// <summary>
    /// Stall time for ResetPath. It is cleared in OnStart and when the reset fires.
    /// </summary>
    private float timeDelta;
    private bool hasResetPath; //是否已经重置过路径
    //丧尸的移动半径
    public float MoveStopRadius = 1.0f;
    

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

    /// <summary>
    /// Called while the agent looks stalled. After more than 1 second of stall time it drops the
    /// path and requests a new one to the target's current position, once per run. Returns false
    /// when already reset or not moving.
    /// </summary>
    public bool ResetPath()
    {
        if (hasResetPath || !IsMoving)
        {
            return false;
        }

        timeDelta += Time.deltaTime;

        if (timeDelta > 1.0f)
        {
            timeDelta = 0.0f;
            hasResetPath = true;

            myNavMeshAgent.ResetPath();
            myNavMeshAgent.updatePosition = true;
            myNavMeshAgent.updateRotation = true;
            myNavMeshAgent.speed = aiController.GetMoveSpeed();
            myNavMeshAgent.SetDestination(Target.Value.transform.position);
        }

        return true;
    }

    public override void OnStart()
    {
        base.OnStart();

        IsMoving = false;
        IsMoveFinish = false;
        targetPawn = null;

        if (Target.Value != null)
        {
            FController TargetRole = Target.Value.GetComponent<FController>();
            // Without an FController and its pawn there is no death check possible, so the chase
            // never starts and OnUpdate fails.
            if (TargetRole == null || TargetRole.MyPawn == null)
            {
                return;
            }

            targetPawn = TargetRole.MyPawn;
            myNavMeshAgent.enabled = true;
            myNavMeshAgent.updatePosition = true;
            myNavMeshAgent.updateRotation = true;
            myNavMeshAgent.speed = aiController.GetMoveSpeed();
            myNavMeshAgent.SetDestination(Target.Value.transform.position);
            animPlayTime = OnAnimStart();
            IsMoving = true;
            timeDelta = 0.0f;
            hasResetPath = false;

        }
    }

    public override TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if (!IsMoving)
        {
            return TaskStatus.Failure;
        }

        if (!gameObject.activeSelf || myNavMeshAgent == null || !myNavMeshAgent.enabled)
        {
            return TaskStatus.Failure;
        }

        // A dead target pawn ends the chase with Failure rather than Success.
        if (targetPawn.isDead)
        { 
            return TaskStatus.Failure;
        }

        if (!myNavMeshAgent.pathPending)
        {
                //目标移动过快需要重置路径
            if ((myNavMeshAgent.destination - Target.Value.transform.position).sqrMagnitude > 1.0f)
            {
                myNavMeshAgent.SetDestination(Target.Value.transform.position);
            }
            else
            {


                // Arrival sets only the animator and the Idle state. No controller callback is
                // made.
                if (myNavMeshAgent.remainingDistance <= MoveStopRadius)
                {
                    if (myAnimator != null)
                    {
                        myAnimator.SetFloat("MoveSpeed", 0.0f);
                    }

                    aiController.SwitchState(FAIController.EAIState.AIState_Idle);

                    IsMoveFinish = true;
                    return TaskStatus.Success;
                }
                //may stuck 
                if (myNavMeshAgent.velocity.magnitude < 0.12f)
                {
                    if (myAnimator != null)
                    {
                        myAnimator.SetFloat("MoveSpeed", 0.5f);
                    }

                    ResetPath();
                }
                else
                {
                    //按照实际移动速度播放动画
                    if (myAnimator != null)
                    {
                        myAnimator.SetFloat("MoveSpeed", myNavMeshAgent.velocity.magnitude);
                    }
                }
            }
        }

        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        IsMoving = false;
        IsMoveFinish = false;
        targetPawn = null;

        // Stop is called only on an active object with an enabled agent. The agent is then
        // disabled so that it no longer drives the transform.
        if (gameObject.activeSelf && myNavMeshAgent != null && myNavMeshAgent.enabled)
        {
            myNavMeshAgent.Stop();
        }
        if (myNavMeshAgent != null && myNavMeshAgent.enabled)
        {
            myNavMeshAgent.updatePosition = false;
            myNavMeshAgent.updateRotation = false;
            myNavMeshAgent.speed = aiController.GetMoveSpeed();
            myNavMeshAgent.enabled = false;
        }
        OnAnimEnd();
        base.OnEnd();
    }

    /// <summary>
    /// Acts only while moving. Pausing disables the agent. Resuming enables it and re-paths to
    /// where the target is now, since the target may have moved during the pause.
    /// </summary>
    public override void OnPause(bool paused)
    {
        base.OnPause(paused);

        if (IsMoving)
        {
            if (paused)
            {
                //stop move
                if (myNavMeshAgent.enabled)
                {
                    myNavMeshAgent.updatePosition = false;
                    myNavMeshAgent.updateRotation = false;
                    myNavMeshAgent.speed = aiController.GetMoveSpeed();
                    myNavMeshAgent.enabled = false;
                }
                myAnimator.SetFloat("MoveSpeed", 0.0f);
            }
            else
            {
                myNavMeshAgent.enabled = true;
                myNavMeshAgent.updatePosition = true;
                myNavMeshAgent.updateRotation = true;
                myNavMeshAgent.speed = aiController.GetMoveSpeed();
                myNavMeshAgent.SetDestination(Target.Value.transform.position);
            }
        }
    }
}
