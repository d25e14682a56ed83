/// <summary>
/// Where a pull-to-refresh ranking list stands: idle, waiting for the drag to end, or refreshing.
/// </summary>
public enum RankRefreshState
{
    None = 0,
    Wait,
    Refreshing,
}
