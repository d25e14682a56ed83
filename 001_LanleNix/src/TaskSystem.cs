/*
 * Models three groups of player tasks for the task UI. Newcomer goals are each tied to one day
 * counted from a start time. Older-player goals are grouped by section. The daily, challenge and
 * PVP task classes mostly decide where the player is sent when pressing a task's go button. Goals
 * hold no progress themselves: FNewerGoal and FOlderGoal read the completion flags of their member
 * tasks from FTaskSysMgr.Instance.dicNewerTask and dicOlderTask, so tasks must be created and
 * given server data before a goal's CheckIsFinish gives a meaningful answer. Task objects receive
 * config plus a protocol record through OnCreate, which passes the record to SetNetData. Each
 * subclass overrides OnGoto to switch front-end state, often behind gate checks that show a popup
 * and return early.
 */
using System.Collections.Generic;
using protocol;
using UnityEngine;
using tdrStruct;

// NewerTask - Newer Player's Goal
public class FNewerGoal
{
    /// <summary>
    /// Goal lifecycle. HaveGet and EnableGet are sticky once reached; the other three values are
    /// recomputed from server time by Update. Unfinish is an alias with the same value as UnFinish,
    /// so either spelling compares equal.
    /// </summary>
    public enum EGoalState
    {
        UnFinish,
        UnStart,
        HaveGet,
        EnableGet,
        OutOfDate,    // add for USA
        Unfinish = UnFinish
    }

    /// <summary>
    /// Table row for this goal; iDay picks the day window, and iTaskCnt/astTasks list the member
    /// task IDs looked up in dicNewerTask.
    /// </summary>
    public tdrStruct.ResNewerGoalCfg cfg;
    /// <summary>
    /// Start of the one-day window in which the goal is active, derived in the constructor as
    /// exactly 86400 seconds before endTime.
    /// </summary>
    public uint startTime;
    /// <summary>
    /// End of the active window, exclusive: Update treats now equal to endTime as already out of
    /// date.
    /// </summary>
    public uint endTime;
    public EGoalState state = EGoalState.UnStart;

    public FNewerGoal(tdrStruct.ResNewerGoalCfg cf, uint startNewerTime)
    {
        cfg = cf;
        // Day iDay ends iDay whole days after the newcomer start time. Example: startNewerTime
        // 1000 and iDay 2 give endTime 1000 + 172800 = 173800 and startTime 87400, so day 2 is the
        // second 24-hour block after the start.
        endTime = startNewerTime + (uint)(cfg.iDay * 86400);  //60*60*24
        startTime = endTime - 86400;

        // Classifies the new goal against current server time right away, so state is valid before
        // any caller polls it.
        Update();
    }

    /// <summary>
    /// Recomputes the time-based state from FGlobalPlayerData.Instance.NowServerTime. Claimed or
    /// claimable goals are left alone. Otherwise the order of checks matters: expiry is tested
    /// first, then not-yet-started, and anything inside [startTime, endTime) becomes UnFinish. With
    /// the example window, now 100000 gives UnFinish, now 50000 gives UnStart and now 173800 gives
    /// OutOfDate.
    /// </summary>
    public void Update()
    {
        if (state == EGoalState.HaveGet || state == EGoalState.EnableGet)
            return;

        uint now = FGlobalPlayerData.Instance.NowServerTime;

        if (endTime <= now)
        {
            state = EGoalState.OutOfDate;
            return;
        }

        if (startTime > now)
        {
            state = EGoalState.UnStart;
            return;
        }

        state = EGoalState.UnFinish;
    }

    /// <summary>
    /// Only moves the goal to HaveGet; passing false is a no-op, so this method can never clear a
    /// claimed state.
    /// </summary>
    public void SetHaveGet(bool haveGet)
    {
        if (haveGet)
            state = EGoalState.HaveGet;
    }

    /// <summary>
    /// Promotes the goal to EnableGet when every member task present in dicNewerTask has state
    /// true. Task IDs missing from the dictionary are skipped rather than counted as unfinished, so
    /// a goal whose tasks are all absent still qualifies as long as iTaskCnt is above zero. A goal
    /// with zero tasks never becomes claimable here, and the method never demotes an existing
    /// EnableGet. It does not consult the time window, so an UnStart or OutOfDate goal can also be
    /// promoted.
    /// </summary>
    public void CheckIsFinish()
    {
        if (cfg == null)
            return;

        if (state == EGoalState.HaveGet)
            return;

        bool enableGet = true;
        for (int i = 0; i < cfg.iTaskCnt; i++)
        {
            if (FTaskSysMgr.Instance.dicNewerTask.ContainsKey(cfg.astTasks[i].iID))
            {
                // Bitwise AND over bools: one false task keeps enableGet false for the rest of the
                // loop.
                enableGet &= FTaskSysMgr.Instance.dicNewerTask[cfg.astTasks[i].iID].state;
            }
        }
        if (cfg.iTaskCnt > 0 && enableGet)
        {
            state = EGoalState.EnableGet;
        }
    }

    /// <summary>
    /// Refreshes the time state first, then reports true only for a goal inside its active window
    /// whose iDay differs from FTaskSysMgr.Instance.CurDayStart; any other state returns false.
    /// </summary>
    public bool CheckIsStart()
    {
        Update();

        if ((state == EGoalState.UnFinish) && (cfg.iDay != FTaskSysMgr.Instance.CurDayStart))
        {
            return true;
        }

        return false;
    }
}


/// <summary>
/// Base for newcomer tasks. It holds the config row, the latest server record and the values the UI
/// reads: the completion flag, the progress count and whether a go icon is shown. Subclasses
/// override OnGoto for navigation and GetDesc for progress text.
/// </summary>
public abstract class FNewerTask
{
    /// <summary>
    /// Latest server record for this task; it may be null, in which case state and finishNum keep
    /// their earlier values.
    /// </summary>
    public protocol.SevenTaskOne net;
    public tdrStruct.ResNewerTaskCfg cfg;
    public bool state = false;          // 完成状态
    /// <summary>
    /// Progress count copied from the server record's iFinishNum; the PVP and star subclasses show
    /// it against cfg.iParam2.
    /// </summary>
    protected int finishNum = 0;
    public bool gotoFlag = true;     // 是否有前往图标

