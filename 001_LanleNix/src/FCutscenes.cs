/*
 * Drives the player camera through event-triggered cutscenes and the end-of-game sequence, and
 * also runs HUD side tasks: countdown, revive panels, time-limit beeps and boss spawn timing.
 * Events reach OnFireEvent once Start has attached them, and handlers copy each event's parameters
 * into fields and schedule later steps with Invoke. A normal cutscene moves cameraMoveType from
 * Unknown to Follow. CameraReturnCallbackFunc then switches it to Return, and Update's CameraFllow
 * steers the camera each frame until Cutscenes_NormalEvent_End resets it to Unknown. Game end runs
 * blend-in, Handle_Cutscenes_GameEnd and blend-out in that order, and the gameEnd flag then blocks
 * further cutscene events.
 */
using System;
using UnityEngine;

/// <summary>
/// Expects FPlayerController.Instance to exist by Start, because nearly every handler dereferences
/// playerController.
/// </summary>
public class FCutscenes : MonoBehaviour, IEventListener {
    /// <summary>
    /// Set by Handle_Cutscenes_GameEnd and cleared by Start or the pause-music event; while true,
    /// the game-end, cutscene and cutscene-end events are ignored and the boss timer cannot end a
    /// cutscene.
    /// </summary>
    public bool gameEnd {
        get {
            return _mGameEnd;
        }
        set {
            _mGameEnd = value;
        }
    }


    /// <summary>
    /// Gets the target pawn.
    /// </summary>
    /// <value>
    /// The target pawn.
    /// </value>
    public FPawn TargetPawn {
        // Set only by the last-target-position event, and only while the camera target is not the
        // player's pawn; null until then.
        get {
            return mTargetPawn;
        }
    }

    /// <summary>
    /// Attachs the event.
    /// </summary>
    public virtual void AttachEvent() {
        // Registers this component for every key in eventKeyArray; a key handled in OnFireEvent
        // but left out of the array never reaches it.
        for (int i = 0; i < eventKeyArray.Length; i++) {
            FGameRoot.rootEventDispatcher.AttachListenerNext (this, eventKeyArray [i]);
        }
    }

    /// <summary>
    /// 移除事件
    /// </summary>
    public virtual void DetachEvent() {
        // Walks the same array as AttachEvent, so registration and removal stay in step.
        for (int i = 0; i < eventKeyArray.Length; i++) {
            FGameRoot.rootEventDispatcher.DetachListenerNow (this, eventKeyArray [i]);
        }
    }

