/*
 * Drives a three-stage boss: each frame it compares health against two thresholds and, when one is
 * crossed, runs a short staged show (stop, turn to the player, play a show animation, wait) before
 * swapping to the next behavior tree from baseBehaviorTreeGroup. Start resolves scene objects by
 * name (bunkers, summon point, per-stage spawn points, and the stage-3 route from the soldier
 * table). Each stage's setup pushes those objects into its tree's blackboard. In stage 2, grenade
 * throws counted through UseSkillByType switch on the poison flag. A countdown indicator started
 * by OnStartTimer kills the boss when it runs out or when its path ends.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class FAIController_Boss003 : FAIController {

	/// <summary>
	/// Steps of the stage-transition show, advanced at most one per PlayStageShow call from None
	/// through StopAnim and then back to None.
	/// </summary>
	public enum EPlayShowState
	{
		EPlayShowState_None = 0,
		EPlayShowState_RotateTowards,
		EPlayShowState_PlayAnim,	// 播放演示动画
		EPlayShowState_Update,		// 暂停循环
		EPlayShowState_StopAnim,	// 停止动画
	}

	/// <summary>
	/// Stage1 to Stage3 map to trees 0 to 2 in the ChangeBehavior_Stage methods, and the cast value
	/// indexes stageShowInfos during the transition show.
	/// </summary>
	public enum EBehaviorType
	{
		EBehaviorType_Stage1 = 0,
		EBehaviorType_Stage2 = 1,
		EBehaviorType_Stage3 = 2,
	}

	public bool needStage1 = true;					// 是否需要阶段1
	public bool needStage2 = true;					// 是否需要阶段2
	public bool needStage3 = true;					// 是否需要阶段3
	public float cycleThrowGrenadeTime1 = 10.0f;	// 阶段1第一次扔手雷后循环时间
	public float changeToStage2HpRate = 0.5f;		// 进入阶段2的血量百分比
	public string playerBunkerName01;				// 玩家碉堡1
	public string playerBunkerName02;				// 玩家碉堡2
	public string selfSpawnPosName1;				// 阶段1的出生点
	public float cycleThrowGrenadeTime2 = 10.0f;	// 阶段2扔手雷循环时间
	public int useGrenadeCycle = 3;					// 阶段2使用毒气的循环
	/// <summary>
	/// Only raised in UseSkillByType while in stage 2; every second throw closes one cycle.
	/// </summary>
	public int countThrowGrenadeTimes;				// 阶段2计数扔手雷的次数，当满足条件使用计数
	public string selfSpawnPosName2;				// 阶段2出生点
	public float changeToStage3HpRate = 0.1f;		// 进入阶段3的血量百分比
	public FTLSpawnItem[] spawnItems;				// 每段召唤的刷怪点信息
	public string spawnPosName;						// 刷怪点名字
	public float indcatorTime = 10.0f;				// 换阶段的倒计时
	public float pauseTime = 5.0f;					// 播放动画暂停时间
	public int spawnSoldierEventId;					// 开始刷怪的事件id
	public StageShowInfo[] stageShowInfos;			// 阶段过渡演示信息

	/// <summary>
	/// Written by the stage setup methods, the skip branches of Update_Stage and OnSpawned.
	/// </summary>
	protected EBehaviorType		curBehaviorType = EBehaviorType.EBehaviorType_Stage1;	// 目前行为类型

	private GameObject			playerBunker01;										// 玩家碉堡1组件
	private GameObject			playerBunker02;										// 玩家碉堡2组件
	private int 				spawnCount = 0;										// 总共刷怪计数
	private int 				diedCount = 0;										// 死亡刷怪计数
	private GameObject			summonSoldierSpawnPos = null;						// 刷怪点
	private FRoundIndicator		indicator = null;
	private GameObject			selfSpawnPos1 = null;									// 阶段1刷怪点
	private GameObject 			selfSpawnPos2 = null;									// 阶段2刷怪点
	/// <summary>
	/// Cached from the stage-2 tree in ChangeBehavior_Stage2 and null until then; UseSkillByType
	/// checks for null before setting it.
	/// </summary>
	private SharedBool			IsThrowPoisonVar;										// 阶段2使用骨酸弹的开关
	private GameObject 			routeObj;											// 阶段3追踪玩家的路径
	private GameObject 			apObj;												// 阶段3AP点

	/// <summary>
	/// Kept across frames so PlayStageShow resumes the show where it left off on each Update.
	/// </summary>
	private EPlayShowState		playShowState = EPlayShowState.EPlayShowState_None;
	/// <summary>
	/// Set together with showDuration by SwitchNextPlayShowState; a timed step waits until
	/// Time.time passes this start plus the duration.
	/// </summary>
	private float				showStageStartTime = 0.0f;
	private float				showDuration = 0.0f;
	/// <summary>
	/// Target facing, computed once when the show begins.
	/// </summary>
	private Quaternion 			rotation;
	private float				rotationEpsilon = 0.5f;			// rotation的角度误差范围
	/// <summary>
	/// At 5 degrees per call a 90-degree turn needs 18 calls before the 0.5-degree tolerance is
	/// met.
	/// </summary>
	private float				maxLookAtRotationDelta = 5.0f;	// 每帧转动的角度

	/// <summary>
	/// Gives the bunker-seeking counter timer its interval from aiConfig and restarts it; without a
	/// config the timer is left as base.Init set it.
	/// </summary>
	public override bool Init ()
	{
		base.Init();

		if(aiConfig != null)
		{
			eventFlagTimers[(int)FAIController.EFlagTimerType.ETimerType_SeekAttackBunkerCounter].Duration = aiConfig.fSeekAttackBunkerInterval;
			eventFlagTimers[(int)FAIController.EFlagTimerType.ETimerType_SeekAttackBunkerCounter].RestartTimer();
		}

		return true;
	}

	public override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	public override void Start () {
		// 开启逃跑模式，保证出生时朝向玩家
		spawnAnimFaceToPlayer = true;

		base.Start();

		// Each name lookup below logs and carries on when the name is empty or nothing matches,
		// leaving the field null; the bunker and route setup in the ChangeBehavior_Stage methods
		// skip null objects.
		if(playerBunkerName01.Length > 0)
		{
			playerBunker01 = GameObject.Find(playerBunkerName01);
			if(playerBunker01 == null)
			{
				FDebug.LogError("FAIController_Boss003 playerBunker01 为NULL!");
			}
		}
		else {
			FDebug.LogError("FAIController_Boss003 playerBunkerName01 为NULL!");
		}

		if(playerBunkerName02.Length > 0)
		{
			playerBunker02 = GameObject.Find(playerBunkerName02);
			if(playerBunker02 == null)
			{
				FDebug.LogError("FAIController_Boss003 playerBunker02 为NULL!");
			}
		}
		else {
			FDebug.LogError("FAIController_Boss003 playerBunkerName02 为NULL!");
		}

		if(spawnPosName.Length > 0)
		{
			summonSoldierSpawnPos = GameObject.Find(spawnPosName);
			if(summonSoldierSpawnPos == null)
			{
				FDebug.LogError("FAIController_Boss003 this.summonSoldierSpawnPos is null!");
			}
		}
		else {
			FDebug.LogError("FAIController_Boss003 this.spawnPosName.Length <= 0");
		}

		// 在SoldierBase中获得阶段3的路径
		tdrStruct.ResSoldierBase soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(myPawn.npcResId);
		// The record is keyed by the pawn's npcResId; when it is missing Start returns here, so
		// the stage 1 and 2 spawn points below are not looked up.
		if(soldierBase == null)
		{
			FDebug.LogError("FAIController_Boss003没找到ResSoldierBase的配置");
			return;
		}
		else 
		{
			// Route and action-attack-pos names are stored as byte fields in the record and
			// converted to strings before the scene search.
			string routeKey = FTableMgr.BytesToString(ref soldierBase.szRoute);
			routeObj = GameObject.Find(routeKey);
			if(routeObj == null)
			{
				FDebug.LogError("FAIController_Boss003没有配置this.routeObj!");
			}
			string apKey = FTableMgr.BytesToString(ref soldierBase.szActionAttackPos);
			apObj = GameObject.Find(apKey);
			if(apObj == null)
			{
				FDebug.LogError("FAIController_Boss003没有配置this.apObj!");
			}
		}

		if(selfSpawnPosName1.Length > 0)
		{
			selfSpawnPos1 = GameObject.Find(selfSpawnPosName1);
			if(selfSpawnPos1 == null)
			{
				FDebug.LogError("FAIController_Boss003阶段1出生点GameObject为空!");
			}
		}
		else {
			FDebug.LogError("FAIController_Boss003阶段1出生点名字为空!");
		}

		if(selfSpawnPosName2.Length > 0)
		{
			selfSpawnPos2 = GameObject.Find(selfSpawnPosName2);
			if(selfSpawnPos2 == null)
			{
				FDebug.LogError("FAIController_Boss003阶段2出生点GameObject为空!");
			}
		}
		else {
			FDebug.LogError("FAIController_Boss003阶段2出生点名字为空!");
		}
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		// A dead boss stops stage checks, so no transition can start or continue after death.
		if(myPawn.isDead)
			return;
		
		Update_Stage();
	}

	/// <summary>
	/// Called every frame; PlayStageShow advances one show step per call and returns true only on
	/// its final step, so a transition spans several frames while health stays under the threshold.
	/// </summary>
	private bool Update_Stage()
	{
		switch(curBehaviorType)
		{
			case EBehaviorType.EBehaviorType_Stage1:
			{
				// 判断转阶段2
				if(MyPawn.Health < MyPawn.maxHealth * changeToStage2HpRate)
				{
					// Example: maxHealth 1000 and changeToStage2HpRate 0.5 enter this branch once
					// Health drops below 500.
					if(needStage2)
					{
						bool canChange = false;
						if(needStage1)
						{
							// 需要阶段1且播放完才能进入下个阶段
							if(PlayStageShow())
							{
								canChange = true;
							}
						}
						else 
						{
							canChange = true;
						}
						if(canChange)
						{
							// 开始刷怪
							ChangeBehavior(EBehaviorType.EBehaviorType_Stage2);
							// Sent on the same frame as the switch to stage 2, using the
							// configured spawnSoldierEventId.
							FGameManager.Instance.GameLevel.SendInLevelEvent(spawnSoldierEventId, 0);
						}
					}
					else {
						// With stage 2 turned off only the enum moves on; the stage-1 tree keeps
						// running and the stage-3 threshold check applies from the next frame.
						curBehaviorType = EBehaviorType.EBehaviorType_Stage2;
					}
				}
			}
			break;
			case EBehaviorType.EBehaviorType_Stage2:
			{
				// Example: changeToStage3HpRate 0.1 with maxHealth 1000 triggers below 100; there
				// is no needStage1-style shortcut here, so the show always plays before stage 3.
				if(MyPawn.Health < MyPawn.maxHealth * changeToStage3HpRate)
				{
					if(needStage3)
					{
						if(PlayStageShow())
						{
							ChangeBehavior(EBehaviorType.EBehaviorType_Stage3);
						}
					}
					else 
					{
						// Skipping stage 3 only updates the enum, leaving the stage-2 tree active,
						// and the Stage3 case does nothing further.
						curBehaviorType = EBehaviorType.EBehaviorType_Stage3;
					}
				}
			}
			break;
			case EBehaviorType.EBehaviorType_Stage3:
			break;
		}
		return true;
	}

	// 刷怪
	private bool SummonSoldier()
	{
		// Counters are reset before the early returns, so a failed summon also clears them. Each
		// spawned unit carrying an FAIController is counted and its onDied hooked to OnBotDied;
		// false is returned only when the item list or summon point is missing.
		spawnCount = 0;
		diedCount = 0;
		if(spawnItems == null)
			return false;

		if(summonSoldierSpawnPos == null)
			return false;

		for(int i=0;i<spawnItems.Length;i++)
		{
			// Every item is pointed at the same summon point found in Start, overwriting any
			// position it held.
			spawnItems[i].spawnPos = summonSoldierSpawnPos;
			GameObject result = FTaskLevel.Spawn(spawnItems[i]);
			if(result != null)
			{
				FAIController followBot = result.GetComponent<FAIController>();
				if(followBot != null)
				{
					spawnCount++;
					followBot.onDied += OnBotDied;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Arms the grenade timer with cycleThrowGrenadeTime1, switches off bunker seeking, points
	/// spawnPos at the stage-1 spawn point and restarts tree 0 with both bunkers on its blackboard.
	/// Returns false like the other stage setups, so ChangeBehavior reports true only when no
	/// switch was needed.
	/// </summary>
	private bool ChangeBehavior_Stage1()
	{
		EventFlagTimer timer = eventFlagTimers[(int)FAIController.EFlagTimerType.ETimerType_FireSkillPointCounter];	// 扔手雷计时器
		timer.FlagValue = true;
		timer.Duration	= cycleThrowGrenadeTime1;

		timer = eventFlagTimers[(int)FAIController.EFlagTimerType.ETimerType_SeekAttackBunker];
		timer.IsActive = false;		

		// Assigned even when the lookup in Start left selfSpawnPos1 null.
		spawnPos = selfSpawnPos1;
		// 阶段1行为
		BehaviorTree stage1Behavior = baseBehaviorTreeGroup[0];
		RestartBehaviorTree(stage1Behavior);
		stage1Behavior.enabled = true;
		// 设置碉堡1到黑板变量
		if(playerBunker01 != null)
		{
			SharedGameObject playerBunkerVar = stage1Behavior.GetVariable("PlayerBunker1") as SharedGameObject;
			if(playerBunkerVar != null)
			{
				playerBunkerVar.Value = playerBunker01;
			}
		}

		if(playerBunker02 != null)
		{
			SharedGameObject playerBunkerVar = stage1Behavior.GetVariable("PlayerBunker2") as SharedGameObject;
			if(playerBunkerVar != null)
			{
				playerBunkerVar.Value = playerBunker02;
			}
		}

		curBehaviorType = EBehaviorType.EBehaviorType_Stage1;
		// curBt must point at the new tree because ChangeBehavior, PlayStageShow and
		// OnPauseBehavior disable whatever tree it holds.
		curBt = stage1Behavior;
		return false;
	}

	/// <summary>
	/// Same steps as stage 1 but with tree 1, cycleThrowGrenadeTime2 and selfSpawnPos2, plus
	/// caching the IsThrowPoison flag that UseSkillByType switches on.
	/// </summary>
	private bool ChangeBehavior_Stage2()
	{
		EventFlagTimer timer = eventFlagTimers[(int)FAIController.EFlagTimerType.ETimerType_FireSkillPointCounter];
		timer.FlagValue = true;
		// Stage 2 uses its own grenade interval.
		timer.Duration	= cycleThrowGrenadeTime2;

		timer = eventFlagTimers[(int)FAIController.EFlagTimerType.ETimerType_SeekAttackBunker];
		timer.IsActive = false;

		spawnPos = selfSpawnPos2;
		// 阶段2行为
		BehaviorTree stage2Behavior = baseBehaviorTreeGroup[1];
		RestartBehaviorTree(stage2Behavior);
		stage2Behavior.enabled = true;
		// 获得投毒黑板变量
		IsThrowPoisonVar = stage2Behavior.GetVariable("IsThrowPoison") as SharedBool;
		if(IsThrowPoisonVar == null)
		{
			FDebug.LogError("ChangeBehavior_Stage2没有找到IsThrowPoison");
		}
		// 设置碉堡1到黑板变量
		if(playerBunker01 != null)
		{
			SharedGameObject playerBunkerVar = stage2Behavior.GetVariable("PlayerBunker1") as SharedGameObject;
			if(playerBunkerVar != null)
			{
				playerBunkerVar.Value = playerBunker01;
			}
		}
		// 设置碉堡2到黑板变量
		if(playerBunker02 != null)
		{
			SharedGameObject playerBunkerVar = stage2Behavior.GetVariable("PlayerBunker2") as SharedGameObject;
			if(playerBunkerVar != null)
			{
				playerBunkerVar.Value = playerBunker02;
			}
		}

		curBehaviorType = EBehaviorType.EBehaviorType_Stage2;
		curBt = stage2Behavior;
		return false;
	}

	/// <summary>
	/// Stage 3 stops both the grenade and the bunker-seeking timers and runs tree 2 with the route
	/// found in Start on its blackboard.
	/// </summary>
	private bool ChangeBehavior_Stage3()
	{
		EventFlagTimer timer = eventFlagTimers[(int)FAIController.EFlagTimerType.ETimerType_FireSkillPointCounter];	// 扔手雷计时器
		timer.IsActive = false;

		timer = eventFlagTimers[(int)FAIController.EFlagTimerType.ETimerType_SeekAttackBunker];
		timer.IsActive = false;

		BehaviorTree stage3Behavior = baseBehaviorTreeGroup[2];
		RestartBehaviorTree(stage3Behavior);
		stage3Behavior.enabled = true;
		// 设置route到运送兵的黑板参数
		if(routeObj != null)
		{
			SharedGameObject playerBunkerVar = stage3Behavior.GetVariable("Route") as SharedGameObject;
			if(playerBunkerVar != null)
			{
				playerBunkerVar.Value = routeObj;
			}
			else 
			{
				FDebug.LogError("FAIController_Boss003 黑板变量Route为空!");
			}
		}
		else {
			FDebug.LogError("FAIController_Boss003 没有配置Route!");
		}

		curBehaviorType = EBehaviorType.EBehaviorType_Stage3;
		curBt = stage3Behavior;
		return false;
	}

	/// <summary>
	/// Returns true when already in the requested stage and false when dead; otherwise it shuts
	/// down the running tree, calls OnChangeBehavior and hands off to the stage setup, whose false
	/// result is passed back.
	/// </summary>
	public virtual bool ChangeBehavior(EBehaviorType behaviorType)
	{
		if(curBehaviorType == behaviorType)
			return true;

		if(myPawn.isDead)
			return false;

		// The old tree is disabled before the new one is restarted, so the two do not run
		// together.
		curBt.DisableBehavior(true);
		curBt.enabled = false;

		OnChangeBehavior();
		switch(behaviorType)
		{
			case EBehaviorType.EBehaviorType_Stage1:
			{
				return ChangeBehavior_Stage1();
			}
			case EBehaviorType.EBehaviorType_Stage2:
			{
				return ChangeBehavior_Stage2();
			}
			case EBehaviorType.EBehaviorType_Stage3:
			{
				return ChangeBehavior_Stage3();
			}
		}
		return false;
	}

	public override void OnTakeDamage (int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
	{
		// 不用走主控制器收到规则
	}

	/// <summary>
	/// Fires when the indicator started in OnStartTimer finishes and kills the boss with the
	/// first-move-overtime reason.
	/// </summary>
	public void TimerOverHandler(FRoundIndicator indicator)
	{
		FDebug.LogError("call TimerOverHandler");
		myPawn.Suicide(protocol.SuicideReason.FirstTimeMoveOvertime);
	}

	/// <summary>
	/// Uses the indicator held by this object's FRoundIndicatorOwner, hooks its finish to
	/// TimerOverHandler, styles it (faint background, blue circle, 200 units above the owner) and
	/// starts it for the given duration. Returns true even when no indicator is found.
	/// </summary>
	public override bool OnStartTimer (GameObject sender, float duration)
	{
		FDebug.LogError("FAIController_Boss003调用OnStartTimer函数! duration: " + duration.ToString());
		FRoundIndicatorOwner owner = GetComponent<FRoundIndicatorOwner>();
		if(owner != null && owner.indicator != null)
		{
			indicator = owner.indicator;
			indicator.onFinished += TimerOverHandler;
			indicator.bgAlpha = 0.2f;
			indicator.circleColor = Color.blue;
			indicator.uiOwnerOffset = new Vector3(0.0f, 200.0f, 0.0f);
			indicator.duration = duration;
			indicator.Begin();
		}
		else {
			FDebug.LogError("FAIController_Boss3中FRoundIndicatorOwner为空!");
		}
		return true;
	}

	/// <summary>
	/// Acts only while an indicator is held: it cancels the countdown and kills the boss with the
	/// final-path-end reason; once OnDied clears the indicator this does nothing.
	/// </summary>
	public override bool OnMovePathEnd (GameObject sender)
	{
		if(indicator != null)
		{
			indicator.Cancel();
			myPawn.Suicide(protocol.SuicideReason.FinalPathEndOvertime);
		}
		return true;
	}

	public override void OnDied (GameObject sender)
	{
		base.OnDied(sender);
		// Cancelling, unhooking and clearing here keep TimerOverHandler and OnMovePathEnd from
		// acting after death.
		if(indicator != null)
		{
			indicator.Cancel();
			indicator.onFinished -= TimerOverHandler;
			indicator = null;
		}
	}

	/// <summary>
	/// Resets the stage enum only; the tree held in curBt is not changed here.
	/// </summary>
	protected override void OnSpawned ()
	{
		base.OnSpawned ();
		curBehaviorType = EBehaviorType.EBehaviorType_Stage1;
	}

	/// <summary>
	/// Hooked by SummonSoldier to each summoned bot's onDied.
	/// </summary>
	public void OnBotDied(GameObject bot)
	{
		diedCount++;
	}

	public override float UseSkillByType (int skillType, GameObject target)
	{
		// 只在Stage2中才需要计算扔手雷的次数
		if(curBehaviorType == EBehaviorType.EBehaviorType_Stage2 && skillType == (int)EBotSkillType.EBotSkillType_ThrowGrenade)
		{
			// Every second throw closes a cycle, and the poison flag is raised when the cycle
			// count is a multiple of useGrenadeCycle. Example with useGrenadeCycle 3: throws 2 and
			// 4 give cycles 1 and 2, throw 6 gives cycle 3 and sets IsThrowPoison true.
			countThrowGrenadeTimes++;
			if(countThrowGrenadeTimes % 2 == 0)
			{
				int throwGrenadeTimesCycle = countThrowGrenadeTimes / 2;
				if(throwGrenadeTimesCycle % useGrenadeCycle == 0 && IsThrowPoisonVar != null)
				{
					IsThrowPoisonVar.Value = true;
				}
			}
		}

		// The skill goes through the base controller whether or not the flag was set.
		return base.UseSkillByType (skillType, target);
	}

	// 阶段切换
	private void SwitchNextPlayShowState(EPlayShowState nextState, float nextDuration)
	{
		playShowState = nextState;
		showDuration = nextDuration;
		// Each timed state measures its wait from this timestamp.
		showStageStartTime = Time.time;
	}

	/// <summary>
	/// Turns at most maxLookAtRotationDelta degrees per call toward rotation and reports true once
	/// within rotationEpsilon; the turn is written straight to the transform while the nav agent is
	/// off.
	/// </summary>
	private bool UpdateRotateTowards()
	{
		float deltaAngle = Quaternion.Angle(transform.rotation, rotation);
		if(deltaAngle < rotationEpsilon)
		{
			return true;
		}
		
		transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, maxLookAtRotationDelta);
		return false;
	}

	/// <summary>
	/// Runs one step per call and returns true only on the StopAnim step, after which the state is
	/// back to None so a later transition can replay the show.
	/// </summary>
	private bool PlayStageShow()
	{
		switch(playShowState)
		{
			case EPlayShowState.EPlayShowState_None:
			{
				// Stops the tree, the nav agent and the movement animation so AI movement cannot
				// interfere with the show.
				curBt.DisableBehavior(true);
				curBt.enabled = false;

				myNavMeshAgent.enabled = false;
				myAnimator.SetBool("beFighting", false);
				myAnimator.SetFloat("MoveSpeed", 0.0f);

				// 朝向玩家
				rotation = Quaternion.LookRotation(playerObj.transform.position - transform.position);

				// The zero duration is not used by RotateTowards, which waits on the angle
				// instead.
				SwitchNextPlayShowState(EPlayShowState.EPlayShowState_RotateTowards, 0.0f);
			}
			break;
			case EPlayShowState.EPlayShowState_RotateTowards:
			{
				if(UpdateRotateTowards())
				{
					SwitchNextPlayShowState(EPlayShowState.EPlayShowState_PlayAnim, 0.0f);
				}
			}
			break;
			case EPlayShowState.EPlayShowState_PlayAnim:
			{
				// Entered with duration 0, so this fires on the next call where Time.time has
				// moved past the timestamp.
				if(Time.time - showStageStartTime > showDuration)
				{
					int curStateIndex = (int)curBehaviorType;	// 由于阶段的枚举目前和播放的表演数组的index保持一致现用此方法
					if(myAnimator != null && myAnimator.enabled)
					{
						myAnimator.SetBool("BeStageShow", true);
						myAnimator.CrossFade("StageShow", 0.0f);
					}
					// The show length comes from stageShowInfos at the current stage's index: 0
					// while leaving stage 1, 1 while leaving stage 2.
					SwitchNextPlayShowState(EPlayShowState.EPlayShowState_Update, stageShowInfos[curStateIndex].stageShowDuration);
				}
			}
			break;
			case EPlayShowState.EPlayShowState_Update:
			{
				if(Time.time - showStageStartTime > showDuration)
				{
					SwitchNextPlayShowState(EPlayShowState.EPlayShowState_StopAnim, 0.0f);
				}
			}
			break;
			case EPlayShowState.EPlayShowState_StopAnim:
			{
				if(myAnimator != null && myAnimator.enabled)
				{
					myAnimator.SetBool("BeStageShow", false);
				}
				playShowState = EPlayShowState.EPlayShowState_None;
				// The nav agent comes back here, but the behavior tree stays off until
				// ChangeBehavior restarts the next stage's tree.
				myNavMeshAgent.enabled = true;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Run by name through Invoke from OnPauseBehavior, so renaming it breaks the resume; it
	/// restarts the current tree only if the boss is alive and the tree is still disabled.
	/// </summary>
	private void ActiveCurBehavior()
	{
		// 检查，如果自己死亡则不响应
		if(myPawn != null && myPawn.isDead)
			return;

		if(curBt != null && curBt.enabled == false)
		{
			curBt.enabled = true;
			curBt.EnableBehavior();
		}
	}

	public override bool OnPauseBehavior(GameObject sender)
	{
		// 实现暂停逻辑
		if(curBt != null && curBt.enabled)
		{
			// Only a running tree is paused, so a second pause request during a pause does not
			// schedule another resume.
			curBt.DisableBehavior(true);
			curBt.enabled = false;
			Invoke("ActiveCurBehavior", pauseTime);
		}
		return true;
	}
}
