// Stands in for the game server's role store: the challenge run under way, the challenge's best scores and money, and the crusade's stage drops, awards taken and resets.
using System.Collections.Generic;
using protocol;

/// <summary>
/// A challenge run from its start to its end: the level played (its place in the challenge's
/// levels), that level's drop, what the levels passed have earned, the revives bought and the
/// tournament round the run counts for (0: none).
/// </summary>
public class ChlgRun
{
    public List<int> Levels;
    public int Index;
    public ChlgDropUnit Drop = new ChlgDropUnit();
    public int DropMoney;
    public int Score, Gold, Money, Reborns;
    public SortedDictionary<int, int> Items = new SortedDictionary<int, int>();
    public ulong MttRound;
}

public partial class GuestAccount
{
    /// <summary>The challenge run under way (null: none). Lock the account when changing it.</summary>
    public ChlgRun Chlg;
    /// <summary>The best total score of a run in week ChlgWeek, and of all runs.</summary>
    public int ChlgWeek, ChlgWeekBest, ChlgBest;
    /// <summary>The challenge money the role holds.</summary>
    public int ChlgMoney;
    /// <summary>The tournament round started whose challenge run has not begun yet (0: none).</summary>
    public ulong ChlgMttPending;

    /// <summary>The crusade's stage drops, drawn with its stages, and the stages whose drop was taken.</summary>
    public List<CrusadeDropUnit> CrusadeDrops = new List<CrusadeDropUnit>();
    public int CrusadeAwarded;
    /// <summary>The server day the crusade's resets (CrusadeTodayUsed) are counted for.</summary>
    public long CrusadeDay;
}
