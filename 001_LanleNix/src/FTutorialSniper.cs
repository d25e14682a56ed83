/*
 * Runs a scripted sniper-rifle tutorial as an FTutorialPhase. Update polls a SnipperUsagePhase
 * value that moves from switching to the sniper, through three targets spawned one after another,
 * to a fourth target that starts moving once the player aims at it and may require a crouch-down
 * press. Weapon, fire, aiming, crouch, spawn and death callbacks feed that phase and a smaller
 * tips state, and these choose which finger pointer, bubble tip, top tip and target arrows are
 * shown. Update returns early until the player controller, the task level and the HUD root have
 * all been found, and only then runs ReadyTutorial. The game is paused and scene controls locked
 * for the crouch step, and resume events pause it again. After the last target dies, a dialog
 * offers to leave the tutorial or replay it.
 */
using System;
using UnityEngine;


public class FTutorialSniper : FTutorialPhase
{
	private enum SniperTipsState
	{
		STATE_NONE = 0, 
		STATE_SWITCHWEPON, 
		STATE_AMITARGET, 
		STATE_CLICKFIRE, 
		STATE_CROUCHTDOWN
	}

	private const float mTutorialOverDelay = 2f;

	/// <summary>
	/// Text IDs passed to the bubble tip (ShowPaopao) and the top tips (ShowTips, GetPopMsgStr).
	/// They are IDs to look up, not the strings themselves.
	/// </summary>
	private const int mTipsSwitchWeaponID = 300055;

	private const int mTipsBtnDownID = 300056;

	private const int string_AmiTargetID = 300057;

	private const int string_FireID = 300058;

	private SniperTipsState mCurSniperTipsState;

	/// <summary>
	/// Main tutorial step. PHASE_INVALID together with an INVALID status is what makes Update call
	/// ReadyTutorial.
	/// </summary>
	private SnipperUsagePhase mCurSnipperPhase;

	/// <summary>
	/// Becomes PROCESSING in ReadyTutorial and DONE in EndTutorial. Update's step logic runs only
	/// while it is PROCESSING.
	/// </summary>
	private UsagePhaseStatus mCurPhaseStatus;

	private FGameUICtrl mGameUICtrl;

	/// <summary>
	/// Screen centre in UICamera pixels, set by FirstPawnSniper. The head-distance checks measure
	/// against it, and until it is set it is the origin.
	/// </summary>
	private Vector3 mScreenCenterPos = Vector3.zero;

	private Vector3 mBtnPosOffset;

	private Vector3 mBtnPosOrg;

	private Vector3 mObjOffsetLeft;

	private Vector3 mObjOffsetRight;

	public float mutiKillInterval = 7f;

	/// <summary>
	/// World-space offsets from the target's position where the left and right arrows are drawn:
	/// about 0.24 units to either side and 1.58 units up. They are not rotated with the target.
	/// </summary>
	private Vector3 mTargetOffsetLeft;

	private Vector3 mTargetOffsetRight;

	private FPlayerController mPlayer;

	private GameObject mFirstTarget;

	private GameObject mCurTarget;

	private bool mCurTargetIsDead;

	private bool mFirstTargetIsKilled;

	private bool mTutorialIsOver;

	private bool mAssistantIsShown;

	private float mDeltaTime;

	private int mDeadUnitNum;

	private bool mBtnDownTipsIsShown;

	private bool mShowKillHeadTips;

	private FPawn mPlayerPawn;

	private bool spawnStart;

	private float spawnTime;

	private FTaskLevel mGameLevel;

	/// <summary>
	/// Unit used as the current target. OnUnitSpawn sets it and OnUnitDead clears it, and Update's
	/// arrow and hint updates run only while it is set.
	/// </summary>
	private GameObject mPawnTarget;

	/// <summary>
	/// Arrow markers built once from a prefab in OnUnitSpawn and afterwards only shown or hidden.
	/// The right arrow is the same prefab turned 180 degrees.
	/// </summary>
	private GameObject mTargetArrowLeft;

	private GameObject mTargetArrowRight;

	/// <summary>
	/// Seconds spent in PHASE_END. EndTutorial runs once this passes 1.5.
	/// </summary>
	private float mTutorialEndTime;

	/// <summary>
	/// Attack-position objects found by name in Start or Update. mWayPointB is where the fourth
	/// target is sent.
	/// </summary>
	private GameObject mWayPointA;

	private GameObject mWayPointB;

	/// <summary>
	/// Countdown in seconds, reduced with RealTime.deltaTime. It is set to 2 when one of the first
	/// three targets dies, to delay the next spawn, and to 0.5 before the fourth target starts
	/// moving.
	/// </summary>
	private float mTime;

	/// <summary>
	/// mIsCrountWait and mCrountDownWaitTime delay the crouch hint while the target's head stays
	/// far from the centre. The hint first waits 1 second and then repeats every 5 seconds.
	/// </summary>
	private bool mIsCrountWait;

	private float mCrountDownWaitTime;

	/// <summary>
	/// True once the inside-aiming top tip has been shown. UpdateCrouchDownTipsState uses it to
	/// show that tip once each time the head comes back near the centre.
	/// </summary>
	private bool mIsTipsInnerAiming;

	/// <summary>
	/// True while this tutorial has paused the game. OnFireEvent uses it to pause again when a
	/// resume event arrives.
	/// </summary>
	private bool mIsPauseCurrent;

	/// <summary>
	/// Seconds left on the short input block started by SetFullScreenDisabel(true). Update lifts
	/// the block when this reaches zero.
	/// </summary>
	private float _mFullDisableTime;

	private bool _mFullDisable;

	/// <summary>
	/// Guards OnSkipGunTutorial so that leaving the tutorial runs only once, even if the dialog
	/// callback fires again.
	/// </summary>
	private bool endTutorialBtnClicked;

	/// <summary>
	/// These two flags make ShowAimingTargertTips and ShowClickFireTips return early when their
	/// hint is already up, so the per-frame calls in Update don't re-show it.
	/// </summary>
	private bool mIsCurShowAimTargetTips;

	private bool mIsCurShowClickFireTips;

