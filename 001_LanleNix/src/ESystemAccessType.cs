/// <summary>
/// Function ids of the endless challenges (lock and ban checks).
/// </summary>
public enum ESystemAccessType
{
    TYPE_EndlessChallenge = 602,
    TYPE_EndlessChallengeV2 = 603,
}
