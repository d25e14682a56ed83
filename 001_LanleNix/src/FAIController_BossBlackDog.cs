/*
 * Gates two boss skills on low health, using a one-way low-HP flag set from damage, a flag for
 * whether an explosion dog is alive, and a count of live aircraft tracked from global unit spawn
 * and death events. Init ties the flags to the behavior tree's blackboard and installs condition
 * checkers on the second stage of the first two skills. The same cyclic timer as the other bosses
 * arms the fire-skill timer at the player or the player's vehicle.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class FAIController_BossBlackDog : FAIController {

	[Tooltip("Boss状态切换血量")] public float 	lowHpRate 		= 0.5f;
	[Tooltip("最大无人机数量")] public int		aircraftMaxNum 	= 3;

	private SharedBool isBossLowHP;
	private SharedBool haveExplosionDog;
	/// <summary>
	/// Raised on each Aircraft spawn event and lowered on each Aircraft death event;
	/// CheckAircraftCondition compares it with aircraftMaxNum.
	/// </summary>
	private int	aircraftNum = 0;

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

		// GetComponent returns the first BehaviorTree on this object; both shared flags come from
		// its blackboard and stay null if a variable is missing or of another type.
		BehaviorTree behaviorTree = gameObject.GetComponent<BehaviorTree>();
		isBossLowHP = behaviorTree.GetVariable("BossLowHP") as SharedBool;

		haveExplosionDog = behaviorTree.GetVariable("HaveExplosionDog") as SharedBool;

		// Skill order is fixed: slot 0 is treated as the explosion dog skill and slot 1 as the
		// aircraft skill, each gated at stage index 1.
		LanleNix.SkillBase explosionDogBase = myWeaponManager.skillList[0];
		if(explosionDogBase != null)
		{
			explosionDogBase.skillStages[1].conditionChecker = CheckExplosiveDogCondition;
		}

		LanleNix.SkillBase aircraftBase = myWeaponManager.skillList[1];
		if(aircraftBase != null)
		{
			aircraftBase.skillStages[1].conditionChecker = CheckAircraftCondition;
		}

		// Every FCallAircraftRoutine in the weapon manager gets a cap of 3.
		for(int i=0, count = myWeaponManager.skillRoutineList.Count; i<count; i++){
			FSkillRoutine routine = myWeaponManager.skillRoutineList[i];
			if(routine != null && routine is FCallAircraftRoutine)
			{
				FCallAircraftRoutine callAircraftRoutine = (FCallAircraftRoutine)routine;

				callAircraftRoutine.maxAircraftNum = 3;
			}
		}

		return true;
	}

	public override void AttachEvent()
	{
		base.AttachEvent();
		// Listeners registered here are removed in DetachEvent with the same two keys.
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_UINT_DIED);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_UNIT_SPAWN);
	}

	public override void DetachEvent()
	{
		base.DetachEvent();
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_UINT_DIED);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_UNIT_SPAWN);
	}

	/// <summary>
	/// Passes the event to the base first, then routes unit death and spawn events to the handlers
	/// below; returns true in every case.
	/// </summary>
	public override bool OnFireEvent(uint key, object param1, object param2)
	{
		base.OnFireEvent(key, param1, param2);
		switch (key)
		{
			case GameLogicEventDefs.EVENT_UINT_DIED:
			{
				UnitDiedEvent notifyEvent = param1 as UnitDiedEvent;
				OnUnitDiedEvent(notifyEvent);
			}
			break;
			case GameLogicEventDefs.EVENT_UNIT_SPAWN:
			{
				UnitSpawnEvent notifyEvent = param1 as UnitSpawnEvent;
				OnUnitSpawnEvent(notifyEvent);
			}
			break;
		}
		return true;
	}

	public override bool OnUnitDiedEvent(UnitDiedEvent unitDiedEvent)
	{
		// Any explosion dog death clears the flag, and each aircraft death lowers the count by
		// one.
		switch(unitDiedEvent.identifier)
		{
			case UnitType.ExplosionDog:
			{
				if(haveExplosionDog != null){
					haveExplosionDog.Value = false;
				}
			}
			break;
			case UnitType.Aircraft:
			{
				aircraftNum--;
			}
			break;
		}
		return true;
	}

	public override bool OnUnitSpawnEvent(UnitSpawnEvent unitSpawnEvent)
	{
		switch(unitSpawnEvent.identifier)
		{
			case UnitType.ExplosionDog:
			{
				if(haveExplosionDog != null){
					haveExplosionDog.Value = true;
				}
			}
			break;
			case UnitType.Aircraft:
			{
				aircraftNum++;
			}
			break;
		}
		return true;
	}

	private void OnCycleUseSkill()
	{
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

	public override void OnTakeDamage (int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
	{
		// 同步blackboard变量的值
		if(isBossLowHP != null)
		{
			// The flag is a latch: once set, later hits return at once and nothing here clears it.
			if(isBossLowHP.Value)
				return;
			
			// Example: Health 900 of 2000 gives 0.45, at or below the default 0.5, so the flag
			// turns on.
			float hpRate = myPawn.Health / (float)myPawn.maxHealth;
			if(hpRate <= lowHpRate)
			{
				isBossLowHP.Value = true;	// 血量低于阈值
			}
		}
	}

	/// <summary>
	/// Allows another aircraft only in low-HP mode and while fewer than aircraftMaxNum are alive;
	/// with the default 3 and two alive it returns true.
	/// </summary>
	private bool CheckAircraftCondition()
	{
		if(isBossLowHP != null && isBossLowHP.Value && aircraftMaxNum > aircraftNum)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Allows a dog only in low-HP mode and while no dog is flagged as alive.
	/// </summary>
	private bool CheckExplosiveDogCondition()
	{
		if(isBossLowHP != null && haveExplosionDog != null && isBossLowHP.Value && !haveExplosionDog.Value)
		{
			return true;
		}
		return false;
	}
}
