/*
 * Numbers five game events from 1 to 5 in order; no member uses 0.
 */
namespace protocol
{
    public enum GameEvent
    {
        EID_PlayerControlPawn = 1,
        EID_CutScenCameraAnimation = 2,
        EID_CutScenCameraAnimationEnd = 3,
        EID_CutScenCameraBulletTime = 4,
        EID_CutScenCameraBulletTimeEnd = 5,
    }
}
