/// <summary>
/// A team-mate's state in team PVE as the team list shows it.
/// </summary>
public enum FTeamPVEGameRoleState
{
    None = 0,
    Default,
    Demage,
    Revive,
    Disconnection,
    AllDied,
}