    protected FNewerTask() { }

    /// <summary>
    /// cfg must be assigned before SetNetData runs, because subclasses and GetDesc read cfg
    /// afterwards. Subclasses that change gotoFlag do so after calling this base version.
    /// </summary>
    public virtual void OnCreate(tdrStruct.ResNewerTaskCfg cf, protocol.SevenTaskOne ne)
    {
        cfg = cf;
        SetNetData(ne);
    }

    /// <summary>
    /// A chState of 2 marks the task complete. The flag is only ever set to true here, so a later
    /// record with a different chState does not clear it. A null record stores null but leaves
    /// state and finishNum untouched.
    /// </summary>
    public virtual void SetNetData(protocol.SevenTaskOne ne)
    {
        net = ne;
        if (net != null)
        {
            if (net.chState == 2)
            {
                state = true;
            }
            finishNum = net.iFinishNum;
        }
    }

    /// <summary>
    /// Drops both references; GetDesc and OnGoto dereference cfg, so they should not be called
    /// after this.
    /// </summary>
    public virtual void OnDestroy()
    {
        net = null;
        cfg = null;
    }

    /// <summary>
    /// The table text, decoded by FTableMgr.BytesToString, is used as a composite format string
    /// with cfg.iParam2 as argument {0}. Example: text containing {0} with iParam2 5 shows 5 in
    /// that place.
    /// </summary>
    public virtual string GetDesc()
    {
        return string.Format(FTableMgr.BytesToString(ref cfg.szContent), cfg.iParam2);
    }

    public virtual void OnGoto()
    {

    }
}

/////////////////////////////////////////////////////////////////////////////////
//解锁需求等级，领取200钻石
//Newer //_UI_New  只要完成就领取，不用玩家点击操作
///////////////////////////////////////////////////////////////////////////////
public class FTaskRoleLevelUp : FNewerTask
{
    /// <summary>
    /// Hides the go icon, since this task is claimed on completion and offers no place to go.
    /// </summary>
    public override void OnCreate(tdrStruct.ResNewerTaskCfg cf, protocol.SevenTaskOne ne)
    {
        base.OnCreate(cf, ne);
        gotoFlag = false;
    }
}
/////////////////////////////////////////////////////////////////////////////////
//完成登录一定次数，领强化液
//Newer _UI_New 只要完成就领取，不用玩家点击操作
///////////////////////////////////////////////////////////////////////////////
public class FTaskLoginCnt : FNewerTask
{
    /// <summary>
    /// Same as the level-up task: the go icon is hidden after the base setup.
    /// </summary>
    public override void OnCreate(tdrStruct.ResNewerTaskCfg cf, protocol.SevenTaskOne ne)
    {
        base.OnCreate(cf, ne);
        gotoFlag = false;
    }
}
/////////////////////////////////////////////////////////////////////////////////
//通关普通战役的关卡
//Newer _UI_New ,别的任务参考
///////////////////////////////////////////////////////////////////////////////
public class FTaskFinishNormalLevel : FNewerTask
{
    /// <summary>
    /// Opens the level view for the level given by cfg.iParam1.
    /// </summary>
    public override void OnGoto()
    {
        FTaskSysMgr.Instance.OnGotoLevel(cfg.iParam1);
    }
}
/////////////////////////////////////////////////////////////////////////////////
//pvp胜利1v1场次
//Newer  _UI_New 
///////////////////////////////////////////////////////////////////////////////
public class FTaskFinishPVP1V1 : FNewerTask
{
    /// <summary>
    /// Appends a progress suffix to the table text. A non-zero count is wrapped in the [b5ff00] ...
    /// [-] colour markup, and zero is left plain. Example: finishNum 3 and iParam2 10 give text
    /// followed by ([b5ff00]3[-]/10). The suffix is concatenated before string.Format runs, so it
    /// becomes part of the format string; it contains only digits and markup.
    /// </summary>
    public override string GetDesc()
    {
        if (finishNum > 0)
        {
            return string.Format(FTableMgr.BytesToString(ref cfg.szContent) + " ([b5ff00]" + finishNum + "[-]/" + cfg.iParam2 + ")", cfg.iParam2);
        }
        else
        {
            return string.Format(FTableMgr.BytesToString(ref cfg.szContent) + " (" + finishNum + "/" + cfg.iParam2 + ")", cfg.iParam2);
        }
    }

