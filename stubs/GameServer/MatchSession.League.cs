// Stands in for the match server's part in the league and the bounty: the result it decides of a league or bounty match is kept for the role that waited for it (the league's count and settlement, the bounty's play to settle); the room's id is the battle's.
using protocol;
using tdrStruct;

public partial class MatchSession
{
    /// <summary>
    /// A league match counts in the league the role waited in (its places before and after, and
    /// the marquee when it finishes its placement or rises a grade); a bounty match is kept for the
    /// role to settle. Other matches, or a role that waited for none, keep nothing here.
    /// </summary>
    private void KeepModeResult(bool won, MatchRoom room)
    {
        GameServer server = match.Server;
        int battle = (int)room.RoomID;
        if (room.MatchSubType == (int)PVPMatchSubType.MATCH_SUB_TYPE_BET_SOLO)
        {
            lock (account)
            {
                if (account.BountyMatching != 0)
                {
                    account.BountyToSettle = new BountySettle();
                    account.BountyToSettle.BetID = account.BountyMatching;
                    account.BountyToSettle.Won = won;
                    account.BountyToSettle.Battle = battle;
                    account.BountyMatching = 0;
                }
            }
            return;
        }
        int lmID;
        lock (account)
        {
            lmID = room.MatchSubType == (int)PVPMatchSubType.MATCH_SUB_TYPE_LM ? account.LeagueMatching : 0;
        }
        ResLmCommCfg cfg = GameServer.League(lmID);
        if (cfg == null)
        {
            return;
        }
        int before = server.LeaguePlace(lmID, role);
        CSTeamSettlData result;
        lock (account)
        {
            LeagueEntry entry;
            if (!account.Leagues.TryGetValue(lmID, out entry))
            {
                return;
            }
            account.LeagueMatching = 0;
            result = account.KeepLeagueResult(entry, cfg, won, battle);
        }
        if (result.iCurGrade != 0 && result.iPreGrade == 0)
        {
            server.AddLeagueNews(lmID, true, result.iCurGrade, account.RoleName);
        }
        else if (result.iCurGrade > result.iPreGrade)
        {
            server.AddLeagueNews(lmID, false, result.iCurGrade, account.RoleName);
        }
        int after = server.LeaguePlace(lmID, role);
        lock (account)
        {
            result.iCurPlace = after;
            result.iPlaceInc = before == 0 ? 0 : before - after;
        }
    }
}
