// Stands in for the game's server: the answers to the tournament (MSGID_MTT_OP_REQ: the round list, sign-up, sign-out, a round's start, its result and the history), worked out from ResMttRoundConfig's records, the request and the role's account.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using protocol;
using tdrStruct;

public partial class GameSession
{
    /// <summary>
    /// A round of the tournament: one of ResMttRoundConfig's records on one server day. A record
    /// gives a round each day, its times counted in seconds from that day's midnight (UTC+8, as
    /// the bounty's are) and going past the day where the round runs into the next.
    /// </summary>
    private class MttRound
    {
        public ResMttRoundConfig Cfg;
        public ulong ID;
        public int SignupStart, SignupEnd, Start, End, Settle;
    }

    /// <summary>A round's id is its record's loop id times this, plus its server day.</summary>
    private const ulong MTT_ROUND_DAYS = 100000;
    /// <summary>A settled round's state for a role signed up to it: its result not yet taken, or taken (the client's MttRoundState).</summary>
    private const int MTT_ROUND_RESULT = 5;
    private const int MTT_ROUND_TAKEN_AWARD = 6;
    /// <summary>How long a settled round stays in its players' list, in seconds.</summary>
    private const int MTT_RESULT_KEPT = 7 * 86400;

    private static MttRound Round(ResMttRoundConfig cfg, long day)
    {
        MttRound round = new MttRound();
        round.Cfg = cfg;
        round.ID = (ulong)cfg.iLoopID * MTT_ROUND_DAYS + (ulong)day;
        int midnight = (int)(day * 86400 - 28800);
        round.SignupStart = midnight + (int)cfg.tSignupStartTime;
        round.SignupEnd = midnight + (int)cfg.tSignupEndTime;
        round.Start = midnight + (int)cfg.tRoundStartTime;
        round.End = midnight + (int)cfg.tRoundEndTime;
        round.Settle = midnight + (int)cfg.tRoundSettleTime;
        return round;
    }

    private static MttRound RoundOf(ulong id)
    {
        ResMttRoundConfig cfg = GameServer.Table<ResMttRoundConfig>("ResMttRoundConfig").Find(x => (ulong)x.iLoopID == id / MTT_ROUND_DAYS);
        return cfg == null ? null : Round(cfg, (long)(id % MTT_ROUND_DAYS));
    }

    /// <summary>
    /// The rounds under way at a time: their sign-up has begun and they are not yet settled.
    /// </summary>
    private static List<MttRound> OpenRounds(int now)
    {
        List<MttRound> rounds = new List<MttRound>();
        long today = (now + 28800) / 86400;
        foreach (ResMttRoundConfig cfg in GameServer.Table<ResMttRoundConfig>("ResMttRoundConfig"))
        {
            for (long day = today - cfg.tRoundSettleTime / 86400; day <= today; day++)
            {
                MttRound round = Round(cfg, day);
                if (round.SignupStart <= now && now < round.Settle)
                {
                    rounds.Add(round);
                }
            }
        }
        return rounds;
    }

    /// <summary>The roles signed up to a round (read before the account is locked, as it reads every role).</summary>
    private List<GuestAccount> Signed(ulong roundID)
    {
        List<GuestAccount> signed = new List<GuestAccount>();
        foreach (GuestAccount role in server.Roles())
        {
            lock (role)
            {
                if (role.MttSignups.Contains(roundID))
                {
                    signed.Add(role);
                }
            }
        }
        return signed;
    }