    /// <summary>
    /// Both PVP newcomer tasks send the player to the same PVP entry through FTaskSysMgr.
    /// </summary>
    public override void OnGoto()
    {
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
/////////////////////////////////////////////////////////////////////////////////
//pvp胜利2v2场次
//Newer  _UI_New 
///////////////////////////////////////////////////////////////////////////////
public class FTaskFinishPVP2V2 : FNewerTask
{
    /// <summary>
    /// Same suffix rule as the 1v1 task: the count is coloured when non-zero, and the target comes
    /// from cfg.iParam2.
    /// </summary>
    public override string GetDesc()
    {
        if (finishNum > 0)
        {
            return string.Format(FTableMgr.BytesToString(ref cfg.szContent) + " ([b5ff00]" + finishNum + "[-]/" + cfg.iParam2 + ")", cfg.iParam2);
        }
        else
        {
            return string.Format(FTableMgr.BytesToString(ref cfg.szContent) + " (" + finishNum + "/" + cfg.iParam2 + ")", cfg.iParam2);
        }
    }

    public override void OnGoto()
    {
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
///////////////////////////////////////////////////////////////////////////////
//完成挑战任意模式成功X次
//Newer _UI_New ,别的任务参考
//////////////////////////////////////////////////////////////////////////////
public class FTaskFinishCHLG : FNewerTask
{
    /// <summary>
    /// Sends the player to challenge mode through FTaskSysMgr.
    /// </summary>
    public override void OnGoto()
    {
        FTaskSysMgr.Instance.OnGotoChlg();
    }
}
///////////////////////////////////////////////////////////////////////////////
//累计获取X枚预定三星评级
//Newer  _UI_New 
///////////////////////////////////////////////////////////////////////////////
public class FTaskLevelStarTotal : FNewerTask
{
    /// <summary>
    /// Same progress suffix as the PVP tasks, counting stars earned against cfg.iParam2.
    /// </summary>
    public override string GetDesc()
    {
        if (finishNum > 0)
        {
            return string.Format(FTableMgr.BytesToString(ref cfg.szContent) + " ([b5ff00]" + finishNum + "[-]/" + cfg.iParam2 + ")", cfg.iParam2);
        }
        else
        {
            return string.Format(FTableMgr.BytesToString(ref cfg.szContent) + " (" + finishNum + "/" + cfg.iParam2 + ")", cfg.iParam2);
        }
    }

    /// <summary>
    /// Passes 0 instead of cfg.iParam1, because this task counts stars across levels rather than on
    /// one configured level.
    /// </summary>
    public override void OnGoto()
    {
        FTaskSysMgr.Instance.OnGotoLevel(0);
    }
}
///////////////////////////////////////////////////////////////////////////////
//完成挑战任意模式成功X次
//Newer _UI_New ,别的任务参考
//////////////////////////////////////////////////////////////////////////////
public class FTaskChlgScoreTotal : FNewerTask
{
    /// <summary>
    /// Same challenge navigation as FTaskFinishCHLG.
    /// </summary>
    public override void OnGoto()
    {
        FTaskSysMgr.Instance.OnGotoChlg();
    }
}
/////////////////////////////////////////////////////////////////////////////////
//获得任意单关关卡3星评级X次
//Newer _UI_New ,别的任务参考
///////////////////////////////////////////////////////////////////////////////
public class FTaskThreeStarNormalLevel : FNewerTask
{
    /// <summary>
    /// Opens the level view for the level named by cfg.iParam1.
    /// </summary>
    public override void OnGoto()
    {
        FTaskSysMgr.Instance.OnGotoLevel(cfg.iParam1);
    }
}
///////////////////////////////////////////////////////////////////////////////
//以下是老玩家任务------ 老玩家没有节内相同任务的重复
///////////////////////////////////////////////////////////////////////////////

// OlderTask - Older Player's Goal
public class FOlderGoal
{
    /// <summary>
    /// Older-player goal lifecycle. Goals start UnStart, become UnFinish when their section is
    /// current, and then become EnableGet or HaveGet; no value here depends on server time.
    /// </summary>
    public enum EGoalState
    {
        UnFinish,
        UnStart,
        HaveGet,
        EnableGet               //当节的所有任务完成时
    }

    public tdrStruct.ResOlderGoalCfg cfg;
    public EGoalState state = EGoalState.UnStart;

    /// <summary>
    /// Runs Update immediately so a goal in the current section starts as UnFinish.
    /// </summary>
    public FOlderGoal(tdrStruct.ResOlderGoalCfg cf)
    {
        cfg = cf;

        Update();
    }

    /// <summary>
    /// Only promotes to UnFinish when the goal's iSection equals
    /// FTaskSysMgr.Instance.curOlderSection. A goal from another section keeps its current state,
    /// so a goal already UnFinish stays UnFinish after the section moves on.
    /// </summary>
    public void Update()
    {
        if (state == EGoalState.HaveGet || state == EGoalState.EnableGet)
            return;

        if (cfg.iSection == FTaskSysMgr.Instance.curOlderSection)
        {
            state = EGoalState.UnFinish;
        }
    }

    /// <summary>
    /// Marking the goal claimed also sets state true on every member task found in dicOlderTask,
    /// keeping task flags consistent with the goal; false is a no-op.
    /// </summary>
    public void SetHaveGet(bool haveGet)
    {
        if (haveGet)
        {
            state = EGoalState.HaveGet;
            for (int i = 0; i < cfg.iTaskCnt; i++)
            {
                if (FTaskSysMgr.Instance.dicOlderTask.ContainsKey(cfg.astTasks[i].iID))
                {
                    FTaskSysMgr.Instance.dicOlderTask[cfg.astTasks[i].iID].state = true;
                }
            }
        }
    }

    /// <summary>
    /// Makes the goal claimable unless it is already claimed, and forces its member tasks to
    /// complete, just as SetHaveGet does.
    /// </summary>
    public void SetEnableGet()
    {
        if (state != EGoalState.HaveGet)
        {
            state = EGoalState.EnableGet;

            for (int i = 0; i < cfg.iTaskCnt; i++)
            {
                if (FTaskSysMgr.Instance.dicOlderTask.ContainsKey(cfg.astTasks[i].iID))
                {
                    FTaskSysMgr.Instance.dicOlderTask[cfg.astTasks[i].iID].state = true;
                }
            }
        }
    }

    /// <summary>
    /// Same rule as the newcomer goal: tasks missing from dicOlderTask are ignored, zero tasks
    /// never qualify, and the state is only ever raised to EnableGet.
    /// </summary>
    public void CheckIsFinish()
    {
        if (cfg == null)
            return;

        if (state == EGoalState.HaveGet)
            return;

        bool enableGet = true;
        for (int i = 0; i < cfg.iTaskCnt; i++)
        {
            if (FTaskSysMgr.Instance.dicOlderTask.ContainsKey(cfg.astTasks[i].iID))
            {
                enableGet &= FTaskSysMgr.Instance.dicOlderTask[cfg.astTasks[i].iID].state;
            }
        }
        if (cfg.iTaskCnt > 0 && enableGet)
        {
            state = EGoalState.EnableGet;
        }
    }

    /// <summary>
    /// Returns true only for an UnFinish goal whose iSection differs from
    /// FTaskSysMgr.Instance.CurSectionStart.
    /// </summary>
    public bool CheckIsStart()
    {
        Update();

        if ((state == EGoalState.UnFinish) && (cfg.iSection != FTaskSysMgr.Instance.CurSectionStart))
        {
            return true;
        }

        return false;
    }
}


/// <summary>
/// Base for older-player tasks. It mirrors FNewerTask, but the server record is
/// protocol.OlderTaskOne, GetDesc checks for a null cfg, and GetDescEx supplies the progress suffix
/// most subclasses use.
/// </summary>
public abstract class FOlderTask
{
    public protocol.OlderTaskOne net;
    public tdrStruct.ResOlderTaskCfg cfg;
    public bool state = false;          // 完成状态
    protected int finishNum = 0;
    public bool gotoFlag = true;     // 是否有前往图标

    protected FOlderTask() { }

    public virtual void OnCreate(tdrStruct.ResOlderTaskCfg cf, protocol.OlderTaskOne ne)
    {
        cfg = cf;
        SetNetData(ne);
    }

    /// <summary>
    /// chState 2 marks completion, and the flag is never reset here; a null record leaves state and
    /// finishNum unchanged.
    /// </summary>
    public virtual void SetNetData(protocol.OlderTaskOne ne)
    {
        net = ne;
        if (net != null)
        {
            if (net.chState == 2)
            {
                state = true;
            }
            finishNum = net.iFinishNum;
        }
    }

    /// <summary>
    /// After this, GetDesc and GetDescEx log an error and return an empty string instead of
    /// throwing.
    /// </summary>
    public virtual void OnDestroy()
    {
        net = null;
        cfg = null;
    }

    /// <summary>
    /// Returns string.Empty, after logging, when cfg is null; otherwise the table text is formatted
    /// with cfg.iParam2 as {0}.
    /// </summary>
    public virtual string GetDesc()
    {
        if (cfg == null)
        {
            FFileLogger.LogError("FOlderTask.GetDescEx cfg is null");
            return string.Empty;
        }
        return string.Format(FTableMgr.BytesToString(ref cfg.szContent), cfg.iParam2);
    }

    /// <summary>
    /// Chooses the text by data available. With no server record it returns plain formatted text.
    /// With a record it appends (count/target), colouring the count only when it is above zero.
    /// Example: finishNum 0 and iParam2 4 give text followed by (0/4).
    /// </summary>
    public string GetDescEx()
    {
        if (cfg == null)
        {
            FFileLogger.LogError("FOlderTask.GetDescEx cfg is null");
            return string.Empty;
        }

        if (net == null)
        {
            return string.Format(FTableMgr.BytesToString(ref cfg.szContent), cfg.iParam2);
        }
        else
        {
            if (finishNum > 0)
            {
                return string.Format(FTableMgr.BytesToString(ref cfg.szContent) + " ([b5ff00]" + finishNum + "[-]/" + cfg.iParam2 + ")", cfg.iParam2);
            }
            else
            {
                return string.Format(FTableMgr.BytesToString(ref cfg.szContent) + " (" + finishNum + "/" + cfg.iParam2 + ")", cfg.iParam2);
            }
        }
    }

    public virtual void OnGoto()
    {

    }
}
//===============================================================================
//完成1次战报分享
//===============================================================================
public class FTaskOlderReport : FOlderTask
{
    /// <summary>
    /// Hides the go icon; this task has no place to go.
    /// </summary>
    public override void OnCreate(tdrStruct.ResOlderTaskCfg cf, protocol.OlderTaskOne ne)
    {
        base.OnCreate(cf, ne);
        gotoFlag = false;
    }
}
//===============================================================================
//完成累计充值
//===============================================================================
public class FTaskOlderLoginAccu : FOlderTask
{
    /// <summary>
    /// Also hides the go icon after base setup.
    /// </summary>
    public override void OnCreate(tdrStruct.ResOlderTaskCfg cf, protocol.OlderTaskOne ne)
    {
        base.OnCreate(cf, ne);
        gotoFlag = false;
    }
}
//===============================================================================
//完成雇佣X次佣兵
//===============================================================================
public class FTaskOlderHireFriend : FOlderTask
{
    /// <summary>
    /// Most older tasks route GetDesc to GetDescEx so progress is shown once a server record
    /// exists.
    /// </summary>
    public override string GetDesc()
    {
        return GetDescEx();
    }

    /// <summary>
    /// Passes 0, meaning no particular level, to the level navigation.
    /// </summary>
    public override void OnGoto()
    {
        FTaskSysMgr.Instance.OnGotoLevel(0);
    }
}
//===============================================================================
//累计消费数量
//===============================================================================
public class FTaskOlderPurcaseMoney : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    /// <summary>
    /// Raises the lobby buy-gold event synchronously with null arguments instead of changing state
    /// directly.
    /// </summary>
    public override void OnGoto()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Buy_Gold, null, null);
    }
}
//===============================================================================
// 完成预定关卡
//===============================================================================
public class FTaskOlderFinishLevel : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Goes to the specific level stored in cfg.iParam1.
        FTaskSysMgr.Instance.OnGotoLevel(cfg.iParam1);
    }
}
//===============================================================================
//完成指定文案预定三星评级X次
//===============================================================================
public class FTaskOlderThreeStarNormalLevel : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Like the finish-level task, this targets the configured level in cfg.iParam1.
        FTaskSysMgr.Instance.OnGotoLevel(cfg.iParam1);
    }
}
//===============================================================================
//累计获取$<param1 = 169$>枚预定的三星评级
//===============================================================================
public class FTaskOlderLevelStarTotal : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Star totals span levels, so 0 is passed instead of a configured level.
        FTaskSysMgr.Instance.OnGotoLevel(0);
    }
}
//===============================================================================
// 完成推荐的关卡挑战
//===============================================================================
public class FTaskOlderFinishAnyLevel : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Any level counts, so the level view opens with 0.
        FTaskSysMgr.Instance.OnGotoLevel(0);
    }
}
//===============================================================================
// 在任意单挑模式成功X次
//===============================================================================
public class FTaskOlderFinishChlg : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // All older challenge tasks share this challenge navigation.
        FTaskSysMgr.Instance.OnGotoChlg();
    }
}
//===============================================================================
// 完成任意单挑总分达到param1
//===============================================================================
public class FTaskOlderChlgScoreTotal : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same challenge navigation; only the description text differs.
        FTaskSysMgr.Instance.OnGotoChlg();
    }
}
//===============================================================================
// 单次挑战完成爆头SSS评级
//===============================================================================
public class FTaskOlderChlgOneHeadShot : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same challenge navigation, with progress text from GetDescEx.
        FTaskSysMgr.Instance.OnGotoChlg();
    }
}
//===============================================================================
// 单次挑战完成X次击杀
//===============================================================================
public class FTaskOlderChlgOneKillCount : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same challenge navigation as the other older challenge tasks.
        FTaskSysMgr.Instance.OnGotoChlg();
    }
}
//===============================================================================
// 单次挑战完成X次爆头击杀
//===============================================================================
public class FTaskOlderChlgAccuHeadShot : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same challenge navigation as the other older challenge tasks.
        FTaskSysMgr.Instance.OnGotoChlg();
    }
}
//===============================================================================
// 在1v1竞技模式中胜利X次
//===============================================================================
public class FTaskOlderFinishPVP1V1 : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // The older PVP tasks, whatever their mode, all share one PVP navigation.
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
//===============================================================================
// 在2v2竞技模式中胜利X次
//===============================================================================
public class FTaskOlderFinishPVP2V2 : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same PVP entry as the 1v1 task; the mode is not passed on.
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
//===============================================================================
// 在4v4竞技模式中胜利X次
//===============================================================================
public class FTaskOlderFinishPVP4V4 : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same PVP entry; the mode is not passed on.
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
//===============================================================================
// 单局单独击杀达标
//===============================================================================
public class FTaskOlderPVPOneKillCount : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same PVP entry as the other older PVP tasks.
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
//===============================================================================
// 单局总击杀达标
//===============================================================================
public class FTaskOlderPVPKillCount : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same PVP entry as the other older PVP tasks.
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
//===============================================================================
//赢得碎钻到X
//===============================================================================
public class FTaskOlderPKWin : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same PVP entry as the other older PVP tasks.
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
//===============================================================================
//完成1V1单次竞技对决中爆头击杀
//===============================================================================
public class FTaskOlderPKOneHeadShot : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same PVP entry as the other older PVP tasks.
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
//===============================================================================
// 1v1对决中累计X次爆头击杀
//===============================================================================
public class FTaskOlderPKHeadShot : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same PVP entry as the other older PVP tasks.
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
//===============================================================================
// 4v4对战单次死亡次数为AA全队荣耀
//===============================================================================
public class FTaskOlderStand4V4OneHeadShot : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Same PVP entry as the other older PVP tasks.
        FTaskSysMgr.Instance.OnGotoPVP();
    }
}
//===============================================================================
// 在多人挑战中胜利X次
//===============================================================================
public class FTaskOlderPVETeam : FOlderTask
{
    public override string GetDesc()
    {
        return GetDescEx();
    }

