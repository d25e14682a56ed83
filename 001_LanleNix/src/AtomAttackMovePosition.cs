/*
 * Runs a behaviour-tree action in which the AI walks over the nav mesh to the Desition object
 * while firing at its current attack target. If the walk cannot start, it fires in place for a
 * timed burst instead. OnStart picks the mode through the IsMoving and IsShooting flags. OnUpdate
 * steers, aims and checks for arrival, calls ResetPath once when the agent seems stuck, and calls
 * OnTargetInvalid when aiming fails. OnEnd and OnPause undo the agent and weapon settings that
 * OnStart and OnUpdate switched on, so those flags must stay in step with what the agent and
 * weapon are doing.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


//攻击性移动行为(走过去开枪) 目前用于僵尸包抄玩家
public class AtomAttackMovePosition : FKAction
{
    /// <summary>
    /// Goal object read from the behaviour tree. Its position is read again every update, so a goal
    /// that moves is followed.
    /// </summary>
    public SharedGameObject Desition;
    /// <summary>
    /// IsMoving means OnStart started a nav path. IsShooting means fire was started and not yet
    /// stopped. IsMoveFinish marks a real arrival, so OnEnd skips OnCancelMove.
    /// </summary>
    private bool IsMoving;
    private bool IsShooting;
    private bool IsMoveFinish;
    /// <summary>
    /// Pawn of aiController.curAttackTarget, captured in OnStart. While moving, a null or dead pawn
    /// sends OnUpdate to OnTargetInvalid on every frame.
    /// </summary>
    private FPawn targetPawn;
    /// <summary>
    /// Serves as the stall timer in ResetPath while moving and as the burst timer while shooting in
    /// place. IsMoving decides which use is live, and OnStart zeroes it.
    /// </summary>
    private float timeDelta;
    /// <summary>
    /// Allows only one path reset per run of the task.
    /// </summary>
    private bool hasResetPath;
    //记录当前位置
    private Vector3 CurDestPos = Vector3.zero;

    /// <summary>
    /// Agent speed used while firing on the move, replacing GetMoveSpeed.
    /// </summary>
    float attackMoveSpeed = 1.5f;
    /// <summary>
    /// Replaced in the shoot-in-place branch of OnStart by aiConfig.fShootingTime, with a floor of
    /// 3: a value of 1.5 becomes 3, while 5 stays 5.
    /// </summary>
    float shootDuration = 3.0f;     //射击持续时间

    /// <summary>
    /// Switches to the AttackMove state and returns 1.0, which OnStart stores in animPlayTime.
    /// </summary>
    public override float OnAnimStart()
    {
        aiController.SwitchState(FAIController.EAIState.AIState_AttackMove);
        return 1.0f;
    }

    /// <summary>
    /// Clears the fighting and speed animator values and sets Idle. OnEnd calls it, so Idle
    /// overrides the Hiding state set on arrival.
    /// </summary>
    public override void OnAnimEnd()
    {
        myAnimator.SetBool("beFighting", false);
        myAnimator.SetFloat("MoveSpeed", 0.0f);

        aiController.SwitchState(FAIController.EAIState.AIState_Idle);
    }

    /// <summary>
    /// Called on each frame the agent looks stalled. Stall time accumulates, and once it passes 1
    /// second the path is dropped and requested again, once per run. At 60 fps that is about 61
    /// stalled frames. Time is not cleared when the agent moves again, so separate short stalls add
    /// up. Returns false after the reset or when not moving, otherwise true.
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
        // The flags are reset first so that nothing from a previous run carries over.
        base.OnStart();

        IsMoving = false;
        IsMoveFinish = false;
        IsShooting = false;
        timeDelta = 0.0f;
        targetPawn = null;
        // Movement starts only when Desition is set and aiController.OnMoveStart accepts it.
        // Otherwise IsMoving stays false and the code below may fall back to shooting in place.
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

        if (aiController.curAttackTarget != null)
        {
            FController TargetRole = aiController.curAttackTarget.GetComponent<FController>();
            if (TargetRole != null)
            {
                targetPawn = TargetRole.MyPawn;
            }

            // With no pawn to aim at, nothing fires. If the move also failed, OnUpdate returns
            // Failure on its first tick.
            if (targetPawn == null)
            {
                return;
            }

            // Shooting in place happens only when the move could not start. While moving, fire is
            // started later by OnUpdate once the aim succeeds.
            if (!IsMoving)
            {
                if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
                {
                    myWeaponManager.currentWeapon.StartFire();
                    IsShooting = true;

                    if (this.aiController.aiConfig != null)
                    {
                        shootDuration = this.aiController.aiConfig.fShootingTime;
                    }
                    if (shootDuration < 3f)
                    {
                        shootDuration = 3f;
                    }
                }
                else
                {
                    // Without a weapon both flags stay false, so the task fails on its first
                    // update.
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Stops any fire, restores normal speed and agent rotation, and switches to DefaultMove, while
    /// the move itself goes on. targetPawn is left as it was, so this repeats on every frame while
    /// the target stays dead or unaimable.
    /// </summary>
    void OnTargetInvalid()
    {
        if (IsShooting)
        {
            if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
            {
                myWeaponManager.currentWeapon.StopFire(false);
            }
            IsShooting = false;
        }
        myNavMeshAgent.speed = aiController.GetMoveSpeed();
        myNavMeshAgent.updateRotation = true;
        aiController.SwitchState(FAIController.EAIState.AIState_DefaultMove);
    }

    //有目标 attack move
    //没有目标, 快速奔跑 default move
    public override TaskStatus OnUpdate()
    {
        base.OnUpdate();

        // Neither mode was set up by OnStart, so there is nothing to run.
        if (!IsMoving && !IsShooting)
        {
            return TaskStatus.Failure;
        }

        if (IsMoving)
        {
            float finalX = 0.0f;
            float fisalY = 0.0f;

            if (targetPawn != null && !targetPawn.isDead)
            {
                float aimX = myAnimator.GetFloat("AimX");
                float aimY = myAnimator.GetFloat("AimY");

                // GetCurAimXAndAimY fills finalX and fisalY with the wanted aim values. A false
                // result is handled the same way as losing the target.
                if (aiController.GetCurAimXAndAimY(targetPawn.GetController().gameObject, ref finalX, ref fisalY ))
                {
                    // On the first successful aim, fire starts, the agent slows to attackMoveSpeed
                    // and stops turning itself, and the state becomes AttackMove. IsShooting keeps
                    // this from repeating.
                    if (!IsShooting)
                    {
                        if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
                        {
                            myWeaponManager.currentWeapon.StartFire();
                        }
                        myNavMeshAgent.speed = attackMoveSpeed;
                        myNavMeshAgent.updateRotation = false;
                        aiController.SwitchState(FAIController.EAIState.AIState_AttackMove);
                        IsShooting = true;
                    }
                    // An aim value is written only when it is within 0.3 of the animator's current
                    // value. With AimX at 0.1, a finalX of 0.35 (a gap of 0.25) is applied, while
                    // 0.5 (a gap of 0.4) leaves AimX at 0.1.
                    if (Mathf.Abs(aimX - finalX) < 0.3f)
                    {
                        myAnimator.SetFloat("AimX", finalX);
                    }
                    if (Mathf.Abs(aimY - fisalY) < 0.3f)
                    {
                        myAnimator.SetFloat("AimY", fisalY);
                    }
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

            // Re-paths when the goal has moved more than 0.5 units (0.25 squared) from the saved
            // destination.
            if((Desition.Value.transform.position - CurDestPos).sqrMagnitude > 0.25f)
            {
                CurDestPos = Desition.Value.transform.position;
                myNavMeshAgent.SetDestination(CurDestPos);
            }
       
            // remainingDistance and velocity are only meaningful once the path calculation has
            // finished.
            if (!myNavMeshAgent.pathPending)
            {
                // Arrival reports OnMoveEnd and sets IsMoveFinish, so OnEnd will not cancel the
                // move.
                if (myNavMeshAgent.remainingDistance <= Move.CloseEnoughDistance)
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
                //may stuck 
                if (myNavMeshAgent.velocity.magnitude < 0.12f)
                {
                    // Under 0.12 units per second counts as stuck. The walk animation plays at 0.5
                    // while ResetPath counts toward its single retry.
                    if (myAnimator != null)
                    {
                        myAnimator.SetFloat("MoveSpeed", 0.5f);
                    }

                    ResetPath();
                }
                //normal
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
        else if (IsShooting)
        {
            // In place, the burst ends with Success when the target dies or when timeDelta reaches
            // shootDuration, for example after about 180 frames at 60 fps for 3 seconds.
            if (targetPawn != null && targetPawn.isDead)
            {
                return TaskStatus.Success;
            }

            //check time....end
            timeDelta += Time.deltaTime;

            if (timeDelta >= shootDuration)
            {
                return TaskStatus.Success;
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
        // Stop is called only on an active object with an enabled agent.
        if (gameObject.activeSelf && myNavMeshAgent != null && myNavMeshAgent.enabled)
        {
            myNavMeshAgent.Stop();
        }
        // The agent is turned off so that it no longer drives the transform once the task is over.
        if (myNavMeshAgent != null && myNavMeshAgent.enabled)
        {
            myNavMeshAgent.updatePosition = false;
            myNavMeshAgent.updateRotation = false;
            myNavMeshAgent.speed = aiController.GetMoveSpeed();
            myNavMeshAgent.enabled = false;
        }

        // Fire is stopped and the weapon's target and aim points are cleared, so that nothing
        // carries into the next action.
        if (IsShooting)
        {
            if (myWeaponMgr != null && myWeaponMgr.currentWeapon != null)
            {
                myWeaponMgr.currentWeapon.StopFire(false);

                //清除机器人当前的目标信息
                myWeaponManager.currentWeapon.SetWeaponTarget(null);
                myWeaponManager.currentWeapon.SetBotAimPoint(Vector3.zero);
                myWeaponManager.currentWeapon.SetLaserRayAimPoint(Vector3.zero);
            }

            IsShooting = false;
        }
        OnAnimEnd();

        base.OnEnd();
    }

    /// <summary>
    /// Acts only while moving, so a shoot-in-place burst is left alone. Pausing disables the agent
    /// and stops fire but keeps IsShooting. Resuming therefore restarts fire at attackMoveSpeed and
    /// asks again for a path to the goal's current position.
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
                    if (IsShooting)
                    {
                        myWeaponManager.currentWeapon.StopFire(false);
                    }
                    else
                    {
                    }
                    myNavMeshAgent.enabled = false;
                }
                myAnimator.SetFloat("MoveSpeed", 0.0f);
            }
            else
            {
                myNavMeshAgent.enabled = true;
                myNavMeshAgent.updatePosition = true;
                myNavMeshAgent.updateRotation = true;
                if (IsShooting)
                {
                    myNavMeshAgent.speed = attackMoveSpeed;
                    myWeaponManager.currentWeapon.StartFire();
                }
                else
                {
                    myNavMeshAgent.speed = aiController.GetMoveSpeed();
                }
                myNavMeshAgent.SetDestination(Desition.Value.transform.position);
            }
        }
    }
}
