/*
 * Tracks the local player's PVP progression: a copy of the base data, today's counters, a win
 * ratio and a kill ratio. It also holds the per-match changes computed from each result. Init
 * seeds everything from a snapshot. PVPSvrPVPResultNotify, reached through HandleMatchNotify,
 * first compares the server's values with the stored base data to get deltas and queue rank-up
 * popups, then overwrites the base data and fires PVP_RESULT_NOTIFY. GetBattleRecord requests the
 * battle history; the reply lands in HandlPVPResultMsg, which replaces the record list and fires
 * an event. The daily-limit queries look up rank config by the stored ladder levels, so they
 * depend on baseData being current.
 */
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;
using UnityEngine;

public class FPVPResultManger : IEventListener
{
    /// <summary>
    /// These per-match deltas are written by PVPSvrPVPResultNotify and zeroed by Reset.
    /// </summary>
    public int militaryRankLevelChanged;
    public int militaryRankExpChanged;
    public int ladderLevelChanged;
    public int ladderExpChanged;
    public int moneyChange;
    public bool IsNowWin;
    public int nowmutiKillCount;
    /// <summary>
    /// Holds the server's experience factor, or 0 when both the VIP flag and the factor are
    /// non-positive.
    /// </summary>
    public int weixinAddCount;
    public int todayLadderExp = 0;
    public int todayFreeLadderExp = 0;
    public int todaymilitaryExp = 0;
    /// <summary>
    /// Despite the names, these two hold today's match counts, clamped to the daily full-reward
    /// limit by the setTodayMax setters.
    /// </summary>
    public int todayPvpMoney = 0;
    public int todayFreePvpMoney = 0;
    public int iHisPVPLadderLevel = 0;
    public int iHisFreePVPLadderLevel = 0;
    public int iHisMilitaryRankLevel = 0;
    /// <summary>
    /// winNumKd is wins over wins plus losses, or 1.0 with no losses; jishaKd is kills per death,
    /// or the raw kill count with no deaths.
    /// </summary>
    public float winNumKd;
    public float jishaKd;
    /// <summary>
    /// Cleared only by ResetGuildChange, not by Reset.
    /// </summary>
    public int guildactionChange = 0;
    public int guildMoneyChange = 0;

    public protocol.PvpBaseData BaseData
    {
        get { return baseData; }
    }

    public void ResetGuildChange()
    {
        guildactionChange = 0;
        guildMoneyChange = 0;
    }

    // Use this for initialization
    public FPVPResultManger()
    {
        AttachEvent();
        // The match notify is registered on FMatchMsgManager and the battle record on
        // FNetMsgManager; OnDestroy unregisters each from the same manager.
        FMatchMsgManager.Instance.RegisterMsgHandler(BattleMsgDefine.SCPVPMatchNotify, HandleMatchNotify);
        FNetMsgManager.Instance.RegisterMsgHandler(BattleMsgDefine.SCPvpBattleRecord, HandlPVPResultMsg);
    }

    bool IEventListener.OnFireEvent(uint key, object param1, object param2)
    {
        return false;
    }

    protected void OnDestroy()
    {
        DetachEvent();
        FMatchMsgManager.Instance.UnRegisterMsgHandler(BattleMsgDefine.SCPVPMatchNotify, HandleMatchNotify);
        FNetMsgManager.Instance.UnRegisterMsgHandler(BattleMsgDefine.SCPvpBattleRecord, HandlPVPResultMsg);
    }

    public virtual void AttachEvent()
    {
    }

    public virtual void DetachEvent()
    {
    }
    public int GetListenerPriority(uint eventKey)
    {
        return 0; // 0 mean normal priority 
    }