    public override void OnGoto()
    {
        // Delegates to FRandTaskMgr with 0 and the configured cfg.iParam1.
        FRandTaskMgr.OnGotoPVETeam(0, cfg.iParam1);
    }

}

// DailyTask - Daily Dark Diamond Mission
//
//////////////////////////////////////////////////////////////////////////////////////
//购买金币                  //_UI_Action
///////////////////////////////////////////////////////////////////////////////////
public class FTaskBuyGlod : FDailyTask
{
    /// <summary>
    /// Does nothing when the HUD has no buy-gold panel, instead of changing state.
    /// </summary>
    public override void OnGoto()
    {
        if (FFrontEndHUD.Instance.buyGoldPanel != null)
        {
            FFrontEndHUD.Instance.buyGoldPanel.Show();
        }
    }
}
//////////////////////////////////////////////////////////////////////////////////////
//在商城抽取一次武器                  //_UI_Action
///////////////////////////////////////////////////////////////////////////////////
public class FTaskLottery : FDailyTask
{
    /// <summary>
    /// If the shop system is disabled, shows tip 400024 and stops; otherwise opens the shop on its
    /// lottery tab.
    /// </summary>
    public override void OnGoto()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2, 0, 0);
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.Lottery);
    }
}
//////////////////////////////////////////////////////////////////////////////////////
//在商城抽取一次道具                  //_UI_Action
///////////////////////////////////////////////////////////////////////////////////
public class FTaskShop : FDailyTask
{
    /// <summary>
    /// Same shop gate as the lottery task, but opens the shop on its prop tab.
    /// </summary>
    public override void OnGoto()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2, 0, 0);
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.Prop);
    }
}
/////////////////////////////////////////////////////////////////////////////////
//雇佣佣兵挑战当日关卡 //_UI_Action
///////////////////////////////////////////////////////////////////////////////
public class FTaskHireFirend : FDailyTask
{
    /// <summary>
    /// Requires the main weapon check to pass, then focuses level type 0 before opening level
    /// select with no extra argument.
    /// </summary>
    public override void OnGoto()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        FGameRoot.Instance.levelMgr.SetFocus2MaxPassedLevel(0);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState));
    }
}
/////////////////////////////////////////////////////////////////////////////////
//赠送体力 赠送当日体力 //不能跳转
///////////////////////////////////////////////////////////////////////////////
public class FTaskGivePower : FDailyTask
{
    /// <summary>
    /// Returns to the main menu page first. The rank list is expanded by a delayed call rather than
    /// directly, so the expansion happens after the state switch.
    /// </summary>
    public override void OnGoto()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEMainPageState), FFEMainPageState.EShowType.MainMenu);

        // Invoke schedules the named method on FTaskSysMgr to run 0.4 seconds later; renaming
        // DelayRankExpand would silently break this call.
        FTaskSysMgr.Instance.Invoke("DelayRankExpand", 0.4f);//延迟展开排行
    }
}
//
////////////////////////////////////////////////////////////////////////////////////////////
////获取钻石 领取当日钻石 //不能跳转
/////////////////////////////////////////////////////////////////////////////////////////////
public class FTaskGetDiamond : FDailyTask 
{
    /// <summary>
    /// Intentionally empty: this task has no place to go.
    /// </summary>
    public override void OnGoto()
    {
    }
}
//////////////////////////////////////////////////////////////////////////////////////
//祝福                 //_UI_Action
///////////////////////////////////////////////////////////////////////////////////
public class FTaskBless : FDailyTask
{
    /// <summary>
    /// Same navigation as the hire task: weapon check, then level select focused on type 0.
    /// </summary>
    public override void OnGoto()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        FGameRoot.Instance.levelMgr.SetFocus2MaxPassedLevel(0);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState));
    }
}
/////////////////////////////////////////////////////////////////////////////////
//通关当日普通关卡 //前往当日普通   //battle_UI_New
///////////////////////////////////////////////////////////////////////////////
public class FTaskPassLevel : FDailyTask
{
    /// <summary>
    /// Uses the same 0 focus and default level select as the other default-level tasks.
    /// </summary>
    public override void OnGoto()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        FGameRoot.Instance.levelMgr.SetFocus2MaxPassedLevel(0);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState));
    }
}
/////////////////////////////////////////////////////////////////////////////////
//通关当日猎核节点 //前往当日猎核//battle_UI_New
///////////////////////////////////////////////////////////////////////////////
public class FTaskPassNrLevel : FDailyTask
{
    /// <summary>
    /// Uses 1 both for the focus call and as the level select argument; the two must match for the
    /// view to open where the task expects.
    /// </summary>
    public override void OnGoto()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        FGameRoot.Instance.levelMgr.SetFocus2MaxPassedLevel(1);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), 1);
    }
}
/////////////////////////////////////////////////////////////////////////////////
//通关当日危机节点 //前往当日危机//battle_UI_New
///////////////////////////////////////////////////////////////////////////////
public class FTaskPassHaLevel : FDailyTask
{
    /// <summary>
    /// Same pattern as the task above, using 2 for both calls.
    /// </summary>
    public override void OnGoto()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        FGameRoot.Instance.levelMgr.SetFocus2MaxPassedLevel(2);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), 2);
    }
}
/////////////////////////////////////////////////////////////////////////////////
//通关当日困难节点 //前往当日困难//battle_UI_New
///////////////////////////////////////////////////////////////////////////////
public class FTaskPassNmLevel : FDailyTask
{
    /// <summary>
    /// Same pattern, using 3 for both calls.
    /// </summary>
    public override void OnGoto()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        FGameRoot.Instance.levelMgr.SetFocus2MaxPassedLevel(3);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), 3);
    }
}
/////////////////////////////////////////////////////////////////////////////////
//给主角强化一次        //跳转到角色界面，按照顺序走
///////////////////////////////////////////////////////////////////////////////
public class FTaskAddMainRoleAtt : FDailyTask
{
    /// <summary>
    /// Sets the shown actor to the main role before switching state so the upgrade view opens on
    /// it, then triggers the property-add action on the actor panel.
    /// </summary>
    public override void OnGoto()
    {
        FUIActorUtil.Instance.NowShowGid = StorageModule.Instance.GetMainRoleGID();
        FFEStateManager.Instance.ReplaceState(typeof(FFEPlayerUpgradeState));
        FFrontEndHUD.Instance.actorPanel.actorinfo.OnClickPropertyAdd();
    }
}
/////////////////////////////////////////////////////////////////////////////////
//给主角强化一次        //跳转到角色界面，按照顺序走
///////////////////////////////////////////////////////////////////////////////
public class FTaskUpgradeMainRoleEq : FDailyTask
{
    /// <summary>
    /// Same main-role selection but stops at the upgrade view, without triggering property add.
    /// </summary>
    public override void OnGoto()
    {
        FUIActorUtil.Instance.NowShowGid = StorageModule.Instance.GetMainRoleGID();
        FFEStateManager.Instance.ReplaceState(typeof(FFEPlayerUpgradeState));
    }
}
/////////////////////////////////////////////////////////////////////////////////
//给雇佣兵强化一次        //跳转到佣兵界面，按顺序走
///////////////////////////////////////////////////////////////////////////////
public class FTaskAddLansquenetAtt : FDailyTask
{
    /// <summary>
    /// Picks the first owned mercenary. With a null or empty list nothing happens, so no state
    /// change occurs for players who own none.
    /// </summary>
    public override void OnGoto()
    {
        System.Collections.Generic.List<int> _ownList = StorageModule.Instance.GetOwnLansquenetList();
        if (_ownList == null || _ownList.Count == 0)
            return;
        FUIActorUtil.Instance.NowShowGid = _ownList[0];
        FFEStateManager.Instance.ReplaceState(typeof(FFEPlayerUpgradeState));
        FFrontEndHUD.Instance.actorPanel.actorinfo.OnClickPropertyAdd();
    }
}
/////////////////////////////////////////////////////////////////////////////////
//给雇佣兵强化一次        //跳转到佣兵界面，按顺序走
///////////////////////////////////////////////////////////////////////////////
public class FTaskUpgradeLansquenet : FDailyTask
{
    /// <summary>
    /// Same first-mercenary choice as above, but opens the mercenary level-up state instead.
    /// </summary>
    public override void OnGoto()
    {
        System.Collections.Generic.List<int> _ownList = StorageModule.Instance.GetOwnLansquenetList();
        if (_ownList == null || _ownList.Count == 0)
            return;
        FUIActorUtil.Instance.NowShowGid = _ownList[0];
        FFEStateManager.Instance.ReplaceState(typeof(FFELansquenetLevelUpState));
    }
}

