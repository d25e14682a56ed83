/*
 * Central hub for client-server messages. Outgoing messages pass through SendMsgToServer, which
 * stamps a sequence number, queues the message while reconnecting or disconnected, applies the
 * rate limiter and registers it with the waiter before handing it to the connection. Incoming
 * messages enter HandleRawMsg, which notifies the waiter and the login process, then DispatchMsg
 * calls each handler registered for that ID in registration order until one returns true. Update
 * sends a heartbeat whenever the heartbeat interval passes without one. A lost connection starts a
 * relogin through the login manager, and queued messages are resent once it succeeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FNetMsgManager : IEventListener
{
    /// <summary>
    /// When true, every sent and received message ID is written to the file log, except heartbeat
    /// messages.
    /// </summary>
    public static bool EnableMsgLog = false;
    static FNetMsgManager mInstance = null;
    /// <summary>
    /// Maps a message ID to its handlers in registration order; a given handler appears at most
    /// once per ID.
    /// </summary>
    Dictionary<ushort, List<HandlePackage>> msgHandlerDic = new Dictionary<ushort, List<HandlePackage>>();
    /// <summary>
    /// Set to false only by the Connect_Success event and back to true by OnLogout; while true,
    /// SendMsgToServer refuses every message.
    /// </summary>
    bool neverConnect = true;
    int IEventListener.GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    /// <summary>
    /// Of the attached events, only Connect_Success changes state here.
    /// </summary>
    bool IEventListener.OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch ( key )
        {
            case NetEventDefs.Connect_Success:
            {
                neverConnect = false;
            }
            break;
        }
        return false;
    }
    /// <summary>
    /// Last sequence number handed out. Login and reconnect replies reset it to the server's dwSeq,
    /// so after dwSeq 40 the next message gets 41.
    /// </summary>
    uint sendSeq = 0;
    /// <summary>
    /// True while the reconnect confirmation popup is open; new sends then only show a tip instead
    /// of starting another reconnect.
    /// </summary>
    bool askReconnect = false;
    /// <summary>
    /// True from BeginReconnect until OnReconnectResult; meanwhile every message except the login
    /// request is queued.
    /// </summary>
    bool reconnecting = false;
    /// <summary>
    /// Taken from the message that triggered the reconnect and passed to the login manager;
    /// AskReconnect clears it.
    /// </summary>
    bool isSilentRecon = false;
    int silentReconCount = 0;
    private FHeartBeater heartBeater = null;
    /// <summary>
    /// Tick count of the last heartbeat; with IsDisableUDPPPing set, the tick count of the last
    /// send of any kind.
    /// </summary>
    private int lastSendMsgTime = 0;
    private int heartBeatSendCount = 0;
    /// <summary>
    /// With 2, a failing silent reconnect is tried three times in all (counts 0, 1, 2) before the
    /// player is asked.
    /// </summary>
    const int MaxSilentReconCount = 2; //静默重连最大尝试次数
    /// <summary>
    /// Only CSChlgReq messages with this chOp are traced by TraceChallengeNewGameEndReqMsg.
    /// </summary>
    const int ChlgBattleDoneOp = 4;

    /// <summary>
    /// The first access constructs the manager and runs Init, so events and built-in handlers are
    /// set up once for the singleton.
    /// </summary>
    public static FNetMsgManager Instance
    {
        get
        {
            if ( mInstance == null )
            {
                mInstance = new FNetMsgManager();
                mInstance.InstanceInit();
            }
            return mInstance;
        }
    }

    public void InstanceInit()
    {
        Init();
    }


    FLoginProcessControl loginProcessControl = new FLoginProcessControl();
    public FLoginProcessControl LoginProcessControl
    {
        get
        {
            return loginProcessControl;
        }
    }

    /// <summary>
    /// The first count is the number of message IDs, not of handlers; each handler is then listed
    /// under its ID.
    /// </summary>
    public void Print()
    {
        FDebug.Log("Registered NetMsg Handlers:" + msgHandlerDic.Count);
        foreach (KeyValuePair<ushort, List<HandlePackage>> kvp in msgHandlerDic)
        {
            foreach (HandlePackage pkg in kvp.Value)
            {
                if (pkg.Target != null)
                {
                    FDebug.Log("key=" + kvp.Key + ", target=" + pkg.Target + ", method=" + pkg.Method.Name + ", public=" + pkg.Method.IsPublic);
                }
                else
                {
                    FDebug.Log("key=" + kvp.Key + ", target=null, method=" + pkg.Method.Name + ", public=" + pkg.Method.IsPublic);
                }
            }
        }
    }

    /// <summary>
    /// Attaches the event listeners, initialises the limiter and gives the waiter and batch sender
    /// this manager, then registers the built-in handlers. The login response handler rebases the
    /// sequence counter.
    /// </summary>
    public void Init()
    {
        AttachEvent();

        limiter.Init();
        waiter.Init(this);
        batchSender.Init(this);

        heartBeater = new FHeartBeater(FHeartBeater.EHeartBeatType.NET_MAINTAINER_TYPE_RACEROOMSVR);

        RegisterMsgHandler((ushort)MsgID.MSGID_LOGIN_RES, new HandlePackage(HandleLoginRes));
        RegisterMsgHandler((ushort)MsgID.MSGID_ANTICHEAT_PUNISH_NOTIFY, new HandlePackage(HandleAntiCheatPunishNotify));
    }

    /// <summary>
    /// Meant to run every frame; the waiter and login process get their per-frame update here. With
    /// an interval of 5000 and a last send at tick 10000, the next heartbeat goes out on the first
    /// update after tick 15000.
    /// </summary>
    public void Update()
    {
        if ( waiter != null )
            waiter.Update();

        if (loginProcessControl != null)
            loginProcessControl.UpdateLoginProcess();

        if (heartBeater != null && FGameRoot.Instance.gcpConnection.GetNetState() == NetState.Connected)
        {
            if(heartBeater.GetTickCount() > lastSendMsgTime + heartBeater.GetHeartBeatInterval())
            {
                heartBeater.SendHeartBeat();
                lastSendMsgTime = heartBeater.GetTickCount();
            }
        }    
    }

    /// <summary>
    /// Sends a heartbeat at once and restarts the interval, so the next timed heartbeat comes a
    /// full interval later.
    /// </summary>
    public void ForceRershNetDelay()
    {
        if (heartBeater != null && FGameRoot.Instance.gcpConnection.GetNetState() == NetState.Connected)
        {
            heartBeater.SendHeartBeat();
            lastSendMsgTime = heartBeater.GetTickCount();
        }
    }


    /// <summary>
    /// Null handlers are ignored. Adding the same delegate twice for one ID is rejected with an
    /// error log. Handlers added later run after earlier ones in DispatchMsg.
    /// </summary>
    public void RegisterMsgHandler( ushort msgID, HandlePackage observer )
    {
        if ( observer == null )
            return;
        List<HandlePackage> handlers;
        if ( !msgHandlerDic.TryGetValue( msgID, out handlers ) )
        {
            msgHandlerDic[ msgID ] = new List<HandlePackage>();
            if ( !msgHandlerDic.TryGetValue( msgID, out handlers ) )
            {
                FDebug.LogError( "Register obsever failed!" );
                return;
            }
        }
        if ( handlers.Contains( observer ) )
        {
            FFileLogger.LogError( "Msg Oberver has already registered! " + msgID + "   " + observer );
            return;
        }
        handlers.Add( observer );
    }

    /// <summary>
    /// Removes the handler from every ID's list. Only list contents change while the keys are
    /// enumerated, and emptied lists stay in the dictionary.
    /// </summary>
    public void UnRegisterMsgHandler( HandlePackage observer )
    {
        if ( observer == null )
            return;
        List<HandlePackage> handlers;
        foreach ( ushort msgID in msgHandlerDic.Keys )
        {
            if ( msgHandlerDic.TryGetValue( msgID, out handlers ) )
            {
                if ( handlers.Contains( observer ) )
                    handlers.Remove( observer );
            }
        }
    }

    /// <summary>
    /// ID 0 is treated as no message and ignored.
    /// </summary>
    public void UnRegisterMsgHandler(ushort cmd, HandlePackage observer)
    {
        if (cmd == 0 || observer == null)
            return;
        List<HandlePackage> handlers;
        if (msgHandlerDic.TryGetValue(cmd, out handlers))
        {
            if (handlers.Contains(observer))
                handlers.Remove(observer);
        }
    }

    /// <summary>
    /// Returns false for ID 0, a null handler or an unknown ID.
    /// </summary>
    public bool MsgHandlerIsRegistered(ushort cmd, HandlePackage observer)
    {
        if (cmd == 0 || observer == null)
            return false;

        List<HandlePackage> handlers;
        if (msgHandlerDic.TryGetValue(cmd, out handlers))
        {
            if (handlers.Contains(observer))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The waiter hears of every reply before dispatch. The login process sees replies only during
    /// login, and never the heartbeat reply.
    /// </summary>
    public void HandleRawMsg(ushort msgID, CSMsgBody pkg)
    {
        if ( pkg == null )
        {
            FDebug.LogError( "Net Manager, Recieve null pkg!" );
            return;
        }

        if (EnableMsgLog && msgID != (ushort)MsgID.MSGID_HEART_BEAT_RES
            && msgID != (ushort)MsgID.MSGID_UDP_PROXY_HEART_BEAT_RES)
            FFileLogger.Log("[NetMsg Recv] " + (MsgID)msgID);

        waiter.OnRecvMsg(msgID);

        if(loginProcessControl.IsInLoginProcess() && msgID != (ushort)MsgID.MSGID_HEART_BEAT_RES)
            loginProcessControl.OnRecvMsg(msgID);
        DispatchMsg(msgID, ref pkg);
    }

    /// <summary>
    /// Any incoming message counts as traffic for the heartbeat tracker before handlers run.
    /// </summary>
    public void DispatchMsg(ushort msgID, ref CSMsgBody pkg)
    {
        if (heartBeater != null)
            heartBeater.OnReceiveMsg();
        List<HandlePackage> handlers;
        if ( msgHandlerDic.TryGetValue( msgID, out handlers ) )
        {
            // Iterating over a copy lets handlers register or unregister during dispatch without
            // changing this loop.
            handlers = new List<HandlePackage>( handlers );
            for ( int i = 0, count = handlers.Count; i < count; ++i )
            {
                try
                {
                    // A handler returning true consumes the message, and later handlers for the ID
                    // are skipped.
                    if (handlers[i](msgID, ref pkg))
                    {
                        break;
                    }
                }
                catch (System.Exception e)
                {
                    // An exception from one handler is logged and the loop moves on to the next
                    // handler. For the challenge response, extra fields are logged to help locate
                    // the failure.
                    FFileLogger.Log("FNetMsgManager.DispatchMsg " + msgID + " exception: " + e.Message + " stack:\n" + e.StackTrace);
                    if (msgID == (ushort)MsgID.MSGID_NEW_CHLG_RES)
                    {
                        if (pkg == null)
                        {
                            FFileLogger.Log("[MSGID_NEW_CHLG_RES], pkg==null");
                        }
                        else
                        {
                            CSChlgRes chlgres = pkg.stNewChlgRes;
                            if (chlgres == null)
                            {
                                FFileLogger.Log("[MSGID_NEW_CHLG_RES], pkg.stNewChlgRes==null");
                            }
                            else
                            {
                                FFileLogger.Log(string.Format("[MSGID_NEW_CHLG_RES], ErrNo:{0}, SubOpCode:{1}", chlgres.iEno, chlgres.chOp));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebases the sequence counter on the server's value. Returning false lets other login
    /// response handlers still run.
    /// </summary>
    private bool HandleLoginRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSLoginRes loginres = pkg.stLoginRes;
        sendSeq = loginres.dwSeq;
        return false;
    }


    private bool HandleAntiCheatPunishNotify(ushort msgID, ref CSMsgBody pkg)
    {
        // Only a nonzero punish action is acted on.
        if (msgID == (ushort)MsgID.MSGID_ANTICHEAT_PUNISH_NOTIFY)
        {
            CSAntiCheatPunishNotify notify = pkg.stAntiCheatPunishNotify;
            if (notify.iCheatPunishAction != 0)
            {
                // Passes these two request IDs to waiter.OnRecvMsg, the same call HandleRawMsg
                // makes for real replies.
                waiter.OnRecvMsg((ushort)MsgID.MSGID_MANUAL_REQ);
                waiter.OnRecvMsg((ushort)MsgID.MSGID_ROOM_PLAYER_INFO_REQ);
                string strReason = string.Empty;
                // Joins the reasons with commas, so a count of 3 gives "r0,r1,r2".
                for (int i = 0; i < notify.iPunishReasonCount; i++)
                {
                    if (i >= 5) //最多五条原因
                        break;
                    if (i < notify.iPunishReasonCount - 1)
                        strReason += notify.PunishReasonList[i] + ",";
                    else
                        strReason += notify.PunishReasonList[i];
                }
                FFileLogger.LogError("HandleAntiCheatPunishNotify: iCheatPunishAction=" + notify.iCheatPunishAction
                    + ",reason=" + strReason + "Time=" + System.DateTime.Now + ", roleId=" + FGlobalPlayerData.Instance.PlayerGid
                        + ",gameMode=" + FGlobalMiscData.Instance.gameMode);
                // Action 1 offers a return to the lobby; any other nonzero action returns to the
                // login screen.
                if (notify.iCheatPunishAction == 1) //表示 回大厅
                {
                    FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(700040), strReason), 
                        POPMSG_TYPE.OK, 
                        FTableMgr.Instance.GetPopMsgStr(235), 
                        CALLBACK_BackLobby);
                }
                else //回渠道登录
                {
                    FPopMsgMgr.Instance.Show(string.Format(FTableMgr.Instance.GetPopMsgStr(700042), strReason),
                        POPMSG_TYPE.OK,
                        FTableMgr.Instance.GetPopMsgStr(235),
                        CALLBACK_BackChannel);
                }

                // In team games, the match dispatcher is also told the local player is flagged.
                if (FGlobalMiscData.Instance.IsTeamGame())
                {
                    if (FGameManager.Instance != null && FGameManager.Instance.MatchMsgDispatcher != null)
                    {
                        FGameManager.Instance.MatchMsgDispatcher.isLocalPlayerCheat = true;
                    }
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Both exit callbacks ignore the flag, since the popup offers only OK.
    /// </summary>
    void CALLBACK_BackLobby(bool confirmed)
    {
        FFileLogger.Log("CALLBACK_BackLobby ");
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.None);
    }
    void CALLBACK_BackChannel(bool confirmed)
    {
        FFileLogger.Log("CALLBACK_BackChannel ");
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.ReturnToLogin);
    }

    /// <summary>
    /// Pauses the game and asks the player. Clearing isSilentRecon makes the reconnect after
    /// confirmation non-silent.
    /// </summary>
    public void AskReconnect()
    {
        askReconnect = true;
        isSilentRecon = false;
        FGameRoot.PauseGame();
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700044),
            POPMSG_TYPE.OK_NO,
            FTableMgr.Instance.GetPopMsgStr(235),
            POPMSG_CALLBACK_Reconnect);
    }
    /// <summary>
    /// Declining resumes the game, announces the cancellation, exits to login and runs OnLogout,
    /// which drops the queued messages and pending waits.
    /// </summary>
    public void POPMSG_CALLBACK_Reconnect(bool isConfirmed)
    {
        askReconnect = false;
        if (isConfirmed)
        {
            BeginReconnect(isSilentRecon);
        }
        else
        {
            FGameRoot.ResumeGame();

            FFileLogger.Log("CALLBACK_BackChannel ");
            FGameRoot.rootEventDispatcher.FireSynchorEvent( FEventDefine.MSGDISPATCHER_ON_CACELED_RECONNECT, null, null );
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.ReturnToLogin);
            OnLogout();
        }
    }

    /// <summary>
    /// 长连接断开的重连处理
    /// </summary>
    public void BeginReconnect( bool isSilent = false )
    {
        // The silent flag given to Login is the isSilentRecon field, which SendMsgToServer sets
        // and AskReconnect clears.
        reconnecting = true;
        FGameRoot.Instance.loginMgr.Login( ELoginType.Connect_ReLogin, OnReconnectResult, isSilentRecon);
    }

    /// <summary>
    /// On success it rebases the sequence counter and flushes the queue. A failed silent attempt
    /// retries until silentReconCount reaches MaxSilentReconCount. Otherwise it fires the same
    /// reconnected event, then prompts the player.
    /// </summary>
    public void OnReconnectResult( bool success, CSLoginRes loginRes )
    {
        reconnecting = false;
        if (success)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.MSGDISPATCHER_ON_RECONNECTED, null, null);
            sendSeq = loginRes.dwSeq;
            SendRecnWaitMsgs();
        }
        else
        {
            if (isSilentRecon && silentReconCount < MaxSilentReconCount )
            {
                ++silentReconCount;
                BeginReconnect( true );
            }
            else
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.MSGDISPATCHER_ON_RECONNECTED, null, null);
                AskReconnect();
            }
        }
    }

    /// <summary>
    /// Filled by SendMsgToServer while reconnecting or disconnected; emptied by SendRecnWaitMsgs
    /// and OnLogout.
    /// </summary>
    private List<SendInfo> mReconnectSendList = new List<SendInfo>();//重连过程中缓存的协议，重连成功之后会发出；
    private void SendRecnWaitMsgs()
    {
        // FIFO order. The queue is emptied before sending, so entries queued again by a send wait
        // for the next reconnect.
        List<SendInfo> pending = new List<SendInfo>( mReconnectSendList );
        mReconnectSendList.Clear();
        for ( int i = 0; i < pending.Count; ++i )
        {
            SendInfo info = pending[ i ];
            TraceChallengeNewGameEndReqMsg(ref info, 2);
            // Each resend goes through the full send path and keeps its original sequence number.
            SendMsgToServer( info.msgID, info.pkg, info.timeOutCallBack, info.isResend, info.isSilent, info.forceNoWait );
        }
    }


    /// <summary>
    /// Initialised in Init; the waiter and batch sender work with this manager.
    /// </summary>
    FNetMsgLimiter limiter = new FNetMsgLimiter();
    FNetMsgWaiter waiter = new FNetMsgWaiter();
    FBatchMsgSender batchSender = new FBatchMsgSender();

    /// <summary>
    /// A timeout handler that does nothing, for callers that need to pass one.
    /// </summary>
    public static void NullCallBack(FTimeOutType timeOutType, ushort msgID)
    {
        return;
    }

    /// <summary>
    /// Runs only after the waiter has recorded lag samples. It builds a pipe-separated record, for
    /// example "TLogNetLag|Wifi |id|12|80|30|urls". The record is sent only on Wi-Fi or mobile
    /// data, when the minimum lag is at most 30 and the maximum is not negative.
    /// </summary>
    public void SendNetLagToDengTa()
    {
        if (waiter != null && waiter.NetLag_Count > 0)
        {
            string logMsg = "TLogNetLag|";
            bool shouldLog = true;
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                logMsg += "Wifi ";
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                logMsg += "Mobile ";
            }
            else
            {
                logMsg += "unkown";
                shouldLog = false;
            }
            logMsg += "|";
            if (MSDKUserMgr.Instance != null && MSDKUserMgr.Instance.userSelf != null)
                logMsg += MSDKUserMgr.Instance.userSelf.openId;
            else
                logMsg += "unkown";
            logMsg += "|";
            logMsg += waiter.NetLag_Min;
            logMsg += "|";
            logMsg += waiter.NetLag_Max;
            logMsg += "|";
            logMsg += waiter.NetLag_Average;
            logMsg += "|";
            logMsg += FGameRoot.Instance.gcpConnection.GetServerUrls();

            if (waiter.NetLag_Min > 30f || waiter.NetLag_Max < 0)
            {
                shouldLog = false;
            }
            if (shouldLog)
                FCloudLogger.Log(logMsg, ELogModule.NetLag, ELogLevel.Log);
        }
    }

    public void ResetHeartBeater()
    {
        if(heartBeater != null)
        {
            heartBeater.ResetHeartBeater();
        }
    }

    public void RefreshWaiterSendTime(int exceptMsg)
    {
        waiter.RefreshMsgSendTime(exceptMsg);
    }


    #region analyze

    public bool IsInLoginProcess()
    {
        return LoginProcessControl.IsInLoginProcess();
    }
    #endregion

    // Send
    #region For User


    public void SendBatchMsg(FBatchMsg msg)
    {
        batchSender.Send( msg );
    }

    /// <summary>
    /// Pre-increment means the number is used up even if the send is later refused. With sendSeq 41
    /// the message gets 42, and sendSeq stays 42.
    /// </summary>
    public int SendMsgToServer(ushort msgID, tsf4g_csharp_interface msg, HandleTimeOut timeoutHandler = null, bool isResend = false, bool isSilent = false, bool forceNoWait=false)
    {
        SendInfo pkg = new SendInfo();
        pkg.msgID = msgID;
        pkg.pkg = msg;
        pkg.seq = ++sendSeq;
        pkg.timeOutCallBack = timeoutHandler;
        pkg.isResend = isResend;
        pkg.isSilent = isSilent;
        pkg.forceNoWait = forceNoWait;
        return SendMsgToServer( pkg );
    }

    /// <summary>
    /// Resets the sequence and the connected flag, so nothing can be sent until the next
    /// Connect_Success event. It also cancels waits and drops queued messages.
    /// </summary>
    public void OnLogout()
    {
        sendSeq = 0;
        neverConnect = true;
        if ( waiter != null)
        waiter.CancelAll();
        if (mReconnectSendList != null)
            mReconnectSendList.Clear();
        
        if (loginProcessControl != null)
            loginProcessControl.Reset();
    }

    //判断新的挑战赛结局发送是否符合预期，线上内网存在反复上报的情况，需要去统计定位原因。
    private void TraceChallengeNewGameEndReqMsg(ref SendInfo sendInfo, int op)
    {
        if (sendInfo.msgID != (ushort)MsgID.MSGID_NEW_CHLG_REQ || sendInfo.pkg == null)
            return;
        CSChlgReq chlgReq = sendInfo.pkg as CSChlgReq;
        if (chlgReq == null || chlgReq.chOp != ChlgBattleDoneOp)
            return;

        switch (op)
        {
            case 1:
                FFileLogger.Log("[new chlg] addtolist");
                break;
            case 2:
                FFileLogger.Log("[new chlg] resend");
                break;
        }

    }
    
    /// <summary>
    /// Checks run in a fixed order: never connected, reconnecting, disconnected, rate limit, then
    /// the real send. Every refused or queued message returns -1; otherwise the connection's result
    /// is returned.
    /// </summary>
    public int SendMsgToServer(SendInfo sendInfo)
    {
        if (neverConnect)
        {
            FFileLogger.LogError("Try to send msg before connect: " + (MsgID)sendInfo.msgID);
            return -1;
        }

        if(FGlobalMiscData.Instance.IsDisableUDPPPing && heartBeater != null)
        {
            lastSendMsgTime = heartBeater.GetTickCount();//发送任何包都将最近一次发包时间设为当前时间，防止自动发包事件误触发
        }

        // The login request bypasses the queue so the reconnect itself can go out.
        if ( reconnecting && sendInfo.msgID != (ushort)MsgID.MSGID_LOGIN_REQ)
        {
            mReconnectSendList.Add( sendInfo );
            TraceChallengeNewGameEndReqMsg(ref sendInfo, 1);
            return -1;
        }

        // While disconnected, heartbeats are dropped and other messages are queued. A reconnect
        // starts only if none is running and no prompt is open; otherwise a tip is shown.
        if ( FGameRoot.Instance.gcpConnection.GetNetState() != NetState.Connected)
        {
            if (sendInfo.msgID != (ushort)MsgID.MSGID_UDP_PROXY_HEART_BEAT_REQ 
                && sendInfo.msgID != (ushort)MsgID.MSGID_GCP_HEART_BEAT_REQ)
            {
                mReconnectSendList.Add(sendInfo);

                TraceChallengeNewGameEndReqMsg(ref sendInfo, 1);

                if (!askReconnect && !reconnecting)
                {
                    isSilentRecon = sendInfo.isSilent;
                    silentReconCount = 0;
                    BeginReconnect( sendInfo.isSilent );
                    return -1;
                }
                else
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(279), 2f, 0f, 0f);
                }
            }
            return -1;
        }

        //  Rate Limiter
        if ( !limiter.Check( sendInfo ) )
        {
            FPopMsgMgr.Instance.Show( POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(267), 2f, 0f, 0f );
            return -1;
        }

        // Messages marked forceNoWait are not registered with the waiter, so no timeout applies to
        // them.
        if (!sendInfo.forceNoWait)
        waiter.OnSendMsg( sendInfo );


        // A resent message can carry a number above the rebased counter, and this keeps later
        // numbers above it.
        if ( sendInfo.seq > sendSeq )
            sendSeq = sendInfo.seq;
        int ret = FGameRoot.Instance.gcpConnection.SendMsg( sendInfo );

        if ( ret < 0 )
        {
            FPVPFileLogger.LogError(this + " SendMsgToServer failed, msgid: " + sendInfo.msgID + "  ret: " + ret);
        }
        else if (EnableMsgLog && sendInfo.msgID != (ushort)MsgID.MSGID_HEART_BEAT_REQ)
        {
            FFileLogger.Log( "[NetMsg Send] " + (MsgID)sendInfo.msgID + "  seq:" + sendInfo.seq);
        }
        return ret;
    }

    /// <summary>
    /// Returns -1 when there is no heartbeat tracker.
    /// </summary>
    public int GetNetDelay()
    {
        if (heartBeater != null)
            return heartBeater.NetDelay;

        return -1;
    }

    public uint GetHeartBeatClientTime()
    {
        if (heartBeater != null)
            return heartBeater.GetClientTime();
        return 0;
    }

    public uint GetHeartBeatServerTime()
    {
        if (heartBeater != null)
            return heartBeater.GetHeartBeatServerTime();
        return 0;
    }

    /// <summary>
    /// With bOnlySendOnce, it does nothing if this method was called before. It returns 0 when
    /// skipped and -1 otherwise, not the connection's result. It leaves lastSendMsgTime unchanged,
    /// so the timed heartbeat in Update keeps its schedule.
    /// </summary>
    public int SendHeartBeat(bool bOnlySendOnce, HandleTimeOut timeoutHandler = null, bool isSilent = false, bool forceNoWait = true )
    {
        if (bOnlySendOnce && heartBeatSendCount >= 1)
            return 0;

        heartBeatSendCount++;

        if (heartBeater != null)
            heartBeater.SendHeartBeat(timeoutHandler, isSilent, forceNoWait);

        return -1;
    }

    public void CancelMsgWait( ushort sendMsg)
    {
        if (waiter != null)
            waiter.CancelMsgWait(sendMsg);
    }

    #endregion

    #region Event
    /// <summary>
    /// Events this manager listens for; OnFireEvent acts only on Connect_Success.
    /// </summary>
    uint[ ] eventKeyArray = {
			NetEventDefs.Connect_Success,
			FEventDefine.GCP_CONNECTION_ENABLED,
			
			};
    public virtual void AttachEvent()
    {
        for ( int i = 0; i < eventKeyArray.Length; ++i )
            FGameRoot.rootEventDispatcher.AttachListenerNext( this, eventKeyArray[ i ] );

        // Refreshes the dispatcher after all keys are attached.
        FGameRoot.rootEventDispatcher.UpdateTree();
    }

    public virtual void DetachEvent()
    {
        for ( int i = 0; i < eventKeyArray.Length; ++i )
            FGameRoot.rootEventDispatcher.DetachListenerNow( this, eventKeyArray[ i ] );
    }
    #endregion
}
