/// <summary>
/// What a challenge request reads: the challenge list or the level list (the protocol's ops).
/// </summary>
public enum EChallengeOptType
{
    ChlgRead = protocol.ChlgOp.ChlgOp_Get,
    LevelRead = protocol.ChlgOp.ChlgOp_GetLevelList,
}
