/*
 * Runs a networked AI unit by executing queued ability commands and replaying server-sent skill
 * effects in step with the local skill. Commands enter a FIFO queue through PushAbility. Each
 * frame, UpdateStateMachine either ticks the current ability or dequeues the next command and
 * hands it to CallAbility, which looks the ability up in abilityTable, initialises and starts it,
 * and switches the AI state to match. Skill effect notifications are either executed at once or
 * cached per serial number, then consumed by ExecEffect_Skill, OnSkillStepChange and FinishSkill
 * as curSkillContext advances. When the oldest queued command gets too old, FastClearAbilityQueue
 * collapses the backlog in one go.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FNetController : FAIController
{
	/// <summary>
	/// The integer value of each member is its key in abilityTable, so a type only runs through
	/// CallAbility if InitAbilityList adds an entry for it.
	/// </summary>
	public enum EAbilityType
	{
		None            = 0,
		Idle            = 1,    
		MovePos         = 2,
		MovePath        = 3,
		AttackUnit      = 4,
		UseSkill        = 5,
        RotateToTarget  = 6,
	}

	public static int MAX_ABILITY_CACHE_NUM = 5;
	/// <summary>
	/// PushAbility compares this against the age of the oldest queued command. For example, a head
	/// stamped at 10000 with a current time of 12000 gives a difference of 2000, which triggers a
	/// fast clear.
	/// </summary>
	public static uint MAX_ABILITY_CACHE_TIME = 2000; // ability缓存时间

	/// <summary>
	/// Copied into the path and position move abilities when InitAbilityList builds them, so a
	/// change only takes effect at the next InitAbilityList call (Start or OnSpawned).
	/// </summary>
	public float	moveHeight;

    //自动开炮在射击过程中,是否需要一直面向目标
    public bool alwaysLookTargetWhenFire;
    
    [HideInInspector]
    public FTaskLevelData.sSpawnPoint spawnPointInfo;

    /// <summary>
    /// Set by CallAbility before the ability starts and not cleared when the ability ends, so it
    /// can still name the last ability type after CurAbility has become null.
    /// </summary>
    public EAbilityType curAbilityType;

    public EAbilityType CurAbilityType
    {
        get { return curAbilityType; }
        set { curAbilityType = value; }
    }

    /// <summary>
    /// Null while no ability runs. UpdateStateMachine only dequeues the next command while this is
    /// null.
    /// </summary>
    protected FAbility curAbility = null;

    public FAbility CurAbility
    {
        get { return curAbility; }
        set { curAbility = value; }
    }

    /// <summary>
    /// Commands wait here in arrival order. At most one is taken per frame, and only when no
    /// ability is current.
    /// </summary>
    protected Queue<FAbilityParam>							abilityQueue = new Queue<FAbilityParam>();
    public Queue<FAbilityParam> AbilityQueue
    {
        get { return abilityQueue; }
    }

    // 战斗技能表现
    protected Dictionary<uint, List<CSSyncSkillEffectNotify>>	cacheServerSkillEffect = new Dictionary<uint, List<CSSyncSkillEffectNotify>>();    
    /// <summary>
    /// Holds server skill effect notifications keyed by skill serial number, in arrival order.
    /// ExecEffect_Skill and OnSkillStepChange remove single entries. ExecAllEffect, FinishSkill,
    /// OnDied and OnSpawned drop whole lists.
    /// </summary>
    public Dictionary<uint, List<CSSyncSkillEffectNotify>> CacheServerSkillEffect
    {
        get { return cacheServerSkillEffect; }
    }

    /// <summary>
    /// Tracks the local skill's serial number, ID and stage step, plus the steps marked as reached
    /// before their server effect arrived. PushSkillEffectNotify reads it to decide whether to run
    /// an effect at once.
    /// </summary>
    protected RunningSkillContext		curSkillContext = new RunningSkillContext();
    public RunningSkillContext CurSkillContext
    {
        get { return curSkillContext; }
    }

	/// <summary>
	/// Holds one reusable ability instance per (int)EAbilityType. CallAbility re-initialises the
	/// same instance for every command of that type.
	/// </summary>
	protected Hashtable				abilityTable	= new Hashtable();

    public override void Start()
    {
        base.Start();
		// Network units start with hurt reactions off. The subclass OnTakeDamage overrides only
		// react once something sets this to true.
		CanInHurtState = false;
        InitAbilityList();
    }

	/// <summary>
	/// Clears first because Hashtable.Add throws on a duplicate key. Calling it again, as OnSpawned
	/// does, therefore replaces every ability instance. Subclasses override it to build their own
	/// set.
	/// </summary>
	public virtual void InitAbilityList() 
	{
		abilityTable.Clear();

        #region system abilities
        FAttackUnitAbility attackAbility = new FAttackUnitAbility(this);
		abilityTable.Add((int)EAbilityType.AttackUnit, attackAbility);

        FMovePathByLineAbility movePathAbility = new FMovePathByLineAbility(this);
        movePathAbility.MoveHeight = moveHeight;
        abilityTable.Add((int)EAbilityType.MovePath, movePathAbility);
        
        FMovePosByLineAbility movePosAbility = new FMovePosByLineAbility(this);
        movePosAbility.MoveHeight = moveHeight;
		abilityTable.Add((int)EAbilityType.MovePos, movePosAbility);

		FUseSkillAbility useSkillAbility = new FUseSkillAbility(this);
		abilityTable.Add((int)EAbilityType.UseSkill, useSkillAbility);

		FIdleAbility idleAbility = new FIdleAbility(this);
		abilityTable.Add((int)EAbilityType.Idle, idleAbility);

        FRotateToTargetAbility rotateAbility = new FRotateToTargetAbility(this);
        abilityTable.Add((int)EAbilityType.RotateToTarget, rotateAbility);
		#endregion
	}

	public void PushAbility(FAbilityParam abilParam) 
	{
		// Only the head, which is the earliest enqueued command, is checked, and an empty queue
		// skips the check. After a fast clear, the new command is the only one queued.
		if (AbilityQueue.Count > 0)
		{
			FAbilityParam lastParam = AbilityQueue.Peek();
			int diffTime = (int)(FMatchTimerMgr.Instance.GetCurrentTime() - lastParam.serverMSTime);	// 当前时间和队列中最早一个指令的时间差
			if (diffTime >= MAX_ABILITY_CACHE_TIME)
			{
				FFileLogger.Log("FNetController::PushAbility, call FastClearAbilityQueue");
				FastClearAbilityQueue();
			}

		}

		AbilityQueue.Enqueue(abilParam);
	}

	public void FastClearAbilityQueue() 
	{
		// The running ability is stopped first so that it cannot keep moving the unit after the
		// teleport at the end.
		if (CurAbility != null)
		{
			CurAbility.Stop();
			CurAbility = null;
		}
		
		// Later move commands overwrite earlier ones. For example, a MovePos to A followed by a
		// MovePath ending at B leaves B as the final position.
		Vector3 lastEndPos = Vector3.zero;
		bool hasEnd = false;
		while (AbilityQueue.Count > 0)
		{
			FAbilityParam abilParam = AbilityQueue.Dequeue();
			switch(abilParam.type)
			{
			// Idle and rotate commands are dequeued and dropped without any action.
			case EAbilityType.Idle:
                case EAbilityType.RotateToTarget:
			    break;
			
			case EAbilityType.MovePos:
			{
				FMovePosParam moveParam = abilParam as FMovePosParam;
				if (moveParam != null)
				{
					lastEndPos = moveParam.destPos;
					hasEnd = true;
				}
				break;
			}

			case EAbilityType.MovePath:
			{
				FMovePathParam movePathParam = abilParam as FMovePathParam;
				if (movePathParam != null)
				{
					// Uses the path's last point, so the path must hold at least one point or the
					// index Length-1 throws.
					lastEndPos = movePathParam.path[movePathParam.path.Length-1];
					hasEnd = true;
				}
				break;
			}

			case EAbilityType.UseSkill:
			{
				FUseSkillParam useSkillParam = abilParam as FUseSkillParam;
				if (useSkillParam != null)
				{
					// Each skill is started, has all its cached effects played, and is finished in
					// the same call, so its server effects appear without waiting for animation
					// steps. StartSkill comes first so the context holds this serial when
					// FinishSkill runs.
					StartSkill(useSkillParam.serialNumber);
					ExecAllEffect(useSkillParam.serialNumber);
					FinishSkill(useSkillParam.serialNumber);
				}
				break;
			}
			}
		}

		// The unit is moved only if at least one move command was seen. The transform check guards
		// against a destroyed object.
		if (hasEnd && null != this.transform)
		{
			this.transform.position = lastEndPos;
		}
	}

	public void PushSkillEffectNotify(uint serialNumber, CSSyncSkillEffectNotify skillEffectNotify, uint serverTime) 
	{
		// Only notifications with bFlag 0 can run immediately or break the skill. A stage change
		// that does not match the current skill, a nonzero flag, or a missing EffectManager all
		// fall through to the cache below. For example, with current serial 7, an effect for
		// serial 5 runs at once, while one for serial 9 is cached.
		if (skillEffectNotify.bFlag == 0)
		{
			if (skillEffectNotify.chOperation == (SByte)CSSyncSkillEffectNotify.ChOperation.STAGE_CHANGE_NOTIFY)
			{
				// 只打断当前技能
				if (CurSkillContext.SkillID == skillEffectNotify.dwSkillID && CurSkillContext.SerialNumber == skillEffectNotify.dwSerialNumber && CurSkillContext.Step == skillEffectNotify.wStageStep)
				{
					// The method returns even when the current ability is not a skill ability, so
					// a matching stage-change notice is never cached.
					FUseSkillAbility useSkillAbility = this.curAbility as FUseSkillAbility;
					if (useSkillAbility != null && useSkillAbility.skill != null)
					{
						useSkillAbility.skill.ForceBreak(true, serverTime, false);
					}
					return;
				}
			}
			// 客户端之前的技能&MarkStep执行 
			else if (serialNumber < CurSkillContext.SerialNumber || (serialNumber == CurSkillContext.SerialNumber && CurSkillContext.IsMarkedStep(skillEffectNotify.wStageStep)))
			{
				if (FGameManager.Instance.EffectManager != null)
				{
					FGameManager.Instance.EffectManager.ExecuteEffect(skillEffectNotify);
					return;
				}
			}
		}

		// Appends to the list for this serial, creating the list on first use, which keeps arrival
		// order.
		if (CacheServerSkillEffect.ContainsKey(serialNumber))
		{
			CacheServerSkillEffect[serialNumber].Add(skillEffectNotify);
		}
		else
		{
			List<CSSyncSkillEffectNotify> skillNotifyList = new List<CSSyncSkillEffectNotify>();
			skillNotifyList.Add(skillEffectNotify);

			CacheServerSkillEffect.Add(serialNumber, skillNotifyList);
		}
	}

	// 执行服务器发过来的表现指令
	public bool ExecEffect_Skill(uint serialNumber, int step) 
	{
		// Only the current skill's serial is served; any other serial logs an error and returns
		// false.
		if (serialNumber != CurSkillContext.SerialNumber)
		{
			FDebug.LogError("FNetController::ExecSkillEffect, serialNumber != this.CurSkillContext.SerialNumber");
			return false;
		}

		bool	cacheLocal	= false;
		
		Dictionary<uint, List<CSSyncSkillEffectNotify>> dict = cacheServerSkillEffect;
		List<CSSyncSkillEffectNotify> skillEffectNotifyList = null;
		if (dict.TryGetValue(serialNumber, out skillEffectNotifyList))
		{
			int removeIndex = -1;
			// Runs the first cached notification whose stage step equals step and removes it. For
			// example, if step 2 is requested and the list holds steps 1 and 2, step 2 runs and
			// step 1 stays. Without an EffectManager the match is still removed and true is
			// returned.
			for (int i = 0; i < skillEffectNotifyList.Count; i++)
			{
				if (skillEffectNotifyList[i].wStageStep == (ushort)step)
				{
					removeIndex	= i;

					if (FGameManager.Instance.EffectManager != null)
					{
						FGameManager.Instance.EffectManager.ExecuteEffect(skillEffectNotifyList[i]);
					}

					break;
				}
			}

			if (removeIndex >= 0)
			{
				skillEffectNotifyList.RemoveAt(removeIndex);
			}
			else
			{
				cacheLocal	= true;
			}
		}
		else
		{
			cacheLocal	= true;
		}

		// No cached effect for this step yet, so the step is marked in the context.
		// PushSkillEffectNotify then executes the notification when it arrives.
		if (cacheLocal)
		{
			CurSkillContext.MarkEffectStep(step);
			return false;
		}	

		return true;
	}

	/// <summary>
	/// Plays every cached notification for the serial in order, then removes the list. It returns
	/// true whether or not anything was cached.
	/// </summary>
	public bool ExecAllEffect(uint serialNumber)
	{
		Dictionary<uint, List<CSSyncSkillEffectNotify>> dict = cacheServerSkillEffect;
		List<CSSyncSkillEffectNotify> skillEffectNotifyList = null;
		if (dict.TryGetValue(serialNumber, out skillEffectNotifyList))
		{
			for (int i = 0; i < skillEffectNotifyList.Count; i++)
			{
                if (FGameManager.Instance.EffectManager != null)
                {
                    FGameManager.Instance.EffectManager.ExecuteEffect(skillEffectNotifyList[i]);
                }
			}

			dict.Remove(serialNumber);
		}

		return true;
	}

	public bool StartSkill(uint serialNumber) 
	{
		bool ret = CurSkillContext.StartSkill(serialNumber);
		return ret;
	}

	public override void OnSkillStepChange(int skillId, uint serialNumber, int step, bool serverNotify = false)
	{
		// Only step changes driven by the server are handled. The context's skill ID and step are
		// recorded before the cache is checked.
		if (!serverNotify)
			return;

		curSkillContext.SkillID = skillId;
		CurSkillContext.Step = step;

		List<CSSyncSkillEffectNotify> effectNotifyList = null;
		// Only the head of the serial's list is examined, so a stage-change notice queued behind
		// other notifications is not found here.
		if (CacheServerSkillEffect.TryGetValue(serialNumber, out effectNotifyList) && effectNotifyList.Count > 0 && effectNotifyList[0].chOperation == (SByte)CSSyncSkillEffectNotify.ChOperation.STAGE_CHANGE_NOTIFY)
		{
			if (effectNotifyList[0].dwSkillID == skillId)
			{
				// 执行表现
				if (step == effectNotifyList[0].wStageStep)
				{
					// 执行打断
					FUseSkillAbility useSkillAbility = this.curAbility as FUseSkillAbility;
					if (useSkillAbility != null && useSkillAbility.skill != null)
					{
						useSkillAbility.skill.ForceBreak(serverNotify, FMatchTimerMgr.Instance.GetCurrentTime(),false);
						// The notice is removed only when a skill ability actually broke.
						// Otherwise it stays cached and FinishSkill later plays it.
						effectNotifyList.RemoveAt(0);
					}
				}
			}
			else
			{
				// A head stage-change that belongs to a different skill is logged and left in the
				// cache.
				FDebug.LogError(string.Format("FNetController::OnSkillStepChange, effectNotifyList[0].dwSkillID:{0}, skillId:{1}", effectNotifyList[0].dwSkillID, skillId));
			}
		}
	}

	public bool FinishSkill(uint serialNumber)
	{
		// Flushes any notifications still cached for the serial, in arrival order, before the
		// context ends the skill. The method returns the context's result.
		List<CSSyncSkillEffectNotify> effectNotifyList = null;
		if (CacheServerSkillEffect.TryGetValue(serialNumber, out effectNotifyList))
		{
			for (int i = 0; i < effectNotifyList.Count; i++)
			{
                if (FGameManager.Instance.EffectManager != null)
                {
				    FGameManager.Instance.EffectManager.ExecuteEffect(effectNotifyList[i]);
                }
			}

			CacheServerSkillEffect.Remove(serialNumber);
		}

		return CurSkillContext.FinishSkill(serialNumber) ;
	}
	
	public bool CallAbility(FAbilityParam abilParam) 
	{
		int type = (int)abilParam.type;
		// An unknown type returns at once, leaving the current ability untouched.
		if (!abilityTable.Contains(type))
		{
			return false;
		}

		FAbility ability = abilityTable[type] as FAbility;
		// If Init rejects the parameter, the current ability keeps running. Otherwise the old
		// ability is stopped before the new one becomes current, so two never run together.
		if (ability.Init(abilParam))
		{
			if (CurAbility != null)
				CurAbility.Stop();

			CurAbilityType = abilParam.type;
			CurAbility = ability;

			// If Start fails, the ability stays current but no state switch happens, and
			// UpdateStateMachine still ticks it.
			if (CurAbility.Start())
			{
				switch (abilParam.type)
				{
				case EAbilityType.Idle:
				{
					SwitchState(EAIState.AIState_Idle);
					break;
				}

				case EAbilityType.MovePos:
				{
					// A parameter that is not the expected subclass falls back to the default move
					// state.
					FMovePosParam param = abilParam as FMovePosParam;
					if (param != null && param.isAttackMove)
					{
						SwitchState(EAIState.AIState_AttackMove);
					}
					else
					{
						SwitchState(EAIState.AIState_DefaultMove);
					}
					break;
				}

				case EAbilityType.MovePath:
				{
					FMovePathParam param = abilParam as FMovePathParam;
					if (param != null && param.isAttackMove)
					{
						SwitchState(EAIState.AIState_AttackMove);
					}
					else
					{
						SwitchState(EAIState.AIState_DefaultMove);
					}
					break;
				}

				case EAbilityType.AttackUnit:
				{
					SwitchState(EAIState.AIState_Shooting);
					break;
				}

				case EAbilityType.UseSkill:
				{
					SwitchState(EAIState.AIState_UseSkill);
					break;
				}

                case EAbilityType.RotateToTarget:
                    {
                        SwitchState(EAIState.AIState_Rotate);
                        break;
                    }
				}
			}
		}

        return false;
	}

    protected override void OnSpawned()
    {
        base.OnSpawned();

        // Drops the queue, the current ability (without stopping it), cached effects and the skill
        // context, then rebuilds the abilities, so nothing from before the spawn carries over.
        AbilityQueue.Clear();
        CurAbility = null;
        CacheServerSkillEffect.Clear();
        CurSkillContext.Reset();
		InitAbilityList();

		isPlayingHurtAnim = false;
        setHidingPostureWhenMoveEnd = false;
		CanInHurtState = false;
    }

	public override GameObject SeekEnemy()
	{
        // In team PvE mode, picks the nearest living player controller by squared distance, which
        // keeps the same ordering without a square root. Starting at 999999 means a target farther
        // than about 1000 units is never chosen. Other modes return the local player's object. The
        // result is null when nothing qualifies.
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            //寻找最近的敌人
            float dis = 999999;
            ushort[] ids = FGameManager.Instance.MatchMsgDispatcher.PlayerIDList;
            FController enemyCon = null;
            for (int i = 0; i < ids.Length; i++)
            {
                FController tempC = FGameManager.Instance.MatchMsgDispatcher.FindController(ids[i]);
                if (tempC != null && tempC.MyPawn != null && !tempC.MyPawn.isDead)
                {
                    float tempDis = Vector3.SqrMagnitude(transform.position - tempC.transform.position);
                    if (tempDis < dis)
                    {
                        dis = tempDis;
                        enemyCon = tempC;
                    }
                }
            }

            if (enemyCon != null)
            {
                return enemyCon.gameObject;
            }
        }
        else
        {
            if (FPlayerController.Instance != null)
                return FPlayerController.Instance.gameObject;
        }

        return null;
	}

	public override void EnableAI()
	{
		base.EnableAI();

		if (CurAbility != null)
		{
			// Paused abilities are skipped by UpdateStateMachine. Because a paused ability is
			// still current, the queue also stops advancing.
			CurAbility.Pause(false);
		}
	}

	public override void DisableAI()
	{
		base.DisableAI();

		if (CurAbility != null)
		{
			CurAbility.Pause(true);
		}
	}

	/// <summary>
	/// Does one step per frame, in priority order. A dead pawn does nothing. An unpaused ability is
	/// ticked and cleared once it reports anything other than Running. With no ability, the next
	/// queued command starts. With an empty queue, Idle is issued only when the level is not loaded
	/// normally or server notification is off. A new command therefore starts on the frame after
	/// the previous one ends.
	/// </summary>
	private void UpdateStateMachine() 
	{
        if (MyPawn != null && MyPawn.isDead)
            return;

		if (CurAbility != null)
		{
			if (!CurAbility.IsPaused)
			{
				FAbility.ERunningState state = CurAbility.Update();
				if (state != FAbility.ERunningState.Running)
				{
                    // Checked again because the ability's Update may have cleared CurAbility.
                    if (CurAbility != null)
				        CurAbility.Stop();                    
					CurAbility	= null;
				}
			}
		}
		else if (abilityQueue.Count > 0)
		{
			FAbilityParam param = AbilityQueue.Dequeue();
			CallAbility(param);
		}
        else if(!FGameManager.Instance.IsLoadTaskLevelNormal || !FTeamPVEBotMgr.USE_SERVER_NOTIFY)
		{
			FAbilityParam param = new FAbilityParam();
			param.type = EAbilityType.Idle;
			CallAbility(param);    
		}
	}

    protected override void Update()
    {
		// The state machine runs before the base update, so the base logic sees this frame's
		// ability changes.
		UpdateStateMachine();
        base.Update();
    }

    public override void Reborn()
    {
		base.Reborn();

        if (null != myAnimator)
        {
            // A zero fade time switches to the respawn animation immediately.
            myAnimator.CrossFade("Respawn", 0);
        }
    }

    public override void OnDied(GameObject sender)
    {
		// All pending server effects for every serial are played before the cache is cleared, so
		// the results are still shown on death. Iteration order across serials is whatever order
		// the dictionary yields.
		foreach(var item in CacheServerSkillEffect)
		{
			for (int i=0; i<item.Value.Count; ++i)
			{
				if (FGameManager.Instance.EffectManager != null)
				{
					FGameManager.Instance.EffectManager.ExecuteEffect(item.Value[i]);
				}
			}
		}
		CacheServerSkillEffect.Clear();


		base.OnDied(sender);

		StopAllSkill(false);

		if (CurAbility != null)
		{
			CurAbility.Stop();
			CurAbility	= null;
		}
    }

    public override int GetTeamNum()
    {
		if (null != MySoldierBase)
		{
			return MySoldierBase.iTeamNum;
		}
		else
		{
			// With no soldier base, the unit counts as the attacking team.
			return (int)GTeamMgr.E_TeamNum.E_Att;
		}
    }

    public override void UpdateRotation()
    {
        switch (myState)
        {
            case EAIState.AIState_Shooting:
                {
                    if (alwaysLookTargetWhenFire)
                    {
                        if (enemyTarget != null)
                        {
                            // Using the unit's own height keeps the turn on the horizontal plane.
                            // With no enemy target, the rotation is left unchanged.
                            Vector3 lookAtPos = new Vector3(enemyTarget.transform.position.x, gameObject.transform.position.y, enemyTarget.transform.position.z);

                            transform.LookAt(lookAtPos);
                        }
                    }
                    else
                    {
                        base.UpdateRotation();
                    }
                }
                break;
            default:
                {
                    base.UpdateRotation();
                }
                break;
        }
    }

    public override bool OnMovePosEnd(Vector3 pos, int attackPointID)
    {
        // Searches the current task level for the attack point with this ID. A non-task level, an
        // unmatched ID, or the -1 that NotifyMoveToPos sends when there is no ID all return false.
        FTaskLevel taskLevel = FGameManager.Instance.GameLevel as FTaskLevel;
        FAttackPointID atkPointID = null;
        if (taskLevel != null && taskLevel.AttackPointIDs != null)
        {
            for (int i = 0; i < taskLevel.AttackPointIDs.Length; i++)
            {
                if (taskLevel.AttackPointIDs[i].ID == attackPointID)
                {
                    atkPointID = taskLevel.AttackPointIDs[i];
                    break;
                }
            }
        }

        if (atkPointID == null)
            return false;

        // The attack point's object must carry an FAIAttackPosition, since its gameObject is read
        // without a null check. The unit then adopts that position as its bunker and takes its
        // rotation.
        FAIAttackPosition attackP = atkPointID.gameObject.GetComponent<FAIAttackPosition>();
        curAttackingBunker = attackP.gameObject;
        currentAttackPosition = attackP;
        transform.rotation = attackP.gameObject.transform.rotation;

        return true;
    }

    public bool NotifyMoveToPos(FAIAttackPosition ap)
    {
        if (ap == null)
            return false;

        // Builds a local, non-server move command to the attack position and queues it through
        // PushAbility, so it also takes part in the stale-queue check. Only
        // FNetController_AttackMoveSolider instances get attack moves.
        FMovePosParam param = new FMovePosParam();
        param.type = EAbilityType.MovePos;
        param.moveSpeed = GetMoveSpeed();
        param.speedFractor = 1f;
        FAttackPointID atkPointID = ap.gameObject.GetComponent<FAttackPointID>();
        int atkID = atkPointID == null ? -1 : atkPointID.ID;
        param.attackPointID = atkID;
        param.isAttackMove = this is FNetController_AttackMoveSolider;
        param.destPos = ap.gameObject.transform.position;
        param.timeLimit = -1;
        param.serverNotify = false;

        this.PushAbility(param);

        return true;
    }

}
