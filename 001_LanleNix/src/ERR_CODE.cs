/// <summary>
/// Answer codes of the team requests (protocol TEAM_ENO_* where it has them).
/// </summary>
public enum ERR_CODE
{
    TEAM_ENO_LEAVE_TIMEOUT = protocol.protocolMacros.TEAM_ENO_LEAVE_TIMEOUT,
    TEAM_ENO_INVITEE_OFFLINE = 11201,
    TEAM_ENO_INVITEE_REJECT_INVITE = 11202,
    TEAM_ENO_WEAPON_EXPIRED = 11203,
    TEAM_ENO_LOOK_ON_CHECKPOINT = 11204,
    TEAM_ENO_LOOK_ON_MATCH = 11205,
    TEAM_ERR_UNVALID_AEMERID = 11206,
}
