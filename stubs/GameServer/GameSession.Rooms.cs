// Stands in for the game's server: the custom rooms' search and invitations (the rooms themselves are the match server's), the invite panel's online friends and guild members, the team's chat, kick, change and play-again, and the team level map's drop detail.
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public partial class GameSession
{
    /// <summary>
    /// The match server's id, as the server list names this server's one (GameSession.Pvp).
    /// </summary>
    private const int MATCH_SERVER_ID = 1;

    private bool HandleRoomsRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_ROOM_OP_REQ:
                return HandleRoomInvites(body.stRoomReq, seq);
            case MsgID.MSGID_TEAM_OP_REQ:
                return HandleTeamExtras(body.stTeamReq, seq);
            case MsgID.MSGID_FRIENDS_GET_ONLINE_REQ:
                CSGetFriendOnlineListRsp friends = new CSGetFriendOnlineListRsp();
                foreach (ulong friend in FriendIDs(account))
                {
                    AddOnline(friend, friends.astFriendList, ref friends.iRoleNum);
                }
                Send((ushort)MsgID.MSGID_FRIENDS_GET_ONLINE_RSP, seq, friends);
                return true;
            case MsgID.MSGID_GUILD_MEMBER_GET_ONLINE_REQ:
                CSGetGuildMemberOnlineListRsp members = new CSGetGuildMemberOnlineListRsp();
                GuildDetail guild = server.GuildOf(account.GuildID);
                if (guild == null || guild.ullID != body.stGetGuildMemberOnlineListReq.ullGuildID)
                {
                    members.iEno = (int)GuildErrCode.GUILD_ERR_GROWTH_NOTINGUILD;
                }
                else
                {
                    lock (guild)
                    {
                        for (int i = 0; i < guild.wMemberCount; i++)
                        {
                            AddOnline(guild.MemberList[i], members.astMemberList, ref members.iRoleNum);
                        }
                    }
                }
                Send((ushort)MsgID.MSGID_GUILD_MEMBER_GET_ONLINE_RSP, seq, members);
                return true;
            case MsgID.MSGID_MATCH_REQ:
                if (body.stMatchReq.chOperation != (sbyte)MatchOpType.MATCH_DROP_LEVEL_DETAIL)
                {
                    return false;
                }
                DropDetail(body.stMatchReq.stMatchDataReq.stMultiPveSubDropShowReq.iSubLvlId, seq);
                return true;
        }
        return false;
    }

    /// <summary>
    /// Lists another role signed in now as online (status 0).
    /// </summary>
    private void AddOnline(ulong roleGID, CSInviteFriendData[] list, ref int count)
    {
        if (roleGID == account.RoleGID || server.SessionOf(roleGID) == null || count >= list.Length)
        {
            return;
        }
        list[count] = new CSInviteFriendData();
        list[count++].ullFriendId = roleGID;
    }

    /// <summary>
    /// What the game server answers of the custom rooms: a room by its search id, and a room
    /// member's invitation to a friend or guild member signed in now, and that one's answer.
    /// </summary>
    private bool HandleRoomInvites(CSRoomReq req, uint seq)
    {
        CSRoomRsp rsp = new CSRoomRsp();
        rsp.chOperation = req.chOperation;
        rsp.stRoomDataRes.select(req.chOperation);
        GameSession other = null;
        CSRoomNotify notify = new CSRoomNotify();
        lock (server.Match.CustomRooms)
        {
            switch ((RoomOpType)req.chOperation)
            {
                case RoomOpType.EnumRoomOpType_SEARCH_ROOM_ID:
                    rsp.iEno = SearchRoom(req.stRoomDataReq.stSearchRoomReq.ullSearchId, rsp.stRoomDataRes.stSearchRoomRsp);
                    break;
                case RoomOpType.EnumRoomOpType_INVITE_OUT:
                    CSRoomInviteReq invite = req.stRoomDataReq.stInviteReq;
                    rsp.stRoomDataRes.stInviteRsp.ullInvitee = invite.ullInvitee;
                    rsp.iEno = InviteToRoom(invite, notify, out other);
                    break;
                case RoomOpType.EnumRoomOpType_INVITED:
                    CSRoomInvitedReq answer = req.stRoomDataReq.stInvitedReq;
                    CSRoomInvitedRsp answered = rsp.stRoomDataRes.stInvitedRsp;
                    answered.ullInviter = answer.ullInviter;
                    answered.ullInvitee = account.RoleGID;
                    answered.chResult = answer.chResult;
                    answered.iNewResult = answer.iNewResult;
                    rsp.iEno = AnswerRoomInvitation(answer, notify, out other);
                    break;
                default:
                    return false;
            }
        }
        Send((ushort)MsgID.MSGID_ROOM_OP_RSP, seq, rsp);
        if (other != null)
        {
            other.Send((ushort)MsgID.MSGID_ROOM_OP_NOTIFY, 0, notify);
        }
        return true;
    }

    private int SearchRoom(ulong searchID, CSRoomSearchRsp rsp)
    {
        CustomRoom room = null;
        foreach (CustomRoom one in server.Match.CustomRooms.Values)
        {
            if ((ulong)one.Info.iSearchRoomID == searchID)
            {
                room = one;
            }
        }
        if (room == null)
        {
            return protocolMacros.ROOM_ENO_NOT_EXIST;
        }
        rsp.ullRoomID = room.Info.ullRoomId;
        rsp.iPvpSvrId = MATCH_SERVER_ID;
        rsp.szPvpSvrUrl = CString(server.Match.Url, rsp.szPvpSvrUrl.Length);
        rsp.bRoomMode = (byte)(room.HasPassword ? 1 : 0);
        return 0;
    }

    /// <summary>
    /// A player in a room asks a friend or a member of its guild to it: one who is not signed in
    /// now is refused, one who is gets the invitation with the match server's url.
    /// </summary>
    private int InviteToRoom(CSRoomInviteReq req, CSRoomNotify notify, out GameSession invitee)
    {
        invitee = null;
        CustomRoom room;
        if (!server.Match.CustomRooms.TryGetValue(req.ullRoomID, out room) || room.Player(account.RoleGID) == null)
        {
            return protocolMacros.ROOM_ENO_NOT_EXIST;
        }
        GuildDetail guild = server.GuildOf(account.GuildID);
        if (!FriendIDs(account).Contains(req.ullInvitee) && (guild == null || Array.IndexOf(guild.MemberList, req.ullInvitee, 0, guild.wMemberCount) < 0))
        {
            return protocolMacros.MATCH_INVITE_RESULT_ERR_RELATIONSHIP;
        }
        invitee = server.SessionOf(req.ullInvitee);
        if (invitee == null)
        {
            return protocolMacros.MATCH_INVITE_RESULT_FRIEND_OFFLINE;
        }
        if (room.Count(0) + room.Count(1) >= room.PerTeam * 2)
        {
            invitee = null;
            return protocolMacros.ROOM_ENO_ROOM_FULL;
        }
        if (!room.Invited.Contains(req.ullInvitee))
        {
            room.Invited.Add(req.ullInvitee);
        }
        notify.chOperation = (sbyte)RoomOpType.EnumRoomOpType_INVITE_NOTIFY;
        CSRoomInviteNotify invitation = (CSRoomInviteNotify)notify.stRoomDataNotify.select(notify.chOperation);
        invitation.szPvpSvrUrl = CString(server.Match.Url, (int)CSRoomInviteNotify.LENGTH_szPvpSvrUrl);
        invitation.iPvpSvrId = MATCH_SERVER_ID;
        invitation.ullRoomID = room.Info.ullRoomId;
        invitation.ullInviter = account.RoleGID;
        invitation.ullInvitee = req.ullInvitee;
        invitation.iRoomType = room.Info.chRoomType;
        invitation.bRoomMode = (byte)(room.HasPassword ? 1 : 0);
        invitation.chSource = req.chSource;
        invitation.szName = CString(account.RoleName, invitation.szName.Length);
        return 0;
    }

    /// <summary>
    /// The invited role answers an invitation the inviter's room still holds; the inviter hears
    /// the answer. One who agrees (MATCH_INVITE_RESULT_AGREE) may join without the room's password.
    /// </summary>
    private int AnswerRoomInvitation(CSRoomInvitedReq req, CSRoomNotify notify, out GameSession inviter)
    {
        inviter = null;
        CustomRoom room = server.Match.CustomRoomOf(req.ullInviter);
        if (room == null || !room.Invited.Contains(account.RoleGID))
        {
            return protocolMacros.ROOM_ENO_NOT_EXIST;
        }
        if (req.iNewResult != protocolMacros.MATCH_INVITE_RESULT_AGREE)
        {
            room.Invited.Remove(account.RoleGID);
        }
        inviter = server.SessionOf(req.ullInviter);
        notify.chOperation = (sbyte)RoomOpType.EnumRoomOpType_INVITED_NOTIFY;
        CSRoomInvitedNotify answer = (CSRoomInvitedNotify)notify.stRoomDataNotify.select(notify.chOperation);
        answer.ullInviter = req.ullInviter;
        answer.ullInvitee = account.RoleGID;
        answer.iResult = req.iNewResult;
        return 0;
    }

    /// <summary>
    /// The team ops GameSession.Pvp leaves: team chat, kick, the leader's change of the team's
    /// mode and level, and the play-again join of a team after its match.
    /// </summary>
    private bool HandleTeamExtras(CSTeamReq req, uint seq)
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
                case CSTEAM_OPTYPE.OP_TEAM_CHAT_REQ:
                    // The answer first, then the line to every member, the one who said it among them.
                    rsp.iEno = team == null ? protocolMacros.TEAM_ENO_NOEXIST_TEAM : 0;
                    Send((ushort)MsgID.MSGID_TEAM_OP_RSP, seq, rsp);
                    if (team != null)
                    {
                        CSTeamNotify notify = TeamNotify(CSTEAM_OPTYPE.OP_TEAM_CHAT_NOTIFY);
                        notify.stTeamDataNotify.stTeamChatNtf.ullRoleId = account.RoleGID;
                        notify.stTeamDataNotify.stTeamChatNtf.szChatContent = data.stTeamChatReq.szChatContent;
                        NotifyTeam(team, notify, 0);
                    }
                    return true;
                case CSTEAM_OPTYPE.OP_KICK_REQ:
                    rsp.iEno = KickFromTeam(data.stTeamKickReq.ullKickPlayer, team);
                    break;
                case CSTEAM_OPTYPE.OP_CHANGETEAM_REQ:
                    rsp.iEno = ChangeTeamInfo(data.stTeamChangeReq, team);
                    break;
                case CSTEAM_OPTYPE.OP_JOINTEAM_REQ:
                    rsp.iEno = PlayAgain(data.stTeamJoinReq, team);
                    break;
                default:
                    return false;
            }
        }
        Send((ushort)MsgID.MSGID_TEAM_OP_RSP, seq, rsp);
        return true;
    }

    /// <summary>
    /// The leader puts another member out of the team; every member, the one put out among them,
    /// hears it.
    /// </summary>
    private int KickFromTeam(ulong kicked, PvpTeam team)
    {
        if (team == null)
        {
            return protocolMacros.TEAM_ENO_NOEXIST_TEAM;
        }
        if (team.Info.ullMasterID != account.RoleGID)
        {
            return protocolMacros.TEAM_ENO_MASTER_ONLY;
        }
        if (kicked == account.RoleGID || !team.Members.Exists(m => m.ullRoleID == kicked))
        {
            return protocolMacros.TEAM_ENO_NOEXIST_PLAYER;
        }
        CSTeamNotify notify = TeamNotify(CSTEAM_OPTYPE.OP_KICK_NOTIFY);
        notify.stTeamDataNotify.stTeamKickNtf.ullKickedPlayer = kicked;
        NotifyTeam(team, notify, 0);
        team.Members.RemoveAll(m => m.ullRoleID == kicked);
        GuestAccount other = server.AccountOfRole(kicked);
        if (other != null)
        {
            other.TeamID = 0;
        }
        return 0;
    }

    /// <summary>
    /// The leader changes the team's room type, level, difficulty and match kind; every member
    /// hears the team as it now is. A team PVE team needs its level, as at its making.
    /// </summary>
    private int ChangeTeamInfo(CSTeamChangeReq req, PvpTeam team)
    {
        if (team == null)
        {
            return protocolMacros.TEAM_ENO_NOEXIST_TEAM;
        }
        if (team.Info.ullMasterID != account.RoleGID)
        {
            return protocolMacros.TEAM_ENO_MASTER_ONLY;
        }
        if (req.iRoomType == (int)RoomType.RoomType_TeamPVE && req.iMapID <= 0)
        {
            return protocolMacros.ROOM_ENO_NOT_MATCH_MAP;
        }
        team.Info.iRoomType = req.iRoomType;
        team.Info.iMapID = req.iMapID;
        team.Info.iHardLevel = req.iHardLevel;
        team.Info.iMatchSubType = req.iMatchSubType;
        CSTeamNotify notify = TeamNotify(CSTEAM_OPTYPE.OP_CHANGETEAM_NOTIFY);
        notify.stTeamDataNotify.stTeamChangeNtf.stTeamInfo = team.Info;
        NotifyTeam(team, notify, 0);
        return 0;
    }

    /// <summary>
    /// After a match a member asks for its team again (the play-again auto create): it joins the
    /// team the server still keeps under that id while it has room, or, once that team is gone,
    /// makes it again under the id and leads it. A role in another team, or an id no team had, is
    /// refused.
    /// </summary>
    private int PlayAgain(CSTeamJoinReq req, PvpTeam own)
    {
        PvpTeam team;
        if (req.ullTeamID == 0 || req.ullTeamID >= server.NextTeamID)
        {
            return protocolMacros.TEAM_ENO_NOEXIST_TEAM;
        }
        if (own != null && own.Info.ullTeamID != req.ullTeamID)
        {
            return protocolMacros.TEAM_ENO_REPEAT_ENTER;
        }
        if (!WearArmour(req.iArmerSchemeID, req.stArmerEquipScheme))
        {
            return TEAM_ERR_UNVALID_AEMERID;
        }
        if (!server.Teams.TryGetValue(req.ullTeamID, out team))
        {
            team = new PvpTeam();
            team.Info.ullTeamID = req.ullTeamID;
            team.Info.ullMasterID = account.RoleGID;
            team.Info.iRoomType = req.iRoomType;
            team.Info.iMapID = req.iMapID;
            team.Info.iHardLevel = req.iHardLevel;
            team.Info.iMatchSubType = req.iMatchSubType;
            team.Info.iCreateTime = (int)GameServer.Now();
            team.Info.iStartMember = 1;
            team.Info.iMatchMember = TEAM_MAX_MEMBERS;
            server.Teams.Add(team.Info.ullTeamID, team);
        }
        if (own == null)
        {
            if (team.Members.Count >= TEAM_MAX_MEMBERS)
            {
                return protocolMacros.TEAM_ENO_TEAM_FULL;
            }
            team.Members.Add(Member(req.chNetworkType, req.iNetworkDelay));
            account.TeamID = team.Info.ullTeamID;
        }
        SyncTeam(team);
        return 0;
    }

    /// <summary>
    /// The awards a team level's sub-level may drop: its ResSubLevelDesc award ids; a level the
    /// table does not hold is refused.
    /// </summary>
    private void DropDetail(int subLevelID, uint seq)
    {
        CSMatchRes res = new CSMatchRes();
        res.chOperation = (sbyte)MatchOpType.MATCH_DROP_LEVEL_DETAIL;
        CSMultiPveSubDropShowRsp drops = (CSMultiPveSubDropShowRsp)res.stMatchDataRes.select(res.chOperation);
        drops.iSubLvlId = subLevelID;
        ResSubLevelDesc level = SubLevel(subLevelID);
        if (level == null)
        {
            res.iEno = (int)PveErrorReasonDef.PVE_ERR_LEVEL_CFG;
        }
        else
        {
            foreach (int award in new int[] { level.iAwardId1, level.iAwardId2, level.iAwardId3, level.iAwardId4, level.iAwardId5 })
            {
                if (award != 0)
                {
                    drops.SubDropIdList[drops.iSubDropCnt++] = award;
                }
            }
        }
        Send((ushort)MsgID.MSGID_MATCH_RES, seq, res);
    }
}
