/*
 * Keeps the client-side state for the "lm" competition mode and talks to the server about it.
 * Every request is a CSLmOpReq sent under one message ID, and its chOp selects the operation. The
 * single handler registered for the response ID reads chOp back and hands each reply to a matching
 * handler. That handler stores the data in dictionaries keyed by lmID and fires a lobby event so
 * the UI can reload. Most requests and getters default to curSelectLmID, and a cached key usually
 * stops a request from being sent again. PlayerPrefs entries of the form "lmID:endTime" let a
 * later session re-request detail for a signed activity, and GetLmTimeState turns config and
 * server time into the current schedule phase.
 */
using UnityEngine;
using System;
using System.Text;
using protocol;
using System.Collections.Generic;
using tdrStruct;

/// <summary>
/// 大乱斗管理类，负责大乱斗数据相关
/// </summary>
public class FCompetitionMgr : MonoBehaviour
{
    /// <summary>A league settlement's grade result (protocol PromotReult_*).</summary>
    public enum PROMOTRESULT
    {
        Null = protocol.protocolMacros.PromotReult_Null,
        Success = protocol.protocolMacros.PromotReult_Succ,
        Failed = protocol.protocolMacros.PromotReult_Fail,
    }

    /// <summary>Which welfare activity asked for the player's arena info (2 to 4); 0 when none.</summary>
    public int NeedGoto;

    public const int Phone_Num_Length = 11;
    public const int Conmetition_Tips_Id = 745;
    public const int Time_Before_Sign_Start_Tips_Id = 700268;
    public const int Time_Before_Match_Start_Tips_Id = 700269;
    public const int Time_Before_Match_Duan_Start_Tips_Id = 700271;
    public const int Time_Befor_Award_Tips_Id = 700270;
    public const int Time_Before_Match_End_Tips_Id = 700273;
    public const int Time_Before_Match_Duan_End_Tips_Id = 700272;
    public const int Time_Match_End_Tips_Id = 700464;
    public const int Please_Input_PhoneNum_Tips_Id = 700274;
    public const int Please_Input_Right_PhoneNum_Tips_Id = 700275;
    public const int Please_Input_Code_Tips_Id = 700276;
    public const int Jin_Ji_Need_Win_Point = 100;
    /// <summary>
    /// Backed by competitionResult, which HandleLmResultRsp replaces on every successful settlement
    /// response. Whether it was null before that replacement decides whether the grade-up panel is
    /// pushed, so setting it to null from outside allows the panel to appear again.
    /// </summary>
    public LMResult CompetitionResult
    {
        get { return competitionResult; }
        set { competitionResult = value; }
    }
    /// <summary>
    /// Default key for requests and getters. Request methods that take lmID treat 0 as "use this
    /// value", and ClearAllData sets it to -1.
    /// </summary>
    public int CurSelectLmID
    {
        get { return curSelectLmID; }
        set { curSelectLmID = value; }
    }
    public ulong ClickMyRankItemId { get; set; }
    public ulong ClickAreaRankItemId { get; set; }
    #region 单例及基础方法
    /// <summary>
    /// Assigned only in InstanceInit and reset in OnDestroy. Instance creates nothing on its own,
    /// so it stays null until InstanceInit has run.
    /// </summary>
    private static FCompetitionMgr mInstance = null;
    public static FCompetitionMgr Instance
    {
        get
        {
            return mInstance;
        }
    }
    #endregion
    #region 静态大乱斗数据
    /// <summary>
    /// Filled by HandleLMConfigInfoRsp. Once a key is present, HandleGetCompetionConfigInfoReq
    /// never re-sends for that lmID, and SaveSignedLmID does nothing for an lmID missing here.
    /// </summary>
    public Dictionary<int, protocol.LmCommCfg> lmCfgDic = new System.Collections.Generic.Dictionary<int, protocol.LmCommCfg>();
    /// <summary>
    /// An entry can hold null: HandleLMDetailRsp stores null for an lmID the server reports as not
    /// signed. A present key therefore does not guarantee a usable detail.
    /// </summary>
    public Dictionary<int, protocol.LmDetail> lmDetailDic = new System.Collections.Generic.Dictionary<int, protocol.LmDetail>();
    public Dictionary<int, protocol.LmAwardCfg> lmAwardDic = new System.Collections.Generic.Dictionary<int, protocol.LmAwardCfg>();
    public Dictionary<int, protocol.CSLmTestResData> lmTestDataDic = new System.Collections.Generic.Dictionary<int, protocol.CSLmTestResData>();
    /// <summary>
    /// Last broadcast response per lmID. Together with curMarqueeSubID it acts as a read cursor for
    /// the marquee.
    /// </summary>
    public Dictionary<int, protocol.CSLmBroadcastRes> lmBroadcastDic = new System.Collections.Generic.Dictionary<int, protocol.CSLmBroadcastRes>();
    /// <summary>
    /// Index into astBroadcast of the currently selected lm. It is a single value for all lmIDs,
    /// reset to 0 on every marquee response and in ClearAllData, and advanced by
    /// GetNextLmBroadcast.
    /// </summary>
    private int curMarqueeSubID;
    /// <summary>
    /// Both rank dictionaries keep one list object per lmID. Responses clear and refill that list
    /// in place, so a list reference obtained earlier through a getter shows the new content.
    /// </summary>
    private Dictionary<int, List<protocol.CSLMRankTopItem>> myRankDic = new System.Collections.Generic.Dictionary<int, List<protocol.CSLMRankTopItem>>();
    private Dictionary<int, List<protocol.CSLMRankTopItem>> areaRankDic = new System.Collections.Generic.Dictionary<int, List<protocol.CSLMRankTopItem>>();
    /// <summary>
    /// Set to Signed on a successful detail response and to NotSign on ERR_LM_DETAIL_NOT_SIGN.
    /// CheckIsSign treats a missing key as not signed. ClearAllData leaves this dictionary
    /// untouched.
    /// </summary>
    private Dictionary<int, LmState> lmStateDic = new System.Collections.Generic.Dictionary<int, LmState>();
    /// <summary>
    /// Per-lmID rank summary. A detail response sets only grade; a self-rank response sets rank,
    /// grade, battle zone and win points.
    /// </summary>
    private Dictionary<int, CurRankInfo> curRankInfoDic = new System.Collections.Generic.Dictionary<int, CurRankInfo>();
    /// <summary>
    /// Replaced wholesale by a successful history response and read by GetHistoryRecordGrade.
    /// </summary>
    public protocol.CSLmHistoryRsp lmHistoryData = new protocol.CSLmHistoryRsp();
    private LMResult competitionResult;
    /// <summary>
    /// 当前选取的lm活动
    /// </summary>
    private int curSelectLmID;
    /// <summary>
    /// 判断是否是lm模式
    /// </summary>
    public bool isLMMode = false;
    public bool needForceGetDetail = false;
    public int BattleID;
    /// <summary>
    /// Set by HandleLmHistoryCfgRsp whether or not the response succeeded. GetHistoryRecordGrade
    /// returns 0 while this is false.
    /// </summary>
    [HideInInspector]
    public bool isGetLMHistoryData;
    #endregion
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Empties the cached server data so the next requests go back to the server, and selects no
    /// activity (-1). lmStateDic, lmHistoryData and competitionResult keep their values.
    /// </summary>
    public void ClearAllData()
    {
        this.lmCfgDic.Clear();
        this.lmDetailDic.Clear();
        this.lmAwardDic.Clear();
        this.myRankDic.Clear();
        this.areaRankDic.Clear();
        this.lmTestDataDic.Clear();
        this.lmBroadcastDic.Clear();
        this.curSelectLmID = -1;
        this.curMarqueeSubID = 0;
        this.curRankInfoDic.Clear();
        isGetLMHistoryData = false;
        this.needForceGetDetail = false;
        isLMMode = false;
    }

    /// <summary>
    /// Clears the singleton and unregisters the response handler, so a destroyed component no
    /// longer receives competition replies.
    /// </summary>
    void OnDestroy()
    {
        mInstance = null;
        UnRegisterMsgHandle();
    }
    #region 消息相关
    /// <summary>
    /// Must run before Instance is usable and before any competition response arrives, since it
    /// both publishes the instance and registers the handler.
    /// </summary>
    public void InstanceInit()
    {
        mInstance = this;
        RegisterMsgHandle();
    }

    private void RegisterMsgHandle()
    {
        // Every chOp answer comes back under this one message ID; HandleCompetitionRsp separates
        // them.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CS_MSG.CS_MSG_COMPETITION_OP_RSP, HandleCompetitionRsp);
    }

