/// <summary>
/// Share types of the league grade-up screen; SHAREALL is the reward of every share (0).
/// </summary>
public enum SHAREPANELACTIVESTATE
{
    SHAREALL = 0,
    COMPETITIONUP = 15,
}
