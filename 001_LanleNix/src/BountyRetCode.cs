/// <summary>
/// Answer codes of the bounty match request.
/// </summary>
public enum BountyRetCode
{
    BOUNTY_RET_SUCCEED = 0,
    BOUNTY_RET_MATCHING = 1,
}
