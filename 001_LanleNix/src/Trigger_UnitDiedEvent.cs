/*
 * Component whose OnDied fires EVENT_UINT_DIED synchronously with unitType and this object. Then,
 * when inLevelEventID is above zero, it sends that ID to the current level.
 */
using UnityEngine;

public class Trigger_UnitDiedEvent : MonoBehaviour
{

    [TooltipAttribute("单位类型")]
    public UnitType unitType;
    [TooltipAttribute("关卡事件ID")]
    public int inLevelEventID;

    public virtual void OnDied(GameObject sender)
    {
        UnitDiedEvent unitDiedEvent = new UnitDiedEvent(unitType, this.gameObject);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_UINT_DIED, unitDiedEvent, null);

        if (inLevelEventID > 0)
        {
            FGameManager.Instance.GameLevel.SendInLevelEvent(inLevelEventID);
        }
    }
}
