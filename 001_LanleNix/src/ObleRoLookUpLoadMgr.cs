/*
 * Batches onlook report entries and sends heartbeats while IsEnterLookMpde is set; Start clears
 * the flag, so it must be set elsewhere before Update does anything. The Add methods write each
 * entry into the next preallocated slot of one cached batch message, and
 * SendInGamesOnlookBatchTransitReport sends that message and rewinds its count. A flush happens at
 * 10 entries or when Update finds more than 200 ms since the last send. A heartbeat carrying the
 * server delay goes out after more than 2000 ms. All timing uses Environment.TickCount
 * milliseconds.
 */
using System;
using protocol;
using UnityEngine;

public class ObleRoLookUpLoadMgr : MonoBehaviour
{
    private const float SEND_INTERVAL = 200;
    private const float HEART_SENDINTERVAL = 2000;
    private uint lastSendTime = 0;
    public uint lasetAddHeartTime = 0;
    private CSInGamesOnlookBatchTransitReport batchOnLookReportCache = new CSInGamesOnlookBatchTransitReport();
    public bool IsEnterLookMpde = false;

    void Start( )
    {
        IsEnterLookMpde = false;
    }
    void Update( )
    {
        if ( false == IsEnterLookMpde )
        {
            return;
        }
        // A size-triggered flush also moves lastSendTime, so a flush at tick 1000 holds off the
        // timed flush until after tick 1200.
        if ( GetCurTime() > lastSendTime + SEND_INTERVAL )
        {
            lastSendTime = GetCurTime();
            SendInGamesOnlookBatchTransitReport();
        }

        if ( GetCurTime() > lasetAddHeartTime + HEART_SENDINTERVAL )
        {
            lasetAddHeartTime = GetCurTime();
	        // If the action sender is not an FMatchMsgSender, no heartbeat is sent, but the timer
	        // has already been reset, so the next attempt comes 2000 ms later.
	        FMatchMsgSender sender = FPlayerController.Instance.actionSender as FMatchMsgSender;
            if ( sender != null )
            {
                sender.SendOnLookHeartBeat( FMatchTimerMgr.Instance.GetNowServerDelay() );
            }
        }
    }
    public void AddCSInGameOnlookReq( ushort charactorId, CSInGameOnlookReq inGameOnLookReq )
    {
        // The count doubles as the write index; reaching 10 triggers a send that resets it to 0,
        // so indexes run from 0 to 9 between flushes.
        int pkgPos = batchOnLookReportCache.stInGameOnlookBatchData.iOnlookPkgCount;
        CSInGameOnlookBattleData battleData = batchOnLookReportCache.stInGameOnlookBatchData.astOnlookPkgList[pkgPos];
        battleData.chOperation = 1;
        battleData.dwCurrTime = GetCurTime();
        battleData.wCharactorId = charactorId;
        battleData.stInGameOnlookBattleMsg.stInGameOnlookReq = inGameOnLookReq;
        batchOnLookReportCache.stInGameOnlookBatchData.iOnlookPkgCount++;
        if ( batchOnLookReportCache.stInGameOnlookBatchData.iOnlookPkgCount >= 10 )
        {
            SendInGamesOnlookBatchTransitReport();
        }
    }

    public void AddCSInGameOnlookNotify( ushort charactorId, CSInGameOnlookNotify inGameOnLookNotify )
    {
        int pkgPos = batchOnLookReportCache.stInGameOnlookBatchData.iOnlookPkgCount;
        CSInGameOnlookBattleData battleData = batchOnLookReportCache.stInGameOnlookBatchData.astOnlookPkgList[pkgPos];
        // Notify entries are tagged with operation 3 and request entries with 1, in the same
        // shared list.
        battleData.chOperation = 3;
        battleData.dwCurrTime = GetCurTime();
        battleData.wCharactorId = charactorId;
        battleData.stInGameOnlookBattleMsg.stInGameOnlookNotify = inGameOnLookNotify;
        batchOnLookReportCache.stInGameOnlookBatchData.iOnlookPkgCount++;
        if ( batchOnLookReportCache.stInGameOnlookBatchData.iOnlookPkgCount >= 10 )
        {
            SendInGamesOnlookBatchTransitReport();
        }
    }


    public void SendInGamesOnlookBatchTransitReport()
    {
        // An empty batch sends nothing; on the timed path Update has already moved lastSendTime,
        // so the next check comes 200 ms later.
        if ( batchOnLookReportCache.stInGameOnlookBatchData.iOnlookPkgCount <= 0 )
        {
            return;
        }
        lastSendTime = GetCurTime();
        FDebug.Log( "SendInGamesOnlookBatchTransitReport, pkgCount=" + batchOnLookReportCache.stInGameOnlookBatchData.iOnlookPkgCount );
        FMatchMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ONLOOK_INGAME_BATCH_REPORT, batchOnLookReportCache );
        // Only the count is reset; the slot objects are reused, so the next Add overwrites slot 0
        // in place.
        batchOnLookReportCache.stInGameOnlookBatchData.iOnlookPkgCount = 0;
    }
    protected uint GetCurTime()
    {
        return (uint)System.Environment.TickCount;
    }
}


public class LookDataSwitchMgr
{
    /// <summary>
    /// Builds a notify holding exactly one shot in slot 0, copied from the request's single shot,
    /// plus the face and aim data.
    /// </summary>
    public static CSMatchShotDataNotify SwitchToCSMatchShotDataNotify( CSMatchOneSimpleShotDataReq stShotDataReq )
    {
		CSMatchShotDataNotify talkInfo = new CSMatchShotDataNotify();
		talkInfo.iShotCount = 1;
		talkInfo.astShotList [ 0 ].bMutiRaycastIndex = stShotDataReq.stSimpleShootData.bMutiRaycastIndex;
		talkInfo.astShotList [ 0 ].stHitPos = stShotDataReq.stSimpleShootData.stHitPos;
		talkInfo.astShotList [ 0 ].wCharacterId = stShotDataReq.stSimpleShootData.wCharacterId;
		talkInfo.astShotList [ 0 ].iFinalDamage = stShotDataReq.stSimpleShootData.iFinalDamage;
		talkInfo.stFaceDirection = stShotDataReq.stFaceDirection;
		talkInfo.stAimPosition = stShotDataReq.stAimPosition;
        return talkInfo;
    }
    public static CSMatchChangeHealthNotify SwitchToCSMatchChangeHealthNotify( CSMatchChangeHealthReq reqdata )
    {
        CSMatchChangeHealthNotify notifydata = new CSMatchChangeHealthNotify();
        notifydata.iDataCount = reqdata.iDataCount;
        // Copies exactly iDataCount entries field by field into the notify's preallocated list; a
        // count of 0 copies nothing.
        for ( int i = 0; i < notifydata.iDataCount; ++i )
        {
            notifydata.astDataList[i].chDmgType = reqdata.astDataList[i].chDmgType;
            notifydata.astDataList[i].wCharacterId = reqdata.astDataList[i].wCharacterId;
            notifydata.astDataList[i].chType = reqdata.astDataList[i].chType;
            notifydata.astDataList[i].iValue = reqdata.astDataList[i].iValue;
            notifydata.astDataList[i].stPosition = reqdata.astDataList[i].stPosition;
            notifydata.astDataList[i].dwCurrentHP = reqdata.astDataList[i].dwCurrentHP;
            notifydata.astDataList[i].wShieldValue = reqdata.astDataList[i].wShieldValue;
        }
        return notifydata;
    }

}
