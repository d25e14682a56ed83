/*
 * Runs an attack as a staged timer. The stages go WaitAttackPose (0.5 s), then a reachability
 * check, then an optional 0.3 s switch to a standing pose, then Attacking for duration seconds,
 * then Success. While attacking, the weapon fires in bursts of fireInterval seconds separated by
 * one-second pauses. OnStart only arms the task when the current target has an FPawn, so otherwise
 * the first update fails. OnEnd stops the weapon and usually clears the target.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

/// <summary>
/// 攻击
/// </summary>
public class Attack : FKAction
{	
	[TooltipAttribute("current attackable target")]
	public SharedGameObject   Target = null;
	public SharedGameObject   AttackBunker = null;
	
	/// <summary>
	/// Unless forceUseDuration is set, OnStart replaces this with aiConfig.fShootingTime, floored
	/// at 3 seconds. For example, a configured 2 becomes 3 and 5 stays 5.
	/// </summary>
	public float		duration = 5.0f; //攻击持续时间
	public float		waitAttackPoseTime = 0.5f;
	public bool			forceUseDuration = false; //强制设置攻击时间
	
	/// <summary>
	/// Wait length for the current stage, set by SwitchNextStage and read by the two timed pose
	/// stages.
	/// </summary>
	private float 			nextStageWaitTime = 0.5f;	
	private bool            isFiring = false;
    private float           fireInterval = 1.0f;
    /// <summary>
    /// Fixed pause between bursts; it is not taken from the config.
    /// </summary>
    private float           stopFireInterval = 1.0f;
	
	/// <summary>
	/// Start time of the current fire or pause phase within the Attacking stage.
	/// </summary>
	private float 			stageStartTime = 0.0f;
	
	EAttackStage attackStage = EAttackStage.EAttackStage_None;
	private float 			attackStageTime = 0.0f;
	
	private EFireStageType fireStageType = EFireStageType.EFireStage_Fire;
	
	public enum EAttackStage
	{
		EAttackStage_None = 0,			
		EAttackStage_WaitAttackPose,
		EAttackState_CheckAttackValid,   //1.某些攻击方式攻击姿势, 2.攻击前需要检测攻击目标是否可以被攻击到，，如果不能则调整为站立射击
		EAttackState_ChangeStandAttackPose,   
		EAttackStage_Attacking,	
		EAttackStage_FinishAttack,
	}
	
	public enum EFireStageType
	{
		EFireStage_None = 0,			
		EFireStage_Fire,
		EFireStage_StopFire,
	}
	/// <summary>
	/// Set to false when an event condition interrupts the attack, so OnEnd keeps curAttackTarget
	/// for the next task.
	/// </summary>
	private bool needClearTarget = true;

	private bool			_isPVPMode			= false ;
	private FOfflinePlayerAIController	_offlinePlayerAiController	= null ;

	public Attack()
	{

	}
	
	public override void OnAwake()
	{
		base.OnAwake();
	}
	
	public override float OnAnimStart()
	{
		return aiController.SwitchState(FAIController.EAIState.AIState_Shooting);
	}

	/// <summary>
	/// Leaves beFighting set when the controller is forced to stand.
	/// </summary>
	public override void OnAnimEnd()
	{
		if(!aiController.IsForceStand())
            myAnimator.SetBool("beFighting",false);
	}
	
	public override void OnStart()
	{
		base.OnStart();

		_isPVPMode = FGlobalMiscData.Instance.IsPVPMode() ;
		if( _isPVPMode ) {
			_offlinePlayerAiController = aiController as FOfflinePlayerAIController;
		}

		attackStage = EAttackStage.EAttackStage_None;
		fireStageType = EFireStageType.EFireStage_None;
        
        needClearTarget = true;
        
        if(!forceUseDuration)
        {
            if(aiController.aiConfig!=null)
            {
                duration = aiController.aiConfig.fShootingTime;
            }
            if (duration < 3.0f)
                duration = 3.0f;
        }
		
        if(aiController.aiConfig!=null)
        {
            // Floored at 1 second below, so a configured 0.5 still fires for 1 second per burst.
            fireInterval = aiController.aiConfig.fFireInterval;
        }
        if(fireInterval<1.0f)
            fireInterval =1.0f;

		// Reset before the checks so a previous run cannot leave the task armed. With no target,
		// or a target lacking an FPawn, OnUpdate fails on its first tick.
		isFiring = false;
		if(aiController.curAttackTarget!=null)
		{
			if(aiController.curAttackTarget.GetComponentInChildren<FPawn>()!=null)
            {
                isFiring = true;
            }

            if(isFiring)
                OnAnimStart();

			stageStartTime = Time.time;
			attackStageTime = Time.time;
		}
	}
	
	/// <summary>
	/// Re-entering the same stage is a no-op, so its start time is not restarted.
	/// </summary>
	private void SwitchNextStage( EAttackStage newStage ,float nextStageWaitTime)
	{
		if (attackStage == newStage) {
            return;
		}
			

		attackStage = newStage;
		attackStageTime = Time.time;
		
		this.nextStageWaitTime = nextStageWaitTime;
	}

	public override TaskStatus OnUpdate()
	{
        if (aiController != null && aiController.MyPawn != null && aiController.MyPawn.isDead) {
            return TaskStatus.Failure;
        }
        
        if(!isFiring)
        {
            return TaskStatus.Failure;   
        }
	
		if (aiController != null && aiController.IsInBlind)
		{
			return TaskStatus.Failure;
		}
	
		base.OnUpdate();
		
		if (isFiring)
		{
			switch (attackStage)
			{
			case EAttackStage.EAttackStage_None:					
				SwitchNextStage(EAttackStage.EAttackStage_WaitAttackPose,0.5f);						
				break;
			case EAttackStage.EAttackStage_WaitAttackPose:
				if (Time.time - attackStageTime > nextStageWaitTime)
				{
					SwitchNextStage(EAttackStage.EAttackState_CheckAttackValid,0);
				}						
				break;
			case EAttackStage.EAttackState_CheckAttackValid:
				if (aiController.NeedCheckAttackable())
				{				 
					if (aiController.CanTargetAttackable(aiController.curAttackTarget))
					{
						// Attacking measures its length against duration directly, so the wait
						// value passed here has no effect on that stage.
						SwitchNextStage(EAttackStage.EAttackStage_Attacking,duration);						
					}
					else
					{
						// Drops the current shooting pose so the 0.3 s stage can pick a standing
						// one.
						aiController.StopShootingPose(EAttackPoseType.EAttackPoseType_None);
						SwitchNextStage(EAttackStage.EAttackState_ChangeStandAttackPose,0.3f);
					}
				}
				else
				{
					SwitchNextStage(EAttackStage.EAttackStage_Attacking,duration);					
				}
				break;
			case EAttackStage.EAttackState_ChangeStandAttackPose:					
				if (Time.time - attackStageTime > nextStageWaitTime)
				{
					// Only the left crouch, right crouch and no-pose cases are handled; any other
					// pose fails the task.
					EAttackPoseType curAttackPoseType = aiController.GetCurAttackPosPose();						
					if(curAttackPoseType== EAttackPoseType.EAttackPoseType_Crouch_L)
					{
						aiController.ChooseShootingPose(EAttackPoseType.EAttackPoseType_Crouch_L,false,false);
						SwitchNextStage(EAttackStage.EAttackStage_Attacking,duration);						
					} 
					else if(curAttackPoseType==EAttackPoseType.EAttackPoseType_Crouch_R)
					{
						aiController.ChooseShootingPose(EAttackPoseType.EAttackPoseType_Crouch_R,true,false);
						SwitchNextStage(EAttackStage.EAttackStage_Attacking,duration);						
					} 
					else if(curAttackPoseType==EAttackPoseType.EAttackPoseType_None)
					{
						aiController.ChooseShootingPose(EAttackPoseType.EAttackPoseType_None,true,true);
						SwitchNextStage(EAttackStage.EAttackStage_Attacking,duration);						
					}
                    else
                    {
                        return TaskStatus.Failure;
                    }
				}
				break;
			case EAttackStage.EAttackStage_Attacking:
				if (Time.time - attackStageTime < duration)
				{
					if (CheckEventCondition())
					{
						// The target is kept so whatever handles the event can still use it.
						needClearTarget = false;
						return TaskStatus.Failure;
					}
					
					// In PVP mode, losing sight of the current target fails the task.
					if (_isPVPMode && _offlinePlayerAiController && _offlinePlayerAiController.curAttackTarget &&
						! _offlinePlayerAiController.IsTargetVisible(_offlinePlayerAiController.curAttackTarget) )
						return TaskStatus.Failure ;
					
					switch (fireStageType)
					{
					// The first Attacking tick aims the weapon and starts the first burst. For
					// example, with fireInterval 1.5 the weapon fires from 0 to 1.5 s, pauses
					// until 2.5 s, fires again until 4 s, and so on until duration runs out.
					case EFireStageType.EFireStage_None:
						fireStageType = EFireStageType.EFireStage_Fire;
						if(myWeaponMgr.currentWeapon!=null)
						{
							myWeaponMgr.currentWeapon.SetWeaponTarget(aiController.curAttackTarget);	
							myWeaponMgr.currentWeapon.StartFire();
						}
						fireStageType = EFireStageType.EFireStage_Fire;
						stageStartTime = Time.time;
						break;
					case EFireStageType.EFireStage_Fire:
						if (Time.time - stageStartTime > fireInterval)
						{
							if(myWeaponMgr.currentWeapon!=null)
								myWeaponMgr.currentWeapon.StopFire(false);
							fireStageType = EFireStageType.EFireStage_StopFire;
							stageStartTime = Time.time;
						}
						break;						
					case EFireStageType.EFireStage_StopFire:
						if (Time.time - stageStartTime > stopFireInterval)
						{
							if(myWeaponMgr.currentWeapon!=null)
								myWeaponMgr.currentWeapon.StartFire();	
							fireStageType = EFireStageType.EFireStage_Fire;
							stageStartTime = Time.time;
						}
						break;
					}
					// A dead attack pawn ends the attack with Failure rather than waiting out the
					// duration.
					if(aiController.CurAttackPawn!=null)
					{
						if(aiController.CurAttackPawn.isDead)
						{
							return TaskStatus.Failure ;
						}
					}
				}
				else
				{
					// Success is returned one tick later, from FinishAttack.
					attackStage = EAttackStage.EAttackStage_FinishAttack;
				}
				break;
			case EAttackStage.EAttackStage_FinishAttack:
				attackStage = EAttackStage.EAttackStage_None;
				return TaskStatus.Success;
			}
		}

		return TaskStatus.Running ;
	}

	public override void OnEnd()
	{
		base.OnEnd();
		
		OnAnimEnd();
		
		// The weapon is stopped only when ending in a fire phase; during a pause it is already
		// stopped.
		if (isFiring && fireStageType == EFireStageType.EFireStage_Fire)
		{
			if(myWeaponMgr!=null && myWeaponMgr.currentWeapon!=null)
			{
				myWeaponMgr.currentWeapon.StopFire(false);
			}
			isFiring = false;
		}

		FLansquenetPawn pawn = aiController.MyPawn as FLansquenetPawn;

		// A pawn in focus-attack state keeps its target and weapon aim untouched.
		if(null != pawn && pawn.isFocusAttackState)
		{
			return;
		}

		if(needClearTarget)
			aiController.curAttackTarget = null;
			
		needClearTarget = true;

		// Clears the weapon's target and zeroes its bot and laser aim points.
		if(myWeaponManager != null && myWeaponManager.currentWeapon != null)
		{
			myWeaponManager.currentWeapon.SetWeaponTarget(null);
			myWeaponManager.currentWeapon.SetBotAimPoint(Vector3.zero);
			myWeaponManager.currentWeapon.SetLaserRayAimPoint(Vector3.zero);
		}
	}

	public override void OnPause(bool paused)
	{
		base.OnPause(paused);

		// Pausing stops an active burst. Resuming restores the shooting state and restarts the
		// burst only if the task was in a fire phase.
		if (paused)
		{
			if (isFiring && fireStageType == EFireStageType.EFireStage_Fire && myWeaponMgr != null && myWeaponMgr.currentWeapon)
			{
				myWeaponMgr.currentWeapon.StopFire(false);
			}
		}
		else
		{
			if (isFiring && fireStageType == EFireStageType.EFireStage_Fire)
			{
				OnAnimStart();

				if (myWeaponMgr != null && myWeaponMgr.currentWeapon)
				{
					myWeaponMgr.currentWeapon.StartFire();
				}
			}
		}
	}
}