    /// <summary>
    /// Raises the fire event.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="param1">Param1.</param>
    /// <param name="param2">Param2.</param>
    public virtual bool OnFireEvent(uint key, System.Object param1, System.Object param2) {
        // Every branch returns true, including ignored events and unknown keys.
        switch (key) {
        //死亡镜头 游戏结束
        case FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCECES_GAMEEND:
            {
                // Only the first game-end event is acted on; repeats are dropped until the
                // pause-music event clears gameEnd.
                if (gameEnd == true)
                {
                    return true;
                }

                // The payload must be a PlayerCutscecesGameEnd; its gameResult is read right away.
                PlayerCutscecesGameEnd cutEvent = param1 as PlayerCutscecesGameEnd;
                this.gameEndEvent = cutEvent;
                gameEndResult = this.gameEndEvent.gameResult;
                // A lost game drops to a fixed 0.2 time scale. The scale itself is only applied
                // inside the blend-in, and only for a win.
                if (!cutEvent.gameResult) {
                    gameEndTimeScale = 0.2f;
                }
                // The blend-in runs once this event's result is stored, so the slowdown and tip
                // sound follow it.
                Handle_Cutscenes_GameEnd_BlendIn ();

                FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
                // By C# precedence this reads (sublevel found and it is an Award level) or
                // festival mode, so a festival game takes the short path even without a sublevel.
                if (sublevel != null && sublevel.levelType == ELevelType.Award|| FFestivalManager.IsFestivaling)
                {
                    // Short path: only blend-out runs, 0.5 s later; Handle_Cutscenes_GameEnd is
                    // not scheduled, so gameEnd is not set on this path.
                    Invoke ("Handle_Cutscenes_GameEnd_BlendOut", 0.5f);
                }
                else
                {
                    // The delay reuses the blend-in and hold times of the last normal cutscene (1
                    // and 5 before any cutscene) times the time scale left by the blend-in: 1 + 5
                    // at scale 0.2 gives 1.2.
                    Invoke ("Handle_Cutscenes_GameEnd", (eventBlendInTime + eventCutscenesDuration) * Time.timeScale);
                    Invoke ("Handle_Cutscenes_GameEnd_BlendOut", (eventBlendInTime + eventCutscenesDuration) * Time.timeScale);
                }
            }
            break;
        // Synchronous variant: all three game-end steps run at once, with neither the gameEnd
        // guard nor the award or festival check.
        case FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCECES_GAMEEND2:
            {
                PlayerCutscecesGameEnd cutEvent = param1 as PlayerCutscecesGameEnd;
                this.gameEndEvent = cutEvent;
                gameEndResult = this.gameEndEvent.gameResult;
				Handle_Cutscenes_GameEnd_BlendIn ();
                Handle_Cutscenes_GameEnd (cutEvent);
                Handle_Cutscenes_GameEnd_BlendOut ();
            }
            break;
            //镜头运动事件
        case FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENES:
            {
                // One cutscene at a time: a new one is dropped, not queued, while another is in
                // Follow or Return mode or after game end.
                if (gameEnd == true)
                {
                    return true;
                }

                if (cameraMoveType != FCutscenes.CameraMoveType.CameraMoveType_Unknown)
                {
                    return true;
                }
                // The payload must be a PlayerCutscenesNormalEvent.
                PlayerCutscenesNormalEvent cutEvent = param1 as PlayerCutscenesNormalEvent;
                Handle_Cutscenes_NormalEvent (cutEvent);
            }
            break;
        case FEventDefine.FGAME_EVENT_KEY_LAST_TARGET_POS:
            {
                LastTargetPositionEvent lastTargetEnent = param1 as LastTargetPositionEvent;
                // The as-cast yields null for a null target as well, so the target is recorded
                // both before any cutscene and when the current one points at a non-player pawn.
                if(this.cameraTarget as FPlayerPawn == null )
                {
                    // The stored position prefers the FCameraTrget child when there is one;
                    // targetPawnPos is the fallback Handle_Cutscenes_NormalEvent uses for FOV when
                    // cameraTarget is null.
                    this.mTargetPawn = lastTargetEnent.targetPawn;
                    this.targetPawnPos = this.mTargetPawn.transform.position;
                    this.cameraTar = this.mTargetPawn.gameObject.GetComponentInChildren<FCameraTrget>();
                    if (this.cameraTar)
                    {
                        this.targetPawnPos = this.cameraTar.gameObject.transform.position;
                    }
                }
            }
            break;

        case GameLogicEventDefs.EVENT_UI_COUNTDOWN:
            {
                CountdownUIEvent countdownUIEvent = param1 as CountdownUIEvent;
                // Showing needs the current sublevel for its level type; hiding does not.
                if(countdownUIEvent.isShow)
                {
                    FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
                    if (sublevel != null)
                    {
                        if (playerController
                            && playerController.MyHUD
                            && playerController.MyHUD.countDown)
                        {
                            playerController.MyHUD.countDown.Show(sublevel.levelType);
                        }
                    }
                }
                else
                {
                    if (playerController
                        && playerController.MyHUD
                        && playerController.MyHUD.countDown)
                    {
                        playerController.MyHUD.countDown.Hide();
                    }
                }
            }
            break;

        case GameLogicEventDefs.EVENT_TIME_LIMIT_WARNNING:
            {
                // A warning that is already counting down ignores new warnings until
                // UpdateTimeLimitWarnning finishes it.
                if (isStartWarnning == false)
                {
                    TimeLimitWarnningEvent e = param1 as TimeLimitWarnningEvent;
                    totalRemainTime = e.remainTime;
                    // Restarts the one-second accumulator, so the first beep comes a full second
                    // after the event.
                    remianTimer = 0;
                    isStartWarnning = true;
                }
            }
            break;

        case FEventDefine.FGAME_EVENT_KEY_CHLG_REVIVE:
            {
                // Invoke counts game time, so this 1.5 s delay stretches when the time scale is
                // below 1.
                Invoke ("ChlgShowRevivePanel", 1.5f);
                break;
            }

        case FEventDefine.FGAME_EVENT_KEY_FESTIVAL_JOIN_MEMBER_C2S:
            {
                Invoke ("FestivalShowRevivePanel", 1.5f);
                break;
            }

            //镜头运动结束事件
        case FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENES_END_PAWN:
            {
                if (gameEnd == true)
                {
                    return true;
                }

                if (cameraMoveType == FCutscenes.CameraMoveType.CameraMoveType_Unknown)
                {
                    return true;
                }

                // A payload that is a different pawn from the current camera target is ignored; a
                // null or non-pawn payload ends the cutscene whatever its target.
                FPawn target = param1 as FPawn;
                if (target != null)
                {
                    if (cameraTarget != target)
                    {
                        return true;
                    }
                }
                Cutscenes_NormalEvent_End ();
            }
            break;
        case FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENES_END:
            {
                if (gameEnd == true)
                {
                    return true;
                }

                if (cameraMoveType == FCutscenes.CameraMoveType.CameraMoveType_Unknown)
                {
                    return true;
                }
                // Same guards as the pawn variant above, minus the target check.
                Cutscenes_NormalEvent_End ();
            }
            break;

        case FEventDefine.FGAME_EVENT_KEY_BOSS_BIRTH_CUTCENE_HINT:
            // Both values arrive boxed: param1 must be an int resource id and param2 a uint birth
            // time in milliseconds, or the unboxing casts throw.
            if(param1 != null && param2 != null )
            {
                SetBossBirthCutsceneTimer ((int)param1, (uint)param2);
            }
            break;
        case FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENES_PAUSEMUSIC:
            // Clears the game-end lock so later cutscene and game-end events are handled again,
            // and makes a new-challenge blend-out pause until Handle_Cutscenes_GameEnd overwrites
            // the flag from its event.
            gameEnd = false;
            gameEnePauseGame = true;
            break;

        default:
            break;
        }
        return true;
    }

    public virtual void CutscenesStart() {
        FGameRoot.rootEventDispatcher.FireSynchorEvent (FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENESSTART, null, null);
    }

    public virtual void CutscenesEnd() {
        FGameRoot.rootEventDispatcher.FireSynchorEvent (FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENESEND, null, null);
    }

    /// <summary>
    /// Gets the listener priority.
    /// </summary>
    /// <returns>The listener priority.</returns>
    /// <param name="eventKey">Event key.</param>
    public virtual int GetListenerPriority(uint eventKey) {
        // Same priority for every key.
        return 0;
    }

    //玩家复活
    private void ChlgShowRevivePanel()
    {
        FDebug.Log("---FCutscenes.ChlgShowRevivePanel");
        if (playerController == null) {
            FFileLogger.LogError ("ChlgShowRevivePanel(): this.playerController = null!");
        }
        if (playerController.MyHUD == null) {
            FFileLogger.LogError ("ChlgShowRevivePanel(): MyHUD = null!");
        }
        if (FGlobalPlayerData.Instance == null) {
            FFileLogger.LogError ("FGlobalPlayerData.Instance = null!");
        }
        // Pauses under the Challenge reason, then flags the revive pause on whichever challenge
        // system is active; the classic one is checked before new mode.
        FGameRoot.PauseGame (PAUSE.Challenge);
        if(FChallengeManager.IsChlging)
        {
            FGameManager.Instance.IsInChlgRevivePause = true;
        }
        else if(FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            FChallengeNewManager.Instance.IsInChlgRevivePause = true;
        }
        if(playerController.MyHUD.fightChlgRevive != null)
        {
            // Stays 0 when neither challenge system is active, so the panel is then shown with
            // zero revives.
            int revivedTime = 0;
            if(FChallengeManager.IsChlging)
            {
                revivedTime = FGlobalPlayerData.Instance.ChlgLeftReviveTimes;
            }
            else if(FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                revivedTime = FChallengeNewManager.Instance.ChlgLeftReviveTimes;
            }
            playerController.MyHUD.fightChlgRevive.Show (revivedTime);
        }
    }

