/*
 * Packs one request of each message family into a CSPKG, then unpacks it and decodes the body by
 * the id in the head, checking that the fields come back; most tests do the same for the matching
 * answer. Send packs the body into the package's own body buffer, writes the id, seq and body
 * length into the head, and packs the whole package into a wire array. Receive unpacks that array,
 * requires every byte to be consumed, and hands the head's id to CSMsgBody.unpack, which fills the
 * member for that id. The last test shows that pack refuses a head body length larger than the
 * body buffer.
 */
using System.Text;
using protocol;
using tsf4g_tdr_csharp;
using Xunit;

namespace LanleNix.Tests.Protocol
{
	/// <summary>
	/// One message of each family the client sends, taken through the package as TdrUtil builds
	/// and reads it: the body packed on its own, its length and id in the head, the package packed,
	/// then unpacked and the body decoded by the id in the head, as the dispatchers receive it.
	/// </summary>
	public class PackageRoundTripTests
	{
		// TdrUtil.MsgToBuffer's steps.
		static byte[] Send(ushort msgId, uint seq, tsf4g_csharp_interface msg, out int wireLen)
		{
			// A fresh package per call, so nothing from an earlier message is left in its buffer
			// or head.
			CSPKG pkg = new CSPKG();
			int bodyLen = 0;
			// The body is packed from offset 0, and bodyLen receives the number of bytes written.
			Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, msg.pack(ref pkg.szBodyBuffer, pkg.szBodyBuffer.Length, ref bodyLen, 0));
			pkg.stHead.wMsgID = msgId;
			pkg.stHead.dwSeq = seq;
			// pack uses this length to decide how much of the body buffer goes on the wire; a
			// length past the buffer is refused, as the last test shows.
			pkg.stHead.dwBodyLen = (uint)bodyLen;
			// Room for the whole body buffer plus 64 bytes for the head.
			byte[] wire = new byte[pkg.szBodyBuffer.Length + 64];
			wireLen = 0;
			// wireLen ends as the package's packed size and is passed back for Receive to read
			// exactly that many bytes.
			Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, pkg.pack(ref wire, wire.Length, ref wireLen, 0));
			return wire;
		}

		// TdrUtil.BufferToMsg's steps.
		static CSMsgBody Receive(byte[] wire, int wireLen, out ushort msgId)
		{
			CSPKG pkg = new CSPKG();
			int used = 0;
			Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, pkg.unpack(ref wire, wireLen, ref used, 0));
			// Head and body together must account for every packed byte, or the lengths disagree.
			Assert.Equal(wireLen, used);
			msgId = pkg.stHead.wMsgID;
			CSMsgBody body = new CSMsgBody();
			// The message id selects which CSMsgBody member, such as stRoomReq or stTeamReq, the
			// body is decoded into.
			Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, body.unpack(pkg.stHead.wMsgID, ref pkg.szBodyBuffer, pkg.szBodyBuffer.Length, ref used, 0));
			return body;
		}

		static string Text(byte[] b)
		{
			// cstrlen counts the bytes before the first zero, so zero padding in a received field
			// is left out of the string.
			return Encoding.UTF8.GetString(b, 0, TdrTypeUtil.cstrlen(b));
		}

		[Fact]
		public void RoomJoinTravelsAsRoomOpAndItsAnswerIsReadFromTheJoinMember()
		{
			// FPVPRoomNetManager.SendjoinRoomGame
			CSRoomReq req = new CSRoomReq();
			req.stRoomCommon.dwCurTime = 1700000000;
			req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_JOIN_ROOM));
			// Called after chOperation is set, with that value, so that stJoinRoomReq exists to be
			// filled.
			req.stRoomDataReq.construct(req.chOperation);
			req.stRoomCommon.iPvpSvrID = 12;
			// The room id needs more than 32 bits, so the check shows the whole ulong is carried.
			req.stRoomCommon.ullRoomID = 0x1122334455UL;
			CSRoomJoinReq joinreq = req.stRoomDataReq.stJoinRoomReq;
			joinreq.szRoomPasswd = Encoding.UTF8.GetBytes("4321");
			joinreq.bIsFriendInvite = 1;
			joinreq.bRoomLoginType = 1;
			int len;
			byte[] wire = Send((ushort)MsgID.MSGID_ROOM_OP_REQ, 7, req, out len);

			ushort msgId;
			CSRoomReq got = Receive(wire, len, out msgId).stRoomReq;
			Assert.Equal(360, msgId);
			Assert.Equal((sbyte)RoomOpType.RoomOpType_JoinRoom, got.chOperation);
			Assert.Equal(12, got.stRoomCommon.iPvpSvrID);
			Assert.Equal(0x1122334455UL, got.stRoomCommon.ullRoomID);
			Assert.Equal(1700000000u, got.stRoomCommon.dwCurTime);
			Assert.Equal("4321", Text(got.stRoomDataReq.stJoinRoomReq.szRoomPasswd));
			Assert.Equal(1, got.stRoomDataReq.stJoinRoomReq.bIsFriendInvite);
			Assert.Equal(1, got.stRoomDataReq.stJoinRoomReq.bRoomLoginType);

			// The answer, read as FPVPRoomNetManager.HandleGetRoomDataRsp reads it.
			CSRoomRsp rsp = new CSRoomRsp();
			rsp.chOperation = (sbyte)RoomOpType.RoomOpType_JoinRoom;
			// Builds only the join answer member, the one read back below.
			rsp.stRoomDataRes.construct(rsp.chOperation);
			rsp.stRoomDataRes.stJoinRoomRsp.stRoomInfo.ullRoomId = 0x1122334455UL;
			rsp.stRoomDataRes.stJoinRoomRsp.wCharactorId = 3;
			wire = Send((ushort)MsgID.MSGID_ROOM_OP_RSP, 8, rsp, out len);
			CSRoomRsp roomrsp = Receive(wire, len, out msgId).stRoomRsp;
			Assert.Equal(361, msgId);
			Assert.Equal(RoomOpType.EnumRoomOpType_JOIN_ROOM, (RoomOpType)roomrsp.chOperation);
			Assert.Equal(0x1122334455UL, roomrsp.stRoomDataRes.stJoinRoomRsp.stRoomInfo.ullRoomId);
			Assert.Equal(3, roomrsp.stRoomDataRes.stJoinRoomRsp.wCharactorId);
		}

		[Fact]
		public void TeamCreateCarriesTheLoadoutAndTheAnswerSelectsTheCreateMember()
		{
			// FTeamPVENetDataMgr.SendCreatePVETeam
			CSTeamReq req = new CSTeamReq();
			// construct builds the member from the value it is passed, so here it can come before
			// chOperation is set.
			req.stTeamDataReq.construct((int)CSTEAM_OPTYPE.OP_CREATETEAM_REQ);
			req.chOperation = (sbyte)CSTEAM_OPTYPE.OP_CREATETEAM_REQ;
			CSTeamCreateReq data = req.stTeamDataReq.stTeamCreateReq;
			data.iRoomType = (int)RoomType.ROOM_MULTIPVE;
			data.iMapID = 3001;
			data.iHardLevel = 2;
			// Marks one astPlayList entry as used; only entry 0 is filled and checked.
			data.iPlayListCount = 1;
			data.astPlayList[0].iMainHandID = 501;
			data.astPlayList[0].iModelID = 9;
			data.iModelID = 9;
			data.iCarrerID = 4;
			data.iLookID = 77;
			int len;
			byte[] wire = Send((ushort)MsgID.MSGID_TEAM_OP_REQ, 1, req, out len);

			ushort msgId;
			CSTeamReq got = Receive(wire, len, out msgId).stTeamReq;
			Assert.Equal(370, msgId);
			Assert.Equal((sbyte)CSTEAM_OPTYPE.OP_CREATETEAM_REQ, got.chOperation);
			CSTeamCreateReq create = got.stTeamDataReq.stTeamCreateReq;
			Assert.Equal((int)RoomType.RoomType_TeamPVE, create.iRoomType);
			Assert.Equal(3001, create.iMapID);
			Assert.Equal(2, create.iHardLevel);
			Assert.Equal(501, create.astPlayList[0].iMainHandID);
			Assert.Equal(9, create.astPlayList[0].iModelID);
			// These fields are unsigned, hence the u literals.
			Assert.Equal(9u, create.iModelID);
			Assert.Equal(4u, create.iCarrerID);
			Assert.Equal(77u, create.iLookID);

			// The answer, as HandleGetTeamPVEDataRsp picks it by operation.
			CSTeamRsp rsp = new CSTeamRsp();
			rsp.chOperation = (sbyte)CSTEAM_OPTYPE.OP_CREATETEAM_REQ;
			// A negative error code checks that the signed iEno keeps its sign.
			rsp.iEno = -5;
			rsp.stTeamDataRes.construct(rsp.chOperation);
			wire = Send((ushort)MsgID.MSGID_TEAM_OP_RSP, 2, rsp, out len);
			CSTeamRsp rspData = Receive(wire, len, out msgId).stTeamRsp;
			Assert.Equal(371, msgId);
			Assert.Equal(-5, rspData.iEno);
			Assert.Equal(CSTEAM_OPTYPE.OP_CREATETEAM_REQ, (CSTEAM_OPTYPE)rspData.chOperation);
			// Only the member for the create operation is decoded, so the join member stays null.
			Assert.NotNull(rspData.stTeamDataRes.stTeamCreateRsp);
			Assert.Null(rspData.stTeamDataRes.stTeamJoinRsp);
		}

		[Fact]
		public void GuildApplyGoesByTheHrOperationAndOnlyThatMemberIsOnTheWire()
		{
			// FGuildManager: apply to join a guild
			CSGuildHRReq msg = new CSGuildHRReq();
			msg.chOperation = (sbyte)GuildHROpType.CS_GUILD_HR_OP_TYPE_JOIN_APPLY;
			CSApplyForJoinGuildReq data = new CSApplyForJoinGuildReq();
			data.ullGuildID = 88001UL;
			// The member is set directly instead of through construct, and the one for another
			// operation is also left set below.
			msg.stDataReq.stApplyForJoinGuildReq = data;
			// A member of another operation left set is not sent.
			msg.stDataReq.stLeaveGuildReq = new CSLeaveGuildReq();
			int len;
			// Sent with the CSDefine constant instead of a MsgID value; it is compared with the
			// same constant on receipt.
			byte[] wire = Send(CSDefine.CS_MSG_GUILD_HR_REQ, 3, msg, out len);

			ushort msgId;
			CSGuildHRReq got = Receive(wire, len, out msgId).stGuildHRReq;
			Assert.Equal(CSDefine.CS_MSG_GUILD_HR_REQ, msgId);
			Assert.Equal(88001UL, got.stDataReq.stApplyForJoinGuildReq.ullGuildID);
			// Decoding follows chOperation, so only the apply member comes back.
			Assert.Null(got.stDataReq.stLeaveGuildReq);

			// The answer, as HandleGuildHROperationRsp reads it.
			CSGuildHRRsp rsp = new CSGuildHRRsp();
			rsp.chOperation = (int)GuildHROpType.CS_GUILD_HR_OP_TYPE_JOIN_APPLY;
			// Builds the apply answer member for the operation just set.
			rsp.stDataRsp.construct(rsp.chOperation);
			rsp.stDataRsp.stApplyForJoinGuildRsp.ullGuildID = 88001UL;
			rsp.stDataRsp.stApplyForJoinGuildRsp.iEno = (int)GuildErrCode.GUILD_ERR_JOIN_GUILD_TOTAL_MEMBER_LIMIT;
			wire = Send(CSDefine.CS_MSG_GUILD_HR_RSP, 4, rsp, out len);
			CSGuildHRRsp hr = Receive(wire, len, out msgId).stGuildHRRsp;
			Assert.Equal(CSDefine.CS_MSG_GUILD_HR_RSP, msgId);
			Assert.Equal(88001UL, hr.stDataRsp.stApplyForJoinGuildRsp.ullGuildID);
			Assert.Equal(CSDefine.ERR_GUILD_MEMBER_NUM_FULL, hr.stDataRsp.stApplyForJoinGuildRsp.iEno);
		}

		[Fact]
		public void MatchCrouchSyncGoesOutAsMatchRequestAndComesBackAsTheCrouchNotify()
		{
			// FControllerActionSender: crouch
			CSMatchReq req = new CSMatchReq();
			req.stMatchCommon.dwCurTime = 123456;
			req.stMatchCommon.wCharacterId = 5;
			req.chOperation = (sbyte)MatchOpType.MATCH_OP_CROUCH_REQ;
			req.stMatchDataReq.construct(req.chOperation);
			// A nonzero byte, so the crouch body is shown to travel, not just to default to zero.
			req.stMatchDataReq.stCrouchReq.chReserve = 1;
			int len;
			byte[] wire = Send((ushort)MsgID.MSG_MATCH_REQ, 40, req, out len);

			ushort msgId;
			CSMatchReq got = Receive(wire, len, out msgId).stMatchReq;
			Assert.Equal(501, msgId);
			Assert.Equal(5, got.stMatchCommon.wCharacterId);
			Assert.Equal(123456u, got.stMatchCommon.dwCurTime);
			Assert.Equal(1, got.stMatchDataReq.stCrouchReq.chReserve);

			// The other players see it as FMatchMsgDispatcher.DispatchMatchMsg reads a notify.
			CSMatchNotify ntf = new CSMatchNotify();
			ntf.chOperation = (sbyte)MatchOpType.MATCH_MAN_ROLE_CROUCH;
			ntf.stMatchCommon.wCharacterId = 5;
			// Builds the crouch notify member for the notify's operation.
			ntf.stMatchDataNotify.construct(ntf.chOperation);
			ntf.stMatchDataNotify.stCrouchNotify.chReserve = 1;
			wire = Send((ushort)MsgID.MSGID_MATCH_MAN_ROLE_NOTIFY, 41, ntf, out len);
			CSMatchNotify matchNotify = Receive(wire, len, out msgId).stMatchNotify;
			Assert.Equal(MsgID.MSGID_MATCH_NOTIFY, (MsgID)msgId);
			Assert.Equal(MatchOpType.OP_CROUCH, (MatchOpType)matchNotify.chOperation);
			Assert.Equal(5, matchNotify.stMatchCommon.wCharacterId);
			Assert.Equal(1, matchNotify.stMatchDataNotify.stCrouchNotify.chReserve);
		}

		[Fact]
		public void RoleUpdateCarriesAsManyAddedItemsAsItsAddedCount()
		{
			// A challenge reward: one prop changed, three items added (FRoleManager.CheckSpecialDrop).
			CSUpdateRoleData upd = new CSUpdateRoleData();
			upd.chUpdateReason = 5;
			// iPropNum and iAddPropNum give how many entries of each array are in use.
			upd.iPropNum = 1;
			upd.astPropItems[0].wResID = 101;
			upd.iAddPropNum = 3;
			for (int i = 0; i < 3; i++)
			{
				// For i = 0, 1 and 2 this gives ids 201, 202 and 203, so entry 2 is checked for
				// 203.
				upd.astAddPropItems[i].wResID = (ushort)(201 + i);
				upd.astAddPropItems[i].wNum = 1;
			}
			upd.iGold = 500;
			int len;
			byte[] wire = Send((ushort)MsgID.MSGID_UPDATE_ROLE_DATA, 9, upd, out len);

			ushort msgId;
			CSUpdateRoleData got = Receive(wire, len, out msgId).stUpdateRoleData;
			Assert.Equal(3, got.iAddPropNum);
			Assert.Equal(3, got.astAddPropItems.Length);
			Assert.Equal(203, got.astAddPropItems[2].wResID);
			Assert.Equal(500, got.iGold);
		}

		[Fact]
		public void BodyLongerThanThePackageBufferIsRefused()
		{
			CSPKG pkg = new CSPKG();
			// One byte longer than the body buffer holds.
			pkg.stHead.dwBodyLen = (uint)pkg.szBodyBuffer.Length + 1;
			byte[] wire = new byte[pkg.szBodyBuffer.Length + 64];
			int used = 0;
			// The failure comes back as an error code, not an exception.
			Assert.Equal(TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT, pkg.pack(ref wire, wire.Length, ref used, 0));
		}
	}
}
