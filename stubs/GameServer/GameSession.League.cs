// Stands in for the game's server: the answers to the league (its settings, also sent as a role signs in; the role's details, sign-up, match and cancel, its own and the area's ranks, the award settings, the marquee, a match's settlement, test info, whether its grade is shown, its league history) and the bounty's settle. A league or bounty match is looked for a while and then played on the match server as the PVP match is.
using System;
using System.Collections.Generic;
using System.Threading;
using protocol;
using tdrStruct;

public partial class GameSession
{
    /// <summary>
    /// Milliseconds a league or bounty match is looked for before the role is placed in one (whose
    /// room then waits at the match server for an opponent); the role may cancel meanwhile.
    /// </summary>
    private const int MODE_MATCH_WAIT = 1000;
    /// <summary>The league's one area of battle: every signed role is in it.</summary>
    private const int LEAGUE_BATTLE_ZONE = 1;
    private Timer modeMatch;
    private int modeMatchTicket;

    private bool HandleLeagueRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_LM_REQ:
                HandleLeagueOp(body.stLmOpReq, seq);
                return true;
            case MsgID.MSGID_BET_SOLO_SETTL_REQ:
                HandleBetSoloSettle(body.stBetSoloSettlReq, seq);
                return true;
        }
        return false;
    }

    /// <summary>
    /// The leagues shown now, sent as the role signs in: the client holds a league's settings only
    /// from this answer, which its handler takes without a request of its own.
    /// </summary>
    private void NotifyLeagues()
    {
        foreach (ResLmCommCfg cfg in GameServer.ShownLeagues())
        {
            CSLmOpRsp rsp = new CSLmOpRsp();
            rsp.chOp = protocolMacros.LmOpType_Cfg;
            rsp.iLmId = cfg.iLmId;
            WriteLeagueConfig((LmCommCfg)rsp.stLmOpRsp.select(rsp.chOp), cfg);
            Send((ushort)MsgID.MSGID_LM_RSP, 0, rsp);
        }
    }

    private static void WriteLeagueConfig(LmCommCfg to, ResLmCommCfg cfg)
    {
        to.szLmName = CString(cfg.szLmName, (int)LmCommCfg.LENGTH_szLmName);
        to.dwBeginTime = GameServer.LeagueTime(cfg.szBeginTime);
        to.dwEndTime = GameServer.LeagueTime(cfg.szEndTime);
        to.dwRewardTime = GameServer.LeagueTime(cfg.szRewardTime);
        to.dwApplyBeginTime = GameServer.LeagueTime(cfg.szApplyBeginTime);
        to.dwApplyEndTime = GameServer.LeagueTime(cfg.szApplyEndTime);
        to.iCount = Math.Min(cfg.iCount, to.astStepOpenTime.Length);
        for (int i = 0; i < to.iCount; i++)
        {
            to.astStepOpenTime[i].dwDayBeginTime = cfg.astStepOpen[i].tDayBeginTime;
            to.astStepOpenTime[i].dwDayEndTime = cfg.astStepOpen[i].tDayEndTime;
        }
        to.iPlaceCount = cfg.iPlaceCount;
        to.iMilitaryRankLevel = cfg.iMilitaryRankLevel;
        to.szNamePicture = CString(cfg.szNamePicture, (int)LmCommCfg.LENGTH_szNamePicture);
        to.szRewardPicture = CString(cfg.szRewardPicture, (int)LmCommCfg.LENGTH_szRewardPicture);
        to.szAwardDescription = CString(cfg.szAwardDescription, (int)LmCommCfg.LENGTH_szAwardDescription);
        to.iFreshGodTime = (int)cfg.tFreshGodTime;
    }

    /// <summary>
    /// One league request, answered with the same op: its settings (for id 0 or -1 the league
    /// shown now) and every op about the role in a league need the league; the grade shown and the
    /// history are the role's own. A refusal carries the protocol's LM_ERROR code.
    /// </summary>
    private void HandleLeagueOp(CSLmOpReq req, uint seq)
    {
        CSLmOpRsp rsp = new CSLmOpRsp();
        rsp.chOp = req.chOp;
        rsp.iLmId = req.iLmId;
        ResLmCommCfg cfg = GameServer.League(req.iLmId);
        List<ResLmCommCfg> shown = GameServer.ShownLeagues();
        if (cfg == null && req.chOp == protocolMacros.LmOpType_Cfg && req.iLmId <= 0 && shown.Count > 0)
        {
            cfg = shown[0];
            rsp.iLmId = cfg.iLmId;
        }
        object data = rsp.stLmOpRsp.select(req.chOp);
        LmOpReq ask = req.stLmOpReq;
        if (cfg == null && req.chOp != protocolMacros.LmOpType_SetShieldGrade && req.chOp != protocolMacros.LmOpType_History)
        {
            rsp.iRetCode = protocolMacros.LM_ERROR_HAVE_NOT_LM_INFO;
        }
        else
        {
            switch (req.chOp)
            {
                case protocolMacros.LmOpType_Cfg:
                    WriteLeagueConfig((LmCommCfg)data, cfg);
                    break;
                case protocolMacros.LmOpType_Detail:
                    rsp.iRetCode = LeagueDetail(cfg, (LmDetail)data);
                    break;
                case protocolMacros.LmOpType_Apply:
                    rsp.iRetCode = LeagueApply(cfg);
                    break;
                case protocolMacros.LmOpType_Match:
                    rsp.iRetCode = LeagueMatch(cfg, ask.stLmMatchReq);
                    break;
                case protocolMacros.LmOpType_CancelMatch:
                    rsp.iRetCode = LeagueCancel();
                    break;
                case protocolMacros.LmOpType_AreaRankTop:
                    LeagueAreaRank(cfg, ask.stLmAreaRankReq, (CSLmRankData)data);
                    break;
                case protocolMacros.LmOpType_SelfRankTop:
                    LeagueSelfRank(cfg, (CSLmSelfRankResData)data);
                    break;
                case protocolMacros.LmOpType_Settlement:
                    rsp.iRetCode = LeagueSettlement(cfg, ask.stLmSettlReq, (CSLmSettlResData)data);
                    break;
                case protocolMacros.LmOpType_AwardCfg:
                    LeagueAwards(cfg, (LmAwardCfg)data);
                    break;
                case protocolMacros.LmOpType_TestInfo:
                    rsp.iRetCode = LeagueTestInfo(cfg, (CSLmTestResData)data);
                    break;
                case protocolMacros.LmOpType_Broadcast:
                    server.LeagueNews(cfg.iLmId, ask.stLmBroadcastReq.iLastMaxSeq, (CSLmBroadcastRes)data);
                    break;
                case protocolMacros.LmOpType_SetShieldGrade:
                    lock (account)
                    {
                        account.LeagueGradeShield = ask.stLmSetShieldGrade.iIsShield != 0 ? 1 : 0;
                        ((CSLmSetShieldGradeRsp)data).iIsShield = account.LeagueGradeShield;
                    }
                    break;
                case protocolMacros.LmOpType_History:
                    LeagueHistory((CSLmHistoryRsp)data);
                    break;
                default:
                    rsp.iRetCode = protocolMacros.LM_ERROR_OP_COMM;
                    break;
            }
        }
        server.Log("league op " + req.chOp + " of league " + rsp.iLmId + ": " + rsp.iRetCode);
        Send((ushort)MsgID.MSGID_LM_RSP, seq, rsp);
    }

    private LeagueEntry LeagueOf(ResLmCommCfg cfg)
    {
        LeagueEntry entry;
        return account.Leagues.TryGetValue(cfg.iLmId, out entry) ? entry : null;
    }

    /// <summary>The role's record in the league; a role not signed up is told so (before the sign-up opens, that it has not).</summary>
    private int LeagueDetail(ResLmCommCfg cfg, LmDetail detail)
    {
        lock (account)
        {
            LeagueEntry entry = LeagueOf(cfg);
            if (entry == null)
            {
                return GameServer.Now() < GameServer.LeagueTime(cfg.szApplyBeginTime) ? protocolMacros.LM_ERROR_NO_APPLY_TIME : protocolMacros.LM_ERROR_NO_APPAY;
            }
            detail.iWinMatchCount = entry.Wins;
            detail.iTotalMatchCount = entry.Matches;
            detail.iGrade = entry.Grade;
        }
        return 0;
    }

    /// <summary>Signs the role up, within the sign-up time, once, at the league's military rank or above; it starts at the league's initial Elo.</summary>
    private int LeagueApply(ResLmCommCfg cfg)
    {
        uint now = GameServer.Now();
        lock (account)
        {
            if (now < GameServer.LeagueTime(cfg.szApplyBeginTime) || now >= GameServer.LeagueTime(cfg.szApplyEndTime))
            {
                return protocolMacros.LM_ERROR_NO_APPLY_TIME;
            }
            if (LeagueOf(cfg) != null)
            {
                return protocolMacros.LM_ERROR_HAVE_APPAY;
            }
            if (account.Pvp.iMilitaryRankLevel < cfg.iMilitaryRankLevel)
            {
                return protocolMacros.LM_ERROR_MILITARYRANK_LOW;
            }
            LeagueEntry entry = new LeagueEntry();
            entry.LmID = cfg.iLmId;
            entry.Elo = cfg.iInitElo;
            account.Leagues.Add(cfg.iLmId, entry);
        }
        return 0;
    }

    /// <summary>
    /// A signed role, in the league's time and one of its times of the day, waiting for no match
    /// and in none, with its own play list, starts looking for a league match.
    /// </summary>
    private int LeagueMatch(ResLmCommCfg cfg, CSLmMatchReq req)
    {
        uint now = GameServer.Now();
        uint daySecond = DaySecond(now);
        lock (account)
        {
            if (LeagueOf(cfg) == null)
            {
                return protocolMacros.LM_ERROR_NO_APPAY;
            }
            if (now < GameServer.LeagueTime(cfg.szBeginTime) || now >= GameServer.LeagueTime(cfg.szEndTime)
                || !Array.Exists(cfg.astStepOpen, x => x.tDayBeginTime <= daySecond && daySecond < x.tDayEndTime))
            {
                return protocolMacros.LM_ERROR_NOT_IN_MATCH_TIME;
            }
            if (account.LeagueMatching != 0 || account.BountyMatching != 0 || server.Match.RoomOf(account.RoleGID) != null)
            {
                return protocolMacros.LM_ERROR_MATCHING;
            }
            if (req == null || req.iPlayNum < 1 || !IsOwnPlayList(req.astPlayList[0]))
            {
                return protocolMacros.LM_ERROR_OP_COMM;
            }
            account.LeagueMatching = cfg.iLmId;
        }
        StartModeMatch((int)PVPMatchSubType.MATCH_SUB_TYPE_LM);
        return 0;
    }

    /// <summary>Stops the role's league match while it has not started; one under way cannot be left this way.</summary>
    private int LeagueCancel()
    {
        lock (account)
        {
            MatchRoom room = server.Match.RoomOf(account.RoleGID);
            if (account.LeagueMatching == 0 || (room != null && room.Started))
            {
                return protocolMacros.LM_ERROR_OP_COMM;
            }
            account.LeagueMatching = 0;
        }
        StopModeMatch((int)PVPMatchSubType.MATCH_SUB_TYPE_LM);
        return 0;
    }

    /// <summary>The area's ranking from the asked row, as many rows as asked and the answer holds.</summary>
    private void LeagueAreaRank(ResLmCommCfg cfg, CSLmAreaRankReq req, CSLmRankData data)
    {
        List<LeagueRow> rows = server.LeagueRanking(cfg.iLmId);
        int from = req == null ? 0 : Math.Max(0, req.iStartIdx);
        int count = req == null ? 0 : Math.Min(req.iNum, data.astRoleList.Length);
        data.iNum = Math.Max(0, Math.Min(count, rows.Count - from));
        for (int i = 0; i < data.iNum; i++)
        {
            data.astRoleList[i] = rows[from + i].Item;
        }
    }

    /// <summary>
    /// The role's place, grade, area and win score, and the ranking of the roles of its grade (0
    /// while placing or not signed up).
    /// </summary>
    private void LeagueSelfRank(ResLmCommCfg cfg, CSLmSelfRankResData data)
    {
        List<LeagueRow> rows = server.LeagueRanking(cfg.iLmId);
        LeagueRow mine = rows.Find(r => r.Item.ullRoleId == account.RoleGID);
        int grade = mine == null ? 0 : mine.Grade;
        data.iSelfPlace = mine == null ? 0 : mine.Item.iPlace;
        data.iSelfGrade = grade;
        data.iSelfBattleZone = mine == null ? 0 : LEAGUE_BATTLE_ZONE;
        data.iSelfWinScore = mine == null ? 0 : mine.Item.iWinScore;
        CSLmRankData list = data.stLmRankData;
        foreach (LeagueRow row in rows)
        {
            if (row.Grade == grade && list.iNum < list.astRoleList.Length)
            {
                list.astRoleList[list.iNum++] = row.Item;
            }
        }
    }

    /// <summary>
    /// The settlement of the asked role's (0: the role's own) last league match, for that battle
    /// (0: its last).
    /// </summary>
    private int LeagueSettlement(ResLmCommCfg cfg, CSLmSettlReq req, CSLmSettlResData data)
    {
        ulong roleGID = req == null || req.ullObId == 0 ? account.RoleGID : req.ullObId;
        GuestAccount role = server.Roles().Find(r => r.RoleGID == roleGID);
        if (role == null)
        {
            return protocolMacros.LM_ERROR_BATTLEID_NOT_MATCH;
        }
        lock (role)
        {
            LeagueEntry entry;
            if (!role.Leagues.TryGetValue(cfg.iLmId, out entry) || entry.LastResult == null
                || (req != null && req.iBattleId != 0 && req.iBattleId != entry.LastBattle))
            {
                return protocolMacros.LM_ERROR_BATTLEID_NOT_MATCH;
            }
            data.stTeamA = entry.LastResult;
        }
        return 0;
    }

    /// <summary>The league's ranking awards (ResLmGodAwardCfg) and grade awards (ResLmGradeAwardCfg).</summary>
    private static void LeagueAwards(ResLmCommCfg cfg, LmAwardCfg data)
    {
        foreach (ResLmGodAwardCfg award in GameServer.Table<ResLmGodAwardCfg>("ResLmGodAwardCfg").FindAll(x => x.iLmId == cfg.iLmId))
        {
            if (data.stLmGodAwardCfg.iAwardsCount >= data.stLmGodAwardCfg.astAwards.Length)
            {
                break;
            }
            LmGodAwardCfgItem item = data.stLmGodAwardCfg.astAwards[data.stLmGodAwardCfg.iAwardsCount++];
            item.iRankBegin = award.iRankBegin;
            item.iRankEnd = award.iRankEnd;
            item.iTitle = award.iTitle;
            item.iAwardsCount = LeagueRewards(award.iAwardCount, award.astAwards, item.astAwards);
        }
        foreach (ResLmGradeAwardCfg award in GameServer.Table<ResLmGradeAwardCfg>("ResLmGradeAwardCfg").FindAll(x => x.iLmId == cfg.iLmId))
        {
            if (data.stLmGradeAwardCfg.iAwardsCount >= data.stLmGradeAwardCfg.astAwards.Length)
            {
                break;
            }
            LmGradAwardCfgItem item = data.stLmGradeAwardCfg.astAwards[data.stLmGradeAwardCfg.iAwardsCount++];
            item.iGrade = award.iGrade;
            item.iTitle = award.iTitle;
            item.iAwardsCount = LeagueRewards(award.iAwardCount, award.astAwards, item.astAwards);
        }
    }

    private static int LeagueRewards(int count, ResAward[] from, LmReward[] to)
    {
        count = Math.Min(Math.Min(count, from.Length), to.Length);
        for (int i = 0; i < count; i++)
        {
            to[i].iID = from[i].iID;
            to[i].iRevID = from[i].iRevID;
            to[i].iNum = from[i].iNum;
        }
        return count;
    }

    private int LeagueTestInfo(ResLmCommCfg cfg, CSLmTestResData data)
    {
        lock (account)
        {
            LeagueEntry entry = LeagueOf(cfg);
            if (entry == null)
            {
                return protocolMacros.LM_ERROR_NO_APPAY;
            }
            data.iElo = entry.Elo;
            data.iMatchCount = entry.Matches;
        }
        return 0;
    }

    /// <summary>Every league the role signed up for, with its matches, wins, win score, grade and Elo.</summary>
    private void LeagueHistory(CSLmHistoryRsp data)
    {
        lock (account)
        {
            foreach (LeagueEntry entry in account.Leagues.Values)
            {
                if (data.iNum >= data.astLmList.Length)
                {
                    break;
                }
                CSRoleLmItem item = data.astLmList[data.iNum++];
                item.iLmId = entry.LmID;
                item.iMatchCount = entry.Matches;
                item.iWinMatchCount = entry.Wins;
                item.iWinScore = entry.WinScore;
                item.iGrade = entry.Grade;
                item.iElo = entry.Elo;
            }
        }
    }

    /// <summary>
    /// Looks for a league or bounty match: once the wait is over the role, if it still waits for
    /// this one and is signed in here, is placed on one side of a one-to-one match of the mode on
    /// the match server and told where to join, as a PVP match is found.
    /// </summary>
    private void StartModeMatch(int matchSubType)
    {
        int ticket = Interlocked.Increment(ref modeMatchTicket);
        Timer timer = new Timer(delegate(object state) { ModeMatchFound(matchSubType, ticket); }, null, MODE_MATCH_WAIT, Timeout.Infinite);
        Timer before = Interlocked.Exchange(ref modeMatch, timer);
        if (before != null)
        {
            before.Dispose();
        }
    }

    private void ModeMatchFound(int matchSubType, int ticket)
    {
        lock (account)
        {
            int waiting = matchSubType == (int)PVPMatchSubType.MATCH_SUB_TYPE_LM ? account.LeagueMatching : account.BountyMatching;
            if (ticket != modeMatchTicket || waiting == 0 || server.SessionOf(account.RoleGID) != this || server.Match.RoomOf(account.RoleGID) != null)
            {
                return;
            }
        }
        List<ulong> roles = new List<ulong>();
        roles.Add(account.RoleGID);
        FoundMatch(server.Match.Place(roles, (int)RoomType.RoomType_1V1, matchSubType, 0), roles);
    }

    /// <summary>Stops looking for a match of the mode, and takes the role out of such a match that has not started.</summary>
    private void StopModeMatch(int matchSubType)
    {
        Interlocked.Increment(ref modeMatchTicket);
        MatchRoom room = server.Match.RoomOf(account.RoleGID);
        if (room != null && !room.Started && room.MatchSubType == matchSubType)
        {
            server.Match.Leave(room, account.RoleGID);
        }
    }

    /// <summary>
    /// Settles the role's bounty match that the match server decided, once, for that battle (0:
    /// its last): the row's win or loss award and PK money are given, with today's plays of that
    /// bounty.
    /// </summary>
    private void HandleBetSoloSettle(CSBetSoloSettlReq req, uint seq)
    {
        CSBetSoloSettlRsp rsp = new CSBetSoloSettlRsp();
        lock (account)
        {
            BountySettle settle = account.BountyToSettle;
            ResBetSoloCfg cfg = settle == null ? null : GameServer.Table<ResBetSoloCfg>("ResBetSoloCfg").Find(x => x.iBetId == settle.BetID);
            if (settle == null || (req.iBattleId != 0 && req.iBattleId != settle.Battle))
            {
                rsp.iEno = protocolMacros.BETSOLO_ERROR_HAVE_NOT_SETTL_INFO;
            }
            else if (cfg == null)
            {
                rsp.iEno = protocolMacros.BETSOLO_ERROR_NO_CFG;
            }
            else
            {
                account.BountyToSettle = null;
                rsp.iAddResType = settle.Won ? cfg.iWinAwardType : cfg.iFailAwardType;
                rsp.iAddResNum = settle.Won ? cfg.iWinAwardNum : cfg.iFailAwardNum;
                rsp.iAddPVPMoney = settle.Won ? cfg.iWinPKMoney : cfg.iFailPKMoney;
                GiveBountyAward(rsp.iAddResType, rsp.iAddResNum);
                account.Pvp.iPVPMoney += rsp.iAddPVPMoney;
                rsp.stDetailItem.iBetId = cfg.iBetId;
                account.BountyTimes.TryGetValue(cfg.iBetId, out rsp.stDetailItem.iTodayTimes);
            }
        }
        server.Log("bounty settle of battle " + req.iBattleId + ": " + rsp.iEno);
        Send((ushort)MsgID.MSGID_BET_SOLO_SETTL_RSP, seq, rsp);
    }

    /// <summary>A bounty award: gold, diamonds (YSResType) or PVP money.</summary>
    private void GiveBountyAward(int type, int num)
    {
        if (num <= 0)
        {
            return;
        }
        if (type == (int)YSResType.YS_RES_TYPE_GOLD || type == (int)YSResType.YS_RES_TYPE_DIAMOND)
        {
            Give(type == (int)YSResType.YS_RES_TYPE_GOLD ? GameServer.GOLD_RESID : GameServer.DIAMOND_RESID, num);
        }
        else if (type == (int)YSResType.YS_RES_TYPE_PVP_FORCE)
        {
            account.Pvp.iPVPMoney += num;
        }
    }
}
