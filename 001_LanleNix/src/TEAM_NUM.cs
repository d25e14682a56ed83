/// <summary>Team numbers of a match; TEAM_NUM_END counts them.</summary>
public enum TEAM_NUM
{
    TEAM_NUM_END = 2,
}
