// Stands in for the game's server: the answers to tasks, achievements, sign-in and festivals.
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// Tasks and achievements are the task tables' records, their progress and rewards taken kept in
/// the account. A daily task with a time window (iStartHour to iEndHour) is a gift the role has
/// finished while the window is open; any other task or achievement is finished once its progress
/// reaches its count (a task's iParam2, an achievement's iParam1). A reward is given once.
/// </summary>
public partial class GameSession
{
    private bool HandleTaskRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_TASK_REQ:
                HandleTask(body.stTaskReq, seq);
                return true;
            case MsgID.MSGID_ACHIVEMENT_REQ:
                HandleAchievement(body.stAchievementReq, seq);
                return true;
            case MsgID.MSGID_SEVEN_TASK_REQ:
                HandleSevenTask(body.stSevenTaskReq, seq);
                return true;
            case MsgID.MSGID_OLDER_TASK_REQ:
                HandleOlderTask(body.stOlderTaskReq, seq);
                return true;
            case MsgID.MSGID_ROLE_SIGING_REQ:
                HandleMonthSign(body.stRoleSigingReq, seq);
                return true;
            case MsgID.MSGID_USER_MONTH_SIGN_CFG_REQ:
                Send((ushort)MsgID.MSGID_USER_MONTH_SIGN_CFG_RSP, seq, GameServer.MonthSignConfig(GameServer.Today()));
                return true;
            case MsgID.MSGID_FESTIVAL_ACTIVITY_CFG_REQ:
                Send((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CFG_RSP, seq, WithFestivalTries(GameServer.FestivalConfig(DateTime.UtcNow)));
                return true;
        }
        return false;
    }

    private void HandleTask(TaskReq req, uint seq)
    {
        TaskRes res = new TaskRes();
        res.chOp = req.chOp;
        lock (account)
        {
            StartTaskDay();
            if (req.chOp == (sbyte)TaskOpType.OP_GETLIST)
            {
                RoleTask list = res.stDataRes.stGetListRes = new RoleTask();
                list.dwAcceptTime = GameServer.TimeOf(account.TaskDay);
                foreach (ResDailyTaskCfg cfg in GameServer.Table<ResDailyTaskCfg>("ResDailyTaskCfg"))
                {
                    list.astDailyTasks[list.chDailyTaskNum++] = DailyTask(cfg);
                }
                foreach (ResMainTaskCfg cfg in GameServer.Table<ResMainTaskCfg>("ResMainTaskCfg"))
                {
                    list.astMainLineTasks[list.chMainTaskNum++] = MainTask(cfg);
                }
            }
            else if (req.chOp == (sbyte)TaskOpType.OP_GETAWARD)
            {
                OneTaskNotiy award = res.stDataRes.stGetAwardOneRes = new OneTaskNotiy();
                res.iEno = ClaimTask(req.stDataReq.stTaskInfo, award);
            }
            else
            {
                res.iEno = (int)TaskOpErrorReasonDef.TASK_INVALID_TASK_CATEGORY;
            }
        }
        Send((ushort)MsgID.MSGID_TASK_RES, seq, res);
    }

    /// <summary>
    /// A new day starts the daily tasks again.
    /// </summary>
    private void StartTaskDay()
    {
        if (account.TaskDay == GameServer.Today())
        {
            return;
        }
        account.TaskDay = GameServer.Today();
        foreach (ResDailyTaskCfg cfg in GameServer.Table<ResDailyTaskCfg>("ResDailyTaskCfg"))
        {
            account.TaskProgress.Remove(cfg.iDailyTaskID);
            account.TaskAwardsTaken.Remove(cfg.iDailyTaskID);
        }
    }

    private int ClaimTask(TaskDataInfo info, OneTaskNotiy award)
    {
        award.bNotifyType = (byte)info.chTaskType;
        award.stTaskToNotify.nID = info.nTaskID;
        OneTask task = null;
        ResAward[] awards = null;
        if (info.chTaskType == (sbyte)FKTaskType.IDX_TASK_TYPE_DAILY)
        {
            ResDailyTaskCfg cfg = GameServer.Table<ResDailyTaskCfg>("ResDailyTaskCfg").Find(x => x.iDailyTaskID == info.nTaskID);
            if (cfg != null)
            {
                task = DailyTask(cfg);
                awards = cfg.astAwards;
            }
        }
        else if (info.chTaskType == (sbyte)FKTaskType.IDX_TASK_TYPE_MAIN)
        {
            ResMainTaskCfg cfg = GameServer.Table<ResMainTaskCfg>("ResMainTaskCfg").Find(x => x.iMainTaskID == info.nTaskID);
            if (cfg != null)
            {
                task = MainTask(cfg);
                awards = cfg.astAwards;
            }
        }
        else
        {
            return (int)TaskOpErrorReasonDef.TASK_INVALID_TASK_CATEGORY;
        }
        if (task == null)
        {
            return (int)TaskOpErrorReasonDef.TASK_INVALID_TASKID;
        }
        if (task.chGetAwardFlag != 0)
        {
            return (int)TaskOpErrorReasonDef.TASK_AWARD_ALREADY_GET;
        }
        if (task.chIsComplete == 0)
        {
            return (int)TaskOpErrorReasonDef.TASK_AWARD_TASK_UNFINISHED;
        }
        GiveAwards(awards, task.iAwardTypeNum);
        account.TaskAwardsTaken.Add(task.nID);
        task.chGetAwardFlag = 1;
        award.stTaskToNotify = task;
        return 0;
    }

    private OneTask DailyTask(ResDailyTaskCfg cfg)
    {
        OneTask task = Task(cfg.iDailyTaskID, FKTaskType.IDX_TASK_TYPE_DAILY, cfg.iParam2, cfg.iAwardCount, cfg.astAwards);
        if (cfg.iEndHour > cfg.iStartHour)
        {
            task.dwStartTime = GameServer.TimeOf(account.TaskDay.AddHours(cfg.iStartHour));
            task.dwEndTime = GameServer.TimeOf(account.TaskDay.AddHours(cfg.iEndHour));
            uint now = GameServer.Now();
            task.iProgresssNum = now >= task.dwStartTime && now < task.dwEndTime ? task.iTotalNum : 0;
        }
        task.chIsComplete = (sbyte)(task.iProgresssNum >= task.iTotalNum ? 1 : 0);
        return task;
    }

    private OneTask MainTask(ResMainTaskCfg cfg)
    {
        OneTask task = Task(cfg.iMainTaskID, FKTaskType.IDX_TASK_TYPE_MAIN, cfg.iParam2, cfg.iAwardCount, cfg.astAwards);
        task.chIsComplete = (sbyte)(task.iProgresssNum >= task.iTotalNum ? 1 : 0);
        return task;
    }

    private OneTask Task(int id, FKTaskType type, int count, int awardCount, ResAward[] awards)
    {
        OneTask task = new OneTask();
        task.nID = (short)id;
        task.nType = (short)type;
        task.iTotalNum = count;
        int progress;
        account.TaskProgress.TryGetValue(id, out progress);
        task.iProgresssNum = Math.Min(progress, count);
        task.chGetAwardFlag = (sbyte)(account.TaskAwardsTaken.Contains(id) ? 1 : 0);
        task.iAwardTypeNum = Math.Min(awardCount, task.astAwardForTask.Length);
        for (int i = 0; i < task.iAwardTypeNum; i++)
        {
            task.astAwardForTask[i].iAwardItemID = awards[i].iID;
            task.astAwardForTask[i].iAwardRevID = awards[i].iRevID;
            task.astAwardForTask[i].iAwardNum = awards[i].iNum;
        }
        return task;
    }

    private void HandleAchievement(CSAchievementReq req, uint seq)
    {
        CSAchievementRes res = new CSAchievementRes();
        res.chOp = req.chOp;
        OneAchievement rewarded = null;
        lock (account)
        {
            List<ResAchieveTaskCfg> all = GameServer.Table<ResAchieveTaskCfg>("ResAchieveTaskCfg");
            if (req.chOp == (sbyte)ACHIEVE_OP_TYPE.ACHIEVE_OP_LIST)
            {
                RoleAchievement list = res.stAchievementRes.stRoleAchievements = new RoleAchievement();
                foreach (ResAchieveTaskCfg cfg in all)
                {
                    list.astAchievements[list.nNum++] = Achievement(cfg);
                }
            }
            else if (req.chOp == (sbyte)ACHIEVE_OP_TYPE.ACHIEVE_OP_REWARD)
            {
                res.stAchievementRes.iAchievementID = req.iAchievementID;
                ResAchieveTaskCfg cfg = all.Find(x => x.iAchievementID == req.iAchievementID);
                OneAchievement one = cfg != null ? Achievement(cfg) : null;
                if (one == null)
                {
                    res.iRetCode = (int)AchievementErrCode.ACHIEVEMENT_CFG_ERROR;
                }
                else if (one.chState == protocolMacros.ACHIEVEMENT_STATE_REWARD)
                {
                    res.iRetCode = (int)AchievementErrCode.ACHIEVEMENT_REWARD_HAVE_GET;
                }
                else if (one.chState != protocolMacros.ACHIEVEMENT_STATE_FINISH)
                {
                    res.iRetCode = (int)AchievementErrCode.ACHIEVEMENT_REWARD_NOT;
                }
                else
                {
                    for (int i = 0; i < cfg.iAwardCount && i < cfg.astAwards.Length; i++)
                    {
                        Give(cfg.astAwards[i].iID, cfg.astAwards[i].iNum);
                    }
                    account.TaskAwardsTaken.Add(cfg.iAchievementID);
                    rewarded = Achievement(cfg);
                }
            }
            else
            {
                res.iRetCode = (int)AchievementErrCode.ACHIEVEMENT_OP_ERROR;
            }
        }
        Send((ushort)MsgID.MSGID_ACHIVEMENT_RES, seq, res);
        if (rewarded != null)
        {
            // The achievement's new state follows the reward's answer.
            CSAchievementRes update = new CSAchievementRes();
            update.chOp = (sbyte)ACHIEVE_OP_TYPE.ACHIEVE_OP_UPDATE;
            update.stAchievementRes.stOneAchievement = rewarded;
            Send((ushort)MsgID.MSGID_ACHIVEMENT_RES, seq, update);
        }
    }

    private OneAchievement Achievement(ResAchieveTaskCfg cfg)
    {
        OneAchievement one = new OneAchievement();
        one.iAchievementID = cfg.iAchievementID;
        int progress;
        account.TaskProgress.TryGetValue(cfg.iAchievementID, out progress);
        one.iFinishNum = Math.Min(progress, cfg.iParam1);
        if (account.TaskAwardsTaken.Contains(cfg.iAchievementID))
        {
            one.chState = protocolMacros.ACHIEVEMENT_STATE_REWARD;
        }
        else
        {
            one.chState = (sbyte)(progress >= cfg.iParam1 ? protocolMacros.ACHIEVEMENT_STATE_FINISH : protocolMacros.ACHIEVEMENT_STATE_ON);
        }
        return one;
    }

    /// <summary>
    /// The seven-day goals run from the role's creation. The server counts no seven-day task, so
    /// no day's goal is finished and a claim is refused.
    /// </summary>
    private void HandleSevenTask(CSSevenTaskReq req, uint seq)
    {
        CSSevenTaskRes res = new CSSevenTaskRes();
        res.chOp = req.chOp;
        if (req.chOp == (sbyte)SevenTaskOpType.SEVENTASK_ALL)
        {
            res.stDataRes.stAll = new SevenTaskAllInfo();
            res.stDataRes.stAll.dwStartTime = account.RoleCreateTime;
        }
        else
        {
            res.iRetCode = (int)SevenTaskErrCode.SEVEN_TASK_OP_ERROR;
            res.stDataRes.iDay = req.iDay;
        }
        Send((ushort)MsgID.MSGID_SEVEN_TASK_RES, seq, res);
    }

    /// <summary>
    /// The returning-player goals: a role that has not been away is in no section, so a claim is
    /// refused.
    /// </summary>
    private void HandleOlderTask(CSOlderTaskReq req, uint seq)
    {
        CSOlderTaskRes res = new CSOlderTaskRes();
        res.chOp = req.chOp;
        if (req.chOp == (sbyte)OlderTaskOpType.OLDERTASK_ALL)
        {
            res.stDataRes.stAll = new OlderTaskAllInfo();
        }
        else
        {
            res.iRetCode = (int)OlderTaskErrCode.OLDER_TASK_OP_ERROR;
            res.stDataRes.iSection = req.iSection;
        }
        Send((ushort)MsgID.MSGID_OLDER_TASK_RES, seq, res);
    }

    /// <summary>
    /// chReserved 1 signs today in (once a day), 0 asks. The n-th sign-in of a month gives the n-th
    /// entry of the month's sign-in; the count starts again each month.
    /// </summary>
    private void HandleMonthSign(CSRoleSigingReq req, uint seq)
    {
        CSRoleSigingRes res = new CSRoleSigingRes();
        DateTime today = GameServer.Today();
        DateTime month = new DateTime(today.Year, today.Month, 1, 0, 0, 0, DateTimeKind.Utc);
        lock (account)
        {
            if (account.MonthSignMonth != month)
            {
                account.MonthSignMonth = month;
                account.MonthSignDays.Clear();
                account.MonthSignExtras.Clear();
            }
            if (req.chReserved == 1)
            {
                if (account.MonthSignDays.Contains(today.Day))
                {
                    res.iEno = (int)RoleOpErrorReasonDef.ROLE_OP_ERR_SIGINGED_RECEIVED;
                }
                else
                {
                    DaySignSingleCfg day = GameServer.MonthSignConfig(today).stMonthSignCfg.astDaySignCfg[account.MonthSignDays.Count];
                    Give(day.iAwardID, day.iAwardNum);
                    account.MonthSignDays.Add(today.Day);
                }
            }
            res.chTodaySiginged = (sbyte)(account.MonthSignDays.Contains(today.Day) ? 1 : 0);
            RoleSigingInfo info = res.stRoleSigingInfo;
            info.chNum = (sbyte)account.MonthSignDays.Count;
            for (int i = 0; i < info.chNum; i++)
            {
                info.szSigningList[i] = (sbyte)account.MonthSignDays[i];
            }
            info.dwResetEndTime = GameServer.TimeOf(month.AddMonths(1));
            info.iCount = account.MonthSignExtras.Count;
            account.MonthSignExtras.CopyTo(info.IDList);
        }
        Send((ushort)MsgID.MSGID_ROLE_SIGING_RSP, seq, res);
    }

    /// <summary>The first count of a record's awards, each as Give credits it.</summary>
    private void GiveAwards(ResAward[] awards, int count)
    {
        for (int i = 0; i < count && i < awards.Length; i++)
        {
            Give(awards[i].iID, awards[i].iNum);
        }
    }

    /// <summary>
    /// Credits a reward to the account, or with a negative count takes a price (the caller holds its
    /// lock), and tells the client its new amount: gold and diamonds as resources, anything else as
    /// a stacked item.
    /// </summary>
    private void Give(int resID, int num)
    {
        if (resID == GameServer.GOLD_RESID || resID == GameServer.DIAMOND_RESID)
        {
            CSResNotify notify = new CSResNotify();
            notify.iOneResCount = 1;
            if (resID == GameServer.GOLD_RESID)
            {
                account.Gold += num;
                notify.astOneRes[0].chResType = (sbyte)YSResType.YS_RES_TYPE_GOLD;
                notify.astOneRes[0].iResNum = account.Gold;
            }
            else
            {
                account.Diamond += num;
                notify.astOneRes[0].chResType = (sbyte)YSResType.YS_RES_TYPE_DIAMOND;
                notify.astOneRes[0].iResNum = account.Diamond;
            }
            Send((ushort)MsgID.MSGID_RES_NOTIFY, 0, notify);
            return;
        }
        account.AddItem(resID, num);
        CSItemNumNotify item = new CSItemNumNotify();
        item.iItemId = resID;
        item.iItemNum = account.ItemCount(resID);
        Send((ushort)MsgID.MSGID_ITEM_NOTIFY, 0, item);
    }
}
