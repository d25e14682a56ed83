/*
 * Handles reconnecting to the match server after a disconnect during a battle. BeginReconnect
 * checks CanReconnect, starts a connection through the join manager and spends one of three
 * attempts. UpdateReconnect does nothing unless IsGaming is set; it starts another attempt when
 * four seconds pass with the connection still down or connecting. Once connected,
 * OnReconnectSuccess sends the rejoin request, and InGameReconnectRsp either resets state and
 * refills the attempts or passes the error to the exception manager.
 */
using System;
using UnityEngine;
using protocol;

// 游戏中的重连
public class FInGameReconnectMgr
{
    const int MAX_RECONNECT_COUNT = 3;
    const float RECONNECT_TIMEOUT_THRESHOLD = 4.0f;             // 重连检测超时时间, 4s
    public const int RECONNECT_FAIL_ERROR = -11;

    /// <summary>
    /// Milliseconds, compared with Environment.TickCount: 15 * 60 * 1000 = 900000. A game started
    /// at tick 1,000,000 can no longer reconnect from tick 1,900,000.
    /// </summary>
    public const int CAN_NOT_RECONNECT_FROM_GAME_START = 15 * 60 * 1000;        //玩家从开局起15分钟内掉线，允许重连；之后服务器会判为强制结束
    
    /// <summary>
    /// Starts as true, so CanReconnect refuses every attempt until this is set to false.
    /// </summary>
    public bool DisableInGameReconnect = true;   // 关闭中途断线重连功能

    public bool IsGaming;                       // 战斗是否开始, 用来判断是否需要中途重连
    public int GameStartTickCount;
    /// <summary>
    /// Spent by BeginReconnect and refilled to MAX_RECONNECT_COUNT only by
    /// ResetInGameReconnectMgr(true); a reset with false leaves it as it is.
    /// </summary>
    float restReconnectCount = MAX_RECONNECT_COUNT;        // 重连最大次数
    bool isReconnecting;						// 是否正在重连(中途重连)
    float startReconnectTime;					// 重连开始时间, 用于计算重连超时

    public bool DONT_BEGIN_RECONNECT;			// 是否不开始游戏中重连, 用于处理PVP数据发送失败混合使用大厅的重连机制

    public FInGameReconnectMgr()
    {
        IsGaming = false;
        isReconnecting = false;
    }

    public void ResetInGameReconnectMgr(bool isReconnectSuccess)
    {
        isReconnecting = false;
        startReconnectTime = 0;
        if (isReconnectSuccess)
            restReconnectCount = MAX_RECONNECT_COUNT;
    }
    public bool IsReconnecting()
    {
        if (IsGaming && isReconnecting)
            return true;

        return false;
    }

    public void OnPVPNetDisconnected(int retError)
    {
	    // A disconnect while an attempt is running is ignored, because UpdateReconnect handles a
	    // stalled attempt through its timeout. The given retError is not passed on; the attempt
	    // starts with RECONNECT_FAIL_ERROR.
	    if (this.isReconnecting)
			return;
		
        if(this.DONT_BEGIN_RECONNECT)
            return;

		this.BeginReconnect (RECONNECT_FAIL_ERROR);		
    }


