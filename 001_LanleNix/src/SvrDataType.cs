/// <summary>
/// Keys of the counters kept in the player's server data.
/// </summary>
public enum SvrDataType
{
    TeamPveReliveTeammateTutorial = 102,
}
