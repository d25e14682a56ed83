// Stands in for the game's server: the answers to the alarm (its tasks, its accept) and the bounty (its settings, the day's plays, its match and its cancel).
using System;
using System.Collections.Generic;
using System.Text;
using protocol;
using tdrStruct;

public partial class GameSession
{
    /// <summary>How long an alarm lasts once handed out, and how many tasks it holds.</summary>
    private const uint ALARM_LIFE = 2 * 3600;
    private const int ALARM_TASKS = 3;

    /// <summary>
    /// The role's alarm: a new one when it has none or its time is up, with tasks drawn from the
    /// random task records. It holds its tasks, when it was accepted and the time it has left.
    /// </summary>
    private void HandleAlarmGetInfo(uint seq)
    {
        CSAlarmGetInfoRsp rsp = new CSAlarmGetInfoRsp();
        uint now = GameServer.Now();
        lock (account)
        {
            List<ResRandTaskCfg> tasks = GameServer.Table<ResRandTaskCfg>("ResRandTaskCfg");
            if (tasks.Count == 0)
            {
                rsp.iRetCode = (int)AlarmErrCode.ALARM_CONFIG_ERR;
            }
            else
            {
                if (account.AlarmID == 0 || now >= account.AlarmCreateTime + ALARM_LIFE)
                {
                    account.AlarmID++;
                    account.AlarmCreateTime = now;
                    account.AlarmAcceptTime = 0;
                    account.AlarmTasks.Clear();
                    List<ResRandTaskCfg> left = new List<ResRandTaskCfg>(tasks);
                    while (account.AlarmTasks.Count < ALARM_TASKS && left.Count > 0)
                    {
                        int pick = random.Next(left.Count);
                        account.AlarmTasks.Add(left[pick].iTaskID);
                        left.RemoveAt(pick);
                    }
                }
                AlarmDataInfo info = rsp.stAlarmInfo;
                info.dwAcceptTime = AcceptTime(account.AlarmAcceptTime);
                info.dwLeftTime = account.AlarmCreateTime + ALARM_LIFE - now;
                info.dwNextAlarmTime = account.AlarmCreateTime + ALARM_LIFE;
                AlarmCommInfo comm = info.stAlarmComm;
                comm.dwAlarmID = account.AlarmID;
                comm.dwCreateTime = account.AlarmCreateTime;
                comm.dwLifeTime = ALARM_LIFE;
                foreach (int id in account.AlarmTasks)
                {
                    ResRandTaskCfg cfg = tasks.Find(x => x.iTaskID == id);
                    OneTask task = comm.astTaskList[comm.bTaskNum++];
                    task.nID = (short)cfg.iTaskID;
                    task.nType = (short)cfg.iTaskType;
                    task.nSubType = (short)cfg.iTaskSubType;
                    task.iTotalNum = Math.Max(cfg.iParam0, 1);
                    task.dwStartTime = account.AlarmCreateTime;
                    task.dwEndTime = account.AlarmCreateTime + ALARM_LIFE;
                    for (int i = 0; i < cfg.iAwardCount && i < task.astAwardForTask.Length; i++)
                    {
                        task.astAwardForTask[task.iAwardTypeNum].iAwardItemID = cfg.astAwards[i].iID;
                        task.astAwardForTask[task.iAwardTypeNum].iAwardRevID = cfg.astAwards[i].iRevID;
                        task.astAwardForTask[task.iAwardTypeNum++].iAwardNum = cfg.astAwards[i].iNum;
                    }
                }
            }
        }
        Send((ushort)MsgID.MSGID_ALARM_GETINFO_RSP, seq, rsp);
    }

    /// <summary>
    /// The client counts an accepted alarm's time from the accept time given as milliseconds
    /// since midnight (the server's day, UTC+8); 0 is not accepted.
    /// </summary>
    private static uint AcceptTime(uint accepted)
    {
        return accepted == 0 ? 0 : DaySecond(accepted) * 1000 + 1;
    }

