/*
 * Trigger that kills every unit and clears the spawn queue on task levels.
 */
using UnityEngine;

public class Trigger_KillAllEnemy : TriggerBase
{
    public override bool OnTrigger(GameObject receiver, GameObject sender)
    {
        // Only task levels support this. On other level types the trigger does nothing but still
        // returns true.
        if (FGameManager.Instance.GameLevel is FTaskLevel)
        {
            FTaskLevel level = FGameManager.Instance.GameLevel as FTaskLevel;
            level.KillAllAndClearSpawnQuene();
        }

        return true;
    }
}
