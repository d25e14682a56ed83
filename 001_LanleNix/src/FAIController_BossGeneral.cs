/*
 * Boss AI with two phases. Stage 0 runs behavior tree group 0 until health falls below
 * changeStage1ToStage2HpRate. It then plays a two-second charge-fail animation and switches to
 * tree group 1, with AttackPos set to a scene object found by name. Unit death and spawn events
 * count the summoned Jug units and show a delayed laser from each summon to the boss's chest
 * socket. They also raise the EscapeSayHi timer when a Ball dies or, in stage 1, when every summon
 * is dead. A cyclic ForceRandomKill timer periodically raises the UseSkill timer aimed at the
 * player or their vehicle.
 */
using UnityEngine; using System.Collections; using BehaviorDesigner.Runtime;

public class FAIController_BossGeneral : FAIController
{
	public string stage2AttackPosName="";

	public float delayShowJudeLineTime = 1.5f; //延时亮显示锁定激光
	/// <summary>
	/// Health fraction for the phase change: with 0.5 and maxHealth 1000, the change starts once
	/// Health drops below 500.
	/// </summary>
	public float changeStage1ToStage2HpRate = 0.5f;

    /// <summary>
    /// Level event id sent once, when the boss in stage 1 is the only bot left.
    /// </summary>
    public int notifyMoveEventId = -1;

	/// <summary>
	/// Latch so the move event is sent at most once.
	/// </summary>
	private bool isNotifyMove=false;

	/// <summary>
	/// 战斗阶段
	/// </summary>
	public enum EBehaviorType
	{
		EBehaviorType_Stage0=0,
		EBehaviorType_Stage1,
	};

	private EBehaviorType curBehaviorType=EBehaviorType.EBehaviorType_Stage0;

	/// <summary>
	/// Equal counts mean every spawned summon has died.
	/// </summary>
	private int spawnPoisonBallCount=0;
	private int deadPoisonBallCount=0;
	private GameObject stage2AttackPos=null;
	
	/// <summary>
	/// Latch so summon deaths raise EscapeSayHi only once.
	/// </summary>
	private bool isAllPoisonBallDead=false;

	public override void AttachEvent ()
	{
		base.AttachEvent ();
		FGameRoot.rootEventDispatcher.AttachListenerNext (this, GameLogicEventDefs.EVENT_UINT_DIED);
		FGameRoot.rootEventDispatcher.AttachListenerNext (this, GameLogicEventDefs.EVENT_UNIT_SPAWN);
	}

	public override void DetachEvent ()
	{
		base.DetachEvent ();
		FGameRoot.rootEventDispatcher.DetachListenerNow (this, GameLogicEventDefs.EVENT_UINT_DIED);
		FGameRoot.rootEventDispatcher.DetachListenerNow (this, GameLogicEventDefs.EVENT_UNIT_SPAWN);
	}
	
	//返回true表示不把事件传给后续的兄弟监听器
	public override bool OnFireEvent (uint key, object param1, object param2)
	{
		// The base result is discarded, so every key, not only the two handled here, ends
		// propagation.
		base.OnFireEvent (key, param1, param2);
		switch (key) {
		case GameLogicEventDefs.EVENT_UINT_DIED:
			UnitDiedEvent udEvt = param1 as UnitDiedEvent;
			OnUnitDiedEvent (udEvt);
			break;
		case GameLogicEventDefs.EVENT_UNIT_SPAWN:
			UnitSpawnEvent usEvt = param1 as UnitSpawnEvent;
			OnUnitSpawnEvent (usEvt);
			break;
		default:
			break;
		}
		return true;
	}
	
