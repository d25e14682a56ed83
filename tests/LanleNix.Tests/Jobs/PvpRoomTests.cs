using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// The PVP custom rooms and the team's extras after a guest's login: the room manager's net
    /// manager, as the room list and room screens call it, makes a room on the match server
    /// stand-in, adds a robot, lists and leaves it; the team's chat, kick and the team level map's
    /// drop detail are answered by the game server stand-in. The role has a friend, Mira, who is
    /// not signed in.
    /// </summary>
    public class PvpRoomTests : JobTest
    {
        readonly GameObject scene = new GameObject("Scene");
        readonly JalvoLiaMode mode;
        readonly GuestAccount me;
        readonly GuestAccount mira;
        readonly FPVPRoomManager rooms;
        readonly GameObject uiRoot;

        public PvpRoomTests()
        {
            mode = FGlobalMiscData.Instance.gameMode;
            rooms = FPVPManger.Instance.RoomMgr;
            server.Start();
            mira = server.GetAccount("pvp-room-tests-mira");
            server.CreateRole(mira, "Mira");
            TapGuestButton(scene);
            me = server.GetAccount(MSDK.Instance.loginRetInfo.openid);
            server.CreateRole(me, "Ranger");
            me.Friends.Add(mira.RoleGID);
            mira.Friends.Add(me.RoleGID);
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            Assert.True(RunUntil(() => loggedIn.count > 0 && ArmorDataSource.Instance.GetCurArmorScheme().Count > 0, 300));

            // The front end's screen manager (its Start left out), which the room manager rolls back
            // when it leaves a room.
            uiRoot = new GameObject("UI Root");
            uiRoot.SetActive(false);
            uiRoot.AddComponent<FFEStateManager>().enabled = false;
            uiRoot.SetActive(true);
            RunUntil(() => false, 10);
        }

        protected override void TearDown()
        {
            FGameRoot.Instance.matchGCPConnection.CloseConnection();
            rooms.ClearRoomData();
            FTeamPVEMgr.Instance.ResetData();
            UnityEngine.Object.Destroy(scene);
            UnityEngine.Object.Destroy(uiRoot);
            FGlobalMiscData.Instance.gameMode = mode;
        }

        static string Pop(int id)
        {
            return FTableMgr.Instance.GetPopMsgStr(id);
        }

        /// <summary>
        /// The tip a refusal shows, once the ones before are gone.
        /// </summary>
        static bool Refused(int eno)
        {
            return RunUntil(() => ShownTip() == Pop(eno), 200);
        }

        static string ShownTip()
        {
            FPopTips tips = FPopMsgMgr.Instance.popTips;
            return tips.view.activeInHierarchy ? tips.labTips.text : null;
        }

        /// <summary>
        /// What the room list does on opening: the match servers from the game server, then the
        /// connection to the first, up to its handshake.
        /// </summary>
        void ConnectToRoomServer()
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
            rooms.roomNetMgr.SendGetServerList();
            Assert.True(RunUntil(() => rooms.pvpServerList.Count > 0, 200));
            // The handshake's answer: with no match to join, the room manager may send a join it waits for.
            EventCatcher shaken = Catch(FEventDefine.PVP_JoinRoomName);
            rooms.SelectServer(rooms.pvpServerList[0]);
            Assert.True(RunUntil(() => shaken.count > 0, 300));
        }

        /// <summary>
        /// The room list's create button: a room of the default map, the role alone in the blue team.
        /// </summary>
        RoomInfo CreateRoom()
        {
            rooms.roomNetMgr.SendCreatePvpRoom(rooms.GetCreateDefaultMapID(), (int)RoomState.ROOMSTATE_PREPARED);
            Assert.True(RunUntil(() => rooms.nowRoominfo != null, 200));
            return rooms.nowRoominfo;
        }

        /// <summary>
        /// The room list's type button "all": the first page of standing rooms.
        /// </summary>
        int ListRooms()
        {
            EventCatcher listed = Catch(FEventDefine.UPDATEROOMLIST);
            rooms.roomNetMgr.SendGetRoomList((1 << (int)RoomType.ROOMTYPE_1V1) | (1 << (int)RoomType.ROOMTYPE_2V2) | (1 << (int)RoomType.ROOMTYPE_4V4), 3, 8, 0);
            Assert.True(RunUntil(() => listed.count > 0, 200));
            return rooms.roomList.Count;
        }

        [Fact]
        public void ARoomIsMadeARobotJoinsItsRedTeamTheListHoldsItAndTheQuitEndsIt()
        {
            ConnectToRoomServer();
            Assert.Equal(0, ListRooms());
            RoomInfo room = CreateRoom();
            Assert.Equal(1, room.iMapId);
            Assert.Equal(me.RoleGID, room.ullRoomMaster);
            Assert.Equal("Ranger的房间", FTableMgr.BytesToString(ref room.szRoomName));
            Assert.True(FTeamPVEMgr.Instance.IsRoomHost);
            Assert.Equal(new[] { me.RoleGID }, rooms.bluePlayerList.Select(p => p.ullRoleID));

            // The room screen's add-robot on the red team, normal difficulty.
            rooms.roomNetMgr.SendAddAI(1, AIDifficultLevel.LEVEL_NORMAL);
            Assert.True(RunUntil(() => rooms.redPlayerList.Count == 1 && rooms.sendAddAILeaveTiem <= 0, 200));
            ulong robot = rooms.redPlayerList[0].ullRoleID;
            Assert.True(rooms.IsRoleIsRobot(robot));
            Assert.True(rooms.IsCanStartGame());

            // A line said in the room comes back to the room's chat.
            rooms.roomNetMgr.SendRoomChat("gl hf");
            Assert.True(RunUntil(() => FGameRoot.Instance.chatMgr.dicChatRecord.ContainsKey(EChatChn.PvpRoom)
                && FGameRoot.Instance.chatMgr.dicChatRecord[EChatChn.PvpRoom].chats.Any(c => c.text == "gl hf"), 200));

            Assert.Equal(1, ListRooms());
            CSSimpleRoomInfo listed = rooms.roomList[0];
            Assert.Equal(room.ullRoomId, listed.ullRoomId);
            Assert.Equal(2, listed.chPlayerNum);
            Assert.Equal("Ranger的房间", FTableMgr.BytesToString(ref listed.szRoomName));

            // The robot's kick button.
            rooms.roomNetMgr.SendKickPlayer(robot);
            Assert.True(RunUntil(() => rooms.redPlayerList.Count == 0, 200));

            // The return button: the quit's answer takes the role out of the room, and it is gone.
            EventCatcher quit = Catch(FEventDefine.ROOM_QUIT_ROOM_EVENT_KEY_ID);
            rooms.roomNetMgr.SendQuitRoomReq();
            rooms.EnterLeaveTime();
            Assert.True(RunUntil(() => quit.count > 0 && rooms.nowRoominfo == null, 200));
            Assert.Null(ShownTip());
            ConnectToRoomServer();
            Assert.Equal(0, ListRooms());
        }

        [Fact]
        public void AMissingRoomIsNeitherFoundNorJoinedAndAStartWithAnEmptyTeamAndARobotForAFullTeamAreRefused()
        {
            ConnectToRoomServer();
            // The list's search box with a room id nobody has, on the game connection.
            rooms.roomNetMgr.SendSearchRoom(424242);
            Assert.True(Refused(protocolMacros.ROOM_ENO_NOT_EXIST));
            Assert.False(rooms.isShouldJoinRoom);
            // A list item's room that has closed meanwhile.
            FPopMsgMgr.Instance.ClearAll();
            rooms.JoinRoom(new CSSimpleRoomInfo { ullRoomId = 424242 });
            Assert.True(Refused(protocolMacros.ROOM_ENO_NOT_EXIST));
            Assert.Null(rooms.nowRoominfo);

            RoomInfo room = CreateRoom();
            // The start with the red team empty: the client's own check refuses it, nothing is sent.
            Assert.Equal(0, rooms.roomNetMgr.SendStartRoomGame());
            Assert.Equal(Pop(700219), ShownTip());

            // A 1V1 room's red team takes one robot.
            rooms.roomNetMgr.SendAddAI(1);
            Assert.True(RunUntil(() => rooms.redPlayerList.Count == 1 && rooms.sendAddAILeaveTiem <= 0, 200));
            rooms.roomNetMgr.SendAddAI(1);
            Assert.True(Refused(protocolMacros.ROOM_ENO_TEAM_FULL));
            Assert.Single(rooms.redPlayerList);
            Assert.Equal(room.ullRoomId, rooms.nowRoominfo.ullRoomId);
        }

        /// <summary>
        /// Mira on a connection of her own to the game server or the match server: the account
        /// frame first, then each frame a CSPKG.
        /// </summary>
        PacketStream ConnectMira(Socket socket, int port)
        {
            socket.Connect(IPAddress.Loopback, port);
            socket.ReceiveTimeout = 5000;
            byte[] account = Encoding.UTF8.GetBytes(mira.OpenID + "\n");
            byte[] frame = new byte[4 + account.Length];
            frame[3] = (byte)account.Length;
            Array.Copy(account, 0, frame, 4, account.Length);
            socket.Send(frame);
            return new PacketStream(socket);
        }

        /// <summary>
        /// Mira's request, and her frames read up to the message of the id given.
        /// </summary>
        static CSMsgBody Ask(PacketStream stream, object msgID, tsf4g_csharp_interface request, object answerID)
        {
            if (request != null)
            {
                stream.Send(Convert.ToUInt16(msgID), 1, request);
            }
            ushort id;
            uint seq;
            CSMsgBody body;
            do
            {
                body = stream.Unpack(stream.ReadFrame(), out id, out seq);
            }
            while (id != Convert.ToUInt16(answerID));
            return body;
        }

        static CSRoomReq RoomReq(RoomOpType op, ulong roomID)
        {
            CSRoomReq req = new CSRoomReq();
            req.chOperation = (sbyte)op;
            req.stRoomDataReq.construct(req.chOperation);
            req.stRoomCommon.ullRoomID = roomID;
            return req;
        }

        [Fact]
        public void AFullRoomIsNotJoinedAQuickJoinTakesAFreePlaceOnlyTheLeaderKicksAndAClosedConnectionLeaves()
        {
            ConnectToRoomServer();
            RoomInfo room = CreateRoom();
            rooms.roomNetMgr.SendAddAI(1);
            Assert.True(RunUntil(() => rooms.redPlayerList.Count == 1 && rooms.sendAddAILeaveTiem <= 0, 200));
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                // Mira, from the room list on her own match connection: the 1V1 room is full.
                PacketStream stream = ConnectMira(socket, new Uri(FGameRoot.Instance.matchGCPConnection.GetServerUrls()).Port);
                CSPvpSvrHandShakeReq hello = new CSPvpSvrHandShakeReq();
                hello.ullRoleID = mira.RoleGID;
                Assert.Equal(0, Ask(stream, cs_packet_id.ID_CS_PVPSVR_HANDSHAKE_REQ, hello, cs_packet_id.ID_CS_PVPSVR_HANDSHAKE_RES).stPvpSvrHandShakeRsp.iEno);
                CSRoomReq join = RoomReq(RoomOpType.EnumRoomOpType_JOIN_ROOM, room.ullRoomId);
                Assert.Equal(protocolMacros.ROOM_ENO_ROOM_FULL, Ask(stream, MsgID.MSGID_ROOM_OP_REQ, join, MsgID.MSGID_ROOM_OP_RSP).stRoomRsp.iEno);

                // The robot put out, her quick join takes the red place, and the role's room shows her.
                rooms.roomNetMgr.SendKickPlayer(rooms.redPlayerList[0].ullRoleID);
                Assert.True(RunUntil(() => rooms.redPlayerList.Count == 0, 200));
                CSRoomRsp quick = Ask(stream, MsgID.MSGID_ROOM_OP_REQ, RoomReq(RoomOpType.EnumRoomOpType_QUICK_JOIN, 0), MsgID.MSGID_ROOM_OP_RSP).stRoomRsp;
                Assert.Equal((sbyte)RoomOpType.EnumRoomOpType_JOIN_ROOM, quick.chOperation);
                CSRoomJoinRsp joined = quick.stRoomDataRes.stJoinRoomRsp;
                Assert.Equal(room.ullRoomId, joined.stRoomInfo.ullRoomId);
                Assert.Equal(new[] { me.RoleGID, mira.RoleGID }, joined.astPlayerList.Take(joined.iPlayerCount).Select(p => p.ullRoleID));
                Assert.True(RunUntil(() => rooms.redPlayerList.Count == 1 && rooms.redPlayerList[0].ullRoleID == mira.RoleGID, 200));

                // She leads no room: her kick of the role is refused.
                CSRoomReq kick = RoomReq(RoomOpType.EnumRoomOpType_KICKOFF, room.ullRoomId);
                kick.stRoomDataReq.stKickOffReq.ullKickedPlayer = me.RoleGID;
                Assert.Equal(protocolMacros.ROOM_ENO_MASTER_ONLY, Ask(stream, MsgID.MSGID_ROOM_OP_REQ, kick, MsgID.MSGID_ROOM_OP_RSP).stRoomRsp.iEno);
                Assert.Equal(me.RoleGID, rooms.nowRoominfo.ullRoomMaster);

                // Her ready reaches the role's room.
                CSRoomReq ready = RoomReq(RoomOpType.EnumRoomOpType_READY_START, room.ullRoomId);
                ready.stRoomDataReq.stReadyStartReq.chReadyStatus = 1;
                Assert.Equal(0, Ask(stream, MsgID.MSGID_ROOM_OP_REQ, ready, MsgID.MSGID_ROOM_OP_RSP).stRoomRsp.iEno);
                Assert.True(RunUntil(() => rooms.GetRoomPlayerDataByRoleId(mira.RoleGID).bIsReady == 1, 200));
            }
            Assert.True(RunUntil(() => rooms.redPlayerList.Count == 0, 200));
            Assert.Equal(me.RoleGID, rooms.nowRoominfo.ullRoomMaster);
        }

        [Fact]
        public void AnOfflineFriendIsNotInvitedAndOnceOnlineIsListedInvitedAndItsAnswerIsTold()
        {
            ConnectToRoomServer();
            RoomInfo room = CreateRoom();
            // The invite panel's friends tab, then its invite button on Mira (room mode).
            FPVPInviteManager invites = FPVPManger.Instance.InviteMgr;
            EventCatcher page = Catch(FEventDefine.FEVENTS_UPDATE_SNS_PAGE);
            Assert.True(invites.SendGetOnlineFriends());
            Assert.True(RunUntil(() => page.count > 0, 200));
            Assert.Empty(invites.pvpOnlineFriendList);
            rooms.roomNetMgr.SendInviteFriend(mira.RoleGID);
            Assert.True(Refused(protocolMacros.MATCH_INVITE_RESULT_FRIEND_OFFLINE));
            Assert.Empty(rooms.inviteeList);

            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                PacketStream miraStream = ConnectMira(socket, new Uri(GMSDK.Instance.cdnConfig.serverInfo.serverURL).Port);
                Ask(miraStream, MsgID.MSGID_LOGIN_REQ, new CSLoginReq(), MsgID.MSGID_LOGIN_RES);
                Assert.True(invites.SendGetOnlineFriends());
                Assert.True(RunUntil(() => page.count > 1, 200));
                Assert.Equal(new[] { mira.RoleGID }, invites.pvpOnlineFriendList.Select(f => f.serData.ullFriendId));

                rooms.roomNetMgr.SendInviteFriend(mira.RoleGID);
                Assert.True(RunUntil(() => rooms.inviteeList.Contains(mira.RoleGID), 200));
                CSRoomInviteNotify invitation = Ask(miraStream, null, null, MsgID.MSGID_ROOM_OP_NOTIFY).stRoomNotify.stRoomDataNotify.stInviteNfy;
                Assert.Equal(room.ullRoomId, invitation.ullRoomID);
                Assert.Equal(me.RoleGID, invitation.ullInviter);
                Assert.Equal(FGameRoot.Instance.matchGCPConnection.GetServerUrls(), FTableMgr.BytesToString(ref invitation.szPvpSvrUrl));

                // Mira refuses, as her invitation tips' refuse button answers.
                EventCatcher told = Catch(FEventDefine.OtherRejectInvite);
                CSRoomReq answer = RoomReq(RoomOpType.EnumRoomOpType_INVITED, 0);
                answer.stRoomDataReq.stInvitedReq.ullInviter = me.RoleGID;
                answer.stRoomDataReq.stInvitedReq.ullInvitee = mira.RoleGID;
                answer.stRoomDataReq.stInvitedReq.iNewResult = protocolMacros.MATCH_INVITE_RESULT_DISAGREE;
                Assert.Equal(0, Ask(miraStream, MsgID.MSGID_ROOM_OP_REQ, answer, MsgID.MSGID_ROOM_OP_RSP).stRoomRsp.iEno);
                Assert.True(RunUntil(() => told.count > 0, 200));
                // The invitation is answered once.
                Assert.Equal(protocolMacros.ROOM_ENO_NOT_EXIST, Ask(miraStream, MsgID.MSGID_ROOM_OP_REQ, answer, MsgID.MSGID_ROOM_OP_RSP).stRoomRsp.iEno);
            }
        }

        [Fact]
        public void TheTeamChatReachesTheTeamAndAKickOfARoleNotInItIsRefused()
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;
            FTeamPVEMgr team = FTeamPVEMgr.Instance;
            EventCatcher members = Catch(FEventDefine.EVENT_TEAMPVE_ALLMEMBERVIEW_UPDATE);
            team.NetDataMgr.SendCreatePVETeam(60001001, 1, RoomType.ROOM_MULTIPVE, PVPMatchSubType.EMPS_MULTIPVE);
            Assert.True(RunUntil(() => members.count > 0, 300));

            // The chat panel's send in the team's session.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Chat_Send, 5, "ready");
            Assert.True(RunUntil(() => FGameRoot.Instance.chatMgr.dicChatRecord.ContainsKey(EChatChn.PveRoom)
                && FGameRoot.Instance.chatMgr.dicChatRecord[EChatChn.PveRoom].chats.Any(c => c.text == "ready"), 200));

            // A member's kick button on Mira, who is in no team.
            team.NetDataMgr.SendKickPlayer(mira.RoleGID);
            Assert.True(Refused(protocolMacros.TEAM_ENO_NOEXIST_PLAYER));
            Assert.Equal(new[] { me.RoleGID }, team.teamMemberList.Select(m => m.ullRoleID));
        }

        [Fact]
        public void TheTeamLevelMapsSubLevelsShowTheirTableAwardsAndALevelNoTableHoldsShowsNone()
        {
            // What FPVETeamLevelMap asks for its level's sub-levels; it redraws its award boxes on 5078.
            FLevelMgr levels = FGameRoot.Instance.levelMgr;
            EventCatcher redraw = Catch(LobbyUIEventDefs.Lobby_TeamPve_DropsRefresh);
            levels.HandleTeamPveDropDetailReq(60001001);
            levels.HandleTeamPveDropDetailReq(60001002);
            levels.HandleTeamPveDropDetailReq(60009999);
            Assert.True(RunUntil(() => redraw.count >= 3, 200));
            CSMultiPveSubDropShowRsp first = levels.dicTeamPveDropDetail[60001001];
            Assert.Equal(new[] { 11001, 12001 }, first.SubDropIdList.Take(first.iSubDropCnt));
            CSMultiPveSubDropShowRsp second = levels.dicTeamPveDropDetail[60001002];
            Assert.Equal(new[] { 11101, 1000 }, second.SubDropIdList.Take(second.iSubDropCnt));
            Assert.Equal(0, levels.dicTeamPveDropDetail[60009999].iSubDropCnt);
        }

        [Fact]
        public void AServerListedOnlyForEnhancedStandingRoomsIsFoundInTheStandingAreas()
        {
            // The match servers' reply, whose recommendation is then looked up in its mode's areas.
            CSRoomListPvpSvrRsp list = new CSRoomListPvpSvrRsp();
            list.iPvpSvrNum = 1;
            list.astPvpSvrList[0].iPvpSvrID = 7;
            list.astPvpSvrList[0].iSupportRoomTypeFlag = (int)SupportRoomTypeFlag.SUPPORT_ROOM_TYPE_STAND_TWO_VS_TWO_ENHANCED;
            rooms.roomNetMgr.GetServerList(list, 0);
            Assert.Equal(2, rooms.GetServerType(7, false));
        }

        [Fact]
        public void AStandingRoomIsMadeOfTheFirstStandingMap()
        {
            // Map 5 free-move (bIsFreeMoveMode, at 1088), then map 6 standing.
            FTableMgr tables = FTableMgr.Instance;
            RecordTable<tdrStruct.ResMultiPlayerMap> shipped = tables.multiplayerMapTable;
            tables.multiplayerMapTable = Game.Table<tdrStruct.ResMultiPlayerMap>(new object[] { 0, 5, 1088, 1 }, new object[] { 0, 6 });
            try
            {
                rooms.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
                Assert.Equal(6, rooms.GetCreateDefaultMapID());
            }
            finally
            {
                tables.multiplayerMapTable = shipped;
            }
        }

        [Fact]
        public void ARefusedServerRecommendationLeavesTheChoiceOpen()
        {
            // The refusal as it is read off the wire: an error code and the operation's body zeroed.
            rooms.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;
            rooms.nowzhendiSelectServerId = -1;
            CSMsgBody body = new CSMsgBody();
            body.stRoomRsp = new CSRoomRsp();
            body.stRoomRsp.iEno = protocolMacros.ROOM_ENO_OTHER_REASON;
            body.stRoomRsp.chOperation = (sbyte)RoomOpType.EnumRoomOpType_GET_RECOMMEND_PVP_SVR_INFO;
            body.stRoomRsp.stRoomDataRes.construct(body.stRoomRsp.chOperation);
            FNetMsgManager.Instance.HandleRawMsg((ushort)MsgID.MSGID_ROOM_OP_RSP, body);
            Assert.Equal(-1, rooms.nowzhendiSelectServerId);
        }
    }
}
