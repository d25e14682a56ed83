/*
 * Completes once a human-controlled pawn is killed during a game and records that pawn in player.
 * In team PVE mode RegisterToManager subscribes to nothing, so the count stays zero and the task
 * stays incomplete.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class TaskPlayerDead : FTask {
  private int playerDeadNum = 0;
  public FPawn player;

  public override void RegisterToManager() {
    if (FGlobalMiscData.Instance.IsTeamPVEMode() == false)
    {
        FTaskManager manager = FTaskManager.Instance;
        if (null == manager) return;

        manager.onStarGame += OnGameStart;
        manager.onKillOf += OnKillOf;
        manager.tasks.Add(this);
    }
  }

  public override bool IsComplete {
    get {
      if (playerDeadNum > 0) {
        return true;
      }

      return false;
    }
  }

  public void OnGameStart(FTaskTarget t) {
    playerDeadNum = 0;
  }

  public void OnKillOf(FTaskTarget t) {
    if (null == t) return;

    if (null == t.obj) {
      return;
    }

    // Kills whose target holds no FPawn are ignored.
    FPawn pawn = t.obj as FPawn;
    if (null == pawn) {
      return;
    }

    if (pawn.IsHummanControlled()) {
      playerDeadNum++;
      player = pawn;  //记录死亡的玩家角色
    }
  }
}
