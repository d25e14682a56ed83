/*
 * Lazily created singleton that carries the match connection's message traffic. Init creates a
 * heartbeater and registers two handlers that take the server's sequence number from login and
 * handshake replies. Handlers are kept per message ID; HandleRawMsg drops null bodies, and
 * DispatchMsg tells the heartbeater about the message before calling a snapshot of that ID's
 * handlers in registration order until one returns true. While the match connection is connected
 * and no level is loading, each call to Update sends a heartbeat once the heartbeater's interval
 * has passed. SendMsgToServer stamps every outgoing message with the next value of the sequence
 * counter that the two handlers overwrite.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;


///<summary>
/// PVP Service
///</summary>
public class FMatchMsgManager
{
	/// <summary>Message number of the free-move report.</summary>
	public const int MSGOP_FREEMOVE = 609;

	#region Singleton
	private static FMatchMsgManager mInstance = null;

	public static FMatchMsgManager Instance
	{
		get
		{
			if (mInstance == null)
            {
                mInstance = new FMatchMsgManager();
                // InstanceInit runs right after construction, so the first Instance access also
                // creates the heartbeater and registers the login and handshake handlers.
                mInstance.InstanceInit();
            }

			return mInstance;
		}
	}
	#endregion	//	Singleton

    public void InstanceInit()
    {
        Init();
      
    }

    #region Message Handler

        /// <summary>
        /// 心跳
        /// </summary>
        private FHeartBeater heartBeater;
    #endregion

    /// <summary>
    /// 上次发送心跳时间
    /// </summary>
    private int lastSendHeartBeatTime = 0;

    #region MsgManager

    /// <summary>
    /// Each message ID maps to its handlers in registration order; a handler that returns true
    /// stops the ones after it for that message.
    /// </summary>
    private Dictionary<ushort, List<HandlePackage>> msgHandlerDic = new Dictionary<ushort, List<HandlePackage>>();
    #endregion



	///<summary>
	/// Init.
	///</summary>
	public void Init()
    {
        // The heartbeater is created for the PVP server type and serves the delay, timeout and
        // report methods below.
        heartBeater = new FHeartBeater(FHeartBeater.EHeartBeatType.NET_MAINTAINER_TYPE_PVPSVR);

        // Both handlers return false, so other handlers registered for these IDs still run.
        RegisterMsgHandler((ushort)MsgID.MSG_LOGING_RES, HandleLoginRes);

        RegisterMsgHandler((ushort)MsgID.MSG_PVP_SVR_HANDSHAKE_RSP, HandleHandShakeRsp);
	}

    private bool HandleLoginRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSLoginRes packet = pkg.stLoginRes;
        if (packet != null)
        {
            // The login reply sets the base sequence; because SendMsgToServer pre-increments, a
            // dwSeq of 41 makes the next message carry 42.
            sendSeq = packet.dwSeq;
        }


        return false;
    }


    private bool HandleHandShakeRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSPvpSvrHandShakeRsp packet = pkg.stPvpSvrHandShakeRsp;
        if (packet != null)
        {

            FFileLogger.Log("sendSeq change from" + sendSeq + " to " + packet.dwSeq + ",date=" + System.DateTime.Now);



            // The handshake reply replaces the counter in the same way, and the log line records
            // the old and new values.
            sendSeq = packet.dwSeq;
        }


        return false;
    }


    #region MessageManager
    public void RegisterMsgHandler(ushort msgID, HandlePackage observer)
    {
        if (observer == null)
        {
            return;
        }
        List<HandlePackage> msgHandlerList;
        // On the first registration for an ID, an empty list is stored and read back so the
        // observer can be appended below.
        if (!msgHandlerDic.TryGetValue(msgID, out msgHandlerList))
        {
            msgHandlerDic[msgID] = new List<HandlePackage>();
            if (!msgHandlerDic.TryGetValue(msgID, out msgHandlerList))
            {
                FDebug.LogError("Register obsever failed!");
                return;
            }
        }

        // A delegate already in the list is refused and logged, so one handler runs at most once
        // per message.
        if (msgHandlerList.Contains(observer))
        {
            FFileLogger.LogError("Msg Oberver has already registered! " + msgID + "   " + observer);
            return;
        }
        msgHandlerList.Add(observer);
    }


    public void UnRegisterMsgHandler(HandlePackage observer)
    {
        if (observer == null)
        {
            return;
        }

        List<HandlePackage> msgHandlerList;
        // Removes the observer from every ID's list; lists left empty stay in the dictionary.
        foreach (ushort cmd in msgHandlerDic.Keys)
        {
            if (msgHandlerDic.TryGetValue(cmd, out msgHandlerList))
            {
                if (msgHandlerList.Contains(observer))
                {
                    msgHandlerList.Remove(observer);
                }
            }
        }
    }


    public void UnRegisterMsgHandler(ushort cmd, HandlePackage observer)
    {
        // An ID of 0 is treated as no ID and ignored, like a null observer.
        if (cmd == 0 || observer == null)
        {
            return;
        }

        List<HandlePackage> msgHandlerList;
        if (msgHandlerDic.TryGetValue(cmd, out msgHandlerList))
        {
            if (msgHandlerList.Contains(observer))
            {
                msgHandlerList.Remove(observer);
            }
        }
    }
    #endregion

    public void Update()
    {


        // Heartbeats and timeout checks run only while the heartbeater exists and the match
        // connection reports Connected.
        if (heartBeater != null && FGameRoot.Instance.matchGCPConnection != null && FGameRoot.Instance.matchGCPConnection.GetNetState() ==  NetState.Connected)
        {
            bool isLoadingLevel = Application.isLoadingLevel || FGlobalMiscData.Instance.isLoadingLevel;
            if (isLoadingLevel == false)
            {
                // A stored send time more than 1000 ms ahead of the current tick is reset to now
                // so the interval check below can fire again; for example, 50000 against a tick of
                // 48000 exceeds 49000 and becomes 48000.
                if (lastSendHeartBeatTime > (heartBeater.GetTickCount() + 1000))
                {
                    FPVPFileLogger.Log("invalid lastSendHeartBeatTime=" + lastSendHeartBeatTime + ",heartBeater.GetTickCount()=" + heartBeater.GetTickCount());
                    lastSendHeartBeatTime = heartBeater.GetTickCount();
                }

                if (FGameManager.Instance != null && FGameManager.Instance.bGameHasEnd == false)
                {
                    // Timeout checking is skipped when there is no game manager, the game has
                    // ended, or IsFirst20Seconds is true.
                    if (FGameManager.Instance.IsFirst20Seconds() == false)
                    {
                        heartBeater.CheckHeartBeatTimeOutTimer();
                    }
                }

                // With an interval of 3000 and a last send at 10000, the first update after tick
                // 13000 sends a heartbeat and records that tick.
                if (heartBeater.GetTickCount() > lastSendHeartBeatTime + heartBeater.GetHeartBeatInterval())
                {
                    lastSendHeartBeatTime = heartBeater.GetTickCount();

                    heartBeater.SendHeartBeat();
                }
            }
        }



    }

    public void HandleRawMsg(ushort msgID, CSMsgBody pkg)
    {
        if (pkg == null)
        {
            FDebug.LogError("Net Manager, Recieve null pkg!");
            return;
        }

        // The body is passed by ref, so a handler may replace it for the handlers after it.
        DispatchMsg(msgID, ref pkg);

    }
    
    public void DispatchMsg(ushort msgID, ref CSMsgBody pkg)
    {
        // 调度消息统一计算延时
        if (heartBeater != null)
        {
            // Every received message is reported to the heartbeater, even if no handler is
            // registered for its ID.
            heartBeater.OnReceiveMsg();
        }

        List<HandlePackage> msgHandlerList;
        if (msgHandlerDic.TryGetValue(msgID, out msgHandlerList))
        {
            // Handlers can register or unregister during dispatch because the loop runs over a
            // copy; changes apply from the next message.
            msgHandlerList = new List<HandlePackage>(msgHandlerList);
            int count = msgHandlerList.Count;

            for (int i = 0; i < count; ++i)
            {
                if (msgHandlerList[i](msgID, ref pkg))
                {
                    break;
                }
            }
        }
    }


    /// <summary>
    /// 获得网络延时
    /// </summary>
    /// <returns></returns>
    public int GetNetDelay()
    {
        if (heartBeater != null)
        {
            return heartBeater.NetDelay;
        }
        // -1 means there is no heartbeater; FMatchMsgSender uses a delay only when it is 0 or
        // more.
        return -1;
    }

    /// <summary>
    /// 获得上次战斗网络延时
    /// </summary>
    /// <returns></returns>
    public int GetLastMatchAvgDelay()
    {
        if (heartBeater != null)
        {
            return heartBeater.GetLastMatchAvgDelay();
        }
        return 0;
    }



    //重置延时
    public void ResetNetDelay()
    {
        if (heartBeater != null)
        {
            heartBeater.ResetNetDelay();
        }
    }
    
    public void ResetHeartBearter()
    {
        if (heartBeater != null)
        {
            // Recording now as the last send time pushes the next automatic heartbeat a full
            // interval away.
            lastSendHeartBeatTime = heartBeater.GetTickCount();
            heartBeater.ResetHeartBeater();

        }
        else
        {
        }
    }

    public void FillNetConditionReport(CSPVPNetConditionReport report)
    {
        if (heartBeater != null)
        {
            heartBeater.FillNetConditionReport(report);
        }
    }

    public void SendHeartBeat()
    {
        if (heartBeater != null)
        {
            heartBeater.SendHeartBeat();
        }
    }
    
        
    private uint sendSeq = 0;
    
    /// <summary>
    /// One SendInfo object is reused for every send, and its fields are overwritten on each call.
    /// </summary>
    SendInfo sendInfo = new SendInfo();
    public int SendMsgToServer(ushort msgID, tsf4g_csharp_interface msg)
    {
        // A timeout only logs a warning; the message is still sent.
        if (heartBeater != null && heartBeater.IsNetTimeOut())
        {
            FDebug.LogWarning("PVP网络连接超时！");
        }

        if (FGameRoot.Instance == null)
        {
            FDebug.Log("FGameRoot is null!");
            // Returns 0 without sending or using up a sequence number when the game root is
            // missing.
            return 0;
        }

        sendInfo.msgID = msgID;
        sendInfo.pkg = msg;
        // Pre-increment: from the initial 0, the first message carries sequence 1.
        sendInfo.seq = ++sendSeq;

        // The return value is whatever the match connection's SendMsg returns.
        int ret = FGameRoot.Instance.matchGCPConnection.SendMsg(sendInfo);

        return ret;
    }



    /// <summary>
    /// 进入超时状态
    /// </summary>
    public bool IsNetTimeOut ()
    {
        return heartBeater.IsNetTimeOut ();
    }
}
