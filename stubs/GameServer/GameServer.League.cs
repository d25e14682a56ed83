// Stands in for the game's server: what the league keeps across accounts -- the leagues' settings from their records (ResLmCommCfg), the signed roles' ranking, and the league's marquee (who finished the placement matches or rose a grade).
using System;
using System.Collections.Generic;
using System.Globalization;
using protocol;
using tdrStruct;

/// <summary>
/// A signed role's row in its league's ranking, with the grade it is ranked by.
/// </summary>
public class LeagueRow
{
    public readonly CSLMRankTopItem Item = new CSLMRankTopItem();
    public int Grade;
}

public partial class GameServer
{
    /// <summary>League id to its marquee, oldest first; an item's sequence number is its index plus one.</summary>
    private readonly Dictionary<int, List<CSLmBroadcast>> leagueNews = new Dictionary<int, List<CSLmBroadcast>>();

    internal static ResLmCommCfg League(int lmID)
    {
        return Table<ResLmCommCfg>("ResLmCommCfg").Find(x => x.iLmId == lmID);
    }

    /// <summary>The leagues whose show time holds now.</summary>
    internal static List<ResLmCommCfg> ShownLeagues()
    {
        uint now = Now();
        return Table<ResLmCommCfg>("ResLmCommCfg").FindAll(x => LeagueTime(x.szShowBeginTime) <= now && now <= LeagueTime(x.szShowEndTime));
    }

    /// <summary>A league record's time ("yyyy-MM-dd HH:mm:ss" on the server's clock, UTC+8) in seconds since 1970.</summary>
    internal static uint LeagueTime(string text)
    {
        DateTime time;
        if (!DateTime.TryParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
        {
            return 0;
        }
        return TimeOf(time.AddHours(-8));
    }

    /// <summary>
    /// The league's signed roles in their order: higher grade first, then higher win score, more
    /// wins, fewer losses and the older role; each row's place is its position from 1.
    /// </summary>
    internal List<LeagueRow> LeagueRanking(int lmID)
    {
        List<LeagueRow> rows = new List<LeagueRow>();
        foreach (GuestAccount role in Roles())
        {
            lock (role)
            {
                LeagueEntry entry;
                if (!role.Leagues.TryGetValue(lmID, out entry))
                {
                    continue;
                }
                LeagueRow row = new LeagueRow();
                row.Grade = entry.Grade;
                row.Item.ullRoleId = role.RoleGID;
                row.Item.iWinScore = entry.WinScore;
                row.Item.iWinTimes = entry.Wins;
                row.Item.iLoseTimes = entry.Matches - entry.Wins;
                row.Item.iLevel = role.MainRole == null ? 0 : role.MainRole.iLevel;
                byte[] name = System.Text.Encoding.UTF8.GetBytes(role.RoleName ?? "");
                Array.Copy(name, row.Item.szName, Math.Min(name.Length, row.Item.szName.Length - 1));
                rows.Add(row);
            }
        }
        rows.Sort(delegate(LeagueRow a, LeagueRow b)
        {
            int order = b.Grade.CompareTo(a.Grade);
            order = order != 0 ? order : b.Item.iWinScore.CompareTo(a.Item.iWinScore);
            order = order != 0 ? order : b.Item.iWinTimes.CompareTo(a.Item.iWinTimes);
            order = order != 0 ? order : a.Item.iLoseTimes.CompareTo(b.Item.iLoseTimes);
            return order != 0 ? order : a.Item.ullRoleId.CompareTo(b.Item.ullRoleId);
        });
        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].Item.iPlace = i + 1;
        }
        return rows;
    }

    /// <summary>The role's place in its league (0 when it is not signed up).</summary>
    internal int LeaguePlace(int lmID, ulong roleGID)
    {
        LeagueRow row = LeagueRanking(lmID).Find(r => r.Item.ullRoleId == roleGID);
        return row == null ? 0 : row.Item.iPlace;
    }

    /// <summary>Puts a role's placement (finished at its grade) or promotion on the league's marquee.</summary>
    internal void AddLeagueNews(int lmID, bool placed, int grade, string name)
    {
        CSLmBroadcast news = new CSLmBroadcast();
        news.chType = (sbyte)(placed ? LmBroadcastType.LmBroadcastType_Place : LmBroadcastType.LmBroadcastType_Promote);
        byte[] text = System.Text.Encoding.UTF8.GetBytes(name ?? "");
        if (placed)
        {
            CSLmBroadcastPlace place = (CSLmBroadcastPlace)news.stData.select(news.chType);
            place.iGrade = grade;
            Array.Copy(text, place.szName, Math.Min(text.Length, place.szName.Length - 1));
        }
        else
        {
            CSLmBroadcastPromote promote = (CSLmBroadcastPromote)news.stData.select(news.chType);
            promote.iGrade = grade;
            Array.Copy(text, promote.szName, Math.Min(text.Length, promote.szName.Length - 1));
        }
        lock (leagueNews)
        {
            if (!leagueNews.ContainsKey(lmID))
            {
                leagueNews.Add(lmID, new List<CSLmBroadcast>());
            }
            leagueNews[lmID].Add(news);
        }
    }

    /// <summary>
    /// The league's marquee items after the given sequence number, as many as the answer holds;
    /// its highest sequence number is the last one given (the one asked after when none is new).
    /// </summary>
    internal void LeagueNews(int lmID, int lastSeq, CSLmBroadcastRes res)
    {
        lock (leagueNews)
        {
            List<CSLmBroadcast> news;
            leagueNews.TryGetValue(lmID, out news);
            int from = Math.Max(0, lastSeq);
            res.iNum = news == null ? 0 : Math.Max(0, Math.Min(news.Count - from, res.astBroadcast.Length));
            for (int i = 0; i < res.iNum; i++)
            {
                res.astBroadcast[i] = news[from + i];
            }
            res.iMaxSeq = from + res.iNum;
        }
    }
}
