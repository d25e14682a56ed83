// Stands in for the game's server: the answers to PVP and team PVE -- the match server list, teams (create, invite, answer an invitation, ready, quit, start, heartbeat, member refresh), single matches and cancelling them, and the weapon and armour schemes. A match found is announced to each of its roles with the match server's url.
using System;
using System.Collections.Generic;
using System.Text;
using protocol;

public partial class GameSession
{
    private const int TEAM_MAX_MEMBERS = 4;
    /// <summary>
    /// Seconds a team stays open from its making.
    /// </summary>
    private const int TEAM_LIFETIME = 600;
    /// <summary>
    /// The answer to an armour scheme that is not the role's (the client's
    /// ERR_CODE.TEAM_ERR_UNVALID_AEMERID).
    /// </summary>
    private const int TEAM_ERR_UNVALID_AEMERID = 11206;
    /// <summary>
    /// The answer to an invitee who is not online (the client's ERR_CODE.TEAM_ENO_INVITEE_OFFLINE).
    /// </summary>
    private const int TEAM_ENO_INVITEE_OFFLINE = 11201;

    private bool HandlePvpRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_ROOM_OP_REQ:
                return HandleRoomOp(body.stRoomReq, seq);
            case MsgID.MSGID_TEAM_OP_REQ:
                return HandleTeamOp(body.stTeamReq, seq);
            case MsgID.MSGID_EQUIP_SCHEME_REQ:
                return HandleWeaponPlans(body.stEquipSchemeReq, seq);
            case MsgID.MSGID_ARMER_EQUIP_REQ:
                return HandleArmourSchemes(body.stArmerSchemeReq, seq);
        }
        return false;
    }

    /// <summary>
    /// The match servers: this server's one, for every room type.
    /// </summary>
    private bool HandleRoomOp(CSRoomReq req, uint seq)
    {
        CSRoomRsp rsp = new CSRoomRsp();
        rsp.chOperation = req.chOperation;
        PvpSvrInfo info = new PvpSvrInfo();
        info.iPvpSvrID = 1;
        info.chIsRecommendJoin = 1;
        info.iSupportRoomTypeFlag = (1 << (int)RoomType.RoomType_MaxType) - 2;
        info.szPvpSvrIP = CString(server.Match.Url, info.szPvpSvrIP.Length);
        switch ((RoomOpType)req.chOperation)
        {
            case RoomOpType.EnumRoomOpType_GET_SERVER_LIST:
                CSRoomListPvpSvrRsp list = (CSRoomListPvpSvrRsp)rsp.stRoomDataRes.select(req.chOperation);
                list.iPvpSvrNum = 1;
                list.astPvpSvrList[0] = info;
                break;
            case RoomOpType.EnumRoomOpType_GET_SIMPLE_PVP_SVR_INFO:
                CSRoomListSimplePvpSvrInfoRsp simple = (CSRoomListSimplePvpSvrInfoRsp)rsp.stRoomDataRes.select(req.chOperation);
                simple.iPvpSvrNum = 1;
                simple.astPvpSvrList[0] = info;
                break;
            case RoomOpType.EnumRoomOpType_GET_RECOMMEND_PVP_SVR_INFO:
                ((CSRoomGetRecommendPvpSvrInfoRsp)rsp.stRoomDataRes.select(req.chOperation)).stRecommondPvpSvrInfo = info;
                break;
            default:
                return false;
        }
        Send((ushort)MsgID.MSGID_ROOM_OP_RSP, seq, rsp);
        return true;
    }

    private bool HandleTeamOp(CSTeamReq req, uint seq)
    {
        CSTeamRsp rsp = new CSTeamRsp();
        rsp.chOperation = req.chOperation;
        rsp.stTeamDataRes.construct(req.chOperation);
        CSTeamDataReq data = req.stTeamDataReq;
        lock (server.Teams)
        {
            PvpTeam team;
            server.Teams.TryGetValue(account.TeamID, out team);
            switch ((CSTEAM_OPTYPE)req.chOperation)
            {
                case CSTEAM_OPTYPE.OP_CREATETEAM_REQ:
                    rsp.iEno = CreateTeam(data.stTeamCreateReq, team);
                    break;
                case CSTEAM_OPTYPE.OP_INVITE_REQ:
                    rsp.iEno = Invite(data.stTeamInviteReq, team);
                    rsp.stTeamDataRes.stTeamInviteRsp.ullInviteeID = data.stTeamInviteReq.ullInviteeID;
                    rsp.stTeamDataRes.stTeamInviteRsp.ullTeamID = data.stTeamInviteReq.ullTeamID;
                    break;
                case CSTEAM_OPTYPE.OP_BEINVITE_REQ:
                    rsp.iEno = AnswerInvitation(data.stTeamBeInviteReq, team);
                    rsp.stTeamDataRes.stTeamBeInviteRsp.ullInviterID = data.stTeamBeInviteReq.ullInviterID;
                    break;
                case CSTEAM_OPTYPE.OP_READY_REQ:
                    rsp.iEno = Ready(data.stTeamReadyReq, team);
                    rsp.stTeamDataRes.stTeamReadyRsp.chReadyStatus = data.stTeamReadyReq.chReadyStatus;
                    break;
                case CSTEAM_OPTYPE.OP_QUITTEAM_REQ:
                    rsp.iEno = team == null ? protocolMacros.TEAM_ENO_NOEXIST_TEAM : Quit(team);
                    break;
                case CSTEAM_OPTYPE.OP_SINGLEMATCH_REQ:
                    rsp.iEno = SingleMatch(data.stTeamSingleReq, team, seq, rsp);
                    return true;
                case CSTEAM_OPTYPE.OP_START_REQ:
                    rsp.iEno = StartTeam(data.stTeamStartReq, team, seq, rsp);
                    return true;
                case CSTEAM_OPTYPE.OP_CANCEL_REQ:
                    rsp.iEno = Cancel(team);
                    break;
                case CSTEAM_OPTYPE.OP_BREATH_REQ:
                    rsp.iEno = Breath(data.stTeamBreathReq, team, rsp.stTeamDataRes.stTeamBreathRsp);
                    break;
                case CSTEAM_OPTYPE.OP_MEMBERREFRESH_REQ:
                    rsp.iEno = RefreshMember(team);
                    break;
                default:
                    return false;
            }
        }
        Send((ushort)MsgID.MSGID_TEAM_OP_RSP, seq, rsp);
        return true;
    }

    /// <summary>
    /// A role in no team makes one and leads it; a team PVE team needs its level.
    /// </summary>
    private int CreateTeam(CSTeamCreateReq req, PvpTeam team)
    {
        if (team != null)
        {
            return protocolMacros.TEAM_ENO_REPEAT_ENTER;
        }
        if (req.iRoomType == (int)RoomType.RoomType_TeamPVE && req.iMapID <= 0)
        {
            return protocolMacros.ROOM_ENO_NOT_MATCH_MAP;
        }
        if (!WearArmour(req.iArmerSchemeID, req.stArmerEquipScheme))
        {
            return TEAM_ERR_UNVALID_AEMERID;
        }
        team = new PvpTeam();
        team.Info.ullTeamID = server.NextTeamID++;
        team.Info.ullMasterID = account.RoleGID;
        team.Info.iRoomType = req.iRoomType;
        team.Info.iMapID = req.iMapID;
        team.Info.iHardLevel = req.iHardLevel;
        team.Info.iMatchSubType = req.iMatchSubType;
        team.Info.iCreateTime = (int)GameServer.Now();
        team.Info.iStartMember = 1;
        team.Info.iMatchMember = TEAM_MAX_MEMBERS;
        team.Members.Add(Member(req.chNetworkType, req.iNetworkDelay));
        server.Teams.Add(team.Info.ullTeamID, team);
        account.TeamID = team.Info.ullTeamID;
        SyncTeam(team);
        return 0;
    }

    /// <summary>
    /// A member invites an online role into its team while it has room.
    /// </summary>
    private int Invite(CSTeamInviteReq req, PvpTeam team)
    {
        if (team == null || team.Info.ullTeamID != req.ullTeamID)
        {
            return protocolMacros.TEAM_ENO_NOEXIST_TEAM;
        }
        if (team.Members.Count >= TEAM_MAX_MEMBERS)
        {
            return protocolMacros.TEAM_ENO_TEAM_FULL;
        }
        if (team.Invited.Contains(req.ullInviteeID))
        {
            return protocolMacros.TEAM_ENO_ALREADY_INTIVE;
        }
        GameSession invitee = server.SessionOf(req.ullInviteeID);
        if (invitee == null || req.ullInviteeID == account.RoleGID)
        {
            return TEAM_ENO_INVITEE_OFFLINE;
        }
        team.Invited.Add(req.ullInviteeID);
        CSTeamNotify notify = TeamNotify(CSTEAM_OPTYPE.OP_INVITE_NOTIFY);
        CSTeamInviteNotify invitation = notify.stTeamDataNotify.stTeamInviteNtf;
        invitation.ullInviterID = account.RoleGID;
        invitation.chSource = req.chSource;
        invitation.stTeamInfo = team.Info;
        invitation.szInviterName = CString(account.RoleName, invitation.szInviterName.Length);
        invitee.Send((ushort)MsgID.MSGID_TEAM_OP_NOTIFY, 0, notify);
        return 0;
    }

    /// <summary>
    /// An invited role accepts (result 0: it joins the team if it is in none and the team has room)
    /// or refuses; the inviter hears a refusal.
    /// </summary>
    private int AnswerInvitation(CSTeamBeInviteReq req, PvpTeam own)
    {
        PvpTeam team;
        if (!server.Teams.TryGetValue(req.ullTeamID, out team) || !team.Invited.Remove(account.RoleGID))
        {
            return protocolMacros.TEAM_ENO_NOEXIST_TEAM;
        }
        if (req.iResult != 0)
        {
            GameSession inviter = server.SessionOf(req.ullInviterID);
            if (inviter != null)
            {
                CSTeamNotify notify = TeamNotify(CSTEAM_OPTYPE.OP_BEINVITE_NOTIFY);
                notify.stTeamDataNotify.stTeamBeInviteNtf.ullTeamID = req.ullTeamID;
                notify.stTeamDataNotify.stTeamBeInviteNtf.ullInviteeID = account.RoleGID;
                notify.stTeamDataNotify.stTeamBeInviteNtf.iResult = req.iResult;
                inviter.Send((ushort)MsgID.MSGID_TEAM_OP_NOTIFY, 0, notify);
            }
            return 0;
        }
        if (own != null)
        {
            return protocolMacros.TEAM_ENO_REPEAT_ENTER;
        }
        if (team.Members.Count >= TEAM_MAX_MEMBERS)
        {
            return protocolMacros.TEAM_ENO_TEAM_FULL;
        }
        if (!WearArmour(req.iArmerSchemeID, req.stArmerEquipScheme))
        {
            return TEAM_ERR_UNVALID_AEMERID;
        }
        team.Members.Add(Member(req.chNetworkType, req.iNetworkDelay));
        account.TeamID = team.Info.ullTeamID;
        SyncTeam(team);
        return 0;
    }

    private int Ready(CSTeamReadyReq req, PvpTeam team)
    {
        TmpTeamMember me = team == null ? null : team.Members.Find(m => m.ullRoleID == account.RoleGID);
        if (me == null)
        {
            return protocolMacros.TEAM_ENO_NOEXIST_TEAM;
        }
        me.bIsReady = (byte)req.chReadyStatus;
        CSTeamNotify notify = TeamNotify(CSTEAM_OPTYPE.OP_READY_NOTIFY);
        notify.stTeamDataNotify.stTeamReadyNtf.ullRoleID = account.RoleGID;
        notify.stTeamDataNotify.stTeamReadyNtf.chReadyStatus = req.chReadyStatus;
        NotifyTeam(team, notify, account.RoleGID);
        return 0;
    }

    /// <summary>
    /// The role leaves its team; the first member left leads it, and an empty team is gone.
    /// </summary>
    private int Quit(PvpTeam team)
    {
        team.Members.RemoveAll(m => m.ullRoleID == account.RoleGID);
        account.TeamID = 0;
        if (team.Members.Count == 0)
        {
            server.Teams.Remove(team.Info.ullTeamID);
            return 0;
        }
        team.Info.ullMasterID = team.Members[0].ullRoleID;
        CSTeamNotify notify = TeamNotify(CSTEAM_OPTYPE.OP_QUITTEAM_NOTIFY);
        notify.stTeamDataNotify.stTeamQuitNtf.ullRoleID = account.RoleGID;
        notify.stTeamDataNotify.stTeamQuitNtf.ullMasterID = team.Info.ullMasterID;
        NotifyTeam(team, notify, 0);
        return 0;
    }

    /// <summary>
    /// A role in no team and no match asks for a match of the room type on its own; once answered
    /// it is placed in one at once (no opponent is played) and told where to join it.
    /// </summary>
    private int SingleMatch(CSTeamSingleReq req, PvpTeam team, uint seq, CSTeamRsp rsp)
    {
        if (team != null)
        {
            rsp.iEno = protocolMacros.TEAM_ENO_REPEAT_ENTER;
        }
        else if (server.Match.RoomOf(account.RoleGID) != null)
        {
            rsp.iEno = protocolMacros.MATCH_ENO_ALREADY_IN_MATCH;
        }
        else if (!WearArmour(req.iArmerSchemeID, req.stArmerEquipScheme))
        {
            rsp.iEno = TEAM_ERR_UNVALID_AEMERID;
        }
        Send((ushort)MsgID.MSGID_TEAM_OP_RSP, seq, rsp);
        if (rsp.iEno == 0)
        {
            List<ulong> roles = new List<ulong>();
            roles.Add(account.RoleGID);
            FoundMatch(server.Match.Place(roles, req.iRoomType, req.chMatchSubType, req.iMapID), roles);
        }
        return rsp.iEno;
    }

    /// <summary>
    /// The leader starts its team's match once enough members are in and all others are ready;
    /// the members hear the start and every one is told where to join.
    /// </summary>
    private int StartTeam(CSTeamStartReq req, PvpTeam team, uint seq, CSTeamRsp rsp)
    {
        List<ulong> roles = new List<ulong>();
        if (team == null)
        {
            rsp.iEno = protocolMacros.TEAM_ENO_NOEXIST_TEAM;
        }
        else if (team.Info.ullMasterID != account.RoleGID)
        {
            rsp.iEno = protocolMacros.TEAM_ENO_MASTER_ONLY;
        }
        else if (team.Members.Count < team.Info.iStartMember)
        {
            rsp.iEno = protocolMacros.TEAM_ENO_MEMBER_NOENOUGH;
        }
        else if (!WearArmour(req.iArmerSchemeID, req.stArmerEquipScheme))
        {
            rsp.iEno = TEAM_ERR_UNVALID_AEMERID;
        }
        else
        {
            foreach (TmpTeamMember member in team.Members)
            {
                if (member.ullRoleID != account.RoleGID && member.bIsReady == 0)
                {
                    rsp.iEno = protocolMacros.TEAM_ENO_NOALL_READY;
                }
                else if (server.Match.RoomOf(member.ullRoleID) != null)
                {
                    rsp.iEno = protocolMacros.MATCH_ENO_ALREADY_IN_MATCH;
                }
                roles.Add(member.ullRoleID);
            }
        }
        Send((ushort)MsgID.MSGID_TEAM_OP_RSP, seq, rsp);
        if (rsp.iEno == 0)
        {
            NotifyTeam(team, TeamNotify(CSTEAM_OPTYPE.OP_START_NOTIFY), account.RoleGID);
            FoundMatch(server.Match.Place(roles, team.Info.iRoomType, team.Info.iMatchSubType, team.Info.iMapID), roles);
        }
        return rsp.iEno;
    }

    /// <summary>
    /// Stops waiting for a match that has not started: the role's team (or the role alone) leaves
    /// its room, and the other members hear it.
    /// </summary>
    private int Cancel(PvpTeam team)
    {
        MatchRoom room = server.Match.RoomOf(account.RoleGID);
        if (room == null || room.Started)
        {
            return protocolMacros.MATCH_ENO_SESSION_STATE_ERR;
        }
        server.Match.Leave(room, account.RoleGID);
        if (team != null)
        {
            foreach (TmpTeamMember member in team.Members)
            {
                server.Match.Leave(room, member.ullRoleID);
            }
            CSTeamNotify notify = TeamNotify(CSTEAM_OPTYPE.OP_CANCEL_NOTIFY);
            notify.stTeamDataNotify.stTeamCancelNtf.ullOperaterID = account.RoleGID;
            NotifyTeam(team, notify, account.RoleGID);
        }
        return 0;
    }

    /// <summary>
    /// The role's member entry is drawn again from what it holds now, and its team sees it.
    /// </summary>
    private int RefreshMember(PvpTeam team)
    {
        int index = team == null ? -1 : team.Members.FindIndex(m => m.ullRoleID == account.RoleGID);
        if (index < 0)
        {
            return protocolMacros.TEAM_ENO_NOEXIST_TEAM;
        }
        TmpTeamMember old = team.Members[index];
        TmpTeamMember member = Member(old.chNetworkType, old.iNetworkDelay);
        member.bIsReady = old.bIsReady;
        team.Members[index] = member;
        CSTeamNotify notify = TeamNotify(CSTEAM_OPTYPE.OP_MEMBERREFRESH_NOTIFY);
        notify.stTeamDataNotify.stTeamRefreshNtf.stTeamMember = member;
        NotifyTeam(team, notify, account.RoleGID);
        return 0;
    }

    /// <summary>
    /// A member's heartbeat carries its network; the answer gives every member's.
    /// </summary>
    private int Breath(CSTeamBreathReq req, PvpTeam team, CSTeamBreathRsp rsp)
    {
        TmpTeamMember me = team == null || team.Info.ullTeamID != req.ullTeamID ? null : team.Members.Find(m => m.ullRoleID == account.RoleGID);
        if (me == null)
        {
            return protocolMacros.TEAM_ENO_NOEXIST_TEAM;
        }
        me.chNetworkType = req.chNetworkType;
        me.iNetworkDelay = req.iNetworkDelay;
        rsp.iMemberCnt = Math.Min(team.Members.Count, rsp.astMemberNetworkInfo.Length);
        for (int i = 0; i < rsp.iMemberCnt; i++)
        {
            rsp.astMemberNetworkInfo[i].ullRoleId = team.Members[i].ullRoleID;
            rsp.astMemberNetworkInfo[i].chNetworkType = team.Members[i].chNetworkType;
            rsp.astMemberNetworkInfo[i].iNetworkDelay = team.Members[i].iNetworkDelay;
        }
        return 0;
    }

    /// <summary>
    /// Tells each role of a match its room and the match server's url.
    /// </summary>
    private void FoundMatch(MatchRoom room, List<ulong> roles)
    {
        foreach (ulong role in roles)
        {
            GameSession session = server.SessionOf(role);
            if (session == null)
            {
                continue;
            }
            CSMatchNotify notify = new CSMatchNotify();
            notify.chOperation = (sbyte)MatchOpType.MOT_NOTIFY_FOUND_OPPONENT;
            CSMatchResultNotify found = (CSMatchResultNotify)notify.stMatchDataNotify.select(notify.chOperation);
            found.ullRoomId = room.RoomID;
            found.ullRoleId = role;
            found.szPvpUrl = CString(server.Match.Url, (int)CSMatchResultNotify.LENGTH_szPvpUrl);
            found.iRoomType = room.RoomType;
            found.iMatchSubType = room.MatchSubType;
            session.Send((ushort)MsgID.MSGID_MATCH_NOTIFY, 0, notify);
        }
    }

    /// <summary>
    /// The role as its team shows it.
    /// </summary>
    private TmpTeamMember Member(sbyte networkType, int networkDelay)
    {
        TmpTeamMember member = new TmpTeamMember();
        member.ullRoleID = account.RoleGID;
        member.szPlayerName = CString(account.RoleName, (int)TmpTeamMember.LENGTH_szPlayerName);
        member.bTeamSide = 1;
        member.chNetworkType = networkType;
        member.iNetworkDelay = networkDelay;
        lock (account)
        {
            member.iLevel = account.MainRole == null ? 0 : account.MainRole.iLevel;
            WeaponDetail weapon = account.PlayList.Count == 0 ? null : account.Weapons.Find(w => w.iId == account.PlayList[0].iMainHandID);
            if (weapon != null)
            {
                member.iWeaponResID = weapon.iResId;
                member.bWeaponQuality = weapon.bQuality;
                member.nWeaponLevel = weapon.nLevel;
            }
            member.iPVPLadderLevel = account.Pvp.iPVPLadderLevel;
            member.iPVPStandmodeElo = account.Pvp.iEloValue;
            member.iPVPFreemoveElo = account.Pvp.iFreeModeEloValue;
            member.iFreeMoveLadderLevel = account.Pvp.iFreeMoveLadderLevel;
        }
        return member;
    }

    /// <summary>
    /// Takes the armour scheme a request says the role wears, if it is one of the role's schemes
    /// and every piece in it is one the role owns; it becomes the role's scheme in use.
    /// </summary>
    private bool WearArmour(int schemeID, ArmerEquipScheme scheme)
    {
        lock (account)
        {
            if (scheme == null || schemeID < 1 || schemeID > account.ArmerSchemes.iSchemeNum)
            {
                return false;
            }
            for (int part = 0; part < scheme.iArmerPartNum && part < scheme.ArmerSet.Length; part++)
            {
                int piece = scheme.ArmerSet[part];
                if (piece != 0 && !account.Armers.Exists(a => a.iArmerId == piece))
                {
                    return false;
                }
            }
            account.ArmerSchemes.astSchemeList[schemeID - 1] = scheme;
            account.ArmerSchemes.iCurSchemeID = schemeID;
        }
        return true;
    }

    /// <summary>
    /// The weapon plans as the account keeps them (GuestAccount.WeaponPlans): the first, the only
    /// one unlocked, starts as the main role's hands.
    /// </summary>
    private bool HandleWeaponPlans(CSEquipSchemeGameReq req, uint seq)
    {
        if (req.chOperation != (sbyte)EquipSchemeOpType.EquipSchemeOpType_Query)
        {
            return false;
        }
        CSEquipSchemeGameRsp rsp = new CSEquipSchemeGameRsp();
        rsp.chOperation = req.chOperation;
        CSEquipSchemeQueryRsp plans = (CSEquipSchemeQueryRsp)rsp.stEquipSchemeDataRsp.select(req.chOperation);
        plans.iEquipSchemeArrayCount = protocolMacros.MAX_EQUIP_SCHEME_COUNT;
        plans.iCurrSchemeId = 1;
        lock (account)
        {
            account.WeaponPlans().CopyTo(plans.astEquipSchemeArray, 0);
        }
        Send((ushort)MsgID.MSGID_EQUIP_SCHEME_RSP, seq, rsp);
        return true;
    }

    /// <summary>
    /// The armour schemes: choosing the one in use (it must be one the role has); an update or a
    /// refresh is answered with the scheme in use, the pieces themselves coming with the next team
    /// or room request.
    /// </summary>
    private bool HandleArmourSchemes(CSArmerSchemeReq req, uint seq)
    {
        CSArmerSchemeRsp rsp = new CSArmerSchemeRsp();
        rsp.chOperation = req.chOperation;
        rsp.stArmerSchemeDataRsp.select(req.chOperation);
        lock (account)
        {
            if (req.chOperation == protocolMacros.ArmerSchemeOpType_Select)
            {
                int scheme = req.stArmerSchemeDataReq.stArmerSchemeSelReq.iSchemeId;
                if (scheme < 1 || scheme > account.ArmerSchemes.iSchemeNum)
                {
                    rsp.iEno = protocolMacros.ARMER_ERR_REQ_PARAMETER;
                }
                else
                {
                    account.ArmerSchemes.iCurSchemeID = scheme;
                }
                rsp.stArmerSchemeDataRsp.stArmerSchemeSelRsp.iSchemeId = account.ArmerSchemes.iCurSchemeID;
            }
            else if (req.chOperation == protocolMacros.ArmerSchemeOpType_Refresh)
            {
                rsp.stArmerSchemeDataRsp.stArmerSchemeRefreshRsp.iSchemeId = account.ArmerSchemes.iCurSchemeID;
            }
        }
        Send((ushort)MsgID.MSGID_ARMER_EQUIP_RES, seq, rsp);
        return true;
    }

    private static CSTeamNotify TeamNotify(CSTEAM_OPTYPE op)
    {
        CSTeamNotify notify = new CSTeamNotify();
        notify.chOperation = (sbyte)op;
        notify.stTeamDataNotify.construct((long)op);
        return notify;
    }

    /// <summary>
    /// Sends every member the team as it stands.
    /// </summary>
    private void SyncTeam(PvpTeam team)
    {
        CSTeamNotify notify = TeamNotify(CSTEAM_OPTYPE.OP_SYNC_DATA_NOTIFY);
        CSTeamSyncDataNotify sync = notify.stTeamDataNotify.stTeamSyncDataNtf;
        team.Info.iLeaveTime = Math.Max(0, TEAM_LIFETIME - ((int)GameServer.Now() - team.Info.iCreateTime));
        sync.stTeamInfo = team.Info;
        sync.iCount = team.Members.Count;
        team.Members.CopyTo(sync.astMemberList);
        NotifyTeam(team, notify, 0);
    }

    /// <summary>
    /// Sends the team's online members, but the one given, a notice.
    /// </summary>
    private void NotifyTeam(PvpTeam team, CSTeamNotify notify, ulong except)
    {
        foreach (TmpTeamMember member in team.Members)
        {
            GameSession session = member.ullRoleID == except ? null : server.SessionOf(member.ullRoleID);
            if (session != null)
            {
                session.Send((ushort)MsgID.MSGID_TEAM_OP_NOTIFY, 0, notify);
            }
        }
    }

    /// <summary>
    /// A string as the protocol's fixed fields hold it: UTF-8, cut to leave room for its ending 0.
    /// </summary>
    private static byte[] CString(string text, int length)
    {
        byte[] bytes = new byte[length];
        byte[] utf8 = Encoding.UTF8.GetBytes(text ?? string.Empty);
        Array.Copy(utf8, bytes, Math.Min(utf8.Length, length - 1));
        return bytes;
    }
}
