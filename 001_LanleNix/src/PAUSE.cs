/// <summary>Pause priorities of cut scenes.</summary>
public static class PAUSE
{
    public const int Normal = 0;
    public const int Challenge = 1;
}
