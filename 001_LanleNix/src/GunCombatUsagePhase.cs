/// <summary>
/// The steps of the gun-combat lesson, in the order the lesson moves through them; PHASE_UNKNOWN before it starts.
/// </summary>
public enum GunCombatUsagePhase
{
    PHASE_UNKNOWN = 0,
    FREE_SHOOT,
    RELOAD_TIPS,
    FREE_SHOOT2,
    SWITCH_BUNKER,
    SWITCH_BUNKER2,
    FREE_SHOOT3,
    PHASE_END,
}
