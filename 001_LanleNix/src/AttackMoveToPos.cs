/*
 * Moves the agent to the waypoint under the current bunker and, while a live and aimable target
 * exists, shoots at it on the way. OnStart registers the move with the AI controller, sets the nav
 * mesh destination and can load fire and pause intervals from the AI config. Each OnUpdate chooses
 * between attacking and plain movement, drives the aim and speed parameters on the animator, and
 * succeeds when the remaining distance is within Move.CloseEnoughDistance; a stalled agent gets
 * its route rebuilt once per run through ResetPath. OnEnd reports a finished or cancelled move,
 * then stops the agent and the weapon, while OnPause disables or restores both.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class AttackMoveToPos : FKAction
{
    public enum EAttackMoveState
    {
        EAttackMoveState_None = 0,
        EAttackMoveState_Wait = 0x1,
        EAttackMoveState_DefaultMove = 0x2,
        EAttackMoveState_AttackMove = 0x3,
    }

    /// <summary>
    /// Used only when useFireInterval is set: None starts firing, and after that Fire and StopFire
    /// alternate on fireInterval and stopFireInterval.
    /// </summary>
    public enum EFireStageType
    {
        EFireStage_None,
        EFireStage_Fire,
        EFireStage_StopFire,
    }
   
    /// <summary>
    /// Applied to the agent while attacking; lastMoveSpeed holds the speed that is put back when
    /// the target is lost.
    /// </summary>
    public float moveSpeed = 1.5f;
    public bool useFireInterval = false;

    /// <summary>
    /// Default 1-second burst and 1-second pause. OnStart overrides them from the AI config and
    /// clamps them to at least 1.0 and 0.2 seconds.
    /// </summary>
    private float fireInterval = 1.0f;
    private float stopFireInterval = 1.0f;

    private float stageDeltaTime = 0.0f;

    private EFireStageType fireStageType = EFireStageType.EFireStage_Fire;

    private bool isMoving = false;
    private bool isAttacking = false;
    /// <summary>
    /// Set only when the destination is reached together with OnMoveEnd; OnEnd reads it to decide
    /// whether to call OnCancelMove instead.
    /// </summary>
    private bool IsMoveFinish = false;
    private FPawn curAttackTargetPawn = null;
    private Vector3 dstPosition;
    /// <summary>
    /// Accumulates stalled frame time for ResetPath and is cleared only when a reset actually
    /// happens.
    /// </summary>
    private float timeDelta = 0.0F;
    private bool hasResetPath;

    private float lastMoveSpeed = 3.0f;

    /// <summary>
    /// Puts the controller into the attack-move state; it returns a fixed 1.0 rather than anything
    /// from SwitchState.
    /// </summary>
    public override float OnAnimStart()
    {
        aiController.SwitchState(FAIController.EAIState.AIState_AttackMove);
        return 1.0f;
    }
    
    
    /// 类似 析构函数 :清理工作做 比如停止动画
	public override void OnAnimEnd()
    {
        myAnimator.SetBool("beFighting", false);
        myAnimator.SetFloat("MoveSpeed",0);

        aiController.SwitchState(FAIController.EAIState.AIState_Idle);        


    }
    
    public override void OnStart()
    {
        base.OnStart();

        // All flags are cleared before the early returns below, so a run that cannot start leaves
        // isMoving false and OnUpdate fails on its first call.
        isMoving = false;
        isAttacking = false;
        fireStageType = EFireStageType.EFireStage_None;
        stageDeltaTime = 0.0f;
        IsMoveFinish = false;
        hasResetPath = false;

        if (aiController.curMoveToBunker == null)
        {
            return;
        }
        else if (!aiController.OnMoveStart(aiController.curMoveToBunker))
        {
            return;
        }

        myNavMeshAgent.enabled = true;
        myNavMeshAgent.updatePosition = true;
        myNavMeshAgent.updateRotation = true;

        // Captured before any attack changes the agent speed, so OnTargetInvalid can restore the
        // normal move speed.
        lastMoveSpeed = aiController.GetMoveSpeed();


       if (aiController.curAttackTarget != null)
        {
            curAttackTargetPawn = aiController.curAttackTarget.GetComponentInChildren<FPawn>();
        }

        FWayPoint dst = aiController.curMoveToBunker.GetComponentInChildren<FWayPoint>();

        if (dst != null)
        {
            // If the bunker has no FWayPoint child, isMoving stays false and the task fails.
            dstPosition = dst.GetPosition();

            myNavMeshAgent.SetDestination(dstPosition);
            isMoving    = true;

            aiController.SwitchState(FAIController.EAIState.AIState_DefaultMove);

            if (useFireInterval)
            {
                if (aiController.aiConfig != null)
                {
                    fireInterval = aiController.aiConfig.fFireInterval;
                }

                // For example, a configured fFireInterval of 0.5 becomes 1.0, and an
                // fStopFireInterval of 0.1 becomes 0.2.
                if (fireInterval < 1.0f)
                {
                    fireInterval = 1.0f;
                }

                if (aiController.aiConfig != null)
                {
                    stopFireInterval = aiController.aiConfig.fStopFireInterval;
                }

                if (stopFireInterval < 0.2f)
                {
                    stopFireInterval = 0.2f;
                }
            }
        }
    }

    /// <summary>
    /// Called on every frame in which the target is missing, dead or cannot be aimed at. It stops
    /// fire only if an attack was running, but resets speed and state every time.
    /// </summary>
    private void OnTargetInvalid()
    {
        if (isAttacking)
        {
            if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
            {
                myWeaponManager.currentWeapon.StopFire();
            }
            isAttacking = false;
        }

        myNavMeshAgent.speed = lastMoveSpeed;
        aiController.SwitchState(FAIController.EAIState.AIState_DefaultMove);
    }

    /// <summary>
    /// Fires once per run: after the agent has been stalled for more than 1 second in total, it
    /// rebuilds the path to dstPosition. Later calls in the same run return false at once;
    /// hasResetPath is cleared in OnStart.
    /// </summary>
    public bool ResetPath()
    {
        if (hasResetPath)
            return false;
        // Stalled frames need not be consecutive: with 0.02-second frames, the 51st stalled frame
        // pushes timeDelta past 1.
        timeDelta += Time.deltaTime;

        if (timeDelta > 1)
        {
            timeDelta = 0.0F;

            hasResetPath = true;

            // Clearing the path and re-enabling position and rotation updates before
            // SetDestination makes the agent plan a fresh route at the controller's move speed.
            myNavMeshAgent.ResetPath();
            myNavMeshAgent.updatePosition = true;
            myNavMeshAgent.updateRotation = true;
            myNavMeshAgent.speed = aiController.GetMoveSpeed();
            myNavMeshAgent.SetDestination(dstPosition);
            FDebug.Log(aiController.gameObject.name + " stop, resetPath again!");
        }

        return true;
    }

    /// <summary>
    /// Does nothing unless isAttacking. With fireInterval 1.0 and stopFireInterval 0.2, the weapon
    /// fires for just over 1 second, pauses for just over 0.2 seconds, and repeats.
    /// </summary>
    private void UpdateFireState()
    {
        if (isAttacking)
        {
            stageDeltaTime += Time.deltaTime;
            switch (fireStageType)
            {
                case EFireStageType.EFireStage_None:
                    fireStageType = EFireStageType.EFireStage_Fire;
                    if (myWeaponMgr.currentWeapon != null)
                    {
                        myWeaponMgr.currentWeapon.SetWeaponTarget(aiController.curAttackTarget);
                        myWeaponMgr.currentWeapon.StartFire();
                    }
                    fireStageType = EFireStageType.EFireStage_Fire;
                    stageDeltaTime = 0.0f;
                    break;
                case EFireStageType.EFireStage_Fire:
                    {
                        if (stageDeltaTime > fireInterval)
                        {
                            myWeaponMgr.currentWeapon.StopFire();
                            fireStageType = EFireStageType.EFireStage_StopFire;
                            stageDeltaTime = 0.0f;
                        }
                    }
                    break;
                case EFireStageType.EFireStage_StopFire:
                    if (stageDeltaTime > stopFireInterval)
                    {
                        myWeaponMgr.currentWeapon.StartFire();
                        fireStageType = EFireStageType.EFireStage_Fire;
                        stageDeltaTime = 0.0f;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (!isMoving)
        {
            return TaskStatus.Failure;
        }

        float AimX = 0f, AimY = 0f;


        // Re-read every frame, so a change of target on the controller takes effect immediately.
        curAttackTargetPawn = aiController.curAttackTarget != null ? aiController.curAttackTarget.GetComponentInChildren<FPawn>() : null;
        if (curAttackTargetPawn != null && !curAttackTargetPawn.isDead)
        {
            // When no aim values can be produced, the target is handled the same way as a lost
            // one.
            if (aiController.GetCurAimXAndAimY(aiController.curAttackTarget, ref AimX, ref AimY, false))
            {
                if (!isAttacking && myWeaponManager != null && myWeaponManager.currentWeapon != null)
                {
                    // With the interval option on, UpdateFireState starts the firing instead, so
                    // only speed and state change here.
                    if (!useFireInterval)
                    {
                        myWeaponManager.currentWeapon.SetWeaponTarget(aiController.curAttackTarget);
                        myWeaponManager.currentWeapon.StartFire();
                    }


                    // Attacking slows the agent to moveSpeed; OnTargetInvalid restores
                    // lastMoveSpeed.
                    myNavMeshAgent.speed = moveSpeed;
                    aiController.SwitchState(FAIController.EAIState.AIState_AttackMove);
                    isAttacking = true;
                    
                }

                myAnimator.SetFloat("AimX", AimX);
                myAnimator.SetFloat("AimY", AimY);
            }
            else
            {
                OnTargetInvalid();
            }
        }
        else
        {
            OnTargetInvalid();
        }
        if (useFireInterval)
        {
            UpdateFireState();
        }

        base.OnUpdate();

        // While a path is still being computed, the remaining distance is not yet meaningful, so
        // the task just keeps running.
        if (myNavMeshAgent.pathPending)
        {
            return TaskStatus.Running;
        }
        else
        {
            if (myNavMeshAgent.remainingDistance <= Move.CloseEnoughDistance)
            {
                if (myAnimator != null)
                {
                    // OnMoveEnd and IsMoveFinish are set only when an animator exists. Without one
                    // the task still succeeds, but OnEnd then calls OnCancelMove.
                    aiController.OnMoveEnd(aiController.curMoveToBunker);
                    myAnimator.SetFloat("MoveSpeed", 0f);
                    IsMoveFinish = true;
                }

                return TaskStatus.Success;
            }
            else
            {

                // Below 0.12 units per second the agent counts as stalled: the walk blend is held
                // at 0.5 and ResetPath accumulates stall time.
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

        isMoving = false;

        // Any run that ends before the waypoint is reached, whether by failure, interrupt or an
        // early return in OnStart, reports the bunker move as cancelled.
        if (IsMoveFinish == false)
        {
            aiController.OnCancelMove(aiController.curMoveToBunker);
        }

        IsMoveFinish = false;

        // Stop is called only on an active, enabled agent. After that, position and rotation
        // updates are turned off, the controller's move speed is restored, and the agent is
        // disabled.
        if (this.gameObject.activeSelf == true && myNavMeshAgent != null && myNavMeshAgent.enabled)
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
        //停止开枪
        if (isAttacking && myWeaponManager != null && myWeaponManager.currentWeapon != null)
        {
            myWeaponManager.currentWeapon.StopFire();
        }

        fireStageType = EFireStageType.EFireStage_None;
        stageDeltaTime = 0.0f;
        
        base.OnEnd();
    }

    /// <summary>
    /// The agent is touched only while a move is in progress; resuming re-enables it and re-issues
    /// SetDestination to dstPosition.
    /// </summary>
    public override void OnPause(bool paused)
    {
        base.OnPause(paused);
        if (isMoving)
        {
            if (paused)
            {
                if (myNavMeshAgent.enabled)
                {
                    myNavMeshAgent.updatePosition = false;
                    myNavMeshAgent.updateRotation = false;
                    myNavMeshAgent.speed = aiController.GetMoveSpeed();

                    myNavMeshAgent.enabled = false;
                }
                myAnimator.SetFloat("MoveSpeed", 0f);
            }
            else
            {

                myNavMeshAgent.enabled = true;
                myNavMeshAgent.updatePosition = true;
                myNavMeshAgent.updateRotation = true;
                // Pause had set the speed to the controller's move speed, so that value becomes
                // lastMoveSpeed, and moveSpeed is applied whether or not an attack is running.
                lastMoveSpeed = myNavMeshAgent.speed;
                myNavMeshAgent.speed = moveSpeed;
                myNavMeshAgent.SetDestination(dstPosition);

            }
        }
        if (paused)
        {
            if (isAttacking && myWeaponMgr != null && myWeaponMgr.currentWeapon != null)
            {
                myWeaponMgr.currentWeapon.StopFire();
            }
        }
        else
        {
            // Resuming an attack re-enters the attack-move state and restarts fire directly,
            // leaving fireStageType where it was.
            if (isAttacking)
            {
                OnAnimStart();
                if (myWeaponMgr != null && myWeaponMgr.currentWeapon != null)
                {
                    myWeaponMgr.currentWeapon.StartFire();
                }
            }

        }
    }


}
