/*
 * Caches the bounty solo bet config and per-bet detail sent by the server, sends this mode's
 * requests, and turns each response into cached state, UI state or a popup. InstanceInit must be
 * called to publish the singleton and register the six response handlers; OnDestroy clears the
 * singleton and unregisters them. Config and detail requests are skipped when the feature is
 * forbidden or locked, and also when the matching cache is already filled, so ClearAllData must
 * run to make them go out again. Handlers fire dispatcher events after updating the caches, and
 * GetBountyTimeState derives the day's phase from a config row's open windows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using protocol;

/// <summary>
/// Phase of a bet's daily schedule as reported by GetBountyTimeState.
/// </summary>
public enum BountyTimeState
{
    TimeBeforeMatchStart,  //当天比赛未开始
    TimeBeforeMatchDuanStart,  //当前比赛阶段未开始
    TimeInMatch,  //当前比赛阶段开始
}

public class FBountyMgr : MonoBehaviour
{
    private static FBountyMgr mInstance = null;

    /// <summary>
    /// 战场ID
    /// </summary>
    public int BattleID = 0;

    /// <summary>
    /// 是竞猜赏金模式
    /// </summary>
    public bool isBountyMode = false;

    /// <summary>
    /// 赏金讽刺赛获胜者
    /// </summary>
    public CSBetSoloSettlRsp bountyResult = null;

    /// <summary>
    /// 赏金赛测试返回
    /// </summary>
    public CSBetSoloTestInfoRsp bountyTestInfo = null;

    /// <summary>
    /// 是赏金赛的再来一局
    /// </summary>
    public bool IsReMatch = false;
    /// <summary>
    /// Set to true by FBountyItem before each match request; ClearAllData resets it to false.
    /// </summary>
    public bool needForceGetDetail = false;

    /// <summary>
    /// 赏金赛Id，用于再来一局
    /// </summary>
    public int reMatchBountyId = 0;

    /// <summary>
    /// 赏金赛配置列表
    /// </summary>
    public List<CSBetSoloCfgItem> bountyCfgList = new List<CSBetSoloCfgItem>();

    /// <summary>
    /// 赏金赛配置字典
    /// </summary>
    public Dictionary<int, CSBetSoloCfgItem> bountyCfgDic = new Dictionary<int, CSBetSoloCfgItem>();

    /// <summary>
    /// 赏金赛详细信息字典
    /// </summary>
    public Dictionary<int, CSBetSoloDetailItem> bountyDetailDic = new Dictionary<int, CSBetSoloDetailItem>();

    // <summary>
    /// instance
    /// </summary>
    public static FBountyMgr Instance
    {
        // Null until InstanceInit runs and null again after OnDestroy, so callers reaching it
        // before init or after destruction get null.
        get { return mInstance; }
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 注销前清除所有数据
    /// </summary>
    public void ClearAllData()
    {
        bountyTestInfo = null;
        IsReMatch = false;
        needForceGetDetail = false;
        reMatchBountyId = 0;
        BattleID = 0;
        // Emptying the config and detail caches makes the next HandleGetBountyCfgReq and
        // HandleGetBountyDetailReq send to the server instead of returning early on a filled
        // cache.
        bountyCfgDic.Clear();
        bountyCfgList.Clear();
        bountyDetailDic.Clear();
        bountyResult = null;
    }

    /// <summary>
    /// destroy
    /// </summary>
    void OnDestroy()
    {
        mInstance = null;

        // Handlers are removed with the same delegates used at registration, so the message lists
        // here and in RegisterMsgHandle must stay matched.
        UnRegisterMsgHandle();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InstanceInit()
    {
        // The instance is published here rather than in Awake, so Instance stays null until this
        // is called.
        mInstance = this;

        RegisterMsgHandle();
    }

    /// <summary>
    /// 注册消息处理函数
    /// </summary>
    void RegisterMsgHandle()
    {
        FNetMsgManager.Instance.RegisterMsgHandler(NetMessageDef.NM_BETSOLOCFG_RSP, HandleBountyCfgRsp);
        FNetMsgManager.Instance.RegisterMsgHandler(NetMessageDef.NM_BETSOLODETAIL_RSP, HandleBountyDetailRsp);
        FNetMsgManager.Instance.RegisterMsgHandler(NetMessageDef.NM_BETSOLOMATCH_RSP, HandleBountyMatchRsp);
        FNetMsgManager.Instance.RegisterMsgHandler(NetMessageDef.NM_CSBETSOLOCANCELMATCH_RSP, HandleBountyCancelMatchRsp);
        FNetMsgManager.Instance.RegisterMsgHandler(NetMessageDef.NM_BETSOLOSETTLE_RSP, HandleBountyResultRsp);
        FNetMsgManager.Instance.RegisterMsgHandler(NetMessageDef.NM_BETSOLOTESTINFO_RSP, HandleBountyTestRsp);
    }

    /// <summary>
    /// 注销消息处理函数
    /// </summary>
    void UnRegisterMsgHandle()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler(NetMessageDef.NM_BETSOLOCFG_RSP, HandleBountyCfgRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler(NetMessageDef.NM_BETSOLODETAIL_RSP, HandleBountyDetailRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler(NetMessageDef.NM_BETSOLOMATCH_RSP, HandleBountyMatchRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler(NetMessageDef.NM_CSBETSOLOCANCELMATCH_RSP, HandleBountyCancelMatchRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler(NetMessageDef.NM_BETSOLOSETTLE_RSP, HandleBountyResultRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler(NetMessageDef.NM_BETSOLOTESTINFO_RSP, HandleBountyTestRsp);
    }

    /// <summary>
    /// 请求赏金赛竞猜配置
    /// </summary>
    public void HandleGetBountyCfgReq()
    {
        // When the feature is forbidden or not yet unlocked, no request is sent and the cache is
        // left as it is.
        if (CheckBountyLock())
        {
            return;
        }
        // Config is fetched once; a filled cache is reused until ClearAllData empties it or a new
        // response replaces it.
        if (bountyCfgDic != null && bountyCfgDic.Count > 0)
        {
            FFileLogger.Log("FBountyMgr::HandleGetCompetionConfigInfoReq() already get");
            return;
        }

        CSBetSoloCfgReq reqPkg = new CSBetSoloCfgReq();
        FNetMsgManager.Instance.SendMsgToServer(protocol.NetMessageDef.NM_BETSOLOCFG_REQ, reqPkg, null,false);
        FFileLogger.Log("FBountyMgr::HandleGetCompetionConfigInfoReq()");
    }

    /// <summary>
    /// 请求赏金赛奖池信息
    /// </summary>
    public void HandleGetBountyDetailReq(bool isForce = false)
    {
        if (CheckBountyLock())
        {
            return;
        }
        // Without isForce, a non-empty detail cache short-circuits the request; passing true
        // resends whenever the feature is unlocked.
        if (bountyDetailDic != null && bountyDetailDic.Count > 0 && false == isForce)
        {
            FFileLogger.Log("FBountyMgr::HandleGetBountyDetailReq() already get");
            return;
        }

        CSBetSoloDetailReq reqPkg = new CSBetSoloDetailReq();
        // Of the requests sent here, only this one registers a timeout callback, and that callback
        // just logs an error on a real timeout.
        FNetMsgManager.Instance.SendMsgToServer(protocol.NetMessageDef.NM_BETSOLODETAIL_REQ, reqPkg, GetBountyDetailTimeoutHandle, false, false, true);
        FFileLogger.Log("FBountyMgr::HandleGetBountyDetailReq()");
    }

    /// <summary>
    /// 请求赏金赛奖池信息超时
    /// </summary>
    public void GetBountyDetailTimeoutHandle(FTimeOutType timeOutType, UInt16 msgID)
    {
        // Timeout types other than TimeOut are ignored.
        if (timeOutType == FTimeOutType.TimeOut)
        {
            FFileLogger.LogError("FBountyMgr::GetBountyDetailTimeoutHandle()");
        }
    }

    /// <summary>
    /// 请求赏金赛匹配
    /// </summary>
    /// <param name="bountyID"></param>
    public void HandleBountyMatchReq(int bountyID)
    {
        CSBetSoloMatchReq reqPkg = new CSBetSoloMatchReq();
        reqPkg.iBetId = bountyID;
        // A single play-list entry is sent, built from the main role's carried weapon info.
        reqPkg.iPlayNum = 1;
        reqPkg.astPlayList = new PlayListDetail[1];
        reqPkg.astPlayList[0] = StorageModule.Instance.GetPlayerWeaponTakenInfo(
            StorageModule.Instance.GetMainRoleGID());
        FNetMsgManager.Instance.SendMsgToServer(protocol.NetMessageDef.NM_BETSOLOMATCH_REQ, reqPkg, null, false);
        FFileLogger.Log("FBountyMgr::HandleBountyMatchReq()");
    }

    /// <summary>
    /// 请求取消赏金赛匹配
    /// </summary>
    public void HandleCancelBountyMatchReq()
    {
        CSBetSoloCancelMatchReq reqPkg = new CSBetSoloCancelMatchReq();
        FNetMsgManager.Instance.SendMsgToServer(protocol.NetMessageDef.NM_CSBETSOLOCANCELMATCH_REQ, reqPkg, null, false);
        FFileLogger.Log("FBountyMgr::HandleCancelBountyMatchReq()");
    }

    /// <summary>
    /// 请求赏金赛结算信息
    /// </summary>
    /// <param name="battleID"></param>
    public void HandleGetBountyResuleReq(int battleID)
    {
        CSBetSoloSettlReq reqPkg = new CSBetSoloSettlReq();
        reqPkg.iBattleId = battleID;
        FNetMsgManager.Instance.SendMsgToServer(protocol.NetMessageDef.NM_BETSOLOSETTLE_REQ, reqPkg, null, false);
        FFileLogger.Log("FBountyMgr::HandleGetBountyResultReq()");
    }

    /// <summary>
    /// 请求赏金赛测试信息
    /// </summary>
    public void HandleGetBountyTestReq()
    {
        CSBetSoloTestInfoReq reqPkg = new CSBetSoloTestInfoReq();
        FNetMsgManager.Instance.SendMsgToServer(protocol.NetMessageDef.NM_BETSOLOTESTINFO_REQ, reqPkg, null, false);
        FFileLogger.Log("FBountyMgr::HandleGetBountyTestReq()");
    }

    /// <summary>
    /// 处理赏金赛竞猜配置回包
    /// </summary>
    /// <param name="msgId"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    bool HandleBountyCfgRsp(ushort msgId, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FBountyMgr::HandleBountyCfgRsp()");

        // Like every handler below, this one ignores a mismatched id, logs and exits on a null
        // body, and exits on a nonzero iEno before touching any state, so a failed response keeps
        // the old cache.
        if (msgId != protocol.NetMessageDef.NM_BETSOLOCFG_RSP)
        {
            return false;
        }

        if (pkg == null || pkg.stBetSoloCfgRsp == null)
        {
            FFileLogger.LogError("FBountyMgr::HandleBountyCfgRsp() pkg.stBetSoloCfgRsp");
            return false;
        }
        CSBetSoloCfgRsp pkgMsg = pkg.stBetSoloCfgRsp;
        if (pkgMsg.iEno != 0)
        {
            FFileLogger.Log("FBountyMgr::HandleBountyCfgRsp() pkg.stBetSoloCfgRsp ieno：" + pkgMsg.iEno);
            return false;
        }

        // The cache is rebuilt from scratch: bountyCfgList keeps every row in server order,
        // duplicates included, while bountyCfgDic keeps the last row seen for each iBetId. An
        // empty astCfgList leaves both empty, and the next HandleGetBountyCfgReq then treats the
        // config as not yet fetched.
        bountyCfgList.Clear();
        bountyCfgDic.Clear();

        for (int index = 0; index < pkgMsg.astCfgList.Length; index++)
        {
            bountyCfgList.Add(pkgMsg.astCfgList[index]);
            if (bountyCfgDic.ContainsKey(pkgMsg.astCfgList[index].iBetId))
            {
                bountyCfgDic[pkgMsg.astCfgList[index].iBetId] = pkgMsg.astCfgList[index];
            }
            else
            {
                bountyCfgDic.Add(pkgMsg.astCfgList[index].iBetId, pkgMsg.astCfgList[index]);
            }
        }

        // Listeners are notified only after both collections are filled.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BOUNTY_CFG_LIST_UPDATE, null, null);

        return false;
    }

    /// <summary>
    /// 处理赏金赛奖池信息回包
    /// </summary>
    /// <param name="msgId"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    bool HandleBountyDetailRsp(ushort msgId, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FBountyMgr::HandleBountyDetailRsp()");

        if (msgId != protocol.NetMessageDef.NM_BETSOLODETAIL_RSP)
        {
            return false;
        }

        if (pkg == null || pkg.stBetSoloDetailRsp == null)
        {
            FFileLogger.LogError("FBountyMgr::HandleBountyDetailRsp() pkg.stBetSoloDetailRsp");
            return false;
        }
        CSBetSoloDetailRsp pkgMsg = pkg.stBetSoloDetailRsp;
        if (pkgMsg.iEno != 0)
        {
            FFileLogger.Log("FBountyMgr::HandleBountyDetailRsp() pkg.stBetSoloDetailRsp ieno：" + pkgMsg.iEno);
            return false;
        }

        // The detail cache is replaced wholesale, so bet ids missing from this response drop out;
        // a repeated iBetId keeps its last entry.
        bountyDetailDic.Clear();
        for (int index = 0; index < pkgMsg.astDetailList.Length; index++) 
        {
            if (bountyDetailDic.ContainsKey(pkgMsg.astDetailList[index].iBetId))
            {
                bountyDetailDic[pkgMsg.astDetailList[index].iBetId] = pkgMsg.astDetailList[index];
            }
            else
            {
                bountyDetailDic.Add(pkgMsg.astDetailList[index].iBetId, pkgMsg.astDetailList[index]);
            }
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BOUNTY_DETAIL_LIST_UPDATE, null, null);

        return false;
    }

    /// <summary>
    /// 处理请求赏金赛匹配回包
    /// </summary>
    /// <param name="msgId"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    bool HandleBountyMatchRsp(ushort msgId, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FBountyMgr::HandleBountyMatchRsp()");

        if (msgId != protocol.NetMessageDef.NM_BETSOLOMATCH_RSP)
        {
            return false;
        }

        if (pkg == null || pkg.stBetSoloMatchRsp == null)
        {
            FFileLogger.LogError("FBountyMgr::HandleBountyMatchRsp() pkg.stBetSoloMatchRsp");
            return false;
        }
        CSBetSoloMatchRsp pkgMsg = pkg.stBetSoloMatchRsp;

        // Any showing popups are cleared before the outcome is handled, whichever branch follows.
        FPopMsgMgr.Instance.ClearAll();

        // Success enters the matching state and opens the matching layer; BOUNTY_RET_MATCHING only
        // sets the matching state and does not open the layer again.
        if (pkgMsg.iEno == (int)BountyRetCode.BOUNTY_RET_SUCCEED)
        {
            FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING;
            FFrontEndHUD.Instance.PVPMatchingLayer.Show(MatchType.Bounty);
            return false;
        }
        else if (pkgMsg.iEno == (int)BountyRetCode.BOUNTY_RET_MATCHING)
        {
            FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING;
            return false;
        }
        else if(pkgMsg.iEno == (int)ECommErrCode.PVP_ERRORCODE_PUNSLIH)
        {
            //惩罚倒计时
            string mgsText = FTableMgr.Instance.GetPopMsgStr(pkgMsg.iEno);
            // The table text is a format string whose placeholder receives the remaining
            // punishment time from GetRemainTimeStr; for example, 150 seconds becomes 2 followed
            // by the minute text.
            mgsText = string.Format(mgsText, GetRemainTimeStr((uint)(pkgMsg.iLeftPunishTime)));
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, mgsText, 2f, 0f, 0f);
            return false;
        }

        // Any other code shows its table message as a tip and is logged as an error.
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(pkgMsg.iEno), 2f, 0f, 0f);
        FFileLogger.LogError("FBountyMgr::HandleBountyMatchRsp() failed, errorNumber=" + pkgMsg.iEno);
        return false;
    }

    /// <summary>
    /// 处理取消赏金赛匹配回包
    /// </summary>
    /// <param name="msgId"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    bool HandleBountyCancelMatchRsp(ushort msgId, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FBountyMgr::HandleBountyCancelMatchRsp()");

        if (msgId != protocol.NetMessageDef.NM_CSBETSOLOCANCELMATCH_RSP)
        {
            return false;
        }

        if (pkg == null || pkg.stBetSoloCancelMatchRsp == null)
        {
            FFileLogger.LogError("FBountyMgr::HandleBountyCancelMatchRsp() pkg.stBetSoloCancelMatchRsp");
            return false;
        }
        CSBetSoloCancelMatchRsp pkgMsg = pkg.stBetSoloCancelMatchRsp;
        // Success and failure end the same way, with JoinMatchFailHandler and a MATCH_GAVE_UP
        // event; a failure passes the error text and success passes an empty string.
        if (pkgMsg.iEno != 0)
        {
            FFileLogger.Log("FBountyMgr::HandleBountyCancelMatchRsp() pkg.stBetSoloCancelMatchRsp ieno：" + pkgMsg.iEno);
            FPVPManger.Instance.JoinMatchFailHandler(FTableMgr.Instance.GetPopMsgStr(pkgMsg.iEno));
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.MATCH_GAVE_UP, 0, 0);
            return false;
        }

        FPVPManger.Instance.JoinMatchFailHandler(string.Empty);
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.MATCH_GAVE_UP, 0, 0);

        return false;
    }

    /// <summary>
    /// 处理请求赏金赛结算回包
    /// </summary>
    /// <param name="msgId"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    bool HandleBountyResultRsp(ushort msgId, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FBountyMgr::HandleBountyResultRsp()");

        if (msgId != protocol.NetMessageDef.NM_BETSOLOSETTLE_RSP)
        {
            return false;
        }

        if (pkg == null || pkg.stBetSoloSettlRsp == null)
        {
            FFileLogger.LogError("FBountyMgr::HandleBountyResultRsp() pkg.stBetSoloSettlRsp");
            return false;
        }
        CSBetSoloSettlRsp pkgMsg = pkg.stBetSoloSettlRsp;
        if (pkgMsg.iEno != 0)
        {
            FFileLogger.Log("FBountyMgr::HandleBountyResultRsp() pkg.stBetSoloSettlRsp ieno：" + pkgMsg.iEno);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(pkgMsg.iEno), 2f, 0f, 0f);
            return false;
        }
        // The result is kept for later reads, and its detail item updates only that bet's entry in
        // bountyDetailDic, leaving the other entries intact, unlike HandleBountyDetailRsp, which
        // replaces the whole cache.
        bountyResult = pkgMsg;

        if (bountyDetailDic.ContainsKey(bountyResult.stDetailItem.iBetId))
        {
            bountyDetailDic[bountyResult.stDetailItem.iBetId] = bountyResult.stDetailItem;
        }
        else
        {
            bountyDetailDic.Add(bountyResult.stDetailItem.iBetId, bountyResult.stDetailItem);
        }

        // The detail update event is fired before the result event.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BOUNTY_DETAIL_LIST_UPDATE, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BOUNTY_RESULT_UPDATE, null, null);

        return false;
    }

    /// <summary>
    /// 处理赏金赛测试回包
    /// </summary>
    /// <param name="msgId"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    bool HandleBountyTestRsp(ushort msgId, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FBountyMgr::HandleBountyTestRsp()");

        if (msgId != protocol.NetMessageDef.NM_BETSOLOTESTINFO_RSP)
        {
            return false;
        }

        if (pkg == null || pkg.stBetSoloTestInfoRsp == null)
        {
            FFileLogger.LogError("FBountyMgr::HandleBountyTestRsp() pkg.stBetSoloTestInfoRsp");
            return false;
        }
        CSBetSoloTestInfoRsp pkgMsg = pkg.stBetSoloTestInfoRsp;
        if (pkgMsg.iEno != 0)
        {
            FFileLogger.Log("FBountyMgr::HandleBountyTestRsp() pkg.stBetSoloTestInfoRsp ieno：" + pkgMsg.iEno);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(pkgMsg.iEno), 2f, 0f, 0f);
            return false;
        }
        // The test info is stored only on success; a failure keeps the previous bountyTestInfo and
        // shows the error tip instead.
        bountyTestInfo = pkgMsg;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BOUNTY_TEST_UPDATE, null, null);

        return false;
    }

    /// <summary>
    /// 检查赏金赛相关功能是否禁用或未解锁 true：禁用 or 未解锁
    /// </summary>
    /// <returns></returns>
    public bool CheckBountyLock()
    {
        // Returns true if the SOLOBET function is either forbidden or still locked; both checks
        // must be false for the config and detail requests to go out.
        if (FGlobalMiscData.Instance.CheckFuncForbid((int)FuncUnlockThresId.SOLOBET ))
        {
            return true;
        }

        if (FGlobalMiscData.Instance.CheckFuncLock((int)FuncUnlockThresId.SOLOBET))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取当前赏金赛的开始时间
    /// </summary>
    /// <param name="bountyCfg"></param>
    /// <param name="curTimeState"></param>
    /// <param name="remainTime"></param>
    /// <param name="stateLabelStr"></param>
    /// <param name="stateValuelStr"></param>
    public void GetBountyTimeState(CSBetSoloCfgItem bountyCfg, ref BountyTimeState curTimeState, 
        ref uint remainTime, ref string stateLabelStr, ref string stateValuelStr)
    {
        // With no config or no open windows the method returns at once, and every ref argument
        // keeps the value the caller passed in.
        if (bountyCfg == null || bountyCfg.astStepOpen == null || 0 >= bountyCfg.astStepOpen.Length)
        {
            return;
        }

        uint serverNowTime = FGlobalPlayerData.Instance.NowServerTime;

        DateTime sepOrgin = new DateTime(1970, 1, 1, 0, 0, 0);
        // The epoch is converted to local time before the server's seconds are added, so
        // serverDateTime is a local clock reading of NowServerTime.
        sepOrgin = TimeZone.CurrentTimeZone.ToLocalTime(sepOrgin);

        DateTime serverDateTime = sepOrgin.AddSeconds(serverNowTime);

        // serverDate starts at midnight of that date, is converted to local time again, and is
        // then moved back eight hours; every window offset below is added to this base.
        DateTime serverDate = new DateTime(serverDateTime.Year, serverDateTime.Month, serverDateTime.Day, 0, 0, 0);
        serverDate = TimeZone.CurrentTimeZone.ToLocalTime(serverDate);
        serverDate = serverDate.AddHours(-8);

        // Base for the next day, used when every window of today has ended.
        DateTime serverDateTomorrow = serverDate.AddDays(1);

        // Windows are checked in array order, and the first one not yet over decides the state, so
        // the array is expected in ascending start order. Example: for windows 36000-43200 and
        // 72000-79200 seconds past the base, with now at base+50000, the first window is over and
        // the second has not begun, giving TimeBeforeMatchDuanStart with remainTime 22000.
        for (int index = 0; index < bountyCfg.astStepOpen.Length; index++)
        {
            DateTime dateTimeBegin = serverDate.AddSeconds(bountyCfg.astStepOpen[index].iDayBeginTime);
            DateTime dateTimeEnd = serverDate.AddSeconds(bountyCfg.astStepOpen[index].iDayEndTime);

            if (serverDateTime < dateTimeBegin)
            {//触发开始时间前
                curTimeState = BountyTimeState.TimeBeforeMatchDuanStart;
                stateLabelStr = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Bounty_Before_Match_Start);//距离今日次场开始的倒计时
                // The cast drops fractional seconds; on this branch stateValuelStr keeps the value
                // passed in.
                remainTime = (uint)(dateTimeBegin - serverDateTime).TotalSeconds;
                return;
            }
            else if (serverDateTime < dateTimeEnd)
            {//触发开始时间后 触发结束时间前
                // Inside a window, remainTime is left unchanged and stateValuelStr gets the window
                // as HH:mm-HH:mm, for example 10:00-12:00.
                curTimeState = BountyTimeState.TimeInMatch;
                stateLabelStr = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Bounty_Is_Startting);//今日次场时间

                stateValuelStr = string.Format("{0:D2}", dateTimeBegin.Hour) + ":"
                    + string.Format("{0:D2}", dateTimeBegin.Minute) + "-"
                    + string.Format("{0:D2}", dateTimeEnd.Hour) + ":"
                    + string.Format("{0:D2}", dateTimeEnd.Minute);
                return;
            }
        }

        //下次刷新时间
        stateLabelStr = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Bounty_Before_Match_Start);//距离今日次场开始的倒计时
        curTimeState = BountyTimeState.TimeBeforeMatchDuanStart;

        // The countdown targets the first window's start on the next day.
        DateTime dateTimeTomorrow = serverDateTomorrow.AddSeconds(bountyCfg.astStepOpen[0].iDayBeginTime);
        remainTime = (uint)(dateTimeTomorrow - serverDateTime).TotalSeconds;
    }

    /// <summary>
    /// 获取剩余时间字符串
    /// </summary>
    /// <param name="levelTime"></param>
    /// <returns></returns>
    private String GetRemainTimeStr(uint levelTime)
    {
        // Only one unit is shown and values are truncated: under 60 seconds shows seconds, under
        // 60 minutes shows minutes, and otherwise hours or days. For example, 3700 seconds gives
        // minute 61 and hour 1, shown as 1 hour, while 90000 seconds gives hour 25, shown as 1
        // day.
        uint minute = levelTime / 60;
        string retStr;
        if (minute == 0)
        {
            retStr = levelTime.ToString() + FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Second_Tips_ID);//秒
        }
        else if (minute < 60)
        {
            retStr = minute.ToString() + FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Min_Tips_ID);//分钟
        }
        else
        {
            uint hour = minute / 60;
            // Exactly 24 hours still takes the hour branch; days are used only from 25 hours up.
            if (hour > 24)
            {
                retStr = (hour / 24).ToString() + FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID2);//天
            }
            else
            {
                retStr = hour.ToString() + FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Hour_Tips_ID);//小时
            }
        }
        return retStr;
    }
}
