/*
 * Connects to the match server on top of GCPConnection. Outgoing SendInfo packets are serialized
 * with TdrUtil into the shared send buffer and passed to the TGCP API, either at once through
 * SendMsg or one per SendAMsg call from the send queue. RecvMsg reads up to ten packets per call,
 * unpacks each into one reused RecvInfo, and forwards it through OnRecvMsgWrap to
 * FMatchMsgManager. Failures become log lines or popups chosen by exception level. While
 * ENABLE_MSG_STATISTIC is set, each counted packet adds to total and per-key byte counters, which
 * PrintNetStatistic writes to the file log and ResetStatInfo clears.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tsf4g_tdr_csharp;
using protocol;

public class FMatchGCPConnection : GCPConnection
{
    public const int LOG_WARN_MSG_COUNT = 2;        // 在Send队列中，日志内Msg种类数
    public const int MAX_RECV_PKG_PER_UPDATE = 10;  // 单次Update最大收包量
    public const NetState NET_DISCONNECTED = NetState.Disconnected;
    /// <summary>
    /// Header size in bytes that NetStatistic adds to every counted payload, and that the head-size
    /// totals add once per counted packet.
    /// </summary>
    private const int TCGP_PKG_HEAD_SIZE = 26;

    /// <summary>
    /// Checked on every send and receive path, so counters only grow while this is true.
    /// </summary>
    public bool ENABLE_MSG_STATISTIC = false;
    private int TotalSendPkgHeadSize = 0;
    private int TotalRecevePkgHeadIsze = 0;

    public NetStatatitisData sendStatInfo = new NetStatatitisData(0, 0, 0);
    public NetStatatitisData receiveStatInfo = new NetStatatitisData(0, 0, 0);
    /// <summary>
    /// Keys come from GetMatchOprType, so match operation codes and plain message IDs share one key
    /// space in these tables.
    /// </summary>
    private Dictionary<ushort, NetStatatitisData> sendMsgDetail = new Dictionary<ushort, NetStatatitisData>();
    private Dictionary<ushort, NetStatatitisData> receiveMsgDetail = new Dictionary<ushort, NetStatatitisData>();
    /// <summary>
    /// Millisecond timestamps built from Environment.TickCount; a start of 0 means no packet has
    /// been counted since the last reset.
    /// </summary>
    private int statisticStartTime = 0;
    private int lastStatisticTime = 0;

    /// <summary>
    /// One RecvInfo object is reused for every received packet, and only its body is replaced per
    /// packet, so handlers see the same instance on each call.
    /// </summary>
    private RecvInfo recvInfo = new RecvInfo();

    /// <summary>
    /// Yields null whenever FGameRoot has no instance, so callers must check the result.
    /// </summary>
    public static FMatchGCPConnection Instance
    {
        get
        {
            if (FGameRoot.Instance != null)
            {
                return FGameRoot.Instance.matchGCPConnection;
            }

            return null;
        }
    }

    public void InstanceInit()
    {

    }

    protected override void Awake()
    {
        base.Awake();

        isLogSendFull = true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnConnected()
    {
        base.OnConnected();
        // The reconnect tip is only shown when FGameManager.Instance exists.
        if (FGameManager.Instance != null)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, "重连成功!", 2f, 0, 0);
        }
    }

    protected override void OnDisconnected(int retError)
    {
        base.OnDisconnected(retError);

        string errStr = "";
        if (retError >= -51 && retError <= 0)
        {
            errStr = (TGCP_ERROR)retError + "(" + retError + ")";
        }
        else
        {
            errStr = retError.ToString();
        }
    }

    protected override void ResetHeartBearter()
    {
        // Clears the manager's measured delay before resetting its heart-beat state.
        FMatchMsgManager.Instance.ResetNetDelay();
        FMatchMsgManager.Instance.ResetHeartBearter();
    }

    protected override void Update()
    {
        base.Update();

        uint event_num = 0;
        if (event_num == 0)
        {
            event_num = _tgcpEvents.event_num;
        }
        else
        {
            event_num = _tgcpEvents.event_num < event_num ? _tgcpEvents.event_num : event_num;
        }
        if ((_tgcpEvents.events & 63u) == 0)
        {
            event_num = 0;
        }
    }

    protected override void _StartConnection(string url)
    {
        base._StartConnection(url);
    }

    /// <summary>
    /// Bypasses the send queue. It returns -1 when not connected or when serialization fails, and
    /// otherwise returns the TGCP Send result unchanged. Statistics are recorded before sending,
    /// whatever Send then returns.
    /// </summary>
    public override int SendMsg(SendInfo pkginfo)
    {
        if (_netState == NetState.Connected)
        {
            int bufferLen = 0;

            // bufferLen comes back as the serialized length and decides how many bytes of
            // _sendBuffer are sent.
            TdrError.ErrorType rt = TdrUtil.MsgToBuffer(pkginfo, _sendBuffer, ref bufferLen);
            if (rt != TdrError.ErrorType.TDR_NO_ERROR)
            {
                FFileLogger.LogError("TdrUnil Msg to Buffer failed: " + rt + " msg:" + pkginfo.msgID);
                OnException(700078, rt, NetExceptionLvl.Mid);
                return -1;
            }

            if (ENABLE_MSG_STATISTIC)
            {
                NetStatistic(bufferLen, GetMatchOprType(pkginfo.msgID, pkginfo.pkg), ref sendStatInfo, ref sendMsgDetail);
                TotalSendPkgHeadSize += TCGP_PKG_HEAD_SIZE;
            }

            int sendRet = _tgcpAPI.Send(_sendBuffer, bufferLen, 0);

            return sendRet;
        }


        return -1;
    }

    /// <summary>
    /// Handles at most one queued message per call. It returns 0 for an empty queue, -1 when
    /// serialization fails, and the TGCP error code for other send failures.
    /// </summary>
    protected override int SendAMsg()
    {
        if (_sendQueue.Count <= 0)
            return 0;

        // Peek rather than Dequeue, so the message leaves the queue only once its outcome is
        // known.
        SendInfo pkginfo = _sendQueue.Peek();
        int len = 0;

        TdrError.ErrorType rt = TdrUtil.MsgToBuffer(pkginfo, _sendBuffer, ref len);
        if (rt != TdrError.ErrorType.TDR_NO_ERROR)
        {
            FFileLogger.LogError("TdrUnil Msg to Buffer failed: " + rt + " msg:" + pkginfo.msgID);
            OnException(700078, rt, NetExceptionLvl.Mid);
            // A message that cannot be serialized is dropped, so it cannot block the messages
            // behind it.
            _sendQueue.Dequeue();
            return -1;
        }

        int sendRet = _tgcpAPI.Send(_sendBuffer, len, 0);
        if (sendRet == 0)
        {
            if (ENABLE_MSG_STATISTIC)
            {
                NetStatistic(len, GetMatchOprType(pkginfo.msgID, pkginfo.pkg), ref sendStatInfo, ref sendMsgDetail);
                TotalSendPkgHeadSize += TCGP_PKG_HEAD_SIZE;
            }

            _sendQueue.Dequeue();
        }
        else if (sendRet == -25)
        {
            // On -25 the message is counted as sent, as it is on success.
            if (ENABLE_MSG_STATISTIC)
            {
                NetStatistic(len, GetMatchOprType(pkginfo.msgID, pkginfo.pkg), ref sendStatInfo, ref sendMsgDetail);
                TotalSendPkgHeadSize += TCGP_PKG_HEAD_SIZE;
            }

            // The API buffer is flushed and the result reported as 0, so callers treat this case
            // like success; the message is removed either way.
            _tgcpAPI.Flush();
            sendRet = 0;
            _sendQueue.Dequeue();
        }
        else
        {
            // Any other result shows an error, and the message is dropped rather than retried.
            OnException(700080, (TGCP_ERROR)sendRet, NetExceptionLvl.Mid);
            _sendQueue.Dequeue();
            return sendRet;
        }

        return sendRet;
    }


    /// <summary>
    /// Reads at most MAX_RECV_PKG_PER_UPDATE packets per call. With 12 packets pending, ten are
    /// handled and 0 is returned, and the other two wait for the next call. Reading stops early at
    /// the first nonzero return or empty read, and that return value is passed back.
    /// </summary>
    protected override int RecvMsg()
    {
        if (_tgcpAPI == null)
        {
            FPVPFileLogger.LogError("_tgcpAPI is null!");
            return -1;
        }

        for (int i = 0; i < MAX_RECV_PKG_PER_UPDATE; i++)
        {
            // Checked again before each packet because message handling runs between iterations;
            // the warning names the last message ID handled.
            if (_tgcpAPI == null)
            {
                FDebug.LogWarning("_tgcpAPI is null! i = " + i + ", last msgId=" + recvInfo.msgID);
                return -1;
            }

            // 收包
            int len = _recvBuffer.Length;
            // len goes in as the buffer capacity and comes back as the received byte count.
            int ret = _tgcpAPI.Recv(_recvBuffer, ref len, 0);

            if (ret != 0 || len <= 0) // 只要收到非有效包，就停止收包
                return ret;

            // 解包
            recvInfo.msgBody = new protocol.CSMsgBody();
            recvInfo.len = len;

            // Fills msgID and the fresh body from the first len bytes. On failure the loop ends
            // with -1, and packets not yet read are left for a later call.
            TdrError.ErrorType rt = TdrUtil.BufferToMsg(
                ref recvInfo.msgID,
                ref recvInfo.msgBody,
                _recvBuffer,
                len
            );
            if (rt != TdrError.ErrorType.TDR_NO_ERROR)
            {
                FFileLogger.LogError("Unpack Msg fail: " + (protocol.MsgID)recvInfo.msgID + "  len:" + len + "  error:" + rt);
                OnException(700078, recvInfo.msgID, NetExceptionLvl.Mid);
                return -1;
            }

            // 处理
            OnRecvMsgWrap(recvInfo);

            // Only packets that unpacked successfully are counted, after their handler has run.
            if (ENABLE_MSG_STATISTIC)
            {
                NetStatistic(len, GetMatchOprType(recvInfo.msgID, recvInfo.msgBody), ref receiveStatInfo, ref receiveMsgDetail);
                TotalRecevePkgHeadIsze += TCGP_PKG_HEAD_SIZE;
            }
        }

        return 0;
    }

    protected override void OnRecvMsg(RecvInfo recvInfo)
    {
        FMatchMsgManager.Instance.HandleRawMsg(recvInfo.msgID, recvInfo.msgBody);
    }

    /// <summary>
    /// Builds the text from the pop-message table entry for excId followed by tdrRet, which may be
    /// a TDR error, a TGCP error or a message ID, then passes it on by level.
    /// </summary>
    private void OnException(int excId, object tdrRet, NetExceptionLvl lvl = NetExceptionLvl.Null)
    {
        string str = FTableMgr.Instance.GetPopMsgStr(excId) + tdrRet;
        OnException(str, lvl);
    }

    /// <summary>
    /// Low only logs a warning. Mid and High both show a popup, and Null or any other level is
    /// ignored.
    /// </summary>
    protected override void OnException(string exception, NetExceptionLvl lvl = NetExceptionLvl.Null)
    {
        switch (lvl)
        {
            case NetExceptionLvl.Low:
                FDebug.LogWarning("[PVP Net]: " + exception);
                break;
            case NetExceptionLvl.Mid:
                FPopMsgMgr.Instance.Show(exception);
                break;
            case NetExceptionLvl.High:
                FPopMsgMgr.Instance.Show(exception);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ignores non-positive sizes, then adds the header before counting. A 100-byte payload is
    /// counted as 126 bytes in the total and in its key's entry, and a new key starts with a count
    /// of 1.
    /// </summary>
    void NetStatistic(int bytes, ushort msgId, ref NetStatatitisData statInfo, ref Dictionary<ushort, NetStatatitisData> msgMapping)
    {
        if (bytes <= 0)
        {
            FDebug.LogError("invalid bytes!");
            return;
        }
        bytes += TCGP_PKG_HEAD_SIZE;

        if (statisticStartTime == 0)
        {
            // The window start is set only once and is not moved again until ResetStatInfo zeroes
            // it; every later call only advances the last time.
            statisticStartTime = (int)(GetTime() * 1000);
        }

        lastStatisticTime = (int)(GetTime() * 1000);

        statInfo.totalBytes += bytes;
        statInfo.totalCount++;

        if (msgMapping.ContainsKey(msgId))
        {
            msgMapping[msgId].totalBytes += bytes;
            msgMapping[msgId].totalCount++;
        }
        else
        {
            msgMapping.Add(msgId, new NetStatatitisData(msgId, bytes, 1));
        }
    }

    /// <summary>
    /// Logs the send section and then the receive section, each skipped when it has no bytes,
    /// followed by the head-size totals when they are above zero.
    /// </summary>
    public void PrintNetStatistic()
    {
        DoPrintStat("Send Msg Statatistic", ref sendStatInfo, ref sendMsgDetail);
        DoPrintStat("Receive Msg Statatistic", ref receiveStatInfo, ref receiveMsgDetail);

        if (TotalSendPkgHeadSize > 0)
        {
            FFileLogger.LogWarning("totalSendPkgHeadSize=" + TotalSendPkgHeadSize);
        }

        if (TotalRecevePkgHeadIsze > 0)
        {
            FFileLogger.LogWarning("totalReceivePkgHeadSize=" + TotalRecevePkgHeadIsze);
        }
    }

    /// <summary>
    /// Orders entries by descending totalBytes, so the largest consumers print first.
    /// </summary>
    private int CompareStatInfo(NetStatatitisData a, NetStatatitisData b)
    {
        if (a.totalBytes < b.totalBytes)
        {
            return 1;
        }
        else if (a.totalBytes > b.totalBytes)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Copies the per-key entries into a list, sorts it, and prints every entry that holds at least
    /// 5 percent of the section's bytes.
    /// </summary>
    private void DoPrintStat(string title, ref NetStatatitisData totalInfo, ref Dictionary<ushort, NetStatatitisData> msgMapping)
    {
        if (totalInfo.totalBytes == 0)
        {
            return;
        }

        FFileLogger.LogWarning("========" + title + " Start========");
        // The time window is shared by the send and receive sections, because both update the same
        // timestamps.
        FFileLogger.LogWarning("totalTime = " + (lastStatisticTime - statisticStartTime) / 1000.0f + " seconds;");

        FFileLogger.LogWarning("totalBytes=" + totalInfo.totalBytes + ", totalCount=" + totalInfo.totalCount + ";");

        List<NetStatatitisData> lstTmp = new List<NetStatatitisData>();

        foreach (KeyValuePair<ushort, NetStatatitisData> kvp in msgMapping)
        {
            lstTmp.Add(kvp.Value);
        }

        lstTmp.Sort(CompareStatInfo);

        int count = lstTmp.Count;
        for (int i = 0; i < count; i++)
        {
            NetStatatitisData data = lstTmp[i];

            // Uses integer percent. With a total of 1000, an entry of 49 bytes gives 4 and is
            // skipped, while 50 bytes gives 5 and is printed.
            if (data.totalBytes * 100 / totalInfo.totalBytes < 5)   // 省略掉5%以下不用打的msg
            {
                continue;
            }

            string msgTypeName = "";

            // Keys above 120, and the two heart-beat IDs, are printed as MsgID names; every other
            // key is printed as a MatchOpType name.
            if (data.msgId > 120 || data.msgId == (ushort)MsgID.MSGID_HEART_BEAT_REQ || data.msgId == (ushort)MsgID.MSGID_HEART_BEAT_RES)
            {
                msgTypeName = "MsgId=" + (MsgID)data.msgId;
            }
            else
            {
                msgTypeName = "MatchOpType=" + (MatchOpType)data.msgId;
            }

            FFileLogger.LogWarning(msgTypeName + ": totalBytes=" + data.totalBytes + ",totalCount=" + data.totalCount +
                ", percent=" + (data.totalBytes * 100 / totalInfo.totalBytes) + "%;");
        }

        FFileLogger.LogWarning("========" + title + " End==========");
    }

    /// <summary>
    /// For a body typed only as the TDR interface. A CSMsgBody goes to the other overload;
    /// otherwise the body is cast to the match request, response or notify type chosen by msgId.
    /// </summary>
    private ushort GetMatchOprType(ushort msgId, tsf4g_csharp_interface msgBody)
    {
        protocol.CSMsgBody pkg = msgBody as protocol.CSMsgBody;
        if (pkg != null)
        {
            return GetMatchOprType(msgId, pkg);
        }

        // CS_MATCH_REQ == msgID
        if (msgId == (ushort)MsgID.MSGID_CS_MATCH_REQ)
        {
            protocol.CSMatchReq matchReq = msgBody as protocol.CSMatchReq;
            return (ushort)matchReq.chOperation;
        }

        // CS_MATCH_RES == msgID
        if (msgId == (ushort)MsgID.MSGID_CS_MATCH_RES)
        {
            protocol.CSMatchRes matchRes = msgBody as protocol.CSMatchRes;
            return (ushort)matchRes.chOperation;
        }

        // CS_MATCH_NOTIFY
        if (msgId == (ushort)MsgID.MSGID_CS_MATCH_NOTIFY)
        {
            protocol.CSMatchNotify matchNtf = msgBody as protocol.CSMatchNotify;
            return (ushort)matchNtf.chOperation;
        }

        return msgId;
    }

    /// <summary>
    /// For the three match message IDs the key is the operation byte of the matching sub-message;
    /// any other ID, or a null body, keeps msgId.
    /// </summary>
    private ushort GetMatchOprType(ushort msgId, protocol.CSMsgBody pkg)
    {
        if (pkg == null)
        {
            return msgId;
        }

        // CS_MATCH_REQ == msgID
        if (msgId == (ushort)MsgID.MSGID_CS_MATCH_REQ)
        {
            protocol.CSMatchReq matchReq = pkg.stMatchReq;
            return (ushort)matchReq.chOperation;
        }

        // CS_MATCH_RES == msgID
        if (msgId == (ushort)MsgID.MSGID_CS_MATCH_RES)
        {
            protocol.CSMatchRes matchRes = pkg.stMatchRes;
            return (ushort)matchRes.chOperation;
        }

        // CS_MATCH_NOTIFY
        if (msgId == (ushort)MsgID.MSGID_CS_MATCH_NOTIFY)
        {
            protocol.CSMatchNotify matchNtf = pkg.stMatchNotify;
            return (ushort)matchNtf.chOperation;
        }

        return msgId;
    }

    /// <summary>
    /// Whole seconds between the first and last counted packet, rounded down by integer division.
    /// </summary>
    public int GetNetStatitsticTime()
    {
        return (lastStatisticTime - statisticStartTime) / 1000;
    }

    /// <summary>
    /// Environment.TickCount milliseconds converted to seconds; callers multiply by 1000 again to
    /// store integer milliseconds.
    /// </summary>
    float GetTime()
    {
        return Environment.TickCount / 1000.0f;
    }

    /// <summary>
    /// Clears every counter and both timestamps, so the next counted packet starts a new window.
    /// </summary>
    public void ResetStatInfo()
    {
        statisticStartTime = 0;
        lastStatisticTime = 0;

        sendStatInfo.totalBytes = 0;
        sendStatInfo.totalCount = 0;

        receiveStatInfo.totalBytes = 0;
        receiveStatInfo.totalCount = 0;

        sendMsgDetail.Clear();
        receiveMsgDetail.Clear();

        TotalSendPkgHeadSize = 0;
        TotalRecevePkgHeadIsze = 0;
    }

    /// <summary>
    /// Always true for this connection.
    /// </summary>
    public override bool IsPvpsvrConnection()
    {
        return true;
    }
}
