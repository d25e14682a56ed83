/// <summary>Daily task kinds the game counts.</summary>
public enum TaskFuncType
{
    Kill = 1,
    HeadShot = 2,
    ContinuousKill = 3,
    ChallengeLevel = 4,
    OfflineChallenge = 5,
}
