// Stands in for the game's server: the task and achievement settings it reads from the game's data tables, and the month sign-in and festival it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using protocol;
using tdrStruct;
using tsf4g_tdr_csharp;

public partial class GameServer
{
    public const int GOLD_RESID = 1000;
    public const int DIAMOND_RESID = 1001;
    /// <summary>
    /// The festival's battle section (the section tables' record).
    /// </summary>
    private const int FESTIVAL_SECTION = 40001;

    private static readonly Dictionary<string, object> tables = new Dictionary<string, object>();

    /// <summary>
    /// The records of a data table as the game ships it (Resources/Bin/&lt;name&gt;.bytes): a
    /// 140-byte head holding the record count, the size of one record (0: what its load reads)
    /// and the record version, then the records. Read once.
    /// </summary>
    internal static List<T> Table<T>(string name) where T : tdrStruct.tsf4g_csharp_interface, new()
    {
        lock (tables)
        {
            object loaded;
            if (tables.TryGetValue(name, out loaded))
            {
                return (List<T>)loaded;
            }
            List<T> records = new List<T>();
            byte[] bytes = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "Bin", name + ".bytes"));
            int count = BitConverter.ToInt32(bytes, 0);
            int unitSize = BitConverter.ToInt32(bytes, 4);
            uint cutVer = BitConverter.ToUInt32(bytes, 8);
            TdrReadBuf buf = new TdrReadBuf(ref bytes, bytes.Length);
            int offset = 140;
            for (int i = 0; i < count && buf.setposition(offset) == TdrError.ErrorType.TDR_NO_ERROR; i++)
            {
                T record = new T();
                if (record.load(ref buf, cutVer) != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    throw new InvalidDataException(name + ": record " + i + " does not load");
                }
                records.Add(record);
                offset = unitSize > 0 ? offset + unitSize : buf.getUsedSize();
            }
            tables.Add(name, records);
            return records;
        }
    }

    public static DateTime Today()
    {
        return DateTime.UtcNow.Date;
    }

    public static uint TimeOf(DateTime utc)
    {
        return (uint)new DateTimeOffset(utc, TimeSpan.Zero).ToUnixTimeSeconds();
    }

    /// <summary>
    /// The month sign-in of the month the day is in: one entry a day, gold each day and
    /// diamonds each seventh day, and the extra awards (GameServer.Friends.cs).
    /// </summary>
    public static CSUsrMonthSignCfgRsp MonthSignConfig(DateTime day)
    {
        CSUsrMonthSignCfgRsp cfg = new CSUsrMonthSignCfgRsp();
        cfg.iMonth = day.Month;
        cfg.stMonthSignCfg.iDayCount = DateTime.DaysInMonth(day.Year, day.Month);
        for (int i = 0; i < cfg.stMonthSignCfg.iDayCount; i++)
        {
            DaySignSingleCfg one = cfg.stMonthSignCfg.astDaySignCfg[i];
            one.iDay = i + 1;
            one.iMonth = day.Month;
            one.iID = day.Month * 100 + one.iDay;
            bool seventh = one.iDay % 7 == 0;
            one.bAwardType = (byte)(seventh ? SIGINGAWARDTYPE.SAT_GEM : SIGINGAWARDTYPE.SAT_GOLD);
            one.iAwardID = seventh ? DIAMOND_RESID : GOLD_RESID;
            one.iAwardNum = seventh ? 20 : 100;
            one.iAwardTimes = 1;
        }
        MonthSignExtras(cfg);
        return cfg;
    }

    /// <summary>
    /// The festival held this month (from its first day to the next month's), with one battle on
    /// the festival section.
    /// </summary>
    public static CSFestivalActivityCfgRsp FestivalConfig(DateTime now)
    {
        CSFestivalActivityCfgRsp rsp = new CSFestivalActivityCfgRsp();
        FestivalCfg festival = rsp.stFActivityCfg;
        DateTime month = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc);
        festival.chFestivalId = 1;
        Encoding.UTF8.GetBytes("节日庆典").CopyTo(festival.szFestivalName, 0);
        festival.dwFestivalStartTime = TimeOf(month);
        festival.dwFestivalEndTime = TimeOf(month.AddMonths(1));
        festival.dwLeftTimeByGameDay = (uint)(now.Date.AddDays(1) - now).TotalSeconds;
        festival.bIsLastDay = (byte)(now.Date.AddDays(1) == month.AddMonths(1) ? 1 : 0);
        rsp.iFActivityCount = 1;
        FestivalIndexCfg battle = rsp.astFActivityInfo[0];
        battle.iFActivityId = 1;
        Encoding.UTF8.GetBytes("节日战场").CopyTo(battle.szFActivityName, 0);
        battle.chFActivityType = 1;
        battle.chIdOfFestival = festival.chFestivalId;
        battle.iSectionId = FESTIVAL_SECTION;
        battle.iRoleLevel = 1;
        battle.iChlgMaxTimes = 5;
        return rsp;
    }
}
