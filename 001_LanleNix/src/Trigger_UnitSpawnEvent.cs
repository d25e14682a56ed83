/*
 * Component whose OnSpawn fires EVENT_UNIT_SPAWN synchronously with unitType and this object, not
 * the sender.
 */
using UnityEngine;

public class Trigger_UnitSpawnEvent : MonoBehaviour
{
    public UnitType unitType;
    public virtual void OnSpawn(GameObject sender)
    {
        UnitSpawnEvent unitSpawnEvent = new UnitSpawnEvent(unitType, this.gameObject);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_UNIT_SPAWN, unitSpawnEvent, null);
    }
}
