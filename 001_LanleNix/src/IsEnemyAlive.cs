/*
 * Condition that succeeds only when the controller has an enemy object carrying an FPawn, on
 * itself or a child, that is not flagged dead. A missing controller, enemy or pawn gives Failure.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class IsEnemyAlive : Conditional
{
	protected FAIController aiController;
	public override void OnAwake()
	{
		base.OnAwake();

		aiController = transform.GetComponentInChildren<FAIController>();
	}

	public override TaskStatus OnUpdate()
	{
		if (aiController != null)
		{
			GameObject temp = aiController.GetEnemy();
			if(temp == null)
			{
				return TaskStatus.Failure;
			}

			FPawn target = temp.GetComponentInChildren<FPawn>();
			if(target != null)
			{
				if(!target.isDead)
				{
					return TaskStatus.Success;
				}
			}
		}
		return TaskStatus.Failure;
	}
}
