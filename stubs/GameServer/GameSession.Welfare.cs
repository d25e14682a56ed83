// Stands in for the game's server: the answers to the welfare of a role's login days (the week's login gift) and of returning players (their data and daily awards, the friends to invite back, the recall awards).
using System;
using System.Collections.Generic;
using System.Text;
using protocol;
using tdrStruct;

public partial class GameSession
{
    /// <summary>A friend invited back can be invited again one day later.</summary>
    private const uint INVITE_WAIT = 24 * 3600;

    private bool HandleWelfareRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_ROLE_TOTAL_LOGIN_REQ:
                HandleWeekGift(seq);
                return true;
            case MsgID.MSGID_SAVE_PLAYER_GET_SAVED_DATA_REQ:
                HandleSavedData(seq);
                return true;
            case MsgID.MSGID_SAVE_PLAYER_GET_PLAYER_LIST_REQ:
                HandleRecallList(seq);
                return true;
            case MsgID.MSGID_SAVE_PLAYER_SET_INVITE_TIME_REQ:
                HandleInviteBack(body.stSavePlayerSetInviteTimeReq.ullRoleId, seq);
                return true;
            case MsgID.MSGID_SAVE_PLAYER_GET_AWARD_REQ:
                HandleRecallAward(body.stSavePlayerGetAwardReq.iSuccessNum, seq);
                return true;
            case MsgID.MSGID_SAVE_PLAYER_GET_DAILY_AWARD_REQ:
                HandleReturnAward(body.stSavePlayerGetDailyAwardReq.iDay, seq);
                return true;
        }
        return false;
    }

    // ------------------------------------------------------------------ the week's login gift

    /// <summary>
    /// The week's login gifts, one a login day (iCon1, 1 to 7): items, gold or diamonds; from the
    /// seventh login day on, the seventh day's.
    /// </summary>
    private static RoleTotalLoginRewardInfo WeekGifts()
    {
        RoleTotalLoginRewardInfo week = new RoleTotalLoginRewardInfo();
        int[][] gifts =
        {
            new int[] { 0, 0, HORN_RESID, 3 },
            new int[] { 500, 0, 0, 0 },
            new int[] { 0, 0, 11001, 2 },
            new int[] { 0, 20, 0, 0 },
            new int[] { 1000, 0, 0, 0 },
            new int[] { 0, 0, 11101, 3 },
            new int[] { 0, 50, 0, 0 },
        };
        week.iArgListCount = gifts.Length;
        for (int i = 0; i < gifts.Length; i++)
        {
            ActivityArgInfo day = week.astArgList[i];
            day.iCon1 = i + 1;
            day.iMoney = gifts[i][0];
            day.iDiamond = gifts[i][1];
            if (gifts[i][2] != 0)
            {
                day.iItemListCount = 1;
                day.astItemList[0].iItemID = gifts[i][2];
                day.astItemList[0].iItemNum = gifts[i][3];
            }
        }
        return week;
    }

    /// <summary>
    /// The week's gifts; the gift of the role's login day is given with them, once a day (the
    /// login data tells the client whether it is taken).
    /// </summary>
    private void HandleWeekGift(uint seq)
    {
        CSRoleTotalLoginRes res = new CSRoleTotalLoginRes();
        res.stRoleTotalLoginRewardInfo = WeekGifts();
        lock (account)
        {
            if (account.WeekGiftDay != GameServer.Today() && account.LoginDays >= 1)
            {
                account.WeekGiftDay = GameServer.Today();
                ActivityArgInfo day = res.stRoleTotalLoginRewardInfo.astArgList[Math.Min(account.LoginDays, res.stRoleTotalLoginRewardInfo.iArgListCount) - 1];
                if (day.iMoney > 0)
                {
                    Give(GameServer.GOLD_RESID, day.iMoney);
                }
                if (day.iDiamond > 0)
                {
                    Give(GameServer.DIAMOND_RESID, day.iDiamond);
                }
                for (int i = 0; i < day.iItemListCount; i++)
                {
                    Give(day.astItemList[i].iItemID, day.astItemList[i].iItemNum);
                }
                server.Log("login day " + account.LoginDays + "'s gift given to role " + account.RoleGID);
            }
        }
        Send((ushort)MsgID.MSGID_ROLE_TOTAL_LOGIN_RSP, seq, res);
    }

    // ------------------------------------------------------------------ returning players

    /// <summary>
    /// A role that came back (its last sign-in AWAY_DAYS back or more) and whose return lasts:
    /// when it came back, its login days before (its contribution) and since, and the daily
    /// awards of its contribution with those taken. Any other role gets none of these.
    /// </summary>
    private void HandleSavedData(uint seq)
    {
        CSSavePlayerGetSavedDataRsp res = new CSSavePlayerGetSavedDataRsp();
        lock (account)
        {
            if (account.IsBack())
            {
                res.dwBackTime = account.BackTime;
                res.iContributionValue = account.BackContribution;
                res.iLoginDays = account.BackLoginDays;
                foreach (ResSavePlayerDailyAwardCfg cfg in ReturnAwards(account.BackContribution))
                {
                    if (res.iDailyAwardReceiveInfoNum == res.astSavePlayerDailyAwardReceiveInfo.Length)
                    {
                        break;
                    }
                    SavePlayerDailyAwardReceiveInfo info = res.astSavePlayerDailyAwardReceiveInfo[res.iDailyAwardReceiveInfoNum++];
                    info.chDay = (sbyte)cfg.iDays;
                    info.chIsReceive = (sbyte)(account.BackAwardsTaken.Contains(cfg.iDays) ? 1 : 0);
                    info.szDesc = Encoding.UTF8.GetBytes(cfg.szDesc ?? string.Empty);
                    info.iAwardCount = Math.Min(cfg.iAwardCount, info.astAwards.Length);
                    for (int i = 0; i < info.iAwardCount; i++)
                    {
                        info.astAwards[i].iItemId = cfg.astAwards[i].iID;
                        info.astAwards[i].iRevId = cfg.astAwards[i].iRevID;
                        info.astAwards[i].iItemNum = cfg.astAwards[i].iNum;
                    }
                }
            }
        }
        Send((ushort)MsgID.MSGID_SAVE_PLAYER_GET_SAVED_DATA_RSP, seq, res);
    }

    /// <summary>The daily awards of a contribution (ResSavePlayerDailyAwardCfg, its range's lower bound in, upper out).</summary>
    private static List<ResSavePlayerDailyAwardCfg> ReturnAwards(int contribution)
    {
        return GameServer.Table<ResSavePlayerDailyAwardCfg>("ResSavePlayerDailyAwardCfg").FindAll(
            c => c.iContributionValueFrom <= contribution && c.iContributionValueTo > contribution);
    }

    /// <summary>
    /// A returning day's award, once: refused for a role whose return is over, a day it has not
    /// reached or that its contribution has no award for, and a day taken.
    /// </summary>
    private void HandleReturnAward(int day, uint seq)
    {
        CSSavePlayerGetDailyAwardRsp res = new CSSavePlayerGetDailyAwardRsp();
        res.iDay = day;
        lock (account)
        {
            ResSavePlayerDailyAwardCfg cfg = account.IsBack() ? ReturnAwards(account.BackContribution).Find(c => c.iDays == day) : null;
            if (!account.IsBack())
            {
                res.iEno = protocolMacros.SAVE_PLAYER_ACTIVITY_NOT_ACTIVE;
            }
            else if (cfg == null || day > account.BackLoginDays)
            {
                res.iEno = protocolMacros.SAVE_PLAYER_INVALID_PARAMETER;
            }
            else if (account.BackAwardsTaken.Contains(day))
            {
                res.iEno = protocolMacros.SAVE_PLAYER_HAVE_RECEIVED;
            }
            else
            {
                account.BackAwardsTaken.Add(day);
                GiveAwards(cfg.astAwards, cfg.iAwardCount);
            }
        }
        Send((ushort)MsgID.MSGID_SAVE_PLAYER_GET_DAILY_AWARD_RSP, seq, res);
    }

    // ------------------------------------------------------------------ inviting friends back

    /// <summary>
    /// The role's friends away long enough to be invited back, with when each can be invited
    /// again; the friends it invited who came back since; and the recall awards with those taken.
    /// </summary>
    private void HandleRecallList(uint seq)
    {
        CSSavePlayerGetPlayerListRsp res = new CSSavePlayerGetPlayerListRsp();
        DateTime today = GameServer.Today();
        Dictionary<ulong, uint> invites;
        lock (account)
        {
            invites = new Dictionary<ulong, uint>(account.Invites);
        }
        foreach (GuestAccount friend in FriendAccounts(FriendIDs(account)))
        {
            uint invited;
            invites.TryGetValue(friend.RoleGID, out invited);
            lock (friend)
            {
                if (friend.IsAway(today) && res.iSavePlayerInfoNum < res.astSavePlayerInfo.Length)
                {
                    SavePlayerInfo info = res.astSavePlayerInfo[res.iSavePlayerInfoNum++];
                    info.ullRoleId = friend.RoleGID;
                    info.dwNextInviteTime = invited == 0 ? 0 : invited + INVITE_WAIT;
                }
            }
        }
        res.iSavePlayerSuccessNum = Recalled(invites);
        lock (account)
        {
            foreach (ResSavePlayerAwardCfg cfg in GameServer.Table<ResSavePlayerAwardCfg>("ResSavePlayerAwardCfg"))
            {
                if (res.iSavePlayerGiftReceiveInfoNum == res.astSavePlayerGiftReceiveInfo.Length)
                {
                    break;
                }
                SavePlayerGiftReceiveInfo gift = res.astSavePlayerGiftReceiveInfo[res.iSavePlayerGiftReceiveInfoNum++];
                gift.iSuccessNum = cfg.iSuccessNum;
                gift.chIsReceive = (sbyte)(account.RecallAwardsTaken.Contains(cfg.iSuccessNum) ? 1 : 0);
                gift.iAwardCount = Math.Min(cfg.iAwardCount, gift.astAwards.Length);
                for (int i = 0; i < gift.iAwardCount; i++)
                {
                    gift.astAwards[i].iItemId = cfg.astAwards[i].iID;
                    gift.astAwards[i].iRevId = cfg.astAwards[i].iRevID;
                    gift.astAwards[i].iItemNum = cfg.astAwards[i].iNum;
                }
            }
        }
        Send((ushort)MsgID.MSGID_SAVE_PLAYER_GET_PLAYER_LIST_RSP, seq, res);
    }

    /// <summary>How many of the roles invited came back after their invite.</summary>
    private int Recalled(Dictionary<ulong, uint> invites)
    {
        int recalled = 0;
        foreach (KeyValuePair<ulong, uint> invite in invites)
        {
            GuestAccount one = server.AccountOfRole(invite.Key);
            if (one != null)
            {
                lock (one)
                {
                    recalled += one.BackTime >= invite.Value ? 1 : 0;
                }
            }
        }
        return recalled;
    }

    /// <summary>
    /// Invites a friend back: only a friend away long enough, and once within the wait
    /// (SAVE_PLAYER_MAX_INVITE_ONE_DAY).
    /// </summary>
    private void HandleInviteBack(ulong roleID, uint seq)
    {
        CSSavePlayerSetInviteTimeRsp res = new CSSavePlayerSetInviteTimeRsp();
        GuestAccount friend = FriendIDs(account).Contains(roleID) ? server.AccountOfRole(roleID) : null;
        bool away = false;
        if (friend != null)
        {
            lock (friend)
            {
                away = friend.IsAway(GameServer.Today());
            }
        }
        lock (account)
        {
            uint invited;
            account.Invites.TryGetValue(roleID, out invited);
            if (!away)
            {
                res.iEno = protocolMacros.SAVE_PLAYER_INVALID_PARAMETER;
            }
            else if (invited != 0 && GameServer.Now() < invited + INVITE_WAIT)
            {
                res.iEno = protocolMacros.SAVE_PLAYER_MAX_INVITE_ONE_DAY;
            }
            else
            {
                account.Invites[roleID] = GameServer.Now();
            }
        }
        Send((ushort)MsgID.MSGID_SAVE_PLAYER_SET_INVITE_TIME_RSP, seq, res);
    }

    /// <summary>
    /// A recall award (ResSavePlayerAwardCfg), once, for as many friends recalled as it asks.
    /// </summary>
    private void HandleRecallAward(int successNum, uint seq)
    {
        CSSavePlayerGetAwardRsp res = new CSSavePlayerGetAwardRsp();
        res.iSuccessNum = successNum;
        ResSavePlayerAwardCfg cfg = GameServer.Table<ResSavePlayerAwardCfg>("ResSavePlayerAwardCfg").Find(c => c.iSuccessNum == successNum);
        Dictionary<ulong, uint> invites;
        lock (account)
        {
            invites = new Dictionary<ulong, uint>(account.Invites);
        }
        int recalled = Recalled(invites);
        lock (account)
        {
            if (cfg == null || successNum < 1 || recalled < successNum)
            {
                res.iEno = protocolMacros.SAVE_PLAYER_INVALID_PARAMETER;
            }
            else if (account.RecallAwardsTaken.Contains(successNum))
            {
                res.iEno = protocolMacros.SAVE_PLAYER_HAVE_RECEIVED;
            }
            else
            {
                account.RecallAwardsTaken.Add(successNum);
                GiveAwards(cfg.astAwards, cfg.iAwardCount);
            }
        }
        Send((ushort)MsgID.MSGID_SAVE_PLAYER_GET_AWARD_RSP, seq, res);
    }
}
