// Stands in for the game server's account store: a role's leagues (its sign-up, matches, wins, Elo, grade and win score, its last match's settlement), the league it waits for a match in, whether its grade is shown, and the bounty match it has to settle.
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// A role signed up for a league: its matches and wins, its Elo (from the league's initial Elo),
/// its grade (0 until its placement matches are played) and win score, and the settlement of its
/// last match with that match's battle id (0: none yet).
/// </summary>
public class LeagueEntry
{
    public int LmID;
    public int Matches;
    public int Wins;
    public int Elo;
    public int Grade;
    public int WinScore;
    public CSTeamSettlData LastResult;
    public int LastBattle;
}

/// <summary>
/// A bounty match the match server decided and the role has not settled yet.
/// </summary>
public class BountySettle
{
    public int BetID;
    public bool Won;
    public int Battle;
}

public partial class GuestAccount
{
    /// <summary>League id to the role's entry in it. Lock the account when changing them.</summary>
    public Dictionary<int, LeagueEntry> Leagues = new Dictionary<int, LeagueEntry>();
    /// <summary>The league the role waits for a match in (0: none).</summary>
    public int LeagueMatching;
    /// <summary>1 when the role hides its league grade from others, as the settings ask.</summary>
    public int LeagueGradeShield;
    public BountySettle BountyToSettle;

    /// <summary>Writes whether the role hides its grade into the login's role data.</summary>
    public void WriteLeagueEnterData(CSRoleEnterData data)
    {
        data.stLmEnterData.iIsShieldGrade = LeagueGradeShield;
    }

    /// <summary>
    /// Counts a league match (the caller holds the account's lock): the Elo moves by the league's
    /// K, the grade is the ResLmLevelConfig level holding the Elo once the placement matches are
    /// played, and a graded role's win score moves by its level's win or loss rate. The settlement
    /// is kept for the battle; its places are the caller's.
    /// </summary>
    public CSTeamSettlData KeepLeagueResult(LeagueEntry entry, ResLmCommCfg cfg, bool won, int battle)
    {
        CSTeamSettlData result = new CSTeamSettlData();
        result.ullID = RoleGID;
        result.iPreGrade = entry.Grade;
        entry.Matches++;
        entry.Wins += won ? 1 : 0;
        entry.Elo = Math.Max(0, entry.Elo + (won ? cfg.iK1 : -cfg.iK1));
        if (entry.Matches >= cfg.iPlaceCount)
        {
            ResLmLevelConfig level = GameServer.Table<ResLmLevelConfig>("ResLmLevelConfig").Find(l => l.iEloBegin <= entry.Elo && entry.Elo < l.iEloEnd);
            if (entry.Grade != 0 && level != null)
            {
                int score = Math.Max(0, entry.WinScore + (won ? level.iWinScoreRate : -level.iLostScoreRate));
                result.iWinScoreInc = score - entry.WinScore;
                entry.WinScore = score;
            }
            entry.Grade = level == null ? entry.Grade : level.iLevel;
        }
        result.iCurGrade = entry.Grade;
        result.iCurWinScore = entry.WinScore;
        result.iMatchTimes = entry.Matches;
        result.iTotalMatchCount = entry.Matches;
        result.iWinMatchCount = entry.Wins;
        result.iPlaceCount = cfg.iPlaceCount;
        entry.LastResult = result;
        entry.LastBattle = battle;
        return result;
    }
}
