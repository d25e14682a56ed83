/*
 * Trigger that sends spawnWaveEventId to the current level as an in-level event, returning true.
 */
using UnityEngine;

public class Trigger_SendSpawnWaveEvent : TriggerBase
{
    public int spawnWaveEventId = -1;

    public override bool OnTrigger (GameObject receiver, GameObject sender)
    {
        FGameManager.Instance.GameLevel.SendInLevelEvent(spawnWaveEventId);
        return true;
    }
}
