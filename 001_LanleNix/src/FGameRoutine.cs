/*
 * Runs the player's entry into a level and the exit after a win or loss. When the level starts or
 * is retried, InitEnterLevel reads the enter and leave modes from the sub-level table or the task
 * level, runs one enter routine, and hooks the win and fail handlers; Start then loads the
 * cutscene configs and subscribes to dispatcher events. On a win, leaveSceneMode picks the exit: a
 * bullet-time shot of the last kill, a walk to the leave point (sometimes rolling over a hard
 * bunker first), a victory pose, or only the end events. The shared flags isPlayingGameRoutine,
 * isPlayingEnterGameRoutine and isPlayingLeaveGameRoutine are set by the routines. Update clears
 * the first once the player stops moving, and the StopFindPath event clears the other two.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tdrStruct;

public class FGameRoutine : MonoBehaviour, IEventListener {
	/// <summary>
	/// Longest time, in seconds, that DelayOrderMove waits for the player to stop moving before it
	/// continues anyway.
	/// </summary>
	private const float _waitMoveEndMaxTime = 5f;

	/// <summary>
	/// Delay used both before DelayOrderMove checks movement and before DelayDoVectoryPose runs.
	/// </summary>
	public float delayActionTime;
	public float fadeOutDuration = 0.3f;
	public float fadeInDuration = 0.5f;

	public CutscenesNormalEvent enemyEvent;
	public CutscenesNormalEvent hostageEvent;
	/// <summary>
	/// Read only by DelayDoVectoryPose, for its poseDuration, when no victory-pose entry exists in
	/// cutsceneConfigs.
	/// </summary>
	public CutscenesNormalEvent avatarEvent;

	/// <summary>
	/// Copied into type2Cutscenes in Start, keyed by (int)cutscenesType. Two entries of the same
	/// type make Dictionary.Add throw there.
	/// </summary>
	public CutscenesNormalEvent[] cutsceneConfigs;
	private Dictionary<int, CutscenesNormalEvent> type2Cutscenes = new Dictionary<int, CutscenesNormalEvent>();

	/// <summary>
	/// When true in the new challenge mode, the walk-out exit schedules DelayNotifyGameEnd itself,
	/// and OnStopFindPath then skips DelayLeaveGame.
	/// </summary>
	public bool showResultPanelByTimeInChallengeMode = true;
	public float findPathShowResultDelayTime = 0.5f;
	public float findPathFadeOutDelayTime;

	public float doPoseFadeOutDelayTime;

	/// <summary>
	/// Scene object names looked up with GameObject.Find each time a routine places or paths the
	/// player.
	/// </summary>
	private string enterPointPlayerName = "EnterPoint_Player";
	private string leavePointPlayerName = "LeavePoint_Player";
	private string bunker0Name = "Bunker0";

	public float showLevelTipDuration = 3.3f;

	/// <summary>
	/// The roll speed is recomputed as distance over time when a roll starts: 1.75 / 1.47 ≈ 1.19
	/// units per second, so the full roll covers about 1.75 units.
	/// </summary>
	public float rollTranslateDist = 1.75f;
	public float rollTranslateTime = 1.47f;
	private float rollTranslateSpeed = 1f;

	/// <summary>
	/// General flag. While it is set, FindPathEnterGame and FindPathLeaveGame refuse to start, and
	/// UpdateGameRoutine clears it.
	/// </summary>
	private bool isPlayingGameRoutine;
	private bool isPlayingEnterGameRoutine;
	private bool isPlayingLeaveGameRoutine;
	/// <summary>
	/// While set, Update does nothing. Only OnStopFindPath clears it.
	/// </summary>
	private bool isVehiclePushingCamera;										// 相机是否被载具推着
	private bool vehicleMoved;													// 载具是否有移动

	private FPlayerController playerController;
	private FPlayerVehicleController playerVehicleController;

	/// <summary>
	/// Both modes default to 0 and are not reset between retries, so they keep their last value
	/// when no config source applies.
	/// </summary>
	private int enterSceneMode = 0;
	private int leaveSceneMode = 0;
	private bool isRolling;
	private float rollTotalTime;

	/// <summary>
	/// Set by the SetBossEndCutscenePawnId event. A boss pawn with this id gets no bullet-time
	/// cutscene on a win.
	/// </summary>
	private ushort bossEndCutscenePawnId;

	/// <summary>
	/// Records whether the player was moving when DelayOrderMove first checked. If so, the
	/// coroutine adds a one-second settle wait.
	/// </summary>
	private bool _isStartDelayOrderMoveInMoveState = false;

	/// <summary>
	/// Cast to int to key type2Cutscenes.
	/// </summary>
	public enum ECutscenesType {
		ECutscenesType_Default,
		ECutscenesType_FailurePlayerDead,
		ECutscenesType_FailureNpc,
		ECutscenesType_SuccessPlayerLeaveSence,
		ECutscenesType_SuccessBulletTime,
		ECutscenesType_SuccessPlayerVictoryPose,
	}

	/// <summary>
	/// Inspector settings for one cutscene. CameraLookAtTarget copies all of them except
	/// cutscenesType, tipText and poseDuration into the dispatched event; DelayDoVectoryPose reads
	/// poseDuration.
	/// </summary>
	[Serializable]
	public class CutscenesNormalEvent {
		public ECutscenesType cutscenesType;
		public float blendInTime = 1f;
		public float cutscenesDuration = 5f;
		public float cutscenesFov = 15f;
		public float blendOutTime = 1f;
		public bool isPlayTipSound;
		public AudioClip tipSound;
		public float tipSoundDelayTime = 1f;
		public float tipSoundDuration = 1f;
		public float backgroundSoundScale = 0.01f;
		public bool isDisplayTipText = false;
		public string tipText = string.Empty;
		public float tipTextDuiation = 1f;
		public float gameEventTimeScale = 0.5f;
		public float distanceScale = 0.3f;
		public float minCutscenesEndFov = 45f;
		public float minDistance = 3f;
		public float fovModules = 0.7f;
		public float cameraSpeed = 4f;
		public float disableDamageDelay = 1f;
		public bool isHideAvatar = false;
		public float poseDuration = 2.5f;
	}

	/// <summary>
	/// Unsubscribes itself so a second win notification is ignored. If args is not a task-win or
	/// has no list, it returns before the level is stopped or any end event is fired.
	/// </summary>
	private void OnGameWin(FLevelGameEvents.GameEventSender sender, FLevelGameEvents.GameEventArgs args) {
		FTaskManager.NotifyGameEnd(null);

		playerController.MyHUD.HideDamageLayer();
		playerController.MyHUD.SetSniperScopeVisible(false);

		FLevelGameEvents.Instance.onGameWin -= OnGameWin;

		FGameEventTaskWin taskWin = args as FGameEventTaskWin;
		if (taskWin == null) {
			return;
		}

		if (taskWin.lists == null) {
			return;
		}

		// Mode 0 uses the lastKilled of the first kill-all or kill-target task in the list. If
		// neither task type is present, target stays null and no cutscene plays, but the end event
		// still fires.
		if (leaveSceneMode == 0) {
			FPawn target = null;
			for (int i = 0, imax = taskWin.lists.Count; i < imax; i++) {
				TaskKillAllEnemy taskKillAllEnemy = taskWin.lists[i] as TaskKillAllEnemy;
				if (taskKillAllEnemy != null) {
					target = taskKillAllEnemy.lastKilled;
					break;
				}

				TaskKillTarget taskKillTarget = taskWin.lists[i] as TaskKillTarget;
				if (taskKillTarget != null) {
					target = taskKillTarget.lastKilled;
					break;
				}
			}

			SlowMotionLeaveGame_Win(target);
		} else if (leaveSceneMode == 1) {
			FindPathLeaveGame();
		} else if (leaveSceneMode == 2) {
			DoPoseLeaveGame();
		} else if (leaveSceneMode == 3) {
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.AvatarCutsceneGameEnd, new PlayerCutscecesGameEnd(playerController.bPlayerWin, playerController, true), null);
		} else {
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.AvatarCutsceneGameEnd, new PlayerCutscecesGameEnd(playerController.bPlayerWin, playerController, true), null);
		}

		// The leave routine has already started; now spawning stops and every remaining pawn is
		// killed.
		if (FGameManager.Instance != null && FGameManager.Instance.GameLevel != null) {
			FTaskLevel taskLevel = FGameManager.Instance.GameLevel as FTaskLevel;
			if (taskLevel != null) {
				taskLevel.pauseToSpawn = true;
				taskLevel.KillAll();
			}
		}

		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.AvatarTackCutsceneGameEnd, null, null);
	}

	/// <summary>
	/// Only the first task in the list is stored as the failing task. The first entry of a known
	/// type then picks the cutscene target and message id, and the loop stops. Both end events fire
	/// even when no entry matches.
	/// </summary>
	private void OnGameFail(FLevelGameEvents.GameEventSender sender, FLevelGameEvents.GameEventArgs args) {
		FTaskManager.NotifyGameEnd(null);

		playerController.MyHUD.HideDamageLayer();
		playerController.MyHUD.SetSniperScopeVisible(false);

		FLevelGameEvents.Instance.onGameFail -= OnGameFail;

		FGameEventTaskFail taskFail = args as FGameEventTaskFail;
		if (taskFail == null) {
			return;
		}

		if (taskFail.lists == null) {
			return;
		}

		for (int i = 0, imax = taskFail.lists.Count; i < imax; i++) {
			if (i == 0 && FGameManager.Instance != null) {
				FGameManager.Instance.GameFailTask = taskFail.lists[i];
			}

			TaskPlayerDead taskPlayerDead = taskFail.lists[i] as TaskPlayerDead;
			if (taskPlayerDead != null) {
				string str = FTableMgr.Instance.GetPopMsgStr(229);
				// Challenge play swaps message 229 for 230.
				if (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode()) {
					str = FTableMgr.Instance.GetPopMsgStr(230);
				}
				CameraLookAtTarget(taskPlayerDead.player, str, ECutscenesType.ECutscenesType_FailurePlayerDead);
				break;
			}

			TaskKillTarget taskKillTarget = taskFail.lists[i] as TaskKillTarget;
			if (taskKillTarget != null) {
				CameraLookAtTarget(taskKillTarget.lastKilled, FTableMgr.Instance.GetPopMsgStr(231), ECutscenesType.ECutscenesType_FailureNpc);
				break;
			}

			TaskBossEscaped taskBossEscaped = taskFail.lists[i] as TaskBossEscaped;
			if (taskBossEscaped != null) {
				CameraLookAtTarget(taskBossEscaped.escapeBossPawn, FTableMgr.Instance.GetPopMsgStr(232), ECutscenesType.ECutscenesType_FailureNpc);
				break;
			}
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.AvatarCutsceneGameEnd, new PlayerCutscecesGameEnd(playerController.bPlayerWin, playerController, true), null);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.AvatarTackCutsceneGameEnd, null, null);
	}

	/// <summary>
	/// Win raised by the EventGameWin event rather than by task completion. It plays no cutscene
	/// and fires AvatarGameEnd directly with false as the last argument. Removing OnGameWin keeps a
	/// later task win from starting a second exit.
	/// </summary>
	private void OnEventTriggerGameWin() {
		FTaskManager.NotifyGameEnd(null);

		playerController.MyHUD.HideDamageLayer();
		playerController.MyHUD.SetSniperScopeVisible(false);

		FLevelGameEvents.Instance.onGameWin -= OnGameWin;

		if (FGameManager.Instance != null && FGameManager.Instance.GameLevel != null) {
			FTaskLevel taskLevel = FGameManager.Instance.GameLevel as FTaskLevel;
			if (taskLevel != null) {
				taskLevel.pauseToSpawn = true;
				taskLevel.KillAll();
			}
		}

		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.AvatarGameEnd, new PlayerCutscecesGameEnd(playerController.bPlayerWin, playerController, false), null);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.AvatarTackCutsceneGameEnd, null, null);		
	}

	/// <summary>
	/// The vehicle controller is found only through an object tagged "VictroyVehicle". Without one
	/// it stays null, and every vehicle step in the routines is skipped.
	/// </summary>
	void Awake() {
		playerController = FPlayerController.Instance;

		GameObject victroyVehicle = GameObject.FindGameObjectWithTag("VictroyVehicle");
		if (victroyVehicle) {
			playerVehicleController = victroyVehicle.GetComponentInChildren<FPlayerVehicleController>();
		}
	}

	/// <summary>
	/// InitEnterLevel runs before type2Cutscenes is filled. None of the enter routines look up
	/// cutscenes, so this order works for them.
	/// </summary>
	void Start() {
		InitEnterLevel();

		for (int i = 0; i < cutsceneConfigs.Length; i++) {
			type2Cutscenes.Add((int)cutsceneConfigs[i].cutscenesType, cutsceneConfigs[i]);
		}

		AttachEvent();
	}

    void OnDestroy() {
		DetachEvent();
	}

	/// <summary>
	/// Also runs on RetryLevel. It first cancels pending Invokes and coroutines so timers from the
	/// previous attempt cannot fire. Table modes apply only when entering from the front end. A
	/// task level not loaded normally then overrides the enter mode with its own enterLevelType.
	/// </summary>
	private void InitEnterLevel() {
		CancelInvoke();
		StopAllCoroutines();

		if (FGlobalMiscData.Instance.IsStandalonePVEMode()) {
			ResSubLevelDesc subLevelDesc = FTableMgr.Instance.subLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
			if (subLevelDesc == null) {
				// Only logs the error; the mode fields keep whatever values they already had.
				FDebug.LogError("sublevelId is invalid.");
			}

			// 单机模式
			if (FGlobalMiscData.Instance.bEnterFromFrontEnd && subLevelDesc != null) {
				enterSceneMode = subLevelDesc.iEnterSceneMode;
				leaveSceneMode = subLevelDesc.iLeaveSceneMode;
			}

			// 任务关卡配置
			if (!FGameManager.Instance.IsLoadTaskLevelNormal) {
				FTaskLevel taskLv = FGameManager.Instance.GameLevel as FTaskLevel;
				if (taskLv != null) {
					enterSceneMode = taskLv.enterLevelType;
				}
			}

			// 直接进入关卡
			if (enterSceneMode == 0) {
				InstantEnterGame();
			}
			// 寻路进入关卡
			else if (enterSceneMode == 1) {
				FindPathEnterGame();
			}
			// 载具推镜头进入关卡（载具不移动）
			else if (enterSceneMode == 2) {
				StaticVehiclePushCameraEnterGame();
			}
			// 载具推镜头进入关卡（载具移动）
			else if (enterSceneMode == 3) {
				DynamicVehiclePushCameraEnterGame();
			}
			// 等待X秒进入关卡
			else if (enterSceneMode == 4) {
				WaitTimeEnterGame();
			}
			// 跑动上载具进入关卡
			else if (enterSceneMode == 5) {
				RunGetonVeichle();
			}

			// Mode 4 shows its own countdown and fires the start event later from
			// DelayWaitTimeEnterGame, so this step skips it.
			if (enterSceneMode != 4) {
				ShowCountDown();
				FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.AvatarCutsceneGameStart, new PlayerCutscecesGameStart(playerController), null);
			}
		} else if (FGlobalMiscData.Instance.IsTeamPVEMode()) {
			// Team PVE shows only the countdown and runs no enter routine.
			ShowCountDown();
		}

		// Removing before adding keeps exactly one subscription each, even when retries call this
		// method again.
		FLevelGameEvents.Instance.onGameFail -= OnGameFail;
		FLevelGameEvents.Instance.onGameFail += OnGameFail;

		FLevelGameEvents.Instance.onGameWin -= OnGameWin;
		FLevelGameEvents.Instance.onGameWin += OnGameWin;

		isRolling = false;
		rollTotalTime = 0f;
	}

	/// <summary>
	/// The same array drives both AttachEvent and DetachEvent, so a key added here is subscribed
	/// and unsubscribed together.
	/// </summary>
	private uint[] eventKeyArray = new uint[] {
		FEventDefine.NotifyFriendlyNPCHasFindedPath,		// 队友载具寻路成功
		FEventDefine.NotifyFriendlyNPCHasntFindedPath,		// 队友载具寻路失败
		FEventDefine.StartClassicVictoryPose,				// 进入战斗胜利镜头
		FEventDefine.EndClassicVictoryPose,					// 退出战斗镜头
		FEventDefine.NotifyAvatarStartMove,					// 主角开始移动
		FEventDefine.NotifyAvatarEndMove,					// 主角移动结束
        FEventDefine.StopFindPath,							// 停止任何寻路流程
		FEventDefine.AvatarGameEnd,							// 关卡结束
		FEventDefine.SetBossEndCutscenePawnId,				// 当前boss结束镜头的boss ID
		FEventDefine.RetryLevel,							// 重玩
		FEventDefine.ResetUIStatu,
        FEventDefine.EventGameWin,
        FEventDefine.AvatarChangeSkinAction ,                 //主角换皮肤，这里用来显示/隐藏背包
    };

	public virtual void AttachEvent() {
		for (int i = 0; i < eventKeyArray.Length; ++i) {
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
		}
	}

	public virtual void DetachEvent() {
		for (int i = 0; i < eventKeyArray.Length; ++i) {
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
		}
	}

	public virtual int GetListenerPriority(uint eventKey) {
		return 0;
	}

	/// <summary>
	/// Always returns false. Keys in eventKeyArray without a case here reach the switch and do
	/// nothing.
	/// </summary>
	public virtual bool OnFireEvent(uint key, object param1, object param2) {
		switch (key) {
			case FEventDefine.StopFindPath:
				OnStopFindPath();
				break;
			case FEventDefine.SetBossEndCutscenePawnId:
				if (param1 != null) {
					// Unboxes param1, so the sender must pass a boxed ushort or the cast throws.
					bossEndCutscenePawnId = (ushort)param1;
				}
				break;
			case FEventDefine.RetryLevel:
				InitEnterLevel();
				break;
			case FEventDefine.ResetUIStatu:
				// Stops every coroutine, including DelayOrderMove, but cancels only the
				// DelayNotifyFadeOut Invoke.
				StopAllCoroutines();
				CancelInvoke("DelayNotifyFadeOut");
				break;
			case FEventDefine.EventGameWin:
				// param1 must be a boxed bool.
				bool isWin = (bool)param1;
				if (isWin) {
					OnEventTriggerGameWin();
				}
				break;
			case FEventDefine.AvatarChangeSkinAction:
				bool isShow = (bool)param1;
				FDebug.LogError("##### show background: " + isShow);
				if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.obleRoUIRoot != null && FPlayerController.Instance.myHUD.obleRoUIRoot.PreLoadBackground != null) {
					FPlayerController.Instance.myHUD.obleRoUIRoot.PreLoadBackground.SetActive(isShow);
				}
				break;
		}
		return false;
	}

	/// <summary>
	/// Skips the bullet-time shot only when the pawn carries the boss flag and also matches
	/// bossEndCutscenePawnId. For example, a boss with PawnID 12 and a stored id of 12 gets no
	/// shot, while a non-boss with id 12 still does. The cutscene-end event always fires, and the
	/// method always returns true.
	/// </summary>
	private bool SlowMotionLeaveGame_Win(FPawn lastDiedPawn) {
		if (lastDiedPawn != null) {
			bool isNeedCutscenePawn = true;
			for (int i = 0; i < lastDiedPawn.flags.Length; ++i) {
				if (lastDiedPawn.flags[i] == EFlagType.EFlagType_Boss && lastDiedPawn.PawnID == bossEndCutscenePawnId) {
					isNeedCutscenePawn = false;
					break;
				}
			}

			if (isNeedCutscenePawn) {
				CameraLookAtTarget(lastDiedPawn, string.Empty, ECutscenesType.ECutscenesType_SuccessBulletTime);
			}
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.AvatarCutsceneGameEnd, new PlayerCutscecesGameEnd(playerController.bPlayerWin, playerController, true), null);
		return true;
	}

	private bool SlowMotionLeaveGame_Fail() {		
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.AvatarCutsceneGameEnd, new PlayerCutscecesGameEnd(playerController.bPlayerWin, playerController, true), null);
		return true;
	}

	/// <summary>
	/// Ends whichever routine is active. For an enter routine that had the vehicle push the camera
	/// without moving it, the vehicle now starts its route, and the player is placed at Bunker0.
	/// For a leave routine, AvatarGameEnd fires unless challenge timing already scheduled
	/// DelayNotifyGameEnd. Damage switched off during pathing is switched back on in every case.
	/// </summary>
	void OnStopFindPath() {
		if (isPlayingEnterGameRoutine) {
			if (isVehiclePushingCamera) {
				isVehiclePushingCamera = false;
				if ((playerVehicleController != null) && (!vehicleMoved)) {
					playerVehicleController.MoveToRoute();
				}
			}

			isPlayingEnterGameRoutine = false;

			playerController.GotoBunker0(true);
		}

		if (isPlayingLeaveGameRoutine) {
			isPlayingLeaveGameRoutine = false;
			if (FGlobalMiscData.Instance.IsChallengeNewMode() && showResultPanelByTimeInChallengeMode) {
				
			} else {
				DelayLeaveGame();
			}
		}

		if (!FPlayerController.Instance.gameEnd) {
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true), null);	
		}
		
		FSystemSetting.EnableAllDamage();
	}

	/// <summary>
	/// While a vehicle pushes the camera, both the routine check and the roll are frozen.
	/// </summary>
	void Update() {
		if (isVehiclePushingCamera) {
			return;
		}

		UpdateGameRoutine();

		UpdatePlayerRoll();
	}

	/// <summary>
	/// The first frame the player is not moving ends the general routine, which unblocks the next
	/// FindPath routine.
	/// </summary>
	private bool UpdateGameRoutine() {
		if (!isPlayingGameRoutine) {
			return false;
		}

		if (!playerController.IsMoving()) {
			FinishGameRoutine();
		}

		return true;
	}

	/// <summary>
	/// Each frame moves the player forward by speed × deltaTime and recalculates the camera. Once
	/// rollTotalTime passes rollTranslateTime, the crossing animation flag is cleared and player
	/// and lansquenets head for the leave point. At 60 fps that is about 89 frames, or roughly 1.75
	/// units.
	/// </summary>
	private bool UpdatePlayerRoll() {
		if (isRolling) {
			if (rollTotalTime > rollTranslateTime) {
				isRolling = false;
				playerController.MyAnimator.SetBool("IsCrossBunker", false);	

				OrderPlayerLeaveScene();
				OrderLansquenetLeaveScene();
			} else {
				float dist = rollTranslateSpeed * Time.deltaTime;
				playerController.transform.position += dist * playerController.transform.forward;
				rollTotalTime += Time.deltaTime;

				playerController.CameraController.CalcCamera(playerController.CameraController.CurCameraRotation.x, playerController.CameraController.CurCameraRotation.y);
			}
		}

		return true;
	}

	/// <summary>
	/// Invoke looks the method up by name, so renaming DelayHideCounDown silently stops the
	/// countdown from hiding.
	/// </summary>
	private bool ShowCountDown() {
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_UI_COUNTDOWN, new CountdownUIEvent(true), null);
		Invoke("DelayHideCounDown", showLevelTipDuration);
		return true;
	}

	private void DelayHideCounDown() {
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_UI_COUNTDOWN, new CountdownUIEvent(false), null);
	}

	/// <summary>
	/// Hides the UI and places the player and vehicle at once, then waits showLevelTipDuration with
	/// the countdown shown before DelayWaitTimeEnterGame restores the UI and fires the start event.
	/// </summary>
	private bool WaitTimeEnterGame() {
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
		playerController.GotoBunker0(true);
		if (playerVehicleController != null) {
			playerVehicleController.StartPlayerVehicle();
		}
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_UI_COUNTDOWN, new CountdownUIEvent(true), null);
		Invoke("DelayWaitTimeEnterGame", showLevelTipDuration);
		return true;
	}

	private void DelayWaitTimeEnterGame() {
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true), null);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.AvatarCutsceneGameStart, new PlayerCutscecesGameStart(playerController), null);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_UI_COUNTDOWN, new CountdownUIEvent(false), null);
	}

	private bool InstantEnterGame() {
		playerController.GotoBunker0(true);
		if (playerVehicleController != null) {
			playerVehicleController.StartPlayerVehicle();
		}
		return true;
	}

	/// <summary>
	/// Places player and lansquenets at their enter points, then paths them to Bunker0. Update or
	/// StopFindPath ends the routine later.
	/// </summary>
	private bool FindPathEnterGame() {
		if (isPlayingGameRoutine) {
			return false;
		}

		isPlayingGameRoutine = true;
		isPlayingEnterGameRoutine = true;

		OrderPlayerEnterScene();
		OrderLansquenetEnterScene();
		OrderPlayerGetPosition();
		OrderLansquenetGetPosition();
		return true;
	}

	/// <summary>
	/// Does nothing at all when the vehicle has no FVehiclePushCamera: no flags are set and the
	/// player is not placed. vehicleMoved tells OnStopFindPath whether the vehicle still needs to
	/// be sent along its route.
	/// </summary>
	private void VehiclePushCameraEnterGame(bool moveVehicle) {
		FVehiclePushCamera vehiclePushCamera = playerVehicleController != null ? playerVehicleController.GetComponent<FVehiclePushCamera>() : null;
		if (vehiclePushCamera != null) {
			isPlayingGameRoutine = true;
			isPlayingEnterGameRoutine = true;
			isVehiclePushingCamera = true;
			vehicleMoved = moveVehicle;

			if (playerVehicleController != null) {
				if (moveVehicle) {
					playerVehicleController.StartPlayerVehicle();
				} else {
					playerVehicleController.InitPlayerVehicle();
				}
			}

			FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
			vehiclePushCamera.StartToPushCamera(playerController, moveVehicle);
		}
	}

	private bool StaticVehiclePushCameraEnterGame() {
		VehiclePushCameraEnterGame(false);
		return true;
	}

	private bool DynamicVehiclePushCameraEnterGame() {
		VehiclePushCameraEnterGame(true);
		return true;
	}

	/// <summary>
	/// Clears only the general flag; the enter and leave flags stay set until OnStopFindPath.
	/// </summary>
	private bool FinishGameRoutine() {
		isPlayingGameRoutine = false;
		return true;
	}

	/// <summary>
	/// Starts the player cutscene, then hands the movement to DelayOrderMove. In the new challenge
	/// mode with result-by-time on, the result event is also scheduled here.
	/// </summary>
	private bool FindPathLeaveGame() {
		if (isPlayingGameRoutine) {
			return false;
		}

		isPlayingGameRoutine = true;
		isPlayingLeaveGameRoutine = true;

        CameraLookAtTarget(playerController.MyPawn, string.Empty, ECutscenesType.ECutscenesType_SuccessPlayerLeaveSence);

		StartCoroutine(DelayOrderMove());

		if (FGlobalMiscData.Instance.IsChallengeNewMode() && showResultPanelByTimeInChallengeMode) {
			Invoke("DelayNotifyGameEnd", findPathShowResultDelayTime);
		}

		return true;
	}

	/// <summary>
	/// Waits delayActionTime, then polls each frame until the player stops or _waitMoveEndMaxTime
	/// passes, adding one second if the player had been moving. Next it decides between a roll over
	/// the current bunker and a direct walk to the leave point.
	/// </summary>
	private IEnumerator DelayOrderMove() {
		yield return new WaitForSeconds(delayActionTime);

		_isStartDelayOrderMoveInMoveState = playerController.IsMove();
		bool isMove = _isStartDelayOrderMoveInMoveState;
		float waitMoveTime = 0f;
		while (isMove) {
			yield return null;
			FDebug.Log("wait for move end");
			waitMoveTime += Time.deltaTime;
			// Leaves the loop after about 5 seconds even if the player is still moving.
			isMove = waitMoveTime <= _waitMoveEndMaxTime && playerController.IsMove();
		}

		if (_isStartDelayOrderMoveInMoveState) {
			// 主角停止移动后不保证停止动画
			yield return new WaitForSeconds(1f);
		}
		
		bool isCanRoll = false;
		// A roll needs a hard-pose bunker with an object. It happens when that object has no
		// FFracturedObject, or when at least one side is not fully broken; for example, left and
		// middle fully broken with right intact still rolls.
		if (playerController.CurBunker != null && playerController.CurBunker.BunkerPoseType == (int)EBunkerPoseType.EBunkerPoseType_Hard && playerController.CurBunker.bunkerObject != null) {
			FFracturedObject ffo = playerController.CurBunker.bunkerObject.GetComponent<FFracturedObject>();
			if (ffo != null) {
				if (!ffo.bAllLeftBroken || !ffo.bAllMiddleBroken || !ffo.bAllRightBroken) {
					isCanRoll = true;
				}
			} else {
				isCanRoll = true;
			}
		}

		if (isCanRoll && !isRolling) {
			isRolling = true;
			rollTotalTime = 0f;
			rollTranslateSpeed = rollTranslateDist / rollTranslateTime;

			playerController.MyWeaponManager.SwitchHand(true);
			playerController.MyAnimator.SetBool("IsCrossBunker", true);	
			playerController.MyAnimator.SetBool("IsFindPath", true);

			if (playerController.CurBunker != null) {
				// Matches the bunker's rotation so that moving along transform.forward in
				// UpdatePlayerRoll crosses it.
				playerController.transform.rotation = playerController.CurBunker.gameObject.transform.rotation;
			}
		} else {
			// No roll: the player and lansquenets head for the leave point at once.
			isRolling = false;

			OrderPlayerLeaveScene();
			OrderLansquenetLeaveScene();
		}
	}

	private bool DoPoseLeaveGame() {
		if (playerController != null) {
			// Zeroes the pitch of this component's own object, not the player's.
			gameObject.transform.eulerAngles = new Vector3(0f, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z);
            CameraLookAtTarget(playerController.MyPawn, string.Empty, ECutscenesType.ECutscenesType_SuccessPlayerVictoryPose);

			// The pose runs after delayActionTime. In the new challenge mode the fade-out is
			// scheduled separately after doPoseFadeOutDelayTime.
			Invoke("DelayDoVectoryPose", delayActionTime);

			if (FGlobalMiscData.Instance.IsChallengeNewMode()) {
				Invoke("DelayNotifyFadeOut", doPoseFadeOutDelayTime);
			}
		}
		return true;
	}

	/// <summary>
	/// Ends the pose exit after poseDuration, from the victory-pose config or else avatarEvent. If
	/// neither exists, DelayLeaveGame is never scheduled here.
	/// </summary>
	private void DelayDoVectoryPose() {
		playerController.DoVectoryPose();

		// 延迟停止相机
		if (type2Cutscenes.ContainsKey((int)ECutscenesType.ECutscenesType_SuccessPlayerVictoryPose)) {
			Invoke("DelayLeaveGame", type2Cutscenes[(int)ECutscenesType.ECutscenesType_SuccessPlayerVictoryPose].poseDuration);
		} else if (avatarEvent != null) {
            Invoke("DelayLeaveGame", avatarEvent.poseDuration);
        }
	}

	private bool DelayLeaveGame() {
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.AvatarGameEnd, new PlayerCutscecesGameEnd(playerController.bPlayerWin, playerController, true), null);
		return true;
	}

	private void DelayShowLoadingBackground() {
	}

	/// <summary>
	/// Moves the player to the enter point first, so a later false return still leaves the player
	/// there. The enter point's own bunker wins over Bunker0.
	/// </summary>
	private bool OrderPlayerEnterScene() {
		GameObject enterPointObject = GameObject.Find(enterPointPlayerName);
		if (enterPointObject == null) {
			return false;
		}
		playerController.gameObject.transform.position = enterPointObject.transform.position;
		playerController.gameObject.transform.eulerAngles = enterPointObject.transform.eulerAngles;

		FBunker bunker = enterPointObject.GetComponent<FBunker>();
		if (bunker == null) {
			GameObject bunker0Object = GameObject.Find(bunker0Name);
			if (bunker0Object == null) {
				return false;
			}
			bunker = bunker0Object.GetComponent<FBunker>();
			if (bunker == null) {
				return false;
			}
		}
		playerController.ApplyBunker(bunker, true, true);

		playerController.CameraController.InitCamera();

		return true;
	}

    /// <summary>
    /// Mode 5 entry: the player and lansquenets run to their boarding points with the UI hidden.
    /// </summary>
    public void RunGetonVeichle()
    {
        OrderPlayerRunGetonVeichle();
        OrderLansquenetRunGetonVeichle();
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
    }

    /// <summary>
    /// Placement matches OrderPlayerEnterScene. Afterwards a GetonByRoute route is preferred over a
    /// single GetonPoint.
    /// </summary>
    private bool OrderPlayerRunGetonVeichle()
    {
        GameObject enterPointObject = GameObject.Find(enterPointPlayerName);
        if (enterPointObject == null)
        {
            return false;
        }
        playerController.gameObject.transform.position = enterPointObject.transform.position;
        playerController.gameObject.transform.eulerAngles = enterPointObject.transform.eulerAngles;

        FBunker bunker = enterPointObject.GetComponent<FBunker>();
        if (bunker == null)
        {
            GameObject bunker0Object = GameObject.Find(bunker0Name);
            if (bunker0Object == null)
            {
                return false;
            }
            bunker = bunker0Object.GetComponent<FBunker>();
            if (bunker == null)
            {
                return false;
            }
        }
        playerController.ApplyBunker(bunker, true, true);

        playerController.CameraController.InitCamera();

        FEnterPoint ep = enterPointObject.GetComponent<FEnterPoint>();
        if (ep != null)
        {
            if (ep.GetonByRoute != null)
            {
                playerController.PlayerRoute(ep.GetonByRoute, null);
            }
            else if (ep.GetonPoint != null)
            {
                playerController.FindPath(ep.GetonPoint);
            }
        }
       
        return true;
    }

    /// <summary>
    /// Lansquenet i is sent to the GetonPoint of "EnterPoint_" + i, so lansquenet 0 uses
    /// "EnterPoint_0". Missing objects or points are skipped. Always returns false.
    /// </summary>
    public bool OrderLansquenetRunGetonVeichle()
    {
        OrderLansquenetEnterScene();
        for (int i = 0; i < playerController.LansqunetMgr.LansquenetList.Count; i++)
        {
            GameObject go = GameObject.Find("EnterPoint_" + i);
            if (go == null)
            {
                continue;
            }
            FEnterPoint ep = go.GetComponent<FEnterPoint>();
            if (ep == null || ep.GetonPoint == null)
            {
                continue;
            }
            playerController.LansqunetMgr.LansquenetList[i].MoveToAttackPos(ep.GetonPoint.gameObject);
        }

        return false;
    }

	/// <summary>
	/// Damage is switched off here and back on only in OnStopFindPath.
	/// </summary>
	private bool OrderPlayerGetPosition() {
		// 寻路到bunker0后，再由bunker0进入关卡流程
		GameObject bunker0Object = GameObject.Find(bunker0Name);
		if (bunker0Object == null) {
			return false;
		}

		FBunker bunker = bunker0Object.GetComponent<FBunker>();
		if (bunker == null) {
			return false;
		}

		Vector3 endPos = bunker.GetCoverPosition();
		FSystemSetting.DisableAllDamage();
		playerController.FindPath(endPos);

		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.AvatarCancelCamera, null, null);
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
		return true;
	}

	/// <summary>
	/// Logs and returns false with no movement if the leave point is missing, so nothing here would
	/// end the leave routine.
	/// </summary>
	private bool OrderPlayerLeaveScene() {
		GameObject leavePointObject = GameObject.Find(leavePointPlayerName);
		if (leavePointObject == null) {
			FDebug.LogError("FGameRoutine::OrderPlayerLeaveScene, leavePoint == null");
			return false;
		}

		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.AvatarCancelCamera, null, null);

		Vector3 endPos = leavePointObject.transform.position;
		FSystemSetting.DisableAllDamage();
		playerController.FindPath(endPos);

		if (FGlobalMiscData.Instance.IsChallengeNewMode()) {
		}
		return true;
	}

    /// <summary>
    /// Scheduled by name from FindPathLeaveGame. It fires AvatarGameEnd with false as the last
    /// argument, where DelayLeaveGame passes true.
    /// </summary>
    void DelayNotifyGameEnd()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.AvatarGameEnd, new PlayerCutscecesGameEnd(playerController.bPlayerWin, playerController, false), null);
    }

	/// <summary>
	/// Passes fadeOutDuration as the event's first parameter.
	/// </summary>
	void DelayNotifyFadeOut() {
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.NotifyFadeOverlayOut, fadeOutDuration, null);
		DelayShowLoadingBackground();
	}

	/// <summary>
	/// Passes fadeInDuration as the event's first parameter.
	/// </summary>
	void DelayNotifyFadeIn() {
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.NotifyFadeOverlayIn, fadeInDuration, null);
	}

	/// <summary>
	/// In vehicle levels these three wrappers return false without giving any order.
	/// </summary>
	public bool OrderLansquenetEnterScene() {
		if (FSectionMgr.Instance.IsInVehicleLevel())	// 载具关不在此逻辑
			return false;
		return playerController.OrderLansquenetEnterScene();
	}

	public bool OrderLansquenetGetPosition() {
		if (FSectionMgr.Instance.IsInVehicleLevel())	// 载具关不在此逻辑
			return false;		
		return playerController.OrderLansquenetGetPosition();
	}

	public bool OrderLansquenetLeaveScene() {
		if (FSectionMgr.Instance.IsInVehicleLevel())	// 载具关不在此逻辑
			return false;		
		return playerController.OrderLansquenetLeaveScene();
	}

	/// <summary>
	/// Returns false with no event when the pawn is null, or logs an error when no config exists
	/// for the type. tipText always comes from the argument, never from the config. The event is
	/// fired synchronously, so listeners run before this returns.
	/// </summary>
	private bool CameraLookAtTarget(FPawn pawn, string tipText, ECutscenesType type) {
		if (pawn == null) {
			return false;
		}

		if (type2Cutscenes.ContainsKey((int)type)) {
			CutscenesNormalEvent Cutscenes = type2Cutscenes[(int)type];

			PlayerCutscenesNormalEvent nid = new PlayerCutscenesNormalEvent(CutscenesType.CutscenesType_Event, pawn);
			nid.blendInTime = Cutscenes.blendInTime;
			nid.cutscenesDuration = Cutscenes.cutscenesDuration;
			nid.cutscenesFov = Cutscenes.cutscenesFov;
			nid.blendOutTime = Cutscenes.blendOutTime;
			nid.isPlayTipSound = Cutscenes.isPlayTipSound;
			nid.tipSound = Cutscenes.tipSound;
			nid.tipSoundDuration = Cutscenes.tipSoundDuration;
			nid.tipSoundDelayTime = Cutscenes.tipSoundDelayTime;
			nid.backgroundSoundScale = Cutscenes.backgroundSoundScale;
			nid.isDisplayTipText = Cutscenes.isDisplayTipText;
			nid.tipText = tipText;
			nid.tipTextDuiation = Cutscenes.tipTextDuiation;
			nid.gameEventTimeScale = Cutscenes.gameEventTimeScale;
			nid.distanceScale = Cutscenes.distanceScale;
			nid.minDistance = Cutscenes.minDistance;
			nid.minCutscenesEndFov = Cutscenes.minCutscenesEndFov;
			nid.fovModules = Cutscenes.fovModules;
			nid.cameraSpeed = Cutscenes.cameraSpeed;
			nid.disableDamageDelay = Cutscenes.disableDamageDelay;
			nid.isHideAvatar = Cutscenes.isHideAvatar;

			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.AvatarFetchCutscene, nid, null);

			return true;
		}

		FDebug.LogError("没有配置" + type.ToString() + "类型的相机!");

		return false;
	}
}
