// Stands in for the game server's record of what a role's renames, reports and bought PVE tries keep: the day's reports and the day's buys of each level's tries.
using System;
using System.Collections.Generic;

public partial class GuestAccount
{
    /// <summary>The day ReportsToday counts the role's reports of.</summary>
    public DateTime ReportDay;
    public int ReportsToday;
    /// <summary>The day PveResets counts the buys of a level's tries of, by level id.</summary>
    public DateTime PveResetDay;
    public Dictionary<int, int> PveResets = new Dictionary<int, int>();

    /// <summary>Today's reports (the count starts again each day).</summary>
    public int ReportsOfToday()
    {
        if (ReportDay != GameServer.Today())
        {
            ReportDay = GameServer.Today();
            ReportsToday = 0;
        }
        return ReportsToday;
    }

    /// <summary>Today's buys of a level's tries (the counts start again each day).</summary>
    public int PveResetsToday(int levelID)
    {
        if (PveResetDay != GameServer.Today())
        {
            PveResetDay = GameServer.Today();
            PveResets.Clear();
        }
        int resets;
        PveResets.TryGetValue(levelID, out resets);
        return resets;
    }
}
