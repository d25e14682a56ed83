/*
 * Fires a skill on a fixed cycle: Init turns the skill-point counter timer into a repeating timer
 * with the config interval, and each time it runs out OnCycleUseSkill arms the fire-skill timer
 * aimed at the player.
 */
using UnityEngine;

public class FAIController_Boss005 : FAIController {

	// Use this for initialization
	public override bool Init ()
	{
		base.Init();
		
		if(aiConfig != null)
		{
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
		// The target is the vehicle the player drives if any, otherwise the player object; it
		// stays null when there is no player controller.
		EventFlagTimer timerSkill = eventFlagTimers[(int)EFlagTimerType.ETimerType_FireSkill];
		timerSkill.FlagValue = true;
		timerSkill.Duration = 10.0f;
		GameObject target = null;
		FPlayerController fPlayerController = FPlayerController.Instance;
		if(fPlayerController != null)
		{
			if(fPlayerController.DrivenVehicle == null)
			{
				target = playerObj;
			}
			else 
			{
				target = fPlayerController.DrivenVehicle.gameObject;
			}
		}
		timerSkill.Target = target;
	}
}
