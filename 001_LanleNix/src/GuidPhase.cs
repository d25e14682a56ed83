/// <summary>
/// The hints of the new-player guide panel, shown in this order; GUID_PHASE_NA before the first.
/// </summary>
public enum GuidPhase
{
    GUID_PHASE_NA = 0,
    GUID_PHASE_START_TIPS,
    GUID_PHASE_LEFT_TIPS,
    GUID_PHASE_RIGHT_TIPS,
    GUID_PHASE_ENTER_TIPS,
}