/////////////////////////////////////////////////////////////////////////////////
//给雇佣兵强化一次        //跳转到佣兵界面，按顺序走
///////////////////////////////////////////////////////////////////////////////
public class FTaskUpgradeLansquenetEq : FDailyTask
{
    /// <summary>
    /// Same first-mercenary choice, opening the player upgrade state with no follow-up action.
    /// </summary>
    public override void OnGoto()
    {
        System.Collections.Generic.List<int> _ownList = StorageModule.Instance.GetOwnLansquenetList();
        if (_ownList == null || _ownList.Count == 0)
            return;
        FUIActorUtil.Instance.NowShowGid = _ownList[0];
        FFEStateManager.Instance.ReplaceState(typeof(FFEPlayerUpgradeState));
    }
}
/////////////////////////////////////////////////////////////////////////////////
//强化一把武器          //跳转到武器界面，按顺序走
///////////////////////////////////////////////////////////////////////////////
public class FTaskUpgradeWeapon : FDailyTask
{
    /// <summary>
    /// Opens storage in normal state with 0 and major selection mode, passing the configured
    /// StorageStatePare as the state argument.
    /// </summary>
    public override void OnGoto()
    {
        StorageStatePare _pare = new StorageStatePare();
        _pare.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);
        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), _pare);
    }
}
/////////////////////////////////////////////////////////////////////////////////
//强化一次武器配件      //跳转到武器界面
///////////////////////////////////////////////////////////////////////////////
public class FTaskUpgradeWeaponParts : FDailyTask
{
    /// <summary>
    /// Same storage entry as weapon upgrade; weapon parts are reached from the same view.
    /// </summary>
    public override void OnGoto()
    {
        StorageStatePare _pare = new StorageStatePare();
        _pare.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);
        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), _pare);
    }
}
/////////////////////////////////////////////////////////////////////////////////
//扫荡当日关卡          //按顺序走//battle_UI_New
///////////////////////////////////////////////////////////////////////////////
public class FTaskSaoDang : FDailyTask
{
    /// <summary>
    /// Uses the same 1 focus and level select argument as the task for level type 1.
    /// </summary>
    public override void OnGoto()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        FGameRoot.Instance.levelMgr.SetFocus2MaxPassedLevel(1);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), 1);
    }
}
/////////////////////////////////////////////////////////////////////////////////
//给掠食者强化一次        //跳转到掠食者界面，按顺序走
///////////////////////////////////////////////////////////////////////////////
public class FTaskUpgradeCarrier : FDailyTask
{
    /// <summary>
    /// Gated twice. Before the vehicle unlock level is passed, an OK popup is shown and the method
    /// stops. With no vehicle data nothing happens, and a vehicle already at
    /// FGlobalMiscData.MAX_LEVEL only gets a tip; only otherwise does the level-up state open.
    /// </summary>
    public override void OnGoto()
    {
        if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID < FGlobalMiscData.Instance.vehicleUnlockLevel)
        {
            FPopMsgMgr.Instance.Show(50018, POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(102), null);
            return;
        }
        FTempVehicleData _data = FVehicleManager.Instance.GetVehicleData();
        if (_data != null)
        {
            if (_data.Level == FGlobalMiscData.MAX_LEVEL)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(175), 2f, 0, 0);
                return;
            }
            FFEStateManager.Instance.ReplaceState(typeof(FFEVehicleLevelUpState));
        }
    }
}
/////////////////////////////////////////////////////////////////////////////////
//给掠食者武器强化一次    //跳转掠食者武器界面
///////////////////////////////////////////////////////////////////////////////
public class FTaskUpgradeCarrierWeapon : FDailyTask
{
    /// <summary>
    /// Sets the team panel's ResetIndex before the state switch so the team state can read it when
    /// it opens.
    /// </summary>
    public override void OnGoto()
    {
        FFrontEndHUD.Instance.teamPanel.ResetIndex = 4;
        FFEStateManager.Instance.ReplaceState(typeof(FFETeamState));
    }
}
/////////////////////////////////////////////////////////////////////////////////
//挑战模式的任务 （5）////积累爆头击杀达到X个(7) for daily and older:任务类型累加//积累击杀次数达到X次（5） for daily ,older
/////////////////////////////////////////////////////////////////////////////////
//$<param1 = 13$>>完成挑战任意模式成功X次   挑战模式任意 --    挑战模式 任意普通关卡
//$<param1 = 14$>>获任意单击模式总分达到X分 挑战模式任意 --    挑战模式 任意普通关卡
//param1 = 162$>>竞技模式任意模式成功X次 PVP   -- hasDialog = true
//////////////////////////////////////////////////////////////////////////////////////////
//击杀X个第四只军团的敌人
public class FTaskChlgBase : FTaskNeedShowInGame
{
    /// <summary>
    /// Shared base for challenge tasks that show progress in game; all of them send the player to
    /// challenge mode.
    /// </summary>
    public override void OnGoto()
    {
        FTaskSysMgr.Instance.OnGotoChlg();
    }
}

