/*
 * Trigger that moves the current level on to its next stage, entering by nextStageEntryRoute with
 * type nextStageType. When the game manager or level is missing it logs and does nothing. It
 * returns true in every case.
 */
using UnityEngine;

public class Trigger_ProceedToNextStage : TriggerBase
{
    [TooltipAttribute("目的路点")]
    public FRoute nextStageEntryRoute;
    [TooltipAttribute("下个小关的类型")]
    public ELevelType nextStageType = ELevelType.Pass;

    public override bool OnTrigger (GameObject receiver, GameObject sender)
    {
		if (FGameManager.Instance == null) {
			FFileLogger.Log("FGameManager.Instance == null");
			return true;
		}

		if (FGameManager.Instance.GameLevel == null) {
			FFileLogger.Log("FGameManager.Instance.GameLevel == null");
			return true;
		}

        FGameManager.Instance.GameLevel.ProceedToNextStage(nextStageEntryRoute, nextStageType);
        return true;
    }
}
