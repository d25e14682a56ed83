/*
 * Carries the target pawn, position, duration and trigger for cutscene camera events.
 */
using UnityEngine;

using protocol;

public class FCutScenCameraEvent {
    public FPawn targetpawn;
    public Vector3 targetPos;
    public float totalTime;
	public FLevelCutsceneEventTrigger trigger;
}