    private void FestivalShowRevivePanel()
    {
        FDebug.Log("---FCutscenes.FestivalShowRevivePanel");
        if (playerController == null) {
            FFileLogger.LogError ("FestivalShowRevivePanel(): this.playerController = null!");
        }
        if (playerController.MyHUD == null) {
            FFileLogger.LogError ("FestivalShowRevivePanel(): MyHUD = null!");
        }
        if (FGlobalPlayerData.Instance == null) {
            FFileLogger.LogError ("FGlobalPlayerData.Instance = null!");
        }
        // Pauses like the challenge revive, but takes the remaining count from the festival
        // manager and sets no revive-pause flag.
        FGameRoot.PauseGame (PAUSE.Challenge);
        if(playerController.MyHUD.fightFestivalRevive != null)
        {
            playerController.MyHUD.fightFestivalRevive.Show (FFestivalManager.Instance.FestivalRestReviveTimes);
        }
    }

    #region Cut Scenes Event
    /// <summary>
    /// Handle_Cutscenes s the events.
    /// </summary>
    private void Handle_Cutscenes_GameEnd_BlendIn()
    {
        // Stops the task level from spawning; other level types are left untouched.
        FTaskLevel taskLevel = FGameManager.Instance.GameLevel as FTaskLevel;
        if (taskLevel != null)
        {
            taskLevel.pauseToSpawn = true;
        }
        playerController.MyHUD.crosshairMgr.HideAllCrosshairs();
        // Cancels aiming here; together with the crosshair, scope and PLAYER_SHOW_UI steps,
        // nothing from normal play stays on screen over the ending.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(false, Time.time), null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGAME_EVENT_KEY_CONFIRMGUN_UI_SHOW, null, null);
        // Loss: the tip sound plays at once with the reciprocal of the current time scale (2 at
        // scale 0.5), and the time scale is not changed here. Win: time slows to gameEndTimeScale
        // except in new challenge mode, and the tip sound follows later through
        // TipSoundEventCallback.
        if (!gameEndResult)
        {
            if (tipSound != null)
            {
                playerController.PlaySound(tipSound, 1/Time.timeScale);
            }
        }
        else
        {
            if (!FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                FGameRoot.SetTimeScale(gameEndTimeScale);
            }
            // Outside new challenge mode Time.timeScale is already the slowed value here, so a 1 s
            // delay at scale 0.2 passes 0.2.
            Invoke("TipSoundEventCallback", tipSoundDelayTime * Time.timeScale);
        }
        playerController.IsInCutscene = true;
        playerController.MyHUD.SetSniperScopeVisible(false);

        playerController.CameraController.LockCamera(false);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
    }

    private void Handle_Cutscenes_GameEnd(PlayerCutscecesGameEnd cutEvent)
    {
        // The controller is replaced by the one carried in the event; a null player leaves gameEnd
        // false and skips the rest.
        playerController = cutEvent.player;
        if(null == playerController)
        {
            return;
        }
        // A normal cutscene still running is forced through return and end, so camera, visibility
        // and damage are restored before the game-end state is set; the return must come first
        // because CameraReturnCallbackFunc does nothing once the mode is Unknown.
        if(cameraMoveType != CameraMoveType.CameraMoveType_Unknown)
        {
            CameraReturnCallbackFunc();
            Cutscenes_NormalEvent_End();
        }

        gameEndResult = gameEndEvent.gameResult;
        gameEnd = true;
        // postGameEnd stops Return-mode camera movement in CameraFllow.
        playerController.postGameEnd = true;
        // Decides whether a new-challenge blend-out pauses the game.
        gameEnePauseGame = gameEndEvent.pauseGame;
        return;
    }

