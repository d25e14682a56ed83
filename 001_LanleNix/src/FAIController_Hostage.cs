/*
 * Runs a hostage's capture sequence as a per-frame state machine layered over its behaviour tree.
 * OnPauseBehavior disables the tree and enters EnterWayPoint. Update then plays the fall-down
 * motion, turns the hostage toward the player, recruits the first free kidnapper among objects
 * tagged Bot, waits for it to occupy the kidnap attack point, and starts a ten-second
 * round-indicator countdown. If the kidnapper dies, or the duration window runs out before
 * capture, the sequence ends in LeaveWayPoint, which restores the tree and releases the kidnapper.
 * If the countdown finishes first, the kidnapper plays its murder animation and the hostage
 * suicides. The kidnapper reference, its death flag and its swapped animator pose are shared by
 * Update, the death callbacks and KidnapperMoveOn.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using protocol;


public class FAIController_Hostage : FAIController
{
	public enum EHostageState
	{
		EHostageState_None,
		EHostageState_EnterWayPoint,
		EHostageState_UpdateRotateTowards,
		EhostageState_NotifyKidnapper,
		EHostageState_WaitKidnapReachAttackPos,
		EHostageState_WaitTimeOrKidnapperBeKilled,
		EHostageState_LeaveWayPoint,
	}

	public AudioClip helpAudioClip;
	protected AudioSource audioSource;
	protected float audioLength;

	public float duration = 10.0f;

	public float rotationEpsilon = 0.5f;
	public float maxLookAtRotationDelta = 5f;
	public float volumeScale = 1f;

	/// <summary>
	/// None means idle: Update does nothing until OnPauseBehavior moves the hostage to
	/// EnterWayPoint.
	/// </summary>
	protected EHostageState curHostageState = EHostageState.EHostageState_None;
	protected float stageDurationTime;
	protected float stageStartTime;

	/// <summary>
	/// Name of a child object of this hostage, looked up in Start; the recruited kidnapper is sent
	/// to it.
	/// </summary>
	private string kidnapAttackPosName = "KidnapAttackPos";

	/// <summary>
	/// Start of the window that IsTimeOver measures. It is rewritten every frame while in
	/// EnterWayPoint, so the window really begins when the fall-down finishes.
	/// </summary>
	protected float startTime;



	string routeObjectName;
	string attackPosObjectName;
	GameObject routeObject;
	GameObject attackPosObject;

	GameObject kidnapAttackPos;
	GameObject kidnapper;
	FPawn kidnapperPawn;
	GameObject player;
	Quaternion rotation;

	/// <summary>
	/// True whenever no living kidnapper is attached. It starts true, becomes false only when a
	/// kidnapper is recruited, and goes back to true in OnKidnapperDied.
	/// </summary>
	bool isKidnapDied = true;

	/// <summary>
	/// Swap slots for the kidnapper's HidingPosture and ShotType animator values. Before capture
	/// they hold the values to force onto it; after the swap they hold its previous values so
	/// KidnapperMoveOn can restore them. kidnapperPoseApplied says which case holds.
	/// </summary>
	int kidnapperHidingPosture = 5;
	int kidnapperShotType = 5;
	bool kidnapperPoseApplied = false;

	FPlayerRootMotion_HostageFallDown fallDown;
	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();

		if (FPlayerController.Instance != null)
		{
			player = FPlayerController.Instance.gameObject;
		}

		// The fall-down helper is built once here and restarted whenever a capture sequence
		// begins.
		fallDown = new FPlayerRootMotion_HostageFallDown();
		fallDown.Owner = gameObject;
		fallDown.ObjAnimator = myAnimator;
		fallDown.ObjNavMeshAgent = myNavMeshAgent;
		fallDown.OpenRootMotionTime = 0.1f;
		fallDown.PlayAnimTime = 0.8f;
		fallDown.StopAnimTime = 0.2f;
		fallDown.CloseRootMotionTime = 0f;
		fallDown.OnStart();

		// Route and attack point names come from this pawn's soldier table row and go into the
		// behaviour tree's Route and SafePos blackboard variables. A missing route is logged as an
		// error; a missing attack point is only logged.
		tdrStruct.ResSoldierBase theRecord = FTableMgr.Instance.soldierBaseTable.FindRecord(myPawn.npcResId);

		if (theRecord != null)
		{
			routeObjectName = FTableMgr.BytesToString(ref theRecord.szRoute);
			attackPosObjectName = FTableMgr.BytesToString(ref theRecord.szActionAttackPos);

			if (routeObjectName == string.Empty)
			{
				FDebug.LogError("FAIController_Hostage没有配置soldierBase.szRoute");
			}
			else
			{
				routeObject = GameObject.Find(routeObjectName);

				if (routeObject != null)
				{
					SharedGameObject targetPosition = curBt.GetVariable("Route") as SharedGameObject;

					if (targetPosition != null)
					{
						targetPosition.Value = routeObject;
					}
					else
					{
						FDebug.LogError("FAIController_Hostage黑板变量Route为空!");
					}
				}
				else
				{
					FDebug.LogError("FAIController_Hostage没有配置Route!");
				}
			}

			if (attackPosObjectName == string.Empty)
			{
				FDebug.Log("FAIController_Hostage没有配置soldierBase.szActionAttackPos");
			}
			else
			{
				attackPosObject = GameObject.Find(attackPosObjectName);

				if (attackPosObject != null)
				{
					SharedGameObject safePos = curBt.GetVariable("SafePos") as SharedGameObject;

					if (safePos != null)
					{
						safePos.Value = attackPosObject;
					}
					else
					{
						FDebug.LogError("FAIController_Hostage黑板变量SafeAttackPos为空!");
					}
				}
				else
				{
					FDebug.LogError("FAIController_Hostage没有配置SafeAttackPos!");
				}
			}
		}

		// The capture states call GetComponent on kidnapAttackPos, so this child is required once
		// a sequence starts.
		Transform kidnapAttackPosTransform = transform.FindChild(kidnapAttackPosName);
		kidnapAttackPos = kidnapAttackPosTransform != null ? kidnapAttackPosTransform.gameObject : null;

		if (kidnapAttackPos == null)
		{
			FDebug.LogError("FAIController_Hostage没找到绑架点<" + kidnapAttackPosName + ">");
		}

		audioSource = GetComponent<AudioSource>();

		if (audioSource == null)
		{
			FDebug.LogError("FAIController_Hostage没有配置AudioSource组件!");
		}
	}
	
	/// <summary>
	/// Example: the fall-down finishes at t=20 with duration 10, so the states that check this give
	/// up after t=30. WaitTimeOrKidnapperBeKilled does not check it.
	/// </summary>
	private bool IsTimeOver()
	{
		if (Time.time - startTime > duration)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Turns at most maxLookAtRotationDelta degrees per call and returns true once within
	/// rotationEpsilon. For example, 90 degrees off at 5 per frame takes 18 frames of turning
	/// before a check returns true.
	/// </summary>
	private bool UpdateRotateTowards()
	{
		float a = Quaternion.Angle(transform.rotation, rotation);
		if(a < rotationEpsilon)
		{
			return true;
		}

		transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, maxLookAtRotationDelta);

		return false;
	}

	/// <summary>
	/// Every transition goes through here, so the stage start is stamped with the frame of the
	/// switch.
	/// </summary>
	private void SwitchNextState(EHostageState nextState, float nextStageDuration)
	{
		curHostageState = nextState;
		stageDurationTime = nextStageDuration;
		stageStartTime = Time.time;
	}

	protected override void Update()
	{
		base.Update();

		switch (curHostageState)
		{
			case EHostageState.EHostageState_None:
				break;

			case EHostageState.EHostageState_EnterWayPoint:
				// startTime and Restart run on every frame of this state until OnUpdate reports
				// that the motion is done.
				startTime = Time.time;
				fallDown.Restart();

				if (fallDown.OnUpdate() == true)
				{
					// The facing is fixed once, toward where the player stands when the fall ends;
					// this needs player to have been found in Start.
					rotation = Quaternion.LookRotation(player.transform.position - transform.position);
					SwitchNextState(EHostageState.EHostageState_UpdateRotateTowards, 1.0f);
				}

				break;

			case EHostageState.EHostageState_UpdateRotateTowards:
				if (IsTimeOver() == true)
				{
					SwitchNextState(EHostageState.EHostageState_LeaveWayPoint, 0f);
				}
				else
				{
					if (UpdateRotateTowards() == true)
					{
						// The attack position is cleared before a kidnapper is sent, because
						// WaitKidnapReachAttackPos waits for its ownerPawn to become that
						// kidnapper.
						FAIAttackPosition aiAttackPosition = kidnapAttackPos.GetComponent<FAIAttackPosition>();
						if (aiAttackPosition != null)
						{
							aiAttackPosition.Clear();
						}

						SwitchNextState(EHostageState.EhostageState_NotifyKidnapper, 0f);
					}
				}

				break;
			
			case EHostageState.EhostageState_NotifyKidnapper:
				if (IsTimeOver() == true)
				{
					SwitchNextState(EHostageState.EHostageState_LeaveWayPoint, 0f);
				}
				else
				{
					// Scans every Bot-tagged object each frame and takes the first kidnapper that
					// is not already kidnapping. If none is free, the state repeats on the next
					// frame until the window expires.
					isKidnapDied = true;

					GameObject[] kidnapperGroup = GameObject.FindGameObjectsWithTag("Bot");

					for (int i = 0; i < kidnapperGroup.Length; ++i)
					{
						FAIController aiController = kidnapperGroup[i].GetComponent<FAIController>();

						if (aiController != null)
						{
							if (aiController.MyPawn.pawnType == EPawnType.EPawnType_Kidnapper)
							{
								FAIController_Kidnapper aiKidnapper = aiController as FAIController_Kidnapper;

								if (aiKidnapper != null)
								{
									if (aiKidnapper.IsKidnapping == false)
									{
										kidnapper = kidnapperGroup[i];
										kidnapperPawn = aiKidnapper.MyPawn;

										isKidnapDied = false;
										// If this kidnapper dies, OnKidnapperDied flips
										// isKidnapDied and drops the reference.
										aiKidnapper.onDied += OnKidnapperDied;

										// KidnapAttackPos must be set before ChangeBehavior, which
										// copies it into the kidnap tree's blackboard.
										aiKidnapper.KidnapAttackPos = kidnapAttackPos;
										aiKidnapper.ChangeBehavior(FAIController_Kidnapper.EBehaviorType.EBehaviorType_Kidnap);

										SwitchNextState(EHostageState.EHostageState_WaitKidnapReachAttackPos, 0f);

										break;
									}
								}
							}
						}
					}
				}	

				break;

			case EHostageState.EHostageState_WaitKidnapReachAttackPos:
				if (IsTimeOver() == true)
				{
					SwitchNextState(EHostageState.EHostageState_LeaveWayPoint, 0f);
				}
				else
				{
					if (isKidnapDied == false)
					{
						FAIAttackPosition aiAttackPosition = kidnapAttackPos.GetComponent<FAIAttackPosition>();

						if (aiAttackPosition != null)
						{
							// Capture happens only once the attack position reports this kidnapper
							// as its owner.
							if (aiAttackPosition.ownerPawn == kidnapperPawn)
							{
								FAIController aiController = kidnapper.GetComponent<FAIController>();

								// This swaps rather than overwrites. If the kidnapper had
								// HidingPosture 2 and ShotType 1, it now gets 5 and 5, and the
								// fields keep 2 and 1 for KidnapperMoveOn.
								int hidingPosture = aiController.MyAnimator.GetInteger("HidingPosture");
								int shotType = aiController.MyAnimator.GetInteger("ShotType");

								aiController.MyAnimator.SetInteger("HidingPosture", kidnapperHidingPosture);
								aiController.MyAnimator.SetInteger("ShotType", kidnapperShotType);

								kidnapperHidingPosture = hidingPosture;
								kidnapperShotType = shotType;
								kidnapperPoseApplied = true;

								myAnimator.SetBool("IsCaptured", true);

								// Ten-second countdown; if it finishes before the kidnapper dies,
								// OnDeadTimerFinished carries out the murder.
								StartDeadTimer(10f);

								if (audioSource != null && FGlobalMiscData.IsPlaySound == true)
								{
									audioSource.PlayOneShot(helpAudioClip, volumeScale);
								}

								SwitchNextState(EHostageState.EHostageState_WaitTimeOrKidnapperBeKilled, 0f);
							}
						}
					}
					else
					{
						// The kidnapper died before reaching the point, so the hostage goes back
						// to recruit another one.
						myAnimator.SetBool("IsCaptured", false);
						SwitchNextState(EHostageState.EhostageState_NotifyKidnapper, 0f);	
					}
				}
	
				break;

			case EHostageState.EHostageState_WaitTimeOrKidnapperBeKilled:
				// There is no time-out here. The state is left only through the kidnapper's death,
				// or through OnDeadTimerFinished when the countdown ends.
				if (isKidnapDied == true)
				{
					CancelDeadTimer();
					SwitchNextState(EHostageState.EHostageState_LeaveWayPoint, 0f);
				}

				break;

			case EHostageState.EHostageState_LeaveWayPoint:
				myAnimator.SetBool("BeFall", false);
				myAnimator.SetBool("IsCaptured", false);

				// Restores the behaviour tree paused in OnPauseBehavior, then returns the
				// kidnapper to its default behaviour.
				OnResumeBehavior(null);
				SwitchNextState(EHostageState.EHostageState_None, 0f);

				KidnapperMoveOn();

				break;
		}
	}

	public override bool OnPauseBehavior(GameObject sender)
	{
		if (curBt != null)
		{
			curBt.DisableBehavior(true);
			curBt.enabled = false;

			// Entering EnterWayPoint hands control from the tree to Update's state machine.
			SwitchNextState(EHostageState.EHostageState_EnterWayPoint, 0.8f);
		}
		
		return true;
	}

	public override bool OnResumeBehavior(GameObject sender)
	{
		if (curBt != null)
		{
			curBt.enabled = true;
			curBt.EnableBehavior();
		}

		return true;
	}

	public override bool OnMovePathEnd(GameObject sender)
	{
		myPawn.Rescued();
		return true;
	}

	#region Dead / Timer

	/// <summary>
	/// A hostage killed by an FHostagePawn releases the kidnapper one second later through Invoke
	/// by method name, and returns without base.OnDied or stopping audio. Any other death releases
	/// the kidnapper at once.
	/// </summary>
	public override void OnDied(GameObject sender)
	{
		if (myPawn.Killer is FPlayerPawn)
		{
			ShowDeadCloseUp(FTableMgr.Instance.GetPopMsgStr(214));
		}

		CancelDeadTimer();

		if (myPawn.Killer is FHostagePawn)
		{
			Invoke("KidnapperMoveOn", 1f);
			return;
		}

		KidnapperMoveOn();

		base.OnDied(sender);

		if (audioSource != null)
		{
			audioSource.Stop();
		}
	}

	/// <summary>
	/// The reference is dropped here, so KidnapperMoveOn cannot restore this kidnapper's pose
	/// afterwards. The logged error marks a death notice that arrives when no kidnapper is
	/// attached.
	/// </summary>
	private void OnKidnapperDied(GameObject obj)
	{
		if (isKidnapDied == true)
		{
			FDebug.LogError("FAIController_Hostage OnKidnapperDied this.isKidnapDied already True!!!");
		}

		isKidnapDied = true;
		kidnapper = null;

		kidnapperHidingPosture = 5;
		kidnapperShotType = 5;
		kidnapperPoseApplied = false;
	}

	#region Timer / DeadCallBack

	/// <summary>
	/// Does nothing without an FRoundIndicatorOwner and its indicator; in that case no countdown
	/// runs, so no murder follows.
	/// </summary>
	private void StartDeadTimer(float timerDuration)
	{
		FRoundIndicatorOwner roundIndicatorOwner = transform.GetComponent<FRoundIndicatorOwner>();

		if (roundIndicatorOwner == null)
		{
			return;
		}

		if (roundIndicatorOwner.indicator == null)
		{
			return;
		}

		FRoundIndicator roundIndicator = roundIndicatorOwner.indicator;
		// The handler is added each time a countdown starts.
		roundIndicator.onFinished += OnDeadTimerFinished;
		roundIndicator.bgAlpha = 0.2f;
		roundIndicator.circleColor = Color.red;
		roundIndicator.uiOwnerOffset = new Vector3(0f, 100f, 0f);
		roundIndicator.duration = timerDuration;
		roundIndicator.Begin();
	}

	private void CancelDeadTimer()
	{
		FRoundIndicatorOwner roundIndicatorOwner = transform.GetComponent<FRoundIndicatorOwner>();

		if (roundIndicatorOwner == null)
		{
			return;
		}

		if (roundIndicatorOwner.indicator == null)
		{
			return;
		}

		roundIndicatorOwner.indicator.Cancel();
	}

	private void ShowDeadCloseUp(string tipText)
	{
	}

	/// <summary>
	/// Dereferences kidnapper. The countdown is cancelled in Update after the kidnapper's death and
	/// in OnDied.
	/// </summary>
	private void OnDeadTimerFinished(FRoundIndicator timerIndicator)
	{
		ShowDeadCloseUp(FTableMgr.Instance.GetPopMsgStr(215));

		FAIController aiController = kidnapper.GetComponent<FAIController>();

		aiController.MyAnimator.SetBool("beFighting", false);
		aiController.MyAnimator.SetBool("IsMurdered", true);

		// The hostage's own murder and suicide follow 0.8 s later, invoked by name, so renaming
		// Murdered breaks this call. State None leaves Update idle.
		Invoke("Murdered", 0.8f);

		SwitchNextState(EHostageState.EHostageState_None, 0f);
	}

	private void Murdered()
	{
		myAnimator.SetBool("IsMurdered", true);
		MyPawn.Suicide(SuicideReason.Kidnapped);
	}

	#endregion

	/// <summary>
	/// Restores the swapped pose if it was applied, clears IsMurdered, resets the slots to 5 and
	/// switches the kidnapper back to default behaviour. A second call returns at once because
	/// kidnapper is then null.
	/// </summary>
	private void KidnapperMoveOn()
	{
		if (kidnapper == null)
		{
			return;
		}

		FAIController aiController = kidnapper.GetComponent<FAIController>();
		if (aiController == null || aiController.MyPawn.pawnType != EPawnType.EPawnType_Kidnapper)
		{
			return;
		}

		if (kidnapperPoseApplied)
		{
			aiController.MyAnimator.SetInteger("HidingPosture", kidnapperHidingPosture);
			aiController.MyAnimator.SetInteger("ShotType", kidnapperShotType);
		}
		aiController.MyAnimator.SetBool("IsMurdered", false);

		kidnapperHidingPosture = 5;
		kidnapperShotType = 5;
		kidnapperPoseApplied = false;

		FAIController_Kidnapper aiKidnapper = aiController as FAIController_Kidnapper;
		aiKidnapper.ChangeBehavior(FAIController_Kidnapper.EBehaviorType.EBehaviorType_Default);

		kidnapper = null;
	}

	#endregion

	/// <summary>
	/// Zeroes the listed locomotion and combat animator parameters.
	/// </summary>
	public override void ResetAnimParams()
	{
		myAnimator.SetFloat("MoveSpeed", 0f);
		myAnimator.SetBool("beCrouching", false);
		myAnimator.SetBool("beFighting", false);
		myAnimator.SetBool("beThrowingGrenade", false);
		myAnimator.SetBool("bRocketLauch", false);
		myAnimator.SetInteger("MoveType", 0);
		myAnimator.SetInteger("ShotType", 0);
		myAnimator.SetBool("bReload", false);
		myAnimator.SetBool("isHit", false);
		myAnimator.SetBool("IsHurt", false);
	}
}
