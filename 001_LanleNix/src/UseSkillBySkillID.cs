/*
 * Action that fires the skill whose ID is in the shared variable and waits out the duration the
 * controller returns for it. A small state machine drives the task: None, then WaitStart, then
 * UseSkill, then SkillUpdate, then Finish. It fails early when the skill can't be used, returns no
 * positive duration, or is interrupted by an event or by a pause.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class UseSkillBySkillID : FKAction
{
	public SharedInt skillID = null;

	public enum EUseSkillState
	{
		EUseSkillState_None,
		EUseSkillState_WaitStart,
		EUseSkillState_UseSkill,
		EUseSkillState_SkillUpdate,
		EUseSkillState_Finish,
	}
	EUseSkillState curUseSkillState;
	float curStateStartTime;
	float curStateDuration;
	float skillDuration;
	bool isRunningSkill;

	/// <summary>
	/// Ignoring a switch to the current state keeps its start time from restarting.
	/// </summary>
	void SwitchNextState(EUseSkillState nextState, float nextDuration)
	{
		if (curUseSkillState == nextState)
		{
			return;
		}
		curUseSkillState = nextState;
		curStateDuration = nextDuration;
		curStateStartTime = Time.time;
	}

	public override void OnAwake()
	{
		base.OnAwake();
	}

	public override void OnStart()
	{
		base.OnStart();
		isRunningSkill = false;
		curUseSkillState = EUseSkillState.EUseSkillState_None;
	}

	public override TaskStatus OnUpdate()
	{
		base.OnUpdate();
		switch (curUseSkillState)
		{
		case EUseSkillState.EUseSkillState_None:
			// WaitStart gets zero duration, but the elapsed-time check is strictly greater, so the
			// task waits at least until a later frame before using the skill.
			SwitchNextState(EUseSkillState.EUseSkillState_WaitStart, 0);
			break;

		case EUseSkillState.EUseSkillState_WaitStart:
			if(Time.time - curStateStartTime > curStateDuration)
			{
				SwitchNextState(EUseSkillState.EUseSkillState_UseSkill, 0);
			}
			break;

		case EUseSkillState.EUseSkillState_UseSkill:
			if (null != aiController && null != aiController.MyWeaponManager && aiController.MyWeaponManager.CanUseSkillById(skillID.Value))
			{
				// With no attack target set, the enemy target is used, so the skill always
				// receives the controller's best known target.
				if (!aiController.curAttackTarget)
				{
					aiController.curAttackTarget = aiController.EnemyTarget;
				}
				skillDuration = aiController.UseSkillByID(skillID.Value, aiController.curAttackTarget);

				// Skill ID 1003 succeeds as soon as it fires, without waiting for its duration.
				if (skillID.Value == 1003)
				{
					return TaskStatus.Success;
				}

				//need delay
				if(skillDuration > 0)
				{
					// Example: a skill returning 2 s, started at time 10, moves to Finish once
					// Time.time passes 12 and succeeds on the tick after.
					SwitchNextState(EUseSkillState.EUseSkillState_SkillUpdate, skillDuration);
					isRunningSkill = true;
				}
				else
				{
					return TaskStatus.Failure;
				}
			}
			else
			{
				return TaskStatus.Failure;
			}
			break;

		case EUseSkillState.EUseSkillState_SkillUpdate:
			// OnPause clears isRunningSkill on resume, so a skill interrupted by a pause fails
			// here.
			if( !isRunningSkill )
			{
				return TaskStatus.Failure;
			}
			// An event condition from the base action cancels the running skill before the task
			// fails.
			if (CheckEventCondition())
			{
				if(null != myWeaponManager)
				{
					myWeaponManager.StopSkillByIndex(skillID.Value);
				}

				return TaskStatus.Failure;
			}

			if(Time.time - curStateStartTime > curStateDuration)
			{
				SwitchNextState(EUseSkillState.EUseSkillState_Finish, 0);
			}
			break;

		case EUseSkillState.EUseSkillState_Finish:
			return TaskStatus.Success;
		}

		return TaskStatus.Running;
	}

	public override void OnEnd()
	{
		base.OnEnd();
		isRunningSkill = false;
		curUseSkillState = EUseSkillState.EUseSkillState_None;
	}

	public override void OnPause(bool pause)
	{
		base.OnPause(pause);
		// Pausing during a skill stops it on the weapon manager; resuming marks it as no longer
		// running so SkillUpdate fails.
		if(isRunningSkill)
		{
			if(pause)
			{
				if(null != myWeaponManager)
				{
					myWeaponManager.StopSkillByIndex(skillID.Value);
				}
			}
			else
			{
				isRunningSkill = false;
			}
		}
	}
}