//////////////////////////////////////////////////////////////////////////////////////////
//获得单次挑战X个评级为SSS的关卡
public class FTaskChlgHeadShot : FTaskChlgBase
{
    /// <summary>
    /// Baseline for display progress: the value that in-run increments are added to. It is reset to
    /// the server count on create and on resync.
    /// </summary>
    private int tempProcessNum = 0;
    /// <summary>
    /// Relies on base.OnCreate having set net, since net.iProgresssNum is read right after; display
    /// and baseline both start from the server count.
    /// </summary>
    public override void OnCreate(object cf, object ne)
    {
        base.OnCreate(cf, ne);

        showProcessNum = this.net.iProgresssNum;
        tempProcessNum = showProcessNum;
    }
    /// <summary>
    /// param1 carries an in-game progress report and param3 signals a server resync. When both are
    /// present the resync runs last and overrides the local update.
    /// </summary>
    public override void OnHandleTask(FTaskSysEvent e)
    {
        if (e.param1 != null)
        {
            UpdateTaskShowProgress(e.param1);
        }
        if (e.param3 != null)
        {
            showProcessNum = this.net.iProgresssNum;
            tempProcessNum = showProcessNum;
        }
    }
    /// <summary>
    /// 挑战体验不记录任务
    /// </summary>
    /// <param name="param"></param>
    private void UpdateTaskShowProgress(object param)
    {
        // Progress counts only in a series-1 task during an active challenge, or in the new
        // challenge mode. An int of 1 first moves the baseline up to the current display, so
        // repeated 1s accumulate: baseline 5 and display 5 give display 6, then 7. Other ints
        // replace the in-run amount: baseline 7 plus 3 shows 10, and a later 4 shows 11. A value
        // that is not an int adds one without touching the baseline.
        if ((cfg.iSeries == 1 && FChallengeManager.IsChlging) || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if (param is int)
            {
                if ((int)param == 1)
                {
                    // With display 0 this test fails, so the baseline stays 0 and the first report
                    // still yields 1.
                    if ((int)param <= showProcessNum)
                    {
                        tempProcessNum = showProcessNum;
                    }
                }
                showProcessNum = tempProcessNum + (int)param;
            }
            else
            {
                showProcessNum++;
            }
        }
    }

}
//////////////////////////////////////////////////////////////////////////////////////////
//获得单次挑战X个评级为SSS的关卡
public class FTaskChlgKill : FTaskChlgBase
{
    /// <summary>
    /// Same baseline as in the headshot task, kept separately per instance.
    /// </summary>
    private int tempProcessNum = 0;
    public override void OnCreate(object cf, object ne)
    {
        base.OnCreate(cf, ne);

        showProcessNum = this.net.iProgresssNum;
        tempProcessNum = showProcessNum;
    }
    /// <summary>
    /// Same event handling as the headshot task: local update from param1, then resync from param3.
    /// </summary>
    public override void OnHandleTask(FTaskSysEvent e)
    {
        if (e.param1 != null)
        {
            UpdateTaskShowProgress(e.param1);
        }
        if (e.param3 != null)
        {
            showProcessNum = this.net.iProgresssNum;
            tempProcessNum = showProcessNum;
        }
    }
    /// <summary>
    /// 挑战体验不记录任务
    /// </summary>
    /// <param name="param"></param>
    private void UpdateTaskShowProgress(object param)
    {
        // Same counting rule as the headshot task. Example: baseline 2 and display 2, then param 1
        // gives 3, and a following param 5 gives baseline 3 plus 5, which is 8.
        if ((cfg.iSeries == 1 && FChallengeManager.IsChlging) || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if (param is int)
            {
                if ((int)param == 1)
                {
                    if ((int)param <= showProcessNum)
                    {
                        tempProcessNum = showProcessNum;
                    }
                }
                showProcessNum = tempProcessNum + (int)param;
            }
            else
            {
                showProcessNum++;
            }
        }
    }
}
//////////////////////////////////////////////////////////////////////////////////////////
//获得单次挑战X个评级为SSS的关卡
public class FTaskChlgMultiKill : FTaskChlgBase
{
    /// <summary>
    /// Tracks a best value rather than a running sum; a param3 resync resets the display to the
    /// server count.
    /// </summary>
    public override void OnHandleTask(FTaskSysEvent e)
    {
        if (e.param1 != null)
        {
            UpdateMultiKillNum(e.param1);
        }
        if (e.param3 != null)
        {
            showProcessNum = this.net.iProgresssNum;
        }
    }

