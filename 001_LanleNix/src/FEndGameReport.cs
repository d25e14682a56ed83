/*
 * Collects packed battle messages into one fixed buffer and returns them as an LZMA-compressed
 * battle record. ResetGameReport starts a fresh record for each battle. PushToBattlePkg appends
 * each message while the upload flag is set. GetBattleRecord compresses what was gathered. All
 * calls share one lazily created instance, so Reset must run before a battle's pushes or earlier
 * events are kept.
 */
using System;

public class FEndGameReport
{
    private protocol.BattleRecord battleRecord = new protocol.BattleRecord();
    private int OriginEventLen;
    /// <summary>
    /// Raw event bytes, 0x64000 = 409,600 bytes; OriginEventLen marks how much is used.
    /// </summary>
    private byte[] OriginEventStream = new byte[0x64000L];

    private static FEndGameReport mInstance;

    public FEndGameReport() {
    }

    public static FEndGameReport Instance {
        get {
            if (FEndGameReport.mInstance == null)
            {
                FEndGameReport.mInstance = new FEndGameReport();
                // Init runs only once, on first access.
                FEndGameReport.mInstance.Init();
            }
            return FEndGameReport.mInstance;
        }
    }

    public void Init()
    {
        this.RegisterMsgHandlers();
    }

    private void RegisterMsgHandlers()
    {
    }

    public void ResetGameReport()
    {
        this.battleRecord = new protocol.BattleRecord();

        // The level ID comes from the challenge, new challenge mode or current sublevel; each
        // branch zeroes the count and length so new events overwrite from offset 0.
        if (FChallengeManager.IsChlging)
        {
            this.battleRecord.iLevel_id = FGlobalMiscData.ProgressInfo.CurLevelID;
            this.battleRecord.dwStart_time = FNetMsgManager.Instance.GetHeartBeatServerTime();
            this.battleRecord.ullRole_id = FGlobalPlayerData.Instance.PlayerGid;
            this.battleRecord.iEvent_cnt = 0;
            this.OriginEventLen = 0;
            return;
        }
        else if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            this.battleRecord.iLevel_id = FChallengeNewManager.Instance.GetCurLevelID();
            this.battleRecord.dwStart_time = FNetMsgManager.Instance.GetHeartBeatServerTime();
            this.battleRecord.ullRole_id = FGlobalPlayerData.Instance.PlayerGid;
            this.battleRecord.iEvent_cnt = 0;
            this.OriginEventLen = 0;
            return;
        }

        this.battleRecord.iLevel_id = FSectionMgr.Instance.GetCurSublevel();
        this.battleRecord.dwStart_time =  FNetMsgManager.Instance.GetHeartBeatServerTime();
        this.battleRecord.ullRole_id = FGlobalPlayerData.Instance.PlayerGid;
        this.battleRecord.iEvent_cnt = 0;
        this.OriginEventLen = 0;
    }

    public protocol.BattleRecord GetBattleRecord()
    {
        if (FGlobalMiscData.Instance.needAntiDataUpLoad)
        {
            // Only the first OriginEventLen bytes are compressed; iLen receives the compressed
            // size.
            SevenZip.Compression.LZMA.SevenZipHelper.Compress(this.OriginEventStream, this.OriginEventLen, ref this.battleRecord.szEvents_stream, out this.battleRecord.iLen);

            FFileLogger.Log("[GetBattleRecord] " + OriginEventLen + "    " + battleRecord.iLen);

            // A compressed size of 153,600 bytes or more sets iLen to 0, while iEvent_cnt is kept.
            if (this.battleRecord.iLen >= 150 * 1024)
            {
                this.battleRecord.iLen = 0;
            }
        }
        else
        {
            this.battleRecord.iEvent_cnt = 0;
            this.battleRecord.iLen = 0;
        }
        return this.battleRecord;
    }

    public void PushToBattlePkg(UInt16 msgID, protocol.tsf4g_csharp_interface pkg)
    {
        if (FGlobalMiscData.Instance.needAntiDataUpLoad)
        {
            int cutVersion = 0;
            // cutVersion receives the number of bytes packed into tempBuffer.
            pkg.pack(ref tempBuffer, tempBuffer.Length, ref cutVersion);
            // The test is strict: at length 409,500, a 100-byte message gives 409,600 and is
            // dropped with an error.
            if (this.OriginEventStream.Length > this.OriginEventLen + cutVersion)
            {
                Buffer.BlockCopy(tempBuffer, 0, this.OriginEventStream, this.OriginEventLen, cutVersion);
                this.OriginEventLen += cutVersion;
                this.battleRecord.iEvent_cnt++;
            }
            else
            {
                FDebug.LogError("Battle Record buffer overflow!");
            }
        }
    }
    private byte[] tempBuffer = new byte[1024];
}