    /// <summary>The seconds since midnight of the server's day (UTC+8) at a time.</summary>
    private static uint DaySecond(uint time)
    {
        return (time + 28800) % 86400;
    }

    /// <summary>
    /// Accepts the role's alarm: the one it was handed, while its time lasts, once.
    /// </summary>
    private void HandleAlarmAccept(CSAlarmAcceptReq req, uint seq)
    {
        CSAlarmAcceptRsp rsp = new CSAlarmAcceptRsp();
        uint now = GameServer.Now();
        lock (account)
        {
            if (account.AlarmID == 0 || req.iAlarmID != account.AlarmID || now >= account.AlarmCreateTime + ALARM_LIFE)
            {
                rsp.iRetCode = (int)AlarmErrCode.ALARM_NOT_EXISTS;
            }
            else if (account.AlarmAcceptTime != 0)
            {
                rsp.iRetCode = (int)AlarmErrCode.ALARM_HAVE_ACCEPTED;
            }
            else
            {
                account.AlarmAcceptTime = now;
                rsp.iAlarmID = (int)account.AlarmID;
                rsp.dwAcceptTime = AcceptTime(now);
            }
        }
        Send((ushort)MsgID.MSGID_ALARM_ACCEPT_RSP, seq, rsp);
    }

    private static List<ResBetSoloCfg> OpenBounties()
    {
        return GameServer.Table<ResBetSoloCfg>("ResBetSoloCfg").FindAll(x => x.iIsOpen != 0);
    }

    /// <summary>The resource a bounty's fee is paid in (its YSResType: gold or diamonds).</summary>
    private static int FeeResID(ResBetSoloCfg cfg)
    {
        return cfg.iApplyResType == (int)YSResType.YS_RES_TYPE_GOLD ? GameServer.GOLD_RESID : GameServer.DIAMOND_RESID;
    }

    /// <summary>
    /// The open bounties' settings, from their records.
    /// </summary>
    private void HandleBetSoloCfg(uint seq)
    {
        CSBetSoloCfgRsp rsp = new CSBetSoloCfgRsp();
        foreach (ResBetSoloCfg cfg in OpenBounties())
        {
            if (rsp.iNum >= rsp.astCfgList.Length)
            {
                break;
            }
            CSBetSoloCfgItem item = rsp.astCfgList[rsp.iNum++];
            item.iBetId = cfg.iBetId;
            byte[] name = Encoding.UTF8.GetBytes(cfg.szName ?? "");
            Array.Copy(name, item.szName, Math.Min(name.Length, item.szName.Length - 1));
            item.iDayBetTimes = cfg.iDayBetTimes;
            item.iCount = Math.Min(cfg.iCount, item.astStepOpen.Length);
            for (int i = 0; i < item.iCount; i++)
            {
                item.astStepOpen[i].iDayBeginTime = (int)cfg.astStepOpen[i].tDayBeginTime;
                item.astStepOpen[i].iDayEndTime = (int)cfg.astStepOpen[i].tDayEndTime;
            }
            item.iApplyResType = cfg.iApplyResType;
            item.iApplyResNum = cfg.iApplyResNum;
            item.iWinAwardType = cfg.iWinAwardType;
            item.iWinAwardNum = cfg.iWinAwardNum;
            item.iWinPKMoney = cfg.iWinPKMoney;
            item.iFailAwardType = cfg.iFailAwardType;
            item.iFailAwardNum = cfg.iFailAwardNum;
            item.iFailPKMoney = cfg.iFailPKMoney;
        }
        Send((ushort)MsgID.MSGID_BET_SOLO_CFG_RSP, seq, rsp);
    }

    /// <summary>
    /// The role's plays today of each open bounty.
    /// </summary>
    private void HandleBetSoloDetail(uint seq)
    {
        CSBetSoloDetailRsp rsp = new CSBetSoloDetailRsp();
        lock (account)
        {
            foreach (ResBetSoloCfg cfg in OpenBounties())
            {
                if (rsp.iNum >= rsp.astDetailList.Length)
                {
                    break;
                }
                CSBetSoloDetailItem item = rsp.astDetailList[rsp.iNum++];
                item.iBetId = cfg.iBetId;
                account.BountyTimes.TryGetValue(cfg.iBetId, out item.iTodayTimes);
            }
        }
        Send((ushort)MsgID.MSGID_BET_SOLO_DETAIL_RSP, seq, rsp);
    }

