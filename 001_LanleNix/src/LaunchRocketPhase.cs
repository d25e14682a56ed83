/// <summary>
/// The phases of a rocket launch, in the order they run.
/// </summary>
public enum LaunchRocketPhase
{
    PHASE_NONE = 0,
    PHASE_PRE,
    PHASE_EQUIP_WEAPON,
    PHASE_WAIT_CONFIRM,
    PHASE_LAUNCH_ROCKET,
    PHASE_PUTDOWN_WEAPON,
    PHASE_END,
}