    /// <summary>
    /// 更新多倍击杀连击记录
    /// </summary>
    private void UpdateMultiKillNum(object param)
    {
        // Keeps the highest multi-kill reported during a qualifying challenge. Example: display 3
        // and a report of 2 keep 3; a report of 5 raises it to 5. Non-int reports are ignored.
        if ((cfg.iSeries == 1 && FChallengeManager.IsChlging) || FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            if (param is int)
            {
                showProcessNum = Mathf.Max(showProcessNum, (int)param);
            }
        }
    }
}

/// <summary>
/// 前往竞技场的任务基类
/// </summary>
public class FTaskPVPBase : FTaskNeedShowInGame
{
    /// <summary>
    /// Requires the main weapon check, then requires the free-move game mode to be enabled, showing
    /// tip 400044 and stopping if not. Only then does it open the PVP entrance.
    /// </summary>
    public override void OnGoto()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }
        if(FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Freemove)== FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400044), 2, 0, 0);
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FFEPVPEntranceState));
    }
}

/// <summary>
/// Base for team PVE tasks. Its gates are the same as the PVP base, but it checks the PVE UI lock,
/// whose disabled state shows tip 401003.
/// </summary>
public class FTaskTeamPveBase : FTaskNeedShowInGame
{
    public override void OnGoto()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PVE_UILock) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(401003), 2, 0, 0);
            return;
        }
        FFEStateManager.Instance.ReplaceState(typeof(FPVETeamEntrancePanelState));
    }
}

/// <summary>
/// VIP任务 前往充值
/// </summary>
public class FTaskVIP : FDailyTask
{
    /// <summary>
    /// Opens the recharge state with "TaskVip" as its argument.
    /// </summary>
    public override void OnGoto()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), "TaskVip");
    }
}
