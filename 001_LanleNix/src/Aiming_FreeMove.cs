/*
 * Holds an aiming pause for aiConfig.fAimmingTime seconds and then succeeds. It fails early if
 * CheckEventCondition reports true during the wait.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
public class Aiming_FreeMove : FKAction 
{
	private float 			startTime;
	public float 			duration = 3.0f;
	
	public Aiming_FreeMove()
	{

	}

	public override void OnStart()
	{
		base.OnStart();
		startTime = Time.time;
		// Replaces whatever duration was set on the task.
		duration = aiController.aiConfig.fAimmingTime;
	}

	public override TaskStatus OnUpdate()
	{
		base.OnUpdate();
		
		if (Time.time - startTime < duration)
		{
			if (CheckEventCondition())
			{
				return TaskStatus.Failure;
			}
			
			return TaskStatus.Running;
		}
		else
			return TaskStatus.Success;
	}

	public override void OnEnd()
	{
		base.OnEnd();
	}
}
