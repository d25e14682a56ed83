using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The challenge run of the older challenge mode. The server's level list is shown three levels
/// to a stage; the run plays two levels a stage, a battle level (the stage's first shown level)
/// then an award level (its third). Progress is the index of the last level played; skipping
/// stages moves it on before the run starts.
/// </summary>
public class FChallengeManager : MonoBehaviour
{
    public static FChallengeManager Instance
    {
        get { return FGameRoot.Instance.challengeManager; }
    }

    private const int SHOW_LEVELS_PER_STAGE = 3;
    private const int PLAY_LEVELS_PER_STAGE = 2;

    public static bool IsChlging = false;
    public static FChallengeLevels levels4Show = new FChallengeLevels();
    /// <summary>The last level played in this run; -1 before the first.</summary>
    public static int lastLevelIdx = -1;
    /// <summary>The level the run started at (after a skip, not 0).</summary>
    public static int firstLevelIdx = 0;
    public static int historicMaxLevelIdx = 0;
    public static int historicHighestScoreLevelIdx = 0;
    public static EExitGameType lastExitGameType = EExitGameType.None;
    public static bool isInSkipLvPanel = false;

    public float SkipChlgScoreCrit = 1f;
    public bool isSendSkipLvTest = false;

    /// <summary>The level being played: the one after the last played.</summary>
    public static int curLevelIdx
    {
        get { return lastLevelIdx + 1; }
    }

    public static int curLevelID
    {
        get { return LevelID(curLevelIdx); }
    }

    public static int lastLevelID
    {
        get { return LevelID(lastLevelIdx); }
    }

    /// <summary>The shown level a played level is: a stage's battle level is its first shown level, its award level the third.</summary>
    private static int ShowIndex(int levelIdx)
    {
        int stage = levelIdx / PLAY_LEVELS_PER_STAGE;
        return stage * SHOW_LEVELS_PER_STAGE + ((levelIdx % PLAY_LEVELS_PER_STAGE == 0) ? 0 : SHOW_LEVELS_PER_STAGE - 1);
    }

    private static int LevelID(int levelIdx)
    {
        if (levelIdx < 0 || levels4Show == null || levels4Show.levels == null)
        {
            return 0;
        }
        int show = ShowIndex(levelIdx);
        if (show >= levels4Show.levels.Length || levels4Show.levels[show] == null)
        {
            return 0;
        }
        return levels4Show.levels[show].subLevelId;
    }

