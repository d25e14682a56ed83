// Stands in for the game's server: the answers to friends, chat, mail, guild, rank and share.
using System.Collections.Generic;
using System.Text;
using protocol;

public partial class GameSession
{
    private bool HandleSocialRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_FRIEND_REQ:
                return HandleFriend(body.stFriendReq, seq);
            case MsgID.MSGID_CHAT_SELECT_REQ:
                CSChatSelectRes select = new CSChatSelectRes();
                select.iSwitchFlg = body.stChatSelectReq.iSwitchFlg;
                Send((ushort)MsgID.MSGID_CHAT_SELECT_RES, seq, select);
                return true;
            case MsgID.MSGID_CHAT_ZONE_REQ:
                HandleZoneChat(body.stChatZoneReq, seq);
                return true;
            case MsgID.MSGID_CHAT_PRIVATE_REQ:
                HandlePrivateChat(body.stChatPrivateReq, seq);
                return true;
            case MsgID.MSGID_CHAT_GUILD_REQ:
                HandleGuildChat(body.stChatGuildReq, seq);
                return true;
            case MsgID.MSGID_MAIL_REQ:
                return HandleMail(body.stMailReq, seq);
            case MsgID.MSGID_QUERY_GUILD_CFG_REQ:
                CSQueryGuildCfgRsp cfg = new CSQueryGuildCfgRsp();
                cfg.iCreateGuildGoldConsum = GameServer.GUILD_CREATE_GOLD;
                cfg.iCreateGuildGemConsum = GameServer.GUILD_CREATE_GEM;
                cfg.iCreateGuildLevelLimit = 1;
                cfg.iGuildMemberNumLimit = GameServer.GUILD_MEMBER_LIMIT;
                cfg.iApplyGuildDailyLimit = GameServer.GUILD_MEMBER_LIMIT;
                cfg.iApplyGuildMemberLimit = GameServer.GUILD_MEMBER_LIMIT;
                cfg.iDilatationNumPerCard = GameServer.GUILD_MEMBERS_PER_CARD;
                Send((ushort)MsgID.MSGID_QUERY_GUILD_CFG_RSP, seq, cfg);
                return true;
            case MsgID.MSGID_QUERY_GUILD_ID_REQ:
                CSQueryGuildIDRsp guildID = new CSQueryGuildIDRsp();
                guildID.ullGuildID = account.GuildID;
                Send((ushort)MsgID.MSGID_QUERY_GUILD_ID_RSP, seq, guildID);
                return true;
            case MsgID.MSGID_NEW_CREATE_GUILD_REQ:
                HandleCreateGuild(body.stNewCreateGuildReq, seq);
                return true;
            case MsgID.MSGID_QUERY_GUILD_DETAIL_REQ:
                CSQueryGuildDetailRsp detail = new CSQueryGuildDetailRsp();
                GuildDetail guild = server.GuildOf(account.GuildID);
                detail.iEno = guild != null ? 0 : (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
                if (guild != null)
                {
                    detail.stDetail = guild;
                    server.WriteGuildLimits(detail);
                }
                Send((ushort)MsgID.MSGID_QUERY_GUILD_DETAIL_RSP, seq, detail);
                return true;
            case MsgID.MSGID_QUERY_GUILD_MEMBER_REQ:
                HandleGuildMembers(seq);
                return true;
            case MsgID.MSGID_PLAYER_RANK_TOP_REQ:
                HandleRankTop(body.stPlayerRankTopReq, seq);
                return true;
            case MsgID.MSGID_BATCHGET_IMGAEURL_REQ:
                // Guests have no platform picture: each role asked for gets an empty url.
                CSBatchGetImageUrlReq urlReq = body.stBatchGetImageUrlReq;
                CSBatchGetImageUrlNotify urls = new CSBatchGetImageUrlNotify();
                urls.iNum = System.Math.Min(urlReq.iNum, urls.astImageUrlInfoList.Length);
                for (int i = 0; i < urls.iNum; i++)
                {
                    urls.astImageUrlInfoList[i] = new ImageUrlInfo();
                    urls.astImageUrlInfoList[i].ullRoleId = urlReq.RoleIDList[i];
                }
                Send((ushort)MsgID.MSGID_BATCHGET_IMGAEURL_NOTIFY, seq, urls);
                return true;
        }
        return false;
    }

    // ------------------------------------------------------------------ friends

    /// <summary>
    /// The friend list, add and delete (kept on both sides), friends' details by id and their
    /// online state. Other operations are not kept here and go unanswered.
    /// </summary>
    private bool HandleFriend(CSFriendReq req, uint seq)
    {
        CSFriendRes res = new CSFriendRes();
        res.chOperation = req.chOperation;
        tsf4g_csharp_interface data = res.stFriendDataRes.select(req.chOperation);
        GuestAccount friend = null;
        switch ((FriendOpType)req.chOperation)
        {
            case FriendOpType.FriendOpType_GetInfo:
                CSGetFriendInfoListRsp list = (CSGetFriendInfoListRsp)data;
                list.bIsInnerFriend = 1;
                foreach (GuestAccount one in FriendAccounts(FriendIDs(account)))
                {
                    list.astFriendBaseInfo[list.iRoleNum++] = one.FriendInfo();
                }
                break;
            case FriendOpType.FriendOpType_GetInfoById:
                CSFriendGetInfoByIdReqData byID = req.stFriendDataReq.stFriendGetInfoByIdReqData;
                CSFriendGetInfoByIdResData infos = (CSFriendGetInfoByIdResData)data;
                infos.bIsInnerFriend = byID.bIsInnerFriend;
                List<GuestAccount> found = FriendAccounts(new List<ulong>(byID.FriendIdList));
                infos.astFriendBaseInfo = new FriendNewBaseInfo[found.Count];
                foreach (GuestAccount one in found)
                {
                    infos.astFriendBaseInfo[infos.iFriendBaseInfoCount++] = one.FriendInfo();
                }
                break;
            case FriendOpType.FriendOpType_Add:
                friend = server.AccountOfRole(req.stFriendDataReq.stFriendAddReq.ullRoldID);
                res.iEno = ChangeFriendship(friend, true);
                break;
            case FriendOpType.FriendOpType_Del:
                ulong delID = req.stFriendDataReq.stFriendDelReq.ullRoldID;
                ((FriendDelRes)data).ullRoldID = delID;
                friend = server.AccountOfRole(delID);
                res.iEno = ChangeFriendship(friend, false);
                break;
            case FriendOpType.FriendOpType_RefreshList:
                FriList asked = req.stFriendDataReq.stRefreshFriLstStatusReq.stRefreshFriList;
                CSFriStatusList states = ((CSFriRefreshStatusRsp)data).stFriStatusList;
                for (int i = 0; i < asked.iFriCount && i < asked.FriListDetail.Length && i < states.astFriStatusDetail.Length; i++)
                {
                    CSFriStatusDetail state = states.astFriStatusDetail[states.iFriStatusDetailCount++];
                    state.ullRoleId = asked.FriListDetail[i];
                    state.wStatus = (ushort)(server.SessionOf(state.ullRoleId) != null ? FriStatusType.FRI_ONLINE : FriStatusType.FRI_OFFLINE);
                }
                break;
            default:
                return false;
        }
        Send((ushort)MsgID.MSGID_FRIEND_RES, seq, res);
        if (res.iEno == 0 && friend != null)
        {
            // Both sides' lists change: the asking side is sent the new friend's info (a delete's
            // answer says enough), the other side, when online, is told of the asking one.
            if (req.chOperation == (sbyte)FriendOpType.FriendOpType_Add)
            {
                FriendChanged(this, friend, req.chOperation);
            }
            GameSession other = server.SessionOf(friend.RoleGID);
            if (other != null)
            {
                FriendChanged(other, account, req.chOperation);
            }
        }
        return true;
    }

    /// <summary>Adds or ends the friendship of this role and another; 0, or the friend error that refuses it.</summary>
    private int ChangeFriendship(GuestAccount other, bool add)
    {
        if (other == null)
        {
            return (int)FriendErrCode.FRIEND_ERR_NOTEXIT;
        }
        if (other == account)
        {
            return (int)FriendErrCode.FRIEND_ERR_ADDSELF;
        }
        // Both accounts change: locked in role order, so two roles befriending each other never wait on each other.
        GuestAccount first = account.RoleGID < other.RoleGID ? account : other;
        GuestAccount second = first == account ? other : account;
        lock (first)
        {
            lock (second)
            {
                bool friends = account.Friends.Contains(other.RoleGID);
                if (add && friends)
                {
                    return (int)FriendErrCode.FRIEND_ERR_ALREADYFRIEND;
                }
                if (!add && !friends)
                {
                    return (int)FriendErrCode.FRIEND_ERR_NOTFRIEND;
                }
                if (add && (account.Friends.Count >= protocolMacros.MAX_FRIEND_IN_DB_NUM || other.Friends.Count >= protocolMacros.MAX_FRIEND_IN_DB_NUM))
                {
                    return (int)FriendErrCode.FRIEND_ERR_FULL;
                }
                if (add)
                {
                    account.Friends.Add(other.RoleGID);
                    other.Friends.Add(account.RoleGID);
                }
                else
                {
                    account.Friends.Remove(other.RoleGID);
                    other.Friends.Remove(account.RoleGID);
                }
            }
        }
        server.Log("role " + account.RoleGID + (add ? " befriends " : " unfriends ") + other.RoleGID);
        return 0;
    }

    /// <summary>Tells a session's role that a friend came (with the friend's info) or went.</summary>
    private static void FriendChanged(GameSession session, GuestAccount friend, sbyte op)
    {
        CSFriendRes notify = new CSFriendRes();
        if (op == (sbyte)FriendOpType.FriendOpType_Add)
        {
            notify.chOperation = (sbyte)FriendOpType.FriendOpType_UpdateFriendInfo;
            notify.stFriendDataRes.stFriendInfoNotify = friend.FriendInfo();
        }
        else
        {
            notify.chOperation = (sbyte)FriendOpType.FriendOpType_Del;
            notify.stFriendDataRes.stFriendDelRes = new FriendDelRes();
            notify.stFriendDataRes.stFriendDelRes.ullRoldID = friend.RoleGID;
        }
        session.Send((ushort)MsgID.MSGID_FRIEND_RES, 0, notify);
    }

    private static List<ulong> FriendIDs(GuestAccount of)
    {
        lock (of)
        {
            return new List<ulong>(of.Friends);
        }
    }

    private List<GuestAccount> FriendAccounts(List<ulong> ids)
    {
        List<GuestAccount> found = new List<GuestAccount>();
        foreach (ulong id in ids)
        {
            GuestAccount one = server.AccountOfRole(id);
            if (one != null)
            {
                found.Add(one);
            }
        }
        return found;
    }

    // ------------------------------------------------------------------ chat

    private void HandlePrivateChat(CSChatPrivateReq req, uint seq)
    {
        CSChatPrivateRes res = new CSChatPrivateRes();
        res.iMsgId = req.iMsgId;
        GameSession to = server.SessionOf(req.ullRecverID);
        if (req.ullRecverID == account.RoleGID)
        {
            res.iEno = protocolMacros.CHAT_ERR_SEND_TO_SELF;
        }
        else if (to == null)
        {
            res.iEno = protocolMacros.CHAT_ERR_OBJECT_NOT_ONLINE;
        }
        Send((ushort)MsgID.MSGID_CHAT_PRIVATE_RES, seq, res);
        if (res.iEno == 0)
        {
            HandOnChat(ChatType.ChatType_Private, req.iMsgId, req.stChatBody, new List<GameSession> { to });
        }
    }

    private void HandleGuildChat(CSChatGuildReq req, uint seq)
    {
        CSChatGuildRes res = new CSChatGuildRes();
        res.iMsgId = req.iMsgId;
        GuildDetail guild = server.GuildOf(account.GuildID);
        List<GameSession> members = new List<GameSession>();
        if (guild == null)
        {
            res.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
        }
        else
        {
            for (int i = 0; i < guild.wMemberCount; i++)
            {
                GameSession member = guild.MemberList[i] != account.RoleGID ? server.SessionOf(guild.MemberList[i]) : null;
                if (member != null)
                {
                    members.Add(member);
                }
            }
        }
        Send((ushort)MsgID.MSGID_CHAT_GUILD_RES, seq, res);
        HandOnChat(ChatType.ChatType_Guild, req.iMsgId, req.stChatBody, members);
    }

    /// <summary>Hands a line this role said on to the sessions that hear it.</summary>
    private void HandOnChat(ChatType type, int msgID, ChatBody text, List<GameSession> to)
    {
        ChatMsgNotify notify = new ChatMsgNotify();
        notify.bChatType = (byte)type;
        notify.stChatMsg.ullSenderId = account.RoleGID;
        notify.stChatMsg.szSenderName = Encoding.UTF8.GetBytes(account.RoleName);
        notify.stChatMsg.iSequence = msgID;
        notify.stChatMsg.stChatBody = text;
        foreach (GameSession session in to)
        {
            session.Send((ushort)MsgID.MSGID_CHAT_MSG_NOTIFY, 0, notify);
        }
    }

    // ------------------------------------------------------------------ mail

    /// <summary>
    /// Lists the mail box (one list notify a kind), marks a mail read, and takes a mail's
    /// attachment: its items are given, and the kind's list is sent again without them.
    /// </summary>
    private bool HandleMail(MailReq req, uint seq)
    {
        MailRes res = new MailRes();
        res.chOp = req.chOp;
        MailCommType type = MailCommType.MailCommType_System;
        switch ((MailOpType)req.chOp)
        {
            case MailOpType.MAILOPTYPE_LISTALL:
                SendMailList(MailCommType.MailCommType_System, seq);
                SendMailList(MailCommType.MailCommType_Friend, seq);
                SendMailList(MailCommType.MailCommType_Important, seq);
                return true;
            case MailOpType.MAILOPTYPE_MARK_READ:
            case MailOpType.MAILOPTYPE_GETATTACH:
                MailMarkReadReq named = (MailMarkReadReq)req.stDataReq.select(req.chOp);
                type = (MailCommType)named.bMailCommType;
                lock (account)
                {
                    List<Mail> box;
                    Mail mail = account.Mails.TryGetValue(type, out box) ? box.Find(m => m.iID == named.iID) : null;
                    if (mail == null || (req.chOp == (sbyte)MailOpType.MAILOPTYPE_GETATTACH && mail.chAttachNum == 0))
                    {
                        res.iCode = (int)MailErrorReasonDef.MAIL_ERR_NO_FIND;
                    }
                    else if (req.chOp == (sbyte)MailOpType.MAILOPTYPE_MARK_READ)
                    {
                        mail.bIsRead = 1;
                    }
                    else
                    {
                        for (int i = 0; i < mail.chAttachNum; i++)
                        {
                            Give(mail.astAttachList[i].iResId, mail.astAttachList[i].iResNum);
                        }
                        mail.chAttachNum = 0;
                        mail.bIsRead = 1;
                    }
                }
                break;
            default:
                return false;
        }
        Send((ushort)MsgID.MSGID_MAIL_RES, seq, res);
        if (req.chOp == (sbyte)MailOpType.MAILOPTYPE_GETATTACH && res.iCode == 0)
        {
            SendMailList(type, seq);
        }
        return true;
    }

    private void SendMailList(MailCommType type, uint seq)
    {
        MailRes res = new MailRes();
        res.chOp = (sbyte)MailOpType.MAILOPTYPE_LISTNOTIFY;
        MailListNotify notify = (MailListNotify)res.stDataRes.select(res.chOp);
        notify.bMailCommType = (byte)type;
        notify.bIsSysMail = (byte)(type == MailCommType.MailCommType_System ? 1 : 0);
        lock (account)
        {
            foreach (Mail mail in account.Mails[type])
            {
                if (notify.iTotalNum == notify.astMailList.Length)
                {
                    break;
                }
                notify.astMailList[notify.iTotalNum++] = mail;
                notify.iNotReadNum += mail.bIsRead == 0 ? 1 : 0;
            }
            Send((ushort)MsgID.MSGID_MAIL_RES, seq, res);
        }
    }

    // ------------------------------------------------------------------ guild

    /// <summary>
    /// A guild is made under a name no other guild has, by a role in no guild, paid in gold or
    /// diamonds (CSNewCreateGuildReq.bConsumType 1); the role leads it.
    /// </summary>
    private void HandleCreateGuild(CSNewCreateGuildReq req, uint seq)
    {
        CSNewCreateGuildRsp res = new CSNewCreateGuildRsp();
        string name = NameOf(req.szName);
        bool gem = req.bConsumType == 1;
        int cost = gem ? GameServer.GUILD_CREATE_GEM : GameServer.GUILD_CREATE_GOLD;
        lock (account)
        {
            GuildDetail guild;
            if (account.GuildID != 0)
            {
                res.iEno = (int)GuildErrCode.GUILD_ERR_CREATE_ALREADY_BEEN_JOIN;
            }
            else if (name.Length == 0)
            {
                res.iEno = (int)GuildErrCode.GUILD_ERR_CREATE_GUILD_INVALID_PARAM;
            }
            else if (name.Length > GameServer.GUILD_NAME_LENGTH)
            {
                res.iEno = (int)GuildErrCode.GUILD_ERR_CREATE_GUILD_NAME_TOO_LONG;
            }
            else if ((gem ? account.Diamond : account.Gold) < cost)
            {
                res.iEno = (int)GuildErrCode.GUILD_ERR_CREATE_GUILD_NO_MONEY;
            }
            else if ((res.iEno = server.CreateGuild(account, name, req, out guild)) == 0)
            {
                Give(gem ? GameServer.DIAMOND_RESID : GameServer.GOLD_RESID, -cost);
                account.GuildID = guild.ullID;
                res.ullGuildID = guild.ullID;
            }
        }
        Send((ushort)MsgID.MSGID_NEW_CREATE_GUILD_RSP, seq, res);
    }

    private void HandleGuildMembers(uint seq)
    {
        CSQueryGuildMemberRsp res = new CSQueryGuildMemberRsp();
        GuildDetail guild = server.GuildOf(account.GuildID);
        if (guild == null)
        {
            res.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
        }
        else
        {
            for (int i = 0; i < guild.wMemberCount && res.iNum < res.astMemberList.Length; i++)
            {
                GuestAccount one = server.AccountOfRole(guild.MemberList[i]);
                if (one == null)
                {
                    continue;
                }
                GuildMemberDetail member = new GuildMemberDetail();
                member.ullRoleID = one.RoleGID;
                member.ullGuildID = guild.ullID;
                member.szName = Encoding.UTF8.GetBytes(one.RoleName);
                member.szOpenID = Encoding.UTF8.GetBytes(one.OpenID);
                member.wLevel = (ushort)(one.MainRole != null ? one.MainRole.iLevel : 1);
                server.WriteGuildMember(member, one, guild);
                res.astMemberList[res.iNum++] = member;
            }
        }
        Send((ushort)MsgID.MSGID_QUERY_GUILD_MEMBER_RSP, seq, res);
    }

    // ------------------------------------------------------------------ rank

    /// <summary>
    /// The top list of every role this server holds, by score (none plays a ranked mode on this
    /// stand-in, so each scores 0) and then by role id.
    /// </summary>
    private void HandleRankTop(CSPlayerRankTopReq req, uint seq)
    {
        CSPlayerRankTopRes res = new CSPlayerRankTopRes();
        res.iRankType = req.iRankType;
        res.wStartIdx = (ushort)System.Math.Max(0, req.iStartIdx);
        List<GuestAccount> roles = server.Roles();
        for (int i = res.wStartIdx; i < roles.Count && res.wCount < res.astPlayers.Length && (req.iNum <= 0 || res.wCount < req.iNum); i++)
        {
            CSSinglePlayerRankData player = res.astPlayers[res.wCount++];
            player.ullPlayerID = roles[i].RoleGID;
            player.szName = Encoding.UTF8.GetBytes(roles[i].RoleName);
        }
        Send((ushort)MsgID.MSGID_PLAYER_RANK_TOP_RES, seq, res);
    }
}
