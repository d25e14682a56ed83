/*
 * Trigger that ends the game with a configured win or loss outcome.
 */
using UnityEngine;

public class Trigger_GameEnd : TriggerBase
{
    public bool isWin = true;

    public override bool OnTrigger(GameObject receiver, GameObject sender)
    {
        // Fires the end event asynchronously with isWin as its payload; receiver and sender are
        // ignored.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.Event_Trigger_Game_End, isWin, null);

        return true;
    }
}
