// Stands in for one client's match connection on the match server: the room ops of the custom room screens (the list, create, quick join and join, ready, change team, robots, kick, chat, start and quit), each answered on 361 and told to the room's other players in notices on 362.
using System;
using System.Collections.Generic;
using System.Text;
using protocol;
using tdrStruct;
using tsf4g_tdr_csharp;

public partial class MatchSession
{
    /// <summary>
    /// The custom room the role is in on this connection, or null.
    /// </summary>
    private CustomRoom customRoom;

    private bool HandleRoomRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        if ((MsgID)msgID != MsgID.MSGID_ROOM_OP_REQ)
        {
            return false;
        }
        CSRoomReq req = body.stRoomReq;
        CSRoomDataReq data = req.stRoomDataReq;
        CSRoomRsp rsp = new CSRoomRsp();
        rsp.chOperation = req.chOperation;
        rsp.stRoomDataRes.select(req.chOperation);
        lock (match.CustomRooms)
        {
            if (role == 0)
            {
                rsp.iEno = protocolMacros.PVP_ENO_INVALID_ROLE;
            }
            else
            {
                switch ((RoomOpType)req.chOperation)
                {
                    case RoomOpType.EnumRoomOpType_GET_ROOM_LIST:
                        ListRooms(data.stListRoomReq, rsp.stRoomDataRes.stListRoomRsp);
                        break;
                    case RoomOpType.EnumRoomOpType_MASTER_CREATE_ROOM:
                        rsp.iEno = CreateRoom(data.stCreateRoomReq, rsp.stRoomDataRes.stCreateRoomRsp);
                        break;
                    case RoomOpType.EnumRoomOpType_QUICK_JOIN:
                        rsp.iEno = QuickJoin(data.stQuickJoinReq, rsp);
                        break;
                    case RoomOpType.EnumRoomOpType_JOIN_ROOM:
                        CustomRoom room;
                        match.CustomRooms.TryGetValue(req.stRoomCommon.ullRoomID, out room);
                        rsp.iEno = JoinRoom(room, data.stJoinRoomReq, rsp.stRoomDataRes.stJoinRoomRsp);
                        break;
                    case RoomOpType.EnumRoomOpType_READY_START:
                        rsp.iEno = Ready(data.stReadyStartReq.chReadyStatus);
                        rsp.stRoomDataRes.stReadyStartRsp.chReadyStatus = data.stReadyStartReq.chReadyStatus;
                        break;
                    case RoomOpType.EnumRoomOpType_CHANGE_TEAM:
                        rsp.iEno = ChangeTeam(data.stChangeTeamReq.iTeamID, rsp.stRoomDataRes.stChangeTeamRsp);
                        break;
                    case RoomOpType.EnumRoomOpType_ADD_AI:
                        rsp.iEno = AddRobot(data.stAddAIReq);
                        rsp.stRoomDataRes.stAddAIRsp.iTeamID = data.stAddAIReq.iTeamID;
                        rsp.stRoomDataRes.stAddAIRsp.chDifficultLevel = data.stAddAIReq.chDifficultLevel;
                        break;
                    case RoomOpType.EnumRoomOpType_KICKOFF:
                        rsp.iEno = Kick(data.stKickOffReq.ullKickedPlayer);
                        break;
                    case RoomOpType.EnumRoomOpType_CHAT:
                        rsp.iEno = RoomChat(data.stRoomChatReq.szChatContent);
                        break;
                    case RoomOpType.EnumRoomOpType_MASTER_START_GAME:
                        rsp.iEno = StartRoom();
                        break;
                    case RoomOpType.EnumRoomOpType_QUIT_ROOM:
                        rsp.iEno = customRoom == null ? protocolMacros.ROOM_ENO_NO_ROOM : 0;
                        LeaveCustomRoom();
                        break;
                    default:
                        return false;
                }
            }
            Send((ushort)MsgID.MSGID_ROOM_OP_RSP, seq, rsp);
        }
        return true;
    }

    /// <summary>
    /// A page of the rooms of the types the search's bits name (1 &lt;&lt; room type), waiting
    /// (state bit 1) or playing (bit 2) as its status bits ask, from the index it starts at.
    /// </summary>
    private void ListRooms(CSRoomListRoomReq req, CSRoomListRoomRsp rsp)
    {
        List<ulong> ids = new List<ulong>(match.CustomRooms.Keys);
        ids.Sort();
        int index = 0;
        rsp.iSvrStartIndex = req.wIndexStart;
        foreach (ulong id in ids)
        {
            CustomRoom room = match.CustomRooms[id];
            int state = room.Playing ? CustomRoom.STATE_PLAYING : CustomRoom.STATE_WAITING;
            if ((req.iRoomSearchType & (1 << room.Info.chRoomType)) == 0 || (req.chRoomStatus & state) == 0 || index++ < req.wIndexStart)
            {
                continue;
            }
            if (rsp.iRoomNum >= Math.Min(req.wRoomNum, rsp.astRoomList.Length))
            {
                break;
            }
            rsp.astRoomList[rsp.iRoomNum++] = room.Simple();
        }
    }

    /// <summary>
    /// The role makes a room of a map ResMultiPlayerMap holds and leads it, alone in the blue team.
    /// </summary>
    private int CreateRoom(CSRoomCreateRoomReq req, CSRoomCreateRoomRsp rsp)
    {
        if (customRoom != null)
        {
            return protocolMacros.ROOM_ENO_REPEAT_ENTER;
        }
        if (GameServer.Table<ResMultiPlayerMap>("ResMultiPlayerMap").Find(m => m.iID == req.iMapID) == null)
        {
            return protocolMacros.ROOM_ENO_NOT_MATCH_MAP;
        }
        CustomRoom room = match.MakeRoom(req.iRoomType);
        if (room == null)
        {
            return protocolMacros.ROOM_ENO_INVALID_TYPE;
        }
        room.Info.iMapId = req.iMapID;
        room.Info.szRoomName = CText(req.szRoomName, (int)RoomInfo.LENGTH_szRoomName);
        room.Info.bRoomMode = req.bRoomMode;
        room.Info.chMatchSubType = (sbyte)req.bMatchSubType;
        room.Info.ullRoomMaster = role;
        room.Info.chManualRoomState = CustomRoom.STATE_WAITING;
        rsp.wCharactorId = Enter(room, 0);
        rsp.stRoomInfo = room.Info;
        return 0;
    }

    /// <summary>
    /// The first room waiting with a place in a team and no password, of the kind asked for
    /// (standing or free move), joined as the join answer tells it.
    /// </summary>
    private int QuickJoin(CSRoomQuickJoinReq req, CSRoomRsp rsp)
    {
        List<ulong> ids = new List<ulong>(match.CustomRooms.Keys);
        ids.Sort();
        foreach (ulong id in ids)
        {
            CustomRoom room = match.CustomRooms[id];
            bool free = room.Info.chRoomType >= (sbyte)RoomType.RoomType_FreeMove_1V1 && room.Info.chRoomType <= (sbyte)RoomType.RoomType_FreeMove_5V5;
            if (customRoom == null && free == (req.bRoomType == 1) && !room.HasPassword && !room.Playing
                && (room.Count(0) < room.PerTeam || room.Count(1) < room.PerTeam))
            {
                rsp.chOperation = (sbyte)RoomOpType.EnumRoomOpType_JOIN_ROOM;
                return JoinRoom(room, new CSRoomJoinReq(), (CSRoomJoinRsp)rsp.stRoomDataRes.select(rsp.chOperation));
            }
        }
        return customRoom != null ? protocolMacros.ROOM_ENO_REPEAT_ENTER : protocolMacros.ROOM_ENO_NO_ROOM_JOIN;
    }

    /// <summary>
    /// The role joins a room: a player in the first team with a place while it waits (its password
    /// asked unless a member invited the role), or an onlooker (login type 1). The room's others
    /// hear it.
    /// </summary>
    private int JoinRoom(CustomRoom room, CSRoomJoinReq req, CSRoomJoinRsp rsp)
    {
        if (room == null)
        {
            return protocolMacros.ROOM_ENO_NOT_EXIST;
        }
        if (customRoom != null)
        {
            return protocolMacros.ROOM_ENO_REPEAT_ENTER;
        }
        bool invited = req.bIsFriendInvite == 1 && room.Invited.Contains(role);
        if (room.HasPassword && !invited && Text(req.szRoomPasswd) != Text(room.Info.stJoinCond.szPasswd))
        {
            return protocolMacros.ROOM_ENO_PASSWD_ERR;
        }
        int team;
        if (req.bRoomLoginType == 1)
        {
            team = 2;
            if (room.Count(2) >= MatchServer.MAX_ONLOOKERS)
            {
                return protocolMacros.ROOM_ENO_ONLOOK_FULL;
            }
        }
        else if (room.Playing)
        {
            return protocolMacros.ROOM_ENO_NOW_CANNOT_JOIN;
        }
        else
        {
            team = room.Count(0) < room.PerTeam ? 0 : 1;
            if (room.Count(team) >= room.PerTeam)
            {
                return protocolMacros.ROOM_ENO_ROOM_FULL;
            }
        }
        room.Invited.Remove(role);
        rsp.wCharactorId = Enter(room, team);
        rsp.stRoomInfo = room.Info;
        rsp.dwCountDown = room.Info.dwRoomLeftTime;
        foreach (CSRoomPlayerData player in room.Players)
        {
            if (player.iTeamID < 2)
            {
                rsp.astPlayerList[rsp.iPlayerCount++] = player;
            }
            else
            {
                rsp.astOnlookerList[rsp.iOnlookerCount++] = player;
            }
        }
        CSRoomNotify notify = RoomNotify(RoomOpType.EnumRoomOpType_JOIN_NOTIFY);
        notify.stRoomDataNotify.stJoinRoomNtf.stJoinplayer = room.Player(role);
        TellRoom(room, notify, role);
        return 0;
    }

    /// <summary>
    /// The role takes a place in the room's team, as the room's players see it: its name, main role
    /// and the weapons in its hands; the leader is ready from the start. The role's character id
    /// in the room.
    /// </summary>
    private ushort Enter(CustomRoom room, int team)
    {
        CSRoomPlayerData player = new CSRoomPlayerData();
        player.iTeamID = team;
        player.ullRoleID = role;
        player.bIsReady = (byte)(room.Info.ullRoomMaster == role ? 1 : 0);
        lock (account)
        {
            player.szPlayerName = Encoding.UTF8.GetBytes(account.RoleName);
            player.stRoleInfo = account.MainRole;
            if (account.PlayList.Count > 0)
            {
                WeaponDetail main = account.Weapons.Find(w => w.iId == account.PlayList[0].iMainHandID);
                WeaponDetail off = account.Weapons.Find(w => w.iId == account.PlayList[0].iOffHandID);
                player.stMainWeapon = main ?? player.stMainWeapon;
                player.stSubWeapon = off ?? player.stSubWeapon;
            }
        }
        room.Players.Add(player);
        room.Sessions[role] = this;
        room.Refresh();
        customRoom = room;
        return room.NextCharacterID++;
    }

    private int Ready(sbyte status)
    {
        CSRoomPlayerData me = customRoom == null ? null : customRoom.Player(role);
        if (me == null)
        {
            return protocolMacros.ROOM_ENO_NO_ROOM;
        }
        me.bIsReady = (byte)status;
        CSRoomNotify notify = RoomNotify(RoomOpType.EnumRoomOpType_READY_START_NOTIFY);
        notify.stRoomDataNotify.stReadyStartNtf.ullRoleID = role;
        notify.stRoomDataNotify.stReadyStartNtf.chReadyStatus = status;
        TellRoom(customRoom, notify, role);
        return 0;
    }

    /// <summary>
    /// The role moves to the other team (0 blue, 1 red) or to the onlookers (2) while the room
    /// waits and that team has a place.
    /// </summary>
    private int ChangeTeam(int team, CSRoomChangeTeamRsp rsp)
    {
        CSRoomPlayerData me = customRoom == null ? null : customRoom.Player(role);
        if (me == null)
        {
            return protocolMacros.ROOM_ENO_NO_ROOM;
        }
        if (team < 0 || team > 2 || team == me.iTeamID || customRoom.Playing)
        {
            return protocolMacros.ROOM_ENO_CHANGE_TEAM_FAIL;
        }
        if (customRoom.Count(team) >= (team == 2 ? MatchServer.MAX_ONLOOKERS : customRoom.PerTeam))
        {
            return team == 2 ? protocolMacros.ROOM_ENO_ONLOOK_FULL : protocolMacros.ROOM_ENO_TEAM_FULL;
        }
        me.iTeamID = team;
        customRoom.Refresh();
        rsp.iTeamID = team;
        rsp.ullRoomMasterId = customRoom.Info.ullRoomMaster;
        CSRoomNotify notify = RoomNotify(RoomOpType.EnumRoomOpType_CHANGE_TEAM_NOTIFY);
        notify.stRoomDataNotify.stChangeTeamNtf.ullRoleID = role;
        notify.stRoomDataNotify.stChangeTeamNtf.iTeamID = team;
        notify.stRoomDataNotify.stChangeTeamNtf.ullRoomMasterId = customRoom.Info.ullRoomMaster;
        TellRoom(customRoom, notify, role);
        return 0;
    }

    /// <summary>
    /// The leader adds a robot of the difficulty asked for to a team with a place; it plays the
    /// leader's main role and weapons, and is ready. Every player in the room hears it join.
    /// </summary>
    private int AddRobot(CSRoomAddAIReq req)
    {
        CSRoomPlayerData master = customRoom == null ? null : customRoom.Player(role);
        if (master == null)
        {
            return protocolMacros.ROOM_ENO_NO_ROOM;
        }
        if (customRoom.Info.ullRoomMaster != role)
        {
            return protocolMacros.ROOM_ENO_MASTER_ONLY;
        }
        if (req.iTeamID < 0 || req.iTeamID > 1 || customRoom.Count(req.iTeamID) >= customRoom.PerTeam)
        {
            return protocolMacros.ROOM_ENO_TEAM_FULL;
        }
        CSRoomPlayerData robot = new CSRoomPlayerData();
        robot.iTeamID = req.iTeamID;
        robot.ullRoleID = match.NewRobotID();
        robot.bIsAI = 1;
        robot.bIsReady = 1;
        robot.chDifficultLevel = req.chDifficultLevel;
        robot.szPlayerName = Encoding.UTF8.GetBytes("AI-" + (customRoom.Players.FindAll(p => p.bIsAI == 1).Count + 1));
        robot.stRoleInfo = master.stRoleInfo;
        robot.stMainWeapon = master.stMainWeapon;
        robot.stSubWeapon = master.stSubWeapon;
        customRoom.Players.Add(robot);
        customRoom.Refresh();
        CSRoomNotify notify = RoomNotify(RoomOpType.EnumRoomOpType_JOIN_NOTIFY);
        notify.stRoomDataNotify.stJoinRoomNtf.stJoinplayer = robot;
        TellRoom(customRoom, notify, 0);
        return 0;
    }

    /// <summary>
    /// The leader puts another player or a robot out of the room while it waits; every player in
    /// the room, the one put out among them, hears it.
    /// </summary>
    private int Kick(ulong kicked)
    {
        if (customRoom == null)
        {
            return protocolMacros.ROOM_ENO_NO_ROOM;
        }
        if (customRoom.Info.ullRoomMaster != role)
        {
            return protocolMacros.ROOM_ENO_MASTER_ONLY;
        }
        CSRoomPlayerData player = kicked == role ? null : customRoom.Player(kicked);
        if (player == null)
        {
            return protocolMacros.ROOM_ENO_WITHOUT_PLAYER;
        }
        if (customRoom.Playing)
        {
            return protocolMacros.ROOM_ENO_CANNOT_KICKOFF_INGAME;
        }
        CSRoomNotify notify = RoomNotify(RoomOpType.EnumRoomOpType_KICKOFF_NOTIFY);
        notify.stRoomDataNotify.stKickoffNtf.ullKickedPlayer = kicked;
        TellRoom(customRoom, notify, 0);
        customRoom.Players.Remove(player);
        MatchSession session;
        if (customRoom.Sessions.TryGetValue(kicked, out session))
        {
            customRoom.Sessions.Remove(kicked);
            session.customRoom = null;
        }
        customRoom.Refresh();
        return 0;
    }

    /// <summary>
    /// A line said in the room goes to every player in it, the one who said it among them.
    /// </summary>
    private int RoomChat(byte[] content)
    {
        if (customRoom == null)
        {
            return protocolMacros.ROOM_ENO_NO_ROOM;
        }
        if (content == null || content.Length == 0 || content[0] == 0)
        {
            return protocolMacros.ROOM_ENO_EMPTY_CHAT;
        }
        CSRoomNotify notify = RoomNotify(RoomOpType.EnumRoomOpType_CHAT_NOTIFY);
        notify.stRoomDataNotify.stChatNtf.ullRoleid = role;
        notify.stRoomDataNotify.stChatNtf.szChatContent = CText(content, (int)CSRoomChatNotify.LENGTH_szChatContent);
        TellRoom(customRoom, notify, 0);
        return 0;
    }

    /// <summary>
    /// The leader starts the room's match once both teams have a player and every other player
    /// in them is ready: the room's players are placed in a match of the room's id, on their
    /// teams' sides, and each is told its side and the map.
    /// </summary>
    private int StartRoom()
    {
        if (customRoom == null)
        {
            return protocolMacros.ROOM_ENO_NO_ROOM;
        }
        if (customRoom.Info.ullRoomMaster != role)
        {
            return protocolMacros.ROOM_ENO_MASTER_ONLY;
        }
        if (customRoom.Playing)
        {
            return protocolMacros.ROOM_ENO_STATE_ERR;
        }
        if (customRoom.Count(0) == 0 || customRoom.Count(1) == 0)
        {
            return protocolMacros.ROOM_ENO_NO_ENEMY;
        }
        if (customRoom.Players.Exists(p => p.iTeamID < 2 && p.bIsReady == 0))
        {
            return protocolMacros.ROOM_ENO_NOALL_READY;
        }
        customRoom.Info.chManualRoomState = CustomRoom.STATE_PLAYING;
        MatchRoom started = match.PlaceRoom(customRoom);
        ResMultiPlayerMap map = GameServer.Table<ResMultiPlayerMap>("ResMultiPlayerMap").Find(m => m.iID == customRoom.Info.iMapId);
        foreach (KeyValuePair<ulong, MatchSession> player in customRoom.Sessions)
        {
            CSRoomPlayerData data = customRoom.Player(player.Key);
            if (data.iTeamID > 1)
            {
                continue;
            }
            player.Value.room = started;
            CSRoomNotify notify = RoomNotify(RoomOpType.EnumRoomOpType_MASTER_START_GAME_NOTIFY);
            CSRoomMasterStartGameNotify start = notify.stRoomDataNotify.stMasterStartGameNtf;
            start.iMapID = customRoom.Info.iMapId;
            start.iRoomType = customRoom.Info.chRoomType;
            start.iMatchSubType = customRoom.Info.chMatchSubType;
            start.iTeamNum = data.iTeamID + 1;
            start.iWinScore = map == null ? 0 : map.iWinScore_1;
            player.Value.Send((ushort)MsgID.MSGID_ROOM_OP_NOTIFY, 0, notify);
        }
        return 0;
    }

    /// <summary>
    /// A closed connection's role leaves its custom room.
    /// </summary>
    private void QuitCustomRoom()
    {
        lock (match.CustomRooms)
        {
            LeaveCustomRoom();
        }
    }

    /// <summary>
    /// The role leaves its custom room (it quit or its connection closed); the first player left
    /// leads it, the others hear it, and a room with no player left is gone, its robots with it.
    /// The caller holds the rooms' lock.
    /// </summary>
    private void LeaveCustomRoom()
    {
        CustomRoom room = customRoom;
        if (room == null)
        {
            return;
        }
        customRoom = null;
        room.Players.RemoveAll(p => p.ullRoleID == role);
        room.Sessions.Remove(role);
        if (room.Sessions.Count == 0)
        {
            match.CustomRooms.Remove(room.Info.ullRoomId);
            return;
        }
        if (room.Info.ullRoomMaster == role)
        {
            CSRoomPlayerData next = room.Players.Find(p => p.bIsAI == 0);
            room.Info.ullRoomMaster = next.ullRoleID;
            next.bIsReady = 1;
        }
        room.Refresh();
        CSRoomNotify notify = RoomNotify(RoomOpType.EnumRoomOpType_QUIT_NOTIFY);
        notify.stRoomDataNotify.stQuitRoomNtf.ullQuitplayer = role;
        notify.stRoomDataNotify.stQuitRoomNtf.ullRoomMaster = room.Info.ullRoomMaster;
        TellRoom(room, notify, 0);
    }

    private static CSRoomNotify RoomNotify(RoomOpType op)
    {
        CSRoomNotify notify = new CSRoomNotify();
        notify.chOperation = (sbyte)op;
        notify.stRoomDataNotify.select(notify.chOperation);
        return notify;
    }

    /// <summary>
    /// Sends the room's players on their match connections, but the role given, a notice.
    /// </summary>
    private static void TellRoom(CustomRoom room, CSRoomNotify notify, ulong except)
    {
        notify.stRoomCommon.ullRoomID = room.Info.ullRoomId;
        notify.stRoomCommon.dwCurTime = GameServer.Now();
        foreach (KeyValuePair<ulong, MatchSession> player in room.Sessions)
        {
            if (player.Key != except)
            {
                player.Value.Send((ushort)MsgID.MSGID_ROOM_OP_NOTIFY, 0, notify);
            }
        }
    }

    private static string Text(byte[] text)
    {
        return text == null ? "" : Encoding.UTF8.GetString(text, 0, TdrTypeUtil.cstrlen(text));
    }

    /// <summary>
    /// A string field's bytes up to its ending 0, cut to leave room for one in a field so long.
    /// </summary>
    private static byte[] CText(byte[] text, int length)
    {
        int used = text == null ? 0 : Math.Min(TdrTypeUtil.cstrlen(text), length - 1);
        byte[] bytes = new byte[used];
        if (used > 0)
        {
            Array.Copy(text, bytes, used);
        }
        return bytes;
    }
}
