/// <summary>
/// What a challenge request reads: the challenge list or the level list.
/// </summary>
public enum EChallengeOptType
{
    ChlgRead = 1,
    LevelRead = 2,
}
