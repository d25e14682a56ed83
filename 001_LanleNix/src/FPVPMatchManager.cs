/*
 * Drives the client side of PVP matchmaking. The constructor subscribes to the network-ready event
 * and to two server messages. The event puts FPVPManger.Instance.PlayerState into matching, and
 * FoundOpponentNotify accepts a found-opponent notify only in that state. On success it moves the
 * state to join-game, stores the server URL and room fields on the shared managers, and fires
 * find-server-ok. Onlooking a friend is a separate request/response pair: LookFriendMatch sends
 * the request, and LookFriendMatchRsp reads the reply, sets observer mode and starts the
 * connection.
 */
using System;
using UnityEngine;
using protocol;

public class FPVPMatchManager : IEventListener
{

    public FPVPMatchManager()
    {
        AttachEvent();

        // OnDestroy unregisters these same handler and message pairs, so the two lists must be
        // changed together.
        FNetMsgManager.Instance.RegisterMsgHandler(BattleMsgDefine.SCPVPMatchRsp, HandleGameSvrRsp);
        FNetMsgManager.Instance.RegisterMsgHandler(BattleMsgDefine.SCPVPMatchNotify, HandleGameSvrMatchNotify);
    }

    bool IEventListener.OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.GAME_EVENT_PVP_NETWORK_OK:
                {
                    // This is the state FoundOpponentNotify requires; if this event has not fired,
                    // a found-opponent notify is rejected.
                    FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING;
                    // In team PVE the game mode and room type are overridden here, before any room
                    // data arrives.
                    if(FTeamPVEMgr.Instance.IsPVEMode())
                    {
                        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;
                        FPVPManger.Instance.roomType = RoomType.RT_TEAM_PVE;
                    }
                }
                break;
        }

        return false;
    }

    protected void OnDestroy()
    {
        DetachEvent();

        FNetMsgManager.Instance.UnRegisterMsgHandler(BattleMsgDefine.SCPVPMatchRsp, HandleGameSvrRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler(BattleMsgDefine.SCPVPMatchNotify, HandleGameSvrMatchNotify);
    }

    public virtual void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GAME_EVENT_PVP_NETWORK_OK);
    }

    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GAME_EVENT_PVP_NETWORK_OK);
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0; // 0 mean normal priority 
    }

    private bool HandleGameSvrMatchNotify(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        if (msgID != BattleMsgDefine.SCPVPMatchNotify)
        {
            FDebug.LogError("invalid msgId=" + msgID);
            return false;
        }

		protocol.CSMatchNotify notify = pkg.stMatchNotify;
		bool bSolved = false;
        // chOperation is a signed byte cast to MatchOpType; only the found-opponent case does
        // work, and unknown operations count as handled so they are not logged.
        switch ((MatchOpType)notify.chOperation)
        {
            case MatchOpType.MOT_NOTIFY_FOUND_OPPONENT:
                {
                    bSolved = FoundOpponentNotify(notify.stMatchDataNotify.stPvpResultNotify);
                }
                break;
            case MatchOpType.MOT_WAIT_FOR_GAME:
                break;
            default:
                {
                    bSolved = true;
                }
                break;
        }

        if (!bSolved)
        {
            FDebug.LogError("failed to solve GameSvrMatchNotify msg：" + ((MatchOpType)notify.chOperation));
        }
        // Returns false whatever the outcome; bSolved only decides whether the error is logged.
        return false;
    }

    private bool HandleGameSvrRsp(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        if (msgID == BattleMsgDefine.SCPVPMatchRsp)
        {
			bool bSolved = false;
			switch ((MatchOpType)pkg.stMatchRes.chOperation)
			{
                case MatchOpType.MOT_REQ_SVR_MATCH:
                    break;
                case MatchOpType.MOT_WAIT_FOR_GAME:
					break;
				case MatchOpType.MOT_ONLOOK_FRIEND_OP:
					// The error code iEno goes along with the reply so LookFriendMatchRsp can show
					// it as a tip.
					LookFriendMatchRsp(pkg.stMatchRes.stMatchDataRes.stOnlookFriOpRsp, pkg.stMatchRes.iEno);
					break;
				default:
					{
						bSolved = true;
						break;
					}
			}

			if (!bSolved)
			{
				FDebug.LogWarning("HandleGameSvrRsp， failed to process oprType=" + ((MatchOpType)pkg.stMatchRes.chOperation));
			}
		}
        else
        {
        }
        return false;
    }

    private bool FoundOpponentNotify(CSMatchResultNotify pvpResult)
    {
        // A notify that arrives outside the matching phase, such as a repeat after the state has
        // already advanced, is logged and rejected with the state left unchanged.
        if (FPVPManger.Instance.PlayerState != EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING)
        {
            FDebug.LogError("FoundOpponentNotify failed， PlayerState not in matching phase， PlayerState= " + FPVPManger.Instance.PlayerState);
            return false;
        }

        // The state advances before the room and URL checks, so both failure paths below return
        // with join-game already set unless JoinMatchFailHandler changes it.
        FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_JOINGAME;
        // A room id of zero means no room was assigned: a tip is shown, the fail handler runs, the
        // match UI is hidden synchronously, and true is returned so the caller does not log an
        // error.
        if (pvpResult.ullRoomId <= 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(10651), 2.0f);
            FPVPManger.Instance.JoinMatchFailHandler(string.Empty);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GAME_EVENT_HIDE_PVPMATCH_UI, null, null);
            return true;
        }

        // An empty URL fires the server-error event asynchronously and returns false, which makes
        // HandleGameSvrMatchNotify log the failure.
        string svrUrl = FTableMgr.BytesToString(ref pvpResult.szPvpUrl);
        if (svrUrl != string.Empty)
        {
            FMatchGCPConnection.Instance.SetServerUrls(svrUrl);
        }
        else
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.GAME_EVENT_FIND_SERVER_ERROR, 0, 0);
            FPVPManger.Instance.JoinMatchFailHandler(string.Empty);
            return false;
        }

        // While in a team, the team is recorded for play-again; otherwise the stored play-again
        // info is cleared.
        if (FTeamPVEMgr.Instance.teamInfo != null)
        {
            FTeamPVEMgr.Instance.RecordPlayAgainTeamInfo();
        }
        else
        {
            FTeamPVEMgr.Instance.ResetPlayAgainTeamInfo();
        }

        FPVPManger.Instance.roomType = (RoomType)pvpResult.iRoomType;
        FPVPManger.Instance.matchSubType = (PVPMatchSubType)pvpResult.iMatchSubType;
        FGlobalMiscData.Instance.isFreeMoveMode = FPVPManger.IsNowTypeFreeMove(pvpResult.iRoomType);
        FPVPManger.Instance.roomId = pvpResult.ullRoomId;

        FPVPManger.Instance.ClearRoomData();

        // Fired synchronously and last, so listeners already see the room id, room type, sub type
        // and free-move flag stored above.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GAME_EVENT_PVP_FIND_SERVER_OK, 0, 0);
        return true;
    }

    //查看好友匹配
    public void LookFriendMatch(UInt64 roleId)
    {
        FPopMsgMgr.Instance.Show(3.0f, null, null, false);
		CSMatchReq req = new CSMatchReq();
		req.stMatchCommon.wCharacterId = FPVPManger.Instance.CharactorId;
        req.stMatchCommon.dwCurTime = 0;
		req.chOperation = (sbyte)protocol.MatchOpType.MOT_ONLOOK_FRIEND_OP;
        // Called with the operation value, so chOperation must be set before this line.
        req.stMatchDataReq.construct(req.chOperation);
        CSMatchOnlookFriOpReq onlookfri = req.stMatchDataReq.stOnlookFriOpReq;
        // The friend's roleId goes in ullRealPlayerID and the local player's gid in
        // ullOnlookerRoleID.
        onlookfri.ullRealPlayerID = roleId;
        onlookfri.ullOnlookerRoleID = FGlobalPlayerData.Instance.PlayerGid;

		FPopMsgMgr.Instance.Show(3.0f, null, null, false);

		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MATCH_REQ, req);
    }

	public void LookFriendMatchRsp(CSMatchOnlookFriOpRsp rspData, int Eno) 
	{
		// A null reply returns before the wait popup is hidden.
		if (rspData == null)
		{
			FDebug.LogError("CSMatchOnlookFriopRsp is null");
			return;
		}

		FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);          //隐藏等待中提示

		// A non-zero error code is used directly as the pop message id for the tip.
		if(0 != Eno)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(Eno), 2f);
			return;
		}

        // A reach-test reply stops here after hiding the wait popup, without touching the room
        // data or connecting.
        if (rspData.bJustTestReach > 0)
        {
            return;
        }

		FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        FMatchGCPConnection.Instance.SetServerUrls(FTableMgr.BytesToString(ref rspData.szPvpSvrUrl));
		FPVPManger.Instance.roomId = rspData.ullRoomID;
		FPVPManger.Instance.roomType = (RoomType)rspData.iRoomType;
		FPVPManger.Instance.matchSubType = (PVPMatchSubType)rspData.iMatchSubType;
		FPVPManger.Instance.RoomMgr.IsObMode = true;
		// ConnectPVPServer runs only after the URL, room fields and observer flag are stored.
		FPVPManger.Instance.JoinManager.ConnectPVPServer();
	}
}
