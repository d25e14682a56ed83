/*
 * Trigger objects passed to FLevelTipsMgr, one per TriggerType. Each reports its type, which
 * selects the group of tips to check, and decides per tip whether that tip fires by comparing its
 * own key values with the tip's. Each IsTrigger first rejects a tip of another type, so a tip is
 * never matched across types even if it sits in the wrong group.
 */
using UnityEngine;

public class FLevelTipsTriggerBossDied : IFLevelTipsTrigger
{
    /// <summary>
    /// Killer and Score are used for the boss-died kill message; BossID serves both that message's
    /// filter and tip matching.
    /// </summary>
    public int BossID;
    public string Killer;
    public int Score;

    public FLevelTipsInfo.TriggerType GeTriggerType()
    {
        return FLevelTipsInfo.TriggerType.BossDied;
    }

    public bool IsTrigger(FLevelTipsInfo info)
    {
        if (info.Trigger != FLevelTipsInfo.TriggerType.BossDied)
        {
            return false;
        }
        return info.BossID == BossID;
    }
}

public class FLevelTipsTriggerByBossSpawn : IFLevelTipsTrigger
{
    public int BossID;

    public bool IsTrigger(FLevelTipsInfo info)
    {
        if (info.Trigger != FLevelTipsInfo.TriggerType.BossSpawn)
        {
            return false;
        }
        return info.BossID == BossID;
    }

    public FLevelTipsInfo.TriggerType GeTriggerType()
    {
        return FLevelTipsInfo.TriggerType.BossSpawn;
    }
}

public class FLevelTipsTriggerBySpawnWaveBegin : IFLevelTipsTrigger
{
    public int Level;
    public int Wave;

    public bool IsTrigger(FLevelTipsInfo info)
    {
        if (info.Trigger != FLevelTipsInfo.TriggerType.SpawnWaveBegin)
        {
            return false;
        }
        // Both wave and sublevel must match; a tip for wave 2 of level 1 ignores wave 2 of level
        // 3.
        return info.Wave == Wave && info.Level == Level;
    }

    public FLevelTipsInfo.TriggerType GeTriggerType()
    {
        return FLevelTipsInfo.TriggerType.SpawnWaveBegin;
    }
}

public class FLevelTipsTriggerBySubLevelStart : IFLevelTipsTrigger
{
    public int Level;

    public bool IsTrigger(FLevelTipsInfo info)
    {
        if (info.Trigger != FLevelTipsInfo.TriggerType.SubLevelStart)
        {
            return false;
        }
        return info.Level == Level;
    }

    public FLevelTipsInfo.TriggerType GeTriggerType()
    {
        return FLevelTipsInfo.TriggerType.SubLevelStart;
    }
}

public class FLevelTipsTriggerBySubLevelEnd : IFLevelTipsTrigger
{
    public int Level;

    public bool IsTrigger(FLevelTipsInfo info)
    {
        if (info.Trigger != FLevelTipsInfo.TriggerType.SubLevelEnd)
        {
            return false;
        }
        return info.Level == Level;
    }

    public FLevelTipsInfo.TriggerType GeTriggerType()
    {
        return FLevelTipsInfo.TriggerType.SubLevelEnd;
    }
}

public class FLevelTipsTriggerByInLevelEvent : IFLevelTipsTrigger
{
    /// <summary>
    /// Compared with the tip's LevelEventID; FLevelTipsMgr fills it from the event id of an
    /// in-level event.
    /// </summary>
    public int InLevelEventID;

    public bool IsTrigger(FLevelTipsInfo info)
    {
        if (info.Trigger != FLevelTipsInfo.TriggerType.InLevelEvent)
        {
            return false;
        }
        return info.LevelEventID == InLevelEventID;
    }

    public FLevelTipsInfo.TriggerType GeTriggerType()
    {
        return FLevelTipsInfo.TriggerType.InLevelEvent;
    }
}
