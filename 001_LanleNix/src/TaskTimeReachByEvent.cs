/*
 * Completes a set time after a level event. InitWith takes the event ID from iParam1 and the
 * duration in seconds from iParam2. OnInLevelEvent starts the timer when that ID arrives, and
 * OnUpdate adds RealTime.deltaTime while it runs.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class TaskTimeReachByEvent : FTask {
  private int eventId = 0;
  private bool isTrigger;
  public float triggeredduration = 0f;
  public float duration = 10f;

  public override void RegisterToManager() {
    FTaskManager manager = FTaskManager.Instance;
    if (null == manager) return;

    manager.onInLevelEvent += OnInLevelEvent;
    manager.onStarGame += OnGameStart;
    manager.onUpdate += OnUpdate;
    manager.tasks.Add(this);
  }

  public override void InitWith(tdrStruct.ResTaskDesc c) {
    base.InitWith(c);

    eventId = c.iParam1;
    duration = c.iParam2;
  }

  public override bool IsComplete {
    get {
      if (!isTrigger) return false;

      if (triggeredduration >= duration)
        return true;
      else return false;
    }
  }

  public void OnInLevelEvent(FTaskTarget t) {
    if (!(t is FTaskTargetEventId)) {
      return;
    }

    FTaskTargetEventId id = t as FTaskTargetEventId;
    // A repeat of the same event restarts the timer from zero. With a duration of 10, a repeat
    // before 10 seconds pass moves completion to 10 seconds after the repeat.
    if (null != id && id.eventId == eventId) {
      isTrigger = true;
      triggeredduration = 0f;
    }
  }

  public void OnGameStart(FTaskTarget t) {
      isTrigger = false;
      triggeredduration = 0f;
  }

  public void OnUpdate(FTaskTarget t) {
      if (isTrigger) triggeredduration += RealTime.deltaTime;
  }
}
