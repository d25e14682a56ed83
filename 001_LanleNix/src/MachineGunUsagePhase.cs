/// <summary>
/// The steps of the machine-gun lesson, in the order the lesson moves through them; HELLO first.
/// </summary>
public enum MachineGunUsagePhase
{
    HELLO = 0,
    CROSSHAIR_TIPS,
    MOVE_CROSSHAIR,
    CROSSHAIR_FIND,
    GUN_FIRE,
    FREE_FIRESTEP,
    CROUCHDOWN_TIPS,
    FREE_FIRESTEP2,
    PHASE_END,
}
