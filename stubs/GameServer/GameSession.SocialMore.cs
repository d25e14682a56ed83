// Stands in for the game's server: the answers to renaming a role or a guild, reporting a player, hiring a friend's main role, the gift invitation's info, buying a level's tries and world chat's horn.
using System;
using System.Text;
using protocol;
using tdrStruct;
using tsf4g_tdr_csharp;

public partial class GameSession
{
    /// <summary>The name cards a rename takes (a role's, a guild's) and the horn a world line takes (FChatMgr.HORN_ITEM_ID).</summary>
    private const int ROLE_NAME_CARD = 3182;
    private const int GUILD_NAME_CARD = 3183;
    private const int HORN_RESID = 3181;
    /// <summary>The longest name the rename panel takes (FUIChangeName's characterLimit).</summary>
    private const int RENAME_LENGTH = 12;
    /// <summary>Reports a role may make a day, and the client's code for none left (ProtocalErrorCode.PTERR_REPORT_TIMES_OUT).</summary>
    private const int REPORT_DAILY_MAX = 5;
    private const int REPORT_TIMES_OUT = -1;
    /// <summary>The gift invitation's rules: invitees a role may have, the level it invites from, the highest level that accepts.</summary>
    private const int INVITEE_MAX = 10;
    private const int INVITATION_MIN_LEVEL = 1;
    private const int INVITATION_MAX_ACCEPT_LEVEL = 30;

