// Stands in for the game server's role store: what a role keeps of PVE levels, challenge, crusade, alarm and bounty, written into the login's role data.
using System.Collections.Generic;
using protocol;

/// <summary>
/// The role's vigor (the energy a level costs), its level records and plays, the level or
/// crusade it is in, its alarm and its bounty plays. Lock the account when changing them.
/// </summary>
public partial class GuestAccount
{
    public const int MAX_VIGOR = 60;

    public int Vigor = MAX_VIGOR;
    /// <summary>Level id to its record: passed, stars (a bit each) and best score.</summary>
    public SortedDictionary<int, LevelScore> LevelScores = new SortedDictionary<int, LevelScore>();
    /// <summary>Level id to the times it was played.</summary>
    public SortedDictionary<int, int> LevelTimes = new SortedDictionary<int, int>();
    /// <summary>The level started and not yet ended (0: none), and the battle's id.</summary>
    public int BattleLevelID;
    public ulong BattleID;

    /// <summary>The crusade's levels, one a stage, and the stages passed.</summary>
    public List<int> CrusadeLevels = new List<int>();
    public int CrusadeProgress;
    public int CrusadeTodayUsed;

    /// <summary>The alarm handed out (0: none), when it was handed out and accepted, its task ids.</summary>
    public uint AlarmID;
    public uint AlarmCreateTime;
    public uint AlarmAcceptTime;
    public List<int> AlarmTasks = new List<int>();

    /// <summary>Bounty id to today's plays; the bounty matched for (0: none).</summary>
    public Dictionary<int, int> BountyTimes = new Dictionary<int, int>();
    public int BountyMatching;

    public bool HasPassed(int levelID)
    {
        LevelScore score;
        return levelID == 0 || (LevelScores.TryGetValue(levelID, out score) && score.chPass != 0);
    }

    /// <summary>The stars of every level record (a bit each).</summary>
    public int TotalStars()
    {
        int stars = 0;
        foreach (LevelScore score in LevelScores.Values)
        {
            stars += (score.chStar & 1) + ((score.chStar >> 1) & 1) + ((score.chStar >> 2) & 1);
        }
        return stars;
    }

    /// <summary>
    /// Writes the role's vigor and level records into the login's role data (the caller holds the
    /// account's lock).
    /// </summary>
    public void WritePveEnterData(CSRoleEnterData data)
    {
        data.iVigor = Vigor;
        data.iMaxVigorCount = MAX_VIGOR;
        RoleLevelScore levels = data.stLevelScore;
        levels.nCnt = (short)LevelScores.Count;
        LevelScores.Values.CopyTo(levels.astLeves, 0);
        levels.nTimesNum = 0;
        foreach (KeyValuePair<int, int> times in LevelTimes)
        {
            LevelTimes entry = levels.astTimesList[levels.nTimesNum++];
            entry.iLevelId = times.Key;
            entry.nTimes = (short)times.Value;
            entry.nResetTimes = (short)PveResetsToday(times.Key);
        }
        levels.iTotalStar = TotalStars();
        levels.iTotalScore = 0;
        levels.iMaxLevelId = 0;
        foreach (LevelScore score in LevelScores.Values)
        {
            levels.iTotalScore += score.iHighScore;
            if (score.chPass != 0 && score.iLevelId > levels.iMaxLevelId)
            {
                levels.iMaxLevelId = score.iLevelId;
            }
        }
    }
}
