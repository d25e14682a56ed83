/*
 * Holds the AI in its detecting state for a set time after locking onto a target. OnStart records
 * the target as enemy and attack target, aims the current weapon, and switches to detecting.
 * OnUpdate runs until the duration passes. OnEnd can then drop the fighting pose and switch to
 * hiding.
 */
using UnityEngine;

public class AtomSeekEnemyPose : FKAction
{
	public enum eShootTargetType
	{
		Unit,
		Position,
	}

	[SerializeField] public BehaviorDesigner.Runtime.SharedGameObject Target;
	[SerializeField] public eShootTargetType ShootTargetType;
	[SerializeField] public bool isTerminateFightingPose = false;

    private float timeDelta = 0f;
    private float duration = 3f;


	public override float OnAnimStart()
	{
        return aiController.SwitchState(FAIController.EAIState.AIState_Detecting);
	}

	public override void OnAnimEnd()
	{
		if (isTerminateFightingPose)
		{
			myAnimator.SetBool("beFighting", false);
			aiController.SwitchState(FAIController.EAIState.AIState_Hiding);
		}
	}

	// Use this for initialization
	public override void OnStart()
	{
		base.OnStart();

        if (null != aiController.aiConfig)
        {
            duration = aiController.aiConfig.fSeekEnemyTime;
        }
        // The configured seek time is floored at 1 second, so a zero config value still waits one
        // second; without a config the previous duration, initially 3 seconds, is kept.
        duration = Mathf.Max(duration, 1f);
        timeDelta = 0f;

		if(Target.Value != null)
		{
			aiController.SetEnemy( Target.Value);
			aiController.curAttackTarget = Target.Value;

			switch(ShootTargetType)
			{
				// Unit mode sets the weapon's target and resets its aim point to Vector3.zero;
				// Position mode only sets the aim point, to the target pawn's head.
				case eShootTargetType.Unit:
				{
					if(myWeaponManager.currentWeapon != null)
					{
						myWeaponManager.currentWeapon.SetWeaponTarget(Target.Value);
						myWeaponManager.currentWeapon.SetBotAimPoint(Vector3.zero);
					}
				}
				break;
			case eShootTargetType.Position:
				{
					if(myWeaponManager.currentWeapon != null)
					{
						FController controller = Target.Value.GetComponent<FController>();
						if(controller != null && controller.MyPawn != null)
						{
							Vector3 headPos = controller.MyPawn.GetHeadPostion();
							myWeaponManager.currentWeapon.SetBotAimPoint(headPos);
						}
					}
				}
				break;
			}

			OnAnimStart();
		}
	}

	//Update is called once per frame
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
        timeDelta += Time.deltaTime;
        // timeDelta is reset in OnStart, so each run waits the full duration, even when no target
        // was set.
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
	}
}
