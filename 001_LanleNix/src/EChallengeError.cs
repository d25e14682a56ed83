/// <summary>
/// Answer codes of the level challenge list.
/// </summary>
public enum EChallengeError
{
    LCHL_ERR_ACT_END = -61501,
    LCHL_CLOSE,
    LCHL_DATA_MISMATCH,
    LCHL_SERVER_BUSY,
}
