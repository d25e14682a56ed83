/*
 * Keeps the player's own PVE progress in memory and runs the server exchanges that start games.
 * The progress covers best scores and stars per level, star totals per chapter, the highest
 * cleared chapter per difficulty, attempt and reset counts, and level-map focus and click state.
 * The class also holds friend rankings for normal and challenge levels. The exchanges cover
 * starting normal, challenge and festival games, mop-up sweeps, team PVE drop queries and the
 * forbidden-level list. RefreshRoleEnterData rebuilds the state from the login payload after
 * InstanceInit wipes it, and SetLevelScore keeps it current after each clear. Most requests
 * unregister and then re-register their reply handler before sending, and most handlers unregister
 * themselves on arrival, so each request waits for a single reply. Replies write into shared
 * singletons and statics (FChallengeManager, FGlobalPlayerData, FGlobalMiscData) that later steps
 * such as EnterChlgGame and DoEnterGame read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using protocol;
using tdrStruct;

/// <summary>
/// Mgr for level records and challenge levels
/// </summary>
public class FLevelMgr
{
    /// <summary>
    /// 在好友排行榜中的章节ID索引
    /// </summary>
    public const int CHLG_SECTION_ID = 9999;

    #region private values
    /// <summary>
    /// 自己的关卡分数记录
    /// </summary>
    private Dictionary<int, protocol.LevelScore> dicLevelScore = new Dictionary<int, protocol.LevelScore>();
    /// <summary>
    /// 每章获得的星星总数
    /// </summary>
    private Dictionary<int, int> dicChapterStars = new Dictionary<int, int>();
    /// <summary>
    /// 每层聚焦关卡
    /// </summary>
    private Dictionary<int, int> dicChapLevelFocus = new Dictionary<int, int>();
    /// <summary>
    /// 上一次扫荡或挑战后聚焦关卡
    /// </summary>
    private Dictionary<int, int> dicLevelFinishedFocus = new Dictionary<int,int>();
    /// <summary>
    /// 用户点击选择的关卡
    /// </summary>
    private Dictionary<int, int> dicLevelClick = new Dictionary<int, int>();
    /// <summary>
    /// 关卡挑战次数记录
    /// </summary>
    private Dictionary<int, protocol.LevelTimes> dicLevelTimes = new Dictionary<int, protocol.LevelTimes>();
    /// <summary>
    /// 组队挑战次数记录
    /// </summary>
    private Dictionary<int, int> dicTeamPveTimes = new Dictionary<int, int>();
    /// <summary>
    /// 最大通关的章节
    /// </summary>
    private List<int> listMaxPassedChap = new List<int>();
    /// <summary>
    /// 好友关卡分数字典
    /// </summary>
    private Dictionary<ulong, Dictionary<int, protocol.LevelScore>> dicFriendsLevelScore = new Dictionary<ulong, Dictionary<int, protocol.LevelScore>>();
    /// <summary>
    /// 记录请求过的数据章节
    /// </summary>
    private Dictionary<int, int> dicHasReqChapter = new Dictionary<int, int>();
    /// <summary>
    /// 是否已请求过挑战本好友关卡数据
    /// </summary>
    private bool isRequestChlgFriLevels = false;
    #endregion

    #region public values
    /// <summary>
    /// 扫荡返回结果列表
    /// </summary>
    public List<protocol.CSUpdateRoleData> listMopUpResult = new List<protocol.CSUpdateRoleData>();
    /// <summary>
    /// 等级对应的好友列表
    /// </summary>
    private Dictionary<int, List<protocol.FriendNewBaseInfo>> dicFriendLevels = new Dictionary<int, List<protocol.FriendNewBaseInfo>>();
    /// <summary>
    /// 好友GID对应的等级
    /// </summary>
    private Dictionary<ulong, int> dicFriendLevelKeys = new Dictionary<ulong, int>();
    /// <summary>
    /// 扫荡语音配置
    /// </summary>
    public Dictionary<int, List<ResMopUpVoiceCfg>> dicMopUpVoice = new Dictionary<int, List<ResMopUpVoiceCfg>>();
    /// <summary>
    /// 挑战本好友关卡数据
    /// </summary>
    public Dictionary<int, List<protocol.FriendNewBaseInfo>> dicChlgFriendLevels = new Dictionary<int, List<protocol.FriendNewBaseInfo>>();
    /// <summary>
    /// 组队关卡关卡掉落详情
    /// </summary>
    public Dictionary<int, CSMultiPveSubDropShowRsp> dicTeamPveDropDetail = new Dictionary<int, CSMultiPveSubDropShowRsp>();
    /// <summary>
    /// Recomputed on every read by summing all chapter totals in dicChapterStars, so it is only as
    /// correct as the star bookkeeping in AddChapterStarNum; GetLevelLock compares required star
    /// counts against it.
    /// </summary>
    public int TotalStar { get { return dicChapterStars.Sum(ix => ix.Value); } }
    /// <summary>
    /// 连胜、排行、关卡屏蔽（不进行挂点的关卡屏蔽与否）
    /// </summary>
    private Dictionary<int, int> dicLevelForbid = new Dictionary<int, int>();
	/// <summary>
	/// Set to true by GoToLevel just before it moves the chapter and level focus.
	/// </summary>
	public bool isGoTo = false;
	public bool isMopUpNow = false;
    #endregion
    #region public methods
    /// <summary>
    /// 置于起始状态
    /// </summary>
    public void InstanceInit()
    {
        // Empties every cache, including the friend rankings, the mop-up results and the
        // forbidden-level set, so a later login refresh starts from nothing rather than merging
        // into old data.
        dicLevelScore.Clear();
        dicChapterStars.Clear();
        dicFriendLevels.Clear();
        dicFriendLevelKeys.Clear();
        dicChapLevelFocus.Clear();
        dicLevelFinishedFocus.Clear();
        dicLevelClick.Clear();
        dicMopUpVoice.Clear();
        listMaxPassedChap.Clear();
        listMopUpResult.Clear();
        dicLevelTimes.Clear();
        dicChlgFriendLevels.Clear();
        dicTeamPveDropDetail.Clear();
        dicTeamPveTimes.Clear();
        dicLevelForbid.Clear();
        // The keys are copied into a list first and each inner per-friend dictionary is emptied
        // before the outer one is cleared. A reference to an inner dictionary taken earlier
        // therefore also sees no scores afterwards.
        List<ulong> tListKeys = new List<ulong>(dicFriendsLevelScore.Keys);
        for (int i = 0, n = tListKeys.Count; i < n; ++i)
        {
            ulong key = tListKeys[i];
            dicFriendsLevelScore[key].Clear();
        }
        dicFriendsLevelScore.Clear();
        dicHasReqChapter.Clear();
        // Resetting this lets HandleFriendLevelReq send the challenge-ranking request again after
        // a re-init.
        isRequestChlgFriLevels = false;
    }
    /// <summary>
    /// 登陆时刷新所有记录
    /// </summary>
    /// <param name="data"></param>
    public void RefreshRoleEnterData(protocol.CSRoleEnterData data)
    {
        // A null payload leaves every cache untouched, including the mop-up voice table.
        if (data == null)
            return;

        if (data.stLevelScore != null)
        {
            // State is only wiped when the payload carries a level-score block, so a payload
            // without one keeps the previous records.
            InstanceInit();
            // Seeds one entry per difficulty index 0 to 3, each starting at chapter 1. Later code
            // writes a difficulty's highest passed chapter only when its index is below this
            // count.
            for (int i = 0; i < 4; ++i)
            {
                listMaxPassedChap.Add(1);
            }

            protocol.LevelScore[] levels = data.stLevelScore.astLeves;
            protocol.LevelTimes[] times = data.stLevelScore.astTimesList;
            protocol.MultiPveDailyLimit[] teamPveLimit = data.stLevelScore.astDailyLimitDetail;
            protocol.LevelScore ls;
            FSubLevel level;
            int diff = 1;
            int chapter = 1;
            // Only the first nCnt entries of astLeves are read, so the array may be longer than
            // the valid data.
            for (int i = 0; i < data.stLevelScore.nCnt; ++i)
            {
                ls = levels[i];
                level = FSectionMgr.Instance.GetSublevel(ls.iLevelId);
                // Skips ids the section manager does not know and levels whose type counts as
                // challenge, so those never enter the score, star or max-chapter caches.
                if (level == null || FChallengeManager.IsChlgByType(level.levelType)) //活动本暂时不走关卡逻辑
                    continue;
                
                chapter = level.chapterId;
                diff = (int)level.levelDiffulty;
                // Only levels at or below the server's max level id can raise the chapter, and
                // only upwards. For example, with difficulty 1 at chapter 2, a record for chapter
                // 3 raises it to 3, while a later record for chapter 1 leaves it at 3.
                if (ls.iLevelId <= data.stLevelScore.iMaxLevelId &&diff < listMaxPassedChap.Count && chapter > listMaxPassedChap[diff]) 
                    listMaxPassedChap[diff] = chapter;

                // If the payload repeats a level id, the first record is kept, but its stars are
                // still added to the chapter total below on every occurrence.
                if (!dicLevelScore.ContainsKey(ls.iLevelId))
                    dicLevelScore.Add(ls.iLevelId, ls);

                // Chapter totals are built by summing each level's star count, so TotalStar
                // reflects every processed record.
                AddChapterStarNum(chapter, GetStarNum(ls.chStar));
            }

            // Attempt counts are keyed by level id; only the first nTimesNum entries are read and
            // the first record for an id wins.
            for (int i = 0; i < data.stLevelScore.nTimesNum; ++i)
            {
                if (!dicLevelTimes.ContainsKey(times[i].iLevelId))
                    dicLevelTimes.Add(times[i].iLevelId, times[i]);
            }

            // Team PVE play counts are keyed by difficulty rather than by level; a repeated
            // difficulty overwrites, so the last entry wins.
            for (int i = 0; i < data.stLevelScore.iDifficultyCnt; ++i)
            {
                if (dicTeamPveTimes.ContainsKey(teamPveLimit[i].bDifficultLvl))
                    dicTeamPveTimes[teamPveLimit[i].bDifficultLvl] = teamPveLimit[i].bCurrPlayTimes;
                else
                    dicTeamPveTimes.Add(teamPveLimit[i].bDifficultLvl, teamPveLimit[i].bCurrPlayTimes);
            }

            // Places the player into the friend-by-level ranking using the server's max level id
            // and the sum of all cached high scores; this runs after the score loop so the total
            // is complete.
            RefreshPlayerInFriendLevels(data.stLevelScore.iMaxLevelId, GetTotalLevelScore(), false);
        }
        int type = 0;
        // Groups every mop-up voice config row by its iType into lists, creating a list the first
        // time a type is seen; rows keep their table order inside each list.
        RecordTable<tdrStruct.ResMopUpVoiceCfg> table = FTableMgr.Instance.mopUpVoiceCfg;
        for (int i = 0; i < table.Count; ++i)
        {
			type = table.GetRecord(i).iType;
            if (!dicMopUpVoice.ContainsKey(type))
                dicMopUpVoice.Add(type, new List<ResMopUpVoiceCfg>());

            dicMopUpVoice[type].Add(table.GetRecord(i));
        }
        // Runs after the level caches are filled, so access checks driven by tutorial progress see
        // the fresh data.
        FGameRoot.Instance.sysAccessController.RefreshAccessByTutorial();
    }
    /// <summary>
    /// Re-files the player's own entry in dicFriendLevels under the max level id. The old entry is
    /// removed from its bucket first, and the higher of the old and new max level is kept, so the
    /// ranking never moves the player backwards. For example, old 25 and new 18 keeps 25.
    /// </summary>
    private void RefreshPlayerInFriendLevels(int maxLevel, int highSroce, bool isElite = false)
    {
        protocol.FriendNewBaseInfo friendInfo = null;
        ulong playerGid = FGlobalPlayerData.Instance.PlayerGid;
        int oldLevel = 0;
        // When the player is already filed, the existing info object is pulled out of the old
        // level bucket and reused, so the rest of its fields survive the move.
        if (dicFriendLevelKeys.ContainsKey(playerGid))
        {
            oldLevel = dicFriendLevelKeys[playerGid];
            if (dicFriendLevels.ContainsKey(oldLevel))
            {
                List<protocol.FriendNewBaseInfo> levelFriends = dicFriendLevels[oldLevel];
                for (int i = 0; i < levelFriends.Count; ++i)
                {
                    if (levelFriends[i].ullGID == playerGid)
                    {
                        friendInfo = levelFriends[i];
                        levelFriends.RemoveAt(i);
                        break;
                    }
                }
            }
            if (oldLevel > maxLevel)
                maxLevel = oldLevel;
            dicFriendLevelKeys.Remove(playerGid);
        }
        if (friendInfo == null)
            friendInfo = new protocol.FriendNewBaseInfo();
        // A brand-new FriendNewBaseInfo is only filled in when it has a role base info object.
        // Without one the method stops here, after the player's key has already been dropped.
        if (friendInfo.stRoleBaseInfo == null)
            return; // no rolebaseinfo data 
        friendInfo.ullGID = playerGid;
        friendInfo.stRoleBaseInfo.iPveMaxLevelId = maxLevel;
        friendInfo.stRoleBaseInfo.iPveTotalScore = highSroce;
        dicFriendLevelKeys.Add(friendInfo.ullGID, maxLevel);
        if (!dicFriendLevels.ContainsKey(maxLevel))
            dicFriendLevels.Add(maxLevel, new List<FriendNewBaseInfo>());

        dicFriendLevels[maxLevel].Add(friendInfo);
        // Only the bucket that just received the player is re-sorted, by descending total PVE
        // score via CompareFriendLevelFunc.
        dicFriendLevels[maxLevel].Sort(CompareFriendLevelFunc);
    }

    /// <summary>
    /// Comparison for List.Sort that orders by descending iPveTotalScore. For example, a at 100 and
    /// b at 200 returns 1, so b sorts ahead of a. Equal scores, or any null side, return 0 and
    /// leave the pair unordered.
    /// </summary>
    public static int CompareFriendLevelFunc(protocol.FriendNewBaseInfo a, protocol.FriendNewBaseInfo b)
    {
        if (a == null || a.stRoleBaseInfo == null) return 0;
            if (b == null || b.stRoleBaseInfo == null) return 0;
        
        if(b.stRoleBaseInfo.iPveTotalScore > a.stRoleBaseInfo.iPveTotalScore)
            return 1;
        if(b.stRoleBaseInfo.iPveTotalScore == a.stRoleBaseInfo.iPveTotalScore)
            return 0;

        return -1;
    }

    /// <summary>
    /// Fills dicFriendLevels from the rank manager's normal friend order, filing each friend under
    /// their own iPveMaxLevelId. The player and anyone already keyed in dicFriendLevelKeys are
    /// skipped, so calling this again adds only friends not yet filed.
    /// </summary>
    public void RefreshFriendLevels()
    {
        FFriendSysManager friendManager = FGameRoot.Instance.friendSysManager;
        FRankManager rankManager = FGameRoot.Instance.rankManager;
        if (rankManager == null || friendManager == null)
            return;
        
        protocol.FriendNewBaseInfo friendInfo = null;
        // The rank list is sorted first, so friends are appended to each level bucket in ranking
        // order.
        rankManager.SortFriendRankForNormal();
        ulong gid = 0;
        for (int i = 0; i < rankManager.FriendNormalRankList.Count; ++i)
        {
            gid = rankManager.FriendNormalRankList[i];

            if (gid == FGlobalPlayerData.Instance.PlayerGid || dicFriendLevelKeys.ContainsKey(gid))
                continue;

            friendInfo = FFriendSysManager.Instance.GetFriendById(gid);
            if (friendInfo != null)
            {
                // A friend's bucket is chosen from iPveMaxLevelId in their base info.
                // dicFriendLevelKeys records the same value, so GetRoleMaxLevelId can answer for
                // friends too.
                if (!dicFriendLevels.ContainsKey(friendInfo.stRoleBaseInfo.iPveMaxLevelId))
                    dicFriendLevels.Add(friendInfo.stRoleBaseInfo.iPveMaxLevelId, new List<FriendNewBaseInfo>());

                dicFriendLevels[friendInfo.stRoleBaseInfo.iPveMaxLevelId].Add(friendInfo);

                if (!dicFriendLevelKeys.ContainsKey(gid))
                    dicFriendLevelKeys.Add(gid, friendInfo.stRoleBaseInfo.iPveMaxLevelId);
            }
        }
        // Only the player's own bucket is re-sorted by score; other buckets keep the order in
        // which friends were appended.
        gid = FGlobalPlayerData.Instance.PlayerGid;
        if (dicFriendLevelKeys.ContainsKey(gid))
        {
            int maxLevel = dicFriendLevelKeys[gid];
            if (dicFriendLevels.ContainsKey(maxLevel))
                dicFriendLevels[maxLevel].Sort(CompareFriendLevelFunc);
        }
    }

    /// <summary>
    /// 获取关卡记录
    /// </summary>
    /// <param name="levelId"></param>
    /// <returns></returns>
    public LevelScore GetLevelScore(int levelId)
    {
        // Returns the stored record itself, so a caller that changes it also changes the cache.
        if (dicLevelScore.ContainsKey(levelId))
            return dicLevelScore[levelId];
        else
            return null;
    }

    /// <summary>
    /// 是否第一次进入
    /// </summary>
    /// <param name="levelId"></param>
    /// <returns></returns>
    public bool IsFirstIn(int levelId)
    {
        // A level counts as first-time until any score record exists for it, whatever its star
        // count.
        return !dicLevelScore.ContainsKey(levelId);
    }

    /// <summary>
    /// 关卡是否锁定
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public bool GetLevelLock(FSubLevel level)
    {
        if (level.requiredSubLevelID == 0) // 初始关卡需求关卡为0
            return false;

        
        if (dicLevelScore.ContainsKey(level.requiredSubLevelID))
        {
            // The description is looked up by this level's own id, not by the prerequisite's. A
            // missing row logs an error and treats the level as unlocked.
            ResSubLevelDesc desc = FTableMgr.Instance.subLevelDescTable.FindRecord(level.subLevelId);
            if (desc == null)
            {
                FDebug.LogError("!!!FTableMgr.Instance.subLevelDescTable.FindRecord(info.subLevelId) == null!!!");
                return false;
            }
            int requiredStarNum = desc.iRequireStarCnt;
            int requiredRoleLevel = desc.iRequireLevel;

            if (requiredStarNum > FGameRoot.Instance.levelMgr.TotalStar)
                return true;
            if (requiredRoleLevel > FRoleManager.Instance.curLvInfo.lv)
                return true;
            
            return false;
        }

        // Reached only when the prerequisite level has never been recorded, which keeps the level
        // locked.
        return true;
    }

    public bool HasScoreRecord(int requireLevelId)
    {
        // A required id of 0 counts as satisfied, matching the starting-level rule in
        // GetLevelLock.
        if (requireLevelId == 0 || dicLevelScore.ContainsKey(requireLevelId))
            return true;
        
        return false;
    }

    /// <summary>
    /// 获取总得分
    /// </summary>
    /// <returns></returns>
    public int GetTotalLevelScore()
    {
        // Sums iHighScore over every cached level; it feeds the player's iPveTotalScore in the
        // friend ranking.
        int totalScore = 0;
        foreach (var level in dicLevelScore)
        {
            totalScore += level.Value.iHighScore;
        }

        return totalScore;
    }
	
    
    /// <summary>
    /// 设置关卡分数记录
    /// </summary>
    /// <param name="score"></param>
    public void SetLevelScore(LevelScore score, bool isMultiPve = false)
    {
        if (score == null)
            return;

        // The star count comes from the bitmask via GetStarNum. For example, chStar 5 has two of
        // its low three bits set, so it counts as two stars.
        int starNum = GetStarNum(score.chStar);
        FSubLevel levelRes = FSectionMgr.Instance.GetSublevel(score.iLevelId);
        if (levelRes == null)
        {
            FFileLogger.Log("[FLevelMgr]::SetLevelScore levelRes is null");
            return;
        }

        if (dicLevelScore.ContainsKey(score.iLevelId))
        {
            LevelScore newRecord = dicLevelScore[score.iLevelId];
            int oldStarNum = GetStarNum(newRecord.chStar);
            // Stars are replaced when the new count is equal or higher, and the chapter total
            // grows by the difference. For example, old 1 and new 3 adds 2, while equal counts add
            // 0. A lower new count leaves both unchanged.
            if (oldStarNum <= starNum) //替换星星
            {
                newRecord.chStar = score.chStar;
                AddChapterStarNum(levelRes.chapterId, starNum - oldStarNum);
            }
            if (newRecord.iHighScore < score.iHighScore)
                newRecord.iHighScore = score.iHighScore;
        }
        else
        {
            // The caller's object is stored as-is. The two focus checks run right after it is
            // stored and before the star total is updated.
            dicLevelScore.Add(score.iLevelId, score);
            CheckChange2NextLevel(score.iLevelId);
            CheckChangeChapter(score.iLevelId);
            // This overwrites the difficulty's entry with the cleared level's chapter instead of
            // taking a maximum.
            if ((int)levelRes.levelDiffulty < listMaxPassedChap.Count)
                listMaxPassedChap[(int)levelRes.levelDiffulty] = levelRes.chapterId;
            AddChapterStarNum(levelRes.chapterId, starNum);
        }

        if (!isMultiPve)
        {
            // The level id is passed as the new max level, and RefreshPlayerInFriendLevels keeps
            // the older value if it is higher. The total score is recomputed after the merge
            // above.
            RefreshPlayerInFriendLevels(score.iLevelId, GetTotalLevelScore(), levelRes.isElite);
            AddLevelTimes(score.iLevelId);
            // If the level just finished is the one the player clicked in this chapter, it becomes
            // the chapter's finished focus and the click entry is reset to 0, so the same click is
            // not applied twice.
            if (dicLevelClick.ContainsKey(levelRes.chapterId) && dicLevelClick[levelRes.chapterId] == score.iLevelId)
            {
                SetLevelFinishedFocus(levelRes.chapterId, score.iLevelId);
                dicLevelClick[levelRes.chapterId] = 0;
            }
        }
    }

    /// <summary>
    /// 打完当前层新手关，将聚焦层次变为当前打到的层次
    /// </summary>
    /// <param name="levelId"></param>
    void CheckChangeChapter(int levelId)
    {
        // Advances the map's current chapter when the cleared level unlocks the next one. The
        // first sub-level of the following normal section must list this level as its requirement.
        // When it does, the chapter index goes up by one and that section focuses on its first
        // sub-level. The guard stops at the last section index.
        int uiChapterIndex = FGlobalMiscData.ProgressInfo.CurChapterIndex;
        if (uiChapterIndex >= FGameRoot.Instance.sectionMgr.GetMaxSectionIndex())
            return;
        
        int uiChapterPart = FGameRoot.Instance.sectionMgr.sectionIndexs[uiChapterIndex + 1].normal;
        FSection tmpSection = FGameRoot.Instance.sectionMgr.GetSection(uiChapterPart);
        if (tmpSection != null && tmpSection.subLevels != null && tmpSection.subLevels[0].requiredSubLevelID == levelId)
        {
            FGlobalMiscData.ProgressInfo.CurChapterIndex++;

            SetChapLevelFocus(tmpSection.sectionId, tmpSection.subLevels[0].subLevelId);
        }

    }

    /// <summary>
    /// 刚完成这关，将聚焦关卡变为下一关
    /// </summary>
    /// <param name="levelId"></param>
    void CheckChange2NextLevel(int levelId)
    {
        // The next level is assumed to have the next consecutive id. Focus moves only when that id
        // exists and is not elite, and it is filed under the next level's own chapter, which may
        // differ from the current one.
        int nextLevelId = levelId + 1;
        FSubLevel nextLevel = FGameRoot.Instance.sectionMgr.GetSublevel(nextLevelId);
        if (nextLevel != null && !nextLevel.isElite)
        {
            SetChapLevelFocus(nextLevel.chapterId, nextLevelId);
        }
    }

    /// <summary>
    /// 关卡挑战次数增加
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="num"></param>
    public void AddLevelTimes(int levelId, short num = 1)
    {
        // A missing attempt record is created at 0 before adding, so the first call yields num.
        if (!dicLevelTimes.ContainsKey(levelId))
        {
            // LevelTimes: iLevelId:lvId,nTimes:0,
            protocol.LevelTimes lt = new LevelTimes();
            lt.iLevelId = levelId;
            lt.nTimes = 0;
            dicLevelTimes.Add(levelId, lt);
        }

        // nTimes is a short, so the count is stored in 16 bits.
        dicLevelTimes[levelId].nTimes += num;
    }

    /// <summary>
    /// 设置关卡挑战次数
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="num"></param>
    public void SetLevelTimes(int levelId, short num = 1)
    {
        // Same lazy creation as AddLevelTimes, but the count is overwritten rather than added;
        // HandleMopUpRes uses this to take the server's number.
        if (!dicLevelTimes.ContainsKey(levelId))
        {
            LevelTimes lt = new LevelTimes();
            lt.iLevelId = levelId;
            lt.nTimes = 0;
            dicLevelTimes.Add(levelId, lt);
        }

        dicLevelTimes[levelId].nTimes = num;
    }

    /// <summary>
    /// 增加组队挑战次数
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="num"></param>
    public void AddTeamPveTimes(int levelId, short num = 1)
    {
        // Team PVE counts are shared by every level of the same difficulty, so the level id is
        // only used to find that difficulty. Unknown ids are ignored.
        FSubLevel levelRes = FSectionMgr.Instance.GetSublevel(levelId);
        if (levelRes == null)
            return;

        if (!dicTeamPveTimes.ContainsKey((int)levelRes.levelDiffulty))
            dicTeamPveTimes.Add((int)levelRes.levelDiffulty, num);
        else
            dicTeamPveTimes[(int)levelRes.levelDiffulty] += num;
    }

    /// <summary>
    /// 获取剩余挑战次数
    /// </summary>
    /// <param name="levelId"></param>
    /// <returns></returns>
    public int GetSuplusLevelTimes(int levelId)
    {
        // Remaining attempts equal the level's maxPveCnt minus the recorded nTimes. For example,
        // with a max of 5 and 2 used, the result is 3. With no record the full max is returned,
        // and for an unknown level id the result is 0.
        int times = 0;
        FSubLevel levelRes = FSectionMgr.Instance.GetSublevel(levelId);
        if (levelRes != null)
        {
            times = levelRes.maxPveCnt;
            if (dicLevelTimes.ContainsKey(levelId))
            {
                times = levelRes.maxPveCnt - dicLevelTimes[levelId].nTimes;
            }
        }

        return times;
    }

    /// <summary>
    /// 获取剩余组队挑战次数
    /// </summary>
    /// <param name="levelId"></param>
    /// <returns></returns>
    public int GetSuplusTeamPveTimes(int levelId)
    {
        // Same arithmetic as GetSuplusLevelTimes, but the used count comes from the
        // difficulty-wide team PVE table, so two levels of one difficulty report the same
        // remainder.
        int times = 0;
        FSubLevel levelRes = FSectionMgr.Instance.GetSublevel(levelId);
        if (levelRes != null)
        {
            times = levelRes.maxPveCnt;
            if (dicTeamPveTimes.ContainsKey((int)levelRes.levelDiffulty))
            {
                times = levelRes.maxPveCnt - dicTeamPveTimes[(int)levelRes.levelDiffulty];
            }
        }

        return times;
    }

    /// <summary>
    /// Builds a "remaining/max" label, for example "3/5" when 2 of 5 are used, or "5/5" when the
    /// difficulty has no entry. An unknown level gives an empty string.
    /// </summary>
    public string GetTeamPveTodayCntDesc(int levelId)
    {
        string desc = string.Empty;
        FSubLevel levelRes = FSectionMgr.Instance.GetSublevel(levelId);
        if (levelRes != null)
        {
            if (dicTeamPveTimes.ContainsKey((int)levelRes.levelDiffulty))
            {
                desc = (levelRes.maxPveCnt - dicTeamPveTimes[(int)levelRes.levelDiffulty]) + "/" + levelRes.maxPveCnt;
            }
            else
            {
                desc = levelRes.maxPveCnt + "/" + levelRes.maxPveCnt;
            }
        }
        return desc;
    }

    /// <summary>
    /// 获取当前重置次数
    /// </summary>
    /// <param name="levelId"></param>
    /// <returns></returns>
    public int GetPveResetTimes(int levelId)
    {
        // Reset counts live on the same LevelTimes record as attempts; a level never attempted
        // reports 0.
        if (dicLevelTimes.ContainsKey(levelId))
            return dicLevelTimes[levelId].nResetTimes;
        else
            return 0;
    }

    /// <summary>
    /// 增加重置次数
    /// </summary>
    /// <param name="levelId"></param>
    public void AddPveResetTimes(int levelId, int num = 1)
    {
        // Only increments when an attempt record already exists, so resetting a level never
        // attempted changes nothing; num is narrowed to short.
        if (dicLevelTimes.ContainsKey(levelId))
            dicLevelTimes[levelId].nResetTimes += (short)num;
    }

    /// <summary>
    /// 根据sColorStar转换为星数
    /// </summary>
    /// <param name="chStar"></param>
    /// <returns></returns>
    private int GetStarNum(sbyte chStar)
    {
        // Counts how many of the three lowest bits of chStar are set, giving 0 to 3 stars. For
        // example, 6 has bits 1 and 2 set and counts as 2. Higher bits are ignored.
        return (chStar & 0x01) + ((chStar & 0x02) >> 1) + ((chStar & 0x04) >> 2);
    }
    /// <summary>
    /// 增加章节获得星数
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="num"></param>
    private void AddChapterStarNum(int chapter, int num)
    {
        // Negative deltas are dropped, so chapter totals never go down. A delta of 0 still creates
        // the chapter's entry.
        if (num < 0)
            return;

        if (!dicChapterStars.ContainsKey(chapter))
        {
            dicChapterStars.Add(chapter, num);
        }
        else
        {
            dicChapterStars[chapter] += num;
        }
    }

    /// <summary>
    /// 获取章节星数
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public int GetStarNumInChapter(int chapter)
    {
        if (dicChapterStars.ContainsKey(chapter))
        {
            return dicChapterStars[chapter];
        }

        return 0;
    }

    /// <summary>
    /// 获取关卡获得星数
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public int GetStarNumInLevel(int levelId)
    {
        if (dicLevelScore.ContainsKey(levelId))
        {
            LevelScore record = dicLevelScore[levelId];
            int starNum = GetStarNum(record.chStar);
            return starNum;
        }
        return 0;
    }

    /// <summary>
    /// 设置相应章节的聚焦关卡
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="levelId"></param>
    public void SetChapLevelFocus(int chapId, int levelId)
    {
        // Overwrites any earlier focus for the chapter; GetChapLevelFocus returns 0 when none is
        // set.
        if (dicChapLevelFocus.ContainsKey(chapId))
            dicChapLevelFocus[chapId] = levelId;
        else
            dicChapLevelFocus.Add(chapId, levelId);
    }

    /// <summary>
    /// 读取聚焦关卡，聚焦关卡会轮换：（上一次扫荡或挑战后聚焦当前层的最后一个关卡 > 聚焦玩家当前关卡 > 按模块记忆）
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public int GetChapLevelFocus(int chapId)
    {
        if (dicChapLevelFocus.ContainsKey(chapId))
            return dicChapLevelFocus[chapId];
        else
            return 0;
    }

    /// <summary>
    /// 跳转到指定关卡
    /// </summary>
    /// <param name="chapterId"></param>
    /// <param name="levelId"></param>

	public void GoToLevel (int chapterId, int levelId){
		// SetChapFocus runs first because it deletes the chapter's stored level focus. Calling
		// SetChapLevelFocus before it would have the new focus erased.
		isGoTo = true;
		SetChapFocus(chapterId);
		SetChapLevelFocus(chapterId, levelId);
	}



	/// <summary>
    /// 根据章节Id设置章节聚焦Id
    /// </summary>
    /// <param name="chapId"></param>
	public void SetChapFocus(int chapId)
    {
        // Dropping the stored level focus lets the map fall back to its default choice for this
        // chapter. The progress index and id are then both set so they agree on the target
        // chapter.
        dicChapLevelFocus.Remove(chapId);

        FGlobalMiscData.ProgressInfo.CurChapterIndex = FSectionMgr.Instance.GetSectionIndex(chapId);
        FGlobalMiscData.ProgressInfo.CurChapterID = chapId;
    }

    /// <summary>
    /// 跳转到最高难度通关界面
    /// </summary>
    /// <param name="difficulty"></param>
    public void SetFocus2MaxPassedLevel(int difficult = 0)
    {
        // A difficulty of 0 means the difficulty of the current level is used. If the current
        // level id is unknown, nothing changes.
        if (difficult == 0)
        {
            FSubLevel level = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (level == null)
                return;

            difficult = (int)level.levelDiffulty;
        }
        
        // Only difficulties with an entry in listMaxPassedChap, indices 0 to 3 after login, move
        // the focus, which goes to that difficulty's highest passed chapter.
        if (difficult < listMaxPassedChap.Count)
        {
            SetChapFocus(listMaxPassedChap[difficult]);

            FGlobalMiscData.ProgressInfo.CurChapterIndex = FSectionMgr.Instance.GetSectionIndex(listMaxPassedChap[difficult]);
            FGlobalMiscData.ProgressInfo.CurChapterID = listMaxPassedChap[difficult];
        }
        
    }

    /// <summary>
    /// 设置最后一次挑战或扫荡后玩家点击过关卡ID(也是下一次聚焦ID)
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="level"></param>
    private void SetLevelFinishedFocus(int chapter, int level)
    {
        if (dicLevelFinishedFocus.ContainsKey(chapter))
            dicLevelFinishedFocus[chapter] = level;
        else
            dicLevelFinishedFocus.Add(chapter, level);
    }

    /// <summary>
    /// 读取最后一次挑战或扫荡后玩家点击过关卡ID
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public int GetLevelFinishedFocus(int chapter)
    {
        if (dicLevelFinishedFocus.ContainsKey(chapter))
            return dicLevelFinishedFocus[chapter];
        else
            return 0;
    }

    /// <summary>
    /// 设置玩家点击的关卡
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="level"></param>
    public void SetLevelClick(int chapter, int level)
    {
        if (dicLevelClick.ContainsKey(chapter))
            dicLevelClick[chapter] = level;
        else
            dicLevelClick.Add(chapter, level);
    }
    
    /// <summary>
    /// 获取对应关卡的好友
    /// </summary>
    /// <param name="levelId"></param>
    /// <returns></returns>
    public List<FriendNewBaseInfo> GetFriendLevels(int levelId)
    {
        // Returns the live bucket list for the level, not a copy, or null when no friend is filed
        // at that max level.
        if (dicFriendLevels.ContainsKey(levelId))
            return dicFriendLevels[levelId];
        return null;
    }

    /// <summary>
    /// Returns the ids of friends whose cached high score on the level is strictly below the given
    /// score. Friends without a record for the level are skipped, because TryGetValue resets ls to
    /// null when the key is missing, so no earlier friend's record carries over.
    /// </summary>
    public List<ulong> GetSurpassFriendsByLevel(int levelId, int score)
    {
        LevelScore ls = null;
        List<ulong> keys = new List<ulong>(dicFriendsLevelScore.Keys);
        List<ulong> surpassFriends = new List<ulong>();
        for (int i = 0, n = keys.Count; i < n; ++i)
        {
            ulong key = keys[i];
            dicFriendsLevelScore[key].TryGetValue(levelId, out ls);
            if (ls != null && ls.iHighScore < score)
            {
                surpassFriends.Add(key);
            }
        }
        return surpassFriends;
    }

    /// <summary>
    /// 请求挑战本关卡
    /// </summary>
    /// <param name="levelId"></param>
    public void HandleGameStartReqChlg(ulong uid = 0)
    {
        // Builds and sends the challenge start request from the current main role, the active
        // support units, the carried items and the challenge level index. It then waits for
        // MSGID_CHLG_RES in HandleGameStartResChlg. The popup UI is disabled until that reply; the
        // error path re-enables it.
        FFileLogger.Log("---HandleGameStartReqChlg");
        StorageModule storage = StorageModule.Instance;
        if (storage == null)
        {
            FDebug.LogError("storage is null");
            return;
        }
        PlayListDetail mainPlayer = storage.GetPlayerWeaponTakenInfo(storage.GetMainRoleGID());
        if (mainPlayer == null)
        {
            FDebug.LogError("main role is null");
            return;
        }
        CSChlgReq chlgReq = new CSChlgReq();
        chlgReq.chOp = (sbyte)protocol.ChlgOp.EN_REQ_START_GAME;
        CSChlgStartGameReq startReq = new CSChlgStartGameReq();
        chlgReq.stDataReq.stChlgStartGameReq = startReq;
        // Slot 0 of the play list always holds the main role. Support units follow in order with
        // missing ones skipped, so realCount ends as 1 plus the number of details found.
        startReq.astPlayList[0] = mainPlayer;

        //支援
        List<int> lanSlot = FLansquenetManager.Instance.GetActiveLansList();
        PlayListDetail detail = null;
        int realCount = 1;
        for (int i = 0; i < lanSlot.Count; i++)
        {
            detail = storage.GetPlayerWeaponTakenInfo(lanSlot[i]);
            if (detail == null)
                continue;
            
            startReq.astPlayList[realCount++] = detail;
        }
        startReq.iPlayListCount = realCount;
        // bSkipChlgIsChoose is built as flags: 1 when level skipping is carried and not locked,
        // and 2 when skip times are carried and not disabled, giving values 0 to 3.
        startReq.bSkipChlgIsChoose = 0;
        if (!FGlobalMiscData.Instance.IsSkipChlgLock && StorageModule.Instance.IsChlgCarriedJumpLevel)
            startReq.bSkipChlgIsChoose += 1;
        if(!FGlobalMiscData.Instance.IsSkipChlgTimesDisable && StorageModule.Instance.IsChlgJumpTimesCarried)
            startReq.bSkipChlgIsChoose += 2;
        // Two level indices map to one request number. For example, curLevelIdx 0 or 1 sends 1,
        // and 4 sends 3.
        startReq.iNo = FChallengeManager.curLevelIdx / 2 + 1;
        startReq.iLevelId = FChallengeManager.curLevelID;
        startReq.dwClientStartTime = Utility.LocalTimeToServerTime(System.DateTime.Now);
        if (uid > 0)
        {
            startReq.ullFriendGid = uid;
            // The friend id is also kept globally so later challenge code can read which friend
            // this run targets.
            FGlobalPlayerData.Instance.ChlgFriendGid = uid;
        }

        FFileLogger.Log(string.Format("CHALLENGE: GameStartReq {0} {1} {2}", startReq.iNo, startReq.iLevelId, startReq.ullFriendGid));

        // Level and pickup items are cleared and carried items re-initialised before itemCarried
        // is copied into the request, so the list reflects this run only.
        FGlobalPlayerData.Instance.ClearLevelItems();
        FGlobalPlayerData.Instance.InitCarriedItems();

        FGlobalPlayerData.Instance.ClearPickupItems();

        CSItemList tItemList = FGlobalPlayerData.Instance.ChlgItemList;
        tItemList.wCnt = (ushort)FGlobalPlayerData.Instance.itemCarried.Count;
        int index = 0;
        foreach (var item in FGlobalPlayerData.Instance.itemCarried)
        {
            tItemList.astItem[index].wResID = (ushort)item.Key;
            // Each carried entry is narrowed to ushort for both resource id and count.
            tItemList.astItem[index].wNum = (ushort)(int)item.Value;
            index++;
        }

        // The drop list is reset to empty before the game starts, so drops from an earlier run are
        // not kept.
        FGlobalPlayerData.Instance.ChlgDropItemList.wCnt = 0;
        startReq.stItemList = tItemList;

        List<int> gotLans = StorageModule.Instance.GetLansquenetTaken();
        startReq.iLansquenetNum = 0;
        // Only non-zero lansquenet ids are packed, contiguously from index 0, with iLansquenetNum
        // counting them.
        for (int i = 0; i < gotLans.Count; i++)
        {
            if (gotLans[i] != 0)
            {
                startReq.LansquenetList[startReq.iLansquenetNum] = gotLans[i];
                startReq.iLansquenetNum++;
            }
        }

        // Removing before adding keeps exactly one GiveTaskWeapon subscription however many times
        // a game is started.
        storage.onWeaponAdded -= FTaskManager.GiveTaskWeapon;
        storage.onWeaponAdded += FTaskManager.GiveTaskWeapon;


        FGameRoot.Instance.popUIMgr.Disable();
        // Unregistering first keeps a single response handler even when the request is sent
        // repeatedly.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_CHLG_RES, HandleGameStartResChlg);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CHLG_RES, HandleGameStartResChlg);

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CHLG_REQ, chlgReq, null);
        FFileLogger.Log("CHALLENGE: ChlgGameStartReq Sent");
    }
    /// <summary>
    /// 请求普通关卡
    /// </summary>
    /// <param name="levelId"></param>
    public void HandleGameStartReq(ulong uid = 0)
    {
        StorageModule storage = StorageModule.Instance;
        if (storage == null)
        {
            FDebug.LogError("storage is null");
            return;
        }
        PlayListDetail mainPlayer = storage.GetPlayerWeaponTakenInfo(storage.GetMainRoleGID());
        if (mainPlayer == null)
        {
            FDebug.LogError("main role is null");
            return;
        }
        // Records the level being fought and then refuses to send if the level description is
        // missing or its energy cost exceeds the player's energy. The energy case shows a tip
        // instead.
        FGlobalMiscData.ProgressInfo.nowBattleLevelID = FGlobalMiscData.ProgressInfo.CurLevelID;
        ResSubLevelDesc levelDesc = FTableMgr.Instance.subLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
        if(levelDesc==null)
        {
            FDebug.LogError("Level is null");
            return;
        }

        if (levelDesc.iCost > FGlobalPlayerData.Instance.Energy)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(ClientMsgLogic.POP_MSG_PVE_ENERGY_NOT_ENOUGH), 2.0f, 0.0f, 0);
            return;
        }

        CSGameStartReq startReq = new CSGameStartReq();
        startReq.iLevelId = FGlobalMiscData.ProgressInfo.CurLevelID;
        startReq.dwClientStartTime = Utility.LocalTimeToServerTime(System.DateTime.Now);
        startReq.astPlayList[0] = mainPlayer;

        //支援
        List<int> lanSlot = FLansquenetManager.Instance.GetActiveLansList();
        PlayListDetail detail = null;
        int realCount = 1;
        for (int i = 0; i < lanSlot.Count; i++)
        {
            detail = storage.GetPlayerWeaponTakenInfo(lanSlot[i]);
            if (detail == null)
                continue;

            startReq.astPlayList[realCount++] = detail;
        }
        startReq.iPlayListCount = realCount;

        // Exactly three skill-item slots are sent from the Pass-type skill item list. When a
        // slot's item is not found in storage, its count and instance id stay at their defaults.
        startReq.chItemCnt = 0;
        List<int> skillItems = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        for (int i = 0; i < 3; ++i)
        {
            CSItemEntry item = new CSItemEntry();
            item.iResId = skillItems[i];
            FBaseProp bi = StorageModule.Instance.GetBaseItem(item.iResId);
            if (bi != null)
            {
                item.nCnt = (short)bi.count;
                item.iInstId = bi.gID;
            }
            startReq.astItems[startReq.chItemCnt] = item;
            startReq.chItemCnt++;
        }

        if (uid > 0)
            startReq.ullFriendGid = uid;

        storage.onWeaponAdded -= FTaskManager.GiveTaskWeapon;
        storage.onWeaponAdded += FTaskManager.GiveTaskWeapon;
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_GAME_START_RSP, HandleGameStartRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_GAME_START_RSP, HandleGameStartRes);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_GAME_START_REQ, startReq);
    }

    /// <summary>
    /// Handles the challenge start reply once: the handler unregisters itself on arrival. A
    /// disconnect code returns without touching any state. Other error codes update skip-related
    /// flags, show a popup, reset the challenge indices and re-enable the popup UI. Success sets
    /// the progress indices, score multiplier, rewards and game mode, then enters the game.
    /// </summary>
    public bool HandleGameStartResChlg(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        FFileLogger.Log("CHALLENGE: ChlgGameStartRes Received");
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_CHLG_RES, HandleGameStartResChlg);
        CSChlgRes msg = pkg.stChlgRes;
        if (msg == null)
        {
            FFileLogger.LogError("CHALLENGE: ChlgGameStartRes Empty Response");
            return false;
        }

        
        if(msg.iEno == ClientMsgLogic.POP_MSG_CHALLENGE_CILENT_DISCONNECT)
        {
            return true;
        }

        if (msg.iEno != 0)
        {
            FFileLogger.LogError("CHALLENGE: ChlgGameStartRes Error Number " + msg.iEno);

            // Each error code below can adjust client flags before the popup is chosen. One code
            // may set several flags; for example, the festival-disable code sets both the skip
            // lock and the skip-times disable.
            if (msg.iEno == ClientMsgLogic.POP_MSG_CHALLENGE_JUMP_IS_CARRIED_NOT_EXIST && StorageModule.Instance != null)
                StorageModule.Instance.SetChlgJumpLvCarried(false);

            if(msg.iEno == ClientMsgLogic.POP_MSG_CITY_JUMP_ON_CHLG_IS_DISABLE 
                || msg.iEno == ClientMsgLogic.POP_MSG_CITY_JUMP_ON_FESTIVAL_IS_DISABLE)
            {
                if (FGlobalMiscData.Instance != null)
                    FGlobalMiscData.Instance.IsSkipChlgLock = true;
            }
            if(msg.iEno == ClientMsgLogic.POP_MSG_CHALLENGE_JUMP_NUM_NOT_ENOUGH 
                || msg.iEno == ClientMsgLogic.POP_MSG_CITY_JUMP_ON_FESTIVAL_IS_DISABLE)
            {
                if (FGlobalMiscData.Instance != null)
                    FGlobalMiscData.Instance.IsSkipChlgTimesDisable = true;
            }

            if (msg.iEno == ClientMsgLogic.POP_MSG_CHALLENGER_JUMP_SERVER_EXIST_FALSE && StorageModule.Instance != null)
            {
                StorageModule.Instance.IsChlgJumpTimesCarried = false;
            }

            // A closed scene offers quitting the game and returns early, before the shared index
            // reset and popup re-enable further down.
            if (msg.iEno == ClientMsgLogic.POP_MSG_SCENE_HAS_CLOSED) //场景关闭
            {
                FPopMsgMgr.Instance.Show(msg.iEno, POPMSG_TYPE.OK, string.Empty, FGameRoot.Instance.CallBackQuitGame);
                FChallengeManager.IsChlging = false;
                return true;
            }
            if (msg.iEno == ClientMsgLogic.POP_MSG_CHALLENGER_ACTIVITY_IS_SHUTDOWN) //活动关闭
            {
                FPopMsgMgr.Instance.Show(msg.iEno, POPMSG_TYPE.OK, string.Empty, FGameRoot.Instance.CallBackToMainPage);

                FChallengeManager.IsChlging = false;
            }
            else if(msg.iEno == ClientMsgLogic.POP_MSG_CHALLENGE_GET_FRI_SERVER_ERROR 
                || msg.iEno == ClientMsgLogic.POP_MSG_CHALLENGE_START_GAME_PARA_EMPTY) //给好友本技能不足
            {
                FPopMsgMgr.Instance.Show(msg.iEno, POPMSG_TYPE.OK, string.Empty, FGameRoot.Instance.CallBackToMainPage);
                FChallengeManager.IsChlging = false;

                if (FGlobalMiscData.Instance != null)
                    FGlobalMiscData.Instance.HandleGlobaFuncSwitchReq();
            }
            else if (msg.iEno == ClientMsgLogic.POP_MSG_WEAPON_EXPIRED || msg.iEno == ClientMsgLogic.POP_MSG_HERO_SOUL_WEAPON_EXPIRED)
            {
                string strMsg = FTableMgr.Instance.GetPopMsgStr(ClientMsgLogic.POP_MSG_PROP_EXPIRED);
                strMsg = string.Format(strMsg, FTableMgr.Instance.GetPopMsgStr(ClientMsgLogic.POP_MSG_WEAPON));

                FPopMsgMgr.Instance.Show(strMsg, POPMSG_TYPE.OK, string.Empty, FUIActorUtil.Instance.OnMainActorWeaponExpired);
            }
            else
            {
                FPopMsgMgr.Instance.Show(msg.iEno);
            }

            // These defaults match the non-skip start and are the same values the success path
            // produces for a jump number of 1.
            FChallengeManager.lastLevelIdx = -1;
            FChallengeManager.firstLevelIdx = 0;
            FChallengeManager.levels4Show.passedIdx = -1;
            FGameRoot.Instance.popUIMgr.Enable();
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.CLOSE_WAIT_PANEL_EVENT);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.CHALLENGE_ENTER_FAILED, null);

            return false;
        }

        CSChlgStartGame2Res resStartGame = msg.stDataRes.stChlgStartGame2;

        if (resStartGame == null || resStartGame.stChlgDropList == null)
        {
            FFileLogger.LogError("CHALLENGE: startRes.stChlgDropList is null");
            return false;
        }

        //跳关设置进度索引
        if (FChallengeManager.Instance.CheckIsChlgSkip())
        {
            // A jump number below 1 is treated as 1. For example, jumpNum 3 gives lastLevelIdx 3,
            // firstLevelIdx 4 and passedIdx 5, so two levels make up each step and three shown
            // entries make up each stage.
            int jumpNum = resStartGame.iSkipChlgLevelID;
            if (jumpNum < 1)
                jumpNum = 1;
            FChallengeManager.lastLevelIdx = (jumpNum - 1) * 2 - 1;
            FChallengeManager.firstLevelIdx = (jumpNum - 1) * 2;
            FChallengeManager.levels4Show.passedIdx = (jumpNum - 1) * 3 - 1;
        }
        else
        {
            FChallengeManager.lastLevelIdx = -1;
            FChallengeManager.firstLevelIdx = 0;
            FChallengeManager.levels4Show.passedIdx = -1;

        }

        FGlobalPlayerData.Instance.ChlgCurRewardItems = resStartGame.stChlgDropList;
        // The server sends the multiplier scaled by 1000, and anything at or below 1 is raised to
        // 1. For example, 1500 becomes 1.5 and a skip score of 200 gives 300 total, while 800
        // becomes 1.
        FChallengeManager.Instance.SkipChlgScoreCrit = resStartGame.iSkipChlgScoreCrit / 1000.0f;
        if (FChallengeManager.Instance.SkipChlgScoreCrit <= 1)
            FChallengeManager.Instance.SkipChlgScoreCrit = 1;
        FGlobalPlayerData.Instance.ChlgTotalScore = (int)(resStartGame.iSkipChlgScore * FChallengeManager.Instance.SkipChlgScoreCrit);
        FChallengeManager.levels4Show.addLvNum = 0;
        FChallengeManager.Instance.isSendSkipLvTest = false;
        // Skip rewards are added after the current reward list is stored, so the stage list and
        // totals include the skipped stages before the game is entered.
        AddSkipAwards(resStartGame.astSkipChlgInfo);
        switch ((protocol.ChlgOp)msg.chOp)
        {
            case protocol.ChlgOp.EN_RESP_START_GAME2:
                break;
            case protocol.ChlgOp.EN_RESP_REPORT_GAME:
                FGlobalMiscData.Instance.BattleId = msg.stDataRes.stChlgReportRes.ullTCPSequency;
                break;
            default:
                break;
        }


        // The game mode and weapon and support state are set before EnterChlgGame, because the
        // direct path calls DoEnterGame immediately.
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Chlg;

        FGlobalMiscData.Instance.InitPlayerGameWeaponInfo();
        FLansquenetManager.Instance.InitLansGameStateData();

        EnterChlgGame(resStartGame.iSkipChlgLevelID);
        return true;
    }

    void EnterChlgGame(int JumpNum)
    {
        // The skip animation state is used only when skipping applies and more than one stage was
        // jumped; the panel receives passedIdx + 1 and the score multiplier. Otherwise the game is
        // entered directly.
        if (FChallengeManager.Instance.CheckIsChlgSkip() && JumpNum > 1)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeSkipLvEffectState));
            FFrontEndHUD.Instance.ChlgSkipLvEffectPanel.Show(FChallengeManager.levels4Show.passedIdx + 1, FChallengeManager.Instance.SkipChlgScoreCrit);
        }
        else
        {
            DoEnterGame();
        }
    }

    /// <summary>
    /// Turns each skipped stage with positive progress into reward entries. Each drop unit j
    /// becomes a Challenge entry with show index (progress-1)*3+j and score Scores[j], and its
    /// items are added into the running totals by resource id. A final Award entry carries gold,
    /// challenge money and Scores[3]. For example, progress 2 gives show indices 3, 4 and 5.
    /// </summary>
    void AddSkipAwards(protocol.SkipChlgInfo[] astSkipChlgInfo)
    {
        if (astSkipChlgInfo == null)
        {
            return;
        }

        if (astSkipChlgInfo.Length <= 0)
        {
            return;
        }


        for (int i = 0; i < astSkipChlgInfo.Length; i++)
        {
            //关卡无跳或跳过的结果 （Progress = -1 or 0）
            if (astSkipChlgInfo[i].iProgress <= 0)
            {
                continue;
            }

            ChlgDropList chlgDropList = astSkipChlgInfo[i].stChlgDropList;
            if (chlgDropList != null && chlgDropList.astDropUnit != null && chlgDropList.astDropUnit.Length > 0)
            {
                for (int j = 0; j < chlgDropList.astDropUnit.Length; j++)
                {
                    //关卡奖励信息
                    FChallengeStageRewardData stageData = new FChallengeStageRewardData();
                    stageData.levelType = ELevelType.Challenge;
                    stageData.levelIdx4Show = (astSkipChlgInfo[i].iProgress - 1) * 3 + j;
                    stageData.rewardItems = chlgDropList.astDropUnit[j];
                    stageData.iScore = astSkipChlgInfo[i].Scores[j];
                    FGlobalPlayerData.Instance.ChlgStageRewardDataList.Add(stageData);

                    Dictionary<int, FChallengeRewardItem> totalItemList = FGlobalPlayerData.Instance.ChlgTotalRewardItems;
                    int dropItemLen = chlgDropList.astDropUnit[j].wCnt;
                    ChlgDropUnit dropItems = chlgDropList.astDropUnit[j];
                    for (int n = 0; n < dropItemLen; n++)
                    {
                        if (dropItems.astItem[n] != null)
                        {
                            int resId = dropItems.astItem[n].wResID;
                            // Totals merge by resource id; the quality from the first drop of an
                            // id is kept and later drops only add counts.
                            if (totalItemList.ContainsKey(resId))
                            {
                                totalItemList[resId].count += dropItems.astItem[n].wNum;
                            }
                            else
                            {
                                FChallengeRewardItem rewardItemData = new FChallengeRewardItem(resId, dropItems.szQuality[n], dropItems.astItem[n].wNum);
                                totalItemList.Add(resId, rewardItemData);
                            }
                        }
                    }
                }
            }

            FChallengeStageRewardData awardData = new FChallengeStageRewardData();
            awardData.levelType = ELevelType.Award;
            awardData.gold = astSkipChlgInfo[i].iGoldNum;
            awardData.chlgMoney = astSkipChlgInfo[i].iChlgMoney;
            awardData.astItemsDropUnit = astSkipChlgInfo[i].astItemsDropUnit;
            awardData.iScore = astSkipChlgInfo[i].Scores[3];
            FGlobalPlayerData.Instance.ChlgStageRewardDataList.Add(awardData);
        }
    }

    /// <summary>
    /// 响应进入关卡
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    public bool HandleGameStartRes(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        // Handles the normal start reply once. A disconnect code only closes the wait panel. Other
        // errors show a popup, using the expired-weapon message for weapon expiry. Success stores
        // the battle id, raises the responded event and sets level mode; expedition mode then
        // enters through the expedition manager.
        FDebug.Log("HandleGameStartRes");
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_GAME_START_RSP, HandleGameStartRes);
        CSGameStartRsp msg = pkg.stGameStartRsp;
        if (msg == null)
        {
            FDebug.LogError("recv incorrect resp from server");
            return false;
        }
        
        if (msg.iEno == ClientMsgLogic.POP_MSG_CHALLENGE_CILENT_DISCONNECT)
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.CLOSE_WAIT_PANEL_EVENT);
            return true;
        }

        if (msg.iEno != 0)
        {
            FDebug.Log("HandleGameStartRes msg.iEno = " + msg.iEno);
            if (msg.iEno == ClientMsgLogic.POP_MSG_WEAPON_EXPIRED || msg.iEno == ClientMsgLogic.POP_MSG_HERO_SOUL_WEAPON_EXPIRED)
            {
                string strMsg = FTableMgr.Instance.GetPopMsgStr(ClientMsgLogic.POP_MSG_PROP_EXPIRED);
                strMsg = string.Format(strMsg, FTableMgr.Instance.GetPopMsgStr(ClientMsgLogic.POP_MSG_WEAPON));

                FPopMsgMgr.Instance.Show(strMsg, POPMSG_TYPE.OK, string.Empty, FUIActorUtil.Instance.OnMainActorWeaponExpired);
            }
            else
            {
                FPopMsgMgr.Instance.Show(msg.iEno);
            }
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.CLOSE_WAIT_PANEL_EVENT);
            return false;
        }

        FGlobalMiscData.Instance.BattleId = msg.ullTCPSequency;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ENTER_LEVEL_REQ_RESPONSED);
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Level;

        if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            FGameRoot.Instance.expeditionMgr.DoEnterGame();
        }
        
        return true;
    }

    /// <summary>
    /// 进入关卡
    /// </summary>
    public void DoEnterGame(bool isEnterFromFrontEnd = true)
    {
        // In a challenge the current level id is taken from FChallengeManager and tasks are
        // rebuilt for it, so the shared entry path below sees the challenge level.
        if(FChallengeManager.IsChlging)
        {
            FGlobalMiscData.ProgressInfo.CurLevelID = FChallengeManager.curLevelID;
            FTaskManager.ClearAndInitTasksWith(FGlobalMiscData.ProgressInfo.CurLevelID);

            FFileLogger.Important(string.Format("CHALLENGE: DoEnterGame For LevelIdx {0} {1}", FChallengeManager.curLevelIdx, FChallengeManager.curLevelID));
        }
        else
        {
            FFileLogger.Important("---FLevelMgr.DoEnterGame() curLevelID=" + FGlobalMiscData.ProgressInfo.CurLevelID);
        }

        FFriendSysManager.Instance.ResortBeyondFriendList();
        if (FShareManager.Instance != null && !FShareManager.Instance.CheckIsAppleReviewOrGuest())
            FShareManager.Instance.ResetChlgInfo();

        // GC and the challenge and level-item resets run before EnterGameInner, so the game starts
        // with fresh per-run data.
        FGameRoot.GC();

        FGlobalPlayerData.Instance.ResetChlgVar();
        FGlobalPlayerData.Instance.InitLevelItems();
        FGlobalMiscData.Instance.EnterGameInner(isEnterFromFrontEnd);
    }
    /// <summary>
    /// 请求好友排行
    /// </summary>
    /// <param name="chapterId"></param>
    public void HandleFriendLevelReq(int chapterId)
    {
        // Normal chapters are requested at most once, using dicHasReqChapter as a set. The
        // challenge section id always refreshes the open challenge panel from cached data, but is
        // sent to the server only until the first reply sets isRequestChlgFriLevels.
        if (chapterId != CHLG_SECTION_ID)
        {
            if (dicHasReqChapter.ContainsKey(chapterId))
                return;
        }
        else
        {
            if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.challengeLevelPanel != null)
            {
                RefreshMyself();
                SortChlgFriendLevels();
                FFrontEndHUD.Instance.challengeLevelPanel.RefreshChlgFriendLevel();
            }

            if (isRequestChlgFriLevels)
                return;
        }

        FDebug.Log("HandleFriendLevelReq");
        protocol.CSFriendsLevelListReq req = new protocol.CSFriendsLevelListReq();
        req.iSectionId = chapterId;
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.CSMsgGameLogic.msgIDFriendsLevelListRsp, HandleFriendLevelRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.CSMsgGameLogic.msgIDFriendsLevelListRsp, HandleFriendLevelRes);
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMsgGameLogic.msgIDFriendsLevelListReq, req, OnFriendsLeveReqCall);
    }

    /// <summary>
    ///  请求排行超时
    /// </summary>
    /// <param name="timeOutType"></param>
    private void OnFriendsLeveReqCall(FTimeOutType timeOutType, ushort msgID)
    {

    }

    /// <summary>
    /// 响应获取好友排行
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    private bool HandleFriendLevelRes(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        // Handles one friend-ranking reply. For the challenge section it rebuilds the challenge
        // buckets. For other sections it merges each friend's level records into
        // dicFriendsLevelScore, overwriting older records of the same level.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.CSMsgGameLogic.msgIDFriendsLevelListRsp, HandleFriendLevelRes);
        protocol.CSFriendsLevelListRsp msg = pkg.stFriendsLevelListRsp;
        FFileLogger.Log("---FLevelMgr.HandleFriendLevelRes");
        if (msg == null)
        {
            FDebug.Log("HandleFriendLevelRes is null");
            return false;
        }

        if (msg.iEno != 0)
        {
            // The error tip is shown only for codes whose popup type is configured as something
            // other than NONE.
            if (FTableMgr.Instance.GetPopMsgType(msg.iEno) != POPMSG_TYPE.NONE)
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(msg.iEno), 2.0f, 0.0f, 0);
            return false;
        }

        if (msg.iSectionId == CHLG_SECTION_ID)
        {
            RefreshChlgFriendLevels(msg.astRoleLevelNode);
        }
        else
        {
	        int levelId = 0;
	        protocol.RoleLevelNode roleNode = null;
	        protocol.LevelScore level = null;
	        Dictionary<int, LevelScore> dicFriendLevelScore = null;
	        for (int i = 0; i < msg.iRoleNum; ++i)
	        {
	            roleNode = msg.astRoleLevelNode[i];
	            if (!dicFriendsLevelScore.ContainsKey(roleNode.ullGID))
	                dicFriendsLevelScore.Add(roleNode.ullGID, new Dictionary<int, protocol.LevelScore>());
	            
                dicFriendLevelScore = dicFriendsLevelScore[roleNode.ullGID];
	            if (dicFriendLevelScore == null)
	                continue;

	            // levelId ends as the last level seen across all friends; the chapter marked as
	            // requested below is derived from it alone.
	            for (int j = 0; j < roleNode.stRoleLevelScore.nCnt; ++j)
	            {
	                level = roleNode.stRoleLevelScore.astLeves[j];
	                if (!dicFriendLevelScore.ContainsKey(level.iLevelId))
	                    dicFriendLevelScore.Add(level.iLevelId, level);
	                else
	                    dicFriendLevelScore[level.iLevelId] = level;
	                levelId = level.iLevelId;
	            }
	        }

        
	        FSubLevel tempLevel = FSectionMgr.Instance.GetSublevel(levelId);
	        // Marking the chapter stops HandleFriendLevelReq from sending for it again; when no
	        // level was seen, marking depends on what GetSublevel returns for id 0.
	        if (tempLevel != null && !dicHasReqChapter.ContainsKey(tempLevel.chapterId))
	            dicHasReqChapter.Add(tempLevel.chapterId, 1);
        }
        
        return true;
    }

    /// <summary>
    /// 刷新挑战本好友的关卡记录
    /// </summary>
    /// <param name="roleNodes"></param>
    private void RefreshChlgFriendLevels(protocol.RoleLevelNode[] roleNodes)
    {
        // Rebuilds dicChlgFriendLevels from the reply. The player's own node only updates
        // weekMaxLevelIdx; the player is added to the buckets later by RefreshMyself. Each other
        // friend is filed under a level key only when their current-week challenge score is above
        // 0.
        if (roleNodes == null)
            return;

        FFriendSysManager friendManager = FGameRoot.Instance.friendSysManager;
        FRankManager rankManager = FGameRoot.Instance.rankManager;
        if (rankManager == null || friendManager == null)
            return;
        List<int> tKeys = new List<int>(dicChlgFriendLevels.Keys);
        for (int i = 0; i < tKeys.Count; i++)
        {
            if (dicChlgFriendLevels.ContainsKey(tKeys[i]))
                dicChlgFriendLevels[tKeys[i]].Clear();
        }
        dicChlgFriendLevels.Clear();

        // Set as soon as a reply is being applied, so HandleFriendLevelReq stops requesting the
        // challenge ranking.
        isRequestChlgFriLevels = true;

        //更新对应关的好友列表
        for (int i = 0; i < roleNodes.Length; i++)
        {
            protocol.RoleLevelNode node = roleNodes[i];
            // Nodes with no level records are skipped. In new mode the second record is used and
            // in old mode the first. The player's index is the level id minus 1 in new mode and
            // the id itself in old mode, and a friend's key is the id in new mode and the id plus
            // 1 in old mode, so both line up with the weekMaxLevelIdx + 1 key used by
            // RefreshMyself.
            if (node.stRoleLevelScore != null && node.stRoleLevelScore.nCnt == 0)
                continue;

            if (node.stRoleLevelScore != null && node.stRoleLevelScore.nCnt != 0 && node.stRoleLevelScore.astLeves != null && node.stRoleLevelScore.astLeves[0] != null)
            {
                protocol.FriendNewBaseInfo friendInfo = null;
                if (node.ullGID == FGlobalPlayerData.Instance.PlayerGid)
                {
                    if (FGlobalMiscData.Instance.IsChallengeNewMode())
                    {
                        if (node.stRoleLevelScore.astLeves.Length>=2&&node.stRoleLevelScore.astLeves[1] != null)
                            FGlobalMiscData.Instance.weekMaxLevelIdx = node.stRoleLevelScore.astLeves[1].iLevelId -1;
                    }
                    else
                        FGlobalMiscData.Instance.weekMaxLevelIdx = node.stRoleLevelScore.astLeves[0].iLevelId;
                }
                else
                {
                    int levelId = 0;
                    if (FGlobalMiscData.Instance.IsChallengeNewMode())
                    {
                        if (node.stRoleLevelScore.astLeves.Length >= 2 && node.stRoleLevelScore.astLeves[1] != null)
                            levelId = node.stRoleLevelScore.astLeves[1].iLevelId;
                    }
                    else
                        levelId = node.stRoleLevelScore.astLeves[0].iLevelId + 1;
                    
                    ulong uid = node.ullGID;
                    if (FFriendSysManager.Instance != null)
                    {
                        friendInfo = FFriendSysManager.Instance.GetFriendById(uid);
                    }
                    if (friendInfo != null && friendInfo.stRoleBaseInfo != null &&
                        friendInfo.stRoleBaseInfo.iChlgCurWkScore > 0)
                    {
                        if (!dicChlgFriendLevels.ContainsKey(levelId))
                            dicChlgFriendLevels.Add(levelId, new List<FriendNewBaseInfo>());
                        
                        dicChlgFriendLevels[levelId].Add(friendInfo);
                    }
                    continue;
                }
            }
        }

        // The UI is refreshed only when the challenge panel exists; the player is re-added and
        // buckets sorted before it redraws.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.challengeLevelPanel != null)
        {
            RefreshMyself();
            SortChlgFriendLevels();
            FFrontEndHUD.Instance.challengeLevelPanel.RefreshChlgFriendLevel();
            FFrontEndHUD.Instance.challengeLevelPanel.RefreshLevelItemState();
        }
    }

    /// <summary>
    /// 添加自己的排名到挑战好友数据
    /// </summary>
    public void RefreshMyself()
    {
        //先清理
        List<int> tKeys = new List<int>(dicChlgFriendLevels.Keys);
        // Removes every entry with the player's id from all buckets and deletes buckets left
        // empty, so repeated calls never duplicate the player.
        for (int i = 0; i < tKeys.Count; i++)
        {
            if (dicChlgFriendLevels.ContainsKey(tKeys[i]))
            {
                List<FriendNewBaseInfo> friends = dicChlgFriendLevels[tKeys[i]];
                if (friends.Count > 0)
                {
                    for (int j = friends.Count - 1; j >= 0; j--)
                    {
                        if (friends[j].ullGID == FGlobalPlayerData.Instance.PlayerGid)
                        {
                            friends.Remove(friends[j]);
                        }
                    }
                }
                if (friends.Count == 0)
                {
                    dicChlgFriendLevels.Remove(tKeys[i]);
                }
            }
        }
        //再加入
        if(FGlobalMiscData.Instance.weekMaxLevelIdx >= 0 && FGlobalMiscData.Instance.chlgWeeklyHighestScore>0)
        {
            int levelId = 0;
            levelId = FGlobalMiscData.Instance.weekMaxLevelIdx + 1;
            protocol.FriendNewBaseInfo friendInfo = new FriendNewBaseInfo();
            friendInfo.ullGID = FGlobalPlayerData.Instance.PlayerGid;
            friendInfo.stRoleBaseInfo = new RoleBaseInfo();
            friendInfo.stRoleBaseInfo.iChlgCurWkScore = FGlobalMiscData.Instance.chlgWeeklyHighestScore;

            if (!dicChlgFriendLevels.ContainsKey(levelId))
                dicChlgFriendLevels.Add(levelId, new List<FriendNewBaseInfo>());
            
            dicChlgFriendLevels[levelId].Add(friendInfo);
        }
    }

    /// <summary>
    /// 对每个层级的好友数据进行排序
    /// </summary>
    public void SortChlgFriendLevels()
    {
        // Sorts each bucket in place by descending current-week challenge score.
        if (dicChlgFriendLevels == null)
            return;

        List<int> tKeys = new List<int>(dicChlgFriendLevels.Keys);
        for (int i = 0; i < tKeys.Count; i++)
        {
            if (dicChlgFriendLevels.ContainsKey(tKeys[i]))
            {
                List<FriendNewBaseInfo> friends = dicChlgFriendLevels[tKeys[i]];
                friends.Sort(compareChlgLevels);
            }
        }
    }

    /// <summary>
    /// 获取对应关卡的好友
    /// </summary>
    /// <param name="levelId"></param>
    /// <returns></returns>
    public List<FriendNewBaseInfo> GetChlgFriendLevels(int levelId)
    {
        if (dicChlgFriendLevels == null)
            return null;

        if (dicChlgFriendLevels.ContainsKey(levelId))
            return dicChlgFriendLevels[levelId];

        return null;
    }

    /// <summary>
    /// Comparison for List.Sort ordering by descending iChlgCurWkScore. For example, a at 50 and b
    /// at 80 returns 1, so b sorts first. A null side or a missing base info returns 0.
    /// </summary>
    public static int compareChlgLevels(protocol.FriendNewBaseInfo a, protocol.FriendNewBaseInfo b)
    {
        if (a == null || b == null)
            return 0;

        if (a.stRoleBaseInfo == null || b.stRoleBaseInfo == null)
            return 0;

        if (a.stRoleBaseInfo.iChlgCurWkScore < b.stRoleBaseInfo.iChlgCurWkScore)
            return 1;

        if (a.stRoleBaseInfo.iChlgCurWkScore > b.stRoleBaseInfo.iChlgCurWkScore)
            return -1;

        return 0;
    }

    /// <summary>
    /// 扫荡请求
    /// </summary>
    /// <param name="cnt"></param>
    /// <param name="levelId"></param>
    public void HandleMopUpReq(int cnt, int levelId, bool isHigh = false)
    {

        // A count of 1 picks a single-sweep op and a count above 1 picks a quick multi-sweep.
        // isHigh selects the MULT variants. For any count of 0 or less, chOp keeps its default.
        protocol.CSRaidsReq req = new protocol.CSRaidsReq();
        if (cnt == 1)
        {
            if (isHigh)
                req.chOp = (sbyte)protocol.RaidsClientReq.MULT_ONCE_ASK;
            else
                req.chOp = (sbyte)protocol.RaidsClientReq.ONCE_ASK;
        }
        else if (cnt > 1)
        {
            if (isHigh)
                req.chOp = (sbyte)protocol.RaidsClientReq.MULT_QUICK_ASK;
            else
                req.chOp = (sbyte)protocol.RaidsClientReq.QUICK_ASK;
        }
        // The level id is written into all four op-specific fields, so whichever op is chosen
        // finds it.
        req.stDataReq.iOnceLevelId = levelId;
        req.stDataReq.iQuickLevelId = levelId;
        req.stDataReq.iMultOnceLevelId = levelId;
        req.stDataReq.iMultQuickLevelId = levelId;
        // Results are cleared and mopUpCnt set before sending, because HandleUpdateRoleData counts
        // replies down from it and collects them into listMopUpResult.
        this.listMopUpResult.Clear();
        mopUpCnt = cnt;
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.CSMsgGameLogic.msgIDUpdateRoleData, HandleUpdateRoleData);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.CSMsgGameLogic.msgIDClientSweepRsp, HandleMopUpRes);
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMsgGameLogic.msgIDClientSweepReq, req);
    }

    private bool HandleMopUpRes(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        protocol.CSRaidsRes msg = pkg.stRaidsRes;
        if (msg == null)
        {
            FDebug.Log("HandleMopUpRes is null");
            return false;
        }
        // The sweep handler is removed only after a non-null body. On an error the role-data
        // handler is removed too, since no sweep updates will follow.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.CSMsgGameLogic.msgIDClientSweepRsp, HandleMopUpRes);
        if (msg.iEno != 0)
        {
            if (FTableMgr.Instance.GetPopMsgType(msg.iEno) != POPMSG_TYPE.NONE)
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(msg.iEno), 2.0f, 0.0f, 0);
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.CSMsgGameLogic.msgIDUpdateRoleData, HandleUpdateRoleData);
            return false;
        }

        FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(msg.iPveLevel);
        if (sublevel != null)
        {
            // iPveTimes is treated as remaining attempts, so the stored used count is the max
            // minus it. For example, a max of 10 and 7 remaining stores 3, and GetSuplusLevelTimes
            // then returns 7.
            SetLevelTimes(msg.iPveLevel, (short)(sublevel.maxPveCnt - msg.iPveTimes));

            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.GoldRaid_End_RESET_TIMES, msg.iPveLevel);
        }

        return false;
    }

    /// <summary>
    /// Number of role-data updates still expected for the current sweep; set by HandleMopUpReq.
    /// </summary>
    private int mopUpCnt = 0;
    private bool HandleUpdateRoleData(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        protocol.CSUpdateRoleData msg = pkg.stUpdateRoleData;
        if (msg == null)
        {
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.CSMsgGameLogic.msgIDUpdateRoleData, HandleUpdateRoleData);
            FDebug.Log("HandleUpdateRoleData is null");
            return false;
        }
        // Each update is kept in listMopUpResult. When the count reaches 0 the handler is removed
        // and the event carries the number collected. For example, a five-sweep request fires once
        // the fifth update arrives.
        this.listMopUpResult.Add(msg);
        FDebug.Log("HandleUpdateRoleData" + mopUpCnt.ToString());
        this.mopUpCnt--;

        if (this.mopUpCnt <= 0)
        {
            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.CSMsgGameLogic.msgIDUpdateRoleData, HandleUpdateRoleData);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.GoldRaid_RESPONSED, this.listMopUpResult.Count);

        }

        return false;
    }

    /// <summary>
    /// 获取角色最大通关ID
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public int GetRoleMaxLevelId(ulong gid)
    {
        // Works for any id filed by RefreshFriendLevels or RefreshPlayerInFriendLevels, including
        // the player's own; unknown ids give 0.
        if (dicFriendLevelKeys.ContainsKey(gid))
        {
            return dicFriendLevelKeys[gid];
        }
        return 0;
    }

    #region 组队挑战
    /// <summary>
    /// 请求关卡掉落详情
    /// </summary>
    /// <param name="subLevelId"></param>
    public void HandleTeamPveDropDetailReq(int subLevelId)
    {
        // Sends a match request asking for the drop list of one team PVE sub-level;
        // HandleTeamPveDropDetailRsp stores replies.
        CSMatchReq req = new CSMatchReq();
        req.chOperation = (sbyte)protocol.EN_OPERATION_ID.EN_OPERATION_ID_MULTI_PVE_SUB_DROP_SHOW;
        req.stMatchDataReq.stMultiPveSubDropShowReq = new CSMultiPveSubDropShowReq();
        req.stMatchDataReq.stMultiPveSubDropShowReq.iSubLvlId = subLevelId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMsgLogicMatch.msgIDCSMatchReq, req);
    }

    /// <summary>
    /// 响应关卡掉落详情
    /// </summary>
    /// <param name="dropDetail"></param>
    public void HandleTeamPveDropDetailRsp(CSMultiPveSubDropShowRsp dropDetail)
    {
        // Replies are cached by sub-level id and replace any earlier one for the same id before
        // the event fires; a null reply is ignored without firing.
        if (dropDetail != null)
        {
            if (!dicTeamPveDropDetail.ContainsKey(dropDetail.iSubLvlId))
            {
                dicTeamPveDropDetail.Add(dropDetail.iSubLvlId, dropDetail);
            }
            else
            {
                dicTeamPveDropDetail[dropDetail.iSubLvlId] = dropDetail;
            }

            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EVENT_TEAM_PVE_DROP_DETAIL_RSP);
        }
    }
    #endregion

    #region PVE挑战活动本相关
    /// <summary>
    /// 请求游戏开始
    /// </summary>
    /// <param name="levelId"></param>
    public void HandleFestivalStartChlgReq(ulong uid = 0)
    {
        // Same checks and play-list and skill-item packing as HandleGameStartReq, plus the current
        // chapter as section id and the active festival's activity id. The reply goes to
        // HandleFestivalStartChlgRsp.
        StorageModule storage = StorageModule.Instance;
        if (storage == null)
        {
            FDebug.LogError("storage is null");
            return;
        }
        PlayListDetail mainPlayer = storage.GetPlayerWeaponTakenInfo(storage.GetMainRoleGID());
        if (mainPlayer == null)
        {
            FDebug.LogError("main role is null");
            return;
        }
        FGlobalMiscData.ProgressInfo.nowBattleLevelID = FGlobalMiscData.ProgressInfo.CurLevelID;
        ResSubLevelDesc levelDesc = FTableMgr.Instance.subLevelDescTable.FindRecord(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (levelDesc == null)
        {
            FDebug.LogError("Level is null");
            return;
        }

        if (levelDesc.iCost > FGlobalPlayerData.Instance.Energy)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(ClientMsgLogic.POP_MSG_PVE_ENERGY_NOT_ENOUGH), 2.0f, 0.0f, 0);
            return;
        }

        CSFestivalStartChlgReq startReq = new CSFestivalStartChlgReq();
        startReq.iSectionId = FGlobalMiscData.ProgressInfo.CurChapterID;
        startReq.iFActivityId = FFestivalManager.Instance.curFestivalDetailItem.festivalIndexItem.iFActivityId;
        startReq.iSubLevelId = FGlobalMiscData.ProgressInfo.CurLevelID;
        startReq.dwClientStartTime = Utility.LocalTimeToServerTime(System.DateTime.Now);
        startReq.astPlayList[0] = mainPlayer;

        //支援
        List<int> lanSlot = FLansquenetManager.Instance.GetActiveLansList();
        PlayListDetail detail = null;
        int realCount = 1;
        for (int i = 0; i < lanSlot.Count; i++)
        {
            detail = storage.GetPlayerWeaponTakenInfo(lanSlot[i]);
            if (detail == null)
                continue;

            startReq.astPlayList[realCount++] = detail;
        }
        startReq.iPlayListCount = realCount;

        startReq.chItemCnt = 0;
        List<int> skillItems = StorageModule.Instance.GetSkillItems(ELevelType.Pass);
        for (int i = 0; i < 3; ++i)
        {
            CSItemEntry item = new CSItemEntry();
            item.iResId = skillItems[i];
            FBaseProp bi = StorageModule.Instance.GetBaseItem(item.iResId);
            if (bi != null)
            {
                item.nCnt = (short)bi.count;
                item.iInstId = bi.gID;
            }
            startReq.astItems[startReq.chItemCnt] = item;
            startReq.chItemCnt++;
        }

        if (uid > 0)
            startReq.ullFriendGid = uid;

        storage.onWeaponAdded -= FTaskManager.GiveTaskWeapon;
        storage.onWeaponAdded += FTaskManager.GiveTaskWeapon;
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSMsgFActivity.msgIDFestivalStartChlgRsp, HandleFestivalStartChlgRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSMsgFActivity.msgIDFestivalStartChlgRsp, HandleFestivalStartChlgRsp);
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMsgFActivity.msgIDFestivalStartChlgReq, startReq);
    }

    /// <summary>
    /// 响应开始游戏
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    public bool HandleFestivalStartChlgRsp(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        // Handles the festival start reply once. A government-forbidden code also disables
        // festivals globally before the popup. Success stores the battle id, refreshes the
        // festival's remaining time and attempt data, raises the responded event and sets festival
        // mode.
        FDebug.Log("HandleFestivalStartChlgRsp");
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSMsgFActivity.msgIDFestivalStartChlgRsp, HandleFestivalStartChlgRsp);
        CSFestivalStartChlgRsp msg = pkg.stFActivityChlgRsp;
        if (msg == null)
        {
            FDebug.LogError("recv incorrect resp from server");
            return false;
        }

        if (msg.iErrNo == ClientMsgLogic.POP_MSG_CHALLENGE_CILENT_DISCONNECT)
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.CLOSE_WAIT_PANEL_EVENT);
            return true;
        }

        if (msg.iErrNo != 0)
        {
            FDebug.Log("HandleFestivalStartChlgRsp msg.iEno = " + msg.iErrNo);

            if(msg.iErrNo == protocolMacros.PVE_ERR_FESTIVAL_GOV_FORBIDDEN)
            {
                FGlobalMiscData.Instance.IsDisableFestival = true;
                FFileLogger.Log("[FFestivalManager]:HandleFestivalCfgRsp FestivalActivity is be Shut down!");
            }

            if (msg.iErrNo == ClientMsgLogic.POP_MSG_WEAPON_EXPIRED || msg.iErrNo == ClientMsgLogic.POP_MSG_HERO_SOUL_WEAPON_EXPIRED)
            {
                string strMsg = FTableMgr.Instance.GetPopMsgStr(ClientMsgLogic.POP_MSG_PROP_EXPIRED);
                strMsg = string.Format(strMsg, FTableMgr.Instance.GetPopMsgStr(ClientMsgLogic.POP_MSG_WEAPON));

                FPopMsgMgr.Instance.Show(strMsg, POPMSG_TYPE.OK, string.Empty, FUIActorUtil.Instance.OnMainActorWeaponExpired);
            }
            else
            {
                FPopMsgMgr.Instance.Show(msg.iErrNo);
            }
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.CLOSE_WAIT_PANEL_EVENT);
            return false;
        }

        FGlobalMiscData.Instance.BattleId = msg.ullTCPSequency;
        FFestivalManager.Instance.RefreshFestivalTimesDate(msg.dwLeftTimeByGameDay, msg.iCanChlgTimes, msg.iFActivityId, msg.bIsLastDay);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ENTER_LEVEL_REQ_RESPONSED);
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Festival;

        return true;
    }
    #endregion

    public void HandleLevelForbidReq()
    {
        // Sends an empty query for the list of forbidden level ids and waits for
        // HandleLevelForbidRsp.
        CSQueryLevelIdForbiddenReq forbidReq = new CSQueryLevelIdForbiddenReq();
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)ProtoMsgID.TEAM_PVE_MAP_LOCK_RSP, HandleLevelForbidRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)ProtoMsgID.TEAM_PVE_MAP_LOCK_RSP, HandleLevelForbidRsp);
        FNetMsgManager.Instance.SendMsgToServer((ushort)ProtoMsgID.TEAM_PVE_MAP_LOCK_REQ, forbidReq);
    }

    private bool HandleLevelForbidRsp(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)ProtoMsgID.TEAM_PVE_MAP_LOCK_RSP, HandleLevelForbidRsp);
        CSQueryLevelIdForbiddenRsp msg = pkg.stQueryLevelIdForbiddenRsp;
        if (msg == null)
        {
            FFileLogger.LogError("HandleTeamPveMapLockCfgRsp failed, invalid msgId=" + msgID);
            return false;
        }

        if(msg.iErrNo != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(msg.iErrNo), 2.0f, 0.0f, 0);
            return false;
        }

        // The set is replaced wholesale on a successful reply, with each id stored as both key and
        // value. The first iLevelCount entries are read and duplicates are ignored.
        dicLevelForbid.Clear();
        for (int i = 0; i < msg.iLevelCount; i++)
        {
            if (!dicLevelForbid.ContainsKey(msg.LevelForbiddenList[i]))
                dicLevelForbid.Add(msg.LevelForbiddenList[i], msg.LevelForbiddenList[i]);
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CHLG_LEVEL_FORBID);
        return false;
    }

    public bool CheckLevelForbid(int levelId)
    {
        // A level is forbidden only when its id appeared in the last successful reply; before any
        // reply every level reports false.
        if (dicLevelForbid.ContainsKey(levelId))
            return true;
        return false;
    }
    #endregion
}
