/*
 * Controls a vehicle that follows a route, fires at the player or lansquenets, uses its skill on a
 * timed schedule and carries bots. MoveToRoute starts an HOTween path tween, and
 * OnPathTweenStepComplete advances it one segment at a time until the last node calls
 * OnMoveReached and StopMove. LateUpdate updates the vehicle and runs CheckAutoUseSkill during the
 * window opened by StartUseSkill. Subclasses plug in IsAutoSkillCanUse and UpdateAutoSkill. Update
 * clamps interpolated moves and pins living bots to their spawn points. When the vehicle dies its
 * bots are killed, and when all its bots die the vehicle kills itself. Game pause and resume
 * events are forwarded to the FVehicle.
 */
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FVehicleController : FController
{
	protected FVehicle myVehicle;

	protected FRoute myRoute;

	/// <summary>
	/// The index of the route node the current tween segment ends at. MoveToRoute sets it to 1.
	/// </summary>
	protected int currentRouteIndex;

	protected FRouteNode currentMoveTarget;

	protected FRouteNode lastMoveTarget;

	protected Vector3 lastMovePosition;

	protected Vector3 currentMovePositon;

	protected bool isMoving;

	protected bool _isPaused;

	protected Quaternion routeRotation;

	protected float rotateAngle;

	protected float desireLeanAngle;

	protected float currentLeanAngle;

	protected Quaternion lastRotation;

	protected FTaskLevel myLevel;

	protected FTLSpawnWaveItem spawnWaveItem;

	protected GameObject _currentEnemy;

	/// <summary>
	/// The enemy priority remembered from the last shooting selection. NotifyStopFire reuses it to
	/// pick the next enemy.
	/// </summary>
	protected EVehicleEnemyPriority AttackSeekEnemyType;

	protected GameObject _skillTarget;

	protected float skillDuration = 5f;

	protected float skillFirstDelay;

	protected float skillIntervalDelay = 5f;

	/// <summary>
	/// A value above 0 marks an active auto-skill window. StartUseSkill sets it and the window's
	/// end sets it back to 0.
	/// </summary>
	protected float skillStartTime;

	protected float skillLastFinishedTime;

	protected bool isInAutoSkillDuration;

	protected Vector3 interpolateStartPos = Vector3.zero;

	protected Vector3 interpolateEndPos = Vector3.zero;

	protected bool isInterpolateMove;

	protected Tweener moveTweener;

	protected bool likeABot;

	/// <summary>
	/// Bots registered through OnSpawnBot. They are killed with the vehicle, and the vehicle
	/// suicides once all of them are dead.
	/// </summary>
	protected List<GameObject> botObjs = new List<GameObject>();

	protected FVehicleSpawnItem vehicleSpawn;

	public bool isPaused
	{
		get
		{
			return this._isPaused;
		}
		set
		{
			this._isPaused = value;
		}
	}

	public GameObject CurrentEnemy
	{
		get
		{
			return this._currentEnemy;
		}
	}

	public GameObject SkillTarget
	{
		get
		{
			return this._skillTarget;
		}
	}

	public bool IsInAutoSkillDuration
	{
		get
		{
			return this.isInAutoSkillDuration;
		}
	}

	protected void StartInterpolateMove(Vector3 startPos, Vector3 endPos)
	{
		this.isInterpolateMove = true;
		this.interpolateStartPos = startPos;
		this.interpolateEndPos = endPos;
	}

	/// <summary>
	/// Clamps each axis of the position to the box spanned by the two end points. For example,
	/// start (0,0,0), end (10,2,0) and position (12,-1,3) give (10,0,0). It runs only while moving,
	/// not paused, and between StartInterpolateMove and EndInterpolateMove.
	/// </summary>
	protected void UpdateInterpolateMove()
	{
		if (this.isMoving && !this.isPaused && this.isInterpolateMove)
		{
			float minValue = Mathf.Min(this.interpolateStartPos.x, this.interpolateEndPos.x);
			float maxValue = Mathf.Max(this.interpolateStartPos.x, this.interpolateEndPos.x);
			float x = Mathf.Clamp(base.transform.position.x, minValue, maxValue);
			minValue = Mathf.Min(this.interpolateStartPos.y, this.interpolateEndPos.y);
			maxValue = Mathf.Max(this.interpolateStartPos.y, this.interpolateEndPos.y);
			float y = Mathf.Clamp(base.transform.position.y, minValue, maxValue);
			minValue = Mathf.Min(this.interpolateStartPos.z, this.interpolateEndPos.z);
			maxValue = Mathf.Max(this.interpolateStartPos.z, this.interpolateEndPos.z);
			float z = Mathf.Clamp(base.transform.position.z, minValue, maxValue);
			base.transform.position = new Vector3(x, y, z);
		}
	}

	protected void EndInterpolateMove()
	{
		this.isInterpolateMove = false;
	}

	public FTaskLevel MyLevel
	{
		get
		{
			return this.myLevel;
		}
		set
		{
			this.myLevel = value;
		}
	}

	public FTLSpawnWaveItem SpawnWaveItem
	{
		get
		{
			return this.spawnWaveItem;
		}
		set
		{
			this.spawnWaveItem = value;
		}
	}

	public FVehicleSpawnItem VehicleSpawn
	{
		get
		{
			return this.vehicleSpawn;
		}
		set
		{
			this.vehicleSpawn = value;
		}
	}

	public bool LikeABot
	{
		get
		{
			return this.likeABot;
		}
		set
		{
			this.likeABot = value;
		}
	}

	public float MoveSpeed
	{
		get
		{
			return this.myVehicle.moveSpeed;
		}
	}

	public void OnSpawnBot(GameObject botObj)
	{
		this.botObjs.Add(botObj);
	}

	public override void AttachEvent()
	{
		base.AttachEvent();
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, LogicCoreEventDefs.Game_Pause_Event);
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, LogicCoreEventDefs.Game_Resume_Event);
	}

	public override void DetachEvent()
	{
		base.DetachEvent();
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LogicCoreEventDefs.Game_Pause_Event);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LogicCoreEventDefs.Game_Resume_Event);
	}

	/// <summary>
	/// Pause and resume are passed to the vehicle, and every event, including these two, still goes
	/// on to the base handler.
	/// </summary>
	public override bool OnFireEvent(uint key, object param1, object param2)
	{
		if (key != LogicCoreEventDefs.Game_Pause_Event)
		{
			if (key == LogicCoreEventDefs.Game_Resume_Event)
			{
				if (this.myVehicle != null)
				{
					this.myVehicle.OnGameResume();
				}
			}
		}
		else if (this.myVehicle != null)
		{
			this.myVehicle.OnGamePause();
		}
		return base.OnFireEvent(key, param1, param2);
	}

	public override void Awake()
	{
		base.Awake();
		// The engine starts off stopped. MoveToRoute or ResumeMove starts it.
		this.myVehicle = base.GetComponentInChildren<FVehicle>();
		if (this.myVehicle != null)
		{
			this.myVehicle.StopEngine();
		}
	}

	public override void Start()
	{
		base.Start();
		this.myHUD = FPlayerController.Instance.myHUD;
	}

	/// <summary>
	/// Outside PVP mode this reuses an existing FLevelActionSender or adds one. In PVP mode it
	/// leaves actionSender unassigned.
	/// </summary>
	protected override void InitControllerActionSender()
	{
		if (!FGlobalMiscData.Instance.IsPVPMode())
		{
			this.actionSender = base.GetComponent<FLevelActionSender>();
			if (this.actionSender == null)
			{
				this.actionSender = base.gameObject.AddComponent<FLevelActionSender>();
			}
		}
	}

	protected override void LateUpdate()
	{
		if (this.myVehicle != null)
		{
			this.myVehicle.UpdateVehicle();
			// Skill checks begin only after skillFirstDelay seconds have passed since
			// StartUseSkill.
			if (this.skillStartTime > 0f && Time.time > this.skillStartTime + this.skillFirstDelay)
			{
				this.CheckAutoUseSkill();
			}
		}
	}

	/// <summary>
	/// For example, StartUseSkill(10, 2, 3) at t=100 allows a first attempt after t=102, because
	/// skillLastFinishedTime is 0. A skill that finishes at t=104 blocks the next one until after
	/// t=107. At t=110 the window ends and the target and timers are reset. The target is picked
	/// only when none is set, and it is cleared after each successful use.
	/// </summary>
	protected void CheckAutoUseSkill()
	{
		if (this.skillStartTime > 0f)
		{
			if (Time.time - this.skillStartTime < this.skillDuration)
			{
				if (Time.time - this.skillLastFinishedTime > this.skillIntervalDelay && this.IsAutoSkillCanUse())
				{
					if (this._skillTarget == null)
					{
						this.SelectSkillTarget();
					}
					if (this._skillTarget != null && this.UpdateAutoSkill())
					{
						this.skillLastFinishedTime = Time.time;
						this._skillTarget = null;
					}
				}
			}
			else
			{
				this._skillTarget = null;
				this.skillStartTime = 0f;
				this.skillLastFinishedTime = 0f;
			}
		}
	}

	/// <summary>
	/// A player standing in a bunker is replaced by that bunker as the skill target. It returns
	/// false and leaves the target unchanged when there is no current enemy.
	/// </summary>
	protected bool SelectSkillTarget()
	{
		if (this._currentEnemy != null)
		{
			FPlayerController instance = FPlayerController.Instance;
			if (this._currentEnemy == instance.gameObject && instance.CurBunker != null)
			{
				this._skillTarget = instance.CurBunker.gameObject;
			}
			else
			{
				this._skillTarget = this._currentEnemy;
			}
			return true;
		}
		return false;
	}

	protected virtual bool IsAutoSkillCanUse()
	{
		return false;
	}

	protected virtual bool UpdateAutoSkill()
	{
		return false;
	}

	public int GetMaxPassengerCount()
	{
		if (this.myVehicle != null)
		{
			return this.myVehicle.MaxPassengerNum;
		}
		return 0;
	}

	public virtual bool PassengerEnter(FController target)
	{
		return this.myVehicle != null && this.myVehicle.PassengerEnter(target);
	}

	public virtual void AllPassengerLeave()
	{
		if (this.myVehicle != null)
		{
			this.myVehicle.AllPassengerLeave();
		}
	}

	public virtual void SetCurrentRoute(FRoute route)
	{
		this.myRoute = route;
	}

	/// <summary>
	/// Places the vehicle at the first waypoint with that node's rotation. When a second waypoint
	/// exists, it then turns the vehicle to face it.
	/// </summary>
	public virtual void TranslateToRouteStartPos()
	{
		if (this.myRoute != null && this.myRoute.waypoints.Length > 0)
		{
			FRouteNode startNode = this.myRoute.waypoints[0].GetComponent<FRouteNode>();
			if (startNode != null)
			{
				base.transform.position = startNode.GetPosition();
				base.transform.rotation = startNode.GetRotation();
			}
			if (this.myRoute.waypoints.Length > 1)
			{
				FRouteNode nextNode = this.myRoute.waypoints[1].GetComponent<FRouteNode>();
				if (nextNode != null && startNode != null)
				{
					base.transform.rotation = Quaternion.LookRotation(nextNode.GetPosition() - startNode.GetPosition());
				}
			}
		}
	}

	/// <summary>
	/// Builds one curved, speed-based path tween through all route positions that orients the
	/// vehicle to the path. It is not auto-killed, so UsePartialPath can restrict it to one segment
	/// at a time.
	/// </summary>
	public virtual void MoveToRoute()
	{
		if (this.myRoute != null)
		{
			this.currentRouteIndex = -1;
			this.currentMoveTarget = null;
			this.lastMoveTarget = null;
			this.myVehicle.StartEngine();
			this.isPaused = false;
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop("position", new PlugVector3Path(this.myRoute.GetPathPositions(), PathType.Curved).OrientToPath());
			tweenParms.OnStepComplete(new TweenDelegate.TweenCallback(this.OnPathTweenStepComplete));
			tweenParms.SpeedBased(true);
			tweenParms.AutoKill(false);
			this.moveTweener = HOTween.To(base.transform, this.myVehicle.moveSpeed, tweenParms);
			if (this.moveTweener != null && this.myRoute.Length >= 1)
			{
				// Both assignments run before the call, so the tween covers segment 0 to 1 and
				// currentRouteIndex ends as 1.
				this.moveTweener.UsePartialPath(this.currentRouteIndex = 1 - 1, this.currentRouteIndex = 1);
			}
			FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.VEHICLE_ENTERSCENE_START, null, null);
		}
	}

	/// <summary>
	/// For a route of Length 3, the first completion reports node 1 and moves on to segment 1 to 2.
	/// The next completion reports node 2 and, since 2 is not below 2, calls OnMoveReached and
	/// StopMove. While paused, a node is reported but not advanced past, and ResumeMove advances it
	/// instead.
	/// </summary>
	private void OnPathTweenStepComplete()
	{
		this.myRoute.OnReachedPathNode(base.gameObject, this.currentRouteIndex);
		if (!this.isPaused)
		{
			if (this.currentRouteIndex < this.myRoute.Length - 1)
			{
				// Arguments are evaluated left to right, so the segment runs from the old index to
				// the incremented index.
				this.moveTweener.UsePartialPath(this.currentRouteIndex, this.currentRouteIndex = this.currentRouteIndex + 1);
			}
			else
			{
				this.OnMoveReached();
				this.StopMove();
			}
		}
	}

	public virtual void PauseMove()
	{
		this.myVehicle.StopEngine();
		this.isPaused = true;
		this.myVehicle.currentSpeed = 0f;
		if (this.moveTweener != null)
		{
			this.moveTweener.Pause();
		}
	}

	/// <summary>
	/// A dead vehicle just stops. Otherwise it starts the next segment from currentRouteIndex, or
	/// finishes the route if the last node is already reached.
	/// </summary>
	public virtual void ResumeMove()
	{
		if (this.myVehicle.isDead)
		{
			this.StopMove();
		}
		else if (this.currentRouteIndex < this.myRoute.Length - 1)
		{
			this.isPaused = false;
			this.myVehicle.StartEngine();
			this.moveTweener.UsePartialPath(this.currentRouteIndex, this.currentRouteIndex = this.currentRouteIndex + 1);
		}
		else
		{
			this.OnMoveReached();
			this.StopMove();
		}
	}

	protected void StopMove()
	{
		this.myVehicle.StopEngine();
		this.currentMoveTarget = null;
		this.lastMoveTarget = null;
		this.lastMovePosition = Vector3.zero;
		this.isMoving = false;
		this.isPaused = false;
		this.myVehicle.currentSpeed = 0f;
		// Kills every HOTween tween on this transform, so MoveToRoute has to build a new path
		// afterwards.
		HOTween.Kill(base.transform);
	}

	protected virtual void OnMoveReached()
	{
	}

	public bool IsTargetVisible(GameObject target)
	{
		return true;
	}

	public void ClearEnemy()
	{
		this._currentEnemy = null;
		this.StopFire();
		this.myWeaponManager.currentWeapon.SetWeaponTarget(null);
	}

	/// <summary>
	/// Collects living lansquenets. isShoot sends the choice to _currentEnemy and also records the
	/// priority, otherwise to _skillTarget. In random mode, Range(0, count+1) picks 0 to count: 0
	/// means the player and n means lansquenet n-1, so with 2 alive each of the three is equally
	/// likely. In other modes the player is chosen first, and VEP_Lansquenet overwrites that on
	/// each loop pass, leaving the last living lansquenet.
	/// </summary>
	public void SelectEnemy(EVehicleEnemyPriority priority, bool isShoot)
	{
		List<FAIController> lansquenetList = FPlayerController.Instance.LansqunetMgr.LansquenetList;
		FPlayerController instance = FPlayerController.Instance;
		List<GameObject> aliveLansquenets = new List<GameObject>();
		for (int i = 0; i < lansquenetList.Count; i++)
		{
			FAIController lansquenet = lansquenetList[i];
			if (!lansquenet.MyPawn.isDead)
			{
				aliveLansquenets.Add(lansquenet.gameObject);
			}
		}
		if (priority == EVehicleEnemyPriority.VEP_Random)
		{
			if (isShoot)
			{
				this.AttackSeekEnemyType = EVehicleEnemyPriority.VEP_Random;
			}
			int index = UnityEngine.Random.Range(0, aliveLansquenets.Count + 1);
			if (index == 0)
			{
				if (instance != null)
				{
					if (isShoot)
					{
						this._currentEnemy = instance.gameObject;
					}
					else
					{
						this._skillTarget = instance.gameObject;
					}
				}
			}
			else if (isShoot)
			{
				this._currentEnemy = aliveLansquenets[index - 1];
			}
			else
			{
				this._skillTarget = aliveLansquenets[index - 1];
			}
		}
		else
		{
			if (isShoot)
			{
				this.AttackSeekEnemyType = priority;
			}
			if (instance != null)
			{
				if (isShoot)
				{
					this._currentEnemy = instance.gameObject;
				}
				else
				{
					this._skillTarget = instance.gameObject;
				}
			}
			if (aliveLansquenets.Count > 0 && priority == EVehicleEnemyPriority.VEP_Lansquenet)
			{
				for (int j = 0; j < aliveLansquenets.Count; j++)
				{
					if (isShoot)
					{
						this._currentEnemy = aliveLansquenets[j];
					}
					else
					{
						this._skillTarget = aliveLansquenets[j];
					}
				}
			}
		}
	}

	public override void StartFire()
	{
		if (this.myWeaponManager != null && this.myWeaponManager.currentWeapon != null && !this.isFiring)
		{
			this.myWeaponManager.currentWeapon.SetWeaponTarget(this._currentEnemy);
			this.isFiring = this.myWeaponManager.currentWeapon.StartFire();
		}
	}

	public override void NotifyStartFire(bool bLoopFireAnim)
	{
		if (this.myAnimator != null)
		{
			this.myAnimator.SetBool("bFireLoop", bLoopFireAnim);
			this.myAnimator.SetBool("bFireStat", true);
		}
	}

	public override void NotifyStopFire()
	{
		if (this.myAnimator != null)
		{
			this.myAnimator.SetBool("bFireLoop", false);
			this.myAnimator.SetBool("bFireStat", false);
		}
		// Picks the next enemy with the remembered priority once firing stops.
		this.SelectEnemy(this.AttackSeekEnemyType, true);
	}

	/// <summary>
	/// Stops fire, movement and the skill window before the base death handling. It then kills each
	/// living bot with suicide damage, clears the list and tells the level.
	/// </summary>
	public override void OnDied(GameObject sender)
	{
		this.StopFire();
		this.StopMove();
		this.skillStartTime = 0f;
		base.OnDied(sender);
		for (int i = 0; i < this.botObjs.Count; i++)
		{
			FAIController botController = this.botObjs[i].GetComponent<FAIController>();
			if (botController != null && botController.MyPawn != null && !botController.MyPawn.isDead)
			{
				botController.MyPawn.Died(DamageType.DAMAGETYPE_SUICIDE, false);
			}
		}
		this.botObjs.Clear();
		if (FGameManager.Instance.GameLevel != null)
		{
			FGameManager.Instance.GameLevel.OnVehicleDied(sender);
		}
	}

	public void StartUseSkill(float duration, float firstDelay, float intervalDelay)
	{
		this.skillDuration = duration;
		this.skillFirstDelay = firstDelay;
		this.skillIntervalDelay = intervalDelay;
		this.skillStartTime = Time.time;
		this.skillLastFinishedTime = 0f;
	}

	public virtual void Dodge(int dodgeType)
	{
	}

	protected override void Update()
	{
		base.Update();
		this.UpdateInterpolateMove();
		this.UpdateBot();
	}

	/// <summary>
	/// Each frame, living bots are moved to their spawn points. Their rotation is reset only in the
	/// Hiding, Idle or None states, so other states keep their own facing. With at least one
	/// registered bot and none alive, the vehicle's pawn suicides.
	/// </summary>
	private void UpdateBot()
	{
		if (this.MyPawn.isDead)
		{
			return;
		}
		if (this.botObjs.Count <= 0)
		{
			return;
		}
		bool allBotsDead = true;
		for (int i = 0; i < this.botObjs.Count; i++)
		{
			FAIController botController = this.botObjs[i].GetComponent<FAIController>();
			if (botController != null && botController.MyPawn != null && !botController.MyPawn.isDead)
			{
				allBotsDead = false;
				botController.transform.position = botController.spawnPos.transform.position;
				if (botController.MyState == FAIController.EAIState.AIState_Hiding || botController.MyState == FAIController.EAIState.AIState_Idle || botController.MyState == FAIController.EAIState.AIState_None)
				{
					botController.transform.rotation = botController.spawnPos.transform.rotation;
				}
			}
		}
		if (allBotsDead)
		{
			FVehicleController vehicleController = base.gameObject.GetComponent<FVehicleController>();
			if (vehicleController != null && vehicleController.MyPawn != null)
			{
				vehicleController.MyPawn.Suicide(protocol.SuicideReason.KilledInVehicle);
			}
		}
	}

	public void EnableBotsAI()
	{
		for (int i = 0; i < this.botObjs.Count; i++)
		{
			FAIController botController = this.botObjs[i].GetComponent<FAIController>();
			if (botController != null && botController.MyPawn != null && !botController.MyPawn.isDead)
			{
				botController.EnableAI();
			}
		}
	}

	public void DisableBotsAI()
	{
		for (int i = 0; i < this.botObjs.Count; i++)
		{
			FAIController botController = this.botObjs[i].GetComponent<FAIController>();
			if (botController != null && botController.MyPawn != null && !botController.MyPawn.isDead)
			{
				botController.DisableAI();
			}
		}
	}
}
