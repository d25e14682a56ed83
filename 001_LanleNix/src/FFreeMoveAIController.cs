/*
 * Drives a free-moving bot through three states (Idle, SeekEnemy, InBattle), and the CurStatus
 * setter mirrors each state into three behavior-tree shared bools. Awake must fetch those bools
 * before Start calls ResetAIParams, which sets Idle. The shared state is curAttackTarget plus the
 * CurArea/TargetArea pair: SeekArea picks a neighbouring area, and OnMoveToAreaEnd promotes it.
 * Enemy search scans player pawns and then AI pawns, gated by a forward-cone and line-of-sight
 * check. IsEquipedRightWeapon caches one scan of the loadout and then decides by target distance.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;

public class FFreeMoveAIController : FOfflinePlayerAIController
{
	public enum Status
	{
		Idle,
		SeekEnemy,
		InBattle
	}

	private CharacterController charCtrl;

	/// <summary>
	/// 自由人本版协议流模块
	/// </summary>
	private FFreeMoveSender freeMoveSender;

	public FFreeMoveWayPoint CurWayPoint { get; private set; }

	/// <summary>
	/// Area the bot currently stands in; null when its bunker has no FFreeMoveWayPoint child.
	/// </summary>
	public FKeyTargetArea CurArea { get; private set; }

	/// <summary>
	/// Next area chosen by SeekArea; it stays set until OnMoveToAreaEnd moves it into CurArea.
	/// </summary>
	public FKeyTargetArea TargetArea { get; private set; }

    /// <summary>
    /// Set only when the status drops to Idle while a target is still held, and true only if that
    /// target was alive.
    /// </summary>
    public bool IsFollowEnemy {get;private set;}

    /// <summary>
    /// Ground point under the last target, or its own position if the downward raycast hits
    /// nothing.
    /// </summary>
    public Vector3 FollowEnemyPos {get;private set;}

	private Status _curStatus = Status.Idle;

	/// <summary>
	/// Each assignment reruns its side effects even when the value is unchanged.
	/// </summary>
	public Status CurStatus
	{
		get
		{ 
			return _curStatus;
		}
		set
		{
			switch (value)
			{
				case Status.Idle:
                   // Captures follow data before curAttackTarget is cleared below; reversing the
                   // order would lose the target.
                   if(null != curAttackTarget)
                   {
                        FPawn pawn = curAttackTarget.GetComponentInChildren<FPawn>();
                        if(null != pawn)
                        {
                            IsFollowEnemy = !pawn.isDead;
                            Ray r = new Ray();
                            r.origin = pawn.gameObject.transform.position;
                            r.direction = Vector3.down;
                            RaycastHit hit;                            
                            FollowEnemyPos = Physics.Raycast(r,out hit) ? hit.point : pawn.gameObject.transform.position;                            
                        }
                        else
                        {
                            IsFollowEnemy = false;
                        }
                   }

					curAttackTarget = null;
					IsFaceTarget = false;
					if (null != _isInIdleState)
					{
						_isInIdleState.Value = true;
					}
					if (null != _isInBattleState)
					{
						_isInBattleState.Value = false;
					}
					if (null != _isInSeekEnemyState)
					{
						_isInSeekEnemyState.Value = false;
					}
					break;
				// InBattle keeps curAttackTarget, so callers assign the target themselves;
				// OnTakeDamage does so after setting this status.
				case Status.InBattle:
                    IsFollowEnemy = false;
                    FollowEnemyPos = Vector3.zero;
					IsFaceTarget = true;
					if (null != _isInBattleState)
					{
						_isInBattleState.Value = true;
					}
					if (null != _isInIdleState)
					{
						_isInIdleState.Value = false;
					}
					if (null != _isInSeekEnemyState)
					{
						_isInSeekEnemyState.Value = false;
					}
					break;
				case Status.SeekEnemy:
					curAttackTarget = null;
					IsFaceTarget = false;
					if (null != _isInSeekEnemyState)
					{
						_isInSeekEnemyState.Value = true;
					}
					if (null != _isInIdleState)
					{
						_isInIdleState.Value = false;
					}
					if (null != _isInBattleState)
					{
						_isInBattleState.Value = false;
					}
					break;
			}
			// The backing field is written last, so code inside the switch still sees the previous
			// status.
			_curStatus = value;
		}
	}

	#region AI参数

	/// <summary>
	/// 开镜瞄准距离
	/// </summary>
	public float UseSinperDistance = 25f;

	/// <summary>
	/// 索敌关键点随机时间
	/// </summary>
	public float SeekKeyAreaMinSeconds = 0.1f;

	/// <summary>
	/// 索敌关键点随机时间
	/// </summary>
	public float SeekKeyAreaMaxSeconds = 3f;

	/// <summary>
	/// 索敌时间间隔
	/// </summary>
	public float SeekEnemyInterval = 0.2f;

	/// <summary>
	/// 旋转速度
	/// </summary>
	public float RotateAngularSpeed = 360f;

	#endregion

	/// <summary>
	/// These stay null when curBt is null or the tree lacks the variable, which is why the setter
	/// checks each one.
	/// </summary>
	private BehaviorDesigner.Runtime.SharedBool _isInIdleState;

	private BehaviorDesigner.Runtime.SharedBool _isInBattleState;
	
	private BehaviorDesigner.Runtime.SharedBool _isInSeekEnemyState;

	/// <summary>
	/// Fetching the tree variables here, before Start, lets the Idle assignment in ResetAIParams
	/// reach the tree.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		if (null != curBt)
		{
			_isInIdleState = curBt.GetVariable("IsInIdleState") as SharedBool;
			_isInBattleState = curBt.GetVariable("IsInBattleState") as SharedBool;
			_isInSeekEnemyState = curBt.GetVariable("IsInSeekEnemyState") as SharedBool;
		}
	}

	public override void Start()
	{
		base.Start();

		ResetAIParams();

        charCtrl = GetComponentInChildren<CharacterController>();
		
		InitPVP();
	}
	
	private void InitPVP()
	{
		// 如果使用新的自由人同步协议流
		if(FPVPManger.ENABLE_NEW_FREE_MOVE_CODE) 
		{
			// Reuses an existing sender or adds one, then points it back at this controller.
			freeMoveSender = gameObject.GetComponent<FFreeMoveSender>();
			if(freeMoveSender == null)
			{
				freeMoveSender = gameObject.AddComponent<FFreeMoveSender>();
			}
			if(freeMoveSender != null)
			{
				freeMoveSender.controller = this;
			}
		}
	}

	/// <summary>
	/// Replaces the inspector defaults with config values when a config exists. DodgeBulletsWeight
	/// is fed from iMoveShootWeight.
	/// </summary>
	protected override void InitAIIQParamters()
	{
		base.InitAIIQParamters();
		if(null != OfflineAiConfig)
		{
			ShootRate = OfflineAiConfig.fFreeMoveShootingAccuracy;
			UseSinperDistance = OfflineAiConfig.fUseSinperGunMinDistance;
			SeekKeyAreaMinSeconds = OfflineAiConfig.fSeekKeyAreaMinSeconds;
			SeekKeyAreaMaxSeconds = OfflineAiConfig.fSeekKeyAreaMaxSeconds;
			SeekEnemyInterval = OfflineAiConfig.fSeekEnemyInterval;
			RotateAngularSpeed = OfflineAiConfig.fAngularSpeed;

			if (null != curBt)
			{
				SharedInt standShootWeight = curBt.GetVariable("StandShootWeight") as SharedInt;
				if(standShootWeight != null)
				{
					standShootWeight.Value = OfflineAiConfig.iStandShootWeight;
				}
				SharedInt crouchShootWeight = curBt.GetVariable("CrouchShootWeight") as SharedInt;
				if(crouchShootWeight != null)
				{
					crouchShootWeight.Value = OfflineAiConfig.iCrouchShootWeight;
				}
				SharedInt dodgeBulletsWeight = curBt.GetVariable("DodgeBulletsWeight") as SharedInt;
				if(dodgeBulletsWeight != null)
				{
					dodgeBulletsWeight.Value = OfflineAiConfig.iMoveShootWeight;
				}
			}
		}
	}

	private void ResetAIParams()
	{
		// Calls straight into CurBunker, so a bunker must be assigned before Start or reborn.
		FFreeMoveWayPoint wayPoint = CurBunker.GetComponentInChildren<FFreeMoveWayPoint>();
		CurArea = (wayPoint != null) ? wayPoint.InArea : null;
		CurStatus = Status.Idle;
	}

	public override void PlayerReborn(FBunker bunker,float invincibleDuration = 1.5f)
	{
		// Re-enabled before the base reborn logic runs; OnDied disables it.
		SetCharactorControllerState(true);
		base.PlayerReborn(bunker,invincibleDuration);
		ResetAIParams();
	}

	public override void OnDied(GameObject sender)
    {
        SetCharactorControllerState(false);
        base.OnDied(sender);
    }

	public override GameObject SeekEnemy()
	{
		// Assumes two teams: team 0 fights team 1, and any other team number fights team 0.
		int enemyTeamNum = (teamNum == 0 ? 1 : 0);
		FMatchMsgDispatcher dispatcher = FGameManager.Instance.MatchMsgDispatcher;
        ushort[] idList = dispatcher.PlayerIDList;
		// Returns the first visible enemy found, not the nearest; human players are checked before
		// AI pawns.
		for(int i = 0, size = idList.Length; i < size; ++i)
		{
			FPawn pawn = dispatcher.FindPawn(idList[i]);
			if(null != pawn)
			{
				GameObject target = SeekEnemyByPawn(pawn, enemyTeamNum);
				if(null != target)
				{
					return target;
				}
			}
		}

		FPVPAIManager manager = dispatcher.AIManager;
		for(int i = 0, size = manager.AIIDList.Count; i < size; ++i)
		{
			FPawn pawn = manager.FindPawn(manager.AIIDList[i]);
			if(null != pawn)
			{
				GameObject target = SeekEnemyByPawn(pawn, enemyTeamNum);
				if(null != target)
				{
					return target;
				}
			}
		}

		return null;
	}

	private GameObject SeekEnemyByPawn(FPawn pawn, int enemyTeamNum)
	{
		// Only FRefinablePawn instances can be targets.
		if(!(pawn is FRefinablePawn))
		{
			return null;
		}
		if(pawn.gameObject.activeSelf && !pawn.isDead && pawn.teamNum == enemyTeamNum && IsTargetVisible(pawn.controller.gameObject))
		{
            return pawn.controller.gameObject;
		}
		return null;
	}

	public override bool IsTargetVisible(GameObject target)
	{
		if (null == target)
		{
			return false;
		}
		// The vector runs from the target to the bot, so a target straight ahead gives 180° and
		// one to the side gives 90°. Anything under 100° is rejected, leaving an 80° half-cone in
		// front.
		if (Vector3.Angle(transform.forward, transform.position - target.transform.position) < 100f)
		{
			return false;
		}
		Vector3 headPos = myPawn.GetHeadPostion();
        FController targetController = target.GetComponent<FController>();
		if (targetController != null)
		{
			FPawn targetPawn = targetController.MyPawn;
			if (targetPawn != null)
            {
				Vector3 targetPos = targetPawn.GetHeadPostion();
				// Visible only if nothing on HitPVPSenceLayers lies between the two head
				// positions.
				return !Physics.Linecast(headPos, targetPos, HitPVPSenceLayers);
			}
		}
		return false;
	}

	public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
		// Zero damage skips the base handling but still pulls the bot into battle.
		if (damage != 0)
        {
			base.OnTakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
		}

		// Only the first hit outside battle sets the target. Later hits do not retarget, and a
		// null instigator leaves curAttackTarget unchanged before SetEnemy.
		if (CurStatus != Status.InBattle)
        {
			CurStatus = Status.InBattle;
            if (instigatedBy && instigatedBy.controller)
            {
				curAttackTarget = instigatedBy.controller.gameObject;
			}
			
			SetEnemy(curAttackTarget);
		}
	}

    /// <summary>
    /// 新动作移动相关:通过移动方向与角色方向的差,求新动作方向
    /// </summary>
	public void GetAnimateMoveVec(Vector3 movedir,out int movex,out int movez)
	{
		movex	=	0;
		movez	=	0;
		// Direction vectors shorter than 0.1 leave both outputs at zero.
		if(movedir.magnitude < 0.1f)
		{
			return;
		}

		Vector3	forward	=	this.myPawn.transform.forward;
		Vector3	angleY	=	Vector3.Cross(forward,movedir);
		float	angle	=	Vector3.Angle(movedir,forward);
		// Cross with forward dotted against up is positive when movedir lies to the right, so
		// flagd marks left-hand or exactly aligned directions.
		bool	flagd	=	(Vector3.Dot(angleY,this.myPawn.transform.up)>0)?false:true;

		// Snaps the angle to 45° steps with boundaries at 22.5°, 67.5° and so on. For 30°: 300/225
		// = 1, (1+1)/2 = 1, giving 45. For 20°: 200/225 = 0, (0+1)/2 = 0, giving 0.
		int angleRound	=	((Mathf.RoundToInt(angle*10.0f)/225)+1)/2*45;
		if(flagd)
		{
			angleRound *= -1;
		}

		switch(angleRound)
		{
			case	0:			//向前移
			movex	=	0;
			movez	=	1;
			break;

			case	45:			//右前
			movex	=	1;
			movez	=	1;
			break;

			case	90:			//向右移动
			movex	=	1;
			movez	=	0;
			break;

			case	135:		//右后
			movex	=	1;
			movez	=	-1;
			break;

			case	-45:		//左前
			movex	=	-1;
			movez	=	1;
			break;

			case	-90:		//向左移动
			movex	=	-1;
			movez	=	0;
			break;

			case	-135:		//左后
			movex	=	-1;
			movez	=	-1;
			break;

			case	180:
			case	-180:		//向后移动
			movex	=	0;
			movez	=	-1;
			break;

			default:
			break;
		}
	}

	/// <summary>
	/// GetWeaponInstId fills weaponKeyIndex through ref before the reload message is sent.
	/// </summary>
	public override void NotifyStartReload(FWeapon weapon)
	{
		myAnimator.SetBool("bReload", true);

		if(actionSender != null)
		{
			int weaponKeyIndex = 0;
			int targetSkillID = GetWeaponInstId(ref weaponKeyIndex);
			actionSender.SendReloadWeapon(weaponKeyIndex, targetSkillID, false);
		}
	}

	/// <summary>
	/// Results of a one-time loadout scan, kept for every later call.
	/// </summary>
	private bool _hasCheckedWeapon = false;
	private bool _hasSpinaer = false;
	private int _notSkillWeaponCount = 0;
	private bool _onlySpinaer = true;
	/// <summary>
	/// Reports whether the current weapon suits the situation. A loadout where every non-skill gun
	/// has weaponType 2 always passes, and otherwise the choice depends on target presence and
	/// distance.
	/// </summary>
	public override bool IsEquipedRightWeapon()
    {
        if (null == myWeaponManager)
        {
            return false;
        }
        // Snapshot of the cached flag; the scan below can lower it on the first call.
        bool result = _onlySpinaer;
        if (!_hasCheckedWeapon)
		{
			_hasCheckedWeapon = true;
			if(null == myWeaponManager.guns)
			{
				return false;
			}
			foreach (var item in myWeaponManager.guns)
			{
				if (null != item)
				{
					if (null == item.gun)
					{
						FFileLogger.LogError(string.Format("FFreeMoveAIController::IsEquipedRightWeapon\tnull == gun.gun, gun.name:{0}, bSkillWeapon:{1}", item.weaponPrefab == null ? "gun.weaponPrefab == null" : item.weaponPrefab.gunName, item.bSkillWeapon));
						continue;
					}

					if (!item.bSkillWeapon)
					{
						_notSkillWeaponCount++;
						if (item.gun.weaponType == 2)
						{
							_hasSpinaer = true;
						}
						else
						{
							result = _onlySpinaer = false;
						}

					}
				}
				else
				{
					FFileLogger.LogError("FFreeMoveAIController::IsEquipedRightWeapon\tnull == gun");
				}
			}
		}

		if (result)
        {
            return result;
        }

		// With a single regular weapon there is nothing to switch to.
		if (_notSkillWeaponCount == 1)
		{
			return true;
		}
        // 在没有发现目标时,依旧在使用大狙的情况下,尝试切换为脉冲枪
        if (null == curAttackTarget)
        {
            // With no target, only a current weapon whose weaponType is not 2 counts as right.
            return null != myWeaponManager.currentWeapon && myWeaponManager.currentWeapon.weaponType != 2;
        }
		// Without any weaponType 2 gun, distance cannot change the choice.
		if (!_hasSpinaer)
		{
			return true;
		}
		// 以上情况概率太低了，所以主要还是看距离切换
		float distance = Vector3.Distance(transform.position, curAttackTarget.transform.position);
		// At or beyond UseSinperDistance the bot wants weaponType 2, and closer it wants anything
		// else. With the default 25 and a target 30 away, holding weaponType 2 returns true and
		// holding another returns false.
		if (distance >= UseSinperDistance)
		{
			if (null != myWeaponManager.currentWeapon && myWeaponManager.currentWeapon.weaponType == 2)
			{
				return true;
			}
		}
		else 
        {
            if (null != myWeaponManager.currentWeapon && myWeaponManager.currentWeapon.weaponType != 2)
			{
				return true;
			}            
		}
		return false;
	}
	
	/// <summary>
	/// Returns true when the bot already has somewhere to go (a TargetArea or an enemy to follow),
	/// or when it picks a random neighbour of CurArea. It returns false when there is no CurArea or
	/// no neighbours.
	/// </summary>
	public bool SeekArea()
    {
        if (null == CurArea)
        {
            return false;
        }
        if (null != TargetArea)
        {
            return true;
        }
        if(IsFollowEnemy)
        {
            return true;
        }
        if (null == CurArea.NearAreas || 0 == CurArea.NearAreas.Length)
        {
            return false;
        }
        // Integer Random.Range excludes the upper bound, so the result indexes NearAreas directly.
        int randNum = UnityEngine.Random.Range(0, CurArea.NearAreas.Length);
        if (randNum < CurArea.NearAreas.Length)
        {
            TargetArea = CurArea.NearAreas[randNum];
            return true;
        }
		else
		{
			FDebug.LogError("randNum = " + randNum + " exceed array length=" + CurArea.NearAreas.Length);
		}
        return false;
    }

	public void OnStartMoveToArea()
	{
		// Clears the waypoint while travelling between areas.
		CurWayPoint = null;
	}

    /// <summary>
    /// Ends follow mode so SeekArea falls back to choosing a neighbour area.
    /// </summary>
    public void OnFollowEnemyEnd() 
     {
        IsFollowEnemy = false;
        FollowEnemyPos =Vector3.zero;
     }

	/// <summary>
	/// Arrival promotes TargetArea to CurArea and frees SeekArea to choose again.
	/// </summary>
	public void OnMoveToAreaEnd(FFreeMoveWayPoint curWayPoint)
	{
		CurWayPoint = curWayPoint;
		CurArea = TargetArea;
		TargetArea = null;
	}

	protected void SetCharactorControllerState(bool state)
	{
		// Null when no CharacterController child was found in Start.
		if (null == charCtrl)
		{
			return;
		}
		charCtrl.enabled = state;
	}

	/// <summary>
	/// Null unless Start ran with the new free-move code enabled.
	/// </summary>
	public override FFreeMoveSender GetFreeMoverSender()
	{
		return this.freeMoveSender;
	}
}
