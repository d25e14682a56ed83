/*
 * Condition that passes the controller's IsEnemyLowHealth verdict through as Success or Failure,
 * and fails when no controller was found on this object or its children.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class IsEnemyLowHealth : Conditional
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
		return aiController.IsEnemyLowHealth() ? TaskStatus.Success : TaskStatus.Failure;
	}

}