    /// <summary>
    /// Signs the role up for a bounty's match: an open bounty, within one of its times of the day
    /// (seconds from midnight, UTC+8), with plays left today, the role's own play list and the fee
    /// paid (taken here).
    /// </summary>
    private void HandleBetSoloMatch(CSBetSoloMatchReq req, uint seq)
    {
        CSBetSoloMatchRsp rsp = new CSBetSoloMatchRsp();
        lock (account)
        {
            ResBetSoloCfg cfg = OpenBounties().Find(x => x.iBetId == req.iBetId);
            uint daySecond = DaySecond(GameServer.Now());
            int times;
            account.BountyTimes.TryGetValue(req.iBetId, out times);
            int fee = cfg == null ? 0 : cfg.iApplyResNum;
            if (cfg == null)
            {
                rsp.iEno = protocolMacros.BETSOLO_ERROR_CLOSE;
            }
            else if (account.BountyMatching != 0)
            {
                rsp.iEno = BOUNTY_RET_MATCHING;
            }
            else if (!Array.Exists(cfg.astStepOpen, x => x.tDayBeginTime <= daySecond && daySecond < x.tDayEndTime))
            {
                rsp.iEno = protocolMacros.BETSOLO_ERROR_NOT_IN_MATCH_TIME;
            }
            else if (times >= cfg.iDayBetTimes)
            {
                rsp.iEno = protocolMacros.BETSOLO_ERROR_MATCH_TIMES_LIMIT;
            }
            else if (req.iPlayNum < 1 || !IsOwnPlayList(req.astPlayList[0]))
            {
                rsp.iEno = protocolMacros.BETSOLO_ERROR_CREATE_MATCH_FAIL;
            }
            else if ((cfg.iApplyResType == (int)YSResType.YS_RES_TYPE_GOLD ? account.Gold : cfg.iApplyResType == (int)YSResType.YS_RES_TYPE_DIAMOND ? account.Diamond : 0) < fee)
            {
                rsp.iEno = protocolMacros.BETSOLO_ERROR_MONEY_NO_ENOUGH;
            }
            else
            {
                if (fee > 0)
                {
                    Give(FeeResID(cfg), -fee);
                }
                account.BountyTimes[req.iBetId] = times + 1;
                account.BountyMatching = req.iBetId;
            }
        }
        server.Log("bounty match " + req.iBetId + ": " + rsp.iEno);
        Send((ushort)MsgID.MSGID_BET_SOLO_MATCH_RSP, seq, rsp);
        if (rsp.iEno == 0)
        {
            StartModeMatch((int)PVPMatchSubType.MATCH_SUB_TYPE_BET_SOLO);
        }
    }

    /// <summary>
    /// Takes the role out of the bounty match it signed up for, if any: the play is not counted and
    /// the fee is given back.
    /// </summary>
    private void HandleBetSoloCancel(uint seq)
    {
        CSBetSoloCancelMatchRsp rsp = new CSBetSoloCancelMatchRsp();
        lock (account)
        {
            ResBetSoloCfg cfg = OpenBounties().Find(x => x.iBetId == account.BountyMatching);
            if (cfg != null)
            {
                account.BountyTimes[cfg.iBetId]--;
                account.BountyMatching = 0;
                StopModeMatch((int)PVPMatchSubType.MATCH_SUB_TYPE_BET_SOLO);
                if (cfg.iApplyResNum > 0)
                {
                    Give(FeeResID(cfg), cfg.iApplyResNum);
                }
            }
        }
        Send((ushort)MsgID.MSGID_BET_SOLO_CANCEL_MATCH_RSP, seq, rsp);
    }

    /// <summary>The client's BountyRetCode for a role already matching.</summary>
    private const int BOUNTY_RET_MATCHING = 1;
}
