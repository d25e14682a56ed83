/*
 * Fires the current weapon at the controller's current attack target for a configured time.
 * OnStart needs a weapon and a target with a pawn; it then starts fire and switches to the
 * shooting state. OnUpdate fails if shooting never began, and succeeds once the target pawn is
 * dead or the time runs out. OnEnd switches to hiding, clears enemy and target, and stops fire;
 * pausing stops and restarts fire without ending the task.
 */
using UnityEngine;

public class AtomShootUnit :  FKAction
{
    private float timeDelta = 0f;
    private float duration = 3f;

    private bool isShooting = false;
    private FPawn targetPawn = null;
	private bool _canShoot = false;


	public override float OnAnimStart()
	{
        return aiController.SwitchState(FAIController.EAIState.AIState_Shooting);
	}

	public override void OnAnimEnd()
	{
        // While the controller reports forced standing, the fighting flag is left set; the switch
        // to hiding happens either way.
        if (!aiController.IsForceStand())
        {
			myAnimator.SetBool("beFighting", false);
        }

        // to hide
        aiController.SwitchState(FAIController.EAIState.AIState_Hiding);
	}

	// Use this for initialization
	public override void OnStart()
	{
		base.OnStart();
		_canShoot = (null != myWeaponManager.currentWeapon);
		if (_canShoot)
		{
			if (null != aiController.aiConfig)
			{
				duration = aiController.aiConfig.fShootingTime;
			}
			// The shooting time is floored at 3 seconds, so a config value of 1.5 becomes 3.
			if (duration < 3f)
			{
				duration = 3f;
			}
			timeDelta = 0f;
			isShooting = false;

			if (aiController.curAttackTarget != null)
			{
				FController targetController = aiController.curAttackTarget.GetComponent<FController>();
				if (targetController != null)
				{
					targetPawn = targetController.MyPawn;
				}
				// Without a pawn the task returns before firing, isShooting stays false and the
				// first OnUpdate returns Failure.
				if (targetPawn == null)
				{
					return;
				}
				myWeaponManager.currentWeapon.StartFire();
				OnAnimStart();
				isShooting = true;
			}
		}
	}

	//Update is called once per frame
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
		if (!_canShoot || !isShooting)
		{
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}

		if (targetPawn != null)
		{
			if (targetPawn.isDead)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
		}

		timeDelta += Time.deltaTime;
		if (timeDelta < duration)
		{
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
		}

		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
	}

	public override void OnEnd()
	{
		base.OnEnd();
		OnAnimEnd();
        aiController.SetEnemy(null);
		aiController.curAttackTarget = null;
		targetPawn = null;
		// The weapon is stopped and its target and aim points cleared only if firing actually
		// started.
		if(isShooting)
		{
			if(myWeaponMgr != null && myWeaponMgr.currentWeapon != null)
			{
				myWeaponMgr.currentWeapon.StopFire(false);
				myWeaponManager.currentWeapon.SetWeaponTarget(null);
				myWeaponManager.currentWeapon.SetBotAimPoint(Vector3.zero);
				myWeaponManager.currentWeapon.SetLaserRayAimPoint(Vector3.zero);
			}
			isShooting = false;
		}
	}
	
	public override void OnPause(bool paused)
	{
		base.OnPause(paused);

		// Pausing stops fire and leaves the shooting state but keeps isShooting true, so unpausing
		// restarts both.
		if(paused)
		{
			if(isShooting)
			{
				OnAnimEnd();
				if(myWeaponMgr != null && myWeaponMgr.currentWeapon != null)
				{
					myWeaponMgr.currentWeapon.StopFire(false);
				}
			}
		}
		else
		{
			if(isShooting)
			{
				OnAnimStart();
				if(myWeaponMgr != null && myWeaponMgr.currentWeapon != null)
				{
					myWeaponMgr.currentWeapon.StartFire();
				}
			}
		}
	}
}