    /// <summary>
    /// A round as the role sees it (the caller holds the account's lock): signed up or not, and
    /// whether it has started the round.
    /// </summary>
    private void WriteRound(MttRound round, int signedNum, CSMttRoundInfo info)
    {
        ResMttRoundConfig cfg = round.Cfg;
        info.ullRoundID = round.ID;
        info.iRoundType = cfg.iRoundType;
        info.chRoundState = (sbyte)(!account.MttSignups.Contains(round.ID) ? 0 : GameServer.Now() < round.Settle ? 1
            : account.MttAwarded.Contains(round.ID) ? MTT_ROUND_TAKEN_AWARD : MTT_ROUND_RESULT);
        info.szRoundName = Encoding.UTF8.GetBytes(cfg.szRoundName);
        info.iSignupStartTime = round.SignupStart;
        info.iSignupEndTime = round.SignupEnd;
        info.iRoundStartTime = round.Start;
        info.iRoundEndTime = round.End;
        info.iRoundSettleTime = round.Settle;
        info.iSignupCostType = cfg.iSignupCostType;
        info.iSignupCostValue = cfg.iSignupCostValue;
        info.iSignoutRetValue = cfg.iSignoutRetValue;
        info.iSignupNum = signedNum;
        info.iDivideNum = cfg.iDivideNum;
        info.iMinSignupNum = cfg.iMinSignupNum;
        info.iMaxSignupNum = cfg.iMaxSignupNum;
        info.iAwardNum = Math.Min(cfg.iAwardPlayerNum, cfg.astMttAwardList.Length);
        for (int i = 0; i < info.iAwardNum; i++)
        {
            info.astMttAwardList[i].iDiamondNum = cfg.astMttAwardList[i].iDiamondNum;
            info.astMttAwardList[i].iMoneyNum = cfg.astMttAwardList[i].iMoneyNum;
            info.astMttAwardList[i].iChlgCoinNum = cfg.astMttAwardList[i].iChlgCoinNum;
        }
        info.chHasStarted = (sbyte)(account.MttStarted.Contains(round.ID) ? 1 : 0);
    }

    /// <summary>The fee's resource: gold or diamonds, as the record's cost type gives.</summary>
    private static int MttFeeResID(ResMttRoundConfig cfg)
    {
        return cfg.iSignupCostType == (int)YSResType.YS_RES_TYPE_GOLD ? GameServer.GOLD_RESID : GameServer.DIAMOND_RESID;
    }

