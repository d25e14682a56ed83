/*
 * Drives the client's move from the match connection into a PVP or team PVE game. It handles
 * connecting to the match server, logging in or handshaking, joining a match or joining as a
 * spectator, and leaving. ConnectPVPServer picks one of two paths. The handshake path goes
 * StartConnection, then the connected event, then SendHandShakeToPVPSvr, then PvpSvrHandShakeRes,
 * then a join request. The login path fills msdkLoginRet, then connects, then SendLoginPVPReq,
 * then HandlePVPLoginRes, then a join request. Server responses and notifications arrive through
 * handlers registered in the constructor. Failed connects are retried through a countdown that
 * Update polls. While a team PVE reconnect is running, connect, disconnect and login replies go to
 * FMultiPVEConnectMgr instead.
 */
using System;
using UnityEngine;

/// <summary>
/// Listens for root dispatcher events and match message IDs. It keeps the retry state
/// (_leaveReConnectNum, _nextReconnectTime) and the login result that later requests need.
/// </summary>
public class FPVPJoinManager : IEventListener
{
    #region interface
    private const int MAX_RECONN_COUNT = 2;                          //应答码重连次数
	/// <summary>
	/// Test-only switch read by TestReconnectForTest. When set, the next connect attempt is pointed
	/// at a failing URL, and the flag is cleared once that is done.
	/// </summary>
	public static bool NEXT_CONNECT_PVPSVR_SHOULD_FAIL;
	/// <summary>
	/// Test-only switch read by TestReconnectForTest. While set, every connect attempt is pointed
	/// at the failing URL.
	/// </summary>
	public static bool CONNECT_PVPSVR_ALWAY_FAIL;
	/// <summary>
	/// When set, StartMatchNotify also resets FTeamPVEMgr data. JoinmathLookRsp resets it whatever
	/// this flag says.
	/// </summary>
	public static bool DISABLE_TEAM_INVITE_OPTIMIZE;

	/// <summary>
	/// Every event is handled here, and the method always returns false whichever branch runs.
	/// </summary>
	bool IEventListener.OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.OnPVPNetConnected:
                {
                    // Only events raised by the match connection are handled. Connect and
                    // disconnect events from any other connection fall through without effect.
                    if (param2 is FMatchGCPConnection)
                    {
                        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

                        // For this event param1 carries the remote endpoint. For the disconnect
                        // event it carries an int error code instead.
                        System.Net.IPEndPoint remoteEndPoint = (System.Net.IPEndPoint)param1;
                        if (FMultiPVEConnectMgr.Instance.isPveTeamReconnectting)//队伍重连中
                        {
                            FMultiPVEConnectMgr.Instance.OnPVPNetConnected(remoteEndPoint);//用重连队伍的
                        }
                        else //单刷用普通协议
                        {
                            OnPVPNetConnected(remoteEndPoint);
                        }
                    }
                }
                break;

