/// <summary>Daily task series.</summary>
public enum taskSeriesType
{
    TASK_SERIES_SUN = 1,
    TASK_SERIES_TEAM = 2,
}
