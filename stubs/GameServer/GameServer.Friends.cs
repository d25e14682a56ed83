// Stands in for the game's server: the month sign-in's extra awards it runs, the same for every role.
using protocol;

public partial class GameServer
{
    /// <summary>
    /// The month sign-in's extra awards, each claimed once a month when the role has signed in on
    /// as many days as its iAddDay: upgrade items and gold after the first day, diamonds after the
    /// fifteenth.
    /// </summary>
    private static void MonthSignExtras(CSUsrMonthSignCfgRsp cfg)
    {
        MonthSignExtra(cfg.astMonthSignAwardExtraCfgs[cfg.iExtraCount++], 1, 1, new int[] { 11001, 2, GOLD_RESID, 200 });
        MonthSignExtra(cfg.astMonthSignAwardExtraCfgs[cfg.iExtraCount++], 2, 15, new int[] { DIAMOND_RESID, 50 });
    }

    /// <summary>One extra award: its id, the days it needs and its items as resource id and count pairs.</summary>
    private static void MonthSignExtra(MonthSignAwardExtraCfg extra, int id, int days, int[] items)
    {
        extra.iID = id;
        extra.iAddDay = days;
        for (int i = 0; i + 1 < items.Length; i += 2)
        {
            ItemNode item = extra.astItemInfo[extra.iCount++];
            item.dwResID = (uint)items[i];
            item.wNum = (ushort)items[i + 1];
        }
    }
}
