/*
 * Singleton that turns the local tick count into server match time. SetServerTime keeps the offset
 * between server time and Environment.TickCount from the sample with the smallest network delay.
 * GetCurrentTime adds that offset, or the observer offset in observer mode, to the current tick.
 * GetGameTime turns the milliseconds since match start into seconds. ClearTime puts every value
 * back to its sentinel.
 */
using UnityEngine;

public class FMatchTimerMgr
{
    //战局开始的时间
    private uint matchStartTime = 0;

    public uint MatchStartTime
    {
        get { return matchStartTime; }
        // The setter ignores writes once a start time is set; only ForceSetMatchStartTime or
        // ClearTime change it after that.
        set 
        {
            if (matchStartTime == 0)
            {
                matchStartTime = value;
            }
        }
    }

    //实际上，程序中每次发送数据包的时候，确定deltaTime,用第一个数据包的发送确定的时间差
    //由于TickCount可能会溢出，这样发到服务器上的时间也许会小，这是没问题的，因为strDelay为int类型，就是用时间差来松弛时间限制的
    //System.Environment.TickCount这个不会，它表示自系统启动以来以毫秒计的时间间隔，就是可以拿这个值来减
    //中断/恢复游戏后后，这个时间会重新记录
    public int deltaTime = int.MinValue;
    /// <summary>
    /// Starts at int.MaxValue, so the first SetServerTime sample is always accepted.
    /// </summary>
    public int minNetDelay = int.MaxValue;

    /// <summary>Seconds a waiting box for a match server answer stays up.</summary>
    public int nTimeout = 10;

    public int obdeltaTime = int.MinValue;

    private static FMatchTimerMgr timeMgr = new FMatchTimerMgr();

    public static FMatchTimerMgr Instance
    {
        get
        {
            return timeMgr;
        }
    }
    
    public void ForceSetMatchStartTime(uint newStartTime)
    {
        matchStartTime = newStartTime;
    }

    public void ClearTime()
    {
        deltaTime = int.MinValue;
        matchStartTime = 0;
        minNetDelay = int.MaxValue;
        obdeltaTime = int.MinValue;
    }

    public void SetServerTime(int netDelay, uint serverTime)
    {
        if (serverTime == 0)
        {
            FDebug.LogError("Invalid server Time! serverTime="+serverTime);
            return;
        }


        // Only a strictly lower delay replaces the offset; serverTime 500000 at tick 120000 with
        // delay 80 gives 380000, and a later sample with delay 90 is ignored.
        if (netDelay < minNetDelay)
        {
            minNetDelay = netDelay;

            deltaTime = (int)serverTime - GetTickCount();

        }
    }
    
    // 该时间需要转换
    public uint GetCurrentTime()
    {
        if (FPVPManger.Instance.IsObMode())
        {
            return (uint)(GetTickCount() + obdeltaTime);
        }

        return (uint)(GetTickCount() + deltaTime);
    }

    /// <summary>
    /// 获取战局召唤时间
    /// </summary>    
    public uint GetServerTime()
    {
        return GetCurrentTime();
    }

    /// <summary>
    /// 获取本地的战局开始时间
    /// </summary>    
    public uint GetMatchStartTime()
    {
        return matchStartTime;
    }

    public float GetGameTime()
    {
        // 从locotable进入,其余走网络逻辑
        if (!FGlobalMiscData.Instance.bEnterFromFrontEnd && !LoginControl.NET_TOGGLE)
        {
            return Time.time;
        }
        if (matchStartTime == 0) return 0;

        // The uint difference is cast to int before dividing; a current time of 65000 against a
        // start of 60000 gives 5.0 s.
        return (int)(GetCurrentTime() - matchStartTime) / 1000.0f;
    }

    /// <summary>
    /// 高低延时矫正差值（指的是模拟者模拟行为播放时，而不是服务器发数据到对方客户端的时延）
    /// </summary>
    /// <returns></returns>
    public float GetSimPlayerNetOffset()
    {
        // Half the minimum delay, using integer division, in seconds: a minNetDelay of 85 gives
        // -0.042.
        return -(minNetDelay/2)/1000.0f;
    }

    /// <summary>
    /// 普通时延矫正差值（指的是local输入播放时核心逻辑需要矫正的部分）
    /// </summary>
    /// <returns></returns>
    public float GetLocalPlayerNetOffset()
    {
        return (minNetDelay/2)/1000.0f;
    }

    public int GetTickCount()
    {
        return System.Environment.TickCount;
    }

    public void SetObNetDelay(int nowServerTime, int netdelay)
    {
        // In observer mode the offset and delay are set directly, without the minimum-delay
        // comparison.
        obdeltaTime = nowServerTime;
        minNetDelay = netdelay;
    }

    public int GetNowServerDelay()
    {
        return deltaTime;
    }
}