    private bool HandleSocialMoreRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_ROLE_RENAME_REQ:
                HandleRoleRename(body.stRoleRenameReq, seq);
                return true;
            case MsgID.MSGID_GUILD_RENAME_REQ:
                HandleGuildRename(body.stGuildRenameReq, seq);
                return true;
            case MsgID.MSGID_REPORT_REQ:
                HandleReport(body.stReportReq, seq);
                return true;
            case MsgID.MSGID_EMPLOY_ROLE_REQ:
                HandleHireFriend(body.stEmployRoleReq, seq);
                return true;
            case MsgID.MSGID_GIFT_INVITATION_REQ:
                return HandleGiftInvitation(body.stGiftInvitationReq, seq);
            case MsgID.MSGID_BUY_PVE_TIMES_REQ:
                HandleBuyPveTimes(body.stBuyPveTimesReq, seq);
                return true;
        }
        return false;
    }

    private static string NameOf(byte[] name)
    {
        return Encoding.UTF8.GetString(name, 0, TdrTypeUtil.cstrlen(name)).Trim();
    }

    // ------------------------------------------------------------------ renames

    /// <summary>
    /// A role takes a new name, no role's and not too long, for one role name card.
    /// </summary>
    private void HandleRoleRename(CSRoleRenameReq req, uint seq)
    {
        CSRoleRenameRsp res = new CSRoleRenameRsp();
        string name = NameOf(req.szName);
        lock (account)
        {
            if (account.ItemCount(ROLE_NAME_CARD) < 1)
            {
                res.iEno = protocolMacros.RENAME_ERR_NOT_ENOUGH_ITEM;
            }
            else if (name.Length == 0 || name.Length > RENAME_LENGTH)
            {
                res.iEno = protocolMacros.RENAME_ERR_NAME_TOO_LENGHT;
            }
            else if ((res.iEno = server.RenameRole(account, name)) == 0)
            {
                Give(ROLE_NAME_CARD, -1);
                res.szName = Encoding.UTF8.GetBytes(name);
            }
        }
        Send((ushort)MsgID.MSGID_ROLE_RENAME_RSP, seq, res);
    }

    /// <summary>
    /// The leader of a guild gives it a new name, no guild's and not too long, for one guild name
    /// card.
    /// </summary>
    private void HandleGuildRename(CSGuildRenameReq req, uint seq)
    {
        CSGuildRenameRsp res = new CSGuildRenameRsp();
        string name = NameOf(req.szName);
        lock (account)
        {
            GuildDetail guild = server.GuildOf(account.GuildID);
            if (guild == null)
            {
                res.iEno = protocolMacros.RENAME_ERR_WITHOUT_GUILD;
            }
            else if (guild.ullCaptainRoleID != account.RoleGID)
            {
                res.iEno = protocolMacros.RENAME_ERR_GUILD_CAPTAION;
            }
            else if (account.ItemCount(GUILD_NAME_CARD) < 1)
            {
                res.iEno = protocolMacros.RENAME_ERR_NOT_ENOUGH_ITEM;
            }
            else if (name.Length == 0 || name.Length > GameServer.GUILD_NAME_LENGTH)
            {
                res.iEno = protocolMacros.RENAME_ERR_NAME_TOO_LENGHT;
            }
            else if ((res.iEno = server.RenameGuild(guild, name)) == 0)
            {
                Give(GUILD_NAME_CARD, -1);
                res.szName = Encoding.UTF8.GetBytes(name);
            }
        }
        Send((ushort)MsgID.MSGID_GUILD_RENAME_RSP, seq, res);
    }

    // ------------------------------------------------------------------ reports

    /// <summary>
    /// A report of a player is taken while the role has reports left today (REPORT_DAILY_MAX);
    /// the answer says how many it made today and may make.
    /// </summary>
    private void HandleReport(CSReportReq req, uint seq)
    {
        CSReportRes res = new CSReportRes();
        res.ullReportedId = req.ullReportedId;
        res.bReportType = req.bReportType;
        res.iDailyReportMaxTimes = REPORT_DAILY_MAX;
        lock (account)
        {
            if (account.ReportsOfToday() >= REPORT_DAILY_MAX)
            {
                res.iEno = REPORT_TIMES_OUT;
            }
            else
            {
                account.ReportsToday++;
                server.Log("role " + account.RoleGID + " reports " + req.ullReportedId);
            }
            res.iTodayReportTimes = account.ReportsToday;
        }
        Send((ushort)MsgID.MSGID_REPORT_RES, seq, res);
    }

    // ------------------------------------------------------------------ hiring a friend

    /// <summary>
    /// A friend's main role is hired for a level, with the weapons its play list holds: only a
    /// friend's (not the role's own), and one with a main hand.
    /// </summary>
    private void HandleHireFriend(CSEmployRoleReq req, uint seq)
    {
        CSEmployRoleRsp res = new CSEmployRoleRsp();
        res.ullGID = req.ullGID;
        res.bSrcType = req.bSrcType;
        GuestAccount friend = FriendIDs(account).Contains(req.ullGID) ? server.AccountOfRole(req.ullGID) : null;
        if (friend == null)
        {
            res.iEno = protocolMacros.FRIEND_ERR_NOTFRIEND;
        }
        else
        {
            lock (friend)
            {
                PlayListDetail play = friend.PlayList.Count > 0 ? friend.PlayList[0] : null;
                WeaponDetail main = play == null ? null : friend.Weapons.Find(w => w.iId == play.iMainHandID);
                if (friend.MainRole == null || main == null)
                {
                    res.iEno = protocolMacros.EMPLOY_ERR_NULL_MAIN_HAND;
                }
                else
                {
                    res.stMemberDetail = friend.MainRole;
                    res.stWeaponDetail = main;
                    res.stSubWeaponDetail = friend.Weapons.Find(w => w.iId == play.iOffHandID) ?? new WeaponDetail();
                }
            }
        }
        Send((ushort)MsgID.MSGID_EMPLOY_ROLE_RSP, seq, res);
    }

    // ------------------------------------------------------------------ gift invitation

    /// <summary>
    /// The gift invitation's info: the role's own invitation code (its role id), its invitees
    /// and the code it accepted (GameSession.Events) and the rules. Other operations are
    /// GameSession.Events'.
    /// </summary>
    private bool HandleGiftInvitation(CSGiftInvitationGameReq req, uint seq)
    {
        if (req.chOperation != (sbyte)GiftInvitationOpType.GiftInvitationOpType_GetInvitationInfo)
        {
            return false;
        }
        CSGiftInvitationGameRsp res = new CSGiftInvitationGameRsp();
        res.chOperation = req.chOperation;
        CSGiftInvitationGetInvitationInfoRsp info = (CSGiftInvitationGetInvitationInfoRsp)res.stDataRsp.select(req.chOperation);
        info.ullInvitationCode = account.RoleGID;
        info.iMaxInviteeNum = INVITEE_MAX;
        info.iMinInvitationLevel = INVITATION_MIN_LEVEL;
        info.iMaxAcceptInvitationLevel = INVITATION_MAX_ACCEPT_LEVEL;
        FillInvitationInfo(info);
        Send((ushort)MsgID.MSGID_GIFT_INVITATION_RSP, seq, res);
        return true;
    }

    // ------------------------------------------------------------------ a level's tries

    /// <summary>
    /// More tries of a level, for its price in diamonds (ResSubLevelDesc.iTimesResetPrice): its
    /// plays start again from 0. As many buys a day as the role's VIP row allows
    /// (ResVipCfg.iPveTimesResetTimes).
    /// </summary>
    private void HandleBuyPveTimes(CSBuyPveTimesReq req, uint seq)
    {
        CSBuyPveTimesRes res = new CSBuyPveTimesRes();
        res.iLevelId = req.iLevelId;
        ResSubLevelDesc level = SubLevel(req.iLevelId);
        lock (account)
        {
            int vipLevel = VipLevel();
            ResVipCfg vip = GameServer.Table<ResVipCfg>("ResVipCfg").Find(c => c.iLevel == vipLevel);
            int resets = account.PveResetsToday(req.iLevelId);
            if (level == null || level.iTimesLimit <= 0 || level.iTimesResetPrice <= 0)
            {
                res.iEno = (int)PveErrorReasonDef.PVE_ERR_RAIDS_CANT_BUY;
            }
            else if (vip == null || vip.iPveTimesResetTimes <= 0)
            {
                res.iEno = (int)PveErrorReasonDef.PVE_ERR_RAIDS_VIP_LEVEL_LOWER;
            }
            else if (resets >= vip.iPveTimesResetTimes)
            {
                res.iEno = (int)PveErrorReasonDef.PVE_ERR_RESET_TIMES_NOT_ENOUGH;
            }
            else if ((res.iEno = Pay((int)PriceType.PRICE_TYPE_GEM, level.iTimesResetPrice, 0, 0)) == 0)
            {
                account.LevelTimes[req.iLevelId] = 0;
                account.PveResets[req.iLevelId] = ++resets;
            }
            int times;
            account.LevelTimes.TryGetValue(req.iLevelId, out times);
            res.iTimes = times;
            res.iResetTimes = resets;
        }
        Send((ushort)MsgID.MSGID_BUY_PVE_TIMES_RES, seq, res);
    }

    // ------------------------------------------------------------------ world chat

    /// <summary>A world line takes one horn; without one it is refused (CHAT_ERR_HORN_NO_ENOUGH) and heard by none.</summary>
    private void HandleZoneChat(CSChatZoneReq req, uint seq)
    {
        CSChatZoneRes res = new CSChatZoneRes();
        res.iMsgId = req.iMsgId;
        lock (account)
        {
            if (account.ItemCount(HORN_RESID) < 1)
            {
                res.iEno = protocolMacros.CHAT_ERR_HORN_NO_ENOUGH;
            }
            else
            {
                Give(HORN_RESID, -1);
            }
        }
        Send((ushort)MsgID.MSGID_CHAT_ZONE_RES, seq, res);
        if (res.iEno == 0)
        {
            HandOnChat(ChatType.ChatType_Zone, req.iMsgId, req.stChatBody, server.OtherSessions(this));
        }
    }
}
