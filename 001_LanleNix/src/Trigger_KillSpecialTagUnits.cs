/*
 * Trigger that kills every unit carrying tagID on task levels.
 */
using UnityEngine;

public class Trigger_KillSpecialTagUnits : TriggerBase
{
    public int tagID = -1;

    public override bool OnTrigger(GameObject receiver, GameObject sender)
    {
        // tagID must be positive, so the default of -1 and a value of 0 do nothing. Non-task
        // levels are also skipped.
        if (tagID > 0 && FGameManager.Instance.GameLevel is FTaskLevel)
        {
            FTaskLevel level = FGameManager.Instance.GameLevel as FTaskLevel;
            level.KillSpecailTagUnits(tagID);
        }

        return true;
    }
}
