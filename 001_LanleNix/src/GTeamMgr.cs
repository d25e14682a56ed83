/// <summary>
/// Team numbers of the sides of a level: the player's and the attackers'.
/// </summary>
public class GTeamMgr
{
    public enum E_TeamNum
    {
        E_Att = 1,
    }
}
