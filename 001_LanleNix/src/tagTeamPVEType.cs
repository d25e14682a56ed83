/// <summary>
/// The answer to a team PVE invitation: 0 accepts.
/// </summary>
public enum tagTeamPVEType
{
    TEAM_PVE_CODE_INVITE_ACCEPT = 0,
    TEAM_PVE_CODE_INVITE_DECLINE = 1,
}
