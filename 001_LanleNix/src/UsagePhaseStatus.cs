/// <summary>
/// Where a tutorial step stands. INVALID is a step's unset state: the step sets itself up on the
/// first frame it still reads INVALID.
/// </summary>
public enum UsagePhaseStatus
{
    INVALID = 0,
    UNKNOWN,
    NONE,
    IDLE,
    START,
    WAITING,
    PROCESSING,
    DONE,
}
