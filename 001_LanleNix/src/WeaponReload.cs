/*
 * Action that starts a reload on the controller and stays Running for the returned duration. It
 * fails if an event condition fires meanwhile. Once the time is up, it keeps polling until the
 * controller reports the reload finished.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class WeaponReload : FKAction
{
	float startTime;
	float duration = 3f;
	bool isReloading;

	public override void OnAwake()
	{
		base.OnAwake();
	}

	public override void OnStart()
	{
		base.OnStart();

		isReloading = false;
		// The default of 3 is always overwritten; a duration of zero or less means no reload, so
		// OnUpdate succeeds at once.
		duration = aiController.Reload();
		if(duration > 0)
		{
			startTime = Time.time;
			isReloading = true;
		}
	}

	public override TaskStatus OnUpdate()
	{
		if(!isReloading)
		{
			return TaskStatus.Success;
		}

		base.OnUpdate();
		
		if(Time.time - startTime < duration)
		{
			if (CheckEventCondition())
			{
				return TaskStatus.Failure;
			}
			return TaskStatus.Running;
		}

		// Past the expected time the task waits on the controller, so a slow reload extends
		// Running instead of ending early.
		if(aiController.IsReloadFinish())
		{
			return TaskStatus.Success;
		}

		return TaskStatus.Running;
	}
}