	//单位死亡事件处理
	public override bool OnUnitDiedEvent(UnitDiedEvent unitDiedEvent)
	{
		EventFlagTimer eftCycleUseSkill = null;
		switch (unitDiedEvent.identifier)
		{
		case UnitType.Ball:
			//巨人死亡，通知串场巨人逃跑
			FDebug.LogError("UnitType.Ball Died");
			// Raised for 10 seconds with no target, after which OnTick resets it.
			eftCycleUseSkill = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_EscapeSayHi];
			eftCycleUseSkill.FlagValue = true;
			eftCycleUseSkill.Duration = 10f;
			eftCycleUseSkill.Target = null;
			break;
		case UnitType.Jug:
			deadPoisonBallCount++;
			//激光线消失特效
			FPoisonBallPawn poisonBallPawn = unitDiedEvent.sender.GetComponentInChildren<FPoisonBallPawn>();
			if (poisonBallPawn != null && poisonBallPawn.lineLink != null)
			{
				poisonBallPawn.lineLink.SetActive(false);
			}						
			//所有召唤物都已死亡
			if (curBehaviorType == EBehaviorType.EBehaviorType_Stage1 && spawnPoisonBallCount == deadPoisonBallCount&&false==isAllPoisonBallDead) {
				eftCycleUseSkill = eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_EscapeSayHi];
				eftCycleUseSkill.FlagValue = true;
				eftCycleUseSkill.Duration = 10f;
				eftCycleUseSkill.Target = null;
				isAllPoisonBallDead=true;
			}
			break;
		default:
			break;
		}		
		return true;
	}
	
	//单位生成事件处理
	public override bool OnUnitSpawnEvent(UnitSpawnEvent unitSpawnEvent)
	{
		switch (unitSpawnEvent.identifier)
		{
		case UnitType.Ball:
			break;
		case UnitType.Jug: 
			//召唤物生成,激光显示延时
			spawnPoisonBallCount++;
			FPoisonBallPawn poisonBallPawn = unitSpawnEvent.sender.GetComponentInChildren<FPoisonBallPawn>();
			// The pawn lookup may return null; the coroutine checks this after waiting.
			StartCoroutine(DelayShowJudeLine(delayShowJudeLineTime,poisonBallPawn));		
			break;
		default:
			break;
		}		
		return true;
	}

	IEnumerator DelayShowJudeLine(float delayTime,FPoisonBallPawn pawn)
	{
		yield return new WaitForSeconds(delayTime);
		// Checked after the wait because the summon or its nodes may be gone by then; the line
		// ends at the boss's chest socket rather than at lineLinkEnd.
		if (null!=pawn && pawn.lineLink!=null && pawn.lineLinkStart!=null && pawn.lineLinkEnd!=null) {
			pawn.lineLink.SetActive (true);
			LineRenderer lineRender = pawn.lineLink.GetComponent<LineRenderer>();
			if (lineRender != null)
			{
				lineRender.useWorldSpace = true;
				lineRender.SetPosition(0, pawn.lineLinkStart.transform.position);
				lineRender.SetPosition(1, myPawn.GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_CHEST).position);
			}
		}
	}

	public enum ESatgeAnimState
	{
		ESatgeAnimState_Start,
		ESatgeAnimState_Update,
		ESatgeAnimState_End,
	}

	ESatgeAnimState curStageAnimState = ESatgeAnimState.ESatgeAnimState_Start;

	float stageAnimStartTime = 0f;
	float stageAnimDuration = 2f;
	
	/// <summary>
	/// Called once per frame while advancing and returns true on exactly one call. Start disables
	/// the tree and plays Charge_Fail. Update waits stageAnimDuration, 2 seconds. End clears
	/// IsSkillFail, rearms Start and reports completion.
	/// </summary>
	private bool PlayStageAnim()
	{
		switch (curStageAnimState) {
		case ESatgeAnimState.ESatgeAnimState_Start:
			curBt.DisableBehavior(true);
			curBt.enabled=false;
			myAnimator.SetBool("IsSkillFail", true);
			myAnimator.CrossFade("Charge_Fail",0f);
			curStageAnimState = ESatgeAnimState.ESatgeAnimState_Update;
			stageAnimStartTime=Time.time;
			break;
		case ESatgeAnimState.ESatgeAnimState_Update:
			if(Time.time-stageAnimStartTime>stageAnimDuration)
			{
				curStageAnimState=ESatgeAnimState.ESatgeAnimState_End;
			}
			break;
		case ESatgeAnimState.ESatgeAnimState_End:
			myAnimator.SetBool("IsSkillFail",false);
			curStageAnimState = ESatgeAnimState.ESatgeAnimState_Start;
			return true;
		}
		return false;
	}
		
	/// <summary>
	/// When aiConfig is present, ForceRandomKill becomes a cyclic timer. Clear drops old
	/// subscribers, raising FlagValue starts it and Duration comes from config, so OnCycleUseSkill
	/// fires every fCycleUseSkillInterval seconds.
	/// </summary>
	public override bool Init ()
	{
		base.Init();
		if (aiConfig != null) 
		{
			eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_AddToFurious].IsActive=false;
			eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_ForceRandomAttack].IsActive=false;
			//不跳怒吼
            eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ForceRandomKill].Clear();
            eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_ForceRandomKill].IsCycle=true;
            eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_ForceRandomKill].FlagValue = true;
            eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_ForceRandomKill].Duration = aiConfig.fCycleUseSkillInterval;
			eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_ForceRandomKill].RestartTimer();
			eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_ForceRandomKill].onTimeOver+=OnCycleUseSkill;
		}
		return true;
	}

	public override void Start ()
	{
		base.Start ();
		// An empty name skips the lookup; a name that finds nothing is only logged, leaving
		// AttackPos null in stage 1.
		if (stage2AttackPosName.Length > 0) {
			stage2AttackPos=GameObject.Find(stage2AttackPosName);
			if(stage2AttackPos==null)
			{
				FDebug.LogError ("FAIController_BossGeneral this.stage2AttackPos is null!");
			}
		}
	}
	
	protected override void Update ()
	{
		base.Update ();

		Update_Stage ();
	}
	
	/// <summary>
	/// Ignores the skill id and reports success without further action.
	/// </summary>
	public override bool OnSkillBreak (int skillId)
	{
		return true;
	}
		
	/// <summary>
	/// Returns true at once if already in the requested phase and false if the pawn is dead.
	/// Otherwise it stops and detaches the current tree before OnChangeBehavior and the per-stage
	/// setup.
	/// </summary>
	public bool ChangeBehavior(EBehaviorType behaviorType)
	{
		if (this.curBehaviorType == behaviorType) 
		{
			return true;
		}
		
		if(myPawn.isDead)
		{
			return false;
		}
		
		if (curBt != null && curBt.enabled) 
		{
			curBt.DisableBehavior(true);
			curBt.enabled=false;
		}

		curBt = null;

		OnChangeBehavior ();
	
		//切换战斗阶段
			
		switch (behaviorType) 
		{
		case EBehaviorType.EBehaviorType_Stage0: 
			{
				return ChangeBehavior_Stage0();
			}
		case EBehaviorType.EBehaviorType_Stage1: 
			{
				return ChangeBehavior_Stage1();
			}
		default:
			return false;
		}
	}

	public override float SwitchState (EAIState newState)
	{
		// Only records the new state; no animator change happens here, and the result is always 1.
		if (newState == myState) {
			return 1f;
		}
		
		this.myState = newState;

		return 1f;
	}

	public override void ResetAnimParams()
	{
		myAnimator.SetFloat ("MoveSpeed", 0f);
	}

	private bool Update_Stage()
	{
		switch (curBehaviorType) {
		case EBehaviorType.EBehaviorType_Stage0:
		{
			
			// The cast avoids integer division; Health 400 of 1000 gives 0.4.
			float hpRateCurrent = myPawn.Health / (float)myPawn.maxHealth;
			if(hpRateCurrent<changeStage1ToStage2HpRate)
			{
				// Stays in this branch across frames until the animation finishes; ChangeBehavior
				// then sets Stage1, so the branch stops running.
				if(PlayStageAnim())
				{
					ChangeBehavior(EBehaviorType.EBehaviorType_Stage1);
                                
				}
			}
			break;
		}
		case EBehaviorType.EBehaviorType_Stage1:
			//确认进入战斗阶段
			if (isNotifyMove == false && FBotPawn.BotList.Count == 1 && FBotPawn.BotList[0] == myPawn) {
				//通知召唤移动
				isNotifyMove=true;

				FGameManager.Instance.GameLevel.SendInLevelEvent(notifyMoveEventId,0);
			}
			break;
		default:
			break;
		}
		return true;
	}

	private bool ChangeBehavior_Stage0()
	{
		curBt=baseBehaviorTreeGroup[0];
		RestartBehaviorTree (curBt);
		curBt.enabled=true;		
		curBehaviorType = EBehaviorType.EBehaviorType_Stage0;
		return true;
	}

	//切换到战斗阶段
	private bool ChangeBehavior_Stage1()
	{
		// Restarted so the first periodic skill comes a full interval after entering stage 1.
		eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_ForceRandomKill].RestartTimer ();
		curBt = baseBehaviorTreeGroup [1];
		RestartBehaviorTree(curBt);
		curBt.enabled = true;
		// IsFirstRun and AttackPos are set only if the tree defines them.
		SharedBool bfr = curBt.GetVariable("IsFirstRun") as SharedBool;
		if(null!=bfr)
		{
			bfr.Value=true;
		}
		SharedGameObject aNull=curBt.GetVariable("AttackPos") as SharedGameObject;
		if(null!=aNull)
		{
			aNull.Value=stage2AttackPos;
		}

		curBehaviorType = EBehaviorType.EBehaviorType_Stage1;
		return true;
	}

	/// <summary>
	/// Counts a summon death and latches isAllPoisonBallDead when the counts match, without raising
	/// the escape timer.
	/// </summary>
	private void OnSummonObjectDead(GameObject obj)
	{
		deadPoisonBallCount++;
		if (spawnPoisonBallCount == deadPoisonBallCount&&false==isAllPoisonBallDead) {
			isAllPoisonBallDead=true;
		}
	}

	/// <summary>
	/// Runs on each ForceRandomKill expiry. It raises UseSkill for 10 seconds, targeting the player
	/// object or the vehicle they drive, or null when no player controller exists.
	/// </summary>
	private void OnCycleUseSkill()
	{
		EventFlagTimer eftCycleUseSkill = eventFlagTimers [(int)EAIResponsePlayer.EAIRspPlayer_UseSkill];
		eftCycleUseSkill.FlagValue = true;
		eftCycleUseSkill.Duration = 10f;
		GameObject playerTarget = null;
		FPlayerController playerController = FPlayerController.Instance;
		if (null != playerController) 
		{
			if(null==playerController.DrivenVehicle)
			{
				playerTarget=playerObj;
			}
			else
			{
				playerTarget=playerController.DrivenVehicle.gameObject;
			}
		}
		eftCycleUseSkill.Target = playerTarget;
	}

	public override bool IsStandState()
	{
		return true;
	}
	
	/// <summary>
	/// Empty override: the base class damage handling is not invoked.
	/// </summary>
	public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
	{
		
	}	
}
