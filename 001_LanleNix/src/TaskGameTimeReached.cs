/*
 * Runs a countdown for a level. OnGameStart chooses the starting time, OnUpdate lowers it each
 * frame and shows it on the HUD timer, and IsComplete turns true once it reaches zero. Subclasses
 * reuse remainTime and the registration.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class TaskGameTimeReached : FTask {
  protected static float deaultRemainTime = 60f * 120f; // 两个小时
  protected float remainTime = deaultRemainTime;
  protected float gameStartTime = 0;

  protected bool gameStarted = false;
  protected FHUD hud;

  public override void RegisterToManager() {
    FTaskManager manager = FTaskManager.Instance;
    if (null == manager) return;

    manager.onStarGame += OnGameStart;
    manager.onUpdate += OnUpdate;
    manager.tasks.Add(this);
  }

  public override bool AsFailCond {
    get {
      if (null == conf) return false;

      if (FGlobalMiscData.Instance.IsTeamPVEMode())
      {
          return false;
      }

      // In team PVE the timer never counts as a fail condition; in other modes it does when
      // iCondType is 2.
      return conf.iCondType == 2;
    }
  }

  public override bool IsComplete {
    get {
      if (null == conf) return false;

      if (remainTime <= 0) {
        return true;
      }

      return false;
    }
  }

  public void OnGameStart(FTaskTarget t) {
    gameStartTime = FGameManager.Instance.GameStartTime;
    remainTime = deaultRemainTime;
    gameStarted = false;

    // Without conf, gameStarted stays false, so OnUpdate never counts down.
    if (null == conf) return;

    if (null != FPlayerController.Instance && null != FPlayerController.Instance.myHUD) {
      hud = FPlayerController.Instance.myHUD;
    }

    if (FGlobalMiscData.Instance.IsPVPMode()) {
      remainTime = FPVPManger.Instance.PVPGameTime;
    }
    else if (FGlobalMiscData.Instance.IsTeamGame() && null != FMultiPVEConnectMgr.Instance && FMultiPVEConnectMgr.Instance.isPveTeamReconnectting)
    {
        remainTime = FMultiPVEConnectMgr.Instance.reconnectGameCountDown;
    }
    else {
      // The sign of iParam1 only selects the HUD mode used in OnUpdate; the countdown uses its
      // size, so -90 and 90 both start at 90 seconds.
      if (conf.iParam1 < 0) {
        remainTime = -conf.iParam1;
      }
      else {
        remainTime = conf.iParam1;
      }
    }

    gameStarted = true;
  }

  public void OnUpdate(FTaskTarget t) {
    if (false == gameStarted) return;

    // Time only runs down while a HUD with a gameTimeMenu exists, so completion depends on that
    // HUD.
    if (null == hud) return;

    if (null != hud.gameTimeMenu) {
	  if ((FChallengeManager.IsChlging && FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx)) || (FGlobalMiscData.Instance.IsChallengeNewMode() && !FChallengeNewManager.Instance.IsCurrentAwardLevel()))
      {
        // In challenge battle levels a non-negative iParam1 shows the time elapsed since
        // gameStartTime instead. remainTime does not fall there, so the task cannot complete by
        // time.
        if (conf.iParam1 < 0) {
          remainTime -= Time.deltaTime;
          hud.gameTimeMenu.SetRestTime((int)remainTime);
        }
        else {
          hud.gameTimeMenu.SetRestTime((int)(Time.time - gameStartTime));
        }
      }
      else{
        remainTime -= Time.deltaTime;
        hud.gameTimeMenu.SetRestTime((int)remainTime);
      }
    }
  }
}
