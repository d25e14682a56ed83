/// <summary>
/// Refusal codes a team invitation is answered with; 0 accepts.
/// </summary>
public enum TEAM_ERROR_CODE
{
    TEAM_ERR_INVITEE_CANSNT_START_MATCH = 11207,
    TEAM_ERR_TEAM_DENNY_INVITE_WHEN_PLAYER_NOT_RUN_CHECKPOINT = 11208,
}
