/// <summary>
/// Keeps the current weapon firing at the controller's attack target while that target carries an
/// FPawn. OnStart sets isFiring and starts fire. OnUpdate tops up ammo, follows target changes, and
/// fails on the pawn's death or a configured event. OnEnd and OnPause stop fire, and OnEnd also
/// clears the controller target and the weapon's aim points. isFiring is the switch the later hooks
/// check before starting or stopping fire.
/// </summary>
public class FocusAttack : FKAction
{
    public override float OnAnimStart()
    {
        return aiController.SwitchState(FAIController.EAIState.AIState_Shooting);
    }

    public override void OnAnimEnd()
    {
        if (!aiController.IsForceStand())
        {
            myAnimator.SetBool("beFighting", false);
        }
    }

    private bool isFiring = false;
    private UnityEngine.GameObject curTarget = null;
    public override void OnStart()
    {
        base.OnStart();
        curTarget = null;
        //攻击事件不使用工作状态
        if ((aiController.curAttackTarget != null ) && aiController.curAttackTarget.GetComponentInChildren<FPawn>() != null)
        {
            // Reached only when the target holds an FPawn; otherwise isFiring stays false and
            // OnUpdate returns Failure.
            isFiring = true;
            this.OnAnimStart();
            myWeaponMgr.currentWeapon.SetWeaponTarget(aiController.curAttackTarget);
            myWeaponMgr.currentWeapon.StartFire();
            curTarget = aiController.curAttackTarget;
        }
    }


    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        // Checked before the base call, so a dead pawn fails the task at once, even while firing.
        if (null != aiController && null != aiController.MyPawn && aiController.MyPawn.isDead)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
        base.OnUpdate();
        if (isFiring)
        {
            if (CheckEventCondition())
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }

            // With fewer than 2 rounds left, such as 1, the weapon is fast-reloaded and fire
            // restarted so the burst continues.
            if (myWeaponMgr.currentWeapon != null && myWeaponMgr.currentWeapon.curAmmoInCharge < 2)
            {
                myWeaponMgr.currentWeapon.OnFastReload(false);
                myWeaponMgr.currentWeapon.StartFire();
            }

            // This is a reference comparison: a new target restarts fire on it, and a null target
            // is passed to the weapon as is.
            if (aiController.curAttackTarget != curTarget)
            {
                if (myWeaponMgr.currentWeapon != null)
                {
                    myWeaponMgr.currentWeapon.StopFire(false);
                    myWeaponMgr.currentWeapon.SetWeaponTarget(aiController.curAttackTarget);
                    myWeaponMgr.currentWeapon.StartFire();
                }
                curTarget = aiController.curAttackTarget;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;

    }

    public override void OnEnd()
    {
        base.OnEnd();
        this.OnAnimEnd();
        if (isFiring)
        {
            if (myWeaponMgr != null && myWeaponMgr.currentWeapon != null)
            {
                myWeaponMgr.currentWeapon.StopFire(false);
            }
            isFiring = false;
        }

        // Runs whether or not fire started, so the controller's attack target is cleared on every
        // end.
        curTarget = null;
        //清除目标瞄准
        aiController.curAttackTarget = null;
        if (myWeaponManager != null && myWeaponManager.currentWeapon != null)
        {
            myWeaponManager.currentWeapon.SetWeaponTarget(null);
            myWeaponManager.currentWeapon.SetBotAimPoint(UnityEngine.Vector3.zero);
            myWeaponManager.currentWeapon.SetLaserRayAimPoint(UnityEngine.Vector3.zero);
        }
    }

    public override void OnPause(bool paused)
    {
        base.OnPause(paused);
        if (paused)
        {
            if (isFiring)
            {
                this.OnAnimEnd();
                if (myWeaponMgr != null && myWeaponMgr.currentWeapon != null)
                {
                    myWeaponMgr.currentWeapon.StopFire(false);
                }
            }
        }
        else
        {
            if (isFiring)
            {
                // Resuming re-enters the shooting state and restarts fire only if the action had
                // started firing.
                this.OnAnimStart();
                if (myWeaponMgr != null && myWeaponMgr.currentWeapon != null)
                {
                    myWeaponMgr.currentWeapon.StartFire();
                }
            }
            
        }
    }
}
