/*
 * Client side of the PVP room protocol. Each sender builds a CSRoomReq, stamps it through
 * DealRoomCommonData, sets the operation code and its sub-request, and sends it on one of two
 * message managers. Replies and server pushes come back as MSGID_ROOM_OP_RSP and
 * MSGID_ROOM_OP_NOTIFY on either manager. Two dispatchers route them by operation code to
 * per-operation handlers. The handlers write into the shared roomMgr state (server list, room
 * list, blue, red and observer lists, nowRoominfo, join targets) and many of them fire
 * FGameRoot.rootEventDispatcher events so screens refresh. roomMgr must be assigned before any
 * packet arrives or any sender runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using protocol;

public partial class FPVPRoomNetManager
{
	/// <summary>
	/// Shared room state that every handler and sender reads or changes, mostly without a null
	/// check on roomMgr itself; it is never assigned in this class, so the owner must set it right
	/// after construction.
	/// </summary>
	public FPVPRoomManager roomMgr;
	/// <summary>
	/// Written by SendGetRoomList with the requested start index. The displayed page index comes
	/// from the server reply instead (nowSelectRoomIndex in GetRoomList).
	/// </summary>
	public int NowSendRoomindex = 0;//当前请求房间列表的位置
	/// <summary>
	/// Set true once a SEARCH_ROOM_ID reply has been handled and cleared by any reply that carries
	/// an error. While it is true, a ROOM_FULL join failure is retried as an observer, if
	/// showFullRoom is also true.
	/// </summary>
	public bool isRoomSearch = false;
	/// <summary>
	/// Only read by the full-room retry in HandleGetRoomDataRsp; nothing in this class sets it, so
	/// the caller decides whether full rooms may be joined as an observer.
	/// </summary>
	public bool showFullRoom = false;


	/// <summary>
	/// Registers the same two handlers with both FMatchMsgManager and FNetMsgManager. Room replies
	/// are then handled the same way whichever connection delivers them, which matters because the
	/// senders below also use both managers.
	/// </summary>
	public FPVPRoomNetManager()
	{
		 FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_ROOM_OP_RSP, new HandlePackage(this.HandleGetRoomDataRsp));
		 FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_ROOM_OP_NOTIFY, new HandlePackage(this.HandleGetRoomDataNotify));

        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_ROOM_OP_RSP, new HandlePackage(this.HandleGetRoomDataRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_ROOM_OP_NOTIFY, new HandlePackage(this.HandleGetRoomDataNotify));
	}

    /// <summary>
    /// Runs only when the garbage collector finalizes the object. It passes freshly created
    /// delegates, so removal relies on the managers matching handlers by delegate equality (same
    /// target and method) and not by reference.
    /// </summary>
    ~FPVPRoomNetManager()
    {
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_ROOM_OP_RSP, new HandlePackage(this.HandleGetRoomDataRsp));
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_ROOM_OP_NOTIFY, new HandlePackage(this.HandleGetRoomDataNotify));

        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_ROOM_OP_RSP, new HandlePackage(this.HandleGetRoomDataRsp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_ROOM_OP_NOTIFY, new HandlePackage(this.HandleGetRoomDataNotify));
	}

	/// <summary>
	/// Push dispatcher. It rejects other message ids and null bodies, then uses chOperation to pick
	/// which member of stRoomDataNotify belongs to the event and hands only that member to the
	/// matching handler. Operation codes it does not list are ignored. The member passed on may be
	/// null; most handlers check for that.
	/// </summary>
	private bool HandleGetRoomDataNotify(ushort msgID, ref CSMsgBody pkg)
	{
		// Both managers can call this for the id it was registered under, so the id check guards
		// against a handler being registered for the wrong message.
		if ((msgID != (ushort)MsgID.MSGID_ROOM_OP_NOTIFY))
		{
			return false;
		}
		if ((pkg == null))
		{
			return false;
		}
		CSRoomNotify Notify = pkg.stRoomNotify;
		if ((Notify == null))
		{
			FDebug.LogError("Get CSRoomNoty NULL IN HandleGetRoomDatanotify");
			return false;
		}
		// The wire carries the operation as a small integer; casting it to RoomOpType is what ties
		// each case to the union member it reads.
		RoomOpType chOperation = ((RoomOpType)(Notify.chOperation));
        switch (chOperation)
        {
            case RoomOpType.EnumRoomOpType_READY_START_NOTIFY:
                this.PlayerReadyGameNotify(Notify.stRoomDataNotify.stReadyStartNtf);
                break;
            case RoomOpType.EnumRoomOpType_MASTER_START_GAME_NOTIFY:
                this.RoomGameStartNotify(Notify.stRoomDataNotify.stMasterStartGameNtf);
                break;
            case RoomOpType.EnumRoomOpType_JOIN_NOTIFY:
                this.PlayerJoinRoomNotify(Notify.stRoomDataNotify.stJoinRoomNtf);
                break;
            case RoomOpType.EnumRoomOpType_CHAT_NOTIFY:
                this.RoomChatNotiy(Notify.stRoomDataNotify.stChatNtf);
                break;
            case RoomOpType.EnumRoomOpType_KICKOFF_NOTIFY:
                this.KickPlayerOffNotify(Notify.stRoomDataNotify.stKickoffNtf);
                break;
            case RoomOpType.EnumRoomOpType_INVITE_NOTIFY:
                this.RoomInviteeNotify(Notify.stRoomDataNotify.stInviteNfy);
                break;
            case RoomOpType.EnumRoomOpType_INVITED_NOTIFY:
                this.RoomInviterNotify(Notify.stRoomDataNotify.stInvitedNtf);
                break;
            case RoomOpType.EnumRoomOpType_QUIT_NOTIFY:
                this.QuitRoomNotify(Notify.stRoomDataNotify.stQuitRoomNtf);
                break;
            case RoomOpType.EnumRoomOpType_SET_MAP_OPT_NOTIFY:
                this.RoomInfoChangeNotify(Notify.stRoomDataNotify.stSetMapOptNtf);
                break;
            case RoomOpType.EnumRoomOpType_CHANGE_TEAM_NOTIFY:
                this.RoomPlayerChangeTeamNotify(Notify.stRoomDataNotify.stChangeTeamNtf);
                break;
            case RoomOpType.EnumRoomOpType_ERROR_NOTIFY:
                this.RoomErrorNotify(Notify.stRoomDataNotify.stRoomErrorNtf);
                break;
            case RoomOpType.EnumRoomOpType_UPDATE_ROOM_LIST_NOTIFY:
                this.UpdateRoomList(Notify.stRoomDataNotify.stUpdateRoomListNtf);
                break;
            case RoomOpType.EnumRoomOpType_RESET_ROOM_NOTIFY:
                this.ResetManualRoom(Notify.stRoomDataNotify.stResetRoomNtf);
                break;
            case RoomOpType.EnumRoomOpType_BACK_TO_FRONTEND_NOTIFY:
                this.ForceBackToFrontEnd(Notify.stRoomDataNotify.stBackToFrontEndNtf);
                break;
            case RoomOpType.EnumRoomOpType_UPDATE_WEAPON_INFO_NOTIFY:
                this.UpdatePlayerMainWeaponDetail(Notify.stRoomDataNotify.stUpdateWeaponInfoNtf);
                break;
            case RoomOpType.EnumRoomOpType_MOD_ROOM_CONDITIONS_PASSWD_NOTIFY:
                this.ChangePasswordNotify(Notify.stRoomDataNotify.stModRoomPasswdNtf);
                break;
            case RoomOpType.EnumRoomOpType_KICKOFF_WARNING_NOTIFY:
                // The server's warning that members who have not readied may be kicked fills
                // roomWarningMemberList; the matching cancel push below empties it.
                this.RoomMasterReadyWarningNotigy(Notify.stRoomDataNotify.stKickoffWarningNtf);
                break;
            case RoomOpType.EnumRoomOpType_CANCEL_KICKOFF_WARNING_NOTIFY:
                this.CancleWarningNotify(Notify.stRoomDataNotify.stCancelKickoffWarningNtf);
                break;
            case RoomOpType.EnumRoomOpType_ONLOOK_FRI_NOTIFY:
                this.LookFriendNotify(Notify.stRoomDataNotify.stOnlookFriNtf);
                break;
            default:
                break;
        }
        // Returns false even after a handler has run, unlike the reply dispatcher, which returns
        // true for every reply that passes its checks.
        return false;
	}

	/// <summary>
	/// Reply dispatcher. It hides the wait popup, validates the body, handles the error code in a
	/// shared way, and then still calls the per-operation handler with that code. This is why
	/// almost every reply handler begins with an eno check.
	/// </summary>
	private bool HandleGetRoomDataRsp(ushort msgID, ref CSMsgBody pkg)
	{
		if ((msgID != (ushort)MsgID.MSGID_ROOM_OP_RSP))
		{
			return false;
		}
		if ((pkg == null))
		{
			return false;
		}
		// Runs before the body is validated, so even a malformed or empty reply dismisses the wait
		// popup shown when the request went out through the private SendMsgToServer.
		FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
		CSRoomRsp roomrsp = pkg.stRoomRsp;
		if ((roomrsp == null))
		{
			FDebug.LogError("Get CSRoomRsp NULL IN HandleGetRoomDataRsp");
			return false;
		}
		if ((roomrsp.stRoomDataRes == null))
		{
			FDebug.LogError("CSRoomDataRsp is null in HandleGetRoomDataRsp");
			return false;
		}
		// Error handling shared by every operation. A special code may trigger a side action, then
		// a table tip keyed by the code is shown for 2 seconds, unless the full-room retry below
		// takes over.
		if((roomrsp.iEno != 0))
		{
			int errorCode = roomrsp.iEno;
            switch (errorCode)
            {
                // An out-of-sync equipment scheme starts a full scheme sync; the case then breaks
                // and the generic error tip is still shown.
                case protocolMacros.PVE_ERR_ARMER_OUTSYNC:
                    //装备方案已存在，需要与服务器进行完整同步
                    ArmorDataSource.Instance.SyncEquipScheme();
                    break;
            }

            // Example: the user searches a room id, the search reply sets isRoomSearch, the
            // follow-up join comes back ROOM_FULL, and showFullRoom is true. nowJoinRoomtype
            // becomes 1 (observer), the flag is cleared so a second full reply cannot retry again,
            // the join is resent, and the method returns before the error tip or JoinRoomRsp.
            if (roomrsp.iEno == protocolMacros.ROOM_ENO_ROOM_FULL && isRoomSearch == true && showFullRoom == true)
            {
                GMSDKUtility.logLime("FPVPRoomNetManager", "HandleGetRoomDataRsp", "搜索房间ID后自动试图加入满员房间失败，以观察者形式加入",false);
                FPVPManger.Instance.RoomMgr.nowJoinRoomtype = 1;
                isRoomSearch = false;
                this.SendjoinRoomGame();
                return true;
            }
            // Any other error clears the search flag, so only the join that directly follows a
            // successful search path can take the observer retry.
            isRoomSearch = false;
            FPopMsgMgr.Instance.Show( POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(roomrsp.iEno), 2, 0, 0);
		}

		// The error code is forwarded; handlers that must react even on failure (ChangeTeamRsp
		// resets its throttle, LeaveFightHalfWayRsp clears the room, BeInvitedRsp drops the
		// invite) do so before or instead of returning.
		RoomOpType chOperation = ((RoomOpType)(roomrsp.chOperation));
        switch (chOperation)
        {
            case RoomOpType.EnumRoomOpType_GET_SERVER_LIST:
                this.GetServerList(roomrsp.stRoomDataRes.stListPvpSvrRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_GET_SIMPLE_PVP_SVR_INFO:
                this.GetServerStateRsp(roomrsp.stRoomDataRes.stListSimplePvpSvrInfoRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_GET_RECOMMEND_PVP_SVR_INFO:
                GetRecommendServerRsp(roomrsp.stRoomDataRes.stGetRecommendPvpSvrInfoRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_GET_ROOM_LIST:
                this.GetRoomList(roomrsp.stRoomDataRes.stListRoomRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_MASTER_CREATE_ROOM:
                this.CreatePvpRsp(roomrsp.stRoomDataRes.stCreateRoomRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_JOIN_ROOM:
                this.JoinRoomRsp(roomrsp.stRoomDataRes.stJoinRoomRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_INVITE_OUT:
                this.InviteFriendRsp(roomrsp.stRoomDataRes.stInviteRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_QUIT_ROOM:
                this.QuitRoomRsp(roomrsp.stRoomDataRes.stQuitRoomRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_SET_MAP_OPT:
                this.ChangeRoomInfoRsp(roomrsp.stRoomDataRes.stSetMapOptRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_CHANGE_TEAM:
                this.ChangeTeamRsp(roomrsp.stRoomDataRes.stChangeTeamRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_READY_START:
                this.PlayerReadyGameRsp(roomrsp.stRoomDataRes.stReadyStartRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_MOD_ROOM_CONDITIONS:
                this.ChangePasswordRsp(roomrsp.stRoomDataRes.stModCondRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_SEARCH_ROOM_ID:
                this.SearchRoomRsp(roomrsp.stRoomDataRes.stSearchRoomRsp, roomrsp.iEno);
                // Set after SearchRoomRsp has run, whatever eno was, so the join that the search
                // starts can use the full-room retry above.
                isRoomSearch = true;
                break;
            case RoomOpType.EnumRoomOpType_INVITED:
                this.BeInvitedRsp(roomrsp.stRoomDataRes.stInvitedRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_ADD_AI:
                // Clears the throttle that SendAddAI sets to 2, so another AI can be requested as
                // soon as the server answers.
                roomMgr.sendAddAILeaveTiem = -1;
                break;
            case RoomOpType.EnumRoomOpType_ONLOOK_LEAVE_FIGHT:
                this.LeaveFightHalfWayRsp(roomrsp.stRoomDataRes.stLeaveFightRsp, roomrsp.iEno);
                break;
            case RoomOpType.EnumRoomOpType_ONLOOK_ENTER_FIGHT:
                this.EnterFightHalfWayRsp(roomrsp.stRoomDataRes.stEnterFightRsp, roomrsp.iEno);
                break;

            case RoomOpType.EnumRoomOpType_ONLOOK_FRI:
                this.LookFriendRsp(roomrsp.stRoomDataRes.stOnlookFriRsp,roomrsp.iEno);
                break;

            // Acknowledged with no client action; the effect of the warning arrives later as
            // KICKOFF_WARNING_NOTIFY.
            case RoomOpType.EnumRoomOpType_MASTER_READY_STAET_WARNING:
                break;
        }
		// Any reply that passed the checks above reports true, including operations with no case
		// such as QUICK_JOIN.
		return true;
	}
		
	/// <summary>
	/// Fills the header that every request built in this class carries: the current PVP server id
	/// and room id, when known, and the server clock. With no current server or room, those fields
	/// keep whatever the new request held. A null argument stamps nothing.
	/// </summary>
	public void DealRoomCommonData(CSRoomCommon commondata)
	{
		if ((commondata == null))
		{
			return;
		}
		if ((this.roomMgr.nowServerInfo != null))
		{
			commondata.iPvpSvrID = this.roomMgr.nowServerInfo.iPvpSvrID;
		}
		if ((this.roomMgr.nowRoominfo != null))
		{
			commondata.ullRoomID = this.roomMgr.nowRoominfo.ullRoomId;
		}
		commondata.dwCurTime = FMatchTimerMgr.Instance.GetServerTime();
	}

	//获取服务器列表
	public int SendGetServerList()
	{
        // Uses its own 10-second popup, because this request goes straight to FNetMsgManager and
        // skips the private SendMsgToServer that would show the timed wait popup.
        FPopMsgMgr.Instance.Show(10f, FTableMgr.Instance.GetPopMsgStr(162), null, false);
		CSRoomReq req = new CSRoomReq();
		this.DealRoomCommonData(req.stRoomCommon);
		req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_GET_SERVER_LIST));
		// construct is given the operation code only after chOperation is set, and each sender
		// reads its sub-request from stRoomDataReq only after this call. Every builder in this
		// class keeps that order.
		req.stRoomDataReq.construct(req.chOperation);
		return FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
	}

	/// <summary>
	/// Replaces the cached server list with the first iPvpSvrNum entries of the reply. For example,
	/// iPvpSvrNum 3 copies astPvpSvrList[0..2] in order. It then lets roomMgr derive its server
	/// data and fires GetServerList. An error reply returns before anything changes.
	/// </summary>
	public void GetServerList(CSRoomListPvpSvrRsp serverdata, int eno)
	{
		if ((eno != 0))
		{
			return;
		}
		// The list is created before the null check on the reply, so a null reply still leaves an
		// empty list behind instead of null.
		if ((this.roomMgr.pvpServerList == null))
		{
			this.roomMgr.pvpServerList = new List<PvpSvrInfo>();
		}
		if ((serverdata == null))
		{
			FDebug.LogError("CSRoomListPvpSvrRsp is NUll In GetServerList");
			return;
		}
        // Hides popups of type NONE, which differs from the WAIT type hidden by the dispatcher, so
        // the 10-second popup shown by SendGetServerList is dismissed here.
        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
		this.roomMgr.pvpServerList.Clear();
		int serverCount = serverdata.iPvpSvrNum;
		int i = 0;
		for (; (i < serverCount); i++)
		{
			this.roomMgr.pvpServerList.Add(serverdata.astPvpSvrList[i]);
		}
		this.roomMgr.InitServerData();	
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GetServerList, null, null);
	}
		

    //获取推荐房间
    public void SendGetRecommendServer(bool isfree)
    {
        CSRoomReq req = new CSRoomReq();
        this.DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_GET_RECOMMEND_PVP_SVR_INFO));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomGetRecommendPvpSvrInfoReq recinfo = req.stRoomDataReq.stGetRecommendPvpSvrInfoReq;
        if (isfree)
        {
            recinfo.chRoomType = (Byte)RoomType.ROOM_TYPE_FREE_MODE;
        }
        else
        {
            recinfo.chRoomType = (Byte)RoomType.ROOM_TYPE_MANUAL;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

    /// <summary>
    /// Stores the recommended server id in the free-move or the zhendi selection. The choice
    /// follows roomMgr.IsNowFreemode() at reply time, not the flag the request was sent with. If
    /// the server is already cached, its load figures are refreshed too; an unknown id only changes
    /// the selection. Either way GetRecommend is fired.
    /// </summary>
    public void GetRecommendServerRsp(CSRoomGetRecommendPvpSvrInfoRsp rspdata, int eno)
    {
        if (eno != 0)
        {
            return;
        }
        if (rspdata == null)
        {
            FDebug.LogError("CSRoomGetRecommendPvpSvrInfoRsp is null");
            return;
        }
        if (roomMgr.IsNowFreemode())
        {
            roomMgr.nowfreemoveSelectServerId = rspdata.stRecommondPvpSvrInfo.iPvpSvrID;
            roomMgr.nowfreemoveSelectServerType = roomMgr.GetServerType(roomMgr.nowfreemoveSelectServerId, true);
        }
        else
        {
            roomMgr.nowzhendiSelectServerId = rspdata.stRecommondPvpSvrInfo.iPvpSvrID;
            roomMgr.nowzhendiSelectServerType = roomMgr.GetServerType(roomMgr.nowzhendiSelectServerId, false);
        }
        PvpSvrInfo svrinfo = roomMgr.GetServerinfo(rspdata.stRecommondPvpSvrInfo.iPvpSvrID);
        if (svrinfo != null)
        {
            svrinfo.chPvpSvrLoadType = rspdata.stRecommondPvpSvrInfo.chPvpSvrLoadType;
            svrinfo.wPvpSvrLoad = rspdata.stRecommondPvpSvrInfo.wPvpSvrLoad;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GetRecommend, null, null);
    }

	//更新服务器状态
	public void SendGetServerState()
	{
		CSRoomReq req = new CSRoomReq();
		this.DealRoomCommonData(req.stRoomCommon);
		req.chOperation = (sbyte)(RoomOpType.EnumRoomOpType_GET_SIMPLE_PVP_SVR_INFO);
        req.stRoomDataReq.construct(req.chOperation);
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
	}

	/// <summary>
	/// Merges a status poll into the cached server list. Only servers already known to
	/// GetServerinfo are touched, and ids missing from the cache are skipped. eno is not checked
	/// and no event is fired, so screens see the new load on their next read.
	/// </summary>
	public void GetServerStateRsp(CSRoomListSimplePvpSvrInfoRsp rsp, int eno)
	{
		if ((rsp == null))
		{
			return;
		}
		List<PvpSvrInfo> templist = this.roomMgr.pvpServerList;
		int i = 0;
		for (; (i < rsp.iPvpSvrNum); i++)
		{
			PvpSvrInfo temp = this.roomMgr.GetServerinfo(rsp.astPvpSvrList[i].iPvpSvrID);
			if ((temp != null))
			{
				temp.chIsRecommendJoin = rsp.astPvpSvrList[i].chIsRecommendJoin;
                temp.wPvpSvrLoad = rsp.astPvpSvrList[i].wPvpSvrLoad;
			}
		}
	}

	//获取房间列表
	public int SendGetRoomList(int roomtype, int serverState, int roomnum, int startIndex)
	{
		if ((roomnum < 0 || startIndex < 0))
		{
			return 0;
		}
        if(!FGlobalMiscData.Instance.IsPVPMode())
        {
            FFileLogger.LogError("SendGetRoomList, invalid gameMode="+FGlobalMiscData.Instance.gameMode);
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        }
		CSRoomReq req = new CSRoomReq();
		this.DealRoomCommonData(req.stRoomCommon);
		req.chOperation = (sbyte)(RoomOpType.EnumRoomOpType_GET_ROOM_LIST);
		req.stRoomDataReq.construct(req.chOperation);
		CSRoomListRoomReq listReq = req.stRoomDataReq.stListRoomReq;
		listReq.iRoomSearchType = roomtype;
		listReq.chRoomStatus = ((sbyte)(serverState));
		listReq.wRoomNum = ((ushort)(roomnum));
		listReq.wIndexStart = ((ushort)(startIndex));
		this.NowSendRoomindex = startIndex;
		return this.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
	}


	/// <summary>
	/// Replaces the visible room page with the server's reply. The page index is taken from
	/// iSvrStartIndex in the reply, not from the index that was requested.
	/// </summary>
	public void GetRoomList(CSRoomListRoomRsp roomlistdata, int eno)
	{
		if ((eno != 0))
		{
			return;
		}
		if ((roomlistdata == null))
		{
			FDebug.LogError("CSRoomListRoomRsp is null in GetRoomList");
			return;
		}
		if ((this.roomMgr.roomList == null))
		{
			this.roomMgr.roomList = new List<CSSimpleRoomInfo>();
		}
        //房间状态从 开放中/空 切换到 进行中/满 的时候此处可能出现问题需要判断处理
        if (roomlistdata.iRoomNum <= 0 && roomlistdata.iSvrStartIndex > 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700223), 2f, 0f, 0f);
            return;
        }
		//新的索引
		this.roomMgr.nowSelectRoomIndex = roomlistdata.iSvrStartIndex;
		this.roomMgr.roomList.Clear();
		int roomCount = roomlistdata.iRoomNum;
		int i = 0;
		for (; (i < roomCount); i++)
		{
			this.roomMgr.roomList.Add(roomlistdata.astRoomList[i]);
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GetRoomList, null, null);
	}

	//创建PVP房间

	/// <summary>
	/// 创建PVP对战房间
	/// </summary>
	public int SendCreatePvpRoom(int mapid, int mulitytype, PVPMatchSubType subtype = PVPMatchSubType.PVP_MATCH_SUB_TYPE_NORMAL, bool isGuild = false)
	{
        // A disconnected match connection fires Connect and returns -1 without building a request.
        // This lets the connection flow run first.
        if (FMatchGCPConnection.Instance.GetNetState() == NetState.Disconnected)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Connect, null, null);
            return -1;
        }

        if(!FGlobalMiscData.Instance.IsPVPMode())
        {
            FFileLogger.LogError("SendCreatePvpRoom, invalid gameMode="+FGlobalMiscData.Instance.gameMode);
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        }
		CSRoomReq req = new CSRoomReq();
		this.DealRoomCommonData(req.stRoomCommon);
		// Checked after DealRoomCommonData has already run; with no current server the request is
		// dropped and -1 returned, since room creation needs the server the player chose.
		if ((this.roomMgr.nowServerInfo == null))
		{
			FDebug.LogError("nowServerInfo is null in SendCreatePvpRoom");
			return -1;
		}
		req.chOperation = (sbyte)(RoomOpType.EnumRoomOpType_MASTER_CREATE_ROOM);
		req.stRoomDataReq.construct(req.chOperation);
		CSRoomCreateRoomReq creatreq = req.stRoomDataReq.stCreateRoomReq;
        // Guild rooms use ROOM_TYPE_GUILD; every other room takes roomMgr's default type.
        // mulitytype and subtype are narrowed to bytes for the wire.
        if (isGuild)
        {
            creatreq.iRoomType = (Int32)RoomType.ROOM_TYPE_GUILD;
        }
        else {
            creatreq.iRoomType = (Int32)this.roomMgr.GeDefaultRoomType();
        }
		
		creatreq.iMapID = mapid;
        creatreq.bRoomMode = (byte)(mulitytype);
        creatreq.bMatchSubType = (byte)subtype;
		// The room name is the table format string filled with the local player's name and sent as
		// UTF-8 bytes.
		creatreq.szRoomName = Encoding.UTF8.GetBytes(string.Format(FTableMgr.Instance.GetPopMsgStr(163), FGlobalPlayerData.Instance.PlayerName));
		return this.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
	}

	//收到创建房间返回
	public void CreatePvpRsp(CSRoomCreateRoomRsp rspdata, int eno)
	{
		// On success the local player becomes host of a new room. It records the room id and info,
		// takes the countdown from dwRoomLeftTime, and leaves the local player alone on the blue
		// list, packed with team 0. It then stores the character id, sets IsRoomHost and fires
		// CreateRoom.
		if ((eno != 0))
		{
			return;
		}
		if ((rspdata == null))
		{

			FDebug.LogError("CSRoomCreateRoomRsp is null");
			return;
		}
		if ((rspdata.stRoomInfo == null))
		{
			FDebug.LogError("CSRoomCreateRoomRsp\'s Roominfo is null");
			return;
		}
		FPVPManger.Instance.roomId = rspdata.stRoomInfo.ullRoomId;
		this.roomMgr.nowRoominfo = rspdata.stRoomInfo;
        roomMgr.roomLeaveTime = roomMgr.nowRoominfo != null ?roomMgr.nowRoominfo.dwRoomLeftTime : 0f;
        this.roomMgr.bluePlayerList.Clear();
		this.roomMgr.redPlayerList.Clear();
		CSRoomPlayerData localplayerdata = new CSRoomPlayerData();
		FPVPRoomManager.PackLocalPlayerData(ref localplayerdata, 0);
		this.roomMgr.bluePlayerList.Add(localplayerdata);
        FPVPManger.Instance.CharactorId = rspdata.wCharactorId;
		FTeamPVEMgr.Instance.IsRoomHost = true;
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CreateRoom, null, null);
	}

	//发送准备请求
    public int SendGetReadyReq(int isready)
    {
        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
            return -1;
        if( FGlobalMiscData.Instance.CheckNeedShowLowPowerModeDialog() )
            return -1;
        if (( !FPVPManger.Instance.IsLansquenetPK() && ArmorDataSource.Instance.CheckAllEquiped() == false))
        {
            return -1;
        }
        CSRoomReq req = new CSRoomReq();
        this.DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_READY_START));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomReadyStartReq readyreq = req.stRoomDataReq.stReadyStartReq;
        readyreq.chReadyStatus = ((sbyte)(isready));
        {
            // The current armor scheme index and contents go with the ready request, so the server
            // holds the loadout the player readied with.
            readyreq.iArmerSchemeID = ArmorDataSource.Instance.GetCurArmorSchemeIndex();
            readyreq.stArmerEquipScheme = ArmorDataSource.Instance.GetCurAromorSchemeToSrv();
        }
        // Always reads playerWeaponTaken[0]; that entry's main, off-hand and role ids are copied
        // field by field into the request.
        PlayListDetail playerdetail = StorageModule.Instance.playerWeaponTaken[0];
        readyreq.stPlayListDetail.iMainHandID = playerdetail.iMainHandID;
        readyreq.stPlayListDetail.iOffHandID = playerdetail.iOffHandID;
        readyreq.stPlayListDetail.iRoleID = playerdetail.iRoleID;
        return SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

    //主机开始游戏
    public int SendStartRoomGame()
    {
        if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
            return -1;
        if( FGlobalMiscData.Instance.CheckNeedShowLowPowerModeDialog() )
            return -1;
        if (!roomMgr.IsObserver() && !FPVPManger.Instance.IsLansquenetPK() && ArmorDataSource.Instance.CheckAllEquiped() == false )
            return -1;
        if (!roomMgr.IsCanStartGame())
            return 0;
        CSRoomReq req = new CSRoomReq();
        DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_MASTER_START_GAME));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomMasterStartGameReq startreq = req.stRoomDataReq.stMasterStartGameReq;
        // Carries the host's armor scheme and first weapon loadout the same way the ready request
        // does. MASTER_START_GAME is one of the operations sent without the wait popup.
        startreq.iReserve = 0;
        {
            startreq.iArmerSchemeID = ArmorDataSource.Instance.GetCurArmorSchemeIndex();
            startreq.stArmerEquipScheme = ArmorDataSource.Instance.GetCurAromorSchemeToSrv();
        }
        PlayListDetail playerdetail = StorageModule.Instance.playerWeaponTaken[0];
        startreq.stPlayListDetail.iMainHandID = playerdetail.iMainHandID;
        startreq.stPlayListDetail.iOffHandID = playerdetail.iOffHandID;
        startreq.stPlayListDetail.iRoleID = playerdetail.iRoleID;
        return SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

	//加入房间
	public int SendjoinRoomGame()
    {
        // A disconnected match connection fires Connect and returns -1, the same guard as in
        // SendCreatePvpRoom.
        if(FMatchGCPConnection.Instance.GetNetState() == NetState.Disconnected)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Connect, null, null);
            return -1;
        }


        if(!FGlobalMiscData.Instance.IsPVPMode())
        {
            FFileLogger.LogError("SendjoinRoomGame, invalid gameMode="+FGlobalMiscData.Instance.gameMode);
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        }
		CSRoomReq req = new CSRoomReq();
		this.DealRoomCommonData(req.stRoomCommon);
		req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_JOIN_ROOM));
		req.stRoomDataReq.construct(req.chOperation);
		// Overwrites the header stamped by DealRoomCommonData. A join targets the room chosen by
		// search, invite or onlook (nowjoinSvrId and nowJoinRoomId), not the room the player may
		// currently be in.
		req.stRoomCommon.iPvpSvrID = this.roomMgr.nowjoinSvrId;
		req.stRoomCommon.ullRoomID = this.roomMgr.nowJoinRoomId;
		CSRoomJoinReq joinreq = req.stRoomDataReq.stJoinRoomReq;
		joinreq.iReserve = 0;
		// The typed password is sent once as UTF-8 and then cleared, so a later join does not
		// resend it.
		if ((this.roomMgr.nowInputPassword != string.Empty))
		{
			joinreq.szRoomPasswd = Encoding.UTF8.GetBytes(this.roomMgr.nowInputPassword);
			this.roomMgr.nowInputPassword = string.Empty;
		}
		if (this.roomMgr.isBeInviteToJoinRoom)
		{
			joinreq.bIsFriendInvite = 1;
		}
		else
		{
			joinreq.bIsFriendInvite = 0;
		}
        joinreq.bRoomLoginType = (Byte)this.roomMgr.nowJoinRoomtype;//0 为玩家1为观察者
		// The invite flag is reset after it has been copied into the request, so only the join
		// started by an accepted invite is marked as a friend invite.
		this.roomMgr.isBeInviteToJoinRoom = false;
		return this.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
	}

	/// <summary>
	/// Rebuilds the whole room from the join reply. Each non-null player entry is copied; team 0
	/// goes to blue and any other team id to red. Example: three players on teams 0, 1, 0 give two
	/// blue and one red. Observers come from the separate onlooker array. stRoomInfo is read before
	/// any null check.
	/// </summary>
	public void JoinRoomRsp(CSRoomJoinRsp joinrsp, int eno)
	{
		if ((eno != 0))
		{
			return;
		}
		if ((joinrsp == null))
		{
			FDebug.LogError("CSRoomjoinRsp is null in JoinRoomRsp");
			return;
		}
		FPVPManger.Instance.roomId = joinrsp.stRoomInfo.ullRoomId;
		this.roomMgr.bluePlayerList.Clear();
		this.roomMgr.redPlayerList.Clear();
		int playerCount = joinrsp.iPlayerCount;
		int i = 0;
		for (; (i < playerCount); i++)
		{
			if ((joinrsp.astPlayerList[i] == null))
			{
				continue;
			}
			CSRoomPlayerData data = new CSRoomPlayerData();
			FPVPUtil.CopyCSRoomPlayerData(data, joinrsp.astPlayerList[i]);
			if ((joinrsp.astPlayerList[i].iTeamID == 0))
			{
				this.roomMgr.bluePlayerList.Add(data);
			}
			else
			{
				this.roomMgr.redPlayerList.Add(data);
			}
		}
        //销毁再创建需要提前清理
        roomMgr.observerList.Clear();
        
        int observernum = joinrsp.iOnlookerCount;
        for (int index = 0; index < observernum; index++)
        {
            roomMgr.observerList.Add(joinrsp.astOnlookerList[index]);
        }
 
        this.roomMgr.nowRoominfo = joinrsp.stRoomInfo;
        roomMgr.roomLeaveTime = roomMgr.nowRoominfo != null ?roomMgr.nowRoominfo.dwRoomLeftTime : 0f;
       
		FTeamPVEMgr.Instance.IsRoomHost = false;

        FPVPManger.Instance.CharactorId = joinrsp.wCharactorId;

        // An observer joining a room whose match is already running goes straight to the mid-match
        // entry request; otherwise the room panel state replaces the current screen. JoinRoom
        // fires in both cases.
        if(roomMgr.IsObserver() && roomMgr.nowRoominfo.chManualRoomState == (byte)RoomManualState.ROOM_MANUAL_STATE_STARTED)
        {
            this.SendEnterFightHalfWayReq();
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FPVPUICreateRoomPanelState), null, null);
        }
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JoinRoom, null, null);
	}

	//发送邀请数据包
	public int SendInviteFriend(ulong friendid, int source = 0)
	{
		if (!roomMgr.IsNowCanInvite())
			return 0;
		CSRoomReq req = new CSRoomReq();
		this.DealRoomCommonData(req.stRoomCommon);
		req.chOperation = (sbyte)(RoomOpType.EnumRoomOpType_INVITE_OUT);
		req.stRoomDataReq.construct(req.chOperation);
		if ((this.roomMgr.nowRoominfo == null))
		{
			FDebug.LogError("nowRoominfo is null in SendInviteFriend");
			return -1;
		}
		CSRoomInviteReq inviorreq = req.stRoomDataReq.stInviteReq;
		// The invite carries this client's PVP server URL as bytes, so the invitee's client can
		// connect to the same server before joining. BeInvitedRsp reads it back on the other side.
		byte[] temparray = FTableMgr.StringToBytes(FMatchGCPConnection.Instance.GetServerUrls());
		inviorreq.szPvpSvrUrl = ((byte[])(temparray.Clone()));
		if ((this.roomMgr.nowRoominfo == null))
		{
			FDebug.LogError("SendInviteFriend nowRoominfo Is null");
			return -1;
		}
		inviorreq.ullRoomID = this.roomMgr.nowRoominfo.ullRoomId;
		inviorreq.ullInvitee = friendid;
        inviorreq.bRoomMode = this.roomMgr.nowRoominfo.bRoomMode;

        // Room mode, type and an optional caller-supplied source tag travel with the invite;
        // source is narrowed to sbyte.
        inviorreq.iRoomType = this.roomMgr.nowRoominfo.chRoomType;
        inviorreq.chSource = ((sbyte)(source));
		return FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
	}

	/// <summary>
	/// On success records the invited player's id in inviteeList and fires InviteFriend; an error
	/// reply or a null body changes nothing.
	/// </summary>
	public void InviteFriendRsp(CSRoomInviteRsp invitersp, int eno)
	{
        if (eno != 0)
		{
			return;
		}
		if ((invitersp == null))
		{
			FDebug.LogError("CSRoomInviteRsp is null In InviteFrinedRsp");
			return;
		}
        roomMgr.inviteeList.Add(invitersp.ullInvitee);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.InviteFriend, null, null);
	}
    
    //邀请离线第三方好友
    public void SendInviteOfflineFriend(ulong friendid)
    {
        // Hands offline platform-friend invites to the friend system with the current room id and
        // type; nowRoominfo is dereferenced directly, so it needs a current room.
        FGameRoot.Instance.friendSysManager.HandleOfflinePlatFriendInvite(friendid, roomMgr.nowRoominfo.ullRoomId, roomMgr.nowRoominfo.chRoomType);
    }

	//受邀请时发送结果
	public int SendBeInvitedReq(int result, ulong playerId)
	{
		CSRoomReq req = new CSRoomReq();
		this.DealRoomCommonData(req.stRoomCommon);
		req.chOperation = (sbyte)(RoomOpType.EnumRoomOpType_INVITED);
		req.stRoomDataReq.construct(req.chOperation);
		CSRoomInvitedReq invoitereq = req.stRoomDataReq.stInvitedReq;
		invoitereq.chResult = ((sbyte)(result));
        invoitereq.iNewResult = result;
        invoitereq.ullInvitee = FGlobalPlayerData.Instance.PlayerGid;
		invoitereq.ullInviter = playerId;
		return FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
	}

	//被邀请Rsp
	public void BeInvitedRsp(CSRoomInvitedRsp rspData,int iEo)
	{
        if (rspData == null)
		{
			FDebug.LogError("CSRoomInvitedRsp is null in BeInvitedRsp");
			return;
		}

        if (iEo != 0 || rspData.iNewResult != protocolMacros.MATCH_INVITE_RESULT_AGREE)
        {
            FPVPManger.Instance.InviteMgr.RemoveRoomInviter(rspData.ullInviter);
            return;
        }
        // The invite data saved by RoomInviteeNotify, keyed by the inviter's role id, supplies the
        // server URL, room id and server id needed to follow the inviter.
        FReceiveInviteData roomInviterData = null;
        roomInviterData = FPVPManger.Instance.InviteMgr.GetRecDataByRoleID(rspData.ullInviter);
        if (roomInviterData == null)
        {
            FDebug.LogError("FReceiveInviteData is null in BeInvitedRsp roleID is " + rspData.ullInviter);
            return;
        }
        // Switches to PVP, points the match connection at the inviter's server, sets the join
        // target and flags it as a friend invite with no password prompt, then starts the
        // connection. The join request itself is not sent from here.
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        FMatchGCPConnection.Instance.SetServerUrls(FTableMgr.BytesToString(ref roomInviterData.roompvpSvr));
        roomMgr.isShouldJoinRoom = true;
        roomMgr.isBeInviteToJoinRoom = true;
        roomMgr.isShouldPassWord = false;
        roomMgr.nowJoinRoomId = roomInviterData.roomId;
        roomMgr.nowjoinSvrId = roomInviterData.svrId;
        FPVPManger.Instance.JoinManager.ConnectPVPServer();
        roomMgr.nowJoinRoomtype = 0;
		// The invite is removed on the success path too, once its data has been used, so it is not
		// offered again.
		FPVPManger.Instance.InviteMgr.RemoveRoomInviter(rspData.ullInviter);
	}

	//退出房间
    public int SendQuitRoomReq()
    {
        CSRoomReq req = new CSRoomReq();
        DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_QUIT_ROOM));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomQuitReq quitreq = req.stRoomDataReq.stQuitRoomReq;
        quitreq.iReserve = 0;
        return SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

	/// <summary>
	/// Ignores the reply body and error code and fires the quit event, so screens leave the room
	/// even when the server reports an error.
	/// </summary>
	public int QuitRoomRsp(CSRoomQuitRep quitRsp, int eno)
	{
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOM_QUIT_ROOM_EVENT_KEY_ID, null, null);
		return 0;
	}

	//做主机踢掉某个角色
    public int SendKickPlayer(ulong playerId)
    {
        CSRoomReq req = new CSRoomReq();
        this.DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_KICKOFF));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomKickoffReq kickreq = req.stRoomDataReq.stKickOffReq;
        kickreq.ullKickedPlayer = playerId;
        return SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }
    /// <summary>
    /// Returns 0 without sending when info is null or roomMgr refuses the target room type.
    /// Otherwise it asks the server to change map and room type together.
    /// </summary>
    public int SendChangeRoomInfo(RoomInfo info)
    {
        if ((info == null))
        {
            FDebug.LogError("RoomInfo is null in SendChangeRoomInfo");
            return 0;
        }
        if (!roomMgr.IsCanChangeToMap(info.chRoomType))
        {
            return 0;
        }
        CSRoomReq req = new CSRoomReq();
        this.DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_SET_MAP_OPT));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomSetMapOptReq optreq = req.stRoomDataReq.stSetMapOptReq;
        optreq.iMapID = info.iMapId;
        optreq.iRoomType = info.chRoomType;
        return SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

    /// <summary>
    /// Applies the server-confirmed room type, narrowed to sbyte, and map to the current room, then
    /// fires ChangeMap. Other members receive the same change through RoomInfoChangeNotify.
    /// </summary>
    public void ChangeRoomInfoRsp(CSRoomSetMapOptRsp rspData, int eno)
    {
        if ((eno != 0))
        {
            return;
        }
        if ((rspData == null))
        {
            FDebug.LogError("CSRoomAlterMapRsp is null in ChangeRoomInfoRsp");
            return;
        }
        if ((this.roomMgr.nowRoominfo == null))
        {
            FDebug.LogError("nowRoom is null in ChangeRoomInfoRsp");
            return;
        }
        this.roomMgr.nowRoominfo.chRoomType = ((sbyte)(rspData.iRoomType));
        this.roomMgr.nowRoominfo.iMapId = rspData.iMapID;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ChangeMap, null, null);
    }
	//切换队伍
    public int SendChangeTeam(int teamId)
    {
        // Throttle: while sendChangeTeamLeaveTiem is above 0 a new request returns 0 unsent. It is
        // set to 2 after a send and reset to -1 by ChangeTeamRsp, so at most one team change is in
        // flight until the reply arrives or the value is lowered elsewhere.
        if (roomMgr.sendChangeTeamLeaveTiem > 0f)
        {
            return 0;
        }
        CSRoomReq req = new CSRoomReq();
        DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_CHANGE_TEAM));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomChangeTeamReq changereq = req.stRoomDataReq.stChangeTeamReq;
        changereq.iTeamID = teamId;
        this.roomMgr.sendChangeTeamLeaveTiem = 2f;
        return SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

	public void ChangeTeamRsp(CSRoomChangeTeamRsp rspdata, int eno)
	{
        // Reset before the error check, so a failed change releases the throttle and the player
        // can retry at once.
        roomMgr.sendChangeTeamLeaveTiem = -1f;
		if ((eno != 0))
		{
			return;
		}
		if ((rspdata == null))
		{
			FDebug.LogError("CSRoomChangeTeamRsp is null in ChangeTeamRsp");
			return;
		}
		// The local player's entry is taken out of whichever list holds it and re-added by its new
		// team: 0 blue, 1 red, any other id observers. If the local player is in no list, the
		// method logs and stops before the master id is updated.
		CSRoomPlayerData playerdata = roomMgr.RemoveRoomPlayerByRoleId(FGlobalPlayerData.Instance.PlayerGid);
		if ((playerdata == null))
		{
			FDebug.LogError("CSRoomPlayerData is null in RoomPlayerChangeTeamNotify");
			return;
		}
		playerdata.iTeamID = rspdata.iTeamID;
        if (rspdata.iTeamID == 0)
        {
            roomMgr.bluePlayerList.Add(playerdata);
        }
        else if (rspdata.iTeamID == 1)
        {
            roomMgr.redPlayerList.Add(playerdata);
        }
        else
        {
            roomMgr.observerList.Add(playerdata);
        }
        // A team change can pass room ownership, so the master id from the reply is stored before
        // ChangeRoom and PlayListChanged fire.
        if ((roomMgr.nowRoominfo != null))
        {
            roomMgr.nowRoominfo.ullRoomMaster = rspdata.ullRoomMasterId;
        }
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ChangeRoom, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PlayListChanged, null, null);
	}

	//添加ai
    public int SendAddAI(int teamId,AIDifficultLevel hardtype = AIDifficultLevel.AI_LEVEL_NORMAL)
    {
        if (this.roomMgr.sendAddAILeaveTiem > 0f)
        {
            return 0;
        }
        CSRoomReq req = new CSRoomReq();
        DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_ADD_AI));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomAddAIReq addaireq = req.stRoomDataReq.stAddAIReq;
        addaireq.iTeamID = teamId;
        addaireq.chDifficultLevel = (sbyte)hardtype;
        this.roomMgr.sendAddAILeaveTiem = 2f;
        return SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

	//有人退出房间的消息
	public int QuitRoomNotify(CSRoomQuitNotify quitNotify)
	{
        FDebug.Log("Receive QuitRoomNotify, roleId="+quitNotify.ullQuitplayer);
		if ((this.roomMgr.nowRoominfo == null))
		{
			FDebug.LogError("nowRoominfo  is null");
			return 0;
		}
		int redCount = (this.roomMgr.redPlayerList.Count);
		int i = 0;
		for (; (i < redCount); i++)
		{
			CSRoomPlayerData data = this.roomMgr.redPlayerList[i];
			if ((data.ullRoleID == quitNotify.ullQuitplayer))
			{
				this.roomMgr.redPlayerList.Remove(data);
				break;
			}
		}
		int blueCount = (this.roomMgr.bluePlayerList.Count);
		int j = 0;
		for (; (j < blueCount); j++)
		{
			CSRoomPlayerData data = this.roomMgr.bluePlayerList[j];
			if ((data.ullRoleID == quitNotify.ullQuitplayer))
			{
				this.roomMgr.bluePlayerList.Remove(data);
				break;
			}
		}

        for (int k = 0; k < roomMgr.observerList.Count; k++)
            if (roomMgr.observerList[k].ullRoleID == quitNotify.ullQuitplayer)
            {
                roomMgr.observerList.RemoveAt(k);
                break;
            }
        // The quitter may have been the master, so the server's current master id always replaces
        // the stored one.
        this.roomMgr.nowRoominfo.ullRoomMaster = quitNotify.ullRoomMaster;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ChangeRoom, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PlayListChanged, null, null);
		return 0;
	}
    
	//主机开始比赛
	public void RoomGameStartNotify(CSRoomMasterStartGameNotify startGameNotify)
	{
		if ((startGameNotify == null))
		{
			FDebug.LogError("CSRoomMasterStartGameNotiy is null in RoomGameStartNotify");
			return;
		}
        if ((this.roomMgr.nowRoominfo == null))
        {
            FDebug.LogError("nowRoominfo  is null");
            return;
        }
        if(FGlobalMiscData.Instance.gameMode != JalvoLiaMode.Pvp)
        {
            FFileLogger.LogError("invalid FGlobalMiscData.Instance.gameMode="+FGlobalMiscData.Instance.gameMode+", force set to JalvoLiaMode.Pvp!");
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        }
		// A cover id of 0 or below keeps whatever SpawnCoverId was before.
		if (startGameNotify.iCoverId > 0)
		{
			FPVPManger.Instance.SpawnCoverId = (startGameNotify.iCoverId);
		}
		FPVPManger.Instance.PVPTeamNum = (startGameNotify.iTeamNum);
        // Observers get a team number of 0 whatever the server sent.
        if(roomMgr.IsObserver())
        {
            FPVPManger.Instance.PVPTeamNum = 0;
        }
        // With a positive room type, the four free room types turn on free-move mode and any other
        // type turns it off, and the match subtype is taken. A room type of 0 leaves both flags
        // and the subtype as they were, though roomType below is still set from it.
        if (startGameNotify.iRoomType > 0)
        {
            switch ((RoomType)startGameNotify.iRoomType)
            {   
                case RoomType.ROOM_TYPE_FREE_MODE:
                case RoomType.ROOM_TYPE_FREE_CASUAL:
                case RoomType.ROOM_TYPE_FREE_LEAGUE:
                case RoomType.ROOM_TYPE_FREE_FESTPVE:

                    FGlobalMiscData.Instance.isFreeMoveMode = true;
                    break;
                default:
                    FGlobalMiscData.Instance.isFreeMoveMode = false;
                    break;
            }

            FPVPManger.Instance.matchSubType = (PVPMatchSubType)startGameNotify.iMatchSubType;
        }
		// The map comes from nowRoominfo, not from the notify, so the room's current map must
		// already be up to date; the notify's iMapID is not read here.
		FPVPManger.Instance.SetPVPMapId(this.roomMgr.nowRoominfo.iMapId);
        FPVPManger.Instance.roomType = (RoomType)startGameNotify.iRoomType;
		this.roomMgr.winScore = (startGameNotify.iWinScore);
        
        FPVPManger.Instance.PVPNetMode = EPVPNetMode.PVP_MODE_ONLINE;
        FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_LOADINGMAP;
        FPVPManger.Instance.IsPvpMapLoadingFinsh = false;

        FPVPManger.Instance.ClearLeaveMiddeList();
        FChallengeManager.IsChlging = false;
        FFestivalManager.IsFestivaling = false;
        FMatchGCPConnection.Instance.ResetStatInfo();
        FGlobalPlayerData.Instance.InitLevelItems();
        FPVPManger.Instance.ResultMgr.ladderExpChanged = 0;
        // Marks the room as started locally. This is the state JoinRoomRsp checks to send an
        // observer straight into the match.
        roomMgr.nowRoominfo.chManualRoomState = (sbyte)RoomManualState.ROOM_MANUAL_STATE_STARTED;
        FPVPManger.Instance.RoomMgr.IsObMode = false;
        FPopMsgMgr.Instance.ClearAll();
        roomMgr.roomWarningMemberList.Clear();

        FGlobalMiscData.Instance.EnterGameInner(true);
	}
    
	//玩家准备游戏的Notify
	public void PlayerReadyGameNotify(CSRoomReadyStartNotify readyNotify)
	{
		if ((readyNotify == null))
		{
			FDebug.LogError("CSRoomReadyStartNotify is Null in PlayerReadyGameNotify");
			return;
		}
		if ((this.roomMgr.nowRoominfo == null))
		{
			FDebug.LogError("nowRoominfo  is null");
			return;
		}
        roomMgr.SetplayerReadyState(readyNotify.ullRoleID, (byte)readyNotify.chReadyStatus);
	}

	//收到玩家准备请求rsp
	public void PlayerReadyGameRsp(CSRoomReadyStartRsp rspdata, int eno)
	{
		if ((eno != 0))
		{
			return;
		}
		if ((rspdata == null))
		{
			FDebug.LogError("CSRoomReadyStartRsp is Null in PlayerReadyGameRsp");
			return;
		}
        
        roomMgr.SetplayerReadyState(FGlobalPlayerData.Instance.PlayerGid, (byte)(rspdata.chReadyStatus));
	}

	//有玩家进入房间的通知
	public void PlayerJoinRoomNotify(CSRoomJoinNotify joinRoomNotify)
	{
		if ((joinRoomNotify == null))
		{
			FDebug.LogError("CSRoomJoinNotify Is Null In PlayerJoinRoomNotiy");
			return;
		}
		if ((this.roomMgr.nowRoominfo == null))
		{
			FDebug.LogError("nowRoominfo  is null");
			return;
		}
		CSRoomPlayerData playerdata = joinRoomNotify.stJoinplayer;
		if ((playerdata == null))
		{
			FDebug.LogError("CSRoomPlayerData is null in PlayerJoinRoomNotify");
			return;
		}
		CSRoomPlayerData temp = new CSRoomPlayerData();
		FPVPUtil.CopyCSRoomPlayerData(temp, playerdata);
		if ((playerdata.iTeamID == 0))
		{
			this.roomMgr.bluePlayerList.Add(temp);
		}
		else if ((playerdata.iTeamID == 1))
		{
			this.roomMgr.redPlayerList.Add(temp);
		}
        else
        {
            this.roomMgr.observerList.Add(temp);
        }
        FPVPManger.Instance.matchSubType = (PVPMatchSubType)this.roomMgr.nowRoominfo.chMatchSubType;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.OtherPlayerJoinRoom, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PlayListChanged, null, null);
	}

	//聊天消息
	public void RoomChatNotiy(CSRoomChatNotify chatNotify)
	{
		if ((chatNotify == null))
		{
			FDebug.LogError("CSRoomChatNotify is  Null in RoomChatNotify");
			return;
		}
		if ((this.roomMgr.nowRoominfo == null))
		{
			FDebug.LogError("nowRoominfo  is null");
			return;
		}
		string chatstring = FTableMgr.BytesToString(ref(chatNotify.szChatContent));
        CSRoomPlayerData playerdata = roomMgr.GetRoomPlayerDataByRoleId(chatNotify.ullRoleid);
        if ((playerdata == null))
		{
            FDebug.LogError("CSRoomPlayerData is null in RoomChatNotiy,roleID is " + chatNotify.ullRoleid.ToString());
			return;
		}
		string rolename = FTableMgr.BytesToString(ref(playerdata.szPlayerName));
        FGameRoot.Instance.chatMgr.AddChat(EChatChn.PvpRoom, chatstring, chatNotify.ullRoleid, rolename ,(sbyte)playerdata.iVipLevel, 0, playerdata.iTitleId, 0, null);
	}

	//被房主踢掉
	public void KickPlayerOffNotify(CSRoomKickoffNotify kickOffNotify)
	{
		if ((kickOffNotify == null))
		{
			FDebug.LogError("CSRoomKickoffNotify is null in KickPlayrOffNotify");
			return;
		}
		if ((this.roomMgr.nowRoominfo == null))
		{
			FDebug.LogError("nowRoominfo  is null");
			return;
		}

        roomMgr.RemoveRoomPlayerByRoleId(kickOffNotify.ullKickedPlayer);
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.RoomKickPlayerOff, kickOffNotify.ullKickedPlayer, null);
	}
	//收到被邀请的消息
	public void RoomInviterNotify(CSRoomInvitedNotify notifyData)
	{
		if ((notifyData == null))
		{
			FDebug.LogError("notifydata is null in RoomInviterNotify");
			return;
		}
		if ((this.roomMgr.nowRoominfo == null))
		{
			FDebug.LogError("nowRoominfo  is null");
			return;
		}
		if (notifyData.iResult == protocolMacros.MATCH_INVITE_RESULT_AGREE)
		{
            FriendNewBaseInfo friendInfo = null;
            friendInfo = FFriendSysManager.Instance.GetFriendById(notifyData.ullInvitee, false);
            if(friendInfo != null)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, String.Format(FTableMgr.Instance.GetPopMsgStr(700124), FTableMgr.BytesToString(ref friendInfo.stRoleBaseInfo.szName)), 2, 0, 0);
            }
		}
		else if (notifyData.iResult == protocolMacros.MATCH_INVITE_RESULT_DISAGREE)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, String.Format(FTableMgr.Instance.GetPopMsgStr(700009), FPVPManger.Instance.InviteMgr.GetInviterName(notifyData.ullInvitee)), 2, 0, 0);
		}else
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(notifyData.iResult), 2, 0, 0);
		}
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.OtherRejectInvite, null, null);
	}

    //收到PVP房间下发的邀请消息
    public void RoomInviteeNotify(CSRoomInviteNotify notifydata)
    {

		if ((notifydata == null))
		{
			FDebug.LogError("notifydata is null in RoomInviteeNotify");
			return;
		}

        //如果当前没有接受邀请的界面，客户端直接回复服务器不接受邀请
        if (!FPVPManger.Instance.InviteMgr.IsCanReciveInvite())
        {
            SendBeInvitedReq(protocolMacros.MATCH_INVITE_RESULT_BUSY, notifydata.ullInviter);
            return;
        }
        if (!FPVPManger.Instance.IsUnlockPVP())
        {
            SendBeInvitedReq(protocolMacros.MATCH_INVITE_RESULT_PKMODE_LOCKED, notifydata.ullInviter);
            return;
        }

        // Everything needed to follow the inviter is saved under the inviter's id; BeInvitedRsp
        // reads it back when the player accepts.
        FReceiveInviteData recvData = new FReceiveInviteData();
        recvData.roomId = notifydata.ullRoomID;
        recvData.roompvpSvr = notifydata.szPvpSvrUrl;
        recvData.svrId = notifydata.iPvpSvrId;
        recvData.friendId = notifydata.ullInviter;

		recvData.sourceType = notifydata.chSource;
        recvData.szName = notifydata.szName;
        recvData.szHeadImgUrl = notifydata.szHeadImgUrl;
        recvData.bGameVip = notifydata.bGameVip;
        recvData.dwCombatPower = (Int32)notifydata.dwCombatPower;
        recvData.dwFirePower = (Int32)notifydata.dwFirePower;
        FPVPManger.Instance.InviteMgr.AddPVPRoomModeInviter(recvData.friendId,recvData,true);

		// The tip is shown only when the front-end HUD and its invite tip exist; the invite is
		// stored either way.
		if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPBeInviteTips != null )
		{
			FFrontEndHUD.Instance.PVPBeInviteTips.Show ();
		}
    }

	//房间信息发生变化
	public void RoomInfoChangeNotify(CSRoomSetMapOptNotify notifydata)
	{
		if ((notifydata == null))
		{
			FDebug.LogError("CSRoomAlterMapNotify is null in RoomInfoChangeNotify");
			return;
		}
		if ((this.roomMgr.nowRoominfo == null))
		{
			FDebug.LogError("nowRoominfo is null");
			return;
		}
		this.roomMgr.nowRoominfo.chRoomType = ((sbyte)(notifydata.iRoomType));
	    this.roomMgr.nowRoominfo.iMapId = notifydata.iMapID;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ChangeMap, null, null);
	}

    /// <summary>
    /// Shows a tip for any nonzero error code, then acts on the suggested action. EXIT and SYNC
    /// both fire the quit event, RESET fires RoomReset, and any other action does nothing more.
    /// </summary>
    public void RoomErrorNotify(CSRoomErrorNotify notifydata)
    {
        if ((notifydata == null))
        {
            FDebug.LogError("CSRoomErrorNotify is null");
            return;
        }

        if (notifydata.iErrorCode != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(notifydata.iErrorCode), 2.0f, 0f, 0f);
        }

        if (notifydata.iSugguestAction == (Int32)(RoomNotifyActionType.ROOM_NOTIFY_ACTION_EXIT))
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOM_QUIT_ROOM_EVENT_KEY_ID, null, null);
        }
        else if (notifydata.iSugguestAction == (Int32)(RoomNotifyActionType.ROOM_NOTIFY_ACTION_RESET))
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.RoomReset, null, null);
        }
        else if (notifydata.iSugguestAction == (Int32)(RoomNotifyActionType.ROOM_NOTIFY_ACTION_SYNC))
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOM_QUIT_ROOM_EVENT_KEY_ID, null, null);
        }
    }

    //手动房间数据更新
    private void UpdateRoomList(CSRoomUpdateRoomListNoitfy notifydata)
    {
        if ((notifydata == null))
        {
            FDebug.LogError("CSRoomUpdateRoomListNoitfy is null");
            return;
        }
        if ((roomMgr.roomList == null))
        {
            roomMgr.roomList = new List<CSSimpleRoomInfo>();
        }
        for (int i = 0; i < notifydata.iUpdateDataCount && i < 16; i++)
        {
            UpdateRoomListType type = (UpdateRoomListType)notifydata.astUpdateDataList[i].chChangeType;
            // New rooms are copied into a fresh CSSimpleRoomInfo and appended at the end of the
            // current page.
            if (type == UpdateRoomListType.UPDATE_TYPE_ADD_ROOM)
            {
                CSSimpleRoomInfo simpleroomdata = new CSSimpleRoomInfo();
                FPVPUtil.CopyCSSimleRoomInfo(simpleroomdata, notifydata.astUpdateDataList[i].stChangeData.stAddRoomData);
                roomMgr.roomList.Add(simpleroomdata);
            }
            else if (type == UpdateRoomListType.UPDATE_TYPE_DEL_ROOM)
            {
                for (int j = 0; j < roomMgr.roomList.Count; j++)
                {
                    if (roomMgr.roomList[j].ullRoomId == notifydata.astUpdateDataList[i].stChangeData.ullDeleteRoomData)
                    {
                        roomMgr.roomList.Remove(roomMgr.roomList[j]);
                    }
                }
            }
            else
            {
                // Every other change type edits one room already on the page through the overload
                // below.
                UpdateRoomList(type, roomMgr.roomList, notifydata.astUpdateDataList[i]);
            }
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GetRoomList, null, null);
    }

    /// <summary>
    /// Server-side reset of a manual room. Blue and red lists are rebuilt from the packet (team 0
    /// blue, anything else red) while observers are kept, then the countdown and manual state are
    /// applied. nowRoominfo is written without a null check.
    /// </summary>
    private void ResetManualRoom(CSRoomResetRoomNotify notifydata)
    {
        if ((notifydata == null))
        {
            FDebug.LogError("CSRoomResetRoomNotify is null");
            return;
        }

        //recreate room
        {
            roomMgr.bluePlayerList.Clear();
            roomMgr.redPlayerList.Clear();
            int newPlayerCount = notifydata.iPlayerCount;

            for (int index = 0; index < newPlayerCount; index++)
            {
                if ((notifydata.astPlayerList[index] == null))
                {
                    continue;
                }
                CSRoomPlayerData data = new CSRoomPlayerData();
                FPVPUtil.CopyCSRoomPlayerData(data, notifydata.astPlayerList[index]);

                if (notifydata.astPlayerList[index].iTeamID == 0)
                {
                    roomMgr.bluePlayerList.Add(data);
                }
                else 
                {
                    roomMgr.redPlayerList.Add(data);
                }
            }


            roomMgr.roomLeaveTime = notifydata.dwCountDown;
            roomMgr.nowRoominfo.dwRoomLeftTime = notifydata.dwCountDown;
            roomMgr.nowRoominfo.chManualRoomState = notifydata.chManualRoomState;

            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ResetRoom, null, null);
        }
    }

    /// <summary>
    /// Forced return to the main menu; without a player controller instance the push has no effect.
    /// </summary>
    private void ForceBackToFrontEnd(CSRoomBackToFrontEndNotify notifydata)
    {
        if ((notifydata == null))
        {
            FDebug.LogError("CSRoomBackToFrontEndNotify is null");
            return;
        }

        if (FPlayerController.Instance != null)
        {
            FPlayerController.Instance.QuitToMainMenu(EExitGameType.EnterMode);
        }
        
    }

    /// <summary>
    /// Passes another member's new main weapon to roomMgr, keyed by role id.
    /// </summary>
    private void UpdatePlayerMainWeaponDetail(CSRoomUpdateWeaponInfoNotify notifydata)
    {
        if ((notifydata == null))
        {
            FDebug.LogError("CSRoomUpdateWeaponInfoNotify is null");
            return;
        }
        roomMgr.UpdatePlayerMainWeaponDetail(notifydata.ullRoleId, notifydata.stMainWeapon);
    }

    /// <summary>
    /// Finds the room by id on the cached page; if it is missing, the change is logged and dropped.
    /// Each change type overwrites one field, except CHANGE_ROOM, which copies the whole record,
    /// and CHANGE_ROOM_NAME, which copies the name bytes. Unknown types are logged.
    /// </summary>
    private void UpdateRoomList(UpdateRoomListType updateType, List<CSSimpleRoomInfo> roomList, CSUpdateRoomListData updateData)
    {
        CSSimpleRoomInfo needUpdateRoomInfo = null;
        for (int i = 0; i < roomList.Count;i++ )
        {
            if(roomList[i].ullRoomId == updateData.ullRoomId)
            {
                needUpdateRoomInfo = roomList[i];
                break;
            }
        }
        if(needUpdateRoomInfo == null)
        {
            FFileLogger.LogError("failed to find needUpdateRoomInfo ,roomId="+updateData.ullRoomId);
            return;
        }
        switch(updateType)
        {
            case UpdateRoomListType.UPDATE_TYPE_CHANGE_MAP_ID:
                needUpdateRoomInfo.iMapId = updateData.stChangeData.iChangeMapIdData;
                break;
            case UpdateRoomListType.UPDATE_TYPE_CHANGE_ROOM_TYPE:
                needUpdateRoomInfo.chRoomType = updateData.stChangeData.chChangeRoomTypeData;
                break;
            case UpdateRoomListType.UPDATE_TYPE_CHANGE_PLAYER:
                needUpdateRoomInfo.chPlayerNum = updateData.stChangeData.chChangePlayerNumData;
                break;
            case UpdateRoomListType.UPDATE_TYPE_CHANGE_PASSWORD:
                needUpdateRoomInfo.chHasPassword = updateData.stChangeData.chChangePasswordData;
                break;
            case UpdateRoomListType.UPDATE_TYPE_CHANGE_ROOM_STATE:
                needUpdateRoomInfo.chManualRoomState = updateData.stChangeData.chChangeRoomStateData;
                break;
            case UpdateRoomListType.UPDATE_TYPE_CHANGE_ROOM:
                FPVPUtil.CopyCSSimleRoomInfo(needUpdateRoomInfo, updateData.stChangeData.stUpdateRoomData);
                break;
            case UpdateRoomListType.UPDATE_TYPE_CHANGE_ROOM_NAME:
                FPVPUtil.CopyArray(needUpdateRoomInfo.szRoomName, updateData.stChangeData.stChangeRoomName.szRoomName);
                break;
            default:
                FFileLogger.LogError("invalid updateType="+updateType);
                break;
        }
        
    }

	//玩家转换队伍
	public void RoomPlayerChangeTeamNotify(CSRoomChangeTeamNotify notifydata)
	{
		if ((notifydata == null))
		{
			FDebug.LogError("CSRoomChangeTeamNotify is null in RoomPlayerChangeTeamNotify");
			return;
		}
		if ((this.roomMgr.nowRoominfo == null))
		{
			FDebug.LogError("nowRoominfo  is null");
			return;
		}
		CSRoomPlayerData playerdata = this.roomMgr.RemoveRoomPlayerByRoleId(notifydata.ullRoleID);
		if ((playerdata == null))
		{
			FDebug.LogError("CSRoomPlayerData is null in RoomPlayerChangeTeamNotify");
			return;
		}
		playerdata.iTeamID = notifydata.iTeamID;
		if ((notifydata.iTeamID == 0))
		{
			this.roomMgr.bluePlayerList.Add(playerdata);
		}
		else if ((notifydata.iTeamID == 1))
		{
			this.roomMgr.redPlayerList.Add(playerdata);
		}else
        {
            this.roomMgr.observerList.Add(playerdata);
        }
        if ((this.roomMgr.nowRoominfo != null))
        {
            this.roomMgr.nowRoominfo.ullRoomMaster = notifydata.ullRoomMasterId;
        }
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ChangeRoom, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PlayListChanged, null, null);
	}

	//发送聊天请求
	public int SendRoomChat(string str)
	{
		CSRoomReq req = new CSRoomReq();
		this.DealRoomCommonData(req.stRoomCommon);
		req.chOperation = (sbyte)(RoomOpType.EnumRoomOpType_CHAT);
		req.stRoomDataReq.construct(req.chOperation);
		CSRoomChatReq chatreq = req.stRoomDataReq.stRoomChatReq;
        chatreq.szChatContent = Encoding.UTF8.GetBytes(str);
		return SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
	}
	   
	//发送修改房间条件的请求
	public int SendChangePassword(string password)
	{
		CSRoomReq req = new CSRoomReq();
		this.DealRoomCommonData(req.stRoomCommon);
		req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_MOD_ROOM_CONDITIONS));
		req.stRoomDataReq.construct(req.chOperation);
		CSRoomModCondReq modreq = req.stRoomDataReq.stModCondReq;
		if ((this.roomMgr.nowRoominfo.stJoinCond != null))
		{
			modreq.stRoomCondUnits.stOldCond = this.roomMgr.nowRoominfo.stJoinCond;
		}
		modreq.stRoomCondUnits.stNewCond.szPasswd = System.Text.Encoding.UTF8.GetBytes(password);
		return this.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
	}

	//收到修改房间条件的rsp
	public void ChangePasswordRsp(CSRoomModCondRsp rsp, int eno)
	{
		if ((eno != 0))
		{
			return;
		}
		if ((rsp == null))
		{
			FDebug.LogError("CSRoomModCondRsp is null in ChangePasswordRsp");
			return;
		}
		this.roomMgr.nowRoominfo.stJoinCond = rsp.stCurrCond;
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOM_CHANGE_PASSWORD_EVENT_KEY_ID, null, null);
	}

	//密码更改成功的Notify
	public void ChangePasswordNotify(CSRoomModRoomPasswdNotify notifyData)
	{
		if((this.roomMgr.nowRoominfo ==null))
		{
			return;
		}
		if ((notifyData == null))
		{
			FDebug.LogError("CSRoomModRoomPasswdNotify is null");
			return;
		}
		this.roomMgr.nowRoominfo.stJoinCond = notifyData.stNewCond;
	}

	//发送搜索房间的请求
	public void SendSearchRoom(ulong searchId)
	{
        if(!FGlobalMiscData.Instance.IsPVPMode())
        {
            FFileLogger.LogError("SendSearchRoom, invalid gameMode="+FGlobalMiscData.Instance.gameMode);
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        }
		CSRoomReq req = new CSRoomReq();
		this.DealRoomCommonData(req.stRoomCommon);
		req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_SEARCH_ROOM_ID));
		req.stRoomDataReq.construct(req.chOperation);
		CSRoomSearchReq searchreq = req.stRoomDataReq.stSearchRoomReq;
		searchreq.ullSearchId = searchId;
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
	}

	/// <summary>
	/// A nonzero chResult shows the tip keyed by that result. On success the found room becomes the
	/// join target as a player (type 0), bRoomMode 1 marks it as needing a password, and the
	/// connection is moved to the room's server URL before connecting.
	/// </summary>
	public void SearchRoomRsp(CSRoomSearchRsp rspData, int eno)
	{
		if ((eno != 0))
		{
            return;
		}
		if ((rspData == null))
		{
			FDebug.LogError("CSRoomSearchRsp is null");
			return;
		}
		if ((rspData.chResult != 0))
		{
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.chResult), 2.0f, 0f, 0f);
            return;
		}
		this.roomMgr.nowJoinRoomId = rspData.ullRoomID;
		this.roomMgr.nowjoinSvrId = rspData.iPvpSvrId;
		this.roomMgr.isShouldJoinRoom = true;
		if ((rspData.bRoomMode == 1))
		{
			this.roomMgr.isShouldPassWord = true;
		}
		else
		{
			this.roomMgr.isShouldPassWord = false;
		}
		this.roomMgr.nowJoinRoomtype = 0;
		FMatchGCPConnection.Instance.SetServerUrls(FTableMgr.BytesToString(ref rspData.szPvpSvrUrl));
		FPVPManger.Instance.JoinManager.ConnectPVPServer();
	}

    //快速加入房间
    public void SendQuickJoin(bool isFreeMove)
    {
        if(FMatchGCPConnection.Instance.GetNetState() == NetState.Disconnected)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Connect, null, null);
            return;
        }
        CSRoomReq req = new CSRoomReq();
        this.DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_QUICK_JOIN));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomQuickJoinReq quickJoinReq = req.stRoomDataReq.stQuickJoinReq;
        if(isFreeMove)
        {
            quickJoinReq.bRoomType = 1;
        }else
        {
            quickJoinReq.bRoomType = 0;
        }
        this.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

    //半场加入相关协议
    public void SendLeaveFightHalfWayReq(UInt16 charactorId)
    {
        CSRoomReq req = new CSRoomReq();
        this.DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_ONLOOK_LEAVE_FIGHT));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomLeaveFightReq leaveReq = req.stRoomDataReq.stLeaveFightReq;
        leaveReq.wCharactorId = charactorId;
        this.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

    /// <summary>
    /// Reply to leaving a match mid-way. On success blue and red are rebuilt (team 0 blue, anything
    /// else red), and the countdown, manual state, room type, map and subtype are applied to
    /// nowRoominfo when it exists. PlayListChanged fires in both cases.
    /// </summary>
    private void LeaveFightHalfWayRsp(CSRoomLeaveFightRsp leaveFightRsp,int eno)
    {
        if(eno != 0)
        {
            // On error nowRoominfo is cleared before returning.
            FFileLogger.LogError("LeaveFightHalfWayRsp , eno="+eno+",  force set nowRoomInfo = null");
            //强制设置，让cs界面重新加载
            this.roomMgr.nowRoominfo = null;
            
            return;
        }

        if ((leaveFightRsp == null))
        {
            FDebug.LogError("CSRoomLeaveFightRsp is null");
            return;
        }
        roomMgr.bluePlayerList.Clear();
        roomMgr.redPlayerList.Clear();
        int newPlayerCount = leaveFightRsp.iPlayerCount;
        for (int index = 0; index < newPlayerCount; index++)
        {
            if ((leaveFightRsp.astPlayerList[index] == null))
            {
                continue;
            }
            CSRoomPlayerData data = new CSRoomPlayerData();
            FPVPUtil.CopyCSRoomPlayerData(data, leaveFightRsp.astPlayerList[index]);

            if (leaveFightRsp.astPlayerList[index].iTeamID == 0)
            {
                roomMgr.bluePlayerList.Add(data);
            }
            else
            {
                roomMgr.redPlayerList.Add(data);
            }
        }
        if(roomMgr.nowRoominfo != null)
        {
            roomMgr.roomLeaveTime = leaveFightRsp.dwCountDown;
            roomMgr.nowRoominfo.dwRoomLeftTime = leaveFightRsp.dwCountDown;
            roomMgr.nowRoominfo.chManualRoomState = leaveFightRsp.chManualRoomState;
            this.roomMgr.nowRoominfo.chRoomType = ((sbyte)(leaveFightRsp.iRoomType));
            this.roomMgr.nowRoominfo.iMapId = leaveFightRsp.iMapID;

            FPVPManger.Instance.matchSubType = (PVPMatchSubType)this.roomMgr.nowRoominfo.chMatchSubType;
        }else
        {
            FFileLogger.LogError("invalid LeaveFightRsp, roomMgr.nowRoominfo is null!");
        }
  
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PlayListChanged, null, null);
    }

    /// <summary>
    /// Stops silently if the low-power dialog must be shown or if, outside Lansquenet PK and as a
    /// non-observer, not every armor slot is equipped. JoinRoomRsp calls it when an observer joins
    /// a room that has already started.
    /// </summary>
    public void SendEnterFightHalfWayReq()
    {
        if( FGlobalMiscData.Instance.CheckNeedShowLowPowerModeDialog() )
            return;
        if (!FPVPManger.Instance.IsLansquenetPK() && !roomMgr.IsObserver() && ArmorDataSource.Instance.CheckAllEquiped() == false)
        {
            return ;
        }
        CSRoomReq req = new CSRoomReq();
        this.DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_ONLOOK_ENTER_FIGHT));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomEnterFightReq enterFightReq = req.stRoomDataReq.stEnterFightReq;
        enterFightReq.iReserve1 = 0;
        this.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

    /// <summary>
    /// Turns the mid-match entry reply into a start-game notify and runs RoomGameStartNotify. A
    /// mid-match join then takes the same path as a normal start. IshalfJoin is set first so it is
    /// already true when that runs. The reply body is not null-checked.
    /// </summary>
    private void EnterFightHalfWayRsp(CSRoomEnterFightRsp enterFightRsp,int eno)
    {
        if(eno != 0)
        {
            return;
        }

        CSRoomMasterStartGameNotify roomNotify = new CSRoomMasterStartGameNotify();
        if (roomNotify != null)
        {
            roomNotify.iMapID = enterFightRsp.iMapID;
            roomNotify.iRoomType = enterFightRsp.iRoomType;
            roomNotify.iWinScore = enterFightRsp.iWinScore;
            roomNotify.iCoverId = enterFightRsp.iCoverId;
            roomNotify.iTeamNum = enterFightRsp.iTeamNum;
            roomNotify.iMatchSubType = enterFightRsp.iMatchSubType;
            // The reply's iReserve2 is carried into the notify's iReserve3.
            roomNotify.iReserve3 = enterFightRsp.iReserve2;

            roomMgr.IshalfJoin = true;

            this.RoomGameStartNotify(roomNotify);
        }else
        {
            FFileLogger.LogError("EnterFightRsp failed, startGameNotify is null!");
        }

    }

    /// <summary>
    /// A null weapon is logged and returns 0 unsent. Otherwise the weapon is copied into the
    /// request and sent without the wait popup. Other members receive it through
    /// UPDATE_WEAPON_INFO_NOTIFY.
    /// </summary>
    public int SendUpdateMainWeaponInfo(WeaponDetail mainWeaponDetail)
    {
        if (mainWeaponDetail == null)
        {
            FFileLogger.Log("SendUpdateMainWeaponInfo failed, mainWeaponDetail is null!");
            return 0;
        }
        CSRoomReq req = new CSRoomReq();
        DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_UPDATE_WEAPON_INFO));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomUpdateWeaponInfoReq updateReq = req.stRoomDataReq.stUpdateWeaponInfoReq;
        FPVPUtil.CopyWeapon(updateReq.stMainWeapon, mainWeaponDetail);
        return SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

    /// <summary>
    /// Host's request to warn members who have not readied; the send result is dropped.
    /// </summary>
    public void SendRoomMasterReadyWarningReq()
    {
        CSRoomReq req = new CSRoomReq();
        DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_MASTER_READY_STAET_WARNING));
        req.stRoomDataReq.construct(req.chOperation);
        SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

    /// <summary>
    /// Replaces the warning list with the roles named in the push, each mapped to its remaining
    /// ready time. If the local player is among them, one tip is shown when it created the room and
    /// another when it did not.
    /// </summary>
    public void RoomMasterReadyWarningNotigy(CSRoomKickoffWarningNotify notify) 
    {
        if(notify == null) 
        {
            FDebug.LogError("CSRoomKickofWarningNotiyf is null ");
            return;
        }

        roomMgr.roomWarningMemberList.Clear();

        for (int i = 0; i < notify.nPlayerCount; i++) 
        {
            ulong playerId = notify.astPlayerWarningList[i].ullRoleID;

            if (notify.astPlayerWarningList[i].ullRoleID == FGlobalPlayerData.Instance.PlayerGid)
            {
                if (roomMgr.IsMySelfRoomCreater())
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700233), 2.0f, 0f, 0f);
                }
                else 
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700234), 2.0f, 0f, 0f);
                }
            }
            roomMgr.roomWarningMemberList[playerId] = notify.astPlayerWarningList[i].bLeftReadyTime;
        }
    }

    /// <summary>
    /// Drops every pending warning at once; the push carries no list.
    /// </summary>
    public void CancleWarningNotify(CSRoomCancelKickoffWarningNotify notify) {
        roomMgr.roomWarningMemberList.Clear();
    }


    /// <summary>
    /// Private send path used by most senders here. For room requests it shows a wait popup lasting
    /// nTimeout with table message 162, except for start game, chat, kick and weapon update, which
    /// get no popup. The dispatcher hides the popup when any room reply arrives. The request always
    /// goes out on FMatchMsgManager.
    /// </summary>
    private int SendMsgToServer(ushort msgID, CSRoomReq reqData)
    {
        if (msgID == (ushort)MsgID.MSGID_ROOM_OP_REQ)
        {
            switch((RoomOpType)reqData.chOperation)
            {
                case RoomOpType.EnumRoomOpType_MASTER_START_GAME:
                case RoomOpType.EnumRoomOpType_CHAT:
                case RoomOpType.EnumRoomOpType_KICKOFF:
                case RoomOpType.EnumRoomOpType_UPDATE_WEAPON_INFO:
                    break;
                default:
                    FPopMsgMgr.Instance.Show(FMatchTimerMgr.Instance.nTimeout, FTableMgr.Instance.GetPopMsgStr(162), null, false);
                break;
            }
        }
        return FMatchMsgManager.Instance.SendMsgToServer(msgID, reqData);
    }

    //添加异步请求机制，并添加响应的协议
    public void SendLookFreind(ulong roleId)
    {
        CSRoomReq req = new CSRoomReq();
        this.DealRoomCommonData(req.stRoomCommon);
        req.chOperation = ((sbyte)(RoomOpType.EnumRoomOpType_ONLOOK_FRI));
        req.stRoomDataReq.construct(req.chOperation);
        CSRoomOnlookFriReq lookOnfri = req.stRoomDataReq.stOnlookFriReq;
        lookOnfri.ullOnlookerRoleID = FGlobalPlayerData.Instance.PlayerGid;
        lookOnfri.ullRealPlayerID = roleId;
        FPopMsgMgr.Instance.Show(FMatchTimerMgr.Instance.nTimeout, null, null, false);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ROOM_OP_REQ, req);
    }

    /// <summary>
    /// An error hides the wait popup and returns. A success needs no work here, because the actual
    /// move to the friend's room arrives as ONLOOK_FRI_NOTIFY.
    /// </summary>
    public void LookFriendRsp(CSRoomOnlookFriRsp rspData, int eno)
    {
        if ((eno != 0))
        {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
            return;
        }
        if ((rspData == null))
        {
            FDebug.LogError("CSRoomOnlookFriRsp is null");
            return;
        }
    }

    /// <summary>
    /// Sets up an observer join (type 1) to the friend's room. The mode is forced to PVP, the
    /// connection is pointed at the room's server URL, and the invite flag is cleared. bRoomMode 1
    /// marks a password prompt. Then the connection is started, the same sequence BeInvitedRsp and
    /// SearchRoomRsp use.
    /// </summary>
    public void LookFriendNotify(CSRoomOnlookFriNotify notifydata)
    {
        if ((notifydata == null))
        {
            FDebug.LogError("CSRoomOnlookFriNotify is null");
            return;
        }
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        FMatchGCPConnection.Instance.SetServerUrls(FTableMgr.BytesToString(ref notifydata.szPvpSvrUrl));
        roomMgr.isShouldJoinRoom = true;
        roomMgr.isBeInviteToJoinRoom = false;
        if (notifydata.bRoomMode == 1)
        {
            roomMgr.isShouldPassWord = true;
        }
        else
        {
            roomMgr.isShouldPassWord = false;
        }
        roomMgr.nowJoinRoomId = notifydata.ullRoomID;
        roomMgr.nowjoinSvrId = notifydata.iPvpSvrId;
        roomMgr.nowJoinRoomtype = 1;
        FPVPManger.Instance.JoinManager.ConnectPVPServer();
    }
}
