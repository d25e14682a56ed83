/*
 * Measures heartbeat round-trip delay to either a room server or a match server and keeps an
 * estimate of server time. The constructor stores the server type and registers HandleHeartBeat
 * with the matching message manager, and SendHeartBeat routes requests through that same manager.
 * Each response echoes the request's client tick, so OnReceiveHeartBeat computes the delay and
 * feeds a five-sample average into netDelay. It moves the server-time offset whenever that average
 * beats the lowest seen, and adds to the statistics read by FillNetConditionReport and
 * GetLastMatchAvgDelay. Separately, OnReceiveMsg stamps the last receive time that IsNetTimeOut
 * and CheckHeartBeatTimeOutTimer compare against.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using protocol;

/// <summary>
/// 心跳类，处理房间服务器和PvpSvr的心跳
/// </summary>
public class FHeartBeater
{
    /// <summary>
    /// Fixed at construction; it selects the message manager used for sending and handler
    /// registration, and the interval rules.
    /// </summary>
    private EHeartBeatType heartBeatType;

    // the tick count when the last msg is received from server
    private int lastReceiveMsgTime;

    // 上次发送心跳的时间
    private int heartBeatSendTime;

    /// <summary>
    /// Statistics for the net condition report: the sum caps each sample at 5000 ms, the bad-net
    /// pair counts samples of 500 ms or more, and an iMinDelay of 0 means no sample yet.
    /// </summary>
    private int iHeartBeatDelaySum;
    private int iHeartBeartCount;
    private int iBadNetDelaySum;
    private int iBadNetDelayCount;
    private int iMaxDelay;
    private int iMinDelay;

    /// <summary>
    /// One request object is reused, with both time fields overwritten before each send.
    /// </summary>
    private CSHeartBeatReq heatBeatReq = new CSHeartBeatReq();

    #region 网络延时
    /// <summary>
    /// Stays -1 until the first response; ResetNetDelay sets it back to -1.
    /// </summary>
    private int netDelay = -1;  //当前网络延时数值
    
    #region 最近几次心跳的平均延时
    // -1 mean we didn't receive any response for any heart beat. we are not sure current delay
    public int NetDelay
    {
        get
        {
            return netDelay;
        }
    }
    private const Int32 NET_DELAY_RAW_DATA_COUNT = 5;
    // 原始数据
    private Queue<int> netDelayRawData = new Queue<int>();
    #endregion
    
    #endregion

    // 心跳类型
    public enum EHeartBeatType
    {
        NET_MAINTAINER_TYPE_RACEROOMSVR,
        NET_MAINTAINER_TYPE_PVPSVR,
    }

    public FHeartBeater(EHeartBeatType type)
    {
        heartBeatType = type;
        RegisterMsgHandlers();
    }

    /// <summary>
    /// 重置网络延时、服务端时间同步和心跳统计数据
    /// </summary>
    public void ResetHeartBeater()
    {
        // Int32.MinValue marks "no offset", so GetHeartBeatServerTime returns 0 until a response
        // sets one; minNetDelay starts at MaxValue so the first average always wins.
        deltaTime = int.MinValue;
        minNetDelay = int.MaxValue;

        ResetNetDelay();

        iHeartBeatDelaySum = 0;
        iHeartBeartCount = 0;
        iBadNetDelaySum = 0;
        iBadNetDelayCount = 0;
        iMaxDelay = 0;
        iMinDelay = 0;

        // Restarts the 600-second window that GetLastMatchAvgDelay treats as fresh.
        netStatRecvHeatBeatTime = System.DateTime.Now;
    }

    public int SendHeartBeat(HandleTimeOut timeoutHandler = null, bool isSilent = false,bool forceNoWait = true)
    {
        // While paused or loading, nothing is sent, 0 is returned and heartBeatSendTime is left
        // unchanged.
        if(FGameRoot.Instance.IsPause)
        {
            return 0;
        }

        if(Application.isLoadingLevel || FGlobalMiscData.Instance.isLoadingLevel)
        {
            return 0;
        }

        // The server echoes dwClientTime back, and OnReceiveHeartBeat subtracts it from the
        // current tick to get the delay.
        heatBeatReq.dwClientTime = GetClientTime();
        heatBeatReq.dwClientSvrTime = GetHeartBeatServerTime();
        if(heartBeatType == EHeartBeatType.NET_MAINTAINER_TYPE_RACEROOMSVR)
            FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.OpCode.OPCODE_CS_HEART_BEAT_REQ, heatBeatReq, timeoutHandler,false,isSilent,forceNoWait);
        else
            FMatchMsgManager.Instance.SendMsgToServer((Int32)protocol.OpCode.OPCODE_CS_HEART_BEAT_REQ, heatBeatReq);
        heartBeatSendTime = (int)heatBeatReq.dwClientTime;
        return heartBeatSendTime;
    }

    public void OnReceiveHeartBeat(CSHeartBeatRes heartBeatRes)
    {
        // Only a response echoing the latest request clears the pending send time; a late reply to
        // an older request leaves it set.
        if(heartBeatRes.dwClientTime == heartBeatSendTime)
        {
            heartBeatSendTime = 0;
        }

        // The subtraction is done in uint, so in the default unchecked context a tick count that
        // wrapped between send and receive still yields the elapsed milliseconds.
        int delay = (int)(GetClientTime() - heartBeatRes.dwClientTime);
        AddDelayRawData(delay);
        // Passes the averaged netDelay, not this sample, so the offset moves only when the average
        // drops below the lowest average seen so far.
        SetHeartBeatServerTime(netDelay, heartBeatRes.dwSvrTime);

        if(heartBeatType == EHeartBeatType.NET_MAINTAINER_TYPE_PVPSVR)
            FMatchTimerMgr.Instance.SetServerTime(delay, heartBeatRes.dwSvrTime);

        netStatRecvHeatBeatTime = System.DateTime.Now;
        // Each sample adds at most 5000 ms to the sum; for example, an 8000 ms delay adds 5000.
        if(delay < 5000)
            iHeartBeatDelaySum += delay;
        else
            iHeartBeatDelaySum += 5000;

        iHeartBeartCount++;

        if(delay >= 500)
        {
            iBadNetDelaySum += delay;
            iBadNetDelayCount++;
        }
        if(delay > iMaxDelay)
            iMaxDelay = delay;
        // Zero doubles as "unset", so a genuine 0 ms delay would be replaced by the next sample.
        if(iMinDelay == 0 || delay < iMinDelay)
            iMinDelay = delay;
    }

    private void AddDelayRawData(int newDelay)
    {
        // Once five samples are held, the oldest is dropped before the new one is added.
        if(netDelayRawData.Count < NET_DELAY_RAW_DATA_COUNT)
        {
            netDelayRawData.Enqueue(newDelay);
        }
        else
        {
            netDelayRawData.Dequeue();
            netDelayRawData.Enqueue(newDelay);
        }

        int sum = 0;
        foreach(var entry in netDelayRawData)
        {
            sum += entry;
        }

        if(netDelayRawData.Count > 0)
        {
            // +1 to avoid netDelay eqauls to minNetDelay
            netDelay = sum / netDelayRawData.Count + 1;
            netDelay = netDelay > 10000 ? 10000 : netDelay;
            if(FPlayerController.Instance != null
                && FPlayerController.Instance.actionSender != null)
            {
                // This reports minNetDelay, the lowest average, rather than the current netDelay.
                FPlayerController.Instance.actionSender.SendOnLookNetDelay(minNetDelay);
            }
        }
    }

    // 心跳间隔（ms）
    public uint GetHeartBeatInterval()
    {
        // Match server: 4000 ms once the average exceeds 200, otherwise 2500, including the -1
        // case. Room server: 10000 in a team game before the player is in game; with UDP ping
        // disabled, 10000 on Wi-Fi or 20000 otherwise; else 30000.
        if (heartBeatType == EHeartBeatType.NET_MAINTAINER_TYPE_PVPSVR)
        {
            if(netDelay > 500)
                return 4000;
            if(netDelay > 200)
                return 4000;
            return 2500;
        }
        else
        {
            if (FGlobalMiscData.Instance.IsTeamGame() && FPVPManger.Instance.PlayerState < EMatchPlayerState.MATCH_PLAYER_STATE_INGAME)
            {
                return 10000;
            }

            if(FGlobalMiscData.Instance.IsDisableUDPPPing)
            {
                if(Utility.IsInWifi())
                    return 10000;
                return 20000;
            }
        }
        return 30000;
    }

    /// <summary>
    /// 获取当前系统运行时间（ms）。
    /// </summary>
    public uint GetClientTime()
    {
        // Environment.TickCount counts milliseconds since system start and can go negative; the
        // uint cast keeps the same bits.
        return (uint)GetTickCount();
    }

    public int GetTickCount()
    {
        return System.Environment.TickCount;
    }

    /// <summary>
    /// 当前是否心跳超时
    /// </summary>
    public bool IsNetTimeOut()
    {
        // last receive msg time is not recorded, we cannot decide if net is timeout or not 
        if(lastReceiveMsgTime == 0)
        {
            // Before any message has been stamped there is no reference time.
            return false;
        }

        if(Application.isLoadingLevel || FGlobalMiscData.Instance.isLoadingLevel)
        {
            return false;
        }

        // Example: with a 30000 ms interval and the last message at tick 100000, this reports a
        // timeout once the tick passes 135000.
        if(GetTickCount() > lastReceiveMsgTime + GetHeartBeatInterval() + 5000)  // additional 5s delay allowed
        {
            return true;
        }

        return false;
    }

    private void RegisterMsgHandlers()
    {
        if(heartBeatType == EHeartBeatType.NET_MAINTAINER_TYPE_RACEROOMSVR)
        {
            FNetMsgManager.Instance.RegisterMsgHandler((UInt16)protocol.OpCode.OPCODE_CS_HEART_BEAT_RES, HandleHeartBeat);
        }
        else
        {
            FMatchMsgManager.Instance.RegisterMsgHandler((UInt16)protocol.OpCode.OPCODE_CS_HEART_BEAT_RES, HandleHeartBeat);
        }
    }

    private void UnRegisterMsgHandlers()
    {
        if(heartBeatType == EHeartBeatType.NET_MAINTAINER_TYPE_RACEROOMSVR)
        {
            FNetMsgManager.Instance.UnRegisterMsgHandler((UInt16)protocol.OpCode.OPCODE_CS_HEART_BEAT_RES, HandleHeartBeat);
        }
        else
        {
            FMatchMsgManager.Instance.UnRegisterMsgHandler((UInt16)protocol.OpCode.OPCODE_CS_HEART_BEAT_RES, HandleHeartBeat);
        }
    }

    private bool HandleHeartBeat(UInt16 msgID, ref CSMsgBody pkg)
    {
        if(msgID == (UInt16)protocol.OpCode.OPCODE_CS_HEART_BEAT_RES)
        {
            CSHeartBeatRes heartBeatRes = pkg.stHeartBeatRes;
            if(heartBeatRes != null)
            {
                OnReceiveHeartBeat(heartBeatRes);
            }
            else
            {
                FDebug.LogError("CSHeartBeatRes is null! type=" + heartBeatType.ToString());
            }
        }
        else
        {
            FDebug.LogError("invalid heart beat res, type=" + heartBeatType.ToString());
        }

        // Returns false in every case, whether or not the response was handled.
        return false;
    }

    public void OnReceiveMsg()
    {
        // Any server message counts here, not only heartbeat responses.
        lastReceiveMsgTime = GetTickCount();
    }

    public void ResetNetDelay()
    {
        netDelay = -1;
        // Leaves minNetDelay and deltaTime untouched; ResetHeartBeater resets those.
        netDelayRawData.Clear();
    }

    /// <summary>
    /// 如果超过一段时间（20s，组队PVE为10s）没有收到服务器任何消息，则触发心跳超时
    /// </summary>
    public void CheckHeartBeatTimeOutTimer()
    {
        if(lastReceiveMsgTime <= 0)
        {
            return;
        }

        float timeoutTime = 20.0f;
        if(FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            timeoutTime = 10.0f;
        }

        int time = GetTickCount();
        // Uses a fixed 20 s, or 10 s in team PVE, independent of the heartbeat interval. Resetting
        // lastReceiveMsgTime to now means the timeout fires at most once per window until a new
        // message arrives.
        if(time > lastReceiveMsgTime + timeoutTime * 1000)
        {
            lastReceiveMsgTime = time;
            FPVPManger.Instance.ExceptionMgr.HeartBeatTimeout();
        }
    }

    // 获取同步在服务端时间
    public uint GetHeartBeatServerTime()
    {
        // A result of 0 means "no estimate", and that 0 is also what goes into each request.
        if(deltaTime == Int32.MinValue)
        {
            return 0;
        }

        if(minNetDelay >= Int32.MaxValue)
        {
            FDebug.LogWarning("invalid call GetHeartBeatServerTime() minNetDelay"+minNetDelay+ ",call stack=" + Utility.GetStackTrace());
            return 0;
        }
        // The estimate is the current tick plus the offset recorded at the best-delay sample.
        return (uint)(GetTickCount() + deltaTime);
    }

    // 设置同步在服务端时间
    private void SetHeartBeatServerTime(int thisNetDelay, uint serverTime)
    {

        // A zero server time is rejected and no offset is changed.
        if(serverTime == 0)
        {
            FDebug.LogError("Invalid server Time! serverTime=" + serverTime);
            return;
        }

        if(thisNetDelay < minNetDelay)
        {
            minNetDelay = thisNetDelay;
            // The offset is taken directly from the server time at receipt, with no correction for
            // the delay.
            deltaTime = (int)serverTime - GetTickCount();
        }
    }

    private DateTime netStatRecvHeatBeatTime;//收到心跳的时间
    // 心跳时间和同步时间预估
    private int deltaTime = Int32.MinValue;
    // 最小网络延时
    private int minNetDelay = Int32.MaxValue;
    public void FillNetConditionReport(CSPVPNetConditionReport report)
    {
        if(report != null)
        {
            report.iHeartBeatDelaySum = iHeartBeatDelaySum;
            report.iHeartBeartCount = iHeartBeartCount;
            report.iBadNetDelaySum = iBadNetDelaySum;
            report.iBadNetDelayCount = iBadNetDelayCount;
            report.iMaxDelay = iMaxDelay;
            report.iMinDelay = iMinDelay;
        }
    }
    public int GetLastMatchAvgDelay()
    {
        // Stale data (over 600 s since the last response or reset) or fewer than three samples
        // give 0; for example, a sum of 900 over 3 samples gives 300.
        if ((System.DateTime.Now - netStatRecvHeatBeatTime).TotalSeconds > 600)
            return 0;
        if(iHeartBeartCount >= 3)
            return iHeartBeatDelaySum / iHeartBeartCount;
        return 0;
    }
}
