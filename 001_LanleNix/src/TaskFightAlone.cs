/*
 * Stays complete only while no hire event has arrived. The count is never reset, so one hire
 * leaves it incomplete for the object's lifetime.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class TaskFightAlone : FTask {
  private int hiredFriendNum = 0;

  public override void RegisterToManager() {
    FTaskManager manager = FTaskManager.Instance;
    if (null == manager) return;

    manager.onHire += OnHireOf;
    manager.tasks.Add(this);
  }

  public override bool IsComplete {
    get {
      return hiredFriendNum == 0;
    }
  }

  public void OnHireOf(FTaskTarget t) {
    hiredFriendNum++;
  }
}
