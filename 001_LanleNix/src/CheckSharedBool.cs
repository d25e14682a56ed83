/*
 * Condition that succeeds when the shared bool currently equals wantedValue and fails otherwise;
 * it only reads the variable and never writes it.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CheckSharedBool : Conditional
{
	public bool wantedValue = false;
	[BehaviorDesigner.Runtime.Tasks.Tooltip("The value to set the SharedBool to")]
	public SharedBool targetValue;

	public override TaskStatus OnUpdate()
	{
		if(targetValue.Value == wantedValue)
		{
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}
}
