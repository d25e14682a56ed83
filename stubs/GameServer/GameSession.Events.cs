// Stands in for the game's server: the answers to the festival's battles and chests, the welfare activities' states, the lock code, nearby players and their shakes, and accepting a gift invitation and claiming its tier gifts.
using System;
using System.Collections.Generic;
using System.Text;
using protocol;
using tdrStruct;

public partial class GameSession
{
    private bool HandleEventsRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_REQ:
                HandleFestivalStart(body.stFActivityChlgReq, seq);
                return true;
            case MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_END_REQ:
                HandleFestivalEnd(body.stFActivityChlgEndReq, seq);
                return true;
            case MsgID.MSGID_FESTIVAL_ACTIVITY_CHESTON_REQ:
                HandleChestOpen(body.stFActivityChestOnReq, seq);
                return true;
            case MsgID.MSGID_UD_ACTIVITY_REQ:
                HandleActivityState(body.stActivityUDReq.iID, seq);
                return true;
            case MsgID.MSGID_SET_PASSWD_REQ:
            case MsgID.MSGID_MODIFY_PASSWD_REQ:
            case MsgID.MSGID_CANCEL_PASSWD_REQ:
            case MsgID.MSGID_STOP_CANCEL_PASSWD_REQ:
                HandleLockCode((MsgID)msgID, body, seq);
                return true;
            case MsgID.MSGID_SHAKE_DAILYTIMES_REQ:
                CSLbsDailyTimesRes times = new CSLbsDailyTimesRes();
                times.chTotalTimes = protocolMacros.LBS_SHAKE_USEDTIMES_NUM;
                lock (account)
                {
                    times.chUsedTimes = (sbyte)account.ShakesOfToday();
                }
                Send((ushort)MsgID.MSGID_SHAKE_DAILYTIMES_RSP, seq, times);
                return true;
            case MsgID.MSGID_LBS_REQ:
                HandleLbs(body.stLbsReq, seq);
                return true;
            case MsgID.MSGID_GIFT_INVITATION_REQ:
                return HandleGiftInvitationOp(body.stGiftInvitationReq, seq);
        }
        return false;
    }

    /// <summary>The items and counts the loot packages drop: each entry of a package by its chance.</summary>
    private static List<int[]> Drops(params int[] packages)
    {
        List<int[]> drops = new List<int[]>();
        foreach (int package in packages)
        {
            foreach (ResLootEntry loot in GameServer.Table<ResLootEntry>("ResLootEntry").FindAll(x => x.iLootId == package && package != 0))
            {
                if (random.Next(protocolMacros.DENOMINATOR_10000) < loot.dwChance)
                {
                    drops.Add(new int[] { loot.iItemId, random.Next(loot.iMin, Math.Max(loot.iMin, loot.iMax) + 1) });
                }
            }
        }
        return drops;
    }

    // ------------------------------------------------------------------ the festival's battles

    /// <summary>The festival's battle of that id, or null.</summary>
    private static FestivalIndexCfg FestivalBattle(CSFestivalActivityCfgRsp festival, int battleID)
    {
        for (int i = 0; i < festival.iFActivityCount; i++)
        {
            if (festival.astFActivityInfo[i].iFActivityId == battleID)
            {
                return festival.astFActivityInfo[i];
            }
        }
        return null;
    }

    /// <summary>The festival's config with the tries the role used today of each battle.</summary>
    private CSFestivalActivityCfgRsp WithFestivalTries(CSFestivalActivityCfgRsp festival)
    {
        lock (account)
        {
            for (int i = 0; i < festival.iFActivityCount; i++)
            {
                festival.astFActivityInfo[i].iCurrChlgTimes = account.FestivalTriesToday(festival.astFActivityInfo[i].iFActivityId);
            }
        }
        return festival;
    }

    /// <summary>
    /// A festival battle's level starts when it is one of the battle's section, the role has the
    /// battle's level, plays its own play list, has a try left today and the level's vigor: the try
    /// is counted and the battle kept until its end; the answer says the tries left.
    /// </summary>
    private void HandleFestivalStart(CSFestivalStartChlgReq req, uint seq)
    {
        CSFestivalStartChlgRsp rsp = new CSFestivalStartChlgRsp();
        CSFestivalActivityCfgRsp festival = GameServer.FestivalConfig(DateTime.UtcNow);
        FestivalIndexCfg battle = FestivalBattle(festival, req.iFActivityId);
        ResSubLevelDesc level = SubLevel(req.iSubLevelId);
        rsp.iFActivityId = req.iFActivityId;
        lock (account)
        {
            int tries = account.FestivalTriesToday(req.iFActivityId);
            if (battle == null)
            {
                rsp.iErrNo = (int)PveErrorReasonDef.PVE_ERR_FESTIVAL_CFG_NOT_EXIST;
            }
            else if (level == null || level.iLevelID != battle.iSectionId)
            {
                rsp.iErrNo = (int)PveErrorReasonDef.PVE_ERR_LEVEL_CFG;
            }
            else if ((account.MainRole == null ? 0 : account.MainRole.iLevel) < battle.iRoleLevel)
            {
                rsp.iErrNo = (int)PveErrorReasonDef.PVE_ERR_LOCKED_PLAYER_LEVEL;
            }
            else if (req.iPlayListCount < 1 || !IsOwnPlayList(req.astPlayList[0]))
            {
                rsp.iErrNo = (int)PveErrorReasonDef.PVE_ERR_PLAYERLIST;
            }
            else if (tries >= battle.iChlgMaxTimes)
            {
                rsp.iErrNo = (int)PveErrorReasonDef.PVE_ERR_FESTIVAL_NOT_CHANCE;
            }
            else if (!SpendVigor(level.iCost))
            {
                rsp.iErrNo = (int)PveErrorReasonDef.PVE_ERR_VIGOR_NO_ENOUGH;
            }
            else
            {
                account.FestivalTries[battle.iFActivityId] = ++tries;
                rsp.ullTCPSequency = BeginBattle(level.iID);
                account.FestivalBattle = battle.iFActivityId;
            }
            rsp.iCanChlgTimes = battle == null ? 0 : battle.iChlgMaxTimes - tries;
        }
        rsp.dwLeftTimeByGameDay = festival.stFActivityCfg.dwLeftTimeByGameDay;
        rsp.bIsLastDay = festival.stFActivityCfg.bIsLastDay;
        server.Log("festival start of level " + req.iSubLevelId + ": " + rsp.iErrNo);
        Send((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_RSP, seq, rsp);
    }

    /// <summary>
    /// Ends the festival battle the role started (another, or one already ended, is refused): a
    /// passed level gives its award packages' loot and the gold picked up, up to the level's gold
    /// limit; the answer says the battle's tries left.
    /// </summary>
    private void HandleFestivalEnd(CSFestivalEndChlgReq req, uint seq)
    {
        CSFestivalEndChlgRsp rsp = new CSFestivalEndChlgRsp();
        CSFestivalActivityCfgRsp festival = GameServer.FestivalConfig(DateTime.UtcNow);
        ResSubLevelDesc level = SubLevel(req.iSubLevelId);
        rsp.iSubLevelId = req.iSubLevelId;
        lock (account)
        {
            FestivalIndexCfg battle = FestivalBattle(festival, account.FestivalBattle);
            if (level == null || battle == null || account.BattleLevelID != req.iSubLevelId)
            {
                rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_LEVEL_ID_NOT_MATCH_SVR;
            }
            else
            {
                account.BattleLevelID = 0;
                account.FestivalBattle = 0;
                rsp.iFActivityId = battle.iFActivityId;
                rsp.iCanChlgTimes = battle.iChlgMaxTimes - account.FestivalTriesToday(battle.iFActivityId);
                if (req.stBattleBrief.bPass != 0)
                {
                    foreach (int[] drop in Drops(level.iAwardPkg1, level.iAwardPkg2, level.iAwardPkg3, level.iAwardPkg4, level.iAwardPkg5, level.iAwardPkg6))
                    {
                        if (rsp.chRewardCnt < rsp.astRewards.Length)
                        {
                            Give(drop[0], drop[1]);
                            rsp.astRewards[rsp.chRewardCnt].iResId = drop[0];
                            rsp.astRewards[rsp.chRewardCnt++].nCnt = (short)Math.Min(drop[1], short.MaxValue);
                        }
                    }
                    rsp.iGoldCnt = Math.Min(Math.Max(req.stBattleBrief.iGold, 0), level.stScoreAndMoney.iMoneyUpLimit);
                    if (rsp.iGoldCnt > 0)
                    {
                        Give(GameServer.GOLD_RESID, rsp.iGoldCnt);
                    }
                }
            }
        }
        rsp.dwLeftTimeByGameDay = festival.stFActivityCfg.dwLeftTimeByGameDay;
        rsp.bIsLastDay = festival.stFActivityCfg.bIsLastDay;
        server.Log("festival end of level " + req.iSubLevelId + ": " + rsp.iEno + ", " + rsp.chRewardCnt + " rewards");
        Send((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_END_RSP, seq, rsp);
    }

    /// <summary>
    /// Opens one festival chest (ResChestToKeyCfg) with its key, or for its diamonds
    /// (iGemCost): the chest and the key or the diamonds are taken and iRandLootCnt of its loot
    /// packages, drawn at random, drop. The answer holds the chests and keys left.
    /// </summary>
    private void HandleChestOpen(CSFestivalChestOnReq req, uint seq)
    {
        CSFestivalChestOnRsp rsp = new CSFestivalChestOnRsp();
        ResChestToKeyCfg cfg = GameServer.Table<ResChestToKeyCfg>("ResChestToKeyCfg").Find(c => c.iChestId == req.iChestResId);
        bool byGem = req.iKeyResId == GameServer.DIAMOND_RESID;
        rsp.iChestResId = req.iChestResId;
        rsp.iKeyResId = req.iKeyResId;
        lock (account)
        {
            if (cfg == null || (!byGem && req.iKeyResId != cfg.iKeyId))
            {
                rsp.iErrNo = (int)FestivalChestErrCode.FESTIVAL_ERR_CHEST_CFG;
            }
            else if (account.ItemCount(cfg.iChestId) < 1)
            {
                rsp.iErrNo = (int)FestivalChestErrCode.FESTIVAL_ERR_CHEST_NOT_ENOUGH;
            }
            else if (!byGem && account.ItemCount(cfg.iKeyId) < 1)
            {
                rsp.iErrNo = (int)PveErrorReasonDef.PVE_ERR_NOT_ENOUGH_ITEM;
            }
            else if ((rsp.iErrNo = Pay((int)PriceType.PRICE_TYPE_GEM, byGem ? cfg.iGemCost : 0, byGem ? 0 : cfg.iKeyId, 1)) == 0)
            {
                Give(cfg.iChestId, -1);
                List<int> packages = new List<int>(Array.FindAll(cfg.LootIdList, id => id != 0));
                for (int i = 0; i < cfg.iRandLootCnt && packages.Count > 0; i++)
                {
                    foreach (int[] drop in Drops(packages[random.Next(packages.Count)]))
                    {
                        LotteryGoodsInfo list = rsp.stDropList;
                        if (list.iGoodsNum < list.astNode.Length)
                        {
                            Give(drop[0], drop[1]);
                            list.astNode[list.iGoodsNum].iGoodsId = drop[0];
                            list.astNode[list.iGoodsNum++].iNum = drop[1];
                        }
                    }
                }
            }
            rsp.iChestCnt = account.ItemCount(req.iChestResId);
            rsp.iKeyResCnt = byGem ? 0 : account.ItemCount(req.iKeyResId);
        }
        server.Log("chest " + req.iChestResId + " opened: " + rsp.iErrNo + ", " + rsp.stDropList.iGoodsNum + " drops");
        Send((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHESTON_RSP, seq, rsp);
    }

    // ------------------------------------------------------------------ welfare activities

    /// <summary>The activities of this month (of the type asked for; 0: all), without the role's states (asked for one by one).</summary>
    private static CSActivityRes ActivityList(CSActivityReq req)
    {
        CSActivityRes res = new CSActivityRes();
        foreach (ActivityCfg cfg in GameServer.Activities(DateTime.UtcNow))
        {
            if (req.chActivityType == 0 || cfg.chType == req.chActivityType)
            {
                res.stActivityCfgList.astActivityCfg[res.stActivityCfgList.iNum++] = cfg;
            }
        }
        return res;
    }

    /// <summary>What an activity counts of the role: its login days, or the PVP matches it joined.</summary>
    private int ActivityProgress(ActivityCfg cfg)
    {
        if (cfg.chType == (sbyte)WFActivityType.WFACTIVITY_TYPE_LOGIN)
        {
            return account.LoginDays;
        }
        return account.Pvp.iPVPTotalFight + account.Pvp.iPVPFreeMoveTotalFight;
    }

    /// <summary>
    /// An activity's state for the role: its progress, and the tiers it reached, each of which
    /// gives its gold, diamonds and items once. An id the server runs no activity of has none.
    /// </summary>
    private void HandleActivityState(int activityID, uint seq)
    {
        CSActivityUDRes res = new CSActivityUDRes();
        ActivityUD state = res.stActivityUDs;
        state.iID = activityID;
        ActivityCfg cfg = GameServer.Activities(DateTime.UtcNow).Find(a => a.iActivityID == activityID);
        lock (account)
        {
            state.iMiscData = cfg == null ? 0 : ActivityProgress(cfg);
            for (int i = 0; cfg != null && i < cfg.iArgListCount && state.chNum < state.astActivityUDOne.Length; i++)
            {
                ActivityArgInfo tier = cfg.astArgList[i];
                if (state.iMiscData < tier.iCon1)
                {
                    continue;
                }
                string key = activityID + ":" + tier.iCon1;
                if (!account.ActivityTiersGiven.Contains(key))
                {
                    account.ActivityTiersGiven.Add(key);
                    int[][] awards = { new int[] { GameServer.GOLD_RESID, tier.iMoney }, new int[] { GameServer.DIAMOND_RESID, tier.iDiamond } };
                    foreach (int[] award in awards)
                    {
                        if (award[1] > 0)
                        {
                            Give(award[0], award[1]);
                        }
                    }
                    for (int j = 0; j < tier.iItemListCount; j++)
                    {
                        Give(tier.astItemList[j].iItemID, tier.astItemList[j].iItemNum);
                    }
                }
                state.astActivityUDOne[state.chNum].iCon1 = tier.iCon1;
                state.astActivityUDOne[state.chNum++].iCon2 = tier.iCon2;
            }
        }
        Send((ushort)MsgID.MSGID_UD_ACTIVITY_RES, seq, res);
    }

    // ------------------------------------------------------------------ the lock code

    /// <summary>
    /// The role's lock code: set (four digits, when it has none), changed (the old one must be
    /// right), its cancel started (it goes once LOCK_CODE_CANCEL_SECONDS have passed) and stopped.
    /// </summary>
    private void HandleLockCode(MsgID msgID, CSMsgBody body, uint seq)
    {
        lock (account)
        {
            bool has = account.HasLockCode();
            switch (msgID)
            {
                case MsgID.MSGID_SET_PASSWD_REQ:
                    CSSetPasswdRsp set = new CSSetPasswdRsp();
                    string code = NameOf(body.stSetPasswdReq.szPasswd);
                    set.iEno = has ? protocolMacros.PASSWD_ALREADY_HAVE_PASSWD : !IsLockCode(code) ? protocolMacros.PASSWD_IS_EMPTY : 0;
                    if (set.iEno == 0)
                    {
                        account.LockCode = code;
                    }
                    Send((ushort)MsgID.MSGID_SET_PASSWD_RSP, seq, set);
                    break;
                case MsgID.MSGID_MODIFY_PASSWD_REQ:
                    CSModifyPasswdRsp modify = new CSModifyPasswdRsp();
                    string next = NameOf(body.stModifyPasswdReq.szNewPasswd);
                    modify.iEno = !has ? protocolMacros.PASSWD_HAVE_NO_PASSWD : NameOf(body.stModifyPasswdReq.szOldPasswd) != account.LockCode ? protocolMacros.PASSWD_WRONG_PASSWD
                        : !IsLockCode(next) ? protocolMacros.PASSWD_IS_EMPTY : 0;
                    if (modify.iEno == 0)
                    {
                        account.LockCode = next;
                    }
                    Send((ushort)MsgID.MSGID_MODIFY_PASSWD_RSP, seq, modify);
                    break;
                case MsgID.MSGID_CANCEL_PASSWD_REQ:
                    CSCancelPasswdRsp cancel = new CSCancelPasswdRsp();
                    cancel.iEno = !has ? protocolMacros.PASSWD_HAVE_NO_PASSWD : account.LockCodeCancelAt != 0 ? protocolMacros.PASSWD_IS_CANCELING : 0;
                    if (cancel.iEno == 0)
                    {
                        account.LockCodeCancelAt = GameServer.Now() + GuestAccount.LOCK_CODE_CANCEL_SECONDS;
                    }
                    cancel.dwCancelTime = account.LockCodeCancelLeft();
                    Send((ushort)MsgID.MSGID_CANCEL_PASSWD_RSP, seq, cancel);
                    break;
                default:
                    CSStopCancelPasswdRsp stop = new CSStopCancelPasswdRsp();
                    stop.iEno = !has || account.LockCodeCancelAt == 0 ? protocolMacros.PASSWD_IS_NOT_CANCELING : 0;
                    account.LockCodeCancelAt = 0;
                    Send((ushort)MsgID.MSGID_STOP_CANCEL_PASSWD_RSP, seq, stop);
                    break;
            }
        }
    }

    /// <summary>A lock code is four digits (what the keypads take).</summary>
    private static bool IsLockCode(string code)
    {
        return code.Length == 4 && code.Trim("0123456789".ToCharArray()).Length == 0;
    }

    // ------------------------------------------------------------------ nearby players

    /// <summary>
    /// A role's position: reported (kept), its sharing switched (off: forgotten), or a search from
    /// it (kept too): the other roles near it, nearest first, with their distances; a shake's
    /// search counts one of the day's shakes and lists the few within LBS_SHAKE_MAX_DISTANCE.
    /// </summary>
    private void HandleLbs(CSLbsReq req, uint seq)
    {
        CSLbsRes res = new CSLbsRes();
        res.chOp = req.chOp;
        switch ((CSLbsOp)req.chOp)
        {
            case CSLbsOp.CSLbsOp_Report:
                server.KeepPosition(account.RoleGID, req.stData.stLbsReportReq.stLocation.iLongitudeE6, req.stData.stLbsReportReq.stLocation.iLatitudeE6);
                break;
            case CSLbsOp.CSLbsOp_Switch:
                CSLbsSwitchReq sw = req.stData.stLbsSwitchReq;
                server.KeepPosition(account.RoleGID, sw.stLocation.iLongitudeE6, sw.stLocation.iLatitudeE6, sw.bIsOpen != 0);
                break;
            case CSLbsOp.CSLbsOp_Search:
                CSLbsSearchReq search = req.stData.stLbsSearchReq;
                CSLbsSearchRes found = (CSLbsSearchRes)res.stData.select(req.chOp);
                bool shake = search.bFlag == (byte)CSLbsType.CSLbsType_Shake;
                found.bFlag = search.bFlag;
                server.KeepPosition(account.RoleGID, search.stLocation.iLongitudeE6, search.stLocation.iLatitudeE6);
                lock (account)
                {
                    if (shake && account.ShakesOfToday() >= protocolMacros.LBS_SHAKE_USEDTIMES_NUM)
                    {
                        res.iEno = (int)LbsErrCode.PLAYER_SHAKE_DAILY_TIMES_EXCEED;
                    }
                    else if (shake)
                    {
                        account.ShakesToday++;
                    }
                    found.chUsedTimes = (sbyte)account.ShakesToday;
                }
                int max = shake ? protocolMacros.LBS_SHAKE_ROLE_MAX_NUM : found.astRoleList.Length;
                foreach (KeyValuePair<ulong, int> near in server.Near(account.RoleGID, search.stLocation.iLongitudeE6, search.stLocation.iLatitudeE6, shake ? protocolMacros.LBS_SHAKE_MAX_DISTANCE : 0))
                {
                    GuestAccount other = server.AccountOfRole(near.Key);
                    if (res.iEno != 0 || found.iNum >= max || other == null)
                    {
                        continue;
                    }
                    CSLbsRole role = found.astRoleList[found.iNum++];
                    role.ullRoleId = near.Key;
                    Encoding.UTF8.GetBytes(other.RoleName).CopyTo(role.szName, 0);
                    role.iLevel = other.MainRole == null ? 0 : other.MainRole.iLevel;
                    role.iDistance = near.Value;
                }
                break;
            default:
                res.iEno = (int)ErrorCode.ERR_FAILED;
                break;
        }
        Send((ushort)MsgID.MSGID_LBS_RES, seq, res);
    }

    // ------------------------------------------------------------------ the gift invitation

    /// <summary>
    /// The gift invitation's info for the role: the code it accepted (its inviter's), and the
    /// roles that accepted its own, each with ResPullNewerCfg's tiers: passed once the invitee
    /// passed the tier's level, received once the role claimed its gift.
    /// </summary>
    private void FillInvitationInfo(CSGiftInvitationGetInvitationInfoRsp info)
    {
        List<ulong> invitees;
        lock (account)
        {
            info.ullInviterCode = account.InviterCode;
            invitees = new List<ulong>(account.Invitees);
        }
        List<ResPullNewerCfg> tiers = GameServer.Table<ResPullNewerCfg>("ResPullNewerCfg");
        foreach (ulong id in invitees)
        {
            GuestAccount invitee = server.AccountOfRole(id);
            if (invitee == null || info.iInviteeNum >= info.astGiftInvitationInfo.Length)
            {
                continue;
            }
            GiftInvitationInfo row = info.astGiftInvitationInfo[info.iInviteeNum++];
            row.ullInviteeId = id;
            Encoding.UTF8.GetBytes(invitee.RoleName).CopyTo(row.szName, 0);
            row.iReceiveInfoNum = Math.Min(tiers.Count, row.astReceiveInfo.Length);
            for (int i = 0; i < row.iReceiveInfoNum; i++)
            {
                row.astReceiveInfo[i].iLevel = tiers[i].iLockLevelId;
                lock (invitee)
                {
                    row.astReceiveInfo[i].chIsPass = (sbyte)(invitee.HasPassed(tiers[i].iLockLevelId) ? 1 : 0);
                }
                lock (account)
                {
                    row.astReceiveInfo[i].chIsReceive = (sbyte)(account.InviteGiftsTaken.Contains(id + ":" + tiers[i].iLockLevelId) ? 1 : 0);
                }
            }
        }
        info.iGiftInvitationInfoCount = info.iInviteeNum;
    }

    /// <summary>
    /// Accepting an invitation code (another role's id) and the inviter claiming a tier gift; other
    /// operations are the info's (GameSession.SocialMore) or not answered.
    /// </summary>
    private bool HandleGiftInvitationOp(CSGiftInvitationGameReq req, uint seq)
    {
        CSGiftInvitationGameRsp res = new CSGiftInvitationGameRsp();
        res.chOperation = req.chOperation;
        res.stDataRsp.select(req.chOperation);
        if (req.chOperation == (sbyte)GiftInvitationOpType.InvitationOpType_AcceptInvitation)
        {
            res.iEno = AcceptInvitation(req.stDataReq.stAcceptInvitationReq.ullInvitationCode);
        }
        else if (req.chOperation == (sbyte)GiftInvitationOpType.InvitationOpType_ReceiveGift)
        {
            res.iEno = ClaimInviteGift(req.stDataReq.stReceiveGiftReq.ullInviteeId, req.stDataReq.stReceiveGiftReq.iLevel);
        }
        else
        {
            return false;
        }
        Send((ushort)MsgID.MSGID_GIFT_INVITATION_RSP, seq, res);
        return true;
    }

    /// <summary>
    /// A role that accepted no code yet, up to the highest level that accepts, takes another role's
    /// code while that role has room for invitees: it gets ResPullNewerAcceptAwardCfg's award and
    /// the inviter lists it.
    /// </summary>
    private int AcceptInvitation(ulong code)
    {
        GuestAccount inviter = code == account.RoleGID ? null : server.AccountOfRole(code);
        lock (account)
        {
            if (account.InviterCode != 0)
            {
                return protocolMacros.GIFTINVITATION_INVITED;
            }
            if (code == account.RoleGID)
            {
                return protocolMacros.GIFTINVITATION_INVALID_PARAMETER;
            }
            if (inviter == null)
            {
                return protocolMacros.GIFTINVITATION_CODE_NOT_EXISTS;
            }
            if ((account.MainRole == null ? 0 : account.MainRole.iLevel) > INVITATION_MAX_ACCEPT_LEVEL)
            {
                return protocolMacros.GIFTINVITATION_HIGH_LEVEL;
            }
        }
        lock (inviter)
        {
            if (inviter.Invitees.Count >= INVITEE_MAX)
            {
                return protocolMacros.GIFTINVITATION_INVITATION_EXCEED;
            }
            inviter.Invitees.Add(account.RoleGID);
        }
        lock (account)
        {
            account.InviterCode = code;
            List<ResPullNewerAcceptAwardCfg> awards = GameServer.Table<ResPullNewerAcceptAwardCfg>("ResPullNewerAcceptAwardCfg");
            if (awards.Count > 0)
            {
                GiveAwards(awards[0].astAwards, awards[0].iAwardCount);
            }
        }
        server.Log("role " + account.RoleGID + " accepted the invitation of " + code);
        return 0;
    }

    /// <summary>An invitee's tier gift (the ResPullNewerCfg record of the level), once the invitee passed the level, once.</summary>
    private int ClaimInviteGift(ulong inviteeID, int levelID)
    {
        ResPullNewerCfg tier = GameServer.Table<ResPullNewerCfg>("ResPullNewerCfg").Find(c => c.iLockLevelId == levelID);
        GuestAccount invitee = server.AccountOfRole(inviteeID);
        bool passed = false;
        if (invitee != null)
        {
            lock (invitee)
            {
                passed = invitee.HasPassed(levelID);
            }
        }
        lock (account)
        {
            string key = inviteeID + ":" + levelID;
            if (tier == null || !account.Invitees.Contains(inviteeID) || !passed)
            {
                return protocolMacros.GIFTINVITATION_INVALID_PARAMETER;
            }
            if (account.InviteGiftsTaken.Contains(key))
            {
                return protocolMacros.GIFTINVITATION_IS_RECEIVED;
            }
            account.InviteGiftsTaken.Add(key);
            GiveAwards(tier.astAwards, tier.iAwardCnt);
        }
        return 0;
    }
}