    private void UnRegisterMsgHandle()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CS_MSG.CS_MSG_COMPETITION_OP_RSP, HandleCompetitionRsp);
    }


    /// <summary>
    /// 请求大乱斗配置信息
    /// </summary>
    public void HandleGetCompetionConfigInfoReq(int lmID = 0)
    {
        // An lmID of 0 means "use curSelectLmID", so 0 itself can never be requested.
        if (lmID == 0)
        {
            lmID = curSelectLmID;
        }
        // The config is requested once per lmID; a cached entry returns early without any network
        // traffic.
        if (lmCfgDic != null && lmCfgDic.ContainsKey(lmID))
        {
            FFileLogger.Log("FCompetitionMgr::HandleGetCompetionConfigInfoReq() lmCfg is already Get, LmID:" + lmID);
            return;
        }
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_LMCONFIG;
        req.iLmId = lmID;
        // Passes GetLmCfgTimeoutHandle as the timeout callback; the trailing flags go straight to
        // FNetMsgManager.
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, GetLmCfgTimeoutHandle,false, false, true);
        FFileLogger.Log("FCompetitionMgr::HandleGetCompetionConfigInfoReq(), LmID:" + lmID);
    }
    /// <summary>
    /// Reacts only to FTimeOutType.TimeOut and just logs. Nothing is retried and no state changes,
    /// so the caller keeps waiting for an event that will not come.
    /// </summary>
    public void GetLmCfgTimeoutHandle(FTimeOutType timeOutType, ushort msgID)
    {
        if (timeOutType != FTimeOutType.TimeOut) return;
        FFileLogger.LogError("FCompetitionMgr::GetLmCfgTimeoutHandle() Get LM Cfg TimeOut");
    }
    /// <summary>
    /// 请求大乱斗配置信息
    /// </summary>
    public void HandleGetCompetionDetailInfoReq(bool isForceReq = false, int lmID = 0, bool forceNeedRsp = true)
    {
        // Same lmID defaulting as the config request.
        if (lmID == 0)
        {
            lmID = curSelectLmID;
        }
        // isForceReq skips the cache. Without it, even a null entry left by a not-signed reply
        // counts as cached and blocks the request.
        if (!isForceReq && lmDetailDic != null && lmDetailDic.ContainsKey(lmID))
        {
            FFileLogger.Log("FCompetitionMgr::HandleGetCompetionDetailInfoReq() lmDetail is already Get, LmID:" + lmID);
            return;
        }
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_LMDETAIL;
        req.iLmId = lmID;
        // forceNeedRsp picks between two send forms. When true, the request is sent with no
        // timeout callback and false as the last flag. When false, GetLmDetailTimeoutHandle is
        // attached and the last flag is true.
        if (forceNeedRsp)
        {
            FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, null, false, false, false);
        }
        else 
        {
            FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, GetLmDetailTimeoutHandle, false, false, true);
        }
        FFileLogger.Log("FCompetitionMgr::HandleGetCompetionDetailInfoReq(), LmID:" + lmID);
    }
    public void GetLmDetailTimeoutHandle(FTimeOutType timeOutType, ushort msgID)
    {
        if (timeOutType != FTimeOutType.TimeOut) return;
        FFileLogger.LogError("FCompetitionMgr::GetLmDetailTimeoutHandle() Get LM deitail TimeOut");
    }
    /// <summary>
    /// 请求大乱斗报名接口
    /// </summary>
    public void HandleApplyCompetitionReq(string phoneNum = null, string AuthCode = null)
    {
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_APPLY;
        // Always applies for the currently selected activity, with an empty LmOpReq body.
        req.iLmId = curSelectLmID;
        req.stLmOpReq = new LmOpReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, null, false, false, false);
        FFileLogger.Log("FCompetitionMgr::HandleApplyCompetitionReq() LMID:" + curSelectLmID);
    }
    /// <summary>
    /// 请求大乱斗匹配或取消接口
    /// </summary>
    public void HandleMatchCompetitionReq(bool isMatch)
    {
        CSLmOpReq req = new CSLmOpReq();
        // Match and cancel share one request shape; only chOp differs.
        req.chOp = (sbyte)(isMatch ? LmPlayType.LM_REQ_MATCH : LmPlayType.LM_REQ_CANCLE_MATCH);
        req.iLmId = curSelectLmID;
        req.stLmOpReq = new LmOpReq();
        req.stLmOpReq.stLmMatchReq = new CSLmMatchReq();
        // Sends exactly one play entry: the weapon loadout of the main role, looked up by its GID.
        req.stLmOpReq.stLmMatchReq.iPlayNum = 1;
        req.stLmOpReq.stLmMatchReq.astPlayList = new PlayListDetail[1];
        req.stLmOpReq.stLmMatchReq.astPlayList[0] = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, null, false, false, false);
        FFileLogger.Log("FCompetitionMgr::HandleMatchCompetitionReq() isMatch:" + isMatch + "LMID:" + curSelectLmID);
    }
    /// <summary>
    /// 获取自己当前大乱斗中战力排名情况
    /// </summary>
    public void HandleGetMyRanksReq(bool isForceReq = false)
    { 
        // The self-rank list is cached per curSelectLmID unless isForceReq is set.
        if(!isForceReq && myRankDic != null  && myRankDic.ContainsKey(curSelectLmID))
        {
            FFileLogger.Log("FCompetitionMgr::HandleGetMyRanksReq() myRank is already Get, LmID:" + curSelectLmID);
            return;
        } 
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_SL_RANK;
        req.iLmId = curSelectLmID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, null, false, false, false);
        FFileLogger.Log("FCompetitionMgr::HandleGetMyRanksReq() LmID:" + curSelectLmID);
    }
    /// <summary>
    /// 获取区域内战力排名情况 区域内战力排名为取自大乱斗服务器的战力排名局部数据
    /// </summary>
    public void HandleGetAreaRanksReq(bool isForceReq = false)
    {
        if (!isForceReq && areaRankDic != null && areaRankDic.ContainsKey(curSelectLmID))
        {
            FFileLogger.Log("FCompetitionMgr::HandleGetAreaRanksReq() areaRank is already Get, LmID:" + curSelectLmID);
            return;
        } 
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_AREA_RANK;
        req.iLmId = curSelectLmID;
        req.stLmOpReq = new LmOpReq();
        req.stLmOpReq.stLmAreaRankReq = new CSLmAreaRankReq();
        // Asks for a fixed window of 200 entries starting at index 0, not a paged range.
        req.stLmOpReq.stLmAreaRankReq.iStartIdx = 0;
        req.stLmOpReq.stLmAreaRankReq.iNum = 200;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, null, false, false, false);
        FFileLogger.Log("FCompetitionMgr::HandleGetAreaRanksReq() LmID:" + curSelectLmID);
    }
    /// <summary>
    /// 请求奖励列表
    /// </summary>
    public void HandleGetLmAwardReq(int lmID = 0)
    {
        if (lmID == 0)
        {
            lmID = curSelectLmID;
        }
        // The award config is fetched at most once per lmID.
        if (lmAwardDic != null && lmAwardDic.ContainsKey(lmID))
        {
            FFileLogger.Log("FCompetitionMgr::HandleGetLmAwardReq() lmAward is already Get, LmID:" + lmID);
            return;
        }
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_AWARD_CFG;
        req.iLmId = lmID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, GetLmResultTimeoutHandle, false, false, true);
        FFileLogger.Log("FCompetitionMgr::HandleGetLmAwardReq(), LmID:" + lmID);
    }
    public void GetLmResultTimeoutHandle(FTimeOutType timeOutType, ushort msgID)
    {
        if (timeOutType != FTimeOutType.TimeOut) return;
        FFileLogger.LogError("FCompetitionMgr::GetLmResultTimeoutHandle() Get LM Result TimeOut");
    }
    /// <summary>
    /// 请求内测资格接口
    /// </summary>
    public void HandleGetLmTestDataReq(int lmID = 0)
    {
        if (lmID == 0)
        {
            lmID = curSelectLmID;
        }
        // Test data is requested only when lmStateDic marks the lmID as Signed, so a successful
        // detail response has to arrive first. Otherwise the method returns silently.
        if (!CheckIsSign(lmID))
        {
            return;
        }
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_TEST;
        req.iLmId = lmID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, GetLmTestInfoTimeoutHandle, false, false, true);
        FFileLogger.Log("FCompetitionMgr::HandleGetLmTestDataReq(), LmID:" + lmID);
    }
    public void GetLmTestInfoTimeoutHandle(FTimeOutType timeOutType, ushort msgID)
    {
        if (timeOutType != FTimeOutType.TimeOut) return;
        FFileLogger.LogError("FCompetitionMgr::GetLmTestInfoTimeoutHandle() Get LM Test TimeOut");
    }
    /// <summary>
    /// 请求大乱斗滚动条信息接口
    /// </summary>
    public void HandleGetLmMarqueeReq(int lmID = 0)
    {
        if (lmID == 0)
        {
            lmID = curSelectLmID;
        }
        //如果已经获取过滚动条消息并且本地数据还没读完，不从服务器重新获取数据
        if(lmBroadcastDic != null && lmBroadcastDic.ContainsKey(lmID) && curMarqueeSubID < lmBroadcastDic[lmID].iNum)
        {
            return;
        }
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_BROADCAST;
        req.iLmId = lmID;
        req.stLmOpReq = new LmOpReq();
        req.stLmOpReq.stLmBroadcastReq = new CSLmBroadcastReq();
        //如果从来没有获取过滚动条消息，不发seq
        if (lmBroadcastDic == null || !lmBroadcastDic.ContainsKey(lmID))
        {
            req.stLmOpReq.stLmBroadcastReq.iLastMaxSeq = 0;
        }
        else
        {
            req.stLmOpReq.stLmBroadcastReq.iLastMaxSeq = lmBroadcastDic[lmID].iMaxSeq;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, null, false, false, false);
        FFileLogger.Log("FCompetitionMgr::HandleGetLmMarqueeReq(), LmID:" + lmID);
    }
    
    //设置或者取消设置荣耀等级的显示
    public void HandleSettingGradeShow(bool isShow)
    {
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_GRADE_SHOW;
        req.stLmOpReq = new LmOpReq();
        req.stLmOpReq.stLmSetShieldGrade = new CSLmSetShieldGrade();
        // The wire field is inverted relative to the parameter: showing the grade sends iIsShield
        // 0, hiding it sends 1.
        if (isShow)
        {
            req.stLmOpReq.stLmSetShieldGrade.iIsShield = 0;
        }
        else 
        {
            req.stLmOpReq.stLmSetShieldGrade.iIsShield = 1; ;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, null, false, false, false);
    }
    /// <summary>
    /// 具体某个大乱段的等级配置
    /// </summary>
    public void HandleLMGradeCfgReq()
    {
        // Carries no lmID. The reply fills lmHistoryData for all activities at once.
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_HISTORY_CFG;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, null, false, false, false);
    }

    /// <summary>
    /// 请求具体某场的结算数据
    /// </summary>
    public void HandleGetLMResultReq(int battleID, ulong roleId)
    {
        // Identifies the settlement by battle ID plus the role whose result is wanted.
        // HandleLmResultRsp only syncs local detail when that role is the local player.
        CSLmOpReq req = new CSLmOpReq();
        req.chOp = (sbyte)LmPlayType.LM_REQ_SETTL_RES;
        req.iLmId = curSelectLmID;
        req.stLmOpReq = new LmOpReq();
        req.stLmOpReq.stLmSettlReq = new CSLmSettlReq();
        req.stLmOpReq.stLmSettlReq.iBattleId = battleID;
        req.stLmOpReq.stLmSettlReq.ullObId = roleId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_MSG.CS_MSG_COMPETITION_OP_REQ, req, null, false, false, false);
        FFileLogger.Log("FCompetitionMgr::HandleGetLMResultReq() battleID:" + battleID + "roleId:" + roleId + "LMID:" + curSelectLmID);
    }
    #endregion
    #region 消息响应
    /// <summary>
    /// Rejects packets under another message ID or without stLmOpRsp, then dispatches on chOp. Each
    /// path returns false.
    /// </summary>
    private bool HandleCompetitionRsp(ushort msgId, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FCompetitionMgr::HandleCompetitionRsp()");
        if (msgId != (ushort)CS_MSG.CS_MSG_COMPETITION_OP_RSP)
        {
            return false;
        }
        if (pkg == null || pkg.stLmOpRsp == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleCompetitionRsp() pkg.stLmOpRsp");
            return false;
        }
        CSLmOpRsp rsp = pkg.stLmOpRsp;
        if (rsp.stLmOpRsp == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleCompetitionRsp() rsp.stLmOpRsp is null");
            return false;
        }
        FFileLogger.Log("FCompetitionMgr::HandleCompetitionRsp() rsp.chOp:" + rsp.chOp + "LMID:" + rsp.iLmId);
        // Each case passes only the sub-structure that belongs to its operation, plus iRetCode
        // and, where needed, iLmId. An unknown chOp is ignored.
        switch (rsp.chOp)
        {
            case (sbyte)LmPlayType.LM_REQ_LMCONFIG:
                HandleLMConfigInfoRsp(rsp.stLmOpRsp.stLmCommCfg, rsp.iRetCode,rsp.iLmId);
                break;
            case (sbyte)LmPlayType.LM_REQ_LMDETAIL:
                HandleLMDetailRsp(rsp.stLmOpRsp.stLmDetail, rsp.iRetCode, rsp.iLmId);
                break;
            case (sbyte)LmPlayType.LM_REQ_APPLY:
                HandleLMApplyRsp(rsp.iRetCode, rsp.iLmId);
                break;
            case (sbyte)LmPlayType.LM_REQ_MATCH:
                HandleLmMatchRsp(rsp.iRetCode, rsp.stLmOpRsp.stLmMatchResData);
                break;
            case (sbyte)LmPlayType.LM_REQ_CANCLE_MATCH:
                HandleLmCancelMatchRsp(rsp.iRetCode);
                break;
            case (sbyte)LmPlayType.LM_REQ_AREA_RANK: 
                HandleAreaRankRsp(rsp.stLmOpRsp.stLmAreaRankResData,rsp.iRetCode, rsp.iLmId);
                break;
            case (sbyte)LmPlayType.LM_REQ_SL_RANK:
                HandleSelfRankRsp(rsp.stLmOpRsp.stLmSelfRankResData,rsp.iRetCode, rsp.iLmId);
                break;
            case (sbyte)LmPlayType.LM_REQ_SETTL_RES:
                HandleLmResultRsp(rsp.stLmOpRsp.stLmSettlResData,rsp.iRetCode, rsp.iLmId);
                break;
            case (sbyte)LmPlayType.LM_REQ_AWARD_CFG:
                HandleLmAwardRsp(rsp.stLmOpRsp.stLmAwardCfg, rsp.iRetCode, rsp.iLmId);
                break;
            case (sbyte)LmPlayType.LM_REQ_TEST :
                HandleLmTestRsp(rsp.stLmOpRsp.stLmTestResData, rsp.iRetCode, rsp.iLmId);
                break;
            case (sbyte)LmPlayType.LM_REQ_BROADCAST :
                HandleLmMarqueeRsp(rsp.stLmOpRsp.stLmBroadcastRes, rsp.iRetCode, rsp.iLmId);
                break;
            case (sbyte)LmPlayType.LM_REQ_GRADE_SHOW:
                HandleLmGradeShowRsp(rsp.stLmOpRsp.stLmSetShieldGradeRsp, rsp.iRetCode);
                break;
            case (sbyte)LmPlayType.LM_REQ_HISTORY_CFG:
                HandleLmHistoryCfgRsp(rsp.stLmOpRsp.stLmHistoryRsp, rsp.iRetCode);
                break;
            default:
                break;
        }
        return false;
    }

    private void HandleLMConfigInfoRsp(LmCommCfg lmCfg, int errCode, int lmID)
    {
        //返回错误码
        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            FFileLogger.Log("FCompetitionMgr::HandleLMDetailRsp() return error,errorCode:" + errCode);
            return;
        }
        if (lmCfg == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleLMDetailRsp() lmDetail is null");
            return;
        }
        // The placeholder Add followed by assignment stores the received lmCfg under lmID,
        // replacing any earlier config.
        if (!lmCfgDic.ContainsKey(lmID))
        {
            lmCfgDic.Add(lmID, new protocol.LmCommCfg());
        }
        lmCfgDic[lmID] = lmCfg;
        // Fired synchronously after the store, so listeners can read the new config through
        // GetCurLmConfigInfo.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Lobby_LMConfig_Refresh, null, null);
    }

    private void HandleLMDetailRsp(LmDetail lmDetail,int errCode, int lmID)
    {
        // Any error clears the saved signed-lm key, so the main screen stops treating this
        // activity as signed.
        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            //主界面保存的已报名ID置空
            PlayerPrefs.SetString("LM_SIGNED_ID",string.Empty);
            //不在报名期，服务器返回未报名
            if (errCode == (int)ErrorCodes.ERR_LM_DETAIL_NOT_SIGN)
            {
                if (lmStateDic.ContainsKey(lmID))
                {
                    lmStateDic[lmID] = LmState.NotSign;
                }
                else
                {
                    lmStateDic.Add(lmID, LmState.NotSign);
                }
                if (lmDetailDic.ContainsKey(lmID))
                {
                    lmDetailDic[lmID] = null;
                }
                else
                {
                    lmDetailDic.Add(lmID, null);
                }
            }
            else if (errCode != (int)ErrorCodes.ERR_LM_DETAIL_BEFORE_SIGN)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(errCode), 2, 0, 0);
            }
            return;
        }
        // Only a successful detail reply marks the activity Signed; CheckIsSign and
        // HandleGetLmTestDataReq depend on that.
        if (lmStateDic.ContainsKey(lmID))
        {
            lmStateDic[lmID] = LmState.Signed;
        }
        else
        {
            lmStateDic.Add(lmID, LmState.Signed);
        }
        if (!lmDetailDic.ContainsKey(lmID))
        {
            lmDetailDic.Add(lmID, new protocol.LmDetail());
        }
        lmDetailDic[lmID] = lmDetail;
        // Persists "lmID:endTime" only if the config for lmID is already cached. A config that
        // arrives after the detail leaves the key unwritten.
        SaveSignedLmID(lmID);
        //保存等级
        if (curRankInfoDic == null)
        {
            curRankInfoDic = new Dictionary<int, CurRankInfo>();
        }
        // Keeps any rank, zone and win points already stored and updates only the grade. A new
        // entry is created as (rank 0, grade, zone 0, winPoint 0), using the same argument order
        // as the self-rank handler.
        if (curRankInfoDic.ContainsKey(lmID))
        {
            curRankInfoDic[lmID].grade = lmDetail.iGrade;
        }
        else
        {
            curRankInfoDic.Add(lmID, new CurRankInfo(0, lmDetail.iGrade, 0,0));
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Lobby_LMDetail_Refresh, null, null);
    }

    private void HandleLMApplyRsp(int errCode, int lmID)
    {
        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            // A rank mismatch needs the cached config to format the required military rank into
            // the message. Without that config the error is only logged and the player sees
            // nothing.
            if (errCode == (int)ErrorCodes.ERR_LM_APPLY_RANK_UN_FIT)
            {
                if (!lmCfgDic.ContainsKey(lmID))
                {
                    FFileLogger.LogError("FCompetitionMgr::HandleLMApplyRsp() lmCfgDic is null,lmID:" + lmID);
                    return;
                }
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Job_Is_Too_Low),
                    FPVPResultManger.GetRankString(lmCfgDic[lmID].iMilitaryRankLevel)), 2, 0, 0);
            }
            else
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(errCode), 2, 0, 0);
            }
            return;
        }
        else
        {
            // Saves the signed ID before the detail response confirms it. The follow-up request
            // passes lmID 0, so it fetches curSelectLmID, not necessarily the lmID in this reply.
            SaveSignedLmID(lmID);
            if (lmCfgDic.ContainsKey(lmID))
            {
                // The success tip shows the activity name decoded from the config's byte name.
                // Without the config the tip is skipped and only an error is logged.
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Apply_LM_Success_Tips_ID),
                    FTableMgr.BytesToString(ref lmCfgDic[lmID].szLmName)), 2, 0, 0);
            }
            else
            {
                FFileLogger.LogError("FCompetitionMgr::HandleLMApplyRsp() lmCfgDic is null,lmID:" + lmID);
            }
            HandleGetCompetionDetailInfoReq(true, 0, true);
        }
    }

    private void HandleSelfRankRsp(CSLmSelfRankResData selfRankData, int errCode, int lmID)
    {
        // Self-rank errors are only logged, while area-rank errors show a popup.
        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            FFileLogger.Log("FCompetitionMgr::HandleSelfRankRsp() return error,errorCode:" + errCode);
            return;
        }
        if (selfRankData == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleSelfRankRsp() selfRankData is null");
            return;
        }
        if (selfRankData.stLmRankData == null || selfRankData.stLmRankData.astRoleList == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleSelfRankRsp() astRoleList is null");
            return;
        }
        FFileLogger.Log("FCompetitionMgr::HandleSelfRankRsp() Num:" + selfRankData.stLmRankData.iNum);
        if (!myRankDic.ContainsKey(lmID))
        {
            myRankDic.Add(lmID, new List<CSLMRankTopItem>());
        }
        List<ulong> roleIDList = new List<ulong>();
        myRankDic[lmID].Clear();
        // Iterates over the array's Length; iNum is only logged.
        for (int i = 0; i < selfRankData.stLmRankData.astRoleList.Length; ++i)
        {
            roleIDList.Add(selfRankData.stLmRankData.astRoleList[i].ullRoleId);
            myRankDic[lmID].Add(selfRankData.stLmRankData.astRoleList[i]);
        }
        // Head-image URLs are requested in one batch for all listed roles, and only when the list
        // is not empty.
        if(roleIDList.Count > 0)
        {
            FGlobalPlayerData.Instance.HandleHeadImgUrlReq(roleIDList, null);
        }
        // Overwrites all four summary fields, including any grade set earlier by a detail
        // response.
        if (curRankInfoDic.ContainsKey(lmID))
        {
            curRankInfoDic[lmID].rank = selfRankData.iSelfPlace;
            curRankInfoDic[lmID].grade = selfRankData.iSelfGrade;
            curRankInfoDic[lmID].battleZone = selfRankData.iSelfBattleZone;
            curRankInfoDic[lmID].winPoint = selfRankData.iSelfWinScore;
        }
        else 
        {
            curRankInfoDic.Add(lmID, new CurRankInfo(selfRankData.iSelfPlace, selfRankData.iSelfGrade, selfRankData.iSelfBattleZone, selfRankData.iSelfWinScore));
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Lobby_RankStatistics_Refresh, null, null);
    }
    private void HandleAreaRankRsp(CSLmRankData areaRankData, int errCode, int lmID)
    {
        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(errCode), 2, 0, 0);
            return;
        }
        if (areaRankData == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleAreaRankRsp() areaRankData is null");
            return;
        }
        if (areaRankData.astRoleList == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleAreaRankRsp() astRoleList is null");
            return;
        }
        FFileLogger.Log("FCompetitionMgr::HandleAreaRankRsp() Num:" + areaRankData.iNum);
        if (!areaRankDic.ContainsKey(lmID))
        {
            areaRankDic.Add(lmID, new List<CSLMRankTopItem>());
        }
        List<ulong> roleIDList = new List<ulong>();
        // The list for lmID is cleared and refilled from astRoleList.Length, so a reply with an
        // empty array leaves an empty but present list that still counts as cached.
        areaRankDic[lmID].Clear();
        for (int i = 0; i < areaRankData.astRoleList.Length; ++i)
        {
            roleIDList.Add(areaRankData.astRoleList[i].ullRoleId);
            areaRankDic[lmID].Add(areaRankData.astRoleList[i]);
        }
        if (roleIDList.Count > 0)
        {
            FGlobalPlayerData.Instance.HandleHeadImgUrlReq(roleIDList, null);
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Lobby_LM_AreaRank_Refresh, null, null);
    }
    private void HandleLmResultRsp(CSLmSettlResData lmResultData, int errCode, int lmID)
    {
        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(errCode), 2, 0, 0);
            FFileLogger.Log("FCompetitionMgr::HandleLmResultRsp() errCode:" + errCode);
            return;
        }
        if (lmResultData == null || lmResultData.stTeamA == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleLmResultRsp() lmResultData or stTeamA is null");
            return;
        }
        // Read before the field is replaced. The grade-up panel is only pushed when no result was
        // held before this response.
        bool hasSetOriginLMResult = (competitionResult != null);
        competitionResult = new LMResult( lmResultData.stTeamA.iPlaceCount, lmResultData.stTeamA);
        // Grade popup and detail sync happen only when the settlement belongs to the local player;
        // results for other roles are stored and the event fires without them.
        if (competitionResult.lmResultData.ullID == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (competitionResult.lmResultData.iCurGrade > competitionResult.lmResultData.iPreGrade)
            {
                // Passed negated to the grade-up panel. Example: dingJiMatchNum 5 and iMatchTimes
                // 5 → true, so the panel gets false; with iMatchTimes 3 it gets true.
                bool hasDinJiMatchFinish = (competitionResult.dingJiMatchNum == competitionResult.lmResultData.iMatchTimes);
                //打开升级面板
                if (!hasSetOriginLMResult)
                {
                    FGameRoot.Instance.popUIMgr.PushUI(new FPopUILMGradeUp(competitionResult.lmResultData.iPreGrade, competitionResult.lmResultData.iCurGrade, !hasDinJiMatchFinish));
                }
            }
            //重置详情信息
            if (lmDetailDic != null && lmDetailDic.ContainsKey(lmID))
            {
                // Copies the promotion and match-count fields into the cached detail object in
                // place, so GetCurLmDetail reflects this battle without a new detail request.
                lmDetailDic[lmID].bIsPromoting = competitionResult.lmResultData.bIsPromoting;
                lmDetailDic[lmID].iPromoMatchResultNum = competitionResult.lmResultData.iPromoMatchResultNum;
                lmDetailDic[lmID].iTotalMatchCount = competitionResult.lmResultData.iTotalMatchCount;
                lmDetailDic[lmID].iWinMatchCount = competitionResult.lmResultData.iWinMatchCount;
                lmDetailDic[lmID].szPromoMatchResultList = competitionResult.lmResultData.szPromoMatchResultList;
            }
            else 
            {
                FFileLogger.LogError("FCompetitionMgr::HandleLmResultRsp() lmDetailDic is null or lmDetailDic don't contain key:" + lmID);
            }
        }
        FFileLogger.Log("FCompetitionMgr::HandleLmResultRsp() FireSynchorEvent Lobby_LM_Result_Refresh");
        // Fired for every successful settlement reply, whether or not the role is the local
        // player.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_LM_Result_Refresh, null, null);
    }
    private void HandleLmAwardRsp(LmAwardCfg lmAwardData, int errCode, int lmID)
    {
        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(errCode), 2, 0, 0);
            return;
        }
        if (lmAwardData == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleLmAwardRsp() lmAwardData or stTeamA is null");
            return;
        }
        // The award config replaces any earlier entry for lmID before the award event fires.
        if (lmAwardDic == null)
        {
            lmAwardDic = new Dictionary<int, LmAwardCfg>();
        }
        if (!lmAwardDic.ContainsKey(lmID))
        {
            lmAwardDic.Add(lmID, new LmAwardCfg());
        }
        lmAwardDic[lmID] = lmAwardData;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_LM_Award_Refresh, null, null);
    }
    private void HandleLmTestRsp(CSLmTestResData lmTestData, int errCode, int lmID)
    {
        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(errCode), 2, 0, 0);
            return;
        }
        if (lmTestData == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleLmTestRsp() lmAwardData or stTeamA is null");
            return;
        }
        // Same store-then-notify pattern as the award handler, keyed by the reply's lmID.
        if (lmTestDataDic == null)
        {
            lmTestDataDic = new Dictionary<int, CSLmTestResData>();
        }
        if (!lmTestDataDic.ContainsKey(lmID))
        {
            lmTestDataDic.Add(lmID, new CSLmTestResData());
        }
        lmTestDataDic[lmID] = lmTestData;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Lobby_LMTest_Refresh, null, null);
    }

    private void HandleLmMarqueeRsp(CSLmBroadcastRes lmBroadcastData, int errCode, int lmID)
    {
        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(errCode), 2, 0, 0);
            return;
        }
        // Stores the reply as received and rewinds the cursor to 0, so reading starts again at the
        // first broadcast of the new batch.
        if (!lmBroadcastDic.ContainsKey(lmID))
        {
            lmBroadcastDic.Add(lmID, new protocol.CSLmBroadcastRes());
        }
        lmBroadcastDic[lmID] = lmBroadcastData;
        curMarqueeSubID = 0;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Lobby_LM_Marquee_Refresh, null, null);
    }
    
    /// <summary>
    /// 设置大乱斗段位的显示rsp
    /// </summary>
    /// <param name="rsp"></param>
    /// <param name="errCode"></param>
    private void HandleLmGradeShowRsp(CSLmSetShieldGradeRsp rsp, int errCode) 
    {
        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(errCode), 2, 0, 0);
            return;
        }
        if (rsp == null)
        {
            return;
        }
        // Maps iIsShield 0 to true (grade shown) and any other value to false in FGlobalMiscData.
        FGlobalMiscData.Instance.isLmGradeShow = (rsp.iIsShield == 0)?true:false;
    }
    /// <summary>
    /// 配置
    /// </summary>
    /// <param name="rsp"></param>
    /// <param name="errCode"></param>
    private void HandleLmHistoryCfgRsp(CSLmHistoryRsp rsp, int errCode)
    {
        // Set before the error check, so even a failed reply counts as "fetched". The event below
        // fires on both paths, so listeners waiting for it are always notified.
        isGetLMHistoryData = true;

        if (errCode != (int)ErrorCodes.ERROR_SUCCESS)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(errCode), 2, 0, 0);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Lobby_LM_HistoryConfig, null, null);
            return;
        }
        // A null rsp on success is stored as is; GetHistoryRecordGrade then returns 0.
        lmHistoryData = rsp;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Lobby_LM_HistoryConfig, null, null);
    }

    /// <summary>
    /// Returns 0 for "no record": for a non-positive id, before the history reply, or with no
    /// matching entry.
    /// </summary>
    public int GetHistoryRecordGrade(int lmId)
    {
        // 返回0 表示没有记录
        if (lmId <= 0)
        {
            return 0;
        }
        
        if (!isGetLMHistoryData)
        {
            return 0;
        }

        if (null == lmHistoryData)
        {
            return 0;
        }
        
        if (lmHistoryData.iNum <= 0)
        {
            return 0;
        }

        if (null == lmHistoryData.astLmList)
        {
            return 0;
        }
        
        // Bounded by iNum but also guarded by the array length and null entries. Example: iNum 3
        // with a 2-element array → index 2 is skipped. The first entry with a matching iLmId wins.
        for (int i = 0; i < lmHistoryData.iNum; i++)
        {
            if (i >= lmHistoryData.astLmList.Length || null == lmHistoryData.astLmList[i])
            {
                continue;
            }
            if ( lmHistoryData.astLmList[i].iLmId == lmId)
            {
                return lmHistoryData.astLmList[i].iGrade;
            }
        }
        return 0;
    }

    private void HandleLmMatchRsp(int errCode, CSLmMatchResData matchResData)
    {
        // Any popup still open is cleared before the match result is shown.
        FPopMsgMgr.Instance.ClearAll();
        //匹配消息请求成功，进入匹配界面
        if (errCode == (int)ErrorCodes.ERROR_SUCCESS)
        {
            // Success switches the PVP state to matching and opens the matching layer for
            // MatchType.LM.
            FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING;//进入匹配状态
            //打开匹配中界面
            FFrontEndHUD.Instance.PVPMatchingLayer.Show(MatchType.LM);
        }
        //大乱斗惩罚状态中
        else if (errCode == (int)ErrorCodes.ERR_BATTLE_PUNISHMENT && matchResData != null)
        {
            // Formats table text 908 with the remaining punishment seconds rendered by
            // FLoginMgr.SecondsToDate.
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, String.Format(FTableMgr.Instance.GetPopMsgStr(908), 
                FLoginMgr.SecondsToDate(matchResData.wLeftPunishTime)), 2, 0, 0);
        }
        //大乱斗玩家已经在匹配中
        else if (errCode == (int)ErrorCodes.ERROR_OTHER_PLAYER_CANCELING)
        {
            //若当前正在匹配中，则不处理
            FPVPManger.Instance.PlayerState = EMatchPlayerState.MATCH_PLAYER_STATE_MATCHING;
            return;
        }
        //大乱斗配置中的武器已过期
        else if (errCode == (int)ErrorCodes.ERR_COMPETITION_SLOT_WEAPON_EXPIRED || errCode == (int)ErrorCodes.ERR_COMPETITION_SLOT_IS_EXPIRED)
        {
            // The lane-choose panel is hidden asynchronously, then an OK dialog runs
            // OnMainActorWeaponExpired when confirmed.
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.HIDE_PVP_LANE_CHOOSE_PANEL, 0, 0);
            string changeStr = FTableMgr.Instance.GetPopMsgStr(50030);
            changeStr = String.Format(changeStr, FTableMgr.Instance.GetPopMsgStr(114));
            FPopMsgMgr.Instance.Show(changeStr, POPMSG_TYPE.OK, string.Empty,
                      FUIActorUtil.Instance.OnMainActorWeaponExpired);
        }
        //大乱斗惩罚时间剩余X天XX:XX
        else if (errCode == (int)ErrorCodes.ERR_LM_BATTLE_PUNISHMENT && matchResData != null)
        {
            string punishTimeStr = FTableMgr.Instance.GetPopMsgStr(errCode);
            // The table text for this code gets the coarse remaining-time string from
            // GetRemainTimeStr.
            punishTimeStr = string.Format(punishTimeStr,
                GetRemainTimeStr(matchResData.wLeftPunishTime));
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, punishTimeStr, 2, 0, 0);
        }
        //匹配消息请求失败，可能因为各种原因
        else
        {
            // Any other failure hides the lane panel and lets JoinMatchFailHandler restore the
            // match button with the error text.
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.HIDE_PVP_LANE_CHOOSE_PANEL, 0, 0);
            //恢复匹配按钮 
            FPVPManger.Instance.JoinMatchFailHandler(FTableMgr.Instance.GetPopMsgStr(errCode));
            FPVPFileLogger.LogError("FCompetitionMgr::HandleLmMatchRsp() failed, errorNumber=" + errCode);
        }
    }
    /// <summary>
    /// 退出大乱斗模式请求回复
    /// </summary>
    /// <param name="errCode"></param>
    private void HandleLmCancelMatchRsp(int errCode)
    {
        FFileLogger.Log("FCompetitionMgr::HandleLmCancelMatchRsp()收到服务器离开游戏回复,errorNumber=" + errCode);
        // Both branches call JoinMatchFailHandler and fire LOBBY_MATCH_CANCEL_SUCC. They differ
        // only in the message: empty on success, the error code's text on failure.
        if (errCode == (int)ErrorCodes.ERROR_SUCCESS)
        {
            //取消匹配成功
            FPVPManger.Instance.JoinMatchFailHandler(string.Empty);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.LOBBY_MATCH_CANCEL_SUCC, 0, 0);
 
        }
        else
        {
            FPVPManger.Instance.JoinMatchFailHandler(FTableMgr.Instance.GetPopMsgStr(errCode));
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.LOBBY_MATCH_CANCEL_SUCC, 0, 0);
        }
    }
    #endregion
    #region 工具方法
    /// <summary>
    /// Returns the detail for curSelectLmID. The result can be null even with the key present,
    /// after a not-signed reply.
    /// </summary>
    public protocol.LmDetail GetCurLmDetail()
    {
        if (lmDetailDic == null)
        {
            FFileLogger.LogError("FCompetitionMgr::GetCurLmDetail() lmDetailDic is null");
            return null;
        }
        if (!lmDetailDic.ContainsKey(curSelectLmID))
        {
            FFileLogger.Log("FCompetitionMgr::GetCurLmDetail() lmDetailDic is not contain key:" + curSelectLmID);
            return null;
        }
        return lmDetailDic[curSelectLmID];
    }
    /// <summary>
    /// Returns the cached award config for curSelectLmID, or null if it has not been fetched.
    /// </summary>
    public protocol.LmAwardCfg GetCurLmAward()
    {
        if (lmAwardDic == null)
        {
            FFileLogger.LogError("FCompetitionMgr::GetCurLmAward() lmAwardDic is null");
            return null;
        }
        if (!lmAwardDic.ContainsKey(curSelectLmID))
        {
            FFileLogger.Log("FCompetitionMgr::GetCurLmAward() lmAwardDic is not contain key:" + curSelectLmID);
            return null;
        }
        return lmAwardDic[curSelectLmID];
    }
    /// <summary>
    /// 获取当前需要显示的某条公告，如果该条公告已经显示过或该id公告没有，返回null
    /// </summary>
    /// <returns></returns>
    public protocol.CSLmBroadcast GetCurLmBroadcast()
    {
        if (lmBroadcastDic == null)
        {
            FDebug.LogError("FCompetitionMgr::GetCurLmBroadcast() lmBroadcastDic is null");
            return null;
        }
        if (!lmBroadcastDic.ContainsKey(curSelectLmID))
        {
            FDebug.Log("FCompetitionMgr::GetCurLmBroadcast() lmBroadcastDic is not contain key:" + curSelectLmID);
            return null;
        }
        if (lmBroadcastDic[curSelectLmID].astBroadcast == null || curMarqueeSubID >= lmBroadcastDic[curSelectLmID].astBroadcast.Length)
        {
            return null;
        }
        return lmBroadcastDic[curSelectLmID].astBroadcast[curMarqueeSubID];
    }
    /// <summary>
    /// Advances before reading, so the first call after a response returns index 1. Example: three
    /// broadcasts, cursor 2 → cursor 3 → null. If iNum is also 3, the next HandleGetLmMarqueeReq
    /// fetches a new batch.
    /// </summary>
    public protocol.CSLmBroadcast GetNextLmBroadcast()
    {
        curMarqueeSubID++;
        return GetCurLmBroadcast();
    }
    /// <summary>
    /// 获取当前大乱斗排名信息
    /// </summary>
    /// <returns></returns>
    public CurRankInfo GetCurRankInfo()
    {
        if (curRankInfoDic == null)
        {
            return null;
        }
        if (!curRankInfoDic.ContainsKey(curSelectLmID))
        {
            FFileLogger.Log("FCompetitionMgr::GetCurRankInfo() curRankInfoDic is not contain key:" + curSelectLmID);
            //当自己大乱斗排名信息获取不到的时候，说明玩家没有报名
            return null;
        }
        return curRankInfoDic[curSelectLmID];
    }
    /// <summary>
    /// Reads the grade from curRankInfoDic for the given lmID. Returns 0 when no detail or
    /// self-rank reply has created an entry.
    /// </summary>
    public int GetCurGrade(int lmID)
    {
        if (lmDetailDic == null)
        {
            return 0;
        }
        if (!curRankInfoDic.ContainsKey(lmID))
        {
            return 0;
        }
        return curRankInfoDic[lmID].grade;
    }
    /// <summary>
    /// Returns the cached config for curSelectLmID, or null if it has not been fetched.
    /// </summary>
    public protocol.LmCommCfg GetCurLmConfigInfo()
    {
        if (lmCfgDic == null)
        {
            FFileLogger.LogError("FCompetitionMgr::GetCurLmConfigInfo() competitionCfgDic is null");
            return null;
        }
        if (!lmCfgDic.ContainsKey(curSelectLmID))
        {
            FFileLogger.Log("FCompetitionMgr::GetCurLmConfigInfo() competitionCfgDic is not contain key:" + curSelectLmID);
            return null;
        }
        return lmCfgDic[curSelectLmID];
    }
    /// <summary>
    /// 获取自己战力排名信息，返回null则表示可能没有报名或者还没获取到
    /// </summary>
    public List<protocol.CSLMRankTopItem> GetCurSelfRankList()
    {
        if (myRankDic == null)
        {
            FFileLogger.LogError("FCompetitionMgr::GetCurSelfRankList() myRankDic is null");
            return null;
        }
        if (!myRankDic.ContainsKey(curSelectLmID))
        {
            FFileLogger.Log("FCompetitionMgr::GetCurSelfRankList() myRankDic is not contain key:" + curSelectLmID);
            return null;
        }
        return myRankDic[curSelectLmID];
    }
    /// <summary>
    /// 获取区域排名信息，返回null则表示可能没有报名或者还没获取到
    /// </summary>
    public List<protocol.CSLMRankTopItem> GetCurAreaRankList()
    {
        if (areaRankDic == null)
        {
            FFileLogger.LogError("FCompetitionMgr::GetCurAreaRankList() areaRankDic is null");
            return null;
        }
        if (!areaRankDic.ContainsKey(curSelectLmID))
        {
            FFileLogger.Log("FCompetitionMgr::GetCurAreaRankList() areaRankDic is not contain key:" + curSelectLmID);
            return null;
        }
        return areaRankDic[curSelectLmID];
    }

    /// <summary>
    /// 用于判断某个大乱斗活动是否已经报名
    /// </summary>
    /// <param name="lmID"></param>
    /// <returns></returns>
    public bool CheckIsSign(int lmID)
    {
        if (lmStateDic != null && lmStateDic.ContainsKey(lmID))
        {
            return lmStateDic[lmID] == LmState.Signed;
        }
        return false;
    }
    /// <summary>
    /// Sets the ref outputs only on the path it returns from. With a null config or an empty step
    /// list it returns at once and leaves every output as the caller passed it. The label strings
    /// are only written in the today-in-step case.
    /// </summary>
    public void GetLmTimeState(LmCommCfg competitionCfg, ref LmTimeState curTimeState, ref uint remainTime, ref string matchTimeLabelStr, ref string matchTimeValueStr)
    {
        if (competitionCfg == null)
        {
            return;
        }
        //如果没有配置具体时间，则默认所有时间都未开启
        if (competitionCfg.astStepOpenTime == null || competitionCfg.astStepOpenTime.Length <= 0)
        {
            return;
        }
        // Raw server seconds. These are compared directly with dwApplyBeginTime and dwRewardTime,
        // and turned into a DateTime for all other comparisons.
        uint nowTime = FGlobalPlayerData.Instance.NowServerTime;
        //报名前
        if (!lmStateDic.ContainsKey(curSelectLmID) || lmStateDic[curSelectLmID] == LmState.NotSign)
        {
            if (nowTime < competitionCfg.dwApplyBeginTime)
            {
                curTimeState = LmTimeState.TimeBeforeSignStart;
                remainTime = competitionCfg.dwApplyBeginTime - nowTime;
                return;
            }
        }
        //已报名
        DateTime utcd = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        DateTime nowServerTime = utcd.AddSeconds(nowTime);
        // ToLocalTime treats the midnight built from the date as UTC and adds the machine's UTC
        // offset, then eight hours are subtracted. The result is that date's midnight only when
        // the offset is eight hours. Every per-day step time is added to this base.
        DateTime todayStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(nowServerTime.Year, nowServerTime.Month, nowServerTime.Day));
        todayStart = todayStart.AddHours(-8);
        DateTime tommorowStart = todayStart.AddDays(1);

        // The activity start on the same local clock. Its day gets the same midnight base as
        // todayStart.
        DateTime lmBeginTimeUtc = utcd.AddSeconds(competitionCfg.dwBeginTime);
        DateTime firstMatchStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(lmBeginTimeUtc.Year, lmBeginTimeUtc.Month, lmBeginTimeUtc.Day));
        firstMatchStart = firstMatchStart.AddHours(-8);
        bool hasFindFirstMatchStart = false;
        // Scans steps in array order on the start day. The first step starting at or after the
        // activity start gives the first match time. A step already under way gives the activity
        // start itself. Example: steps 10:00–12:00 and 19:00–21:00, start 11:00 → 11:00; start
        // 22:00 → nothing found.
        for(int i = 0;i < competitionCfg.astStepOpenTime.Length;++i)
        {
            //第一场满足时间段条件从配置中获取,当前时间结算的时间要小于配置的开始时间，这样才能说肯定没有开始。
            if (firstMatchStart.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayBeginTime) >= lmBeginTimeUtc)
            {
                firstMatchStart = firstMatchStart.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayBeginTime);
                hasFindFirstMatchStart = true;
                break;
            }
            //如果配置时间已经过去了则取下一个阶段，但是一阶段超过活动期时就取活动开始时间
            if (firstMatchStart.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayEndTime) >= lmBeginTimeUtc)
            {
                firstMatchStart = lmBeginTimeUtc;
                hasFindFirstMatchStart = true;
                break;
            }
        }
        // No step left on the start day, so the first match is the first step of the following
        // day. In the 22:00 example that is 10:00 the next day.
        if (!hasFindFirstMatchStart)
        {
            firstMatchStart = firstMatchStart.AddDays(1);
            firstMatchStart = firstMatchStart.AddSeconds(competitionCfg.astStepOpenTime[0].dwDayBeginTime);
        }
        // Before the first match the remaining time counts down to it.
        if (nowServerTime < firstMatchStart)
        {
            curTimeState = LmTimeState.TimeBeforeMatchStart;
            remainTime = (uint)(firstMatchStart - nowServerTime).TotalSeconds;
            return;
        }
        //匹配时间段结束后
        DateTime lmEndTimeUtc = utcd.AddSeconds(competitionCfg.dwEndTime);
        DateTime lastMatchEnd = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(lmEndTimeUtc.Year, lmEndTimeUtc.Month, lmEndTimeUtc.Day));
        lastMatchEnd = lastMatchEnd.AddHours(-8);
        bool hasFindLastMatchStart = false;
        for (int i = competitionCfg.astStepOpenTime.Length - 1; i >= 0; --i)
        {
            if (lastMatchEnd.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayEndTime) <= lmEndTimeUtc)
            {
                lastMatchEnd = lastMatchEnd.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayBeginTime);
                hasFindLastMatchStart = true;
                break;
            }
            if (lastMatchEnd.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayBeginTime) <= lmEndTimeUtc)
            {
                lastMatchEnd = lastMatchEnd.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayBeginTime);
                hasFindLastMatchStart = true;
                break;
            }
        }
        // No step begins before the end time on the end day, so the last step of the previous day
        // is used.
        if (!hasFindLastMatchStart)
        {
            lastMatchEnd = lastMatchEnd.AddDays(-1);
            lastMatchEnd = lastMatchEnd.AddSeconds(competitionCfg.astStepOpenTime[competitionCfg.astStepOpenTime.Length - 1].dwDayBeginTime);
        }
        // Finds when the final step really closes. A step that ends before the activity end gives
        // its end time. A step that is still open at the activity end is cut off at the activity
        // end. In the 20:00 example this gives 20:00; with an end of 23:00 it gives 21:00.
        DateTime lastMatchEndTimeUtc = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(lmEndTimeUtc.Year, lmEndTimeUtc.Month, lmEndTimeUtc.Day));
        lastMatchEndTimeUtc = lastMatchEndTimeUtc.AddHours(-8);
        bool hasFindLastMatchEnd = false;
        for (int i = competitionCfg.astStepOpenTime.Length - 1; i >= 0; --i)
        {
            if (lastMatchEndTimeUtc.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayEndTime) <= lmEndTimeUtc)
            {
                lastMatchEndTimeUtc = lastMatchEndTimeUtc.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayEndTime);
                hasFindLastMatchEnd = true;
                break;
            }
            //比较到day的开始时间
            if (lastMatchEndTimeUtc.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayBeginTime) <= lmEndTimeUtc)
            {
                //有可能最近一搏未打完，则结束时间应该取活动结束时间
                lastMatchEndTimeUtc = lmEndTimeUtc;
                hasFindLastMatchEnd = true;
                break;
            }
        }
        if (!hasFindLastMatchEnd)
        {
            lastMatchEndTimeUtc = lastMatchEndTimeUtc.AddDays(-1);
            lastMatchEndTimeUtc = lastMatchEndTimeUtc.AddSeconds(competitionCfg.astStepOpenTime[competitionCfg.astStepOpenTime.Length - 1].dwDayEndTime);
        }
        // Strictly inside the final step window → countdown to its close. A time exactly on either
        // boundary falls through to the later checks.
        if (nowServerTime > lastMatchEnd && nowServerTime < lastMatchEndTimeUtc)
        {
            curTimeState = LmTimeState.TimeBeforeMatchEnd;
            remainTime = (uint)(lastMatchEndTimeUtc - nowServerTime).TotalSeconds;
            return;
        }
        //最近一搏结束后
        if (nowServerTime > lastMatchEndTimeUtc)
        {
            if (nowTime < competitionCfg.dwRewardTime)
            {
                curTimeState = LmTimeState.TimeBeforeAward;
                remainTime = competitionCfg.dwRewardTime - nowTime;
            }
            else
            {
                curTimeState = LmTimeState.TimeMatchAlreadyEnd;
                remainTime = 0;
            }
            return;
        }
        //当前时间在某个阶段段
        DateTime startStep, endStep;
        int length = competitionCfg.astStepOpenTime.Length;
        // Checks today's steps in order and picks the first one not yet ended. Before its start
        // the countdown targets the start. Inside it, the countdown targets the end and the labels
        // are filled.
        for (int i = 0; i < length; ++i)
        {
            startStep = todayStart.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayBeginTime);
            endStep = todayStart.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayEndTime);
            if (nowServerTime < endStep)
            {
                if (nowServerTime < startStep)
                {
                    curTimeState = LmTimeState.TimeBeforeMatchDuanStart;
                    remainTime = (uint)(startStep - nowServerTime).TotalSeconds;
                }
                else
                {
                    curTimeState = LmTimeState.TimeBeforeMatchDuanEnd;
                    matchTimeLabelStr = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Today_Match_Duan_Tips_ID);
                    matchTimeLabelStr = matchTimeLabelStr + GetMatchIndex(length, i);
                    // Displays the step as zero-padded HH:mm-HH:mm. Example: step seconds
                    // 36000–43200 on the base → "10:00-12:00".
                    matchTimeValueStr = string.Format("{0:D2}", startStep.Hour) + ":" + string.Format("{0:D2}", startStep.Minute) + "-" + string.Format("{0:D2}", endStep.Hour) + ":" + string.Format("{0:D2}", endStep.Minute);
                    remainTime = (uint)(endStep - nowServerTime).TotalSeconds;
                }
                return;
            }
        }
        // Once today's steps are over, tomorrow's steps are checked the same way. The label
        // strings stay untouched on this path.
        for (int i = 0; i < length; ++i)
        {
            startStep = tommorowStart.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayBeginTime);
            endStep = tommorowStart.AddSeconds(competitionCfg.astStepOpenTime[i].dwDayEndTime);
            if (nowServerTime < endStep)
            {
                if (nowServerTime < startStep)
                {
                    curTimeState = LmTimeState.TimeBeforeMatchDuanStart;
                    remainTime = (uint)(startStep - nowServerTime).TotalSeconds;
                }
                else
                {
                    curTimeState = LmTimeState.TimeBeforeMatchDuanEnd;
                    remainTime = (uint)(endStep - nowServerTime).TotalSeconds;
                }
                return;
            }
        }
        // Reached only when no earlier branch returned. The state is still set from the reward
        // time before the log line.
        if (nowTime < competitionCfg.dwRewardTime)
        {
            curTimeState = LmTimeState.TimeBeforeAward;
            remainTime = competitionCfg.dwRewardTime - nowTime;
        }
        else
        {
            curTimeState = LmTimeState.TimeMatchAlreadyEnd;
            remainTime = 0;
        }
        FFileLogger.Log("FCompetitionMgr::GetLmTimeState() logic is error");
    }
    /// <summary>
    /// Suffix naming the step's position. It is empty for a single-step schedule or an index above
    /// 2. Example: length 3, sub 1 → the Two_Tips_ID text.
    /// </summary>
    private string GetMatchIndex(int length, int sub)
    {
        if (length <= 1)
        {
            return string.Empty;
        }
        switch (sub)
        {
            case 0:
                return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.One_Tips_ID);
            case 1:
                return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Two_Tips_ID);
            case 2:
                return FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Three_Tips_ID);
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// 用于主界面判断当前大乱斗是否已经报名,共用一个字段
    /// </summary>
    public void SaveSignedLmID(int lmID)
    {
        // Without the cached config there is no end time to store, so nothing is written.
        if (!lmCfgDic.ContainsKey(lmID))
        {
            return;
        }
        // A single slot: signing another activity overwrites it. Example: lmID 12 with dwEndTime
        // 90000 → "12:90000".
        PlayerPrefs.SetString("LM_SIGNED_ID", lmID + ":" + lmCfgDic[lmID].dwEndTime.ToString());
    }

    /// <summary>
    /// Reads the saved "lmID:endTime". A malformed, zero or expired entry clears the key. A valid
    /// one triggers a forced detail request with the timeout variant, and the same string is
    /// written back.
    /// </summary>
    public void GetSignedLmInfo()
    {
        string signedLmStr = PlayerPrefs.GetString("LM_SIGNED_ID");
        if (signedLmStr.Equals(string.Empty))
        {
            return;
        }
        FFileLogger.Log("FCompetitionMgr::GetSignedLmInfo() lmidStr:" + signedLmStr);
        uint nowTime = FGlobalPlayerData.Instance.NowServerTime;//服务器校正时间
        int lmID = 0;
        uint lmEndTime = 0;
        // Only the first two parts after the split are used; extra ':' parts are ignored.
        string[] signedCompetition = signedLmStr.Split(':');
        if (signedCompetition.Length < 2)
        {
            PlayerPrefs.SetString("LM_SIGNED_ID",string.Empty);
            return;
        }
        if (!ParseLMIdInfo(signedCompetition[0], signedCompetition[1], ref lmID, ref lmEndTime) || lmID == 0 ||lmEndTime ==0 )
        {
            PlayerPrefs.SetString("LM_SIGNED_ID", string.Empty);
            return;
        }
        if (nowTime > lmEndTime)
        {
            PlayerPrefs.SetString("LM_SIGNED_ID", string.Empty);
            return;
        }
        //获取detail数据
        HandleGetCompetionDetailInfoReq(true, lmID,false);
        PlayerPrefs.SetString("LM_SIGNED_ID", signedLmStr);
    }
    /// <summary>
    /// 用于主界面判断当前大乱斗是否已经报名,，改用分号分隔
    /// </summary>
    public void SaveSignedLmIDList(int lmID)
    {
        string signedLmStr = PlayerPrefs.GetString("LM_SIGNED_ID_List_Str");
        if (!signedLmStr.Equals(string.Empty))
        {
            string[] lmidArr = signedLmStr.Split(';');
            {
                string lmidStr;
                for (int i = 0; i < lmidArr.Length; ++i)
                {
                    lmidStr = lmidArr[i].Split(':')[0];
                    if (lmidStr.Equals(lmID.ToString()))
                    {
                        return;
                    }
                }
            }
        }
        // Indexes lmCfgDic directly, so the config for lmID has to be cached first. Trim removes
        // the leading ';' when the list was empty. Example: "" → "7:500", then "7:500;9:800".
        signedLmStr += ";" + lmID.ToString() + ":" + lmCfgDic[lmID].dwEndTime.ToString();
        signedLmStr = signedLmStr.Trim(';');
        PlayerPrefs.SetString("LM_SIGNED_ID_List_Str", signedLmStr);
    }

    /// <summary>
    /// Rebuilds the list with only the entries that parse, are non-zero and have not expired, and
    /// saves that cleaned list. For each kept entry it requests the config (skipped if cached) and
    /// a forced detail.
    /// </summary>
    public void GetSignedLmListInfo()
    {
        string signedLmStr = PlayerPrefs.GetString("LM_SIGNED_ID_List_Str");
        if (signedLmStr.Equals(string.Empty))
        {
            return;
        }
        FFileLogger.Log("FCompetitionMgr::GetSignedLmListInfo() lmidStr:" + signedLmStr);
        string validStr = string.Empty;
        uint nowTime = FGlobalPlayerData.Instance.NowServerTime;//服务器校正时间
        string[] lmidArr = signedLmStr.Split(';');
        int lmID = 0;
        uint lmEndTime = 0;
        {
            string[] signedLm;
            for (int i = 0; i < lmidArr.Length;++i )
            {
                signedLm = lmidArr[i].Split(':');
                if (signedLm.Length < 2)
                {
                    continue;
                }
                if (!ParseLMIdInfo(signedLm[0], signedLm[1], ref lmID, ref lmEndTime) || lmID == 0 || lmEndTime == 0)
                {
                    continue;
                }
                if (nowTime > lmEndTime)
                {
                    continue;
                }
                validStr += ";" + lmID + ":" + lmEndTime;
                HandleGetCompetionConfigInfoReq(lmID);
                HandleGetCompetionDetailInfoReq(true,lmID,false);
            }
        }
        validStr = validStr.Trim(';');
        PlayerPrefs.SetString("LM_SIGNED_ID_List_Str",validStr);
    }

    /// <summary>
    /// Returns false on the first failed parse. lmID may already be assigned when the end-time
    /// parse fails; callers discard it in that case. Example: "-1" as the end time fails
    /// uint.Parse.
    /// </summary>
    private bool ParseLMIdInfo(string idStr, string endTimeStr, ref int lmID, ref uint lmEndTime)
    {
        try
        {
            lmID = int.Parse(idStr);
        }
        catch (Exception e)
        {
            FFileLogger.LogWarning("FCompetitionMgr::ParseLMIdInfo() parse id error, idStr:" + idStr + ",e=" + e.ToString());
            return false;
        }
        try
        {
            lmEndTime = uint.Parse(endTimeStr);
        }
        catch (Exception e)
        {
            FFileLogger.LogWarning("FCompetitionMgr::ParseLMIdInfo() parse endTime error, endTime:" + endTimeStr + "e=" + e.ToString());
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns whichever key the dictionary enumerates first, or -1 when no config is cached.
    /// </summary>
    public int GetLMID()
    {
        if (lmCfgDic == null || lmCfgDic.Count < 1)
        {
            return -1;
        }

        foreach (int lmID in lmCfgDic.Keys)
        {
            return lmID;
        }
        return -1;
    }

    /// <summary>
    /// Returns cached test data for curSelectLmID, or null if none was fetched.
    /// </summary>
    public CSLmTestResData GetLmTestData()
    {
        if (lmTestDataDic == null)
        {
            FFileLogger.LogError("FCompetitionMgr::GetLmTestData() lmTestDataDic is null");
            return null;
        }
        if (!lmTestDataDic.ContainsKey(curSelectLmID))
        {
            FFileLogger.Log("FCompetitionMgr::GetLmTestData() lmTestDataDic is not contain key:" + curSelectLmID);
            return null;
        }
        return lmTestDataDic[curSelectLmID];
    }
    /// <summary>
    /// Joins the configured LMIconPath default value and the icon name with "/".
    /// </summary>
    public string DefaultIconPath(string iconName)
    {
        return FDefaultValues.Instance.GetString("LMIconPath") + "/" + iconName;
    }
    /// <summary>
    /// Looks the grade up in the level table and decodes its byte name. An unknown grade gives an
    /// empty string.
    /// </summary>
    public string GetGradeName(int grade)
    {
        ResLmLevelConfig resLmLevelConfig = FTableMgr.Instance.resLMLevelCfg.FindRecord(grade);
        if (resLmLevelConfig == null)
        {
            return string.Empty;
        }
        return FTableMgr.BytesToString(ref resLmLevelConfig.szName);
    }
    /// <summary>
    /// Unparsable text is swallowed and treated as grade 0, which returns empty. Example: "abc" →
    /// "", "3" → GetGradeName(3).
    /// </summary>
    public string GetGradeName(string gradeStr)
    {
        int grade = 0;
        try
        {
            grade = int.Parse(gradeStr);
        }
        catch { }
        if (grade == 0)
        {
            return string.Empty;
        }
        return GetGradeName(grade);
    }
    /// <summary>
    /// Name of the currently selected activity, or empty if its config is not cached.
    /// </summary>
    public string GetLMName()
    {
        LmCommCfg curLmCfg = GetCurLmConfigInfo();
        if (curLmCfg == null)
        {
            return string.Empty;
        }
        return FTableMgr.BytesToString(ref curLmCfg.szLmName);
    }
    /// <summary>
    /// Shows a single coarse unit, and integer division drops the remainder. Example: 45 → 45
    /// seconds; 125 → 2 minutes; 7200 → 2 hours; 86400 → 24 hours, because 24 is not &gt; 24; 90000
    /// → 25 hours → 1 day.
    /// </summary>
    private string GetRemainTimeStr(uint levelTime)
    {
        uint time_min = levelTime / 60;
        string remainTime;
        if (time_min == 0)
        {
            remainTime = levelTime.ToString() + FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Second_Tips_ID);
        }
        else if (time_min < 60)
        {
            remainTime = time_min.ToString() + FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Min_Tips_ID);
        }
        else
        {
            uint time_hour = time_min / 60;
            if (time_hour > 24)
            {
                remainTime = (time_hour / 24).ToString() + FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Day_Tips_ID2);
            }
            else
            {
                remainTime = time_hour.ToString() + FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Hour_Tips_ID);
            }
        }
        return remainTime;
    }
	#endregion
}