    private void Handle_Cutscenes_GameEnd_BlendOut()
    {
        // New challenge mode finishes here: unloading and collection happen only when the next
        // level uses a different scene, and the pause depends on the event's pauseGame flag.
        if(FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            FChallengeNewManager.Instance.OnExitChallengeLevel(FGlobalMiscData.ProgressInfo.CurLevelID, gameEndResult);
            if(!FChallengeNewManager.Instance.IsSameSceneWithLastLevel)
            {
                playerController.MyHUD.uiLoader.UnloadUselessRes();
                FPoolUtils.ReleaseInactive();
                FGameRoot.GC();
            }
            if(gameEnePauseGame)
            {
                FGameRoot.PauseGame(PAUSE.Challenge);
            }
            return;
        }

        // Every other mode frees unused UI resources and inactive pooled objects and runs a
        // collection before taking a result path.
        playerController.MyHUD.uiLoader.UnloadUselessRes();
        FPoolUtils.ReleaseInactive();
        FGameRoot.GC();

        // PVP is the only mode on this path that is not paused.
        if (!FGlobalMiscData.Instance.IsPVPMode()) {
            FGameRoot.PauseGame (PAUSE.Challenge);
        }

        // Result paths are exclusive and checked in this order: festival, expedition, classic
        // challenge, then the default level flow.
        if (FFestivalManager.IsFestivaling) {
            FGameManager gameManager = FGameManager.GetGameManager ();
            if (gameManager != null) {
                gameManager.FestivalGameEndReq_C2S (gameEndResult);
            }
        }else if (FGlobalMiscData.Instance.IsExpeditionMode()) {
            if (gameEndResult) {
                FGameRoot.Instance.expeditionMgr.SavePlayerBattle ();
                if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null) {
                    FPlayerController.Instance.myHUD.winExpedition.Show ();
                }
            } else {
                if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null) {
                    FPlayerController.Instance.myHUD.fightFail.Show ();
                }
            }
        }  else if (FChallengeManager.IsChlging) {
            // Score and money are computed before either branch saves results.
            FGameManager.Instance.CalculateChlgScoreAndMoney ();
            if (gameEndResult) {
                FGameManager.Instance.SaveChlgStageResult ();
                FChallengeManager.SetCurLevelPassed ();
                FGameManager.Instance.SaveChlgLevelResult (FChallengeManager.lastLevelIdx);
                // After a won battle level, the progress level id moves to
                // FChallengeManager.curLevelID, its tasks are rebuilt and the stage result is
                // shown with no server request; a won award level sends the request instead.
                if (FChallengeManager.IsBattleLevel (FChallengeManager.lastLevelIdx)) {
                    FDebug.Log("---battle level ends, load award level directly");
                    FGlobalMiscData.ProgressInfo.CurLevelID = FChallengeManager.curLevelID;
                    FTaskManager.ClearAndInitTasksWith (FGlobalMiscData.ProgressInfo.CurLevelID);
                    if (FPlayerController.Instance.MyHUD.stageResult != null) {
                        FPlayerController.Instance.MyHUD.stageResult.Show (3f,ELevelType.Pass,true,true);
                    }
                } else {
                    //award level
                    FDebug.Log("---award level ends, request server");
                    FGameManager.Instance.ChlgGameEndReq_C2S (gameEndResult, true);
                }
            } else {
                // A loss saves the level at curLevelIdx, while a win saves lastLevelIdx.
                FGameManager.Instance.SaveChlgLevelResult (FChallengeManager.curLevelIdx);
                FGameManager.Instance.ChlgGameEndReq_C2S (gameEndResult, true);
            }


        } else {

            // Only standalone PVE with networking on sends the end request; the local win and fail
            // panels below are shown only with networking off.
            if (LoginControl.NET_TOGGLE && FGlobalMiscData.Instance.IsStandalonePVEMode()) {
                FGameManager gameManager = FGameManager.GetGameManager ();
                if (gameManager != null) {
                    gameManager.GameEndReq_C2S (gameEndResult);
                }
            }

            if (gameEndResult) {//胜利
                //level play report server
                if (FGameRoot.Instance.levelMgr.IsFirstIn(FGlobalMiscData.ProgressInfo.CurLevelID))
                {
                    if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001001)
                    {
                        FPlayerReportMgr.SendPlayerReport(4102);
                    }
                    else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001002)
                    {
                        FPlayerReportMgr.SendPlayerReport(4202);
                    }
                    else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001003)
                    {
                        FPlayerReportMgr.SendPlayerReport(5102);
                    }
                    else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001004)
                    {
                        FPlayerReportMgr.SendPlayerReport(7103);
                    }
                    else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001005)
                    {
                        FPlayerReportMgr.SendPlayerReport(20102);
                    }
                    else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001006)
                    {
                        FPlayerReportMgr.SendPlayerReport(40102);
                    }
                    else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001007)
                    {
                        FPlayerReportMgr.SendPlayerReport(50102);
                    }
                    else if (FGlobalMiscData.ProgressInfo.CurLevelID == 1001008)
                    {
                        FPlayerReportMgr.SendPlayerReport(60102);
                    }
                }

                FSenceMusicManager senceMusicManager = Camera.main.GetComponent <FSenceMusicManager>();
                senceMusicManager.OnPlayerVectory ();
                // Reset right after the victory music, so any later read of gameEndResult sees
                // false.
                gameEndResult = false;

                FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
                // A missing or elite sublevel returns here, which also skips the max-passed
                // update, task clearing and the PLAYER_SHOW_UI event below.
                if (sublevel == null)
                {
                    return;
                }
                if(sublevel.isElite)
                {
                    return;
                }

                // The max passed level only grows: replaying level 12 with a max of 15 leaves 15.
                if (FGlobalMiscData.ProgressInfo.CurLevelID > FGlobalMiscData.ProgressInfo.MaxPassedLevelID)
                {
                    FGlobalMiscData.ProgressInfo.MaxPassedLevelID = FGlobalMiscData.ProgressInfo.CurLevelID;
                }
                if (!LoginControl.NET_TOGGLE) {
                    FGlobalMiscData.Instance.RefreshTutorialPhaseAtLevelEnd ();
                    playerController.myHUD.fightWin.Show();
                }
            } else {//失败
                if (!LoginControl.NET_TOGGLE) {
                    playerController.myHUD.fightFail.Show();
                }
                FSenceMusicManager senceMusicManager = Camera.main.GetComponent <FSenceMusicManager>();
                senceMusicManager.OnPlayerFail ();
            }

            if (!LoginControl.NET_TOGGLE) {
                FTaskManager.Instance.ClearTasks();
            }

            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
        }
    }

    private void TipSoundEventCallback()
    {
        // Honours the global sound switch; when it is off, neither the voice event nor the end
        // callback happens.
        if (FGlobalMiscData.IsPlaySound == false) {
            return;
        }
        if (tipSound != null)
        {
            // Starts the voice event with backgroundSoundScale, plays the clip with its reciprocal
            // (0.5 gives 2), and schedules the stop after the clip's own length.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAY_VOICE, new StartVoiceEvent(backgroundSoundScale, backgroundSoundBlendDuration), null);
            playerController.PlaySound(tipSound, 1 / backgroundSoundScale);
            Invoke("TipSoundEventEndCallback", tipSound.length);
        }
    }

    private void TipSoundEventEndCallback()
    {
        // Ends the voice event with the fixed values 1 and 0.5.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_STOP_VOICE, new StopVoiceEvent(1f, 0.5f), null);
    }

    private void NormalTipSoundEventCallback()
    {
        if (FGlobalMiscData.IsPlaySound == false)
        {
            return;
        }
        if (tipEventSound != null)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAY_VOICE, new StartVoiceEvent(tipEventBackgroundSoundScale, backgroundSoundBlendDuration), null);
            FDebug.Log("NormalTipSoundEventCallback:" + tipEventBackgroundSoundScale);
            playerController.PlaySound(tipEventSound, 1 / tipEventBackgroundSoundScale);
            // Unlike the game-end tip, the stop is timed by tipEventSoundDuration from the event,
            // not by the clip length.
            Invoke("NormalTipSoundEventEndCallback", tipEventSoundDuration);
        }
    }

    private void NormalTipSoundEventEndCallback()
    {
        // After game end the voice started for this tip is left running; the stop is sent only
        // during normal play.
        if (FPlayerController.Instance.gameEnd == false)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_STOP_VOICE, new StopVoiceEvent(1f, 0.5f), null);
        }
    }

    private void TipTextCallback()
    {
        // Uses the same test as the step that shows the billboard in Handle_Cutscenes_NormalEvent.
        if (playerController.MyHUD.billBoard != null && tipText != string.Empty)
        {
            playerController.MyHUD.billBoard.gameObject.SetActive(false);
        }
    }

    private void Handle_Cutscenes_NormalEvent(PlayerCutscenesNormalEvent cutEvent)
    {
        // Each event overwrites these fields, so Inspector values for them only last until the
        // first cutscene; blend-in, hold and blend-out times go to the private event* copies
        // instead.
        this.eventBlendInTime = cutEvent.blendInTime;
        this.eventCutscenesDuration = cutEvent.cutscenesDuration;
        this.cutscenesFov = cutEvent.cutscenesFov;
        this.eventBlendoutTime = cutEvent.blendOutTime;
        this.isPlayTipSound = cutEvent.isPlayTipSound;
        this.tipEventSound = cutEvent.tipSound;
        this.tipEventSoundDuration = cutEvent.tipSoundDuration;
        this.tipEventBackgroundSoundScale = cutEvent.backgroundSoundScale;
        this.tipEventSoundDelayTime = cutEvent.tipSoundDelayTime;
        this.isDisplayTipText = cutEvent.isDisplayTipText;
        // An empty translated text skips the billboard below.
        this.tipText = FTableMgr.Instance.TryGetTranslation (cutEvent.tipText);
        this.tipTextDuiation = cutEvent.tipTextDuiation;
        this.gameEventTimeScale = cutEvent.gameEventTimeScale;
        this.disableDamageDelay = cutEvent.disableDamageDelay;
        this.eventMinDistance = cutEvent.minDistance;
        this.eventMinCutscenesEndFov = cutEvent.minCutscenesEndFov;
        this.eventFovModules = cutEvent.fovModules;

        this.isHideAvatar = cutEvent.isHideAvatar;//事件隐藏玩家模型

        this.isBossIntroduce = cutEvent.isBossIntroduce;
        this.bossFOV = cutEvent.bossFOV;
        // A null target in the event keeps the previous target; the FCameraTrget child is looked
        // up again only when the target changes.
        if(this.cameraTarget != cutEvent.targetPawn && cutEvent.targetPawn != null )
        {
            this.cameraTarget = cutEvent.targetPawn;
            this.cameraTar = cameraTarget.gameObject.GetComponentInChildren<FCameraTrget>();
        }
        // The time scale changes first, so every delay below is multiplied by the new scale: a 1 s
        // tip delay at 0.5 passes 0.5.
        FGameRoot.SetTimeScale(gameEventTimeScale);
        Invoke("NormalTipSoundEventCallback", tipEventSoundDelayTime * Time.timeScale);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(false), null);
        playerController.StopAllSkill(false);
        if (playerController.MyHUD.billBoard != null && tipText != string.Empty)
        {
            playerController.MyHUD.billBoard.gameObject.SetActive(true);
            playerController.MyHUD.billBoard.text = tipText;
            playerController.MyHUD.billBoard.gradientTop = Color.green;
            Invoke("TipTextCallback", tipTextDuiation * Time.timeScale);
        }


        // Saves the camera's axes at the start; CameraReturnCallbackFunc and Return mode rebuild
        // the home position from them.
        cameraStartForward = playerController.CameraController.gameObject.transform.forward;
        cameraStartUp = playerController.CameraController.gameObject.transform.up;
        cameraStartRight = playerController.CameraController.gameObject.transform.right;
        Vector3 targetPos = cameraTarget.gameObject.transform.position;
        if(this.cameraTar == null)
        {
            //find target from child
            this.cameraTar = cameraTarget.gameObject.GetComponentInChildren<FCameraTrget>();
        }
        if (cameraTar)
        {
            targetPos = cameraTar.gameObject.transform.position;
        }
        else
        {
            FDebug.Log("No cameraTar");
        }
        // Example: 10 units to the target, blendInTime 1 and time scale 0.5 give 20 units per
        // second.
        cameraSpeed = ((targetPos - playerController.CameraController.CameraObject.transform.position).magnitude) / (eventBlendInTime*Time.timeScale);
        Vector3 dir = targetPos - playerController.CameraController.CameraObject.transform.position;
        dir = dir.normalized;
        // Degrees per second: a 45 degree turn with blendInTime 1 and time scale 0.5 gives 90;
        // CameraFllow converts it to radians per frame.
        cameraRotationSpeed = Vector3.Angle(dir, playerController.CameraController.gameObject.transform.forward) / (eventBlendInTime*Time.timeScale);
        if (playerController.IsCrouching())
        {
            playerController.ChangeToState(FPlayerController.EPlayerState.PlayerState_Min, false);
        }
        else if (playerController.IsStanding())
        {
            playerController.ChangeToState(FPlayerController.EPlayerState.PlayerState_Stand, false);
        }
        playerController.CameraController.LockCamera(false);
        playerController.MyHUD.SetSniperScopeVisible(false);
        // The player model is hidden unless the cutscene targets the player's own pawn; then the
        // look point is raised 1.3 on y through cameraTargetOffset, which stays raised for later
        // cutscenes.
        if (cutEvent.targetPawn != playerController.MyPawn)
        {
            playerController.SetVisible(false);
        }
        else
        {
            playerController.SetVisible(true);
            this.cameraTargetOffset.y = 1.3f;
        }
        cameraMoveType = CameraMoveType.CameraMoveType_Follow;
        if (playerController)
        {
            playerController.StopFire();
        }
        cameraStartPos = playerController.CameraController.CameraObject.transform.position;
        // Return is scheduled after blend-in plus hold, scaled like the other delays; an end event
        // can finish the cutscene sooner, and the callback then does nothing because the mode is
        // Unknown.
        Invoke("CameraReturnCallbackFunc", (eventBlendInTime + eventCutscenesDuration)*Time.timeScale);
        // End FOV scales inversely with distance: minDistance 5, distance 10, end FOV 60 and
        // modules 10 give 5/10*60*10 = 300, then capped by the event's maxFov. Distances under
        // 0.001 drop the distance ratio to avoid dividing by zero, and with no target at all the
        // value stays 1.
        float maxCutscenesEndFov = 1;
        if(null != cameraTarget)
        {
            float distance = (cameraTarget.transform.position - playerController.Player.transform.position).magnitude;
            if(distance < 0.001f)
            {
                maxCutscenesEndFov = eventMinCutscenesEndFov * eventFovModules;
            }
            else
            {
                maxCutscenesEndFov = eventMinDistance / distance * eventMinCutscenesEndFov * eventFovModules;
            }
        }
        else if(this.targetPawnPos.magnitude > 0.1f)
        {
            float distance = (this.targetPawnPos - playerController.Player.transform.position).magnitude;
            if (distance < 0.001f)
            {
                maxCutscenesEndFov = eventMinCutscenesEndFov * eventFovModules;
            }
            else
            {
                maxCutscenesEndFov = eventMinDistance / distance * eventMinCutscenesEndFov * eventFovModules;
            }
        }
        // A boss introduction uses bossFOV instead and shows the intro menu once the blend-in
        // ends.
        if(isBossIntroduce)
        {
            this.playerController.CameraController.ChangeFOV(bossFOV, true, eventBlendInTime*Time.timeScale);
            Invoke("BossIntroduce", eventBlendInTime*Time.timeScale);
        }
        else
        {
            playerController.CameraController.ChangeFOV(Mathf.Min(maxCutscenesEndFov, cutEvent.maxFov), true, eventBlendInTime * Time.timeScale);
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENESSTART, null, null);
        playerController.MyHUD.crosshairMgr.HideAllCrosshairs();
        // Damage stays off for the whole cutscene; Follow mode repeats this every frame, and
        // Cutscenes_NormalEvent_End turns it back on after disableDamageDelay.
        FSystemSetting.DisableAllDamage();
    }

    private void BossIntroduce()
    {
        FDebug.Log("Bosss Introduction: Target Pawn id = " + cameraTarget.npcResId);
        if(FPlayerController.Instance.myHUD && FPlayerController.Instance.myHUD.bossIntroInfoMenu)
        {
            FPlayerController.Instance.myHUD.bossIntroInfoMenu.Show(cameraTarget.npcResId);
        }
    }

    private void Cutscenes_NormalEvent_End()
    {
        // The mode is set to Unknown first, so a pending CameraReturnCallbackFunc or the boss
        // timer does nothing afterwards.
        cameraMoveType = CameraMoveType.CameraMoveType_Unknown;
        FGameRoot.ResumeGame(PAUSE.Normal);
        FDebug.Log("camera return end!");

        // Euler x comes back in 0 to 360; values above 180 become negative so pitch is signed: 350
        // becomes -10 and is passed on as 10.
        float y = playerController.CameraController.CameraObject.transform.eulerAngles.y;
        float x = playerController.CameraController.CameraObject.transform.eulerAngles.x;
        if (x > 180)
        {
            x -= 360f;
        }
        playerController.CameraController.SetBaseCameraRotation(y, -x);

        // UI comes back only if the game has not ended in the meantime.
        if (FPlayerController.Instance.gameEnd == false)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(true), null);
        }
		playerController.CameraController.UnlockCamera();
		playerController.SetVisible(true);
        if (playerController.MyPawn.weaponManager.currentWeapon != null)
            playerController.MyPawn.weaponManager.currentWeapon.SetWeaponVisible(true);
        playerController.UpdateCrosshair();
        // Damage returns through Invoke after disableDamageDelay seconds of game time.
        DeleayEnableAllDamage(disableDamageDelay);
        // The end event is fired asynchronously, unlike the synchronous start event.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent (FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENESEND, null, null);
    }

    /// <summary>
    /// Cameras the follow.
    /// </summary>
    private void CameraFllow()
    {
        // Runs every frame from Update. Follow turns the camera toward the target without moving
        // it; Return moves it back toward the saved home position while the FOV blends back.
        if(cameraMoveType == CameraMoveType.CameraMoveType_Unknown)
        {
            return;
        }
        if(cameraMoveType == CameraMoveType.CameraMoveType_Follow)
        {
            FSystemSetting.DisableAllDamage();
            Vector3 pos = GetCameraTargetPosition();
            // A zero result means there is no target: the frame is skipped and Follow continues
            // until the return is scheduled.
            if (pos == Vector3.zero)
            {
                return;
            } 
            
            Vector3 curPos = playerController.CameraController.CameraObject.transform.position;
            Vector3 cameraStartForward = playerController.CameraController.CameraObject.transform.forward;

            Vector3 dir = pos - curPos;
            dir = dir.normalized;
            // Within 1 degree the camera snaps onto the target direction; otherwise it turns at
            // most cameraRotationSpeed degrees per second, so 90 at a deltaTime of 0.02 allows 1.8
            // degrees.
            if (Vector3.Angle(dir, playerController.CameraController.gameObject.transform.forward) < 1f)
            { //到达标靶
                cameraStartForward = dir;
            }
            else
            {
                cameraStartForward = Vector3.RotateTowards(cameraStartForward, dir, cameraRotationSpeed / 180 * Mathf.PI * Time.deltaTime, 0);
            }
            playerController.CameraController.CameraObject.gameObject.transform.forward = cameraStartForward;
        }
        else
        {
            // After game end the return movement stops and the camera stays where it is.
            if(playerController.postGameEnd)
            {
                return;
            }
            bool isCameraMoveEnd = false;
            // The home position is rebuilt only when the player has moved more than 0.01 units
            // (0.0001 squared), so the camera returns to a player who moved.
            if((playerController.Player.transform.position - playerPosition).sqrMagnitude > 0.0001f)
            {
                playerPosition = playerController.Player.transform.position;
                //general pos
                Vector3 pos = playerController.Player.transform.position;
                pos -= cameraStartForward * playerController.CameraController.CurDistanceOffset;
                pos += cameraStartUp * playerController.CameraController.CurVerticalOffset;
                pos += cameraStartRight * playerController.CameraController.CurHorizontalOffset;
                cameraStartPos = pos;
            }
            Vector3 startPos = cameraStartPos;
            Vector3 curPos = playerController.CameraController.CameraObject.transform.position;
            Vector3 diff = startPos - curPos;
            // Arrival means within about 0.32 units (0.1 squared), or a step that would overshoot,
            // in which case the camera snaps onto the home position.
            if (diff.sqrMagnitude <= 0.1f)
            {
                isCameraMoveEnd = true;
            }
            else
            {
                Vector3 dir = diff;
                dir = dir.normalized;
                dir *= cameraSpeed;
                if((dir * Time.deltaTime).sqrMagnitude >= (startPos - curPos).sqrMagnitude)
                {
                    isCameraMoveEnd = true;
                    curPos = startPos;
                }
                else
                {
                    curPos += dir * Time.deltaTime;
                }
                playerController.CameraController.CameraObject.transform.position = curPos;
            }

            // The cutscene ends only once the camera is home and the FOV blend has also finished,
            // whichever comes last.
            if (isCameraMoveEnd && Mathf.Abs(playerController.CameraController.fOVStep) < 0.001f)
            {
                Cutscenes_NormalEvent_End();
            }
        }
    }

    /// <summary>
    /// Invoke takes a method name, so the delay goes through this wrapper and EnableAllDamage.
    /// </summary>
    private void DeleayEnableAllDamage(float deleay)
    {
        Invoke("EnableAllDamage", deleay);
    }

    private void EnableAllDamage()
    {
        FSystemSetting.EnableAllDamage();
    }

    /// <summary>
    /// Cameras the return callback function.
    /// </summary>
    private void CameraReturnCallbackFunc()
    {
        // Does nothing when the cutscene has already ended.
        if(cameraMoveType == CameraMoveType.CameraMoveType_Unknown)
        {
            return;
        }
        FDebug.Log("CameraReturnCallbackFunc");
        FGameRoot.ResumeGame(PAUSE.Normal);
        cameraMoveType = CameraMoveType.CameraMoveType_Return;
        //general pos
        Vector3 pos = playerController.Player.transform.position;
        playerPosition = pos;
        pos -= cameraStartForward * playerController.CameraController.CurDistanceOffset;
        pos += cameraStartUp * playerController.CameraController.CurVerticalOffset;
        pos += cameraStartRight * playerController.CameraController.CurHorizontalOffset;
        cameraStartPos = pos;

        Vector3 startPos = cameraStartPos;
        Vector3 curPos = playerController.CameraController.CameraObject.transform.position;
        Vector3 diff = startPos - curPos;
        // Unlike the blend-in, these speeds are not multiplied by the time scale: 6 units over a
        // blend-out of 1 gives 6 per second. The rotation value is the size of a vector
        // difference, not degrees, and Return mode does not read it.
        cameraSpeed = diff.magnitude / eventBlendoutTime;
        cameraRotationSpeed = (playerController.CameraController.gameObject.transform.forward - cameraStartForward).magnitude / eventBlendoutTime;
        playerController.CameraController.ChangeFOV(playerController.CameraController.DefaultFOV, true, eventBlendoutTime);
    }

    /// <summary>
    /// Updates the pos of camera.
    /// </summary>
    private void UpdateCameraRotation()
    {
        // Turns the camera toward the last recorded target only once a win has been stored and
        // before gameEnd is set, the window between the game-end blend-in and
        // Handle_Cutscenes_GameEnd.
        if (gameEnd == true)
        {
            return;
        }
        if (gameEndResult == false)
        {
            return;
        }
        if(this.mTargetPawn == null )
        {
            return;
        }
        Vector3 pos = this.targetPawnPos;
        if (this.mTargetPawn != null && this.cameraTar)
        {
            pos = this.cameraTar.gameObject.transform.position;
        }

        Vector3 dir = pos - playerController.CameraController.CameraObject.transform.position;
        dir = dir.normalized;
        Vector3 cameraStartForward = playerController.CameraController.CameraObject.transform.forward;
        // Each call closes deltaTime / (FOVBlendDuration * timeScale) of the gap to the target
        // direction: 0.02 with a 1 s blend at scale 0.2 closes a tenth.
        cameraStartForward += (dir - cameraStartForward) / playerController.CameraController.FOVBlendDuration * Time.deltaTime / Time.timeScale;
        playerController.CameraController.CameraObject.transform.forward = cameraStartForward;
    }

    private void UpdateTimeLimitWarnning()
    {
        if(isStartWarnning)
        {
            // Beeps once per second of game time: a remaining time of 3 beeps four times (totals
            // 2, 1, 0, -1) and then stops the audio source.
            remianTimer += Time.deltaTime;
			
            if(remianTimer > 1)
            {
                remianTimer -= 1;
                if(this.audio!= null && remainTimeNotEnoughAudioClip != null)
                {
                    this.audio.PlayOneShot(remainTimeNotEnoughAudioClip);
                }
                totalRemainTime -= 1;
                if(totalRemainTime < 0)
                {
                    isStartWarnning = false;
                    if(this.audio != null && this.audio.enabled)
                    {
                        this.audio.Stop();
                    }
                }
            }
        }
    }

    public float blendInTime = 1;
    public float cutscenesDuration = 5;
    public float cutscenesFov = 15;
    public float blendOutTime = 1;
    /// <summary>
    /// These copies hold the timing actually used, taken from each cutscene event; their defaults
    /// 1, 5 and 1 apply to the game-end delay before any cutscene has run.
    /// </summary>
    private float eventBlendInTime = 1;
    private float eventCutscenesDuration = 5;
    private float eventBlendoutTime = 1;
    public bool isPlayTipSound = false;
    public AudioClip tipSound;
    public float tipSoundDelayTime = 1;
    public float tipSoundDuration = 1;
    public float backgroundSoundScale = 0.5f;
    public float backgroundSoundBlendDuration = 0.5f;
    public bool isDisplayTipText = false;
    public string tipText;
    public float tipTextDuiation = 1;
    /// <summary>
    /// Applied on a won game end; a loss overwrites it with 0.2.
    /// </summary>
    public float gameEndTimeScale = 0.2f;
    public float gameEventTimeScale = 0.5f;
    public float disableDamageDelay = 0f;

    private AudioClip tipEventSound;
    private float tipEventSoundDuration = 1;
    private float tipEventBackgroundSoundScale = 0.5f;
    private float tipEventSoundDelayTime = 1;

    public float eventMinCutscenesEndFov = 60;
    public float eventMinDistance = 5;
    public float eventFovModules = 10;

    public GameObject cutscenesEndSound;

    public bool isHideAvatar = true;  //事件隐藏玩家模型

    public bool isBossIntroduce = false;
    private PlayerCutscecesGameEnd gameEndEvent;
    public float minCutscenesEndFov = 60;
    public float minDistance = 5;
    public float fovModules = 10;
    /// <summary>
    /// Whether a new-challenge blend-out pauses; set from the game-end event and forced true by the
    /// pause-music event.
    /// </summary>
    private bool gameEnePauseGame = true;
    public float bossFOV = 10;
    private FPlayerController playerController;




    private Vector3 targetPawnPos = new Vector3();

    public float cameraSpeed = 4;
    public float cameraRotation = 3.14f;
    private bool _mGameEnd = false;
    private bool gameEndResult = false;
    private FPawn mTargetPawn = null;

    /// <summary>
    /// The camera start position.
    /// </summary>
    private Vector3 cameraStartPos = new Vector3();

    /// <summary>
    /// The player position.
    /// </summary>
    private Vector3 playerPosition = new Vector3();

    private Vector3 cameraStartForward = new Vector3();
    private Vector3 cameraStartUp = new Vector3();
    private Vector3 cameraStartRight = new Vector3();
    private float cameraRotationSpeed;

    public bool ignoreGameEndCutscenes = false;

    /// <summary>
    /// The keys attached and detached together; each one has a case in OnFireEvent.
    /// </summary>
    private uint[] eventKeyArray = new uint[]
    {
        FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCECES_GAMEEND ,
        FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENES ,
        FEventDefine.FGAME_EVENT_KEY_LAST_TARGET_POS ,
        FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENES_PAUSEMUSIC ,
        FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENES_END_PAWN ,
        FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCENES_END ,
        FEventDefine.FGAME_EVENT_KEY_CHLG_REVIVE,
        FEventDefine.FGAME_EVENT_KEY_FESTIVAL_JOIN_MEMBER_C2S,
        GameLogicEventDefs.EVENT_UI_COUNTDOWN,
        GameLogicEventDefs.EVENT_TIME_LIMIT_WARNNING,
        FEventDefine.FGAME_EVENT_KEY_BOSS_BIRTH_CUTCENE_HINT,
        FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCECES_GAMEEND2,
    };

    /// <summary>
    /// The pawn the current cutscene looks at; kept across cutscenes until an event names another.
    /// </summary>
    private FPawn cameraTarget;

    /// <summary>
    /// Optional FCameraTrget child of cameraTarget, used as the exact look point when present.
    /// </summary>
    private FCameraTrget cameraTar;

    public AudioClip  remainTimeNotEnoughAudioClip;

    private bool isStartWarnning = false;
    private float totalRemainTime;
    private float remianTimer;

    /// <summary>
    /// Added to the pawn position in GetCameraTargetPosition; set to a y of 1.3 when a cutscene
    /// targets the player's own pawn.
    /// </summary>
    public Vector3 cameraTargetOffset = new Vector3();

    /// <summary>
    /// Unknown means no cutscene is running, Follow covers blend-in and hold, and Return covers
    /// blending back to the player view.
    /// </summary>
    public enum CameraMoveType
    {
        CameraMoveType_Unknown,
        CameraMoveType_Follow,   //跟随吧
        CameraMoveType_Return,    //回摄像机位置
    }

    private void Start(){
        // Must be set before AttachEvent, since the event handlers dereference playerController.
        playerController = FPlayerController.Instance;
        if (playerController.MyHUD.billBoard != null) {
            playerController.MyHUD.billBoard.gameObject.SetActive (false);
        }
        gameEnd = false;
        isStartWarnning = false;

        AttachEvent ();
    }

    private void OnDestroy() 
    {
        playerController = null;
        DetachEvent();
    }

    // Update is called once per frame
    void Update () {
        // Per frame: camera first, then time-limit beeps, then the boss spawn timer, which can end
        // the current cutscene.
        CameraFllow();
        UpdateTimeLimitWarnning();
        UpdateBossBirthCutsceneTimer();
    }

    private CameraMoveType cameraMoveType = CameraMoveType.CameraMoveType_Unknown;


    Vector3 GetCameraTargetPosition()
    {
        Vector3 result = Vector3.zero;
        // The player pawn always uses the offset; other pawns prefer the FCameraTrget child and
        // fall back to position plus offset.
        if (cameraTarget is FPlayerPawn && cameraTarget != null)
        {
            result = cameraTarget.gameObject.transform.position + cameraTargetOffset;
        }
        else if (cameraTar != null)
        {
            result = cameraTar.gameObject.transform.position;
        }
        else if(cameraTarget != null)
		{
			result = cameraTarget.gameObject.transform.position + cameraTargetOffset;
		}
        return result;
    } 

	//boss birth cutscene
	private float bossBirthTimer = 0f;
	private void SetBossBirthCutsceneTimer(int pawnResId, uint birthTimeMs)
	{
        // Reset first, so an unknown pawn or one without a spawn animation leaves no timer
        // running.
        bossBirthTimer = 0f;
		var bossinfo = FTableMgr.Instance.soldierBaseTable.FindRecord(pawnResId);
		if(bossinfo == null)
        {
            return;
        }
        if(bossinfo.iPlaySpawnAnim == 0)
		{
			return;
		}
		
		// Time already passed since birth is subtracted: a 4 s animation, birth at 10000 ms and
		// now 11500 ms leave 2.5 s. A late report can reach zero or below, and then no timer runs.
		// The subtraction is only done when now is later, so the unsigned difference cannot wrap.
		uint nowms = FMatchTimerMgr.Instance.GetCurrentTime();
        if(nowms > birthTimeMs)
		{
            bossBirthTimer = bossinfo.fSpawnAnimDuration - (nowms - birthTimeMs) / 1000f;
		}
        else
        {
            bossBirthTimer = bossinfo.fSpawnAnimDuration;
        }
	}

	private void UpdateBossBirthCutsceneTimer()
    {
        if(bossBirthTimer > 0f)
		{
			// Counts down with RealTime.deltaTime rather than Time.deltaTime.
			bossBirthTimer -= RealTime.deltaTime;
            // The cutscene is ended once the time left drops below the blend-out time, e.g. 0.9 s
            // left with a blend-out of 1; later frames find the mode Unknown and do nothing.
            if(bossBirthTimer < eventBlendoutTime)
			{
				//cutscene end
                if (gameEnd == true)
                {
                    return;
                }

                if (cameraMoveType == FCutscenes.CameraMoveType.CameraMoveType_Unknown)
                {
                    return;
                }
                Cutscenes_NormalEvent_End();
			}
		}
	}
    #endregion
}
