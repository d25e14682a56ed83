/*
 * Counts kills of vehicles whose type matches conf.iParam1, resetting at game start, and completes
 * once the count reaches conf.iParam2.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class TaskVehicleExplosion : FTask {
  private int explodedVehicleNum = 0;

  public override void RegisterToManager() {
    FTaskManager manager = FTaskManager.Instance;
    if (null == manager) return;

    manager.onStarGame += OnGameStart;
    manager.onKillOf += OnKillOf;
    manager.tasks.Add(this);
  }

  public override string Desc {
    get {
      // The description is formatted once, with iParam2 filling {0}, and then cached; with no conf
      // it caches an empty string.
      if (null != desc) {
        return desc;
      }

      if (null == conf) {
        desc = string.Empty;
        return desc;
      }

      string origin = FTableMgr.BytesToString(ref conf.szDesc);
      desc = string.Format(origin, conf.iParam2);
      return desc;
    }
  }

  public override bool IsComplete {
    get {
      if (null == conf) return false;

      if (explodedVehicleNum >= conf.iParam2) {
        return true;
      }

      return false;
    }
  }

  public void OnGameStart(FTaskTarget t) {
    explodedVehicleNum = 0;
  }

  public void OnKillOf(FTaskTarget t) {
    if (null == conf) return;
    if (null == t) return;

    if (!(t is FTaskTargetVehicle)) {
      return;
    }

    if (null == t.obj) {
      return;
    }

    // The target's obj must be an FVehicle: any other object makes the as cast null, and the type
    // check then throws.
    FVehicle vehicle = t.obj as FVehicle;
    if (vehicle.vehicleType == (VehicleType)conf.iParam1) {
      explodedVehicleNum++;
    }
  }
}
