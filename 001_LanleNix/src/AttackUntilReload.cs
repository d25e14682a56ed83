/*
 * Fires at the controller's current target until the weapon needs reloading, which is reported as
 * Success. Failure comes from a lost or dead target, an event interrupt, a vehicle target leaving
 * the bunker's facing arc, or a missing controller, weapon manager or own pawn. OnStart decides
 * whether there is anything to shoot and enters a short wait stage for the aiming pose, and
 * OnUpdate then starts fire and keeps it going. exitWhenReload records whether the run ended by
 * reload. If it did not, OnEnd clears the controller's target and the weapon's aim points, unless
 * the pawn is an FLansquenetPawn in focus-attack state.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class AttackUntilReload : FKAction
{
    public enum EAttackStage
    {
        EAttackStage_None,
        EAttackStage_WaitAttackPose,
        EAttackStage_Attacking,
        EAttackStage_FinishAttack
    }

    /// <summary>
    /// Set in OnStart only when both a target object and a target pawn exist, and cleared in OnEnd;
    /// while it is false, OnUpdate fails on its first call.
    /// </summary>
    private bool isFiring = false;
    private EAttackStage curAttackStage = EAttackStage.EAttackStage_None;
    private float stageTotalTime = 0f;

    public float stageWaitTime = 0.5f;
    private bool isVehicle = false;
    /// <summary>
    /// Starts true each run and is set false by the failure exits in OnUpdate. It stays true after
    /// a reload Success, so OnEnd keeps the target for whatever runs next.
    /// </summary>
    private bool exitWhenReload = true;

    private void SwitchStage(EAttackStage newStage)
    {
        curAttackStage = newStage;
        stageTotalTime = 0.0f;

    }

    public override float OnAnimStart()
    {
        return aiController.SwitchState(FAIController.EAIState.AIState_Shooting);
    }

    /// 类似 析构函数 :清理工作做 比如停止动画
	public override void OnAnimEnd()
    {
        // When the controller forces standing, beFighting is left unchanged.
        if (!aiController.IsForceStand())
        {
            myAnimator.SetBool("beFighting",false);
        }   
    }

    public override void OnStart()
    {
        base.OnStart();
        exitWhenReload = true;
        curAttackStage = EAttackStage.EAttackStage_None;
        isVehicle = false;

        if (aiController.curAttackTarget != null)
        {
            if (aiController.CurAttackPawn != null)
            {
                isFiring = true;
            }

            if (isFiring)
            {
                OnAnimStart();
                SwitchStage(EAttackStage.EAttackStage_WaitAttackPose);


                // A target tagged Vehicle turns on the facing-angle check in the Attacking stage.
                if (aiController.curAttackTarget.CompareTag("Vehicle"))
                {
                    isVehicle = true;
                }
            }
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (null == aiController)
        {
            FFileLogger.LogError("AttackUntilReload::OnUpdate\tnull == aiController");
            return TaskStatus.Failure;
        }

        if (null == myWeaponMgr)
        {
            FFileLogger.LogError("AttackUntilReload::OnUpdate\tnull == myWeaponMgr");
            return TaskStatus.Failure;
        }

        // A dead own pawn fails the task before any firing logic runs.
        if (aiController == null || aiController.MyPawn == null || aiController.MyPawn.isDead)
        {
            return TaskStatus.Failure;
        }


        base.OnUpdate();

        if (isFiring)
        {
            if (CheckEventCondition())
            {
                exitWhenReload = false;
                return TaskStatus.Failure;
            }

            // Time accumulates per stage; SwitchStage resets it to zero.
            stageTotalTime += Time.deltaTime;
            switch (curAttackStage)
            {
                case EAttackStage.EAttackStage_WaitAttackPose:
                    {
                        // With stageWaitTime 0.5, fire starts on the first update after half a
                        // second has passed in the wait stage.
                        if (stageTotalTime > stageWaitTime)
                        {
                            if (myWeaponMgr.currentWeapon != null)
                            {
                                myWeaponMgr.currentWeapon.SetWeaponTarget(aiController.curAttackTarget);

                                aiController.StartFire();
                            }
                            SwitchStage(EAttackStage.EAttackStage_Attacking);

                        }
                    }
                    break;
                case EAttackStage.EAttackStage_Attacking:
                    {

                        if (aiController.CurAttackPawn == null || aiController.CurAttackPawn.isDead)
                        {
                            exitWhenReload = false;
                            return TaskStatus.Failure;
                        }

                        if (isVehicle && aiController.curAttackingBunker != null && aiController.curAttackTarget != null)
                        {
                            // Both vectors are projected onto the XZ plane, so height differences
                            // do not affect the angle.
                            Vector2 MyForward = new Vector2(aiController.curAttackingBunker.transform.forward.x, aiController.curAttackingBunker.transform.forward.z);
                            Vector2 TargetDir = new Vector2(aiController.curAttackTarget.transform.position.x - aiController.curAttackingBunker.transform.position.x, aiController.curAttackTarget.transform.position.z - aiController.curAttackingBunker.transform.position.z);

                            
                            // Vector2.Angle is unsigned, from 0 to 180 degrees, so a target to
                            // either side of the bunker's forward is judged the same.
                            float Angle = Vector2.Angle(TargetDir, MyForward);

                            if (Angle >= FMercenaryController.MAX_SEEK_VECHILE_ANGLE)
                            {
                                exitWhenReload = false;
                                return TaskStatus.Failure;
                            }
                        }

                        // Reload is the one Success exit, and it leaves exitWhenReload true.
                        if (aiController.NeedReloadWhenAttack())
                        {
                            return TaskStatus.Success;
                        }

                        // On any frame in which the weapon reports that it is not firing, fire is
                        // started again.
                        if (myWeaponManager != null && myWeaponManager.currentWeapon != null && !myWeaponMgr.currentWeapon.IsFiring())
                        {
                            myWeaponMgr.currentWeapon.StartFire();
                        }
                    }
                    break;
                default:
                    {
                        break;
                    }
            }

            return TaskStatus.Running;
        }
        else
        {
            exitWhenReload = false;
            return TaskStatus.Failure;
        }



    }
    public override void OnEnd()
    {
        base.OnEnd();

        OnAnimEnd();

        if (isFiring && aiController)
        {
            aiController.StopFire();
        }
        isFiring = false;
        curAttackStage = EAttackStage.EAttackStage_None;

        if (!exitWhenReload)
        {
            FLansquenetPawn p = aiController.MyPawn as FLansquenetPawn;
            if (null != p && p.isFocusAttackState)
            {
                return;
            }

            // The target and aim points are cleared only on non-reload exits, so after a reload
            // the next task still sees the same target.
            aiController.curAttackTarget = null;
            if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
            {
                myWeaponManager.currentWeapon.SetWeaponTarget(null);

                myWeaponManager.currentWeapon.SetBotAimPoint(Vector3.zero);

                myWeaponManager.currentWeapon.SetLaserRayAimPoint(Vector3.zero);
            }
        }
    }

    public override void OnPause(bool paused)
    {
        base.OnPause(paused);
        if (paused)
        {
            if (isFiring)
            {
                OnAnimEnd();

                if (myWeaponMgr != null && myWeaponMgr.currentWeapon != null)
                {
                    myWeaponMgr.currentWeapon.StopFire();
                }
                // Setting the stage to None makes OnUpdate's switch do nothing until resume
                // re-enters the wait stage, which again waits stageWaitTime before firing.
                curAttackStage = EAttackStage.EAttackStage_None;
            }

        }
        else
        {
            if (isFiring)
            {
                OnAnimStart();
                SwitchStage(EAttackStage.EAttackStage_WaitAttackPose);
            }
        }
    }
}
