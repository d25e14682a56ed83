/// <summary>
/// A team-mate's voice chat state in team PVE: talking, muted by the player, banned, or switched off.
/// </summary>
public enum EVoipState
{
    None = 0,
    Normal,
    Speaking,
    Forbid_Speak,
    Shutdown,
    Active,
    Ban,
    Able_Speak,
    Able_Only_Listen,
    Cant_Speak,
    Forbid_All,
}