    private bool HandleTournamentRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        if ((MsgID)msgID != MsgID.MSGID_MTT_OP_REQ)
        {
            return false;
        }
        CSMttGameReq req = body.stMttGameReq;
        CSMttGameRsp rsp = new CSMttGameRsp();
        rsp.chOperation = req.chOperation;
        rsp.stMttDataRes.select(req.chOperation);
        int now = (int)GameServer.Now();
        switch ((MttOpType)req.chOperation)
        {
            case MttOpType.STAGE_GET_LIST:
                rsp.iEno = MttList(req.stMttDataReq.stMttGetListReq.ullRoundID, now, rsp.stMttDataRes.stMttGetListRsp);
                break;
            case MttOpType.STAGE_SIGNUP:
                rsp.stMttDataRes.stMttSignupRsp.ullRoundID = req.stMttDataReq.stMttSignupReq.ullRoundID;
                rsp.iEno = MttSignup(req.stMttDataReq.stMttSignupReq.ullRoundID, now);
                break;
            case MttOpType.STAGE_SIGNOUT:
                rsp.stMttDataRes.stMttSignoutRsp.ullRoundID = req.stMttDataReq.stMttSignoutReq.ullRoundID;
                rsp.iEno = MttSignout(req.stMttDataReq.stMttSignoutReq.ullRoundID, now);
                break;
            case MttOpType.STAGE_START:
                rsp.iEno = MttStart(req.stMttDataReq.stMttStartReq, now, rsp.stMttDataRes.stMttStartRsp);
                break;
            case MttOpType.STAGE_RESULT:
                rsp.iEno = MttResult(req.stMttDataReq.stMttResultReq.ullRoundID, now, rsp.stMttDataRes.stMttResultRsp);
                break;
            case MttOpType.STAGE_GET_HISTORY:
                MttGetHistory(req.stMttDataReq.stMttGetHistoryReq.iCount, now, rsp.stMttDataRes.stMttGetHistoryRsp);
                break;
            default:
                return false;
        }
        server.Log("tournament op " + (MttOpType)req.chOperation + ": " + rsp.iEno);
        Send((ushort)MsgID.MSGID_MTT_OP_RSP, seq, rsp);
        return true;
    }

    /// <summary>
    /// The rounds under way (round id 0), or the one round asked for, with the server's time.
    /// </summary>
    private int MttList(ulong roundID, int now, CSMttGetListRsp list)
    {
        list.iServerTime = now;
        List<MttRound> rounds = OpenRounds(now);
        lock (account)
        {
            foreach (ulong id in account.MttSignups)
            {
                MttRound round = RoundOf(id);
                if (round != null && round.Settle <= now && now < round.Settle + MTT_RESULT_KEPT)
                {
                    rounds.Add(round);
                }
            }
        }
        if (roundID != 0)
        {
            rounds = rounds.FindAll(x => x.ID == roundID);
            if (rounds.Count == 0)
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_NOEXIST;
            }
        }
        List<int> signedNums = new List<int>();
        foreach (MttRound round in rounds)
        {
            signedNums.Add(Signed(round.ID).Count);
        }
        lock (account)
        {
            for (int i = 0; i < rounds.Count && list.iRoundCnt < list.astMttRoundList.Length; i++)
            {
                WriteRound(rounds[i], signedNums[i], list.astMttRoundList[list.iRoundCnt++]);
            }
        }
        return 0;
    }

    /// <summary>
    /// Signs the role up to a round in its sign-up time, once, while the round has places left
    /// and the role can pay the fee, which is taken.
    /// </summary>
    private int MttSignup(ulong roundID, int now)
    {
        MttRound round = RoundOf(roundID);
        int signedNum = Signed(roundID).Count;
        lock (account)
        {
            if (round == null || now >= round.Settle)
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_NOEXIST;
            }
            if (now < round.SignupStart)
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_NOOPEND;
            }
            if (now >= round.SignupEnd)
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_ENDSIGNUP;
            }
            if (account.MttSignups.Contains(roundID))
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_RESIGNUP;
            }
            if (round.Cfg.iMaxSignupNum > 0 && signedNum >= round.Cfg.iMaxSignupNum)
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_SIGNFULL;
            }
            int fee = round.Cfg.iSignupCostValue;
            if (MttFeeResID(round.Cfg) == GameServer.GOLD_RESID ? account.Gold < fee : account.Diamond < fee)
            {
                return MttFeeResID(round.Cfg) == GameServer.GOLD_RESID ? protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GOLD : protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GEM;
            }
            if (fee > 0)
            {
                Give(MttFeeResID(round.Cfg), -fee);
            }
            account.MttSignups.Add(roundID);
        }
        return 0;
    }

    /// <summary>
    /// Takes the role out of a round it signed up to, before its sign-up ends; the record's
    /// sign-out return is given back (the rest of the fee is kept).
    /// </summary>
    private int MttSignout(ulong roundID, int now)
    {
        MttRound round = RoundOf(roundID);
        lock (account)
        {
            if (round == null)
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_NOEXIST;
            }
            if (!account.MttSignups.Contains(roundID))
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_NOSIGNUP;
            }
            if (now >= round.SignupEnd)
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_ENDSIGNUP;
            }
            account.MttSignups.Remove(roundID);
            if (round.Cfg.iSignoutRetValue > 0)
            {
                Give(MttFeeResID(round.Cfg), round.Cfg.iSignoutRetValue);
            }
        }
        return 0;
    }

    /// <summary>
    /// Starts a round the role signed up to, once it has begun and until it ends, as a challenge
    /// run starts: with the role's own play list and the vigor a run costs, on the challenge's
    /// first level. The answer names the round's players.
    /// </summary>
    private int MttStart(CSMttStartReq req, int now, CSMttStartRsp rsp)
    {
        MttRound round = RoundOf(req.ullRoundID);
        rsp.ullRoundID = req.ullRoundID;
        List<GuestAccount> players = Signed(req.ullRoundID);
        lock (account)
        {
            if (round == null)
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_NOEXIST;
            }
            if (!account.MttSignups.Contains(round.ID))
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_NOSIGNUP;
            }
            if (now < round.Start)
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_NOSTART;
            }
            if (now >= round.End)
            {
                return (int)MttGameErrCode.MTTGAME_MTTROUND_ALREADYEND;
            }
            List<int> levels = ChlgLevels();
            if (levels.Count == 0)
            {
                return (int)PveErrorReasonDef.PVE_ERR_CHLG_LEVEL_CFG_NOTEXIST;
            }
            if (req.iPlayListCount < 1 || !IsOwnPlayList(req.astPlayList[0]))
            {
                return (int)PveErrorReasonDef.PVE_ERR_PLAYERLIST;
            }
            if (!SpendVigor(GlobalCfg(GLOBAL_CHLG_VIGOR)))
            {
                return (int)PveErrorReasonDef.PVE_ERR_VIGOR_NO_ENOUGH;
            }
            BeginBattle(levels[0]);
            account.MttStarted.Add(round.ID);
            account.ChlgMttPending = round.ID;
            rsp.chRoundType = (sbyte)round.Cfg.iRoundType;
            rsp.chCostType = (sbyte)round.Cfg.iSignupCostType;
        }
        foreach (GuestAccount player in players)
        {
            if (rsp.iItemCnt >= rsp.astStartInfoList.Length)
            {
                break;
            }
            MttStartInfo info = rsp.astStartInfoList[rsp.iItemCnt++];
            lock (player)
            {
                info.ullRoleID = player.RoleGID;
                info.iLevel = player.MainRole == null ? 0 : player.MainRole.iLevel;
                info.szPlayerName = Encoding.UTF8.GetBytes(player.RoleName);
            }
        }
        return 0;
    }

    /// <summary>
    /// The settled rounds the role signed up to, the latest first, as many as asked (the answer's
    /// room when 0), each with the role's rank, score and award in it.
    /// </summary>
    private void MttGetHistory(int count, int now, CSMttGetHistoryRsp history)
    {
        int max = count > 0 ? Math.Min(count, history.astHistories.Length) : history.astHistories.Length;
        List<MttRound> settled = new List<MttRound>();
        lock (account)
        {
            foreach (ulong id in account.MttSignups)
            {
                MttRound round = RoundOf(id);
                if (round != null && round.Settle <= now)
                {
                    settled.Add(round);
                }
            }
        }
        settled.Sort(delegate(MttRound a, MttRound b) { return b.Settle.CompareTo(a.Settle); });
        for (int i = 0; i < settled.Count && history.iHistoryNum < max; i++)
        {
            MttRound round = settled[i];
            MttHistory entry = history.astHistories[history.iHistoryNum++];
            entry.ullRoundID = round.ID;
            entry.iType = round.Cfg.iRoundType;
            entry.szMatchName = Encoding.UTF8.GetBytes(round.Cfg.szRoundName);
            entry.dwTime = (uint)round.Settle;
            MttResultItem mine = MttRanking(round, now).Find(x => x.ullRoleID == account.RoleGID);
            if (mine != null)
            {
                entry.iRank = mine.iRankResult;
                entry.iScore = mine.iMttScore;
                entry.stAward = mine.stAwardInfo;
            }
        }
    }

    /// <summary>
    /// Keeps a run's total as the role's score in the round it counts for, when higher than the
    /// score it has and before the round is settled (the caller holds the account's lock).
    /// </summary>
    private void MttScore(ulong roundID, int score)
    {
        MttRound round = RoundOf(roundID);
        int best;
        if (round != null && GameServer.Now() < round.Settle && (!account.MttScores.TryGetValue(roundID, out best) || score > best))
        {
            account.MttScores[roundID] = score;
        }
    }

    /// <summary>
    /// A round's players, ranked: those with a score by their score (the higher first), ranked from
    /// 1, each finished (or with a result once the round is settled, and then the award its rank
    /// wins); then those who started and have no score yet (playing), then those who only signed
    /// up, with no rank.
    /// </summary>
    private List<MttResultItem> MttRanking(MttRound round, int now)
    {
        List<MttResultItem> ranked = new List<MttResultItem>(), unranked = new List<MttResultItem>();
        foreach (GuestAccount player in Signed(round.ID))
        {
            MttResultItem item = new MttResultItem();
            int score;
            lock (player)
            {
                item.ullRoleID = player.RoleGID;
                item.iLevel = player.MainRole == null ? 0 : player.MainRole.iLevel;
                item.szPlayerName = Encoding.UTF8.GetBytes(player.RoleName ?? "");
                if (player.MttScores.TryGetValue(round.ID, out score))
                {
                    item.iMttScore = score;
                    item.iMttState = (int)(now < round.Settle ? MttRoundStateDef.MttROUND_STATE_FINISH : MttRoundStateDef.MttROUND_STATE_RESULT);
                    ranked.Add(item);
                    continue;
                }
                item.iMttState = (int)(player.MttStarted.Contains(round.ID) ? MttRoundStateDef.MttROUND_STATE_PLYAING : MttRoundStateDef.MttROUND_STATE_SIGNUP);
                unranked.Add(item);
            }
        }
        ranked.Sort(delegate(MttResultItem a, MttResultItem b) { return a.iMttScore != b.iMttScore ? b.iMttScore.CompareTo(a.iMttScore) : a.ullRoleID.CompareTo(b.ullRoleID); });
        for (int i = 0; i < ranked.Count; i++)
        {
            ranked[i].iRankResult = i + 1;
            if (now >= round.Settle && i < Math.Min(round.Cfg.iAwardPlayerNum, round.Cfg.astMttAwardList.Length))
            {
                ranked[i].stAwardInfo.iDiamondNum = round.Cfg.astMttAwardList[i].iDiamondNum;
                ranked[i].stAwardInfo.iMoneyNum = round.Cfg.astMttAwardList[i].iMoneyNum;
                ranked[i].stAwardInfo.iChlgCoinNum = round.Cfg.astMttAwardList[i].iChlgCoinNum;
            }
        }
        ranked.AddRange(unranked);
        return ranked;
    }

    /// <summary>
    /// A round's result: its players ranked. Once the round is settled, the award the role's rank
    /// wins is given, the first time it sees the result.
    /// </summary>
    private int MttResult(ulong roundID, int now, CSMttResultRsp result)
    {
        MttRound round = RoundOf(roundID);
        result.ullRoundID = roundID;
        if (round == null)
        {
            return (int)MttGameErrCode.MTTGAME_MTTROUND_NOEXIST;
        }
        List<MttResultItem> ranking = MttRanking(round, now);
        for (int i = 0; i < ranking.Count && result.iItemCnt < result.astResultItemList.Length; i++)
        {
            result.astResultItemList[result.iItemCnt++] = ranking[i];
        }
        MttResultItem mine = ranking.Find(x => x.ullRoleID == account.RoleGID);
        lock (account)
        {
            if (mine != null && now >= round.Settle && account.MttAwarded.Add(roundID))
            {
                if (mine.stAwardInfo.iDiamondNum > 0)
                {
                    Give(GameServer.DIAMOND_RESID, mine.stAwardInfo.iDiamondNum);
                }
                if (mine.stAwardInfo.iMoneyNum > 0)
                {
                    Give(GameServer.GOLD_RESID, mine.stAwardInfo.iMoneyNum);
                }
                GiveChlgMoney(mine.stAwardInfo.iChlgCoinNum);
            }
        }
        return 0;
    }

    /// <summary>How often the role's reminders are looked at, in milliseconds.</summary>
    private const int MTT_REMIND_PERIOD = 10000;
    private Timer mttReminders;

    /// <summary>
    /// Starts looking at the signed-in role's reminders; a new login's timer replaces the last.
    /// </summary>
    private void StartMttReminders()
    {
        StopMttReminders();
        mttReminders = new Timer(delegate(object state) { SendMttReminders(); }, null, MTT_REMIND_PERIOD, MTT_REMIND_PERIOD);
    }

    private void StopMttReminders()
    {
        Timer timer = mttReminders;
        mttReminders = null;
        if (timer != null)
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// The reminders (MSGID_MTT_OP_NOTIFY) of the rounds the role signed up to, each once: five and
    /// one minutes before the sign-up ends, within the windows the client shows them in (245 to 305
    /// and 65 to 125 seconds before), and when the round has begun, until it ends.
    /// </summary>
    private void SendMttReminders()
    {
        int now = (int)GameServer.Now();
        List<KeyValuePair<MttRound, MttRemindReason>> due = new List<KeyValuePair<MttRound, MttRemindReason>>();
        lock (account)
        {
            foreach (ulong id in account.MttSignups)
            {
                MttRound round = RoundOf(id);
                if (round == null)
                {
                    continue;
                }
                int left = round.SignupEnd - now, bit = 0;
                if (round.Start <= now && now < round.End)
                {
                    bit = 4;
                }
                else if (left >= 65 && left <= 125)
                {
                    bit = 2;
                }
                else if (left >= 245 && left <= 305)
                {
                    bit = 1;
                }
                int sent;
                account.MttReminded.TryGetValue(id, out sent);
                if (bit != 0 && (sent & bit) == 0)
                {
                    account.MttReminded[id] = sent | bit;
                    due.Add(new KeyValuePair<MttRound, MttRemindReason>(round, bit == 4 ? MttRemindReason.STAGE_ROUND_START_REMIND : MttRemindReason.STAGE_SIGNUP_END_REMIND));
                }
            }
        }
        try
        {
            foreach (KeyValuePair<MttRound, MttRemindReason> remind in due)
            {
                CSMttGameNotify notify = new CSMttGameNotify();
                notify.chOperation = (sbyte)MttOpType.MttOpType_RemindNtf;
                CSMttRemindNtf ntf = (CSMttRemindNtf)notify.stMttDataNotify.select(notify.chOperation);
                ntf.iReason = (int)remind.Value;
                ntf.iServerTime = now;
                int signedNum = Signed(remind.Key.ID).Count;
                lock (account)
                {
                    WriteRound(remind.Key, signedNum, ntf.stMttRoundInfo);
                }
                Send((ushort)MsgID.MSGID_MTT_OP_NOTIFY, 0, notify);
            }
        }
        catch (Exception e)
        {
            server.Log("tournament reminder not sent: " + e.Message);
        }
    }
}
