/*
 * Moves the AI to the Desition object over the nav mesh with its NavMeshAgent. It follows the goal
 * if the goal moves and retries the path once if the agent stalls. OnStart enables and aims the
 * agent after aiController.OnMoveStart accepts the goal. OnUpdate waits for the path, re-issues
 * the destination when needed, and finishes on arrival with OnMoveEnd. OnEnd reports OnCancelMove
 * when arrival never came and disables the agent again. OnPause switches the agent off and back on
 * around a pause.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class AtomMoveToPosition : FKAction
{
    public SharedGameObject Desition;

    /// <summary>
    /// IsMoving is set only when OnStart managed to start the agent. IsMoveFinish marks a real
    /// arrival, so OnEnd skips OnCancelMove.
    /// </summary>
    private bool IsMoving;
    private bool IsMoveFinish;
    /// <summary>
    /// Stall time added up by ResetPath. It is cleared in OnStart and when the reset fires.
    /// </summary>
    private float timeDelta;
    /// <summary>
    /// Set after the single reset, so a run retries the path at most once.
    /// </summary>
    private bool hasResetPath; //是否已经重置过路径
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

    /// <summary>
    /// Called on each frame the agent looks stalled. Once more than 1 second of stall time has
    /// built up, the path is dropped and requested again, only once per run. Returns false when
    /// already reset or not moving, otherwise true.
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
            myNavMeshAgent.SetDestination(Desition.Value.transform.position);
        }

        return true;
    }

    public override void OnStart()
    {
        base.OnStart();

        IsMoving = false;
        IsMoveFinish = false;
        // When Desition is empty or OnMoveStart refuses, the agent is left untouched and OnUpdate
        // fails.
        if (Desition.Value != null && aiController.OnMoveStart(Desition.Value))
        {
            myNavMeshAgent.enabled = true;
            myNavMeshAgent.updatePosition = true;
            myNavMeshAgent.updateRotation = true;
            myNavMeshAgent.speed = aiController.GetMoveSpeed();
            CurDestPos = Desition.Value.transform.position;
            myNavMeshAgent.SetDestination(CurDestPos);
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

        // Fails at once if the object was deactivated or the agent disabled or removed elsewhere.
        if (!gameObject.activeSelf || myNavMeshAgent == null || !myNavMeshAgent.enabled)
        {
            return TaskStatus.Failure;
        }

        // Distance and velocity are checked only when no path calculation is pending.
        if (!myNavMeshAgent.pathPending)
        {
            // If the agent's own destination is more than 1 unit (squared 1) from the saved one,
            // for example clamped to the nav mesh, ask again only when the goal itself has moved
            // more than 1 unit from the saved position.
            if ((myNavMeshAgent.destination - CurDestPos).sqrMagnitude > 1.0f
                && (Desition.Value.transform.position - CurDestPos).sqrMagnitude > 1.0f)
            {
                CurDestPos = Desition.Value.transform.position;
                myNavMeshAgent.SetDestination(CurDestPos);
            }
            else {
                // On reaching the saved destination, a goal that has since moved more than 1 unit
                // is chased again instead of ending. From (0,0,0), a goal now at (1.2,0,0) gives
                // 1.44 and re-paths, while one at (0.9,0,0) gives 0.81 and finishes. The re-path
                // case does not return, so the stuck check below still runs that frame.
                if (myNavMeshAgent.remainingDistance <= Move.CloseEnoughDistance)
                {
                    if ((Desition.Value.transform.position - CurDestPos).sqrMagnitude > 1.0f)
                    {
                        CurDestPos = Desition.Value.transform.position;
                        myNavMeshAgent.SetDestination(CurDestPos);
                    }
                    else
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
                        // Otherwise the animation speed follows the agent's real speed.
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
        // A run that ended without arrival is reported to the controller as a cancelled move.
        if (IsMoveFinish == false)
        {
            aiController.OnCancelMove(Desition.Value);
        }
        if (gameObject.activeSelf && myNavMeshAgent != null && myNavMeshAgent.enabled)
        {
            myNavMeshAgent.Stop();
        }
        // The agent is disabled so that it no longer moves the transform after the task ends.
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
    /// Acts only while moving. Pausing freezes the agent by disabling it. Resuming enables it and
    /// asks for a path to the goal's current position, which also brings the agent up to date if
    /// the goal moved during the pause.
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
                myNavMeshAgent.SetDestination(Desition.Value.transform.position);
            }
        }
    }
}