    // 只更新中途
    public int UpdateReconnect()
    {
        if (!IsGaming)
            return 0;

        if (isReconnecting)
        {
            // The timeout counts from the latest BeginReconnect, so each attempt gets four
            // seconds. After the third attempt times out, CanReconnect refuses, which clears
            // IsGaming and reports RECONNECT_FAIL_ERROR to the exception manager.
            if (IsReconnectTimeOut() && FMatchGCPConnection.Instance != null)
            {
                if (FMatchGCPConnection.Instance.GetNetState() == NetState.Disconnect) // 还连接服务器失败
                {                    
                    BeginReconnect(RECONNECT_FAIL_ERROR);		
                }
                else if (FMatchGCPConnection.Instance.GetNetState() == NetState.Connecting)          // 还在连接服务器
                {
                    BeginReconnect(RECONNECT_FAIL_ERROR);
                }
                else if (FMatchGCPConnection.Instance.GetNetState() == NetState.Connected)         // 断线成功了，还没有roomId的问题并不在这里判断
                {
                }
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Checks run in order and the first refusal wins. The 15-minute window only applies once
    /// GameStartTickCount is above zero.
    /// </summary>
    public bool CanReconnect()
    {
        if (FPVPManger.Instance.IsLansquenetPK())
        {
            FFileLogger.Log("lansquenet kof, reconnect,not finished!");
            return false;
        }
        if (FPVPManger.Instance.RoomMgr.IsObMode)
        {
            FFileLogger.Log("no need reconnect where in ob mode!");
            return false;
        }
        if (DisableInGameReconnect)     // if disable, return fail message directly
            return false;
        if (!IsGaming)     // 还没到游戏中, 则不允许重连
            return false;

        if (GameStartTickCount > 0 && System.Environment.TickCount >= GameStartTickCount + CAN_NOT_RECONNECT_FROM_GAME_START)
        {
            FDebug.LogWarning("can't reconnect, System.Environment.TickCount=" + System.Environment.TickCount + ",this.GameStartTickCount=" + GameStartTickCount);
            return false;
        }
        if (restReconnectCount <= 0)      // 重连次数用完了，则直接返回失败
        {
            FDebug.LogWarning("can't reconnect, restReconnectCount=" + restReconnectCount);
            return false;
        }

        return true;
    }


    public void BeginReconnect(int retError)
    {
        if (!CanReconnect())
        {
            // Clearing IsGaming stops UpdateReconnect and makes IsReconnecting return false, so no
            // more attempts start until IsGaming is set again.
            IsGaming = false;
            FPVPManger.Instance.ExceptionMgr.OnPVPNetDisconnected(retError, false);
            FFileLogger.Log("can't BeginReconnect, restReconnectCount=" + restReconnectCount + ",retError=" + retError);
            return;
        }				
		
        FFileLogger.Log("BeginReconnect, restReconnectCount=" + restReconnectCount + ",url=" + FMatchGCPConnection.Instance.GetServerUrls());
		isReconnecting = true;
        startReconnectTime = Time.realtimeSinceStartup;    // 记录开始重连时间

		FPVPManger.Instance.JoinManager.ConnectPVPServer();
        
        // Decremented after the connect call and clamped at zero. The GM tip then shows the
        // attempt number (after the first attempt, 3 - 2 = 1 of 3) and a wait of 4 + 1 = 5
        // seconds.
        restReconnectCount--;
        if(restReconnectCount < 0)
            restReconnectCount = 0;
        
		//这个重连界面看起来只适合出现在测试服务器！
        if(FTestCasePanel.CanShowGMPanel())
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(1003000), MAX_RECONNECT_COUNT - restReconnectCount, MAX_RECONNECT_COUNT, RECONNECT_TIMEOUT_THRESHOLD + 1.0f), 2f, 0f, 0f);
        else
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700349), 5f, 0f, 0f);

    }

    bool IsReconnectTimeOut()
    {
        if (isReconnecting)
        {
            // realtimeSinceStartup is not scaled by Time.timeScale, so the four-second limit holds
            // in real time.
            if (Time.realtimeSinceStartup > (startReconnectTime + RECONNECT_TIMEOUT_THRESHOLD))
                return true;
        }

        return false;
    }

    // 连接服务器成功回调
    public void OnReconnectSuccess()
    {           
        // 开始发送重连请求
        FFileLogger.LogWarning("OnReconnectSuccess!! start halfway join pvp ,roomId=" + FPVPManger.Instance.roomId);
        SendReconnectReq();
    }

    void SendReconnectReq()
    {
        CSPvpInGameReconnectReq reqData = new CSPvpInGameReconnectReq();
        reqData.iCliProtoVer = MetaLib.getVersion();
        reqData.dwCliVer = FVersionManager.Instance.LocalVersion.ToABC();
        reqData.ullRoomId = FPVPManger.Instance.roomId;
        reqData.wCharactorId = FPlayerController.Instance.CharactorId;
        reqData.iHandShakeMagicNumber = (int)FGlobalPlayerData.Instance.PvpSvrHandShakeMagicNumber;
		reqData.ullRoleId = FGlobalPlayerData.Instance.PlayerGid;

        FPlayerController playerController = FPlayerController.Instance;
        // Position and facing are left unset in the request when there is no player controller.
        if (playerController != null)
        {
            reqData.stCurPosition = Utility.ToProtoPos(playerController.transform.position);
            reqData.stCurFaceDir = Utility.ToProtoDir(playerController.GetFaceRotation() * Vector3.forward);
        }
		
        FMatchMsgManager.Instance.SendHeartBeat();          // 重连前，首先心跳一下
        FMatchMsgManager.Instance.SendMsgToServer((ushort)protocol.GCPWrapPkg.Fields.stCSPvpInGameReconnectReq, reqData);
    }

    public bool InGameReconnectRsp(CSPvpInGameReconnectRsp rspData)
    {
        FFileLogger.Log("recv InGameReconnectRsp! errorNumber=" + rspData.iErrorNumber);

        // A nonzero error goes to the exception manager with true, and the attempt count and
        // isReconnecting are left untouched.
        if (rspData.iErrorNumber != 0)
        {
            // unsuccess
            FPVPManger.Instance.ExceptionMgr.OnPVPNetDisconnected(rspData.iErrorNumber, true);
            return false;
        }

        // success
        FPlayerController playerController = FPlayerController.Instance;
        // A missing player controller fails the rejoin without resetting anything. On success,
        // ResetInGameReconnectMgr(true) refills the attempts and every popup is cleared, including
        // the reconnect tip.
        if (playerController == null)
        {
            FFileLogger.LogError("InGameReconnectRsp failed, playerController is null");
            return false;
        }

        //玩家Data
        ResetInGameReconnectMgr(true);
        FPopMsgMgr.Instance.ClearAll();
        return true;
    }
}
