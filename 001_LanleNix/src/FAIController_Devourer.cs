/*
 * Controls an enemy that does not seek bunkers and uses a skill on a fixed cycle with no target.
 * It keeps a simplified state switch that only drives the path-finding animation flag, always
 * reports standing, and ignores damage callbacks.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class FAIController_Devourer : FAIController {
	
	public GameObject 	eatAp = null;	// 进食AP点，在进食状态下会走到进食点再进行进食

	public override bool Init ()
	{
		base.Init();
		
		if(aiConfig != null)
		{
			// Both bunker-seeking timers are switched off only when an AI config exists.
			eventFlagTimers[(int)EFlagTimerType.ETimerType_SeekAttackBunkerCounter].IsActive = false;
			eventFlagTimers[(int)EFlagTimerType.ETimerType_SeekAttackBunker].IsActive = false;

			eventFlagTimers[(int)EFlagTimerType.ETimerType_FireSkillPointCounter].Clear();
			eventFlagTimers[(int)EFlagTimerType.ETimerType_FireSkillPointCounter].IsCycle = true;
			eventFlagTimers[(int)EFlagTimerType.ETimerType_FireSkillPointCounter].FlagValue = true;
			eventFlagTimers[(int)EFlagTimerType.ETimerType_FireSkillPointCounter].Duration = aiConfig.fCycleUseSkillInterval;
			eventFlagTimers[(int)EFlagTimerType.ETimerType_FireSkillPointCounter].RestartTimer();
			eventFlagTimers[(int)EFlagTimerType.ETimerType_FireSkillPointCounter].onTimeOver += OnCycleUseSkill;
		}

		return true;
	}

	private void OnCycleUseSkill()
	{
		EventFlagTimer timerSkill = eventFlagTimers[(int)EFlagTimerType.ETimerType_FireSkill];
		timerSkill.FlagValue = true;
		timerSkill.Duration = 10.0f;
		// Unlike the bosses, the skill is armed with no target.
		timerSkill.Target = null;
	}

	/// <summary>
	/// Returns 1.0 in every case; entering DefaultMove sets the IsFindPath animator flag, which
	/// nothing here clears, and the other states only record myState.
	/// </summary>
	public override float SwitchState(EAIState newState)
	{
		if(newState == myState)
			return 1.0f;
		
		switch(newState)
		{
			case EAIState.AIState_Idle:
			{
			}
			break;
			case EAIState.AIState_DefaultMove:
			{
				myAnimator.SetBool("IsFindPath", true);
			}
			break;
			case EAIState.AIState_Shooting:
			{
			}
			break;
		}
		
		myState = newState;
		return 1.0f;
	}

	public override bool IsStandState ()
	{
		return true;
	}

	public override void OnTakeDamage (int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
	{
		
	}
}
