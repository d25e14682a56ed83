/*
 * Condition that passes the controller's IsEquipedRightWeapon verdict through as Success or
 * Failure, and fails when no controller was found on this object or its children.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class IsEquipedRightWeapon : Conditional
{
	protected FAIController aiController;
	public override void OnAwake()
	{
		base.OnAwake();
		
		aiController = transform.GetComponentInChildren<FAIController>();
	}

	public override TaskStatus OnUpdate()
	{
		if(null == aiController)
		{
			return TaskStatus.Failure;
		}
		return aiController.IsEquipedRightWeapon() ? TaskStatus.Success : TaskStatus.Failure;
	}
}
