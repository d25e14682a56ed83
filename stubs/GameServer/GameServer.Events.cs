// Stands in for the game's server: what it keeps across accounts for the events: the welfare activities it runs this month and each role's last reported position for the nearby search.
using System;
using System.Collections.Generic;
using System.Text;
using protocol;

public partial class GameServer
{
    private readonly Dictionary<ulong, int[]> positions = new Dictionary<ulong, int[]>();

    /// <summary>
    /// The welfare activities of this month (its first day to the next month's), in their
    /// plainest form: an id, a type the welfare menu lists, and tiers, each a count to reach
    /// (iCon1) and its award. 1: the login days (a login reward); 2: the PVP matches joined (a
    /// competition, of any room type).
    /// </summary>
    public static List<ActivityCfg> Activities(DateTime now)
    {
        DateTime month = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc);
        List<ActivityCfg> list = new List<ActivityCfg>();
        int[][] login = { new int[] { 1, 200, 0 }, new int[] { 3, 0, 20 }, new int[] { 7, 0, 50 } };
        int[][] matches = { new int[] { 1, 300, 0 }, new int[] { 5, 0, 30 } };
        list.Add(Activity(1, WFActivityType.WFACTIVITY_TYPE_LOGIN, "登录得奖", month, login));
        list.Add(Activity(2, WFActivityType.WFACTIVITY_TYPE_COMPETITIVE_EVENTY, "竞赛活动", month, matches));
        return list;
    }

    /// <summary>An activity of the month; each tier is its count, gold and diamonds.</summary>
    private static ActivityCfg Activity(int id, WFActivityType type, string name, DateTime month, int[][] tiers)
    {
        ActivityCfg cfg = new ActivityCfg();
        cfg.iActivityID = id;
        cfg.chType = (sbyte)type;
        cfg.dwBeginTimeStamp = TimeOf(month);
        cfg.dwEndTimeStamp = TimeOf(month.AddMonths(1)) - 1;
        Encoding.UTF8.GetBytes(month.ToString("yyyy-MM-dd HH:mm:ss")).CopyTo(cfg.szBeginTime, 0);
        Encoding.UTF8.GetBytes(month.AddMonths(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss")).CopyTo(cfg.szEndTime, 0);
        Encoding.UTF8.GetBytes(name).CopyTo(cfg.szName, 0);
        cfg.iArgListCount = tiers.Length;
        for (int i = 0; i < tiers.Length; i++)
        {
            cfg.astArgList[i].iCon1 = tiers[i][0];
            cfg.astArgList[i].iMoney = tiers[i][1];
            cfg.astArgList[i].iDiamond = tiers[i][2];
        }
        return cfg;
    }

    /// <summary>Keeps a role's last reported position (E6 degrees), or forgets it when the role stops sharing it.</summary>
    internal void KeepPosition(ulong roleGID, int longitudeE6, int latitudeE6, bool sharing = true)
    {
        lock (positions)
        {
            if (sharing)
            {
                positions[roleGID] = new int[] { longitudeE6, latitudeE6 };
            }
            else
            {
                positions.Remove(roleGID);
            }
        }
    }

    /// <summary>
    /// The other roles with a position, nearest first, within the distance given (0: any), each
    /// with its distance in metres from the given position.
    /// </summary>
    internal List<KeyValuePair<ulong, int>> Near(ulong roleGID, int longitudeE6, int latitudeE6, int within)
    {
        List<KeyValuePair<ulong, int>> near = new List<KeyValuePair<ulong, int>>();
        lock (positions)
        {
            foreach (KeyValuePair<ulong, int[]> other in positions)
            {
                int metres = Metres(longitudeE6, latitudeE6, other.Value[0], other.Value[1]);
                if (other.Key != roleGID && (within == 0 || metres <= within))
                {
                    near.Add(new KeyValuePair<ulong, int>(other.Key, metres));
                }
            }
        }
        near.Sort(delegate(KeyValuePair<ulong, int> a, KeyValuePair<ulong, int> b) { return a.Value.CompareTo(b.Value); });
        return near;
    }

    /// <summary>The great-circle distance in metres between two E6 positions (the haversine on the earth's mean radius).</summary>
    private static int Metres(int longitudeA, int latitudeA, int longitudeB, int latitudeB)
    {
        double r = Math.PI / 180e6, p1 = latitudeA * r, p2 = latitudeB * r;
        double dp = p2 - p1, dl = (longitudeB - longitudeA) * r;
        double h = Math.Sin(dp / 2) * Math.Sin(dp / 2) + Math.Cos(p1) * Math.Cos(p2) * Math.Sin(dl / 2) * Math.Sin(dl / 2);
        return (int)Math.Round(2 * 6371000 * Math.Asin(Math.Min(1, Math.Sqrt(h))));
    }
}
