// Stands in for the game server's account store: the ladder and military rank levels a role's match results raise.
using System.Collections.Generic;
using tdrStruct;

public partial class GuestAccount
{
    /// <summary>
    /// The military rank exp a match gives: the win or fail column of the ResPvpRankCfg record of
    /// the role's ladder level (the lowest record while the role is below them all).
    /// </summary>
    public int MatchRankExp(bool won)
    {
        List<ResPvpRankCfg> ranks = GameServer.Table<ResPvpRankCfg>("ResPvpRankCfg");
        ResPvpRankCfg rank = ranks.Find(delegate(ResPvpRankCfg r) { return r.iRank == Pvp.iPVPLadderLevel; });
        if (rank == null)
        {
            foreach (ResPvpRankCfg r in ranks)
            {
                if (rank == null || r.iRank < rank.iRank)
                {
                    rank = r;
                }
            }
        }
        return rank == null ? 0 : won ? rank.iWin : rank.iFail;
    }

    /// <summary>
    /// The ladder level is the highest ResPvpRankCfg rank whose score the ladder exp has reached,
    /// the military rank level the highest ResPvpRankLevelCfg level whose exp value the rank exp
    /// has reached (0 below the first).
    /// </summary>
    public void RiseRanks()
    {
        int ladder = 0, military = 0;
        foreach (ResPvpRankCfg r in GameServer.Table<ResPvpRankCfg>("ResPvpRankCfg"))
        {
            if (Pvp.iPVPLadderExp >= r.iScore && r.iRank > ladder)
            {
                ladder = r.iRank;
            }
        }
        foreach (ResPvpRankLevelCfg l in GameServer.Table<ResPvpRankLevelCfg>("ResPvpRankLevelCfg"))
        {
            if (Pvp.iMilitaryRankExp >= l.iExpValue && l.iLevel > military)
            {
                military = l.iLevel;
            }
        }
        Pvp.iPVPLadderLevel = ladder;
        Pvp.iMilitaryRankLevel = military;
    }
}
