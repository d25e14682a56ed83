/// <summary>Pause priorities of game flows.</summary>
public static class EPauseSrouceType
{
    public const int CHALLENGE_SETTLE = 2;
}
