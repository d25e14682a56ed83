/*
 * Counts barrel kills reported by FTaskManager.onKillOf, restarting at zero on game start, and
 * completes once the count reaches conf.iParam1. When iParam1 is 3, the third barrel completes it.
 * With no conf it never completes.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class TaskBarrelExplosion : FTask {
  private int explodedBarrelNum = 0;

  public override void RegisterToManager() {
    FTaskManager manager = FTaskManager.Instance;
    if (null == manager) return;

    manager.onStarGame += OnGameStart;
    manager.onKillOf += OnKillOf;
    manager.tasks.Add(this);
  }

  public override bool IsComplete {
    get {
      if (null == conf) return false;

      if (explodedBarrelNum >= conf.iParam1) {
        return true;
      }

      return false;
    }
  }

  public void OnGameStart(FTaskTarget t) {
    explodedBarrelNum = 0;
  }

  public void OnKillOf(FTaskTarget t) {
    if (null == t) return;

    if(!(t is FTaskTargetBarrel)) {
      return;
    }

    explodedBarrelNum++;
  }
}