    public bool Init(protocol.PvpBaseData pvpBaseData, protocol.PvpStatisticData staticdata)
    {
        // baseData is filled before the setTodayMax calls below, because those look up the daily
        // limit by the ladder levels stored here.
        baseData.iEloValue = pvpBaseData.iEloValue;
        baseData.iMilitaryRankExp = pvpBaseData.iMilitaryRankExp;
        baseData.iMilitaryRankLevel = pvpBaseData.iMilitaryRankLevel;
        baseData.iPVPLadderExp = pvpBaseData.iPVPLadderExp;
        baseData.iPVPLadderLevel = pvpBaseData.iPVPLadderLevel;
        baseData.iPVPMoney = pvpBaseData.iPVPMoney;
        baseData.iPVPTotalFight = pvpBaseData.iPVPTotalFight;
        baseData.iPVPTotalWin = pvpBaseData.iPVPTotalWin;
        baseData.iTotalKillCount = pvpBaseData.iTotalKillCount;

        baseData.iFreeModeEloValue = pvpBaseData.iFreeModeEloValue;
        baseData.iPVPFreeMoveTotalWin = pvpBaseData.iPVPFreeMoveTotalWin;
        baseData.iPVPFreeMoveTotalFight = pvpBaseData.iPVPFreeMoveTotalFight;
        baseData.iFreeMoveLadderLevel = pvpBaseData.iFreeMoveLadderLevel;
        baseData.iFreeMoveLadderExp = pvpBaseData.iFreeMoveLadderExp;
        baseData.iPVPLansEloValue = pvpBaseData.iPVPLansEloValue;

        todayLadderExp = staticdata.stPvpStatisticOneDate.iTodayLadderRankExp;
        todayFreeLadderExp = staticdata.stPvpStatisticOneDate.iTodayFreeMoveLadderRankExp;
        todaymilitaryExp = staticdata.stPvpStatisticOneDate.iTodayMilitaryRankExp;
        setTodayMaxSuccessNums(staticdata.stPvpStatisticOneDate.stPvpWinData.iCount);
        setTodayMaxFreeSuccessNums(staticdata.stPvpStatisticOneDate.stFreeMoveWinData.iCount);

        // With no losses the ratio is fixed at 1.0; for example, 3 wins and 1 loss gives 3 / 4 =
        // 0.75, and the float cast keeps int division from truncating it to 0.
        if (staticdata.stLastRecordDetail.stPvpKDRecord.nTotalLoseCnt <= 0)
        {
            winNumKd = 1.0f;
        }
        else
        {
            winNumKd = staticdata.stLastRecordDetail.stPvpKDRecord.nTotalWinCnt / (float)(staticdata.stLastRecordDetail.stPvpKDRecord.nTotalLoseCnt + staticdata.stLastRecordDetail.stPvpKDRecord.nTotalWinCnt);
        }

        // For example, 10 kills and 4 deaths gives 2.5; with zero deaths the kill count itself is
        // used, so 10 kills gives 10.
        if (staticdata.stLastRecordDetail.stPvpKDRecord.nTotalKilledCnt <= 0)
        {
            jishaKd = staticdata.stLastRecordDetail.stPvpKDRecord.nTotalKillCnt;
        }
        else
        {
            jishaKd = staticdata.stLastRecordDetail.stPvpKDRecord.nTotalKillCnt / (float)(staticdata.stLastRecordDetail.stPvpKDRecord.nTotalKilledCnt);
        }
        return true;
    }

