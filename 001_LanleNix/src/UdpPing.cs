/*
 * Estimates round-trip latency to a host over UDP on a background thread. Every 2000 ms the thread
 * sends an 8-byte PingPkg carrying a sequence number and the send tick. Each datagram it receives
 * is read back as a PingPkg, and the current tick minus its sendTime becomes a sample.
 * RecentAverageNum keeps the last three samples, and their average is stored in the volatile
 * mPing, which GetPing reads. Run starts the thread unless UDP ping is disabled; TerminateThread,
 * also called by the finalizer, sets the flag the loop checks.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public struct PingPkg
{
    public uint seq;     // ping包的序号
    public uint sendTime; // 本ping包的发送时间

    /// <summary>
    /// The layout is seq then sendTime, 4 bytes each, in BitConverter's machine byte order.
    /// GetPingPkg reads the same offsets back.
    /// </summary>
    public byte[] GetBytes()
    {
        byte[] s = BitConverter.GetBytes(seq);
        byte[] t = BitConverter.GetBytes(sendTime);
        byte[] ret = new byte[s.Length + t.Length];
        Array.Copy(s, 0, ret, 0, s.Length);
        Array.Copy(t, 0, ret, s.Length, t.Length);
        return ret;
    }

    /// <summary>
    /// buf must hold at least 8 bytes, since BitConverter throws when fewer than 4 remain after an
    /// offset.
    /// </summary>
    public static PingPkg GetPingPkg(byte[] buf)
    {
        PingPkg pkg = new PingPkg();
        pkg.seq = BitConverter.ToUInt32(buf, 0);
        pkg.sendTime = BitConverter.ToUInt32(buf, 4);
        return pkg;
    }
}

// Ping平均值计算
public class RecentAverageNum
{
    private uint mAverCount;
    private uint mNumCount;
    private uint mOldestNumIndex;
    private uint[] mArray;

    /// <summary>
    /// An averCount of 0 becomes 1, so the ring array always has at least one slot.
    /// </summary>
    public RecentAverageNum(uint averCount)
    {
        mAverCount = averCount;
        if (mAverCount <= 0)
        {
            mAverCount = 1;
        }
        mArray = new uint[mAverCount];
    }

    /// <summary>
    /// Writes round-robin from index 0, so until the ring is full the filled slots are exactly 0 to
    /// mNumCount-1, which GetAverage relies on.
    /// </summary>
    public void Add(uint num)
    {
        if (mNumCount < mAverCount)
        {
            mNumCount++;
        }

        mArray[mOldestNumIndex] = num;
        // 移动最旧数据的索引,防止越界
        mOldestNumIndex = (mOldestNumIndex + 1) % mAverCount;
    }

    /// <summary>
    /// Integer mean of the stored samples, or 0 before any Add. Example with size 3: adding 30 and
    /// 60 gives 90 / 2 = 45; after adding 90 and 120 the ring is [120, 60, 90] and the average is
    /// 90.
    /// </summary>
    public uint GetAverage()
    {
        if (mNumCount == 0)
        {
            return 0;
        }

        uint sum = 0;
        for (int i = 0; i < mNumCount; ++i)
        {
            sum += mArray[i];
        }
        return sum / mNumCount;
    }
}

// Ping实现
public class UDPPing
{
    public const int UDP_PING_SEND_INTERVAL = 2000; // udpping发送包间隔, ms

    private IPEndPoint mRemoteEP;
    private Socket mUdpSocket;

    // 计算ping的线程
    private Thread mThread;
    private volatile bool mEndThread = false;
    // 记录Ping最近几个
    private RecentAverageNum mPingAver = new RecentAverageNum(3);

    // ping值， 毫秒
    private volatile uint mPing = 0;

    private uint mLastSendTime = 0;
    private uint mLastRecvTime = 0;

    private string appPath;

    private uint mCurSeq = 1;
    private PingPkg mPingPkg = new PingPkg();

    public UDPPing(string strIp, int port)
    {
        appPath = Application.persistentDataPath;

        FFileLogger.Log("UDPPing Init: " + strIp + "  " + port);
        IPAddress addr = Utility.HostNameToIpAdd(strIp);
        if (addr == null)
        {
            FFileLogger.LogError("UDPPing Init failed, ip or hostnmae parse failed!");
            // The socket stays null, so ThreadRun exits at its first check and the ping keeps this
            // fallback of 2000.
            mPing = UDPPing.UDP_PING_SEND_INTERVAL; 
            return;
        }
        mRemoteEP = new IPEndPoint(addr, port);
        mUdpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        mUdpSocket.ReceiveTimeout = 600;   // 接收数据超时600ms
    }

    /// <summary>
    /// Only raises the stop flag; the loop sees it at its next check.
    /// </summary>
    ~UDPPing()
    {
        TerminateThread();
    }

    public void Run()
    {
        if(FGlobalMiscData.Instance.IsDisableUDPPPing)
        {
            return;
        }

        mThread = new Thread(ThreadRun);
        mThread.IsBackground = true;
        mThread.Start();
    }

    public void TerminateThread()
    {
        mEndThread = true;
    }

    /// <summary>
    /// A disabled ping reports 100; otherwise values below 10 are raised to 10, so an average of 3
    /// ms returns 10.
    /// </summary>
    public uint GetPing()
    {
        if (FGlobalMiscData.Instance.IsDisableUDPPPing)
        {
            return 100;
        }

        if (mPing < 10)
        {
            return 10;
        }
        return mPing;
    }

    /// <summary>
    /// Environment.TickCount wraps around, so callers subtract ticks as uint and cast the
    /// difference to int to get the elapsed time across the wrap.
    /// </summary>
    private uint GetTickCount()
    {
        return (uint)System.Environment.TickCount;
    }

    private void ThreadRun()
    {
        mLastRecvTime = GetTickCount();
        // Backdating the last send by one interval makes the first pass send at once.
        mLastSendTime = GetTickCount() - UDP_PING_SEND_INTERVAL;
        while (!mEndThread) // 连接断开后线程自动退出
        {
            try
            {
                if (mUdpSocket == null)
                {
                    break;
                }
                if (mEndThread)
                {
                    break;
                }
                // Example across the wrap: last send 4294966296 and now 1000 give a uint
                // difference of 2000, so a ping is sent.
                if ((int)(GetTickCount() - mLastSendTime) >= UDP_PING_SEND_INTERVAL)
                {
                    mLastSendTime = GetTickCount();

                    if (mEndThread)
                    {
                        break;
                    }
                    SendMsg();

                    if (mEndThread)
                    {
                        break;
                    }
                    Thread.Sleep(10);
                }
                if (mEndThread)
                {
                    break;
                }
                uint preTick = GetTickCount();
                ReceiveMsg();

                // Example: a reply after 150 ms leads to a 250 ms sleep, while a 600 ms timeout
                // leads to none.
                int ST = (int)(GetTickCount() - preTick);
                // 因为设定了0.6秒的接受超时,这里要保证这个线程至少以步长0.4秒运行
                if (ST < 400)
                {
                    if (mEndThread)
                    {
                        break;
                    }
                    Thread.Sleep(400 - ST);
                }

                // Example: a last reply at tick 10000 and now 12500 give 2500 > 2000, so mPing
                // reports 2000 until a reply arrives.
                if ((int)(GetTickCount() - mLastRecvTime) > UDP_PING_SEND_INTERVAL)
                {
                    mPing = UDP_PING_SEND_INTERVAL;
                }
            }
            catch (Exception)
            {
            }
        }
    }

    private void SendMsg()
    {
        if (FGlobalMiscData.Instance.IsDisableUDPPPing)
        {
            return;
        }

        try
        {
            // mCurSeq starts at 1 and increments per packet. ReceiveMsg computes latency from the
            // sendTime it finds in the reply.
            mPingPkg.seq = mCurSeq++;
            mPingPkg.sendTime = GetTickCount();
            byte[] data = mPingPkg.GetBytes();
            int sendBytes = mUdpSocket.SendTo(data, data.Length, SocketFlags.None, mRemoteEP);
        }
        catch (SocketException)
        {
            // On a socket error the socket is replaced with a new one using the same 600 ms
            // timeout; nothing is resent until the next interval.
            mUdpSocket.Close();
            mUdpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            mUdpSocket.ReceiveTimeout = 600;   // 接收数据超时600ms
        }
    }

    private void ReceiveMsg()
    {
        try
        {
            // Only the first 8 bytes of this 10-byte buffer are read by GetPingPkg.
            byte[] buf = new byte[10];
            // Receive throws once the 600 ms timeout passes without data; the catch below absorbs
            // that and leaves mPing unchanged.
            int recvBytes = mUdpSocket.Receive(buf);
            if (recvBytes > 0)
            {
                mLastRecvTime = GetTickCount();
                PingPkg pkg = PingPkg.GetPingPkg(buf);
                int temp = (int)(GetTickCount() - pkg.sendTime);
                // A sendTime ahead of the current tick gives a negative difference and is dropped
                // rather than averaged, though mLastRecvTime has already been updated.
                if (temp < 0)
                {
                    return;
                }
                mPingAver.Add((uint)temp);
                mPing = mPingAver.GetAverage();
            }
        }
        catch (Exception)
        {
        }
    }
    private void TmpLogError(string log)
    {
    }
}