    /// <summary>Takes the server's level list; false when a level of it is unknown.</summary>
    public static bool InitChlgMode(protocol.ChlgLevelList list)
    {
        if (list == null || list.Levels == null || list.bCnt == 0)
        {
            return false;
        }
        FSubLevel[] levels = new FSubLevel[Mathf.Min(list.bCnt, list.Levels.Length)];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = FSectionMgr.Instance.GetSublevel(list.Levels[i]);
            if (levels[i] == null)
            {
                FFileLogger.LogError("CHALLENGE: unknown level " + list.Levels[i]);
                return false;
            }
        }
        levels4Show.Init();
        levels4Show.levels = levels;
        lastLevelIdx = -1;
        firstLevelIdx = 0;
        return true;
    }

    public static void Clear()
    {
        IsChlging = false;
        levels4Show.Init();
        lastLevelIdx = -1;
        firstLevelIdx = 0;
        isInSkipLvPanel = false;
    }

    /// <summary>Battle levels are the even ones; the award level follows each.</summary>
    public static bool IsBattleLevel(int levelIdx)
    {
        return levelIdx >= 0 && levelIdx % PLAY_LEVELS_PER_STAGE == 0;
    }

    public static bool IsBattleLevelByType(ELevelType levelType)
    {
        return levelType == ELevelType.Challenge;
    }

    public static bool IsAwardLevelByType(ELevelType levelType)
    {
        return levelType == ELevelType.Award;
    }

    public static bool IsChlgByType(ELevelType levelType)
    {
        return IsBattleLevelByType(levelType) || IsAwardLevelByType(levelType);
    }

    public static bool IsCurAwardLevel()
    {
        return IsChlging && !IsBattleLevel(curLevelIdx);
    }

    public bool IsAwardLevel()
    {
        return IsCurAwardLevel();
    }

    /// <summary>The shown level passed so far: a battle level passes its stage's first two, an award level all three.</summary>
    public static int GetChlgSmallLevelIndex()
    {
        if (lastLevelIdx < 0)
        {
            return -1;
        }
        int stage = lastLevelIdx / PLAY_LEVELS_PER_STAGE;
        return stage * SHOW_LEVELS_PER_STAGE + ((lastLevelIdx % PLAY_LEVELS_PER_STAGE == 0) ? 1 : 2);
    }

    /// <summary>The level being played is won: it becomes the last played.</summary>
    public static void SetCurLevelPassed()
    {
        lastLevelIdx = curLevelIdx;
        levels4Show.passedIdx = GetChlgSmallLevelIndex();
        if (lastLevelIdx > historicMaxLevelIdx)
        {
            historicMaxLevelIdx = lastLevelIdx;
        }
    }

    /// <summary>Whether this run starts with a skip: a carried skip or bought skip times that are usable.</summary>
    public bool CheckIsChlgSkip()
    {
        if (!IsChlging)
        {
            return false;
        }
        if (!FGlobalMiscData.Instance.IsSkipChlgLock && StorageModule.Instance.IsChlgCarriedJumpLevel)
        {
            return true;
        }
        return !FGlobalMiscData.Instance.IsSkipChlgTimesDisable && StorageModule.Instance.IsChlgJumpTimesCarried;
    }

    /// <summary>Asks the server whether skipping is open (the same question the new challenge asks).</summary>
    public void HandleSkipChlgIsOpenReq()
    {
        FChallengeNewManager.Instance.HandleSkipChlgIsOpenReq();
    }

    /// <summary>
    /// An item dropped by a killed unit, weighted by the drop table among its item entries (those
    /// after its buffs); a boss always drops, other units only items the bag has room for. -1: none.
    /// </summary>
    public int DropItem(tdrStruct.ResInGameDropItemCfg dropItemCfg, bool isBoss)
    {
        if (dropItemCfg == null || dropItemCfg.astDropDescs == null)
        {
            return -1;
        }
        FGlobalPlayerData data = FGlobalPlayerData.Instance;
        bool bagFull = data.itemCarried.Count + data.itemPickup.Count >= GlobalDefinition.PLAYER_BAG_MAX_ITEMTYPE_COUNT;
        List<int> pool = new List<int>();
        for (int i = dropItemCfg.iBuffNum; i < dropItemCfg.iDropTypeNum && i < dropItemCfg.astDropDescs.Length; i++)
        {
            tdrStruct.DropItemDesc item = dropItemCfg.astDropDescs[i];
            if (item.iItemID <= 0)
            {
                continue;
            }
            if (!isBoss && bagFull && !data.itemCarried.ContainsKey(item.iItemID) && !data.itemPickup.ContainsKey(item.iItemID))
            {
                continue;
            }
            for (int k = 0; k < item.iItemWeight; k++)
            {
                pool.Add(item.iItemID);
            }
        }
        if (pool.Count == 0)
        {
            return -1;
        }
        return pool[Random.Range(0, pool.Count)];
    }

    /// <summary>A buff dropped by a killed unit, weighted among the table's buff entries; -1: none.</summary>
    public int DropBuff(tdrStruct.ResInGameDropItemCfg dropItemCfg)
    {
        if (dropItemCfg == null || dropItemCfg.astDropDescs == null)
        {
            return -1;
        }
        int total = 0;
        int count = Mathf.Min(dropItemCfg.iBuffNum, dropItemCfg.astDropDescs.Length);
        for (int i = 0; i < count; i++)
        {
            if (dropItemCfg.astDropDescs[i].iItemID > 0 && dropItemCfg.astDropDescs[i].iItemWeight > 0)
            {
                total += dropItemCfg.astDropDescs[i].iItemWeight;
            }
        }
        if (total <= 0)
        {
            return -1;
        }
        int roll = Random.Range(0, total);
        for (int i = 0; i < count; i++)
        {
            tdrStruct.DropItemDesc desc = dropItemCfg.astDropDescs[i];
            if (desc.iItemID <= 0 || desc.iItemWeight <= 0)
            {
                continue;
            }
            if (roll < desc.iItemWeight)
            {
                return desc.iItemID;
            }
            roll -= desc.iItemWeight;
        }
        return -1;
    }
}
