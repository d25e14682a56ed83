/*
 * Condition that succeeds while the AI controller found on this object or its children reports an
 * enemy, and fails when there is no controller.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class HasEnemy : Conditional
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
			if (aiController.HasEnemy())
			{
				return TaskStatus.Success;
			}
		}
		return TaskStatus.Failure;
	}
}