    public bool HandlPVPResultMsg(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        if (msgID == BattleMsgDefine.SCPvpBattleRecord)
        {
            protocol.CSGetPvPBattleRecordRsp rsp = pkg.stGetPvpBattleRecordRsp;
            // The old list is cleared and only the first iRecordCnt entries are copied; the event
            // fires after the list is rebuilt, so listeners read complete data.
            pvpBattleRecordList.Clear();
            for (int i = 0; i < rsp.iRecordCnt; ++i)
            {
                pvpBattleRecordList.Add(rsp.astRecordList[i]);
            }

            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GAME_EVENT_RECEIVE_PVP_BATTLE_RECORD, null, null);
        }
        // Returns false on every path.
        return false;
    }

    public bool HandleMatchNotify(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != BattleMsgDefine.SCPVPMatchNotify)
        {
            FDebug.LogError("invalid msgId=" + msgID);
            return false;
        }

        CSMatchNotify notify = pkg.stMatchNotify;
        bool bSolved = false;
        // Only the PVP result operation is processed; any other operation counts as handled and is
        // not logged.
        switch ((MatchOpType)notify.chOperation)
        {
            case MatchOpType.MOT_NOTIFY_PVP_RESULT:
                bSolved = PVPSvrPVPResultNotify(notify.stMatchDataNotify.stMatchPvpValueNotify);
                break;
            default:
                bSolved = true;
                break;
        }

        if (!bSolved)
        {
            FDebug.LogError("solve " + (MatchOpType)notify.chOperation + "failed!!");
        }

        return false;
    }

    public bool PVPSvrPVPResultNotify(CSMatchPvpValueNotify pvpResult)
    {
        FDebug.Log("received PVPSvrPVPResultNotify!");
        // Deltas are taken before baseData is overwritten at the end: a stored level 3 and a new
        // level 5 give +2. The ladder level delta comes from the server's increment instead.
        militaryRankLevelChanged = pvpResult.iCurMilitaryRankLevel - baseData.iMilitaryRankLevel;
        militaryRankExpChanged = pvpResult.iIncrMilitaryRankExp;
        // 等级发生变化即升级了
        if (baseData.iPVPLadderLevel < pvpResult.iCurLadderLevel)
        {
            FGameRoot.Instance.popUIMgr.PushUI(new FPopUIPvpRankUp(baseData.iPVPLadderLevel, pvpResult.iCurLadderLevel));
        }

        if (baseData.iMilitaryRankLevel < pvpResult.iCurMilitaryRankLevel)
        {
            FGameRoot.Instance.popUIMgr.PushUI(new FPopUIPvpmilitaryUp(baseData.iMilitaryRankLevel, pvpResult.iCurMilitaryRankLevel));
        }

        ladderExpChanged = pvpResult.iIncrLadderExp;
        ladderLevelChanged = pvpResult.iIncrLadderLevel;
        moneyChange = pvpResult.iIncrMoney;

        // record
        pvpValueDataList.Clear();
        // Each player's values are copied into a new object, so the list shares no objects with
        // the notify's array.
        for (var i = 0; i < pvpResult.iAllPlayerCount; ++i)
        {
            protocol.CSMatchPvpPublicValue pvpValueNew = new protocol.CSMatchPvpPublicValue();
            CopyPvpPublicValue(pvpValueNew, pvpResult.astAllPlayerPublicValue[i]);
            pvpValueDataList.Add(pvpValueNew);
        }

        if (pvpResult.stKDRatioRecord.nTotalLoseCnt <= 0)
        {
            winNumKd = 1.0f;
        }
        else
        {
            winNumKd = pvpResult.stKDRatioRecord.nTotalWinCnt / (float)(pvpResult.stKDRatioRecord.nTotalLoseCnt + pvpResult.stKDRatioRecord.nTotalWinCnt);
        }

        if (pvpResult.stKDRatioRecord.nTotalKilledCnt <= 0)
        {
            jishaKd = pvpResult.stKDRatioRecord.nTotalKillCnt;
        }
        else
        {
            jishaKd = pvpResult.stKDRatioRecord.nTotalKillCnt / (float)(pvpResult.stKDRatioRecord.nTotalKilledCnt);
        }

        // Overwritten only after the deltas and popups above have read the old values.
        baseData.iMilitaryRankExp = pvpResult.iCurMilitaryRankExp;
        baseData.iMilitaryRankLevel = pvpResult.iCurMilitaryRankLevel;
        baseData.iPVPLadderExp = pvpResult.iCurLadderExp;
        baseData.iPVPLadderLevel = pvpResult.iCurLadderLevel;
        baseData.iPVPMoney = pvpResult.iCurMoney;
        baseData.iEloValue = pvpResult.iCurEloValue;
        baseData.iPVPTotalWin = pvpResult.iCurWinCount;
        baseData.iTotalKillCount = pvpResult.iTotalKillCount;

        baseData.iFreeModeEloValue = pvpResult.iCurFreeMoveEloValue;
        baseData.iFreeMoveLadderLevel = pvpResult.iFreeMoveLadderLevel;
        baseData.iFreeMoveLadderExp = pvpResult.iFreeMoveLadderExp;

        nowmutiKillCount = pvpResult.iTotalMutiKillCount;
        todayLadderExp = pvpResult.iTodayLadderRankExp;
        todayFreeLadderExp = pvpResult.iTodayFreeMoveLadderRankExp;
        todaymilitaryExp = pvpResult.iTodayMilitaryRankExp;

        // isFreeMoveMode picks which counter gets the match count. Because this runs after
        // baseData is updated, the clamp uses the new ladder level's limit.
        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            setTodayMaxSuccessNums(pvpResult.iTodayPvpMoneyMatchCount);
        }
        else
        {
            setTodayMaxFreeSuccessNums(pvpResult.iTodayPvpMoneyMatchCount);
        }

        // 设置微信登录若子奖励
        if(pvpResult.bIsPlatVip <= 0 && pvpResult.bExpAddFacor <= 0)
        {
            weixinAddCount = 0;
        }
        else
        {
            weixinAddCount = pvpResult.bExpAddFacor;
        }

        // Fired synchronously after every field is updated, so listeners read the new values.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(PvpEventDefs.PVP_RESULT_NOTIFY, null, null);
        return true;
    }

    /// <summary>
    /// Clears only the per-match deltas and sets IsNowWin to true; baseData, the daily counters,
    /// the ratios and the player value list are kept.
    /// </summary>
    public void Reset()
    {
        militaryRankLevelChanged = 0;
        militaryRankExpChanged = 0;
        ladderLevelChanged = 0;
        ladderExpChanged = 0;
        moneyChange = 0;
        IsNowWin = true;
        nowmutiKillCount = 0;
        weixinAddCount = 0;
    }

    public protocol.CSMatchPvpPublicValue FindPvpValueData(UInt16 charactorId)
    {
        // charactorId is unsigned, so this rejects only 0. The search returns the first matching
        // entry, or null when none matches, including before any result has arrived.
        if (charactorId <= 0)
        {
            FDebug.LogError("FindPvpValueData invalid charactorId! charactorId=" + charactorId);
            return null;
        }

        for (var i = 0; i < pvpValueDataList.Count; ++i)
            if (pvpValueDataList[i].wCharaterId == charactorId)
                return pvpValueDataList[i];

        return null;
    }

    /// <summary>
    /// Copies only these four fields; any other field in dest keeps its value.
    /// </summary>
    public static void CopyPvpPublicValue(protocol.CSMatchPvpPublicValue dest, protocol.CSMatchPvpPublicValue src)
    {
        dest.iChangeLadderExp = src.iChangeLadderExp;
        dest.iCurLadderLevel = src.iCurLadderLevel;
        dest.iCurMilitaryRankLevel = src.iCurMilitaryRankLevel;
        dest.wCharaterId = src.wCharaterId;
    }

    public static string GetLadderString(int ladderLevel)
    {
        // Looks up the ladder-level table; for a missing level it logs and returns pop message 161
        // instead of a rank name.
        var pvpRankCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(ladderLevel);
        if (pvpRankCfg == null)
        {
            FFileLogger.Log("FPVPResultManager::GetLadderString() cfg is null, rankLvl:" + ladderLevel);
            return FTableMgr.Instance.GetPopMsgStr(161); ;
        }

        return FTableMgr.BytesToString(ref pvpRankCfg.szName);
    }

    public static string GetRankString(int rankLevel)
    {
        // Same as GetLadderString, but reads the military rank level table.
        var pvpRankCfg = FTableMgr.Instance.ResPvpRankLevelCfgTable.FindRecord(rankLevel);
        if (pvpRankCfg == null)
        {
            FFileLogger.Log("FPVPResultManager::GetRankString() cfg is null, rankLvl:" + rankLevel);
            return FTableMgr.Instance.GetPopMsgStr(161); ;
        }
        return FTableMgr.BytesToString(ref pvpRankCfg.szName);
    }

    public bool IsTodayLadderMax()
    {
        // A missing config row returns false, so an unknown level never reports the cap as
        // reached.
        var pvpRankCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(baseData.iPVPLadderLevel);
        if (pvpRankCfg == null)
            return false;
        return todayLadderExp >= pvpRankCfg.iLadderRankExpDailyLimit;
    }

    public bool IsTodayFreeMoveLadderMax()
    {
        var pvpRankCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(baseData.iFreeMoveLadderLevel);
        if (pvpRankCfg == null)
            return false;
        return todayFreeLadderExp >= pvpRankCfg.iLadderRankExpDailyLimit;
    }

    public bool IsTodayMilitaryMax()
    {
        // Takes the military exp limit from the row for the current ladder level.
        var pvpRankCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(baseData.iPVPLadderLevel);
        if (pvpRankCfg == null)
            return false;
        return todaymilitaryExp >= pvpRankCfg.iMilitaryRankExpDailyLimit;
    }

    public bool IsFreePvpMoneyFull()
    {
        // Because the setters clamp the counter to this limit, reaching it reads as full. With a
        // limit of 5, a count of 5 returns true; with a limit of 0, any count returns true.
        var pvpRankCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(baseData.iFreeMoveLadderLevel);
        if (pvpRankCfg == null)
        {
            FDebug.LogError("GetResPvpRankCfg Error In GetTodayMaxSuccessNums");
            return false;
        }
        return todayFreePvpMoney >= pvpRankCfg.iFullRewardMatchCountDailyLimit;
    }



    public bool IsPvpMoneyFull()
    {
        var pvpRankCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(baseData.iPVPLadderLevel);
        if (pvpRankCfg == null)
        {
            FDebug.LogError("GetResPvpRankCfg Error In GetTodayMaxSuccessNums");
            return false;
        }
        return todayPvpMoney >= pvpRankCfg.iFullRewardMatchCountDailyLimit;
    }

    public void setTodayMaxSuccessNums(int num)
    {
        // The value is stored first, then clamped only when the limit is positive: with a limit of
        // 5, 7 becomes 5; with a limit of 0, 7 stays 7. If the config is missing, the unclamped
        // value is kept and an error is logged.
        todayPvpMoney = num;
        var pvpRankCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(baseData.iPVPLadderLevel);
        if (pvpRankCfg == null)
        {
            FDebug.LogError("GetResPvpRankCfg Error In GetTodayMaxSuccessNums");
            return;
        }
        if (pvpRankCfg.iFullRewardMatchCountDailyLimit > 0 && todayPvpMoney > pvpRankCfg.iFullRewardMatchCountDailyLimit)
            todayPvpMoney = pvpRankCfg.iFullRewardMatchCountDailyLimit;

    }

    public void setTodayMaxFreeSuccessNums(int num)
    {
        // Same clamp as setTodayMaxSuccessNums, but uses the free-move ladder level.
        todayFreePvpMoney = num;
        var pvpRankCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(baseData.iFreeMoveLadderLevel);
        if (pvpRankCfg == null)
        {
            FDebug.LogError("GetResPvpRankCfg Error In GetTodayMaxSuccessNums");
            return;
        }

        if (pvpRankCfg.iFullRewardMatchCountDailyLimit > 0 && todayFreePvpMoney > pvpRankCfg.iFullRewardMatchCountDailyLimit)
            todayFreePvpMoney = pvpRankCfg.iFullRewardMatchCountDailyLimit;
    }

    public void GetBattleRecord()
    {
        // Sends an empty request; the reply is handled by HandlPVPResultMsg.
        protocol.CSGetPvPBattleRecordReq sendReq = new protocol.CSGetPvPBattleRecordReq();
        FNetMsgManager.Instance.SendMsgToServer(BattleMsgDefine.CSPvpBattleRecord, sendReq);
    }

    /// <summary>
    /// Replaced entry by entry on each battle record reply.
    /// </summary>
    public List<protocol.PvpSingleBattleInfo> pvpBattleRecordList = new List<protocol.PvpSingleBattleInfo>();
    private protocol.PvpBaseData baseData = new protocol.PvpBaseData();
    private List<protocol.CSMatchPvpPublicValue> pvpValueDataList = new List<protocol.CSMatchPvpPublicValue>();
}
