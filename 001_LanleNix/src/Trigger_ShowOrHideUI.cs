/*
 * Trigger that fires PLAYER_SHOW_UI through the root event dispatcher, carrying isShow, and
 * returns true.
 */
using UnityEngine;

public class Trigger_ShowOrHideUI : TriggerBase
{
    public bool isShow = true;

    public override bool OnTrigger (GameObject receiver, GameObject sender)
    {
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(isShow), null);
        return true;
    }
}