	public FTutorialSniper()
	{
	}
	/// <summary>
	/// Resets the arrow state and tries to fetch the player, the level and the HUD root. Whichever
	/// of these is not available yet is fetched again by Update.
	/// </summary>
	public override void Start(GameObject gameLevelPrefab, FTutorial tutorial)
	{
		base.Start(gameLevelPrefab, tutorial);
		this.mTargetArrowLeft = null;
		this.mTargetArrowRight = null;
		this.mTargetOffsetLeft = new Vector3(-0.2416008f, 1.57836f, 0f);
		this.mTargetOffsetRight = new Vector3(0.2416008f, 1.57836f, 0f);
		this.mIsPauseCurrent = false;
		// The lookup runs only when no player is cached yet. It stores this phase on the player
		// controller as mTutorialPhase.
		if (this.mPlayer == null)
		{
			this.mPlayer = FPlayerController.Instance;
			if (this.mPlayer)
			{
				this.mPlayerPawn = this.mPlayer.GetComponentInChildren< FPawn >();
				this.mPlayer.mTutorialPhase = this;
			}
		}
		this.mGameLevel = FTaskLevel.Instance;
		if (this.mGameLevel)
		{
			// Registers this phase as a level event listener. OnSkipGunTutorial later clears all
			// of the level's listeners.
			this.mGameLevel.AddEventListener(this);
			GameObject[] attackPositions = GameObject.FindGameObjectsWithTag("AIAttackPosition");
			for (int i = 0; i < attackPositions.Length; i++)
			{
				// Only objects named AIAP_S04 and AIAP_S05 are kept and all other tagged objects
				// are ignored. If a name is missing, its waypoint stays null.
				if (attackPositions[i].name == "AIAP_S04")
				{
					this.mWayPointB = attackPositions[i];
				}
				else
				{
					if (attackPositions[i].name == "AIAP_S05")
					{
						this.mWayPointA = attackPositions[i];
					}
				}
			}
		}
		// The HUD root comes from the player's HUD, so it can only be found once the player has
		// been found.
		if (this.mGameUICtrl == null && this.mPlayer != null && this.mPlayer.myHUD != null)
		{
			this.mGameUICtrl = this.mPlayer.myHUD.obleRoUIRoot;
		}
	}
	/// <summary>
	/// Per-frame driver. It first makes sure the player, the level and the HUD root exist,
	/// returning until they do. It then starts the tutorial once, and while the status is
	/// PROCESSING it advances the phase from timers and the player's aiming state.
	/// </summary>
	public override void Update()
	{
		base.Update();
		if (this.mPlayer == null)
		{
			this.mPlayer = FPlayerController.Instance;
			if (this.mPlayer)
			{
				this.mPlayerPawn = this.mPlayer.GetComponentInChildren< FPawn >();
				this.mPlayer.mTutorialPhase = this;
			}
			else
			{
				return;
			}
		}
		if (this.mGameLevel == null)
		{
			this.mGameLevel = FTaskLevel.Instance;
			if (this.mGameLevel)
			{
				this.mGameLevel.AddEventListener(this);
				GameObject[] attackPositions = GameObject.FindGameObjectsWithTag("AIAttackPosition");
				for (int i = 0; i < attackPositions.Length; i++)
				{
					if (attackPositions[i].name == "AIAP_S04")
					{
						this.mWayPointB = attackPositions[i];
					}
					else
					{
						if (attackPositions[i].name == "AIAP_S05")
						{
							this.mWayPointA = attackPositions[i];
						}
					}
				}
			}
			else
			{
				return;
			}
		}
		if (this.mGameUICtrl == null && this.mPlayer != null)
		{
			if (this.mPlayer.myHUD != null)
			{
				this.mGameUICtrl = this.mPlayer.myHUD.obleRoUIRoot;
			}
			if (this.mGameUICtrl == null)
			{
				return;
			}
		}
		// Runs only once, because ReadyTutorial sets the status to PROCESSING and this condition
		// is false afterwards.
		if (this.mCurSnipperPhase == SnipperUsagePhase.PHASE_INVALID && this.mCurPhaseStatus == UsagePhaseStatus.INVALID)
		{
			this.ReadyTutorial();
			return;
		}
		if (this.mCurPhaseStatus == UsagePhaseStatus.PROCESSING)
		{
			// Lifts the short input block that OnSwitchWeaponFinished sets. With 0.3 seconds at 60
			// frames per second, the block ends after about 18 frames.
			if (this._mFullDisable)
			{
				this._mFullDisableTime -= Time.deltaTime;
				if (this._mFullDisableTime <= 0f)
				{
					this.SetFullScreenDisabel(false);
				}
			}
			// While waiting for the switch to the sniper, these HUD parts are set inactive every
			// frame. Anything that reactivates them during this phase is undone on the next frame.
			if (this.mCurSnipperPhase == SnipperUsagePhase.SWITCH_WEAPON)
			{
				if (this.mGameUICtrl != null)
				{
					if (this.mGameUICtrl.ButtonSnipAiming)
					{
						this.mGameUICtrl.ButtonSnipAiming.gameObject.SetActive(false);
					}
					if (this.mGameUICtrl.ButtonPause)
					{
						this.mGameUICtrl.ButtonPause.gameObject.SetActive(false);
					}
					if (this.mGameUICtrl.PanelPlayerInfo)
					{
						this.mGameUICtrl.PanelPlayerInfo.SetActive(false);
					}
					if (this.mGameUICtrl.TeammateMenu)
					{
						this.mGameUICtrl.TeammateMenu.gameObject.SetActive(false);
					}
					if (this.mGameUICtrl.PanelGameTime)
					{
						this.mGameUICtrl.PanelGameTime.SetActive(false);
					}
				}
			}
			else
			{
				// Arrow and hint updates need a live target. mPawnTarget is null between a death
				// and the next spawn.
				if (this.mPawnTarget != null)
				{
					this.UpdateTargetUIArrow();
					if (this.mCurSnipperPhase == SnipperUsagePhase.USE_CROSSHAIR_SCOPE || this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_SENCOND_TARGET || this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_THIRD_TARGET)
					{
						this.UpdateCrouchDownTipsState();
						if (this.mCurSniperTipsState == SniperTipsState.STATE_AMITARGET)
						{
							// When the player is not aiming but the controller reports a
							// targetPawn, the aim hint is swapped for the tap-fire hint. The next
							// branch swaps back when targetPawn becomes null.
							if (!this.mPlayer.playerAiming && this.mPlayer.targetPawn != null)
							{
								this.HideAimingTargetTips();
								this.ShowClickFireTips();
							}
						}
						else
						{
							if (this.mCurSniperTipsState == SniperTipsState.STATE_CLICKFIRE)
							{
								if (!this.mPlayer.playerAiming && this.mPlayer.targetPawn == null)
								{
									this.HideClickFireTips();
									this.ShowAimingTargertTips();
								}
							}
							else
							{
								if (this.mCurSniperTipsState == SniperTipsState.STATE_CROUCHTDOWN)
								{
									if (!this.mPlayer.playerAiming)
									{
										this.HideCrouchDownBtnArrow();
									}
								}
								else
								{
									if (this.mCurSniperTipsState == SniperTipsState.STATE_NONE && !this.mPlayer.playerAiming && this.mPawnTarget != null)
									{
										this.ShowAimingTargertTips();
									}
								}
							}
						}
					}
				}
				// Each of the first three phases waits for OnUnitDead to set mTime, then requests
				// the next wave when it runs out. An mTime of zero means no countdown, so nothing
				// happens until a kill.
				if (this.mCurSnipperPhase == SnipperUsagePhase.USE_CROSSHAIR_SCOPE)
				{
					if (this.mTime > 0f)
					{
						this.mTime -= RealTime.deltaTime;
						if (this.mTime <= 0f)
						{
							this.SecondPawnSniper();
						}
					}
				}
				else
				{
					if (this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_SENCOND_TARGET)
					{
						if (this.mTime > 0f)
						{
							this.mTime -= RealTime.deltaTime;
							if (this.mTime <= 0f)
							{
								this.ThirdPawnSniper();
							}
						}
					}
					else
					{
						if (this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_THIRD_TARGET)
						{
							if (this.mTime > 0f)
							{
								this.mTime -= RealTime.deltaTime;
								if (this.mTime <= 0f)
								{
									this.FourthPawnSniper();
								}
							}
						}
						else
						{
							// Fourth target: as soon as the player is aiming and has a targetPawn,
							// the scene is locked. After 0.5 seconds the target starts to move.
							if (this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_FOURTH_TARGET)
							{
								if (this.mPlayer.playerAiming)
								{
									FPawn fPawn = this.mPlayer.targetPawn;
									if (fPawn)
									{
										this.LockGameScene();
										this.mTime = 0.5f;
										this.mCurSnipperPhase = SnipperUsagePhase.PHASE_FOURTH_MOVE_WAIT;
									}
								}
								else
								{
									if (this.mCurSniperTipsState == SniperTipsState.STATE_AMITARGET)
									{
										if (!this.mPlayer.playerAiming && this.mPlayer.targetPawn != null)
										{
											this.HideAimingTargetTips();
											this.ShowClickFireTips();
										}
									}
									else
									{
										if (this.mCurSniperTipsState == SniperTipsState.STATE_CLICKFIRE)
										{
											if (!this.mPlayer.playerAiming && this.mPlayer.targetPawn == null)
											{
												this.HideClickFireTips();
												this.ShowAimingTargertTips();
											}
										}
										else
										{
											if (this.mCurSniperTipsState == SniperTipsState.STATE_NONE && !this.mPlayer.playerAiming && this.mPawnTarget != null)
											{
												this.ShowAimingTargertTips();
											}
										}
									}
								}
							}
							else
							{
								if (this.mCurSnipperPhase == SnipperUsagePhase.PHASE_FOURTH_MOVE_WAIT)
								{
									if (this.mTime > 0f)
									{
										this.mTime -= RealTime.deltaTime;
										if (this.mTime <= 0f)
										{
											// Sends the target towards mWayPointB. The two numbers
											// are passed straight to StartMoveTargetPawn.
											FTargetController targetController = this.mPawnTarget.GetComponent< FTargetController >();
											if (targetController != null)
											{
												targetController.StartMoveTargetPawn(this.mWayPointB, 3.5f, 3f);
											}
											this.mCurSnipperPhase = SnipperUsagePhase.USE_CORUNTDOWN;
											// If the player has already left aiming, the crouch
											// step is skipped and play resumes directly in
											// PHASE_MOVE_AMING.
											if (!this.mPlayer.playerAiming)
											{
												this.HideCrouchDownBtnArrow();
												this.UnLockGameScene();
												FGameRoot.ResumeGame(0);
												this.mIsPauseCurrent = false;
												this.mCurSnipperPhase = SnipperUsagePhase.PHASE_MOVE_AMING;
											}
										}
									}
								}
								else
								{
									// While aiming, the crouch prompt appears only when the head
									// point is more than 1.1 screen heights from the centre
									// (pixelHeight/2*2.2), which is 792 pixels on a 720-pixel
									// screen. The game then stays paused until OnCrouchDown.
									if (this.mCurSnipperPhase == SnipperUsagePhase.USE_CORUNTDOWN)
									{
										if (this.mPlayer.playerAiming)
										{
											Vector3 headScreenPos = Camera.main.WorldToScreenPoint(this.mPawnTarget.transform.position + this.mPawnTarget.transform.up * 1.2f);
											headScreenPos.z = 0f;
											float distanceFromCentre = Vector3.Distance(this.mScreenCenterPos, headScreenPos);
											if (UICamera.mainCamera != null && distanceFromCentre > UICamera.mainCamera.pixelHeight / 2f * 2.2f)
											{
												if (this.mUIFingerClick != null)
												{
													this.mUIFingerClick.Hide();
												}
												if (this.mGameUICtrl)
												{
													// LockGameScene disabled the crouch button. It is
													// re-enabled on its own here so it is the one
													// control the player can use while the game is
													// paused.
													this.mGameUICtrl.ButtonCrouchDown.isEnabled = true;
												}
												this.ShowCrouchDownBtnArrow();
												FGameRoot.PauseGame(0);
												this.mIsPauseCurrent = true;
												if (this.mTopTips)
												{
													this.mTopTips.CloseTips();
												}
												this.mCurSnipperPhase = SnipperUsagePhase.USE_CORUNTDOWN_WAITING;
											}
										}
										else
										{
											// Leaving aiming here unlocks the controls and moves
											// to USE_CORUNTDOWN_WAITING without pausing the game.
											this.HideCrouchDownBtnArrow();
											this.UnLockGameScene();
											this.mCurSnipperPhase = SnipperUsagePhase.USE_CORUNTDOWN_WAITING;
										}
									}
									else
									{
										// After the crouch step, only the aim hint is toggled: it
										// is shown when the player is not aiming and a target
										// exists, and hidden otherwise. This happens only while no
										// other hint state is active.
										if (this.mCurSnipperPhase == SnipperUsagePhase.PHASE_MOVE_AMING)
										{
											this.UpdateCrouchDownTipsState();
											if (this.mCurSniperTipsState == SniperTipsState.STATE_NONE)
											{
												if (!this.mPlayer.playerAiming && this.mPawnTarget != null)
												{
													this.ShowAimingTargertTips();
												}
												else
												{
													this.HideAimingTargetTips();
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Checked after the phase branch, so a PHASE_END set by OnUnitDead starts counting on
			// the next frame. After 1.5 seconds, EndTutorial sets DONE, which stops this block
			// from running again.
			if (this.mCurSnipperPhase == SnipperUsagePhase.PHASE_END)
			{
				this.mTutorialEndTime += Time.deltaTime;
				if (this.mTutorialEndTime > 1.5f)
				{
					this.EndTutorial();
				}
			}
		}
	}
	/// <summary>
	/// One-time setup. It marks the status PROCESSING first, hides HUD parts, creates any missing
	/// tip widgets and hides them all, clears the input block, then starts the first step.
	/// </summary>
	private void ReadyTutorial()
	{
		this.mCurPhaseStatus = UsagePhaseStatus.PROCESSING;
		if (this.mGameUICtrl != null)
		{
			if (this.mGameUICtrl.ButtonSnipAiming)
			{
				this.mGameUICtrl.ButtonSnipAiming.gameObject.SetActive(false);
			}
			if (this.mGameUICtrl.ButtonPause)
			{
				this.mGameUICtrl.ButtonPause.gameObject.SetActive(false);
			}
			if (this.mGameUICtrl.PanelWeaponInfo)
			{
				this.mGameUICtrl.PanelWeaponInfo.SetActive(false);
			}
			if (this.mGameUICtrl.PanelPlayerInfo)
			{
				this.mGameUICtrl.PanelPlayerInfo.SetActive(false);
			}
			if (this.mGameUICtrl.TeammateMenu)
			{
				this.mGameUICtrl.TeammateMenu.gameObject.SetActive(false);
			}
			if (this.mGameUICtrl.PanelGameTime)
			{
				this.mGameUICtrl.PanelGameTime.SetActive(false);
			}
		}
		if (this.mTopTips == null)
		{
			this.CreateTutorialTopTips();
		}
		if (this.mTopTips)
		{
			// Moves the top tips, and below the bubble tip, 100 units down from their current
			// place. ReadyTutorial runs once per instance, so each shift is applied once.
			this.mTopTips.transform.localPosition += new Vector3(0f, -100f, 0f);
			this.mTopTips.CloseTips();
		}
		if (this.mMaskPanel == null)
		{
			// These create calls use mGameUICtrl, which Update has already confirmed is set before
			// calling ReadyTutorial.
			this.CreateMaskPanel(this.mGameUICtrl.gameObject);
		}
		if (this.mMaskPanel)
		{
			this.mMaskPanel.HidePanel();
		}
		if (this.mUIFingerClick == null)
		{
			this.CreateUIFingerClick(this.mGameUICtrl.gameObject);
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Hide();
		}
		if (this.mUIPaopaoTips == null)
		{
			this.CreatePaopaoTips();
		}
		if (this.mUIPaopaoTips)
		{
			this.mUIPaopaoTips.transform.localPosition += new Vector3(0f, -100f, 0f);
			this.mUIPaopaoTips.HidePaopao();
		}
		if (this.mAssisterDialog == null)
		{
			this.CreateTutorialDialog(this.mGameUICtrl.gameObject, true);
		}
		if (this.mAssisterDialog)
		{
			this.mAssisterDialog.CloseDialog();
		}
		this.SetFullScreenDisabel(false);
		this.StartTutorial();
	}
	/// <summary>
	/// First step: shows and highlights the weapon panel with a mask cut-out, a finger pointer and
	/// a bubble tip, then enters SWITCH_WEAPON. If highlighting fails, the method returns and the
	/// phase is not changed.
	/// </summary>
	private void StartTutorial()
	{
		this.mGameUICtrl.PanelWeaponInfo.gameObject.SetActive(true);
		if (!this.HighlightUIWidget(this.mGameUICtrl.PanelWeaponInfo.transform))
		{
			return;
		}
		Vector3 localPosition = this.mGameUICtrl.PanelWeaponInfo.transform.localPosition;
		if (this.mMaskPanel)
		{
			// The mask values are the panel's local position offset by -140 and +180 in x and by
			// +60 and -110 in y. For a panel at (400, -250), that gives x from 260 to 580 and y
			// from -190 to -360.
			this.mMaskPanel.SetMaskRect(localPosition.x - 140f, localPosition.y + 60f, localPosition.x + 180f, localPosition.y - 110f, 0f, 0f);
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Show(this.mGameUICtrl.PanelWeaponInfo.gameObject);
		}
		if (this.mUIPaopaoTips)
		{
			this.mUIPaopaoTips.ShowPaopao(mTipsSwitchWeaponID, FUITutorialPaopao.Pivot.TopRight, new Vector3(localPosition.x - 70f, localPosition.y - 30f, 0f));
		}
		this.mCurSnipperPhase = SnipperUsagePhase.SWITCH_WEAPON;
	}
	/// <summary>
	/// Clears the pause flag before the base cleanup, so a later resume event does not pause the
	/// game again.
	/// </summary>
	public override void OnDestroy()
	{
		this.mIsPauseCurrent = false;
		base.OnDestroy();
	}
	/// <summary>
	/// Listens for the two resume events that OnFireEvent handles. DetachEvent removes the same
	/// two.
	/// </summary>
	public override void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, TutorialEventDefs.Tutorial_LevelSetting_ResumeGame);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, LogicCoreEventDefs.APPLICATION_RESUME);
		base.AttachEvent();
	}
	public override void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, TutorialEventDefs.Tutorial_LevelSetting_ResumeGame);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LogicCoreEventDefs.APPLICATION_RESUME);
		base.DetachEvent();
	}
	/// <summary>
	/// A resume by the application or by the level-settings menu can unpause the game. If this
	/// tutorial has the game paused for its crouch step, it pauses it again, then passes the event
	/// to the base class.
	/// </summary>
	public override bool OnFireEvent(uint key, object param1, object param2)
	{
		switch (key)
		{
		case LogicCoreEventDefs.APPLICATION_RESUME:
		case TutorialEventDefs.Tutorial_LevelSetting_ResumeGame:
			if (this.mIsPauseCurrent)
			{
				FGameRoot.PauseGame(0);
			}
			break;
		}
		return base.OnFireEvent(key, param1, param2);
	}
	/// <summary>
	/// Called once the sniper is in hand. It removes the weapon-panel highlight, requests the first
	/// target, shows the combat buttons, records the screen centre used by the distance checks, and
	/// enters USE_CROSSHAIR_SCOPE.
	/// </summary>
	private void FirstPawnSniper()
	{
		this.RestoreUIWidget();
		if (this.mMaskPanel)
		{
			this.mMaskPanel.HidePanel();
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Hide();
		}
		if (this.mUIPaopaoTips)
		{
			this.mUIPaopaoTips.HidePaopao();
		}
		this.GenerateTargetPawn();
		this.mGameUICtrl.ButtonFire.gameObject.SetActive(true);
		this.mGameUICtrl.ButtonCrouchDown.gameObject.SetActive(true);
		this.mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(true);
		if (UICamera.mainCamera != null)
		{
			this.mScreenCenterPos = new Vector3(UICamera.mainCamera.pixelWidth / 2f, UICamera.mainCamera.pixelHeight / 2f, 0f);
		}
		this.mCurSnipperPhase = SnipperUsagePhase.USE_CROSSHAIR_SCOPE;
	}
	/// <summary>
	/// The second to fourth steps each request one more wave and set the matching phase. The phase
	/// that OnUnitDead sees decides what the next kill does.
	/// </summary>
	private void SecondPawnSniper()
	{
		this.GenerateTargetPawn();
		this.mCurSnipperPhase = SnipperUsagePhase.SHOOT_SENCOND_TARGET;
	}
	private void ThirdPawnSniper()
	{
		this.GenerateTargetPawn();
		this.mCurSnipperPhase = SnipperUsagePhase.SHOOT_THIRD_TARGET;
	}
	/// <summary>
	/// The phase is set before the spawn request, so if the spawn event arrives during the request
	/// it already sees SHOOT_FOURTH_TARGET and schedules the aim hint.
	/// </summary>
	private void FourthPawnSniper()
	{
		this.mCurSnipperPhase = SnipperUsagePhase.SHOOT_FOURTH_TARGET;
		this.GenerateTargetPawn();
	}
	/// <summary>
	/// Hides the combat HUD and every tip, opens the assistant dialog and marks the status DONE,
	/// which stops Update's processing.
	/// </summary>
	private void EndTutorial()
	{
		this.mGameUICtrl.ButtonFire.gameObject.SetActive(false);
		this.mGameUICtrl.PanelWeaponInfo.gameObject.SetActive(false);
		this.mGameUICtrl.ButtonCrouchDown.gameObject.SetActive(false);
		this.mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(false);
		if (this.mTopTips)
		{
			this.mTopTips.CloseTips();
		}
		if (this.mMaskPanel)
		{
			this.mMaskPanel.HidePanel();
		}
		if (this.mUIPaopaoTips)
		{
			this.mUIPaopaoTips.HidePaopao();
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Hide();
		}
		this.ShowAssistantTips();
		this.mCurPhaseStatus = UsagePhaseStatus.DONE;
	}
	/// <summary>
	/// Replays the tutorial: it sets fixed chapter and level IDs on the progress info and re-enters
	/// the game through EnterGameInner(true).
	/// </summary>
	private void RestartTutorial()
	{
		FGlobalMiscData.ProgressInfo.CurChapterID = 1000;
		FGlobalMiscData.ProgressInfo.CurLevelID = 1000003;
		FGlobalMiscData.Instance.EnterGameInner(true);
	}
	/// <summary>
	/// Turns the BoxColliders of the fire and switch-weapon buttons off (true) or on (false).
	/// Disabling also starts a 0.3-second timer, which Update counts down with Time.deltaTime
	/// before calling this again with false.
	/// </summary>
	private void SetFullScreenDisabel(bool bDisabel)
	{
		this._mFullDisable = bDisabel;
		if (this._mFullDisable)
		{
			if (this.mGameUICtrl != null)
			{
				if (this.mGameUICtrl.ButtonFire)
				{
					this.SetUIWidgetEnable(this.mGameUICtrl.ButtonFire.gameObject, !this._mFullDisable);
				}
				if (this.mGameUICtrl.ButtonSwitchWeapon)
				{
					this.SetUIWidgetEnable(this.mGameUICtrl.ButtonSwitchWeapon.gameObject, !this._mFullDisable);
				}
			}
			this._mFullDisableTime = 0.3f;
		}
		else
		{
			if (this.mGameUICtrl != null)
			{
				if (this.mGameUICtrl.ButtonFire)
				{
					this.SetUIWidgetEnable(this.mGameUICtrl.ButtonFire.gameObject, !this._mFullDisable);
				}
				if (this.mGameUICtrl.ButtonSwitchWeapon)
				{
					this.SetUIWidgetEnable(this.mGameUICtrl.ButtonSwitchWeapon.gameObject, !this._mFullDisable);
				}
			}
			this._mFullDisableTime = 0f;
		}
	}
	/// <summary>
	/// Changes only the BoxCollider, so the widget stays visible but stops getting clicks. Objects
	/// without one are left alone, and a null object is ignored.
	/// </summary>
	private void SetUIWidgetEnable(GameObject go, bool isEnable)
	{
		if (go == null)
		{
			return;
		}
		BoxCollider boxCollider = go.GetComponent< BoxCollider >();
		if (boxCollider)
		{
			boxCollider.enabled = isEnable;
		}
	}
	/// <summary>
	/// Blocks fire and switch for 0.3 seconds after every switch. In SWITCH_WEAPON, only a switch
	/// to a sniper moves on. Later, switching to a sniper brings back the aim hint, and switching
	/// to anything else re-shows the weapon-panel prompt.
	/// </summary>
	public override void OnSwitchWeaponFinished(FWeapon curWeapon)
	{
		if (this.mCurPhaseStatus == UsagePhaseStatus.PROCESSING)
		{
			this.SetFullScreenDisabel(true);
			if (curWeapon)
			{
				if (this.mCurSnipperPhase == SnipperUsagePhase.SWITCH_WEAPON)
				{
					if (curWeapon is FWeapon_Sniper)
					{
						this.FirstPawnSniper();
					}
				}
				else
				{
					if (curWeapon is FWeapon_Sniper)
					{
						this.HideSwitchBtnArrow();
						this.HideClickFireTips();
						this.ShowAimingTargertTips();
					}
					else
					{
						this.HideAimingTargetTips();
						this.HideClickFireTips();
						this.ShowSwitchBtnArrow();
					}
				}
			}
		}
	}
	/// <summary>
	/// Firing clears the pointer, mask and bubble hints and resets both hint flags and the tips
	/// state. This lets Update show the aim hint again for the next target.
	/// </summary>
	public override void OnStartFire(FWeapon curWeapon)
	{
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Hide();
		}
		if (this.mMaskPanel)
		{
			this.mMaskPanel.HidePanel();
		}
		if (this.mUIPaopaoTips)
		{
			this.mUIPaopaoTips.HidePaopao();
		}
		this.mIsCurShowAimTargetTips = false;
		this.mIsCurShowClickFireTips = false;
		this.mCurSniperTipsState = SniperTipsState.STATE_NONE;
	}
	/// <summary>
	/// Opening the scope in an aiming phase drops the aim and tap-fire hints and shows top tip 653
	/// instead.
	/// </summary>
	public override void OnOpenSniperAiming()
	{
		if (this.mCurSnipperPhase == SnipperUsagePhase.USE_CROSSHAIR_SCOPE || this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_SENCOND_TARGET || this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_THIRD_TARGET || this.mCurSnipperPhase == SnipperUsagePhase.PHASE_MOVE_AMING)
		{
			if (this.mCurPhaseStatus == UsagePhaseStatus.PROCESSING)
			{
				this.HideClickFireTips();
				this.HideAimingTargetTips();
				if (this.mTopTips)
				{
					this.mTopTips.ShowTips(FTableMgr.Instance.GetPopMsgStr(653));
				}
			}
		}
	}
	/// <summary>
	/// During the aiming phases, a crouch press only swaps the crouch arrow for the aim hint. In
	/// USE_CORUNTDOWN_WAITING it completes the step: it sends a report, unlocks the scene, resumes
	/// the paused game and continues in PHASE_MOVE_AMING.
	/// </summary>
	public override void OnCrouchDown()
	{
		if (this.mCurSnipperPhase == SnipperUsagePhase.USE_CROSSHAIR_SCOPE || this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_SENCOND_TARGET || this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_THIRD_TARGET || this.mCurSnipperPhase == SnipperUsagePhase.PHASE_MOVE_AMING)
		{
			if (this.mCurPhaseStatus == UsagePhaseStatus.PROCESSING)
			{
				this.HideCrouchDownBtnArrow();
				this.ShowAimingTargertTips();
				return;
			}
		}
		if (this.mCurSnipperPhase == SnipperUsagePhase.USE_CORUNTDOWN_WAITING)
		{
			FPlayerReportMgr.SendPlayerReport(20002);
			this.HideCrouchDownBtnArrow();
			this.UnLockGameScene();
			FGameRoot.ResumeGame(0);
			this.mIsPauseCurrent = false;
			this.mCurSnipperPhase = SnipperUsagePhase.PHASE_MOVE_AMING;
		}
	}
	/// <summary>
	/// Takes the spawned unit as the new target only if it has an FTargetController, and otherwise
	/// logs and returns. The arrows are created the first time and reactivated after that.
	/// </summary>
	public override void OnUnitSpawn(GameObject sender, EventArgs e)
	{
		UnitSpawnEventArgs unitSpawnEventArgs = e as UnitSpawnEventArgs;
		GameObject spawnUnit = unitSpawnEventArgs.spawnUnit;
		// A null spawnUnit skips the target update, but the arrows below are still shown.
		if (spawnUnit)
		{
			FTargetController targetController = spawnUnit.GetComponent< FTargetController >();
			if (targetController == null)
			{
				FDebug.LogError("[TutorialMachineGun]:OnUnitSpawn TargetObject FTargetController is null.");
				return;
			}
			this.mPawnTarget = spawnUnit;
		}
		if (this.mTargetArrowLeft == null)
		{
			GameObject prefabResource = base.LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialTargetArrow"));
			if (this.mGameUICtrl.GameMainPanel != null)
			{
				// The arrows are parented to GameMainPanel when it exists, and to the HUD root
				// otherwise.
				this.mTargetArrowLeft = NGUITools.AddChild(this.mGameUICtrl.GameMainPanel.gameObject, prefabResource);
			}
			else
			{
				this.mTargetArrowLeft = NGUITools.AddChild(this.mGameUICtrl.gameObject, prefabResource);
			}
		}
		else
		{
			this.mTargetArrowLeft.SetActive(true);
		}
		if (this.mTargetArrowRight == null)
		{
			GameObject prefabResource2 = base.LoadPrefabResource(FDefaultValues.Instance.GetString("UITutorialTargetArrow"));
			if (this.mGameUICtrl.GameMainPanel != null)
			{
				this.mTargetArrowRight = NGUITools.AddChild(this.mGameUICtrl.GameMainPanel.gameObject, prefabResource2);
			}
			else
			{
				this.mTargetArrowRight = NGUITools.AddChild(this.mGameUICtrl.gameObject, prefabResource2);
			}
			// Turns the shared arrow prefab around so the right arrow faces the other way.
			this.mTargetArrowRight.transform.Rotate(Vector3.up, 180f);
		}
		else
		{
			this.mTargetArrowRight.SetActive(true);
		}
		// In the shooting phases, the aim hint is delayed 0.5 seconds after a spawn through the
		// base class timer.
		if (this.mCurSnipperPhase == SnipperUsagePhase.USE_CROSSHAIR_SCOPE || this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_SENCOND_TARGET || this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_THIRD_TARGET || this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_FOURTH_TARGET)
		{
			base.TimeOutFunction(0.5f, delegate
			{
				this.ShowAimingTargertTips();
			}, true);
		}
	}
	/// <summary>
	/// Any unit death hides the arrows and the top tip and clears mPawnTarget. In the first three
	/// shooting phases it starts the 2-second countdown to the next spawn, and in the crouch phases
	/// it ends the tutorial.
	/// </summary>
	public override void OnUnitDead(GameObject sender, EventArgs e)
	{
		if (this.mTargetArrowLeft)
		{
			this.mTargetArrowLeft.SetActive(false);
		}
		if (this.mTargetArrowRight)
		{
			this.mTargetArrowRight.SetActive(false);
		}
		if (this.mTopTips)
		{
			this.mTopTips.CloseTips();
		}
		if (this.mCurSnipperPhase == SnipperUsagePhase.USE_CROSSHAIR_SCOPE)
		{
			FPlayerReportMgr.SendPlayerReport(20001);
			this.mTime = 2f;
		}
		else
		{
			if (this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_SENCOND_TARGET)
			{
				this.mTime = 2f;
			}
			else
			{
				if (this.mCurSnipperPhase == SnipperUsagePhase.SHOOT_THIRD_TARGET)
				{
					this.mTime = 2f;
				}
				else
				{
					// This range test uses the numeric order of SnipperUsagePhase and covers every
					// value from USE_CORUNTDOWN up to USE_CORUNTDOWN_WAITING.
					if (this.mCurSnipperPhase >= SnipperUsagePhase.USE_CORUNTDOWN && this.mCurSnipperPhase <= SnipperUsagePhase.USE_CORUNTDOWN_WAITING)
					{
						FPlayerReportMgr.SendPlayerReport(20003);
						this.mCurSnipperPhase = SnipperUsagePhase.PHASE_END;
					}
				}
			}
		}
		this.mPawnTarget = null;
	}
	/// <summary>
	/// Dialog callbacks registered in ShowAssistantTips. Continue sends report 20004 and leaves the
	/// tutorial, and cancel replays it.
	/// </summary>
	public void OnDialogClickContinue()
	{
		FPlayerReportMgr.SendPlayerReport(20004);
		this.OnSkipGunTutorial();
	}
	public void OnDialogClickCancel()
	{
		this.RestartTutorial();
	}
	private void GenerateTargetPawn()
	{
		if (this.mGameLevel)
		{
			this.mGameLevel.NotifySpawnNextTutorialWave();
		}
	}
	/// <summary>
	/// Fires a PLAYER_SHOW_UI event carrying false before showing dialog text 300059. It returns
	/// true whether or not the dialog exists.
	/// </summary>
	private bool ShowAssistantTips()
	{
		if (this.mAssisterDialog)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
			this.mAssisterDialog.ShowDialog(300059, new FUITutorialDialog.VoidDelegate(this.OnDialogClickContinue), new FUITutorialDialog.VoidDelegate(this.OnDialogClickCancel));
		}
		return true;
	}
	/// <summary>
	/// Leaves the tutorial: stops level events, copies the current chapter and selected map into
	/// the progress info, pauses and disables the tutorial, refreshes access by tutorial, and exits
	/// the game scene.
	/// </summary>
	private void OnSkipGunTutorial()
	{
		if (this.endTutorialBtnClicked)
		{
			return;
		}
		if (this.mGameLevel)
		{
			this.mGameLevel.ClearAllEventListener();
		}
		this.endTutorialBtnClicked = true;
		FGlobalMiscData.ProgressInfo.CurChapterID = FGlobalMiscData.CurChapterID;
		FGlobalMiscData.ProgressInfo.CurLevelID = FGlobalMiscData.CurSelectedMapID;
		if (FGlobalMiscData.Instance.IsGuestLogin)
		{
			FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
			FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
			FGlobalMiscData.TutorialDisabled = true;
		}
		else
		{
			FGlobalMiscData.TutorialStatus = TutorialStatus.PAUSE;
			FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT;
			FGlobalMiscData.TutorialDisabled = true;
		}
		if (FSysAccessController.Instance != null)
		{
			FSysAccessController.Instance.RefreshAccessByTutorial();
		}
		FGlobalMiscData.Instance.ExitGameInner(EExitGameType.None);
	}
	/// <summary>
	/// Locks the camera and disables the fire, bunker, pause, switch, crouch and weapon-panel
	/// buttons. UnLockGameScene re-enables the same set, so the two lists must be kept matching.
	/// </summary>
	private void LockGameScene()
	{
		if (this.mPlayer)
		{
			this.mPlayer.CameraController.LockCamera(false);
		}
		if (this.mGameUICtrl != null)
		{
			if (this.mGameUICtrl.ButtonFire)
			{
				this.mGameUICtrl.ButtonFire.isEnabled = false;
			}
			if (this.mGameUICtrl.ButtonNextBunker)
			{
				this.mGameUICtrl.ButtonNextBunker.isEnabled = false;
			}
			if (this.mGameUICtrl.ButtonPrevBunker)
			{
				this.mGameUICtrl.ButtonPrevBunker.isEnabled = false;
			}
			if (this.mGameUICtrl.ButtonPause)
			{
				this.mGameUICtrl.ButtonPause.isEnabled = false;
			}
			if (this.mGameUICtrl.ButtonSwitchWeapon)
			{
				this.mGameUICtrl.ButtonSwitchWeapon.isEnabled = false;
			}
			if (this.mGameUICtrl.ButtonCrouchDown)
			{
				this.mGameUICtrl.ButtonCrouchDown.isEnabled = false;
			}
			if (this.mGameUICtrl.PanelWeaponInfo)
			{
				UIImageButton weaponInfoButton = this.mGameUICtrl.PanelWeaponInfo.GetComponent< UIImageButton >();
				if (weaponInfoButton)
				{
					weaponInfoButton.isEnabled = false;
				}
			}
		}
	}
	private void UnLockGameScene()
	{
		if (this.mPlayer)
		{
			this.mPlayer.CameraController.UnlockCamera();
		}
		if (this.mGameUICtrl != null)
		{
			if (this.mGameUICtrl.ButtonFire)
			{
				this.mGameUICtrl.ButtonFire.isEnabled = true;
			}
			if (this.mGameUICtrl.ButtonNextBunker)
			{
				this.mGameUICtrl.ButtonNextBunker.isEnabled = true;
			}
			if (this.mGameUICtrl.ButtonPrevBunker)
			{
				this.mGameUICtrl.ButtonPrevBunker.isEnabled = true;
			}
			if (this.mGameUICtrl.ButtonPause)
			{
				this.mGameUICtrl.ButtonPause.isEnabled = true;
			}
			if (this.mGameUICtrl.ButtonSwitchWeapon)
			{
				this.mGameUICtrl.ButtonSwitchWeapon.isEnabled = true;
			}
			if (this.mGameUICtrl.ButtonCrouchDown)
			{
				this.mGameUICtrl.ButtonCrouchDown.isEnabled = true;
			}
			if (this.mGameUICtrl.PanelWeaponInfo)
			{
				UIImageButton weaponInfoButton = this.mGameUICtrl.PanelWeaponInfo.GetComponent< UIImageButton >();
				if (weaponInfoButton)
				{
					weaponInfoButton.isEnabled = true;
				}
			}
		}
	}
	/// <summary>
	/// Places each visible arrow. The target position plus the arrow's offset is projected to the
	/// screen by Camera.main with z set to zero, then mapped back to UI world space by the current
	/// or main UICamera. With no UI camera, the arrow is hidden and the method returns, which also
	/// skips the right arrow for that frame.
	/// </summary>
	private void UpdateTargetUIArrow()
	{
		if (this.mTargetArrowLeft && this.mTargetArrowLeft.activeSelf)
		{
			Vector3 leftArrowPos = Camera.main.WorldToScreenPoint(this.mPawnTarget.transform.position + this.mTargetOffsetLeft);
			leftArrowPos.z = 0f;
			if (UICamera.currentCamera != null)
			{
				leftArrowPos = UICamera.currentCamera.ScreenToWorldPoint(leftArrowPos);
			}
			else
			{
				if (UICamera.mainCamera != null)
				{
					leftArrowPos = UICamera.mainCamera.ScreenToWorldPoint(leftArrowPos);
				}
				else
				{
					this.mTargetArrowLeft.SetActive(false);
					return;
				}
			}
			this.mTargetArrowLeft.transform.position = leftArrowPos;
		}
		if (this.mTargetArrowRight && this.mTargetArrowRight.activeSelf)
		{
			Vector3 rightArrowPos = Camera.main.WorldToScreenPoint(this.mPawnTarget.transform.position + this.mTargetOffsetRight);
			rightArrowPos.z = 0f;
			if (UICamera.currentCamera != null)
			{
				rightArrowPos = UICamera.currentCamera.ScreenToWorldPoint(rightArrowPos);
			}
			else
			{
				if (UICamera.mainCamera != null)
				{
					rightArrowPos = UICamera.mainCamera.ScreenToWorldPoint(rightArrowPos);
				}
				else
				{
					this.mTargetArrowRight.SetActive(false);
					return;
				}
			}
			this.mTargetArrowRight.transform.position = rightArrowPos;
		}
	}
	/// <summary>
	/// While aiming, measures the target's head point (1.2 units along its up axis) against the
	/// screen centre. Beyond 0.6 screen heights (432 pixels on a 720-pixel screen) it waits 1
	/// second, shows the crouch arrow, then repeats it every 5 seconds. Back inside that distance,
	/// it hides the arrow and shows top tip 653 once.
	/// </summary>
	private void UpdateCrouchDownTipsState()
	{
		if (this.mPlayer.playerAiming)
		{
			Vector3 headScreenPos = Camera.main.WorldToScreenPoint(this.mPawnTarget.transform.position + this.mPawnTarget.transform.up * 1.2f);
			headScreenPos.z = 0f;
			float distanceFromCentre = Vector3.Distance(this.mScreenCenterPos, headScreenPos);
			if (UICamera.mainCamera != null && distanceFromCentre > UICamera.mainCamera.pixelHeight / 2f * 1.2f)
			{
				if (this.mIsCrountWait)
				{
					this.mCrountDownWaitTime -= Time.deltaTime;
					if (this.mCrountDownWaitTime <= 0f)
					{
						this.ShowCrouchDownBtnArrow();
						if (this.mTopTips)
						{
							this.mTopTips.CloseTips();
						}
						this.mCrountDownWaitTime = 5f;
					}
				}
				else
				{
					this.mIsCrountWait = true;
					this.mCrountDownWaitTime = 1f;
				}
				// Resetting this flag lets the inside-aiming top tip show again when the head
				// returns near the centre.
				this.mIsTipsInnerAiming = false;
			}
			else
			{
				this.mIsCrountWait = false;
				if (!this.mIsTipsInnerAiming)
				{
					this.HideCrouchDownBtnArrow();
					this.mIsTipsInnerAiming = true;
					if (this.mTopTips)
					{
						this.mTopTips.ShowTips(FTableMgr.Instance.GetPopMsgStr(653));
					}
				}
			}
		}
		else
		{
			if (this.mCurSniperTipsState == SniperTipsState.STATE_CROUCHTDOWN)
			{
				this.HideCrouchDownBtnArrow();
			}
		}
	}
	/// <summary>
	/// Shows the aim hint once, and only when a target exists. It links the top tip to the
	/// AttackLinePoint children of both arrows.
	/// </summary>
	private void ShowAimingTargertTips()
	{
		if (this.mIsCurShowAimTargetTips)
		{
			return;
		}
		if (this.mPawnTarget == null)
		{
			return;
		}
		this.mIsCurShowAimTargetTips = true;
		this.mCurSniperTipsState = SniperTipsState.STATE_AMITARGET;
		if (this.mTopTips != null)
		{
			this.mTopTips.ShowTips(string_AmiTargetID);
			if (this.mTargetArrowLeft && this.mTargetArrowRight)
			{
				Transform leftLinePoint = this.mTargetArrowLeft.transform.FindChild("AttackLinePoint");
				Transform rightLinePoint = this.mTargetArrowRight.transform.FindChild("AttackLinePoint");
				this.mTopTips.AttachTargetLine(leftLinePoint.gameObject, rightLinePoint.gameObject);
			}
		}
	}
	/// <summary>
	/// Only clears the flag and the tips state. No widget is hidden here.
	/// </summary>
	private void HideAimingTargetTips()
	{
		if (!this.mIsCurShowAimTargetTips)
		{
			return;
		}
		this.mIsCurShowAimTargetTips = false;
		this.mCurSniperTipsState = SniperTipsState.STATE_NONE;
	}
	/// <summary>
	/// Points the finger at the fire button and shows text string_FireID through
	/// ShowTipsDontUnAttach rather than ShowTips.
	/// </summary>
	private void ShowClickFireTips()
	{
		if (this.mIsCurShowClickFireTips)
		{
			return;
		}
		this.mIsCurShowClickFireTips = true;
		this.mCurSniperTipsState = SniperTipsState.STATE_CLICKFIRE;
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Show(this.mGameUICtrl.ButtonFire.gameObject);
		}
		if (this.mTopTips != null)
		{
			this.mTopTips.ShowTipsDontUnAttach(FTableMgr.Instance.GetPopMsgStr(string_FireID));
		}
	}
	/// <summary>
	/// Unlike the other hint helpers this one has no guard, so it always resets the tips state to
	/// STATE_NONE and closes the top tip.
	/// </summary>
	private void HideClickFireTips()
	{
		this.mIsCurShowClickFireTips = false;
		this.mCurSniperTipsState = SniperTipsState.STATE_NONE;
		if (this.mUIFingerClick != null)
		{
			this.mUIFingerClick.Hide();
		}
		if (this.mTopTips != null)
		{
			this.mTopTips.CloseTips();
		}
	}
	/// <summary>
	/// Used when the player has switched away from the sniper. It re-highlights the weapon panel as
	/// StartTutorial does, forces the crouching state, and hides the fire, crouch and switch
	/// buttons so that only the panel can be used.
	/// </summary>
	private void ShowSwitchBtnArrow()
	{
		this.mCurSniperTipsState = SniperTipsState.STATE_SWITCHWEPON;
		if (!this.HighlightUIWidget(this.mGameUICtrl.PanelWeaponInfo.transform))
		{
			FDebug.LogError("[FTutorialSniper]:ShowSwitchBtnArrow HighlightUIWidget result false");
			return;
		}
		Vector3 localPosition = this.mGameUICtrl.PanelWeaponInfo.transform.localPosition;
		if (this.mMaskPanel)
		{
			this.mMaskPanel.SetMaskRect(localPosition.x - 140f, localPosition.y + 60f, localPosition.x + 180f, localPosition.y - 110f, 0f, 0f);
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Show(this.mGameUICtrl.PanelWeaponInfo.gameObject);
		}
		if (this.mUIPaopaoTips)
		{
			this.mUIPaopaoTips.ShowPaopao(mTipsSwitchWeaponID, FUITutorialPaopao.Pivot.TopRight, new Vector3(localPosition.x - 70f, localPosition.y - 30f, 0f));
		}
		this.mPlayer.ChangeToState(FPlayerController.EPlayerState.PlayerState_Crouching, false);
		this.mGameUICtrl.ButtonFire.gameObject.SetActive(false);
		this.mGameUICtrl.ButtonCrouchDown.gameObject.SetActive(false);
		this.mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(false);
	}
	/// <summary>
	/// Undoes ShowSwitchBtnArrow's highlight and hints and shows the three buttons again.
	/// </summary>
	private void HideSwitchBtnArrow()
	{
		this.mCurSniperTipsState = SniperTipsState.STATE_NONE;
		this.RestoreUIWidget();
		if (this.mMaskPanel)
		{
			this.mMaskPanel.HidePanel();
		}
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Hide();
		}
		if (this.mUIPaopaoTips)
		{
			this.mUIPaopaoTips.HidePaopao();
		}
		this.mGameUICtrl.ButtonFire.gameObject.SetActive(true);
		this.mGameUICtrl.ButtonCrouchDown.gameObject.SetActive(true);
		this.mGameUICtrl.ButtonSwitchWeapon.gameObject.SetActive(true);
	}
	/// <summary>
	/// Points the finger at the crouch button. The bubble goes 30 units above sides[1], the top
	/// point in the left, top, right, bottom order NGUI's GetSides returns, measured in the
	/// bubble's own space.
	/// </summary>
	private void ShowCrouchDownBtnArrow()
	{
		this.mCurSniperTipsState = SniperTipsState.STATE_CROUCHTDOWN;
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Show(this.mGameUICtrl.ButtonCrouchDown.gameObject);
		}
		if (this.mUIPaopaoTips)
		{
			UIWidget crouchButtonWidget = this.mGameUICtrl.ButtonCrouchDown.GetComponent< UIWidget >();
			Vector3[] sides = crouchButtonWidget.GetSides(this.mUIPaopaoTips.transform);
			this.mUIPaopaoTips.ShowPaopao(mTipsBtnDownID, FUITutorialPaopao.Pivot.BottomRight, new Vector3(sides[1].x, sides[1].y + 30f, 0f));
		}
	}
	/// <summary>
	/// Resets the tips state and hides the finger and the bubble. The top tip is left as it is.
	/// </summary>
	private void HideCrouchDownBtnArrow()
	{
		this.mCurSniperTipsState = SniperTipsState.STATE_NONE;
		if (this.mUIFingerClick)
		{
			this.mUIFingerClick.Hide();
		}
		if (this.mUIPaopaoTips)
		{
			this.mUIPaopaoTips.HidePaopao();
		}
	}
}