            case FEventDefine.OnPVPNetDisconnected:
                {
                    if (param2 is FMatchGCPConnection)
                    {
                        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

                        // A negative code is treated as a connect failure in OnPVPNetDisconnected
                        // and may trigger a retry. Zero or a positive code only logs a warning
                        // there.
                        int retError = (int)param1;
                        if (FMultiPVEConnectMgr.Instance.isPveTeamReconnectting) //队伍重连中
                        {
                            FMultiPVEConnectMgr.Instance.OnPVPNetDisconnected(retError); //用重连队伍的
                        }
                        else//单刷用普通协议
                        {
                            OnPVPNetDisconnected(retError);
                        }
                    }
                }
                break;
            case FEventDefine.OnBeginConnectPVPServer:
                { ConnectPVPServer(); }
                break; ;
            default:
                {
                    FDebug.Log("Unsolved key=" + key);
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Undoes everything the constructor attached, using the same event keys and the same four
    /// handler delegates.
    /// </summary>
    protected void OnDestroy()
    {
        DetachEvent();
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.cs_packet_id.ID_CS_LOGIN_RES, this.HandlePVPLoginRes);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.cs_packet_id.ID_CS_MATCH_RES, this.HandlePVPMatchRsp);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.cs_packet_id.ID_CS_MATCH_NOTIFY, this.HandlePVPMatchNotify);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.cs_packet_id.ID_CS_PVPSVR_HANDSHAKE_RES, this.PvpSvrHandShakeRes);
    }

    /// <summary>
    /// Registration happens as soon as the object is built. Any matching event or message can
    /// therefore reach this instance from that point on.
    /// </summary>
    public FPVPJoinManager()
	{
        AttachEvent();

        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.cs_packet_id.ID_CS_LOGIN_RES, this.HandlePVPLoginRes);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.cs_packet_id.ID_CS_MATCH_RES, this.HandlePVPMatchRsp);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.cs_packet_id.ID_CS_MATCH_NOTIFY, this.HandlePVPMatchNotify);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.cs_packet_id.ID_CS_PVPSVR_HANDSHAKE_RES, this.PvpSvrHandShakeRes);
    }

    public virtual void AttachEvent()
    {
        // The same three event keys must be detached in DetachEvent. A key added here but not
        // there would keep this listener registered.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.OnPVPNetConnected);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.OnPVPNetDisconnected);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.OnBeginConnectPVPServer);
    }

    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OnPVPNetConnected);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OnPVPNetDisconnected);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OnBeginConnectPVPServer);
    }

    public int GetListenerPriority(uint eventKey) { return 0; }
    #endregion

    /// <summary>
    /// Returns true only when the login result code is zero. Every failure path falls through to
    /// the network-error event and also clears spectator mode.
    /// </summary>
    private bool HandlePVPLoginRes(UInt16 msgID, ref protocol.CSMsgBody pkg)
    {
        // During a team PVE reconnect the whole reply goes to FMultiPVEConnectMgr, and none of the
        // logic below runs.
        if (FMultiPVEConnectMgr.Instance.isPveTeamReconnectting)//队伍重连中
        {
            return FMultiPVEConnectMgr.Instance.HandlePVPLoginRsp(msgID, pkg);//用重连队伍的
        }

        if(msgID == (UInt16)protocol.cs_packet_id.ID_CS_LOGIN_RES)
        {
            protocol.CSLoginRes rspData = pkg.stLoginRes;
			if(rspData != null)
			{
				if(rspData.nEno == 0)
				{
                    FGlobalMiscData.Instance.BeaconUploadPvpLogin(0, 0);

                    // The flags are separate bits of ullFlag2: 256 is bit 8, 512 is bit 9 and 2048
                    // is bit 11. Example: with ullFlag2 = 768, shoot optimize is on and
                    // coordinates-optimize-disable is on. Bit 11 is clear, so the
                    // no-short-reconnect flag is also on, because that third check is inverted (==
                    // 0).
                    FGameManager.USE_OPTIMIZE_SHOOT = (rspData.stResult.stRoleEnterData.ullFlag2 & 256ul) != 0;
                    FGameManager.USE_DISABLE_PVPCOORDINATES_OPTIMIZE = (rspData.stResult.stRoleEnterData.ullFlag2 & 512ul) != 0; 
                    FGameManager.USE_TEAM_PVE_NOT_RECONN_IN_SHORT_TIME = (rspData.stResult.stRoleEnterData.ullFlag2 & 2048ul) == 0;//锁地图短线不进行重连

					if(FGlobalMiscData.Instance.IsPVPMode())
					{
						// A player already in a match state rejoins the game. Otherwise a player
						// flagged for spectating asks to watch the room. Anyone else triggers the
						// enter-spectator event.
						if(FPVPManger.Instance.PlayerState != EMatchPlayerState.MATCH_PLAYER_STATE_NA)
						{
							SendJoinPVPGameReq();
						}
						else if (FPVPManger.Instance.RoomMgr.IsObMode == true)
						{
							SendJoinMatchLook();
						}
						else
						{
                            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_MATCH_ENTER_OB, null, null);
						}
					}
					else if(FGlobalMiscData.Instance.IsTeamPVEMode())
					{
						//组队PVE不用问服务器是否可以加入对局(因为主机一定能加入)所以服务器不会下发任何数据，直接参加
						SendJoinPVPGameReq(); 			
					}
					else
					{
						FDebug.LogError("HandlePVPLoginRes failed, invalid gameMode=" + FGlobalMiscData.Instance.gameMode);
					}
					return true;
				}
                else
                {
                    if (rspData.stResult != null && rspData.stResult.stLoginError != null)
                    {
                        FGlobalMiscData.Instance.BeaconUploadPvpLogin(0, rspData.stResult.stLoginError.iReason);
                    }
                    // Shows the failure through JoinMatchFailHandler, using the text looked up
                    // from the login error reason.
                    FPVPManger.Instance.JoinMatchFailHandler(FTableMgr.Instance.GetPopMsgStr(rspData.stResult.stLoginError.iReason));
                }
            }
        }
        else
        {
            FDebug.LogError("Invalid MsgId=" + msgID);
        }
        // Reached on every non-success path: a wrong message ID, a null body or a nonzero error.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.OnMatchConnectPvpSvrNetError,0,0);
		FPVPManger.Instance.RoomMgr.IsObMode = false;
        return false;
    }

    /// <summary>
    /// Always returns false, whether or not the notification was handled. hitSolved only decides
    /// whether an error is logged.
    /// </summary>
    private bool HandlePVPMatchNotify(UInt16 msgID, ref protocol.CSMsgBody pkg)
    {
        // Ignored once a game is running, counting both spectating and playing, and also inside
        // manual rooms.
        if (FPVPManger.Instance.IsInPVPGame()) //观战和正玩都算
        {
            //PVP已开始，客户端设置为下线状态(但是可能会发生意外，CS客户端那会发起一次单挑召唤，服务器在本协议里下发一个StartMatchNotify。客户端发的那个召唤夹在中间了都)
            return false;
        }
        if (FPVPManger.Instance.RoomMgr.IsInManualRoom()) //房间PVP，不需要下发这些协议
        {
            return false;
        }
        protocol.CSMatchNotify notifyData = pkg.stMatchNotify;
        if (notifyData == null)
        {
            FDebug.LogError(notifyData + " is not an valid CSMatchNotify");
            return false;
        }

        bool hitSolved = false;
        // chOperation is a signed byte cast to MatchOpType. Any value not listed counts as handled
        // and does nothing.
        switch ((protocol.MatchOpType)notifyData.chOperation)
        {
            case protocol.MatchOpType.MATCH_OP_START:
                hitSolved = StartMatchNotify(notifyData.stMatchDataNotify.stStartMatchNotify);
                break;
            case protocol.MatchOpType.MATCH_OP_JOIN:
                hitSolved = JoinMatchNotify(notifyData.stMatchDataNotify.stJoinMatchNotify);
                hitSolved = true;
                break;
            case protocol.MatchOpType.MATCH_OP_LEAVE:
                hitSolved = true;
                break;
            case protocol.MatchOpType.MATCH_OP_READY_TIME_OUT:
                {
                    // The ready timeout only causes a join failure and a timeout event while the
                    // player is still in the PVP lobby.
                    if(FPVPManger.Instance.IsInPVPLobby())
                    {
                        FPVPManger.Instance.JoinMatchFailHandler(string.Empty);
                        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.OnMatchingTimeOut,0,0);
                    }
                    hitSolved = true;
                }
                break;
            default:
                hitSolved = true;
                break;
        }
        if (!hitSolved)
        {
            FDebug.LogError("solve " + (protocol.MatchOpType)notifyData.chOperation + " failed!");
        }
        return false;
    }

    /// <summary>
    /// Dispatches a match response by operation. The return value is always false. A false
    /// hitSolved from a case only adds an error log.
    /// </summary>
    private bool HandlePVPMatchRsp(UInt16 msgID, ref protocol.CSMsgBody pkg)
    {
        // Responses that arrive after the game has started are dropped.
        if (FPVPManger.Instance.IsInPVPGame()) //观战和正玩都算
        {
            //PVP已开始，客户端设置为下线状态，忽略匹配回应
            return false;
        }

        protocol.CSMatchRes matchRspData = pkg.stMatchRes;
        if (matchRspData == null)
        {
            FDebug.LogError(matchRspData + " is not an valid CSMatchRsp");
            return false;
        }

        bool hitSolved = false;
        switch ((protocol.MatchOpType)matchRspData.chOperation)
        {
            case protocol.MatchOpType.MATCH_OP_JOIN:
                // Passes the outer iEno as errorNum. JoinMatchRsp checks it before the inner iEno.
                hitSolved = JoinMatchRsp(matchRspData.stMatchDataRes.stJoinMatchRsp, matchRspData.iEno);
                break;
            case protocol.MatchOpType.MATCH_OP_LEAVE:
                hitSolved = LeaveMatchRsp(matchRspData.stMatchCommon, matchRspData.stMatchDataRes.stLeaveMatchRsp, matchRspData.iEno);
                break;
            case protocol.MatchOpType.MATCH_OP_ONLOOK_JOIN:
                JoinmathLookRsp(matchRspData.stMatchDataRes.stOnlookJoinRsp, matchRspData.iEno);
            break;
            default:
                hitSolved = true;
                break;
        }

        if (!hitSolved)
        {
            FDebug.LogError("HandleMatchRsp failed! rspData.iEno=" + matchRspData.iEno);
        }
        return false;
    }

    /// <summary>
    /// A null message is taken as the server saying the player is not in a match. That ends the
    /// match and clears the join state. Otherwise the method sets up state for map loading and
    /// finishes by asking the server to load the map.
    /// </summary>
    private bool StartMatchNotify(protocol.CSMatchStartMatchNotify msg)
    {
        if (msg == null)
        {
            //msg为空服务器很信任的告诉了你此时不在对局中，要跟服务器强制解绑
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.OnMatchEnd, 0, 0);
            FPVPManger.Instance.JoinMatchFailHandler(string.Empty);
            return false;
        }

        // Moves the player into the map-loading state before any settings are applied.
        FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_LOADINGMAP;

        //如果服务器返回了本次对局地图玩法数据，重设玩法需要数据
        if (msg.iRoomType > 0)
        {
            // Room type and sub type are replaced only when the server sends a positive room type.
            // Otherwise the values from before the match stay in place. The map ID is handled the
            // same way below.
            FPVPManger.Instance.roomType = (protocol.RoomType)msg.iRoomType;
            FPVPManger.Instance.matchSubType = (protocol.PVPMatchSubType)msg.iMatchSubType;
        }

        if (msg.iMapId > 0)
        {
            FPVPManger.Instance.SetPVPMapId(msg.iMapId);
        }

        // isFreeMoveMode is derived from the room type chosen above, so this must run after that
        // assignment.
        if (FPVPManger.Instance.IsFreeMoveMode())
        {
            FGlobalMiscData.Instance.isFreeMoveMode = true;
        }
        else
        {
            FGlobalMiscData.Instance.isFreeMoveMode = false;
        }

        // The TeamPVEMode room type switches the global game mode to TeamPVE. Every other room
        // type gives Pvp.
        if (FPVPManger.Instance.roomType == protocol.RoomType.TeamPVEMode)// 组队PVE 是特殊的PVP的地图玩法
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;
        }
        else
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        }

        FPVPManger.Instance.InviteMgr.ResetInviteManager();
        if (FPVPJoinManager.DISABLE_TEAM_INVITE_OPTIMIZE)
        {
            FTeamPVEMgr.Instance.ResetData();
        }
        FPVPManger.Instance.IsPvpMapLoadingFinsh = false;
        FPVPManger.Instance.ClearLeaveMiddeList(); // 清空删除未out而中途离开的角色数据

        FChallengeManager.IsChlging = false;
        FFestivalManager.IsFestivaling = false;
        FMatchGCPConnection.Instance.ResetStatInfo();
        FGlobalPlayerData.Instance.InitLevelItems();
        FPVPManger.Instance.ResultMgr.ladderExpChanged = 0;

        FFileLogger.Log("Start Enter PVP Map, mapName=" + FPVPManger.Instance.PVPMapName + ",mapId=" + FPVPManger.Instance.PVPMapId);

		// The server sends the speed rate in hundredths. For example, 120 gives a multiplier of
		// 1.2.
		FRoleManager.Instance.bunkerRoutMoveSpeedRate = msg.wPlayerSpeedRate / 100f;

        FPVPManger.Instance.RoomMgr.IsObMode = false;
        // Enters the game before the load-map request is sent.
        FGlobalMiscData.Instance.EnterGameInner(true);

        SendStartLoadMap();

        return true;
    }

    /// <summary>
    /// As in StartMatchNotify, a null message ends the match and fails the join. Otherwise the
    /// room's other players are stored and the mode is set to online with no AI.
    /// </summary>
    private bool JoinMatchNotify(protocol.CSMatchJoinMatchNotify msg)
    {
        if (msg == null)
        {
            //msg为空服务器很信任的告诉了你此时不在对局中，要跟服务器强制解绑
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.OnMatchEnd, 0, 0);
            FPVPManger.Instance.JoinMatchFailHandler(string.Empty);
            return false;
        }

        FPVPManger.Instance.PVPNetMode = EPVPNetMode.PVP_MODE_ONLINE;
		FPVPManger.Instance.pvpAICount = 0;

        FPVPManger.Instance.SetRoomPlayerData(msg.iOtherPlayerCount, msg.astOterPlayerList);

        return true;
    }

    /// <summary>
    /// Two error layers are checked: the outer response code first, then the inner message. Both
    /// failure paths call JoinMatchFailHandler and raise OnMatchJoinFailed. Success stores the
    /// team, spawn cover, character, match duration and map.
    /// </summary>
    private bool JoinMatchRsp(protocol.CSMatchJoinMatchRsp msg, int errorNum)
    {
        if (errorNum != 0)
        {
            FPVPManger.Instance.JoinMatchFailHandler(FTableMgr.Instance.GetPopMsgStr(errorNum));
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.OnMatchJoinFailed, 0, 0);
            return false;
        }
        if (msg == null || msg.iEno != 0)
        {
            if (msg != null)
            {
                FPVPManger.Instance.JoinMatchFailHandler(FTableMgr.Instance.GetPopMsgStr(msg.iEno));
            }
            else
            {
                // A null message has no inner code, so the fixed message ID 634 supplies the popup
                // text.
                FPVPManger.Instance.JoinMatchFailHandler(FTableMgr.Instance.GetPopMsgStr(634));
            }
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.OnMatchJoinFailed, 0, 0);
            return false;
        }
        else
        {
            // These values come from the server's reply and overwrite whatever the client held
            // before.
            FPVPManger.Instance.PVPTeamNum = msg.stPlayerData.iTeamNum;
            FPVPManger.Instance.SpawnCoverId = msg.stPlayerData.iCoverId;
            FPVPManger.Instance.CharactorId = msg.stPlayerData.wCharacterId;

            FPVPManger.Instance.pvpGameTime = msg.iMatchDurTime;

            FPVPManger.Instance.SetPVPMapId(msg.iMapResId);
            FDebug.Log("ServerNotifyMapId=" + msg.iMapResId);

            if (FPopMsgMgr.Instance != null)
            {
                FPopMsgMgr.Instance.ClearAll();
                FPopMsgMgr.Instance.Hide();
            }
        }
        return true;
    }

    /// <summary>
    /// Builds a leave request for the current character. Like the other request builders, it calls
    /// construct with chOperation only after that field is set, and reads the sub-message only
    /// after construct.
    /// </summary>
    public bool SendLeaveMatchReq()
    {
        protocol.CSMatchReq req = new protocol.CSMatchReq();
        req.stMatchCommon.wCharacterId = FPVPManger.Instance.CharactorId;
        req.stMatchCommon.dwCurTime = 0;
        req.chOperation = (sbyte)protocol.MatchOpType.MATCH_OP_LEAVE;
        req.stMatchDataReq.construct(req.chOperation);

        protocol.CSMatchLeaveMatchReq msg = req.stMatchDataReq.stLeaveMatchReq;
        msg.chReserve = 0;
        FMatchMsgManager.Instance.SendMsgToServer((UInt16)protocol.cs_packet_id.ID_CS_MATCH_REQ, req);
        return true;
    }

    /// <summary>
    /// OnMatchEnd is raised first, whether the leave succeeded or failed. An outer errorNum takes
    /// precedence over the inner iEno, and that path returns without calling JoinMatchFailHandler.
    /// The inner-error path and the success path both call it with an empty string.
    /// </summary>
    private bool LeaveMatchRsp(protocol.CSMatchCommon matchCommon, protocol.CSMatchLeaveMatchRsp msg, int errorNum)
    {
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.OnMatchEnd,0,0);
        if (msg == null || msg.iEno != 0 || errorNum != 0)
        {
            if(errorNum != 0)
            {
                // Message 700015 is used as a format string, and the looked-up text for the error
                // code is placed into it.
                FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(700015), FTableMgr.Instance.GetPopMsgStr(errorNum)),
                    POPMSG_TYPE.OK);
                FDebug.Log("离开游戏失败，错误码：" + errorNum);
                return false;
            }
            else
            {
                if (msg != null && msg.iEno != 0)
                {
                    FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(700015), FTableMgr.Instance.GetPopMsgStr(msg.iEno)),
                        POPMSG_TYPE.OK);
                    FDebug.Log("离开游戏失败，错误码：" + msg.iEno);
                }
            }
            FPVPManger.Instance.JoinMatchFailHandler(string.Empty);
            return false;
        }

        FPVPManger.Instance.JoinMatchFailHandler(string.Empty);
        return true;
    }

 
    /// <summary>
    /// Holds the server URL saved before a test switch to the failing URL, so that a later attempt
    /// can put it back.
    /// </summary>
    public static string oldpvpServerUrl = string.Empty;

    /// <summary>
    /// Unless retries are disabled, this gives the connection MAX_RECONN_COUNT retries before
    /// connecting. The handshake itself is sent later, once the connected event arrives.
    /// </summary>
    private bool HandShakeWithPVPSvr()
    {
        if (!FPVPManger.DISABLE_TRY_CONNECT_PVPSVR_TWICE)
        {
            _leaveReConnectNum = MAX_RECONN_COUNT;
        }

		// Test URL switching runs only when the GM panel can be shown.
		if(FTestCasePanel.CanShowGMPanel())
        {
            TestReconnectForTest();//用于模拟服务器IP失败 进行跳转IP连接
        }
 
        FGameRoot.Instance.matchGCPConnection.StartConnection(null);
        return true;
    }

    /// <summary>
    /// The handshake carries the protocol version, the client version, the game server ID, the role
    /// ID and the magic number already held by FGlobalPlayerData.
    /// </summary>
    private bool SendHandShakeToPVPSvr()
    {
        protocol.CSPvpSvrHandShakeReq req = new protocol.CSPvpSvrHandShakeReq();

        req.iCliProtoVer = protocol.MetaLib.getVersion();
        req.dwCliVer = FVersionManager.Instance.LocalVersion.ToABC();
        req.iGameSvrId = FGlobalPlayerData.Instance.GameSvrId;
        req.ullRoleID = FGlobalPlayerData.Instance.PlayerGid;
        req.iHandShakeMagicNumber = (int)FGlobalPlayerData.Instance.PvpSvrHandShakeMagicNumber;

        FMatchMsgManager.Instance.SendMsgToServer((ushort)protocol.cs_packet_id.ID_CS_PVPSVR_HANDSHAKE_REQ, req);
        // A timed wait popup is shown. PvpSvrHandShakeRes and the connect or disconnect events
        // hide it.
        FPopMsgMgr.Instance.Show(3f, FTableMgr.Instance.GetPopMsgStr(162), null, false);
        return true;
    }

    /// <summary>
    /// Returns true on every path. A failure is signalled only through the
    /// OnMatchConnectPvpSvrNetError event.
    /// </summary>
    private bool PvpSvrHandShakeRes(UInt16 msgID, ref protocol.CSMsgBody pkg)
    {
        if(msgID == (UInt16)protocol.cs_packet_id.ID_CS_PVPSVR_HANDSHAKE_RES)
        {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
            protocol.CSPvpSvrHandShakeRsp rspData = pkg.stPvpSvrHandShakeRsp;
            if (rspData != null)
            {
                // The timing values are stored before iEno is checked, so they apply even when the
                // handshake is refused. Most arrive in milliseconds and are divided by 1000: for
                // example, nShotMinTime 250 gives 0.25. moveDropMsgTime is stored unscaled.
                FPVPManger.Instance.moveDropMsgTime = rspData.nMoveDropMsgTime;
                FPVPManger.Instance.standFireTIme = rspData.nStandFireTime / 1000.0f;
                FPVPManger.Instance.shotMinTime = rspData.nShotMinTime / 1000.0f;
                FPVPManger.Instance.moveMinTime = rspData.nMoveMinTime / 1000.0f;
                FPVPManger.Instance.buffmoveTime = rspData.nBuffMoveTime / 1000.0f;
                if (rspData.iEno == 0)
                {
                    // These use the same bit tests as the login reply, including the inverted
                    // check on bit 11 (2048).
                    FGameManager.USE_OPTIMIZE_SHOOT = (rspData.ullFlag2 & 256ul) != 0;
                    FGameManager.USE_DISABLE_PVPCOORDINATES_OPTIMIZE = (rspData.ullFlag2 & 512ul) != 0;
                    FGameManager.USE_TEAM_PVE_NOT_RECONN_IN_SHORT_TIME = (rspData.ullFlag2 & 2048ul) == 0;//锁地图短线不进行重连

                    if (FGlobalMiscData.Instance.IsPVPMode())
                    {
                        if (FPVPManger.Instance.PlayerState != EMatchPlayerState.MATCH_PLAYER_STATE_NA)
                        {
                            SendJoinPVPGameReq();
                        }
                        else if (FPVPManger.Instance.RoomMgr.IsObMode == true)
                        {
                            SendJoinMatchLook();
                        }
                        else
                        {
                            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_MATCH_ENTER_OB, null, null);
                        }
                    } 
                    else if (FGlobalMiscData.Instance.IsTeamPVEMode())
                    {
                        //组队PVE不用问服务器是否可以加入对局(因为主机一定能加入)所以服务器不会下发任何数据，直接参加
                        SendJoinPVPGameReq();
                    }
                    else // 防止未知情况的发生
                    {
                        // Here, unlike the login path, an unknown game mode still sends the join
                        // request before logging.
                        SendJoinPVPGameReq();
                        FDebug.LogError("HandlePVPLoginRes failed, invalid gameMode=" + FGlobalMiscData.Instance.gameMode);
                    }
                    return true;
                }
                else
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.iEno), 2.0f);
                }
            }
        }
        else
        {
            FDebug.LogError("PvpSvrHandShakeRes failed, invalid msgId=" + msgID);
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.OnMatchConnectPvpSvrNetError, 0, 0);
        FPVPManger.Instance.RoomMgr.IsObMode = false;
        return true;
    }

    //第二大步骤加入游戏
    public bool ConnectPVPServer()
    {
        // With the handshake enabled, the login path is skipped completely, and msdkLoginRet is
        // left as it was.
        if (!FPVPManger.DISABLE_PVPSVR_HAND_SHAKE)
        {
            return HandShakeWithPVPSvr();
        }
        MSDKProcessBegin();
        return true;
    }

    public void MSDKProcessBegin()
    {
        LoginPVPServer();
    }

    /// <summary>
    /// Uses the stored platform login result if there is one. Otherwise it builds a placeholder
    /// LoginRetInfo with platform value 2, so that the later login request has fields to read.
    /// </summary>
    private void LoginPVPServer()
    {
        if (MSDK.Instance.loginRetInfo != null)
        {
            OnMSDKLoginSuccess(MSDK.Instance.loginRetInfo);
        }
        else
        {
            string msdkUserOpenQQId = "TEST_OPEN_ID";
            string msdkToken = "TEST_ACCESS_TOKEN";
            LoginRetInfo msdkLoginRetInfo = new LoginRetInfo(0, 2, msdkToken, null, null, null, msdkUserOpenQQId, null, null);//2是qq 1是wx
            OnMSDKLoginSuccess(msdkLoginRetInfo);
        }
    }

    private void OnMSDKLoginSuccess(LoginRetInfo ret)
    {
        // Stored here for SendLoginPVPReq. That method reads its fields without a null check, so
        // this assignment must happen before the connected event.
        msdkLoginRet = ret;
        OnMSDKProcessOver();
    }

    private void OnMSDKProcessOver()
    {
        LoginProcessBegin();
    }

    private LoginRetInfo msdkLoginRet;
    
    /// <summary>
    /// Logs if a connection already exists, then connects anyway. The retry budget is reset to
    /// MAX_RECONN_COUNT on every call, whatever DISABLE_TRY_CONNECT_PVPSVR_TWICE says.
    /// </summary>
    private void LoginProcessBegin()
    {
        if (FGameRoot.Instance.matchGCPConnection.GetNetState() != NetState.DisConnected)
        {
            FPVPManger.LogError("has connnected PVPSvr!! no need loginAgain!");
        }

        _leaveReConnectNum = MAX_RECONN_COUNT;
        FGameRoot.Instance.matchGCPConnection.StartConnection(null);

        FPopMsgMgr.Instance.Show(3,FTableMgr.Instance.GetPopMsgStr(192));
    }

    /// <summary>
    /// A successful connect clears the retry budget and any retry that is pending. An in-game
    /// reconnect is finished by its own manager. Otherwise the client sends either the handshake or
    /// the login request, whichever matches the path chosen in ConnectPVPServer.
    /// </summary>
    private void OnPVPNetConnected(System.Net.IPEndPoint ip)
    {
        _leaveReConnectNum = 0;
        _nextReconnectTime = 0;

        if (FGameManager.Instance != null && FGameManager.Instance.MatchMsgDispatcher != null && FGameManager.Instance.MatchMsgDispatcher.InGameReconnectMgr.IsReconnecting())
        {
            FGameManager.Instance.MatchMsgDispatcher.InGameReconnectMgr.OnReconnectSuccess();
        }
        else
        {
            if (!FPVPManger.DISABLE_PVPSVR_HAND_SHAKE)
            {
                SendHandShakeToPVPSvr();
            }
            else
            {
                SendLoginPVPReq();
            }
        }
    }

    private void SendLoginPVPReq()
    {
        protocol.CSLoginReq loginReq = new protocol.CSLoginReq();

        loginReq.iCliProtoVer = protocol.MetaLib.getVersion();
        // Each token is copied as bytes with the platform default encoding, and only when it is
        // non-empty. Empty or null values leave the request field unset.
        if (!string.IsNullOrEmpty(msdkLoginRet.accessToken))
        {
            loginReq.szAccessToken = System.Text.Encoding.Default.GetBytes(msdkLoginRet.accessToken);
        }
        if (!string.IsNullOrEmpty(msdkLoginRet.payToken))
        {
            loginReq.szPayToken = System.Text.Encoding.Default.GetBytes(msdkLoginRet.payToken);
        }
        if (!string.IsNullOrEmpty(msdkLoginRet.pf))
        {
            loginReq.szPf = System.Text.Encoding.Default.GetBytes(msdkLoginRet.pf);
        }
        loginReq.dwCliVer = FVersionManager.Instance.LocalVersion.ToABC();

        loginReq.iPlatformType = GMSDK_FenbeVo.Instance.clientTypeToServerType(msdkLoginRet.platform);
        // The device type is always sent as IPHONE, whatever the running platform is.
        loginReq.iDeviceType = (int)ClientPlatform.IPHONE;

        FMatchMsgManager.Instance.SendMsgToServer((UInt16)protocol.cs_packet_id.ID_CS_LOGIN_REQ, loginReq);
    }

    /// <summary>
    /// A negative code with retries left schedules a new attempt 2 seconds later and returns at
    /// once, with no popup and no exception handling. Example with a budget of 2: the first failure
    /// leaves 1 and retries, the second leaves 0 and retries, and the third raises
    /// OnMatchPvpSvrConnectFailed and carries on below.
    /// </summary>
    private void OnPVPNetDisconnected(int retError)
    {
        if (retError < 0)
        {
			FPVPManger.LogError("ConnectFailed, retError=" + retError);
			// Retries also need FFrontEndHUD to exist. Without it, the first failure goes straight
			// to the failure event.
			if (FFrontEndHUD.Instance != null && _leaveReConnectNum > 0)
			{
				FFileLogger.LogWarning("Try Reconnect pvpsvr! leaveReConnectNum=" + _leaveReConnectNum + ", url=" + FMatchGCPConnection.Instance.GetServerUrls());
				
				// The retry time is read in Update against realtimeSinceStartup, so it keeps
				// counting whatever the time scale.
				_nextReconnectTime = Time.realtimeSinceStartup + 2;
				_leaveReConnectNum--;
				return;
			}
			else
			{
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.OnMatchPvpSvrConnectFailed, null, null);//连接PvpSvr失败
			}
        }
        else
        {
            FPVPManger.LogWarning("ConnectFailed, retError=" + retError);
        }

        // A failure popup with the code is shown when the player is in a match state but not yet
        // in the game.
        if (FPVPManger.Instance.PlayerState != EMatchPlayerState.MATCH_PLAYER_STATE_NA && !FPVPManger.Instance.IsInPVPGame())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(635), retError),2f);
        }

        // Spectator mode is cleared only for negative codes. Positive codes keep it.
        if (FPVPManger.Instance.RoomMgr.IsObMode == true && retError < 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(635), retError),2f);
            FPVPManger.Instance.RoomMgr.IsObMode = false;
        }

        // A negative code during PVP with a match dispatcher is handed to the in-game reconnect
        // manager. Every other case goes to the PVP exception manager.
        if (retError < 0 && FGlobalMiscData.Instance.IsPVPMode() && FGameManager.Instance != null && FGameManager.Instance.MatchMsgDispatcher != null)//PVP游戏中掉线地图内断线重连
        {
            FGameManager.Instance.MatchMsgDispatcher.InGameReconnectMgr.OnPVPNetDisconnected(retError);
        }
        else
        {
            FPVPManger.Instance.ExceptionMgr.OnPVPNetDisconnected(retError);
        }
    }

    /// <summary>
    /// When connected, a heartbeat request is queued before the close. The close happens whenever
    /// the connection instance exists.
    /// </summary>
    public void DisconnectPVPServer()
    {
        if (null != FMatchGCPConnection.Instance)
        {
            if (FMatchGCPConnection.Instance.GetNetState() == NetState.Connected)
            {
                protocol.CSHeartBeatReq op = new protocol.CSHeartBeatReq();
                FMatchMsgManager.Instance.SendMsgToServer((UInt16)protocol.cs_packet_id.ID_CS_HEARTBEAT_REQ, op);
            }
            FMatchGCPConnection.Instance.CloseConnection();
            FFileLogger.Log("FMatchGCPConnection.Instance.CloseConnection()");

        }
    }
	
	/// <summary>
	/// Sends the join only while connected, and returns true then. Otherwise it clears popups,
	/// shows a tip, logs and returns false.
	/// </summary>
	public bool SendJoinPVPGameReq()
    {
        if (FGameRoot.Instance.matchGCPConnection.GetNetState() == NetState.Connected)
        {
            protocol.CSMatchReq req = new protocol.CSMatchReq();
            req.stMatchCommon.dwCurTime = 0;
            req.stMatchCommon.wCharacterId = FPVPManger.Instance.CharactorId;
            req.chOperation = (sbyte)protocol.MatchOpType.MATCH_OP_JOIN;
            req.stMatchDataReq.construct(req.chOperation);

            protocol.CSMatchJoinMatchReq msg = req.stMatchDataReq.stJoinMatchReq;
            // In this branch the game mode is set to Pvp only while the carried skill items are
            // initialised. Afterwards gameMode is None, whatever it was before the call.
            if(!LoginControl.NET_TOGGLE || StorageModule.Instance.GetMainRoleGID()==0)//联机测试   或 规范测试  
            {
                FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
                StorageModule.Instance.InitCarriedSkilItem();
                FGlobalMiscData.Instance.gameMode = JalvoLiaMode.None;
            }
            // Local player data is packed first. The character ID is then set explicitly on the
            // packed data.
            FControllerActionSender.PackLocalPlayerData(ref msg.stPlayerData);
            msg.stPlayerData.wCharacterId = FPVPManger.Instance.CharactorId;

            // The join type is the room type cast to int, along with the current room and the
            // selected map.
            msg.iJoinType = (int)FPVPManger.Instance.roomType;
            msg.ullRoomId = FPVPManger.Instance.roomId;
            msg.iSelectedMapId = FPVPManger.Instance.PVPMapId;

            FMatchMsgManager.Instance.SendMsgToServer((UInt16)protocol.cs_packet_id.ID_CS_MATCH_REQ, req);

            return true;
        }
        else
        {
            if (FPopMsgMgr.Instance != null)
            {
                FPopMsgMgr.Instance.ClearAll();
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(636),2f);
            }

            FDebug.LogError("当前状态无法加入游戏,playerState=" + FPVPManger.Instance.PlayerState);
        }
        return false;
    }

    /// <summary>
    /// Asks to join the current room as a spectator. The timed popup shown here is hidden by
    /// JoinmathLookRsp.
    /// </summary>
    public void SendJoinMatchLook()
    {
        protocol.CSMatchReq req = new protocol.CSMatchReq();
        req.stMatchCommon.wCharacterId = FPVPManger.Instance.CharactorId;
        req.stMatchCommon.dwCurTime = 0;
        req.chOperation = (sbyte)protocol.MatchOpType.MATCH_OP_ONLOOK_JOIN;
        req.stMatchDataReq.construct(req.chOperation);

        protocol.CSMatchOnlookJoinReq msg = req.stMatchDataReq.stOnlookJoinReq;
        {
            msg.ullRoomId = FPVPManger.Instance.roomId;
        }
        FPopMsgMgr.Instance.Show(3, null);
        FMatchMsgManager.Instance.SendMsgToServer((UInt16)protocol.cs_packet_id.ID_CS_MATCH_REQ, req);
    }

    /// <summary>
    /// Sets up state for watching a match. A null reply only logs. A nonzero Eno shows a tip and
    /// disconnects. Unlike StartMatchNotify, this method always takes room type, sub type and map
    /// from the reply, with no positive-value check, and sends no load-map request.
    /// </summary>
    public void JoinmathLookRsp(protocol.CSMatchOnlookJoinRsp rspData, int Eno)
    {
        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

        if (rspData == null)
        {
            FDebug.LogError("CSMatchOnlookJoinRsp is null");
            return;
        }

        if (Eno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(Eno),2f);
            DisconnectPVPServer();
            return;
        }
        
        FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_LOADINGMAP;
        //服务器返回本地图玩法数据
        FPVPManger.Instance.roomType = (protocol.RoomType)rspData.iRoomType;
        FPVPManger.Instance.matchSubType = (protocol.PVPMatchSubType)rspData.iMatchSubType;

        if (FPVPManger.Instance.IsFreeMoveMode())
        {
            FGlobalMiscData.Instance.isFreeMoveMode = true;
        }
        else
        {
            FGlobalMiscData.Instance.isFreeMoveMode = false;
        }

        if (FPVPManger.Instance.roomType == protocol.RoomType.TeamPVEMode)// 组队PVE 是特殊的PVP的地图玩法
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;
        }
        else
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        }

        // Set before SetRoomPlayerData, in the same order as the map and room details above it.
        FPVPManger.Instance.SetPVPMapId(rspData.iMapId);

        FPVPManger.Instance.SetRoomPlayerData(rspData.iPlayerCnt, rspData.astPlayerList);  

        FPVPManger.Instance.InviteMgr.ResetInviteManager();    
        FTeamPVEMgr.Instance.ResetData();
        FPVPManger.Instance.IsPvpMapLoadingFinsh = false;
        FPVPManger.Instance.ClearLeaveMiddeList(); // 清空删除未out而中途离开的角色数据
        FPVPManger.Instance.PVPNetMode = EPVPNetMode.PVP_MODE_ONLINE;

        FChallengeManager.IsChlging = false;
        FFestivalManager.IsFestivaling = false;

        // Marks the room as joined partway through. The team number is forced to 0 because a
        // spectator has no team.
        FPVPManger.Instance.RoomMgr.IshalfJoin = true;
        FMatchGCPConnection.Instance.ResetStatInfo();
        FGlobalPlayerData.Instance.InitLevelItems();
        FPVPManger.Instance.ResultMgr.ladderExpChanged = 0;
        FPVPManger.Instance.PVPTeamNum = 0;//观战不知道自己队伍

        FGlobalMiscData.Instance.EnterGameInner(true);
    }

    /// <summary>
    /// A value of 0 means no retry is pending. Update treats only values above 0.01 as scheduled,
    /// and OnPVPNetDisconnected sets them to current time plus 2.
    /// </summary>
    private float _nextReconnectTime = 0;                            //下次重连PVPSvr的时间
    /// <summary>
    /// Retries left after a failed connect. OnPVPNetDisconnected decrements it, and a successful
    /// connect resets it to 0.
    /// </summary>
    private int _leaveReConnectNum = 0;                    //剩余重连次数

    #region Update
    /// <summary>
    /// Retries happen only while something keeps calling this method. The pending time is cleared
    /// before reconnecting, so each scheduled retry fires once.
    /// </summary>
    public void Update()
    {
        if (_nextReconnectTime > 0.01f && _nextReconnectTime <= Time.realtimeSinceStartup)
        {
            _nextReconnectTime = 0;
            ReconnectPvpsvr();
        }
    }

    /// <summary>
    /// 重新链接pvpsvr 出现应答码时重连
    /// </summary>
    private void ReconnectPvpsvr()
    {
        if (FTestCasePanel.CanShowGMPanel())
        {
            TestReconnectForTest();
        }

        FGameRoot.Instance.matchGCPConnection.StartConnection(null);
    }

    /// <summary>
    /// 用于内网测试模拟 Pvpsvr 游戏内断线 进行连接跳转测试
    /// </summary>
    private void TestReconnectForTest()
    {
        if (FTestCasePanel.CanShowGMPanel())
        {
            if (NEXT_CONNECT_PVPSVR_SHOULD_FAIL)
            {
                oldpvpServerUrl = FGameRoot.Instance.matchGCPConnection.GetServerUrls();//备份远程登录下发的连接IP
                FGameRoot.Instance.matchGCPConnection.SetServerUrls("tcp://203.0.113.10:6431"); //错误的IP
                NEXT_CONNECT_PVPSVR_SHOULD_FAIL = false;
            }
            else if (CONNECT_PVPSVR_ALWAY_FAIL)
            {
                FGameRoot.Instance.matchGCPConnection.SetServerUrls("tcp://203.0.113.10:6431");
            }
            else if(FGameRoot.Instance.matchGCPConnection.GetServerUrls() == "tcp://203.0.113.10:6431" && oldpvpServerUrl != string.Empty && oldpvpServerUrl !="tcp://203.0.113.10:6431")
            {
                FGameRoot.Instance.matchGCPConnection.SetServerUrls(oldpvpServerUrl);
            }
        }
    }
    #endregion

    /// <summary>
    /// Sent at the end of StartMatchNotify to ask the server to start map loading. The request uses
    /// the same construct order as the other builders.
    /// </summary>
    public void SendStartLoadMap()
    {
        protocol.CSMatchReq req = new protocol.CSMatchReq();
        req.stMatchCommon.wCharacterId = FPVPManger.Instance.CharactorId;
        req.stMatchCommon.dwCurTime = 0;
        req.chOperation = (sbyte)protocol.MatchOpType.MATCH_OP_HOST_LOAD_MAP;
        req.stMatchDataReq.construct(req.chOperation);

        FMatchMsgManager.Instance.SendMsgToServer((ushort)protocol.cs_packet_id.ID_CS_MATCH_REQ, req);
    }
}

/// <summary>
/// Holds one player's per-match score data as public fields, with no behaviour.
/// </summary>
public class PlayerScoreData
{
	public UInt16 CharactorId;
	public string PlayerName;
	public int TeamNum;
	public int KillCount;
    public int MulitKillCount;  //多杀数量
	public int DeathCount;
	public int HeadShotCount;
	public int Score;
	public int Ischet;
    public UInt64 roleId;       //roleId
	public bool isAI;
	public int GetResPoint;
}
