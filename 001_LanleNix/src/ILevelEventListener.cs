/*
 * Defines a base listener for level spawn and death events with empty virtual handlers, so a
 * subclass overrides only the events it needs. TestClass overrides all five and logs each one
 * through FDebug.Log.
 */
using System;
using UnityEngine;

public abstract class ILevelEventListener {
  public virtual void OnUnitSpawn(GameObject sender, EventArgs e) { }
  public virtual void OnUnitDead(GameObject sender, EventArgs e) { }
  public virtual void OnStartSpawnWave(GameObject sender, EventArgs e) { }
  public virtual void OnEndSpawnWave(GameObject sender, EventArgs e) { }
  public virtual void OnWaveAllDead(GameObject sender, EventArgs e) { }
}

public class TestClass: ILevelEventListener {
  public override void OnUnitSpawn(GameObject sender, EventArgs e) {
    // Callers must pass UnitSpawnEventArgs: the as cast yields null for any other type, and
    // reading spawnUnit then throws. OnUnitDead needs UnitDeadEventArgs in the same way.
    UnitSpawnEventArgs u_e = e as UnitSpawnEventArgs;
    FDebug.Log("call OnUnitSpawn " + u_e.spawnUnit.name);
  }

  public override void OnUnitDead(GameObject sender, EventArgs e) {
    UnitDeadEventArgs u_e = e as UnitDeadEventArgs;
    FDebug.Log("call OnUnitDead " + u_e.deadUnit.name);
  }

  public override void OnStartSpawnWave(GameObject sender, EventArgs e) {
    FDebug.Log("call OnStartSpawnWave");
  }

  public override void OnEndSpawnWave(GameObject sender, EventArgs e) {
    FDebug.Log("call OnEndSpawnWave");
  }

  public override void OnWaveAllDead(GameObject sender, EventArgs e) {
    FDebug.Log("call OnWaveAllDead");
  }
}
