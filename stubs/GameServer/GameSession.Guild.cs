// Stands in for the game's server: the answers to the guild list, its applications and members (MSGID_GUILD_HR_REQ), its management, the daily sign, its log, the guild ranks, expansion and the liveness gifts.
using System;
using System.Collections.Generic;
using System.Text;
using protocol;
using tdrStruct;

public partial class GameSession
{
    private const sbyte GUILD_MEMBER = protocolMacros.GUILD_POSITION_MEMBERS;
    private const sbyte GUILD_ADMIN = protocolMacros.GUILD_POSITION_ADMIN;
    private const sbyte GUILD_CAPTAIN = protocolMacros.GUILD_POSITION_CAPTAIN;

    private bool HandleGuildRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_QUERY_GUILD_LIST_REQ:
                HandleGuildList(body.stQueryGuildListReq, seq);
                return true;
            case MsgID.MSGID_GUILD_HR_REQ:
                return HandleGuildHR(body.stGuildHRReq, seq);
            case MsgID.MSGID_MANAGEMENT_GUILD_REQ:
                return HandleGuildManagement(body.stManagementGuildReq, seq);
            case MsgID.MSGID_QUERY_GUILD_SIGN_REQ:
                HandleGuildSign(seq);
                return true;
            case MsgID.MSGID_QUERY_GUILD_LOG_REQ:
                HandleGuildLog(seq);
                return true;
            case MsgID.MSGID_QUERY_GUILD_RANK_LIST_REQ:
                HandleGuildRankList(body.stQueryGuildRankListReq, seq);
                return true;
            case MsgID.MSGID_GUILD_GET_RANK_DETAIL_REQ:
                HandleGuildRankDetail(body.stQueryGuildRankDetailReq, seq);
                return true;
            case MsgID.MSGID_GUILD_DILATATION_REQ:
                HandleGuildDilatation(body.stGuildDilatationReq, seq);
                return true;
            case MsgID.MSGID_GUILD_LIVENESS_GIFT_CFG_REQ:
                HandleGuildGiftConfig(seq);
                return true;
            case MsgID.MSGID_GUILD_GET_LIVENESS_GIFT_REQ:
                HandleGuildGift(body.stGuildGetLivenessGiftReq, seq);
                return true;
        }
        return false;
    }

    /// <summary>Sends a message to each of the roles that is signed in.</summary>
    private void SendTo(List<ulong> roles, MsgID msgID, protocol.tsf4g_csharp_interface msg)
    {
        foreach (ulong role in roles)
        {
            GameSession session = server.SessionOf(role);
            if (session != null)
            {
                session.Send((ushort)msgID, 0, msg);
            }
        }
    }

    // ------------------------------------------------------------------ the guild list

    /// <summary>
    /// The guilds whose name holds the key word or whose id it is (all for none), the most lively
    /// first, with their leader and member count.
    /// </summary>
    private void HandleGuildList(CSQueryGuildListReq req, uint seq)
    {
        CSQueryGuildListRsp res = new CSQueryGuildListRsp();
        string key = NameOf(req.szKeyWord);
        lock (server.GuildLock)
        {
            foreach (GuildDetail guild in server.Guilds())
            {
                if (res.iNum == res.astGuildList.Length)
                {
                    break;
                }
                if (key.Length > 0 && !NameOf(guild.szName).Contains(key) && guild.ullID.ToString() != key)
                {
                    continue;
                }
                GuildSummary one = res.astGuildList[res.iNum++];
                one.ullID = guild.ullID;
                one.szName = guild.szName;
                one.wLevel = guild.wLevel;
                one.dwLiveness = guild.dwLiveness;
                one.dwRank = guild.dwRank;
                one.bBadge = guild.bBadge;
                one.dwMaxMemberNum = guild.dwMaxMemberNum;
                one.wMemberCount = guild.wMemberCount;
                one.bJoinState = guild.bJoinState;
                one.wLevelLimit = guild.wLevelLimit;
                one.szSlogon = guild.szSlogon;
                one.ullCaptainRoleID = guild.ullCaptainRoleID;
                one.szCaptainName = guild.szCaptainName;
            }
        }
        Send((ushort)MsgID.MSGID_QUERY_GUILD_LIST_RSP, seq, res);
    }

    // ------------------------------------------------------------------ applications and members

    private bool HandleGuildHR(CSGuildHRReq req, uint seq)
    {
        CSGuildHRRsp res = new CSGuildHRRsp();
        res.chOperation = req.chOperation;
        protocol.tsf4g_csharp_interface data = res.stDataRsp.select(req.chOperation);
        CSGuildHRNotify notify = new CSGuildHRNotify();
        List<ulong> tell = new List<ulong>();
        List<CSGuildHRNotify> more = new List<CSGuildHRNotify>();
        lock (account)
        {
            lock (server.GuildLock)
            {
                GuildDetail guild = server.GuildOf(account.GuildID);
                switch ((int)req.chOperation)
                {
                    case protocolMacros.CS_GUILD_HR_OP_TYPE_JOIN_APPLY:
                        ApplyToGuild(req.stDataReq.stApplyForJoinGuildReq, (CSApplyForJoinGuildRsp)data, notify, tell);
                        break;
                    case protocolMacros.CS_GUILD_HR_OP_TYPE_QUERY_APPLY_LIST:
                        ListApplicants(guild, (CSQueryApplyListRsp)data);
                        break;
                    case protocolMacros.CS_GUILD_HR_OP_TYPE_APPLY_GUILD_LIST:
                        CSQueryApplyGuildListRsp mine = (CSQueryApplyGuildListRsp)data;
                        foreach (GuildApplyInfo one in account.GuildApplications)
                        {
                            if (mine.iNum < mine.astGuildList.Length)
                            {
                                mine.astGuildList[mine.iNum++] = one;
                            }
                        }
                        break;
                    case protocolMacros.CS_GUILD_HR_OP_TYPE_CONFIRM_APPLY:
                        ConfirmApplicant(guild, req.stDataReq.stConfirmJoinApplyReq, (CSGuildConfirmJoinApplyRsp)data, notify, tell, more);
                        break;
                    case protocolMacros.CS_GUILD_HR_OP_TYPE_LEAVE:
                        ((CSLeaveGuildRsp)data).iEno = LeaveGuild(guild, notify, tell);
                        break;
                    case protocolMacros.CS_GUILD_HR_OP_TYPE_APPOINTMENT:
                        Appoint(guild, req.stDataReq.stGuildMemberAppointmentReq, (CSGuildMemberAppointmentRsp)data, notify, tell, more);
                        break;
                    case protocolMacros.CS_GUILD_HR_OP_TYPE_FIRED:
                        Fire(guild, req.stDataReq.stGuildMemberFiredReq, (CSGuildMemberFiredRsp)data, notify, tell);
                        break;
                    default:
                        return false;
                }
            }
        }
        Send((ushort)MsgID.MSGID_GUILD_HR_RSP, seq, res);
        if (tell.Count > 0)
        {
            SendTo(tell, MsgID.MSGID_GUILD_HR_NOTIFY, notify);
            foreach (CSGuildHRNotify next in more)
            {
                SendTo(tell, MsgID.MSGID_GUILD_HR_NOTIFY, next);
            }
        }
        return true;
    }

    private static CSGuildHRNotify HRNotify(CSGuildHRNotify notify, int op)
    {
        notify.chOperation = (sbyte)op;
        notify.stDataNotify.select(op);
        return notify;
    }

    /// <summary>The members who lead or run the guild (they see its applicants).</summary>
    private List<ulong> GuildAdmins(GuildDetail guild)
    {
        List<ulong> admins = new List<ulong>();
        foreach (ulong id in GameServer.Members(guild))
        {
            GuestAccount one = server.AccountOfRole(id);
            if (one != null && one.GuildPositionIn(guild) != GUILD_MEMBER)
            {
                admins.Add(id);
            }
        }
        return admins;
    }

    /// <summary>
    /// A role in no guild applies to one whose level limit it meets and that has room: a guild
    /// that needs no review takes it at once (bResult 1), one that does keeps the application
    /// (bResult 2) and tells its leader and admins; a second application is refused.
    /// </summary>
    private void ApplyToGuild(CSApplyForJoinGuildReq req, CSApplyForJoinGuildRsp rsp, CSGuildHRNotify notify, List<ulong> tell)
    {
        rsp.ullGuildID = req.ullGuildID;
        GuildDetail guild = server.GuildOf(req.ullGuildID);
        if (guild == null)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
        }
        else if (account.GuildID != 0)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_ALREADY_BEEN_JOIN;
        }
        else if (GameServer.Holds(guild.ApplyMemberList, guild.wApplyMemberCount, account.RoleGID))
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_IS_APPLY_MEMBER;
        }
        else if (guild.bJoinState == protocolMacros.GUILD_JOIN_STATE_PRIVATE)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_PRIVATE;
        }
        else if (RoleLevel(account) < guild.wLevelLimit)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_LEVEL_LIMIT;
        }
        else if (guild.wMemberCount >= guild.dwMaxMemberNum)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_TOTAL_MEMBER_LIMIT;
        }
        else if (guild.bJoinState == protocolMacros.GUILD_JOIN_STATE_UNLIMITED)
        {
            JoinGuild(guild, account, notify, tell);
            rsp.bResult = protocolMacros.GUILD_JOIN_RESULT_SUCCESS;
        }
        else if (!GameServer.AddID(guild.ApplyMemberList, ref guild.wApplyMemberCount, account.RoleGID))
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_APPLY_MAX_LIMIT;
        }
        else
        {
            GuildApplyInfo apply = new GuildApplyInfo();
            apply.ullGuildID = guild.ullID;
            apply.chState = (sbyte)GuildApplyState.GUILD_APPLY_STATE_NOT_AUDIT;
            apply.ullTime = GameServer.Now();
            account.GuildApplications.RemoveAll(delegate(GuildApplyInfo a) { return a.ullGuildID == guild.ullID; });
            account.GuildApplications.Add(apply);
            rsp.bResult = 2;
            CSApplyForJoinGuildNotify applied = HRNotify(notify, protocolMacros.CS_GUILD_HR_OP_TYPE_JOIN_APPLY).stDataNotify.stApplyForJoinGuildNotify;
            applied.ullRoleID = account.RoleGID;
            applied.stDetail = Applicant(account, apply.ullTime);
            tell.AddRange(GuildAdmins(guild));
            server.Log("role " + account.RoleGID + " applies to guild " + guild.ullID);
        }
    }

    private static int RoleLevel(GuestAccount one)
    {
        return one.MainRole != null ? one.MainRole.iLevel : 1;
    }

    private static ApplyForJoinGuildPlayer Applicant(GuestAccount one, ulong time)
    {
        ApplyForJoinGuildPlayer player = new ApplyForJoinGuildPlayer();
        player.ullRoleID = one.RoleGID;
        player.szName = CString(one.RoleName, (int)ApplyForJoinGuildPlayer.LENGTH_szName);
        player.wLevel = (ushort)RoleLevel(one);
        player.ullTime = time;
        return player;
    }

    /// <summary>
    /// A role joins: it leaves every other guild's applicants, its place starts afresh, the log
    /// tells of it, and the members (the role among them) are sent its member detail.
    /// </summary>
    private void JoinGuild(GuildDetail guild, GuestAccount one, CSGuildHRNotify notify, List<ulong> tell)
    {
        foreach (GuildDetail other in server.Guilds())
        {
            GameServer.RemoveID(other.ApplyMemberList, ref other.wApplyMemberCount, one.RoleGID);
        }
        one.GuildApplications.Clear();
        GameServer.AddID(guild.MemberList, ref guild.wMemberCount, one.RoleGID);
        one.SetGuild(guild.ullID);
        GameServer.AddGuildLog(guild, protocolMacros.GUILD_LOG_TYPE_JOIN, one.RoleName);
        GuildMemberDetail member = new GuildMemberDetail();
        member.ullRoleID = one.RoleGID;
        member.ullGuildID = guild.ullID;
        member.szName = CString(one.RoleName, (int)GuildMemberDetail.LENGTH_szName);
        member.szOpenID = Encoding.UTF8.GetBytes(one.OpenID);
        member.wLevel = (ushort)RoleLevel(one);
        server.WriteGuildMember(member, one, guild);
        HRNotify(notify, protocolMacros.CS_GUILD_HR_OP_TYPE_JOIN).stDataNotify.stJoinGuildNotify.stMemberDetail = member;
        tell.AddRange(GameServer.Members(guild));
        server.Log("role " + one.RoleGID + " joins guild " + guild.ullID);
    }

    /// <summary>The guild's applicants, to its members, with when each applied.</summary>
    private void ListApplicants(GuildDetail guild, CSQueryApplyListRsp rsp)
    {
        if (guild == null)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
            return;
        }
        for (int i = 0; i < guild.wApplyMemberCount && rsp.iNum < rsp.astPlayerList.Length; i++)
        {
            GuestAccount one = server.AccountOfRole(guild.ApplyMemberList[i]);
            if (one != null)
            {
                GuildApplyInfo apply = one.GuildApplications.Find(delegate(GuildApplyInfo a) { return a.ullGuildID == guild.ullID; });
                rsp.astPlayerList[rsp.iNum++] = Applicant(one, apply != null ? apply.ullTime : 0);
            }
        }
    }

    /// <summary>
    /// The leader or an admin agrees to an application (the applicant joins, if there is room) or
    /// refuses it (its application says so); the other admins are told it is answered.
    /// </summary>
    private void ConfirmApplicant(GuildDetail guild, CSGuildConfirmJoinApplyReq req, CSGuildConfirmJoinApplyRsp rsp, CSGuildHRNotify notify, List<ulong> tell, List<CSGuildHRNotify> more)
    {
        rsp.ullRoleID = req.ullRoleID;
        rsp.bResult = req.bResult;
        bool agree = req.bResult == protocolMacros.GUILD_CONFIRM_APPLY_AGREE;
        GuestAccount applicant = server.AccountOfRole(req.ullRoleID);
        if (guild == null)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
        }
        else if (account.GuildPositionIn(guild) == GUILD_MEMBER)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_PERMISSION_DENIED;
        }
        else if (applicant == null || !GameServer.Holds(guild.ApplyMemberList, guild.wApplyMemberCount, req.ullRoleID))
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_APPLY_NO_EXIST;
        }
        else if (applicant.GuildID != 0)
        {
            // It made or joined a guild since.
            GameServer.RemoveID(guild.ApplyMemberList, ref guild.wApplyMemberCount, req.ullRoleID);
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_ALREADY_BEEN_JOIN;
        }
        else if (agree && guild.wMemberCount >= guild.dwMaxMemberNum)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_TOTAL_MEMBER_LIMIT;
        }
        else
        {
            List<ulong> admins = GuildAdmins(guild);
            admins.Remove(account.RoleGID);
            CSGuildHRNotify answered = HRNotify(new CSGuildHRNotify(), protocolMacros.CS_GUILD_HR_OP_TYPE_CONFIRM_APPLY);
            answered.stDataNotify.stConfirmJoinApplyNotify.ullRoleID = req.ullRoleID;
            answered.stDataNotify.stConfirmJoinApplyNotify.bResult = req.bResult;
            if (agree)
            {
                JoinGuild(guild, applicant, notify, tell);
                more.Add(answered);
            }
            else
            {
                GameServer.RemoveID(guild.ApplyMemberList, ref guild.wApplyMemberCount, req.ullRoleID);
                GuildApplyInfo apply = applicant.GuildApplications.Find(delegate(GuildApplyInfo a) { return a.ullGuildID == guild.ullID; });
                if (apply != null)
                {
                    apply.chState = (sbyte)GuildApplyState.GUILD_APPLY_STATE_DISAGREE;
                }
                notify.chOperation = answered.chOperation;
                notify.stDataNotify = answered.stDataNotify;
                tell.AddRange(admins);
                server.Log("guild " + guild.ullID + " refuses role " + req.ullRoleID);
            }
        }
    }

    /// <summary>
    /// A member leaves, and the others are told; the leader may not while others remain, and a
    /// guild its last member leaves is no more.
    /// </summary>
    private int LeaveGuild(GuildDetail guild, CSGuildHRNotify notify, List<ulong> tell)
    {
        if (guild == null)
        {
            return (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
        }
        if (guild.ullCaptainRoleID == account.RoleGID && guild.wMemberCount > 1)
        {
            return (int)GuildErrCode.GUILD_ERR_LEAVE_GUILD_CAPTAION_LIMIT;
        }
        GameServer.RemoveID(guild.MemberList, ref guild.wMemberCount, account.RoleGID);
        account.SetGuild(0);
        GameServer.AddGuildLog(guild, protocolMacros.GUILD_LOG_TYPE_LEAVE, account.RoleName);
        if (guild.wMemberCount == 0)
        {
            server.RemoveGuild(guild);
        }
        HRNotify(notify, protocolMacros.CS_GUILD_HR_OP_TYPE_LEAVE).stDataNotify.stLeaveGuildNotify.ullRoleID = account.RoleGID;
        tell.AddRange(GameServer.Members(guild));
        server.Log("role " + account.RoleGID + " leaves guild " + guild.ullID);
        return 0;
    }

    /// <summary>
    /// The leader makes another member an admin or a plain member again, or hands the guild over
    /// (the old leader becomes a member); every member is told of each change.
    /// </summary>
    private void Appoint(GuildDetail guild, CSGuildMemberAppointmentReq req, CSGuildMemberAppointmentRsp rsp, CSGuildHRNotify notify, List<ulong> tell, List<CSGuildHRNotify> more)
    {
        rsp.ullRoleID = req.ullMemberRoleID;
        rsp.chPosition = req.chPosition;
        GuestAccount member = server.AccountOfRole(req.ullMemberRoleID);
        if (guild == null)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_UPDATE_TITLE_NO_GUILD;
        }
        else if (guild.ullCaptainRoleID != account.RoleGID)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_MANAGEMENT_PERMISSION_DENIED;
        }
        else if (member == null || member == account || member.GuildID != guild.ullID)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_UPDATE_TITLE_NO_MEMBER;
        }
        else if (req.chPosition < GUILD_MEMBER || req.chPosition > GUILD_CAPTAIN)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_CREATE_GUILD_INVALID_PARAM;
        }
        else
        {
            int log = protocolMacros.GUILD_LOG_TYPE_APPOINTMENT_MEMBERS;
            if (req.chPosition == GUILD_CAPTAIN)
            {
                guild.ullCaptainRoleID = member.RoleGID;
                guild.szCaptainName = Encoding.UTF8.GetBytes(member.RoleName);
                member.GuildPosition = GUILD_MEMBER;
                account.GuildPosition = GUILD_MEMBER;
                CSGuildHRNotify stepDown = HRNotify(new CSGuildHRNotify(), protocolMacros.CS_GUILD_HR_OP_TYPE_APPOINTMENT);
                stepDown.stDataNotify.stGuildMemberAppointmentNotify.ullRoleID = account.RoleGID;
                stepDown.stDataNotify.stGuildMemberAppointmentNotify.chPosition = GUILD_MEMBER;
                more.Add(stepDown);
                log = protocolMacros.GUILD_LOG_TYPE_APPOINTMENT_CAPTAIN;
            }
            else
            {
                member.GuildPosition = req.chPosition;
                if (req.chPosition == GUILD_ADMIN)
                {
                    log = protocolMacros.GUILD_LOG_TYPE_APPOINTMENT_ADMIN;
                }
            }
            GameServer.AddGuildLog(guild, log, member.RoleName);
            CSGuildMemberAppointmentNotify appointed = HRNotify(notify, protocolMacros.CS_GUILD_HR_OP_TYPE_APPOINTMENT).stDataNotify.stGuildMemberAppointmentNotify;
            appointed.ullRoleID = member.RoleGID;
            appointed.chPosition = req.chPosition;
            tell.AddRange(GameServer.Members(guild));
            server.Log("guild " + guild.ullID + ": role " + member.RoleGID + " appointed " + req.chPosition);
        }
    }

    /// <summary>
    /// The leader puts an admin or a member out, an admin a member; the members and the one put
    /// out are told. Anyone else is refused.
    /// </summary>
    private void Fire(GuildDetail guild, CSGuildMemberFiredReq req, CSGuildMemberFiredRsp rsp, CSGuildHRNotify notify, List<ulong> tell)
    {
        rsp.ullRoleID = req.ullRoleID;
        GuestAccount member = server.AccountOfRole(req.ullRoleID);
        if (guild == null)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
        }
        else if (member == null || member.GuildID != guild.ullID)
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_UPDATE_TITLE_NO_MEMBER;
        }
        else if (account.GuildPositionIn(guild) == GUILD_MEMBER || account.GuildPositionIn(guild) <= member.GuildPositionIn(guild))
        {
            rsp.iEno = (int)GuildErrCode.GUILD_ERR_FIRED_PERMISSION_DENIED;
        }
        else
        {
            tell.AddRange(GameServer.Members(guild));
            GameServer.RemoveID(guild.MemberList, ref guild.wMemberCount, member.RoleGID);
            member.SetGuild(0);
            GameServer.AddGuildLog(guild, protocolMacros.GUILD_LOG_TYPE_FIRED, member.RoleName);
            HRNotify(notify, protocolMacros.CS_GUILD_HR_OP_TYPE_FIRED).stDataNotify.stGuildMemberFiredNotify.ullRoleID = member.RoleGID;
            server.Log("guild " + guild.ullID + " puts out role " + member.RoleGID);
        }
    }

    // ------------------------------------------------------------------ management

    /// <summary>
    /// The leader or an admin changes the notice, the slogan, the badge, how the guild takes new
    /// members or the level it takes them from; the other members are told the new value.
    /// </summary>
    private bool HandleGuildManagement(CSManagementGuildReq req, uint seq)
    {
        CSManagementGuildRsp res = new CSManagementGuildRsp();
        res.chOperation = req.chOperation;
        res.stDataRsp.select(req.chOperation);
        CSManagementGuildNotify notify = new CSManagementGuildNotify();
        notify.chOperation = req.chOperation;
        notify.stDataNotify.select(req.chOperation);
        CSManagementGuildDataReq data = req.stDataReq;
        List<ulong> tell = new List<ulong>();
        int eno = 0;
        lock (server.GuildLock)
        {
            GuildDetail guild = server.GuildOf(account.GuildID);
            if (guild == null)
            {
                eno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
            }
            else if (account.GuildPositionIn(guild) == GUILD_MEMBER)
            {
                eno = (int)GuildErrCode.GUILD_ERR_MANAGEMENT_PERMISSION_DENIED;
            }
            switch ((int)req.chOperation)
            {
                case protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_ANNOUNCEMENT:
                    byte[] notice = GuildText(data.stModifyGuildAnnouncementReq.szAnnouncement, GuildDetail.LENGTH_szAnnouncement, ref eno);
                    if (eno == 0)
                    {
                        guild.szAnnouncement = notice;
                    }
                    res.stDataRsp.stModifyGuildAnnouncementRsp.iEno = eno;
                    res.stDataRsp.stModifyGuildAnnouncementRsp.szAnnouncement = notice;
                    notify.stDataNotify.stModifyGuildAnnouncementNotify.szAnnouncement = notice;
                    break;
                case protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_SLOGON:
                    byte[] slogan = GuildText(data.stModifyGuildSlogonReq.szSlogon, GuildDetail.LENGTH_szSlogon, ref eno);
                    if (eno == 0)
                    {
                        guild.szSlogon = slogan;
                    }
                    res.stDataRsp.stModifyGuildSlogonRsp.iEno = eno;
                    res.stDataRsp.stModifyGuildSlogonRsp.szSlogon = slogan;
                    notify.stDataNotify.stModifyGuildSlogonNotify.szSlogon = slogan;
                    break;
                case protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_BADGE:
                    if (eno == 0)
                    {
                        guild.bBadge = data.stModifyGuildBadgeReq.bBadge;
                    }
                    res.stDataRsp.stModifyGuildBadgeRsp.iEno = eno;
                    notify.stDataNotify.stModifyGuildBadgeNotify.bBadge = data.stModifyGuildBadgeReq.bBadge;
                    break;
                case protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_JOIN_STATE:
                    byte state = data.stModifyGuildJoinStateReq.bJoinState;
                    if (eno == 0 && state > protocolMacros.GUILD_JOIN_STATE_PRIVATE)
                    {
                        eno = (int)GuildErrCode.GUILD_ERR_CREATE_GUILD_INVALID_PARAM;
                    }
                    if (eno == 0)
                    {
                        guild.bJoinState = state;
                    }
                    res.stDataRsp.stModifyGuildJoinStateRsp.iEno = eno;
                    notify.stDataNotify.stModifyGuildJoinStateNotify.bJoinState = state;
                    break;
                case protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_LEVEL_LIMIT:
                    ushort level = data.stModifyGuildLevelLimitReq.wLevelLimit;
                    if (eno == 0)
                    {
                        guild.wLevelLimit = level;
                    }
                    res.stDataRsp.stModifyGuildLevelLimitRsp.iEno = eno;
                    res.stDataRsp.stModifyGuildLevelLimitRsp.wLevelLimit = level;
                    notify.stDataNotify.stModifyGuildLevelLimitNotify.wLevelLimit = level;
                    break;
                default:
                    return false;
            }
            if (eno == 0)
            {
                tell.AddRange(GameServer.Members(guild));
                tell.Remove(account.RoleGID);
            }
        }
        Send((ushort)MsgID.MSGID_MANAGEMENT_GUILD_RSP, seq, res);
        SendTo(tell, MsgID.MSGID_MANAGEMENT_GUILD_NOTIFY, notify);
        return true;
    }

    /// <summary>A guild text as the client sent it, refused when it does not fit its field.</summary>
    private static byte[] GuildText(byte[] sent, uint length, ref int eno)
    {
        byte[] text = Encoding.UTF8.GetBytes(NameOf(sent));
        if (eno == 0 && text.Length >= length)
        {
            eno = (int)GuildErrCode.GUILD_ERR_CREATE_GUILD_INVALID_PARAM;
        }
        return text;
    }

    // ------------------------------------------------------------------ sign and log

    /// <summary>
    /// A member signs once a day: the liveness its guild's rank row gives (ResGuildRankCfg
    /// iAddLivenessBySign, within the member's and the guild's daily limits) goes to the member
    /// and the guild, whose rank follows its liveness.
    /// </summary>
    private void HandleGuildSign(uint seq)
    {
        CSGuildMemberSignRsp res = new CSGuildMemberSignRsp();
        lock (server.GuildLock)
        {
            GuildDetail guild = server.GuildOf(account.GuildID);
            if (guild == null)
            {
                res.iEno = (int)GuildErrCode.GUILD_ERR_GROWTH_NOTINGUILD;
            }
            else if (account.GuildSignDate != 0 && DateTimeOffset.FromUnixTimeSeconds(account.GuildSignDate).UtcDateTime.Date == GameServer.Today())
            {
                res.iEno = (int)GuildErrCode.GUILD_ERR_GROWTH_SIGNED;
            }
            else
            {
                account.RollGuildDay();
                GameServer.RollGuildDay(guild);
                ResGuildRankCfg rank = GameServer.GuildRank(guild.dwLiveness);
                int add = Math.Max(0, Math.Min(rank.iAddLivenessBySign, Math.Min(rank.iMaxMemberLivenessDaily - account.GuildDailyLiveness, rank.iMaxGuildLivenessDaily - (int)guild.dwDailyLiveness)));
                account.GuildLiveness += add;
                account.GuildWeeklyLiveness += add;
                account.GuildDailyLiveness += add;
                account.GuildSignTimes++;
                account.GuildSignDate = GameServer.Now();
                guild.dwLiveness += (uint)add;
                guild.dwDailyLiveness += (uint)add;
                guild.dwRank = (uint)GameServer.GuildRank(guild.dwLiveness).iRank;
                res.dwSignDate = account.GuildSignDate;
                res.iLivenessChange = add;
                res.stGrowth.iRank = (int)guild.dwRank;
                res.stGrowth.iLiveness = (int)guild.dwLiveness;
                res.stGrowth.iDailyLiveness = (int)guild.dwDailyLiveness;
                res.stRoleLiveness.iLiveness = account.GuildLiveness;
                res.stRoleLiveness.iWeeklyLiveness = account.GuildWeeklyLiveness;
                res.stRoleLiveness.iDailyLiveness = account.GuildDailyLiveness;
                res.stRoleLiveness.iSignCount = account.GuildSignTimes;
            }
        }
        Send((ushort)MsgID.MSGID_QUERY_GUILD_SIGN_RSP, seq, res);
    }

    /// <summary>The guild's log, the latest first, as many as the answer holds.</summary>
    private void HandleGuildLog(uint seq)
    {
        CSQueryGuildLogRsp res = new CSQueryGuildLogRsp();
        lock (server.GuildLock)
        {
            GuildDetail guild = server.GuildOf(account.GuildID);
            if (guild == null)
            {
                res.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_NO_EXIST;
            }
            else
            {
                res.iNum = Math.Min(guild.wGuildLogCount, res.astGuildLogList.Length);
                Array.Copy(guild.astGuildLogList, res.astGuildLogList, res.iNum);
            }
            Send((ushort)MsgID.MSGID_QUERY_GUILD_LOG_RSP, seq, res);
        }
    }

    // ------------------------------------------------------------------ ranks

    /// <summary>A member's PVP ladder score, or its free-move one (GuildRankType.TypeFreeMove).</summary>
    private static int RankScore(GuestAccount one, int flag)
    {
        return flag == (int)GuildRankType.TypeFreeMove ? one.Pvp.iFreeMoveLadderExp : one.Pvp.iPVPLadderExp;
    }

    private int GuildScore(GuildDetail guild, int flag)
    {
        int score = 0;
        foreach (ulong id in GameServer.Members(guild))
        {
            GuestAccount one = server.AccountOfRole(id);
            score += one != null ? RankScore(one, flag) : 0;
        }
        return score;
    }

    /// <summary>
    /// The guilds ranked by liveness, or by their members' PVP (chFlag 2) or free-move (3) ladder
    /// scores, then by id.
    /// </summary>
    private void HandleGuildRankList(CSQueryGuildRankListReq req, uint seq)
    {
        CSQueryGuildRankListRsp res = new CSQueryGuildRankListRsp();
        res.chFlag = req.chFlag;
        bool byScore = req.chFlag == (sbyte)GuildRankType.TypePVP || req.chFlag == (sbyte)GuildRankType.TypeFreeMove;
        lock (server.GuildLock)
        {
            List<GuildDetail> ranked = server.Guilds();
            Dictionary<ulong, int> scores = new Dictionary<ulong, int>();
            foreach (GuildDetail guild in ranked)
            {
                scores[guild.ullID] = byScore ? GuildScore(guild, req.chFlag) : (int)guild.dwLiveness;
            }
            ranked.Sort(delegate(GuildDetail a, GuildDetail b) { return scores[a.ullID] != scores[b.ullID] ? scores[b.ullID].CompareTo(scores[a.ullID]) : a.ullID.CompareTo(b.ullID); });
            foreach (GuildDetail guild in ranked)
            {
                if (res.iNum == res.astGuildList.Length)
                {
                    break;
                }
                CSGuildRankInfo one = res.astGuildList[res.iNum++];
                one.ullId = guild.ullID;
                one.wLevel = (ushort)guild.dwRank;
                one.dwLiveness = guild.dwLiveness;
                one.szName = guild.szName;
                one.bBadge = guild.bBadge;
                one.wMemberCount = guild.wMemberCount;
                one.dwMaxMemberNum = guild.dwMaxMemberNum;
                one.ullCaptainID = guild.ullCaptainRoleID;
                one.szCaptainName = guild.szCaptainName;
                one.iPvpScore = GuildScore(guild, (int)GuildRankType.TypePVP);
                one.iFreeMovePvpScore = GuildScore(guild, (int)GuildRankType.TypeFreeMove);
            }
        }
        Send((ushort)MsgID.MSGID_QUERY_GUILD_RANK_LIST_RSP, seq, res);
    }

    /// <summary>A guild's members by their PVP (or free-move) ladder score, and its total.</summary>
    private void HandleGuildRankDetail(CSQueryGuildRankDetailReq req, uint seq)
    {
        CSQueryGuildRankDetailRsp res = new CSQueryGuildRankDetailRsp();
        res.chFlag = req.chFlag;
        lock (server.GuildLock)
        {
            GuildDetail guild = server.GuildOf(req.ullId);
            if (guild == null)
            {
                res.iEno = (int)GuildErrCode.GUILD_ERR_QUERY_RANK_DETAIL_NO_GUILD;
            }
            else
            {
                List<GuestAccount> members = new List<GuestAccount>();
                foreach (ulong id in GameServer.Members(guild))
                {
                    GuestAccount one = server.AccountOfRole(id);
                    if (one != null)
                    {
                        members.Add(one);
                    }
                }
                members.Sort(delegate(GuestAccount a, GuestAccount b) { return RankScore(b, req.chFlag).CompareTo(RankScore(a, req.chFlag)); });
                foreach (GuestAccount one in members)
                {
                    res.iTotalScore += RankScore(one, req.chFlag);
                    if (res.iNum < res.astGuildRankDetail.Length)
                    {
                        CSGuildRankDetail row = res.astGuildRankDetail[res.iNum++];
                        row.ullMemberId = one.RoleGID;
                        row.szMemberName = CString(one.RoleName, (int)CSGuildRankDetail.LENGTH_szMemberName);
                        row.iRankScore = RankScore(one, req.chFlag);
                    }
                }
            }
        }
        Send((ushort)MsgID.MSGID_GUILD_GET_RANK_DETAIL_RSP, seq, res);
    }

    // ------------------------------------------------------------------ expansion and gifts

    /// <summary>
    /// A member spends expansion cards (ResGlobal.GUILD_DILATATION_ITEMID) to raise the guild's
    /// member limit, GUILD_MEMBERS_PER_CARD a card, up to the config's limit; the log tells of it
    /// and the other members are sent the new limit.
    /// </summary>
    private void HandleGuildDilatation(CSGuildDilatationReq req, uint seq)
    {
        CSGuildDilatationRsp res = new CSGuildDilatationRsp();
        List<ulong> tell = new List<ulong>();
        lock (account)
        {
            lock (server.GuildLock)
            {
                GuildDetail guild = server.GuildOf(account.GuildID);
                if (guild == null)
                {
                    res.iEno = (int)GuildErrCode.GUILD_ERR_DILATATION_NO_GUILD;
                }
                else if (req.iNum <= 0)
                {
                    res.iEno = (int)GuildErrCode.GUILD_ERR_DILATATION_INVALID_ARGUMENT;
                }
                else if (guild.dwMaxMemberNum + req.iNum * GameServer.GUILD_MEMBERS_PER_CARD > GameServer.GUILD_MEMBER_LIMIT)
                {
                    res.iEno = (int)GuildErrCode.GUILD_ERR_DILATATION_NUM_LIMIT;
                }
                else if (account.ItemCount(ResGlobal.GUILD_DILATATION_ITEMID) < req.iNum)
                {
                    res.iEno = (int)GuildErrCode.GUILD_ERR_DILATATION_CONSUM_FAIL;
                }
                else
                {
                    Give(ResGlobal.GUILD_DILATATION_ITEMID, -req.iNum);
                    guild.dwMaxMemberNum += (uint)(req.iNum * GameServer.GUILD_MEMBERS_PER_CARD);
                    GameServer.AddGuildLog(guild, req.iNum >= 10 ? protocolMacros.GUILD_LOG_TYPE_DILATATION_10 : protocolMacros.GUILD_LOG_TYPE_DILATATION_1, account.RoleName);
                    tell.AddRange(GameServer.Members(guild));
                    tell.Remove(account.RoleGID);
                }
                res.iNum = guild != null ? (int)guild.dwMaxMemberNum : 0;
            }
        }
        Send((ushort)MsgID.MSGID_GUILD_DILATATION_RSP, seq, res);
        CSGuildDilatationNotify notify = new CSGuildDilatationNotify();
        notify.iNum = res.iNum;
        SendTo(tell, MsgID.MSGID_GUILD_DILATATION_NOTIFY, notify);
    }

    /// <summary>The liveness gift's grades (ResGuildLivenessGiftCfg by iGrade): the day's liveness each needs and what it gives.</summary>
    private static List<ResGuildLivenessGiftCfg> GiftGrades()
    {
        List<ResGuildLivenessGiftCfg> grades = new List<ResGuildLivenessGiftCfg>(GameServer.Table<ResGuildLivenessGiftCfg>("ResGuildLivenessGiftCfg"));
        grades.Sort(delegate(ResGuildLivenessGiftCfg a, ResGuildLivenessGiftCfg b) { return a.iGrade.CompareTo(b.iGrade); });
        return grades;
    }

    private void HandleGuildGiftConfig(uint seq)
    {
        CSGuildLivenessGiftCfgRsp res = new CSGuildLivenessGiftCfgRsp();
        GuildLivenessGiftCfg cfg = res.stGuildLivenessGiftCfg;
        foreach (ResGuildLivenessGiftCfg grade in GiftGrades())
        {
            if (cfg.iNum == cfg.astLivenessGiftCfg.Length)
            {
                break;
            }
            GuildLivenessGiftCfgNode node = cfg.astLivenessGiftCfg[cfg.iNum++];
            node.iLiveness = grade.iLiveness;
            for (int i = 0; i < grade.iAwardCount && i < grade.astAwards.Length && i < node.astAwards.Length; i++)
            {
                AwardNode award = node.astAwards[node.iAwardCount++];
                award.iResID = grade.astAwards[i].iID;
                award.iRevID = grade.astAwards[i].iRevID;
                award.iNum = grade.astAwards[i].iNum;
            }
        }
        Send((ushort)MsgID.MSGID_GUILD_LIVENESS_GIFT_CFG_RSP, seq, res);
    }

    /// <summary>
    /// A member takes a grade's gift once a day, when its liveness today reaches the grade's; the
    /// awards are given and listed in the answer.
    /// </summary>
    private void HandleGuildGift(CSGuildGetLivenessGiftReq req, uint seq)
    {
        CSGuildGetLivenessGiftRsp res = new CSGuildGetLivenessGiftRsp();
        res.iGrade = req.iGrade;
        ResGuildLivenessGiftCfg grade = GiftGrades().Find(delegate(ResGuildLivenessGiftCfg g) { return g.iGrade == req.iGrade; });
        lock (account)
        {
            lock (server.GuildLock)
            {
                account.RollGuildDay();
                if (server.GuildOf(account.GuildID) == null)
                {
                    res.iEno = (int)GuildErrCode.GUILD_ERR_GROWTH_NOTINGUILD;
                }
                else if (grade == null)
                {
                    res.iEno = (int)GuildLivenessGiftErrCode.GUILD_LIVENESS_GIFT_CFG_UNINITIALIZED;
                }
                else if (account.GuildGiftsToday().Contains(req.iGrade))
                {
                    res.iEno = (int)GuildLivenessGiftErrCode.GUILD_LIVENESS_GIFT_ALREADY_GOT;
                }
                else if (account.GuildDailyLiveness < grade.iLiveness)
                {
                    res.iEno = (int)GuildLivenessGiftErrCode.GUILD_LIVENESS_GIFT_LIVENESS_NO_ENOUGH;
                }
            }
            if (res.iEno == 0)
            {
                account.GuildGiftsToday().Add(req.iGrade);
                GiveAwards(grade.astAwards, grade.iAwardCount);
                res.iAwardCount = Math.Min(grade.iAwardCount, res.astAwards.Length);
                for (int i = 0; i < res.iAwardCount; i++)
                {
                    res.astAwards[i].iResID = grade.astAwards[i].iID;
                    res.astAwards[i].iRevID = grade.astAwards[i].iRevID;
                    res.astAwards[i].iNum = grade.astAwards[i].iNum;
                }
            }
        }
        Send((ushort)MsgID.MSGID_GUILD_GET_LIVENESS_GIFT_RSP, seq, res);
    }
}
