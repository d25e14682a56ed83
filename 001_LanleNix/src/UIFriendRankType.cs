/// <summary>
/// Which friend ranking a ranking row shows.
/// </summary>
public enum UIFriendRankType
{
    Rank_Normal = 0,
    Rank_Endless,
    Rank_PVP,
    Rank_FreePVP,
    Rank_MultPVE,
}
