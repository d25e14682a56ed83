/*
 * Drives an allied lansquenet AI. It listens for dispatcher events to track which hostile units
 * are attacking the player and which hostile unit the player is attacking. Update copies those
 * results into public fields while the behavior tree runs. Player commands (move to attack
 * position, attack, idle) work by raising event flag timers for 10 seconds. Vehicle boarding and
 * transfers pause the behavior tree, occupy the destination, and resume in Hiding state after a 2
 * second delay. Target seeking first tries a seekable vehicle ahead of the current bunker, then
 * falls back to bots, either a random filtered one in range or the nearest one. The controller
 * adds itself to the player's lansquenets list in Start and removes itself in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;
using tdrStruct;

public class FLansquenetController : FAIController {
	[HideInInspector]
	public int aiParamKey;

	[HideInInspector]
	public int attackPlayerCount;

	[HideInInspector]
	public GameObject playerAttack;

	/// <summary>
	/// Returned by GetTauntValue when the lansquenet base table has no record for the pawn's
	/// resource id.
	/// </summary>
	public float defaultTauntValue = 15.0f;
	public float crouchWhenMaxHurt = 40.0f;
	/// <summary>
	/// Reset to zero in Init.
	/// </summary>
	protected float curTotalHurt;
	protected bool isCrouchingByOverMaxHurt;

	/// <summary>
	/// Attackers of the player whose team differs from this pawn's team. OnAttackStartEvent adds
	/// each one at most once; attack stop and unit death events remove it.
	/// </summary>
	protected List<GameObject> attackPlayerBots = new List<GameObject>();

	/// <summary>
	/// When assigned, both seek methods pick a random filtered bot within searchRange before
	/// falling back to the nearest bot.
	/// </summary>
	public FSearchUnitFilter unitFilter;
	public int minBulletNum;

	/// <summary>
	/// Squared before use, so the default 10 becomes 100 and is compared against squared distances.
	/// </summary>
	public float searchRange = 10.0f;
	/// <summary>
	/// Scratch list filled during one seek call and cleared after filtering, so entries never carry
	/// over to the next call.
	/// </summary>
	private List<FBotPawn> _inRangeBots = new List<FBotPawn>();

	protected GameObject _playerAttackTarget;//传染拉棍用
	protected FPawn playerAttackTargetPawn;
	/// <summary>
	/// The setter also caches the target's pawn, so Update can check for death without calling
	/// GetComponent every frame.
	/// </summary>
	public GameObject playerAttackTarget {
		set
		{
			_playerAttackTarget = value;
			if (_playerAttackTarget != null)
			{
				FController ctrl = _playerAttackTarget.GetComponent<FController>();
				if (ctrl != null)
				{
					playerAttackTargetPawn = ctrl.MyPawn;
				}
			}
			else
			{
				playerAttackTargetPawn = null;
			}
		}
		get
		{
			return _playerAttackTarget;
		}		
	}
	/// <summary>
	/// Subscribes to the three events that OnFireEvent routes; DetachEvent must remove the same
	/// three.
	/// </summary>
	public override void AttachEvent()
	{
		base.AttachEvent();
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.OnAttackStartEvent);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.OnAttackStopEvent);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_UINT_DIED);
	}
	public override void DetachEvent()
	{
		base.DetachEvent();
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OnAttackStartEvent);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OnAttackStopEvent);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_UINT_DIED);
	}
	/// <summary>
	/// The base class handles the event first. Each case casts param1 with "as" and passes it to
	/// its handler. The return value is true for every key.
	/// </summary>
	public override bool OnFireEvent(uint key, object param1, object param2)
	{
		base.OnFireEvent(key, param1, param2);
		switch (key)
		{
			case GameLogicEventDefs.EVENT_UINT_DIED:
				UnitDiedEvent unitDiedEvt = param1 as UnitDiedEvent;
				OnUnitDiedEvent(unitDiedEvt);
				break;
			case FEventDefine.OnAttackStartEvent:
				AttackStartEvent atkStart = param1 as AttackStartEvent;
				OnAttackStartEvent(atkStart);
				break;
			case FEventDefine.OnAttackStopEvent:
				AttackStopEvent stkStop = param1 as AttackStopEvent;
				OnAttackStopEvent(stkStop);
				break;
			default:
				break;
		}
		return true;
	}
	/// <summary>
	/// Removing the sender keeps attackPlayerCount from counting dead units. Clearing through the
	/// property also nulls the cached pawn.
	/// </summary>
	public override bool OnUnitDiedEvent(UnitDiedEvent unitDiedEvt)
	{
		if (unitDiedEvt.sender != null)
		{
			//删除受到玩家攻击的单位
            attackPlayerBots.Remove(unitDiedEvt.sender);
		}

		if (unitDiedEvt.sender == playerAttackTarget)
		{
			playerAttackTarget = null;
		}

		return true;
	}
	/// <summary>
	/// Two independent checks. When the player is the victim, a hostile attacker is recorded once.
	/// When the player attacks a hostile unit other than this lansquenet, that unit replaces
	/// playerAttackTarget.
	/// </summary>
	public virtual bool OnAttackStartEvent(AttackStartEvent atkStartEvt)
	{
		if (atkStartEvt.attacker != null && atkStartEvt.victim != null)
		{
			//记录受到玩家攻击的单位
			if (atkStartEvt.victim == playerObj)
			{
				// This linear scan prevents duplicate entries, so the count reflects distinct
				// attackers.
				bool bInArray = false;
				for (int i = 0; i < attackPlayerBots.Count; i++)
				{
					if (attackPlayerBots[i] == atkStartEvt.attacker)
					{
						bInArray = true;
						break;
					}
				}

				if (!bInArray)
				{
					FController attackingCtrl = atkStartEvt.attacker.GetComponent<FController>();
					if (attackingCtrl != null && attackingCtrl.MyPawn != null && attackingCtrl.MyPawn.teamNum != myPawn.teamNum)
					{
						attackPlayerBots.Add(atkStartEvt.attacker);
					}
				}
			}
			if (atkStartEvt.attacker == playerObj && atkStartEvt.victim != this.gameObject)
			{
				FController ctrl = atkStartEvt.victim.GetComponent<FController>();
				if (ctrl != null && ctrl.MyPawn != null && ctrl.MyPawn.teamNum != myPawn.teamNum)
				{
					playerAttackTarget = atkStartEvt.victim;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Removes the attacker whatever the victim was; List.Remove does nothing when the attacker is
	/// absent.
	/// </summary>
	public virtual bool OnAttackStopEvent(AttackStopEvent stkStopEvt)
	{
		if (stkStopEvt.attacker != null && stkStopEvt.victim != null)
		{
			attackPlayerBots.Remove(stkStopEvt.attacker);
		}
		return true;
	}
	public override bool Init()
	{
		base.Init();		
		eventFlagTimers[12].IsActive = false;
		eventFlagTimers[13].IsActive = false;
		eventFlagTimers[14].IsActive = false;

		curTotalHurt = 0.0f;
		// isForceCrouch is taken from the level only when the current level is an FTaskLevel.
		FTaskLevel curLevel = FGameManager.Instance.GameLevel as FTaskLevel;
		if (curLevel != null)
		{
			isForceCrouch = curLevel.forceLansquenetCrouch;
		}

		FSubLevel curSubLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        // On an award-type sublevel with at least two base behavior trees, the tree stays
        // disabled; otherwise it is enabled and started.
        if (curSubLevel != null && curSubLevel.levelType == ELevelType.Award && baseBehaviorTreeGroup.Count >= 2)
        {
            curBt.enabled = false;
        }
        else
        {
            if (curBt != null)
            {
                curBt.enabled = true;
                curBt.EnableBehavior();
            }
        }
		
        return true;
	}

    /// <summary>
    /// Stops the tree and calls OnChangeBehavior. It then reads curBt again, so the restart and
    /// enable act on whatever curBt holds after the change.
    /// </summary>
    public bool Restart()
    {
        if (curBt != null)
        {
            curBt.DisableBehavior(true);
        }

        OnChangeBehavior();

        if (curBt != null)
        {
            RestartBehaviorTree(curBt);
            curBt.EnableBehavior();
        }

        return true;
    }

    /// <summary>
    /// Same shutdown as Restart, but the tree is left disabled.
    /// </summary>
    public bool OnRestartGame()
    {
        if (curBt != null)
        {
            curBt.DisableBehavior(true);
        }

        OnChangeBehavior();
        return true;
    }

	public override void Start()
	{
        aiConfig = FTableMgr.Instance.soldierAIConfigTable.FindRecord(aiParamKey);
        base.Start();

		FPlayerController player = FPlayerController.Instance;
		// FAIController_SnowFox instances are never registered. Contains prevents duplicates, and
		// Insert at Count appends to the end.
		if (player != null && !player.lansquenets.Contains(this) && !(this is FAIController_SnowFox))
		{
			player.lansquenets.Insert(player.lansquenets.Count, this);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		FPlayerController player = FPlayerController.Instance;
		if (player != null)
		{
			if (player.lansquenets.Contains(this))
			{
				player.lansquenets.Remove(this);
			}
		}
	}

	
	
	/// <summary>
	/// Fails when ap is null, when there is no tree, or when the tree has no SharedGameObject named
	/// MoveToAttackPos. Otherwise it stores ap and raises the MoveToAttackPos flag for 10 seconds
	/// with no target.
	/// </summary>
	public override bool MoveToAttackPos(GameObject ap)
	{
		if(ap == null)
		{
			return false;
		}

		if (curBt == null)
		{
			return false;
		}
		SharedGameObject sap = curBt.GetVariable("MoveToAttackPos") as SharedGameObject;
		if(sap == null)
		{
			return false;
		}
		sap.Value = ap;
		EventFlagTimer flagTimer = eventFlagTimers[(int)(EAIResponsePlayer.MoveToAttackPos)];
		flagTimer.FlagValue = true;
		flagTimer.Duration = 10.0f;
		flagTimer.Target = null;
		
		return true;
	}

    /// <summary>
    /// Parents the controller to the mount point with zero local position and rotation, so it sits
    /// exactly at the mount. The tree is paused during the move.
    /// </summary>
    public void GetonVehicle(GameObject mountPoint)
    {
        if (mountPoint == null)
        {
            return;
        }

        transform.parent = mountPoint.transform;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;

        curBt.DisableBehavior(false);
        OnChangeBehavior();
      
        OnWillOccupyBunker(mountPoint);
        if (OnMoveStart(mountPoint))
        {
            SwitchState(EAIState.AIState_Idle);
            // Runs only when OnMoveStart accepts the mount point.
            StartCoroutine(DelayFinishGetonVehicle(mountPoint, 2.0f));
        }

    }

    

    /// <summary>
    /// After the delay, ends the move, resumes the tree and enters Hiding.
    /// </summary>
    IEnumerator DelayFinishGetonVehicle(GameObject ap, float delay)
    {
        yield return new WaitForSeconds(delay);
        OnMoveEnd(ap);
        curBt.EnableBehavior();
        SwitchState(EAIState.AIState_Hiding); 
        yield return null;
    }

    /// <summary>
    /// Destination held between TransferToAttackPos and the delayed DoTransfer call, then cleared.
    /// </summary>
    GameObject transferAp = null;
    /// <summary>
    /// Hides the pawn and marks it as in transfer. Returns true even when OnMoveStart refuses the
    /// destination.
    /// </summary>
    public bool TransferToAttackPos(GameObject ap)
    {
        if (ap == null)
        {
            return false;
        }


        if (myPawn)
		{
            myPawn.IsVisible = false;
			myPawn.SetInTransfer(true);
		}

        curBt.DisableBehavior(false);
        OnChangeBehavior();

        OnWillOccupyBunker(ap);
        if (OnMoveStart(ap))
        {
            SwitchState(EAIState.AIState_Idle);
            transferAp = ap;
            // Invoke looks the method up by its string name, so renaming DoTransfer requires
            // changing this string.
            Invoke("DoTransfer", 2);
        }
        return true;
    }

    /// <summary>
    /// Makes the pawn visible again, teleports to the destination's position and rotation, ends the
    /// move and resumes the tree in Hiding.
    /// </summary>
    void DoTransfer()
    {
        if (myPawn)
		{
			myPawn.IsVisible = true;
            myPawn.SetInTransfer(false);
		}

        gameObject.transform.position = transferAp.transform.position;
        gameObject.transform.rotation = transferAp.transform.rotation;
        OnMoveEnd(transferAp);
        transferAp = null;

        curBt.EnableBehavior();
        SwitchState(EAIState.AIState_Hiding);  
    }

    /// <summary>
    /// Returns 1 without doing anything when the state is unchanged. Hiding and DefaultMove are
    /// handled here; every other state goes to the base class.
    /// </summary>
    public override float SwitchState(EAIState newState)
	{
		if(newState == myState)
		{
			return 1f;
		}
		if(newState == EAIState.AIState_Hiding)
		{
			myAnimator.SetBool("beFighting", false);
            myAnimator.SetBool("beThrowingGrenade", false);
            myAnimator.SetBool("bRocketLauch", false);
			
			// Posture, weapon hand and facing come from the attack position only when one exists;
			// otherwise only the animator flags are cleared.
			if(currentAttackPosition != null)
			{
			    myAnimator.SetInteger("HidingPosture", (int)currentAttackPosition.attackPoseType );
				UpdateWeaponHand(ECheckWeaponHandType.ECheckWeaponHandType_Hiding, currentAttackPosition.attackPoseType);
				gameObject.transform.rotation = currentAttackPosition.gameObject.transform.rotation;
			}
			myState = newState;
			return 1f;
		}
		if(newState == EAIState.AIState_DefaultMove)
		{
			myAnimator.SetBool("beFighting", false);
			myAnimator.SetInteger("MoveType", 3 );
			UpdateWeaponHand(ECheckWeaponHandType.ECheckWeaponHandType_None, EAttackPoseType.EAttackPoseType_None);
			myState = newState;
			return 1f;
		}
		
		return base.SwitchState(newState);
	}
	protected override void Update()
    {
        base.Update();

        if (curBt != null && curBt.enabled)
        {
            attackPlayerCount = attackPlayerBots.Count;
            playerAttack = playerAttackTarget;

            // Clearing through the property nulls both the target and its cached pawn.
            if (playerAttackTargetPawn != null && playerAttackTargetPawn.isDead)
			{
                playerAttackTarget = null;
			}
        }
    }



    /// <summary>
    /// Only living FTargetPawn bots are candidates, with no LansquenetCanSeek check. Example with
    /// searchRange 10: bots at squared distances 144 and 49; the nearest is 49, and only 49 is
    /// below 100, so only it enters _inRangeBots.
    /// </summary>
    public GameObject SeekChlgAwradEnemy()
    {
        if (IsInBlind)
        {
            return null;
        }

        Vector3 dir;
        float distance;
        // Starting minimum: a bot whose squared distance is 99999 or more (about 316 units away)
        // is never chosen as nearest.
        float min = 99999.0f;
        int minIndex = -1;

        float queryRange = searchRange * searchRange;

        for (int i = 0; i < FBotPawn.BotList.Count; ++i)
        {
            var bot = FBotPawn.BotList[i];

            if (bot.isDead)
            {
                continue;
            }

            if (bot is FTargetPawn == false)
            {
                continue;
            }

            dir = gameObject.transform.position - FBotPawn.BotList[i].GetController().transform.position;
            distance = Vector3.SqrMagnitude(dir);
            if (distance < min)
            {
                min = distance;
                minIndex = i;                
            }

            if (unitFilter != null && distance < queryRange)
            {
                _inRangeBots.Add(FBotPawn.BotList[i]);
            }
        }

        if (unitFilter != null)
        {
            GameObject target = null;
            List<GameObject> filteredBots = this.unitFilter.FilterUnits(_inRangeBots);
            if (filteredBots.Count > 0)
            {
                // The upper bound of the int Random.Range is exclusive, so the index always falls
                // inside filteredBots.
                int index = Random.Range(0, filteredBots.Count);
                target = filteredBots[index];
            }

            _inRangeBots.Clear();
            if (null != target)
            {
               
                return target;
               
            }
        }

        if (minIndex != -1)
        {
            return FBotPawn.BotList[minIndex].GetController().gameObject;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Vehicles are checked first. If no vehicle is returned, seekable living bots are chosen the
    /// same way as in SeekChlgAwradEnemy.
    /// </summary>
    public override GameObject SeekEnemy()
	{
		if(IsInBlind)
		{
			return null;
		}
		
		Vector3 dir;
		float distance;
		float min = 99999.0f;
		int minIndex = -1;
		
		for(int i = 0; i < FVehicle.VehicleList.Count; ++i)
		{
            if (FVehicle.VehicleList[i].isDead)
            {
                continue;
            }

            if (FVehicle.VehicleList[i] != null && FVehicle.VehicleList[i].GetController() != null)
            {
                if (!FVehicle.VehicleList[i].LansquenetCanSeek)
                {
                    continue;
                }
                
                dir = gameObject.transform.position - FVehicle.VehicleList[i].GetController().transform.position;
                distance = Vector3.SqrMagnitude(dir);
                if (distance < min)
                {
                    min = distance;
                    minIndex = i;
                }
            }

		}
		
		// The nearest vehicle is returned only when there is an attacking bunker and the vehicle
		// lies within MAX_SEEK_VECHILE_ANGLE of the bunker's forward direction, measured in the XZ
		// plane. A vehicle straight ahead gives 0 degrees and one straight behind gives 180.
		if(minIndex >= 0)
		{
			if(curAttackingBunker != null)
			{
				Vector2 dir_1 = new Vector2(curAttackingBunker.transform.forward.x, curAttackingBunker.transform.forward.z);
                Vector3 raw = FVehicle.VehicleList[minIndex].GetController().transform.position - curAttackingBunker.transform.position;
				Vector2 dir_2 = new Vector2(raw.x,raw.z);
				float angle = Vector2.Angle(dir_2, dir_1);
				if(angle < FMercenaryController.MAX_SEEK_VECHILE_ANGLE)
				{
                    return FVehicle.VehicleList[minIndex].GetController().gameObject;
				}				
			}			
		}

        // Resets the search so the bot pass ignores the vehicle results.
        min = 99999.0f;
        minIndex = -1;
        float queryRange = searchRange * searchRange;
        
        for (int i = 0; i < FBotPawn.BotList.Count; ++i)
        {
            var bot = FBotPawn.BotList[i];

            if (bot.isDead || !bot.LansquenetCanSeek)
            {
                continue;
            }
            
            dir = gameObject.transform.position - FBotPawn.BotList[i].GetController().transform.position;
            distance = Vector3.SqrMagnitude(dir);
            if (distance < min)
            {
                min = distance;
                minIndex = i;                
            }

            if (unitFilter != null && distance < queryRange)
            {
                _inRangeBots.Add(FBotPawn.BotList[i]);
            }
        }

        if (unitFilter != null)
        {
            GameObject target = null;
            List<GameObject> filteredBots = this.unitFilter.FilterUnits(_inRangeBots);
            if (filteredBots.Count > 0)
            {
                int index = Random.Range(0, filteredBots.Count);
                target = filteredBots[index];
            }

            _inRangeBots.Clear();
            if (null != target)
            {

                return target;

            }
        }

        if (minIndex != -1)
        {
            return FBotPawn.BotList[minIndex].GetController().gameObject;
        }
        else
        {
            return null;
        }
	}

	/// <summary>
	/// Null targets are ignored. Otherwise the IssusedAttacking flag is raised for 10 seconds with
	/// the target, and the target is remembered in curIssuseAttackTarget.
	/// </summary>
	public void IssuseAttackTarget(GameObject attackTarget)
	{
		if (attackTarget == null)
		{
			return;
		}
		EventFlagTimer flagTimer = eventFlagTimers[(int)(EAIResponsePlayer.IssusedAttacking)];
		flagTimer.FlagValue = true;
		flagTimer.Duration = 10.0f;
		flagTimer.Target = attackTarget;
		curIssuseAttackTarget = attackTarget;
	}
	protected GameObject curIssuseAttackTarget;
	
	/// <summary>
	/// Raises the IssusedIdle flag for 10 seconds with no target.
	/// </summary>
	public void IssuseIdle()
	{
		EventFlagTimer flagTimer = eventFlagTimers[(int)(EAIResponsePlayer.IssusedIdle)];
		flagTimer.FlagValue = true;
		flagTimer.Duration = 10.0f;
		flagTimer.Target = null;
	}
	
	public void IssuseReload()
	{
	}
        
	public override bool NeedCheckAttackable()
	{
		return false;		
	}
    
	/// <summary>
	/// Skipped once the pawn is dead; fighting animation stops while reloading.
	/// </summary>
	public override void NotifyStartReload(FWeapon weapon)
	{
		if(myPawn.isDead)
		{
			return;
		}
		myAnimator.SetBool("bReload", true);
		myAnimator.SetBool("beFighting", false);
	}

	public override void NotifyFinishReload(FWeapon weapon)
	{
		if(myPawn.isDead)
		{
			return;
		}
		myAnimator.SetBool("bReload",false);
		// beFighting is restored only when no enabled behavior tree is in charge.
		if(curBt == null || !curBt.enabled)
        {
			myAnimator.SetBool("beFighting", true);
        }
	}

	public override bool IsReloadFinish()
	{
		return ! myWeaponManager.currentWeapon.Reloading;
	}
	
	public override bool IsForceStand()
	{
		return true;
	}

	public override float GetTauntValue()
	{
		// The cast result is dereferenced directly, so this method expects the pawn to be an
		// FLansquenetPawn.
		FLansquenetPawn lansquenet = myPawn as FLansquenetPawn;		
		ResLansquenetBase res = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansquenet.lansquenetResId);
		if(res != null)
		{
			return res.fTauntValue;
		}
		return defaultTauntValue;
	}
	
	public override float GetBattlePower()
	{
		//傭兵隊友进行的计算忽略掉擅长类型
		if (myWeaponManager != null && myWeaponManager.currentWeapon != null && myWeaponManager.currentWeapon.Detail != null)
		{
			return FWeaponUtil.Instance.GetWeaponBattlePower(myWeaponManager.currentWeapon.Detail, true);
		}

		// Used when there is no current weapon or the weapon has no detail.
		return 1.0f;
	}

	public override float UseSkillByID(int skillResID, GameObject target)
	{
		return base.UseSkillByID(skillResID, target);
	}

	public void OnSkillStart() // used by key frame
	{
		// Marks the skill as running and blocks breaking it. OnSkillEnd allows breaking again but
		// leaves DoSkill set.
		eventFlagTimers[(int)(EAIResponsePlayer.DoSkill)].FlagValue = true;
		eventFlagTimers[(int)(EAIResponsePlayer.BreakSkillToMoveAndAttack)].FlagValue = false;
	}
	
	public void OnSkillEnd() // used by key frame
	{
		eventFlagTimers[(int)(EAIResponsePlayer.BreakSkillToMoveAndAttack)].FlagValue = true;
	}

	public override void MoveToAttackPosEnd()
	{
		base.MoveToAttackPosEnd();
		// The partner appears once the lansquenet reaches its attack position.
		PartnerGotoScene();
	}

    //从当前位置发射一条直线向下的射线，如果碰撞到物体则返回碰撞点坐标，否则返回(0,0,0)
    public Vector3 GetPartnerPos()
    {
        Vector3 pos = gameObject.transform.position;
        // The ray starts 2 units ahead and 2 units up and casts down up to 1000 units on all
        // layers (mask -1). Example: at the origin facing +z, the ray starts at (0,2,2).
        pos += gameObject.transform.forward * 2.0f;
        pos.y += 2.0f;      
        RaycastHit hit_a;
        Ray ray = new Ray();
        ray.origin = pos;
        ray.direction = Vector3.down;
        LayerMask mask = -1;
        if(Physics.Raycast(ray, out hit_a,1000.0f,mask))
        {
            return hit_a.point;
        }
        return Vector3.zero;//not found
    }

    //伙伴上场
    public void PartnerGotoScene()
    {
        var lpawn = myPawn as FLansquenetPawn;
        if(lpawn == null)
		{
			FDebug.LogError("lpawn is null");
			return;
		}
        if (lpawn.partnerPawn == null)
		{
            return;
		}
        // If the raycast misses, the partner is placed at Vector3.zero.
        lpawn.partnerPawn.controller.transform.position = GetPartnerPos();
        lpawn.partnerPawn.controller.transform.forward = transform.forward;
        lpawn.partnerPawn.controller.gameObject.SetActive(true);
    }

    //伙伴下场
    public void PartnerLeaveScene()
    {
        var lpawn = myPawn as FLansquenetPawn;
        if (lpawn == null)
        {
            FDebug.LogError("lpawn is null");
            return;
        }
        if (lpawn.partnerPawn == null)
        {
            return;
        }
        // Only deactivates the partner object; its position is left where it was.
        lpawn.partnerPawn.controller.gameObject.SetActive(false);
    }
}
