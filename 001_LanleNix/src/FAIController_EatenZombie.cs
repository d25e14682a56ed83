/*
 * Zombie AI that turns off the furious, random-attack and random-kill timers and steers its
 * assault through the ActiveAssault timer. Assigning EatenAttackPos writes the object into the
 * behavior tree's EatenAttackPos variable and raises that timer for five seconds. SwitchState
 * picks random idle and move animation variants. Reaching a path end broadcasts a
 * UnitArriveWayPoint event.
 */
using UnityEngine; using System.Collections; using BehaviorDesigner.Runtime;

public class FAIController_EatenZombie : FAIController 
{
    GameObject eatenAttackPos = null;
	public GameObject EatenAttackPos {
		set {
			this.eatenAttackPos = value;			
			// The value is always stored, but the tree and timer are only touched when
			// isEnterMoveStart is false and both the tree and the value are non-null.
			if(!isEnterMoveStart && curBt!=null && null!=eatenAttackPos)
			{
				SharedGameObject shareEatenAttackPos=curBt.GetVariable("EatenAttackPos") as SharedGameObject;
				if(null!=shareEatenAttackPos)
				{
					shareEatenAttackPos.Value=eatenAttackPos;
				}
				EventFlagTimer eaftActiveAssault=eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ActiveAssault];
				eaftActiveAssault.FlagValue=true;
				eaftActiveAssault.Duration=5.0f;
				eaftActiveAssault.Target=null;
			}
		}
	}




	/// <summary>
	/// Random.Range with ints excludes the upper bound, so IdleType is 0 or 1 and MoveType is 0 to
	/// 3.
	/// </summary>
	int idleAnimCount = 2;
	int moveAnimCount = 4;

	public override bool Init ()
	{
		base.Init();
		eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_AddToFurious].IsActive = false;
		eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ForceRandomAttack].IsActive = false;
		eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ForceRandomKill].IsActive = false;
		return true;
	}
	
	public override float SwitchState(EAIState newState)
	{
		
		if (newState == myState)
		{
			return 1f;
		}
		
		myState = newState;
		//本地逻辑
		switch (newState)
		{
		case EAIState.AIState_Idle:
			myAnimator.SetBool("beFighting", false);
			myAnimator.SetInteger("IdleType", UnityEngine.Random.Range(0,idleAnimCount));
			break;
		case EAIState.AIState_Moving:
			myAnimator.SetInteger("MoveType", UnityEngine.Random.Range(0,moveAnimCount));
			break;
		case EAIState.AIState_Detecting:
		case EAIState.AIState_Aiming:
			// Turns to face the target only when both an attack position and a target exist.
			if(currentAttackPosition!=null && curAttackTarget!=null)
			{
				transform.LookAt(curAttackTarget.transform.position);
			}
			break;
		case EAIState.AIState_Shooting:
			//动作切换
			myAnimator.SetBool("beFighting", true);
			break;
		case EAIState.AIState_DefaultMove:
			myAnimator.SetBool("beFighting", false);
			myAnimator.SetInteger("MoveType", UnityEngine.Random.Range(0,moveAnimCount));
			break;
		}
		
		return 1f;
	}
	
	/// <summary>
	/// Only ActiveAssault yields true, copying the timer target into curMoveToBunker;
	/// EatenAttackPos sets that target to null. Any other raised flag is consumed by setting it
	/// false and returns false.
	/// </summary>
	public override bool CheckEventCondition(EAIResponsePlayer rspFlag)
	{
		EventFlagTimer eft = eventFlagTimers[(int)rspFlag];		
		bool bRet = false;
		
		if(eft.FlagValue)
		{
			switch(rspFlag)
			{
			case FAIController.EAIResponsePlayer.EAIRspPlayer_ActiveAssault:
				bRet=true;
				curMoveToBunker=eft.Target;
				break;
			default:
				break;
			}		
		}
		
		if(!bRet && eft.FlagValue)
		{
			eft.FlagValue = false;
		}
		
		return bRet;
	}

    protected override void OnSpawned()
    {
        base.OnSpawned();
    }

    protected override void OnDespawned()
    {
        base.OnDespawned();
    }
    public override bool OnMovePathEnd(GameObject sender)
	{
		
		UnitArriveWayPointEvent evt = new UnitArriveWayPointEvent (this.gameObject, sender);
		// The arrival event carries this unit and the path end that reported it.
		FGameRoot.rootEventDispatcher.FireSynchorEvent (FEventDefine.UnitArriveWayPoint, evt, null);
		
		return true;
	}
	
	public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
	{
		
	}
}
