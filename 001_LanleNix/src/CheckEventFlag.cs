/*
 * Behavior-tree condition that consumes one timed event flag from the AI controller. On start it
 * looks up the flag timer for the chosen response type. If that timer's flag equals wantedValue,
 * the task adopts the timer's target as both attack target and enemy, and then clears the flag.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class CheckEventFlag : Conditional
{
	public FAIController.EAIResponsePlayer rspFlag;
	public bool wantedValue = true;

	protected FAIController aiController;
	protected float startTime;
	protected float duration;
	protected bool checkResult;
	
	public override void OnAwake()
	{
		base.OnAwake();

		aiController = transform.GetComponentInChildren<FAIController>();
	}

	public override void OnStart()
	{
		base.OnStart();

		checkResult = false;

		// The enum's integer value is used directly as the index into the controller's timer
		// array.
		int responseType = (int)rspFlag;
		if(aiController == null) return;
		EventFlagTimer timer = aiController.eventFlagTimers[responseType];
		if(null != timer && timer.FlagValue == wantedValue)
		{
			checkResult = true;
			// A zero duration makes OnUpdate return Success on its first tick instead of Running.
			duration = 0f;
			if(timer.Target != null)
			{
				aiController.curAttackTarget = timer.Target;
				aiController.SetEnemy(timer.Target);
			}

			// Resetting the flag means one raised flag satisfies only one start of this task.
			timer.FlagValue = false;
		}

		startTime = Time.time;
	}

	public override TaskStatus OnUpdate()
	{
		if(checkResult)
		{
			if(Time.time - startTime < duration)
			{
				return TaskStatus.Running;
			}

			return TaskStatus.Success;
		}
		return TaskStatus.Failure;

	}

	public override void OnEnd()
	{
		base.OnEnd();
	}

	public override void OnReset()
	{
	}

}
