/*
 * Action that puts the AI into hiding and waits for a set time. It then fires one skill, waits out
 * that skill's duration and succeeds. The skill type comes from the skillType field or, when that
 * is None, from the controller's own skill type. Targeted skills aim at the shared bunker or,
 * failing that, at the player's current bunker. The whole task fails when there is no player
 * controller, when a targeted skill finds no bunker, or after six seconds of accumulated update
 * time.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class WaitUseSkill : FKAction
{
	public enum ESkillType
	{
		ESkillType_None,
		ESkillType_Grenade,
		ESkillType_Cure,
		ESkillType_Rocket,
		ESkillType_Engineer,
		ESkillType_Poison,
		ESkillType_LightBall,
		ESKillType_PoisonWater,
		ESKillType_DoubleRocket,
	}

	/// <summary>
	/// OnStart replaces this value according to waitTimeType.
	/// </summary>
	public float duration = 3f;
	public ESkillType skillType = ESkillType.ESkillType_None;
	public enum EWaitTimeType
	{
		EWaitTimeType_None,
		EWaitTimeType_FirstUseSkill,
	}
	public EWaitTimeType waitTimeType = EWaitTimeType.EWaitTimeType_None;
	public SharedGameObject targetBunker = null;

	float startTime;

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
	/// <summary>
	/// Resolved once per start by GetValidSkillType, so a None field picks up the controller's
	/// skill type at that moment.
	/// </summary>
	ESkillType curSkillType;

	public override float OnAnimStart()
	{
		return 1f;
	}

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
		// Without a player controller the task skips all setup; OnUpdate then fails on the same
		// check.
		if(null == FPlayerController.Instance)
		{
			return;
		}
		base.OnStart();

		// Wait type None means no wait, and FirstUseSkill uses the configured interval before the
		// first skill.
		if(waitTimeType == EWaitTimeType.EWaitTimeType_None)
		{
			duration = 0;
		}
		else if(waitTimeType == EWaitTimeType.EWaitTimeType_FirstUseSkill)
		{
			duration = aiController.aiConfig.fFirstUseSkillInterval;
		}

		startTime = Time.time;

		// The AI hides while it waits, and the chosen skill may later switch it to throwing or
		// launching.
		aiController.SwitchState(FAIController.EAIState.AIState_Hiding);
		curUseSkillState = EUseSkillState.EUseSkillState_None;
		curSkillType = GetValidSkillType();
		// Restarts the six-second limit that OnUpdate enforces for each activation.
		totalDeltaTime = 0f;
	}

	/// <summary>
	/// Accumulated time since this activation's first update, used as the six-second limit.
	/// </summary>
	float totalDeltaTime = 0f;

	GameObject GetValidTargetBunker()
	{
		// The shared bunker takes priority; the player's current bunker is only the fallback.
		if(null != targetBunker && targetBunker.Value != null)
		{
			return targetBunker.Value;
		}
		if(null != FPlayerController.Instance)
		{
			return FPlayerController.Instance.CurBunker.gameObject;
		}
		return null;
	}

	ESkillType GetValidSkillType()
	{
		// An explicitly set skill type always wins; only None defers to the controller. Combo,
		// Blast and any unmatched value resolve to None, which finishes without firing anything.
		if(skillType == ESkillType.ESkillType_None)
		{
			switch(aiController.SkillType)
			{
			case (int)EAISkillType.EAISkillType_None:
			case (int)EAISkillType.EAISkillType_Combo:
				return ESkillType.ESkillType_None;

			case (int)EAISkillType.EAISkillType_Grenade:
				return ESkillType.ESkillType_Grenade;

 			case (int)EAISkillType.EAISkillType_Poison:
 				return ESkillType.ESkillType_Poison;

			case (int)EAISkillType.EAISkillType_Blast:
				return ESkillType.ESkillType_None;
				
 			case (int)EAISkillType.EAISkillType_Rocket:
 				return ESkillType.ESkillType_Rocket;
 			
			case (int)EAISkillType.EAISkillType_DoubleRocket:
				return ESkillType.ESKillType_DoubleRocket;

			default:
				break;
			}
		}

		return skillType;
	}

	public override TaskStatus OnUpdate()
	{
		if(null == FPlayerController.Instance)
		{
			return TaskStatus.Failure;
		}
		totalDeltaTime += Time.deltaTime;

		// The wait plus the skill must fit in six seconds of update time; for example, a 4 s
		// first-use interval followed by a 3 s skill exceeds it and fails.
		if(totalDeltaTime > 6f)
		{
			totalDeltaTime = 0f;
			FFileLogger.LogError("[LogicError] Running WaitUseSkill.OnUpdate() over 6.0f!, skilltype: " + curSkillType.ToString());
			if(null != aiController)
			{
				FFileLogger.LogError("[LogicError] name: " + aiController.gameObject.name);

				if(null != aiController.MyPawn)
				{
					FFileLogger.LogError("[LogicError] npcId: " + aiController.MyPawn.npcResId.ToString());
				}
			}
			return TaskStatus.Failure;
		}

		base.OnUpdate();
		switch(curUseSkillState)
		{
		case EUseSkillState.EUseSkillState_None:
			// The wait duration is applied here rather than in OnStart, so the wait counts from
			// the first update.
			SwitchNextState(EUseSkillState.EUseSkillState_WaitStart, duration);
			break;

		case EUseSkillState.EUseSkillState_WaitStart:
			if(Time.time - curStateStartTime > curStateDuration)
			{
				SwitchNextState(EUseSkillState.EUseSkillState_UseSkill, 0);
			}
			break;

		case EUseSkillState.EUseSkillState_UseSkill:
			float skillDuration = 0f;
			// A resolved type of None skips straight to Finish, so the task succeeds without using
			// a skill.
			if(curSkillType == ESkillType.ESkillType_None)
			{
				SwitchNextState(EUseSkillState.EUseSkillState_Finish, 0);
			}
			else if(aiController.CanUseSkillByType((int)curSkillType))
			{
				GameObject targetObject = null;
				switch(curSkillType)
				{
				case ESkillType.ESkillType_Grenade:
					{
						targetObject = GetValidTargetBunker();
						if(targetObject != null)
						{
							// The controller returns the skill's duration, which becomes the
							// SkillUpdate wait.
							skillDuration = aiController.UseSkillByType((int)curSkillType, targetObject);
							aiController.SwitchState(FAIController.EAIState.AIState_Throwing);
							SwitchNextState(EUseSkillState.EUseSkillState_SkillUpdate, skillDuration);
						}
						else
						{
							FDebug.LogError("WaitUseSkill Target is null! skillType: " + skillType.ToString());
							return TaskStatus.Failure;
						}
					}
					break;
				
				case ESkillType.ESkillType_Cure:
					{
						// Cure needs no target and keeps the AI in hiding.
						skillDuration = aiController.UseSkillByType((int)curSkillType, null);
						aiController.SwitchState(FAIController.EAIState.AIState_Hiding);
						SwitchNextState(EUseSkillState.EUseSkillState_SkillUpdate, skillDuration);
					}
					break;
				
				case ESkillType.ESkillType_Rocket:
				case ESkillType.ESKillType_DoubleRocket:
					{
						targetObject = GetValidTargetBunker();
						if(targetObject != null)
						{
							skillDuration = aiController.UseSkillByType((int)curSkillType, targetObject);
							aiController.SwitchState(FAIController.EAIState.AIState_LaunchRocket);
							SwitchNextState(EUseSkillState.EUseSkillState_SkillUpdate, skillDuration);
						}
						else
						{
							FDebug.LogError("WaitUseSkill Target is null! skillType: " + skillType.ToString());
							return TaskStatus.Failure;
						}
					}
					break;
				
				case ESkillType.ESkillType_Engineer:
					{
					}
					break;
				
				case ESkillType.ESkillType_Poison:
					{
						targetObject = GetValidTargetBunker();
						if(targetObject != null)
						{
							skillDuration = aiController.UseSkillByType((int)curSkillType, targetObject);
							aiController.SwitchState(FAIController.EAIState.AIState_Throwing);
							SwitchNextState(EUseSkillState.EUseSkillState_SkillUpdate, skillDuration);
						}
						else
						{
							FDebug.LogError("WaitUseSkill Target is null! skillType: " + skillType.ToString());
							return TaskStatus.Failure;
						}
					}
					break;
				
				case ESkillType.ESkillType_LightBall:
				case ESkillType.ESKillType_PoisonWater:
					{
						// These skills aim at the current attack target instead of a bunker.
						skillDuration = aiController.UseSkillByType((int)curSkillType, aiController.curAttackTarget);
						aiController.SwitchState(FAIController.EAIState.AIState_Throwing);
						SwitchNextState(EUseSkillState.EUseSkillState_SkillUpdate, skillDuration);
					}
					break;
				}
			}
			break;

		case EUseSkillState.EUseSkillState_SkillUpdate:
			// Finish is reached once the returned skill duration has elapsed, and the next tick
			// reports Success.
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
		curUseSkillState = EUseSkillState.EUseSkillState_None;
	}
}
