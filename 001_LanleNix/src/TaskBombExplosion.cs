/*
 * Counts every bomb explosion FTaskManager reports, resetting at game start, and completes once
 * the count reaches the required number.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class TaskBombExplosion : FTask {
  private int explodedBombNum = 0;

  public override void RegisterToManager() {
    FTaskManager manager = FTaskManager.Instance;
    if (null == manager) return;

    manager.onStarGame += OnGameStart;
    manager.onBombExplosion += OnBombExplosion;
    manager.tasks.Add(this);
  }

  public override bool IsComplete {
    get {
      if (null == conf) return false;

      // A zero or negative iParam1 means one explosion is enough.
      int requiredBombNum = conf.iParam1 > 0 ? conf.iParam1 : 1;
      if (explodedBombNum >= requiredBombNum) {
        return true;
      }

      return false;
    }
  }

  public void OnGameStart(FTaskTarget t) {
    explodedBombNum = 0;
  }

  public void OnBombExplosion(FTaskTarget t) {
    // Events are counted whatever target they carry.
    explodedBombNum++;
  }
}
