/// <summary>Task series.</summary>
public static class ETaskSeries
{
    public const int ETS_3v3 = 3;
}
