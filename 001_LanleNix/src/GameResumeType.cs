/// <summary>Pause priorities of the idle pause and the normal resume.</summary>
public static class GameResumeType
{
    public const int Type_Normal = 0;
    public const int Type_Idle = 1;
}
