/*
 * Runs the client side of spectating over the match message channel, in both directions. Awake
 * registers seven handlers with FMatchMsgManager, and OnDestroy removes the same seven, so this
 * component has to stay alive for the whole spectate session. On the watching side, the
 * load-finish notify leads to a change-target request. Its response seeds ObleRoLookSimulateMgr
 * with a snapshot, timing offsets and scores. Batch notifies then fill that manager's battle and
 * camera queues, which its Update replays after a delay. On the watched side, a change-target
 * notify turns on request senders and sends a snapshot report, and a stop-batch notify turns them
 * off again.
 */
using UnityEngine;
using System;

/// <summary>
/// 处理观战模式的协议逻辑不分。ps.请注意观战模式的模拟战斗目前位于<see cref="FMatchMsgDispatcher"/>类中
/// </summary>
public class ObleRoLookNetMgr : MonoBehaviour
{
    /// <summary>
    /// Resolved through FGameManager on every access rather than cached here, so each handler
    /// reaches whatever simulate manager FGameManager holds at that moment.
    /// </summary>
    public  ObleRoLookSimulateMgr simMgr
    {
        get
        {
            return FGameManager.Instance.GamelookSimMgr;
        }
    }
    /// <summary>
    /// Registration happens in Awake, so the handlers exist before this component's Start. Every id
    /// registered here has a matching unregister in OnDestroy, and the two lists must be changed
    /// together whenever a message is added or removed.
    /// </summary>
    void Awake()
    {
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_CHANGE_TARGET_RSP, HandleLookPlayerChangeRsp);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_BATCH_TRANSIT_NOTIFY, HandleInGameBatchNotify);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_HEART_BEAT, HandleInGameHeartNotify);
		FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_FINISH_LOAD_MAP_NOTIFY, HandleObserverLoadFinishNotify);
		FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_LEAVE_GAME_NOTIFY, HandleObservedPlayerLeaveGame);
		FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_CHANGE_TARGET_NOTIFY,HandleSomebodyObserverMe);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_STOP_BATCH_TRANSIT_NOTIFY, HandleExitUpLoadMode);
    }
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Removes exactly the delegates that Awake registered, so the message manager is left holding
	/// no handler of this destroyed component.
	/// </summary>
	void OnDestroy(){
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_CHANGE_TARGET_RSP, HandleLookPlayerChangeRsp);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_BATCH_TRANSIT_NOTIFY, HandleInGameBatchNotify);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_HEART_BEAT, HandleInGameHeartNotify);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_FINISH_LOAD_MAP_NOTIFY, HandleObserverLoadFinishNotify);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_LEAVE_GAME_NOTIFY, HandleObservedPlayerLeaveGame);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_CHANGE_TARGET_NOTIFY, HandleSomebodyObserverMe);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_STOP_BATCH_TRANSIT_NOTIFY, HandleExitUpLoadMode);
	}

    /// <summary>
    /// 处理观战目标切换
    /// </summary>
    bool HandleLookPlayerChangeRsp(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        // A false result covers more than malformed input: it is also returned after a non-zero
        // error code below, where the quit pop-up has already been shown.
        if (msgID != (ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_CHANGE_TARGET_RSP || pkg == null)
        {
            return false;
        }
        protocol.CSInGameOnlookChangeTargetRsp pkgRsp = pkg.stInGameOnlookChangeTargetRsp;
        if (pkgRsp == null)
        {
            FDebug.LogError("CSInGameOnlookChangeTargetRsp is null");
            return false;
        }

        // A non-zero iEno is turned into pop-up text through the table. Confirming that pop-up
        // exits through QuitToFrontEnd, and none of the replay state below is touched.
        if(pkgRsp.iEno !=0)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(pkgRsp.iEno), POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(QuitToFrontEnd), null, null, 0, false);
            return false;
        }
        
        // HandleInGameBatchNotify drops whole batches while this flag is set. Clearing it here,
        // before the snapshot is applied, lets batches for the new target start queuing again.
        FPVPManger.Instance.isChangeObPlayer = false;
        // Order matters here. The simulated players are rebuilt from the player data list before
        // their status list is applied, and widgets are synced only after both.
        simMgr.msgdispatcher.CtreateSimList(pkgRsp.iPlayerCount, pkgRsp.astPlayerDataList);
        simMgr.SyncSimList(pkgRsp.iPlayerCount, pkgRsp.astPlayerStatusList, pkgRsp.dwCurrentTick);
        simMgr.SyncAllWdigetInfo(pkgRsp.iSpawnedWidgetCount, pkgRsp.astSpawnedWidgetList, pkgRsp.iDestroyedStaticWidgetCount, pkgRsp.astDestroyedStaticWidgetList);
        // The display delay arrives in seconds and becomes milliseconds, the unit of
        // Environment.TickCount. For example, 3 s gives 3000.
        simMgr.delytickCount = pkgRsp.bShowDelaySec * 1000; 

        //计算服务器延迟
        uint serverTheoryTickTime = pkgRsp.dwCurrentTick - (uint)simMgr.delytickCount;
		uint clientNowTickTime = (uint)Environment.TickCount;
        // tickDelta maps client ticks onto the delayed server clock. With dwCurrentTick 100000, a
        // delay of 3000 and a client tick of 40000, the target is 97000 and tickDelta is 57000, so
        // GetNowTickTime at client tick 40000 returns 97000. The uint subtraction can wrap, and in
        // an unchecked context the int cast recovers the signed gap: 1000 minus 5000 gives -4000.
        simMgr.tickDelta = (int)(serverTheoryTickTime - clientNowTickTime);

        FMatchTimerMgr.Instance.ForceSetMatchStartTime(pkgRsp.dwGameStartTime);
        // Here the uint and int operands widen to long before the cast, so nothing wraps. For
        // example, 100000 - 3000 - 40000 gives 57000. The match timer receives this offset
        // together with the server's minimum net delay.
        int serverAndClientDeta = (int)(pkgRsp.dwNowServerTime - simMgr.delytickCount - clientNowTickTime);
        FMatchTimerMgr.Instance.SetObNetDelay(serverAndClientDeta,(int)pkgRsp.dwMinNetdelay);

        // Anything queued for the previous target is discarded, so replay starts fresh from this
        // snapshot.
        simMgr.battleDataquene.Clear();
        simMgr.cameraDataquene.Clear();

        // Red score is stored as the enemy team and blue as ours. ReportCurFrameDataToServer sends
        // the scores back using the same mapping.
        FGameManager.Instance.EnemyTeamScore = pkgRsp.chRedScore;
        FGameManager.Instance.OurTeamScore = pkgRsp.chBlueScore;

        // RealStart brings movable colliders and auto doors to the current time and sets IsStart.
        // Update replays nothing until IsStart is set.
        simMgr.RealStart();
        // Update adds frame seconds to nowheartTime and raises the timeout pop-up once it exceeds
        // maxheartTime. HeartBeatDeal sets it back to zero.
        simMgr.nowheartTime = 0f;
        simMgr.maxheartTime = pkgRsp.bHeartBeatTick;
        simMgr.delyPlayTime = pkgRsp.bShowDelaySec;
        // lockTime starts at the delay in seconds. Update counts it down before replaying
        // anything, so playback begins roughly that many seconds later.
        simMgr.lockTime = simMgr.delyPlayTime;

        FPopMsgMgr.Instance.Show(pkgRsp.bShowDelaySec, null, null, false);
        

        // Adds the local controller's own entry, with its character id, pawn name, team and global
        // id, to the PVP score data.
        FPVPManger.Instance.AddPlayerScoreData(FPlayerController.Instance.CharactorId,FPlayerController.Instance.MyPawn.pawnName, 
            FPlayerController.Instance.teamNum,FGlobalPlayerData.Instance.PlayerGid);

        FPVPManger.Instance.PVPTeamNum = FPlayerController.Instance.teamNum;

        return true;
    }
    /// <summary>
    /// 处理心跳消息
    /// </summary>
    bool HandleInGameHeartNotify(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        // Messages on this id are accepted and ignored. The replay timeout is reset only by
        // HeartBeatDeal, which runs from replayed batch data, and by the change-target response.
        return true;
    }
    /// <summary>
    /// 处理服务器发来的下一批数据
    /// </summary>
    bool HandleInGameBatchNotify(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        if (msgID != (ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_BATCH_TRANSIT_NOTIFY || pkg == null)
        {
            return false;
        }
        // While a target change is pending, incoming batches are dropped, not queued.
        // HandleLookPlayerChangeRsp clears the flag.
        if(FPVPManger.Instance.isChangeObPlayer)
        {
            return false;
        }
        protocol.CSInGameOnlookBatchTransitNotify pkgRsp = pkg.stInGameOnlookBatchTransitNotify;
        if (pkgRsp == null)
        {
            FDebug.LogError("CSInGameOnlookBatchTransitNotify is null");
            return false;
        }
        protocol.CSInGameOnlookBatchData pkgdata = pkgRsp.stInGameOnlookBatchData;
        // This loop assumes iOnlookPkgCount does not exceed the length of astOnlookPkgList.
        // Camera-change requests go to their own queue because Update plays them by per-keyframe
        // times. Everything else keeps arrival order in battleDataquene, which Update replays by
        // dwCurrTime.
        for (int i = 0; i < pkgdata.iOnlookPkgCount; i++)
        {
            protocol.CSInGameOnlookBattleData battleData = pkgdata.astOnlookPkgList[i];
            
            protocol.CSInGameOnlookBattleMsg pbattleRsp = battleData.stInGameOnlookBattleMsg;
            if (battleData.chOperation == (byte)protocol.MatchOpType.MATCH_OP_ONLOOK_REQ 
                         && pbattleRsp.stInGameOnlookReq.chOperation == (byte)protocol.MatchOpType.MATCH_OP_CAMERA_CHANGE_REQ)
            {
                simMgr.cameraDataquene.Enqueue(pbattleRsp.stInGameOnlookReq.stInGameOnlookPkgReq.stCameraChangeReq);
                continue;
            }
            simMgr.battleDataquene.Enqueue(battleData);
            
        }
        return true;
    }
    public void SendObserverLoadFinish()
    {
        protocol.CSInGameOnlookFinishLoadMapReport req = new protocol.CSInGameOnlookFinishLoadMapReport();
        req.chReserve = 0;
        FMatchMsgManager.Instance.SendMsgToServer((UInt16)protocol.MsgID._ID_CS_IN_GAME_ONLOOK_FINISH_LOAD_MAP_REPORT, req);
    }

    /// <summary>
    /// HandleObserverLoadFinishNotify calls this with the remembered lookRoleId once the map has
    /// loaded.
    /// </summary>
    public void SendChangeObserveTargetReq(UInt64 targetRoleId)
    {
        protocol.CSInGameOnlookChangeTargetReq req = new protocol.CSInGameOnlookChangeTargetReq();
        req.ullTargetRoleId = targetRoleId;
        FMatchMsgManager.Instance.SendMsgToServer((UInt16)protocol.MsgID._ID_CS_IN_GAME_ONLOOK_CHANGE_TARGET_REQ, req);
    }
	public bool HandleObserverLoadFinishNotify(ushort msgID, ref protocol.CSMsgBody pkg)
	{
		if (msgID != (ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_FINISH_LOAD_MAP_NOTIFY || pkg == null)
		{
			FDebug.LogError("invalid msg rsp, msgId=" + (protocol.MsgID)msgID);
			return false;
		}
		protocol.CSInGameOnlookFinishLoadMapNotify pkgRsp = pkg.stInGameOnlookFinishLoadMapNotify;
		if (pkgRsp == null)
		{
			FDebug.LogError("invalid msg rsp, msgId=" + (protocol.MsgID)msgID);
			return false;
		}
        // The dispatcher is told that loading finished before the error check, so this call
        // happens even when the server reports a failure.
        FGameManager.Instance.MatchMsgDispatcher.ObserverRecvLoadMapFinishNotify();
		if(pkgRsp.iErrNo != 0)
		{
            FPopMsgMgr.Instance.Show(pkgRsp.iErrNo, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(QuitToFrontEnd), null, null, 0);
			return true;
		}
        
        // A role id of 0 means no target is remembered; HandleObservedPlayerLeaveGame sets it to
        // 0. In that case the spectator gets message 700353 and can only quit.
        if(FPVPManger.Instance.lookRoleId > 0)
        {
            SendChangeObserveTargetReq(FPVPManger.Instance.lookRoleId);
        }
        else
        {
            FPopMsgMgr.Instance.Show(700353, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(QuitToFrontEnd), null, null, 0);
        }
		return true;
	}
	public bool HandleObservedPlayerLeaveGame(ushort msgID, ref protocol.CSMsgBody pkg)
	{
		if (msgID != (ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_LEAVE_GAME_NOTIFY || pkg == null)
		{
			FDebug.LogError("invalid msg rsp, msgId=" + (protocol.MsgID)msgID);
			return false;
		}
		protocol.CSInGameOnlookLeaveGameNotify pkgRsp = pkg.stInGameOnlookLeaveGameNotify;
		if (pkgRsp == null)
		{
			FDebug.LogError("invalid msg rsp, msgId=" + (protocol.MsgID)msgID);
			return false;
		}

        pkgRsp.chReserve = 0;
        if (pkgRsp.chReserve > 0)
        {
            FPVPManger.Instance.lookRoleId = 0;
        }
        else
        {
            // Forgets the watched role, then replaces every open pop-up with message 700351, whose
            // confirm leaves to the front end.
            FPVPManger.Instance.lookRoleId = 0;
            FPopMsgMgr.Instance.ClearAll();
            FPopMsgMgr.Instance.Show(700351, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(QuitToFrontEnd), null, null, 0);
        }
		return true;
	}
	/// <summary>
	/// Callback for pop-ups. A cancel (false) does nothing, and a confirm exits the game with
	/// EExitGameType.EnterMode.
	/// </summary>
	public void QuitToFrontEnd(bool isConfirmed)
	{
		if(!isConfirmed)
		{
			return;
		}
		FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
	}
	public bool HandleSomebodyObserverMe(ushort msgID, ref protocol.CSMsgBody pkg)
	{
		if (msgID != (ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_CHANGE_TARGET_NOTIFY|| pkg == null)
		{
			FDebug.LogError("invalid msg rsp, msgId=" + (protocol.MsgID)msgID);
			return false;
		}
        protocol.CSInGameOnlookChangeTargetNotify pkgRsp = pkg.stInGameOnlookChangeTargetNotify;
		if (pkgRsp == null)
		{
			FDebug.LogError("invalid msg rsp, msgId=" + (protocol.MsgID)msgID);
			return false;
		}

        // From here this client acts as a data source for a spectator. Senders driven by an
        // FSimulateController are skipped, so only the other controllers get an onlook request
        // sender.
        FMatchMsgSender[] allObjs = UnityEngine.Object.FindObjectsOfType<FMatchMsgSender>();
        if (allObjs != null)
        {
            for (int i = 0; i < allObjs.Length; i++)
            {
                var obj = allObjs[i];
                if (obj.controller is FSimulateController)
                {
                    continue;
                }
                obj.CreateInGameOnLookReqSender();
            }
        }
        // The batch transit report goes out through the upload manager before the frame snapshot
        // is sent below.
        FGameManager.Instance.GameLookUpLoadMgr.SendInGamesOnlookBatchTransitReport();

        // The tip naming the watcher appears only when that role id is found in the friend list.
        // Otherwise no tip is shown.
        protocol.FriendNewBaseInfo fInfo = FFriendSysManager.Instance.GetFriendById(pkgRsp.ullOnlookRoleId, false);
        if (fInfo != null)
        {
            string name = FTableMgr.BytesToString(ref fInfo.stRoleBaseInfo.szName);
            FPopMsgMgr.Instance.Show(
                POPMSG_TYPE.TIPS,
                string.Format(FTableMgr.Instance.GetPopMsgStr(700352), name),
                2.0f,
                0.0f,
                0.0f);
        }

        // The snapshot report goes out first. After it, the camera switches to record mode, the
        // upload manager is flagged active, and its heartbeat timestamp is set to the current
        // tick.
        ReportCurFrameDataToServer(pkgRsp.ullOnlookRoleId);
        FPlayerController.Instance.CameraController.EnterRecordMode();
        FGameManager.Instance.GameLookUpLoadMgr.IsEnterLookMpde = true;
        FGameManager.Instance.GameLookUpLoadMgr.lasetAddHeartTime = (uint)Environment.TickCount;
        if(FGameManager.Instance.MatchMsgDispatcher != null)
        {
            FGameManager.Instance.MatchMsgDispatcher.CreateInGameOnLookNotifySender();
        }
		return true;
	}

    /// <summary>
    /// Fills the header with the match start time, the client and server clocks and both scores,
    /// narrowed to sbyte. The dispatcher's BuildObserverFrame then adds the frame data before the
    /// report is sent.
    /// </summary>
    void ReportCurFrameDataToServer(UInt64 observerRoleId)
    {
        protocol.CSInGameOnlookChangeTargetReport req = new protocol.CSInGameOnlookChangeTargetReport();
        req.chResult = 0;
        req.ullOnlookRoleId = observerRoleId;
        req.dwGameStartTime = FMatchTimerMgr.Instance.GetMatchStartTime();
        req.dwNowClientTime = (uint)Environment.TickCount;
        req.dwNowServerTime = FMatchTimerMgr.Instance.GetCurrentTime();
        req.chBlueScore = (sbyte)FGameManager.Instance.OurTeamScore;
        req.chRedScore = (sbyte)FGameManager.Instance.EnemyTeamScore;
        
        FGameManager.Instance.MatchMsgDispatcher.BuildObserverFrame(req);
        
        FMatchMsgManager.Instance.SendMsgToServer((UInt16)protocol.MsgID._ID_CS_IN_GAME_ONLOOK_CHANGE_TARGET_REPORT, req);		
    }

    //停止回放
    public bool HandleExitUpLoadMode(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        // Reverses HandleSomebodyObserverMe. Unlike that method, it calls destroy on every
        // FMatchMsgSender, including those with simulated controllers, then leaves record mode and
        // clears the look flag.
        if (msgID != (ushort)protocol.MsgID._ID_SC_IN_GAME_ONLOOK_STOP_BATCH_TRANSIT_NOTIFY || pkg == null)
        {
            FDebug.LogError("invalid msg rsp, msgId=" + (protocol.MsgID)msgID);
            return false;
        }
        protocol.CSInGameOnlookStopBatchTransitNotify pkgRsp = pkg.stInGameOnlookStopBatchTransitNotify;
        if (pkgRsp == null)
        {
            FDebug.LogError("invalid msg rsp, msgId=" + (protocol.MsgID)msgID);
            return false;
        }
        FMatchMsgSender[] allObjs = UnityEngine.Object.FindObjectsOfType<FMatchMsgSender>();
        if (allObjs != null)
        {
            for (int i = 0; i < allObjs.Length; i++)
            {
                var obj = allObjs[i];
                obj.DestroyInGameOnLookReqSender();
            }
        }
        
        if (FGameManager.Instance.MatchMsgDispatcher != null)
        {
            FGameManager.Instance.MatchMsgDispatcher.DestroyInGameOnLookNoitifySender();
        }
        FPlayerController.Instance.CameraController.LeaveRecordMode();
        FGameManager.Instance.GameLookUpLoadMgr.IsEnterLookMpde = false;
        return true;
    }
}
