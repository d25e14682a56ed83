/// <summary>
/// The steps of the sniper lesson, in the order the lesson moves through them. PHASE_INVALID is the
/// unset start; USE_CORUNTDOWN, PHASE_MOVE_AMING and USE_CORUNTDOWN_WAITING form the moving-target
/// range the lesson tests with &lt;= and &gt;=.
/// </summary>
public enum SnipperUsagePhase
{
    PHASE_INVALID = 0,
    SWITCH_WEAPON,
    USE_CROSSHAIR_SCOPE,
    SHOOT_SENCOND_TARGET,
    SHOOT_THIRD_TARGET,
    SHOOT_FOURTH_TARGET,
    PHASE_FOURTH_MOVE_WAIT,
    USE_CORUNTDOWN,
    PHASE_MOVE_AMING,
    USE_CORUNTDOWN_WAITING,
    PHASE_END,
}
