/*
 * Walks the player back into a team PVE match that is still running after a disconnect. A
 * game-server notify stores the room info and pops a reconnect prompt, or only sets
 * isWaitPopPveTeamReconnectUI when the prompt may not be shown yet. Accepting sends a reconnect
 * request to the game server, arms a RECONNECT_TIME_OUT timer, and connects and logs in to the PVP
 * server named in the room info; a successful login asks for relay data, and the relay response
 * restores map, difficulty, blessing and items before entering the scene. Declining asks for
 * confirmation, and each failure path disconnects and shows a retry prompt wired back to
 * ReConnectMultiPve. The public flags carry state between these callbacks; handlers are registered
 * in Start and removed in OnDestroy, and Instance stays null until InstanceInit runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using protocol;


public class FMultiPVEConnectMgr : MonoBehaviour {
    /// <summary>
    /// Popup text IDs passed to FTableMgr.GetPopMsgStr; the prompts shown with
    /// MULTI_PVE_RECONNECT_TIPS_ID and MULTI_PVE_RECONNECT_FAIL_TIPS_ID both call back into
    /// ReConnectMultiPve.
    /// </summary>
    public const int MULTI_PVE_RECONNECT_TIPS_ID = 700121;

    /// <summary>
    /// When false, a reconnect notify from the game server only stores the room info and sets
    /// isWaitPopPveTeamReconnectUI instead of showing the prompt.
    /// </summary>
    public bool FUNC_PVE_TEAM_RECONNECT_ENABLE = true;
    public const int MULTI_PVE_RECONNECT_FAIL_TIPS_ID = 700123;

    public const int CANCEL_MULTI_PVE_RECONNECT_TIPS_ID = 700133;

    public const int CANCEL_MULTI_PVE_RECONNECT_DOUBLE_CHECK_TIPS_ID = 700144;

    /// <summary>
    /// Seconds passed to Invoke before ReConnectMultiPveTimeOut fires.
    /// </summary>
    public const float RECONNECT_TIME_OUT = 10;
    
    /// <summary>
    /// True from the moment the prompt is shown until the match-end callback or a confirmed cancel.
    /// It blocks repeated prompts and gates login handling, the applying of relay data, and the
    /// timeout.
    /// </summary>
    public bool isPveTeamReconnectting = false;

    /// <summary>
    /// Set when a reconnect notify arrives but the prompt may not be shown yet; cleared once
    /// ShowMultiPveReconnectWins runs.
    /// </summary>
    public bool isWaitPopPveTeamReconnectUI = false;

    /// <summary>
    /// Must be true, together with FUNC_PVE_TEAM_RECONNECT_ENABLE, for the game-server notify to
    /// show the prompt straight away.
    /// </summary>
    public bool handlePopUIEnd = false;

    /// <summary>
    /// Tracks whether one of this class's prompts is on screen: it is set just before each Show and
    /// cleared when that prompt's callback runs.
    /// </summary>
    public bool isPopUIShowing = false;

    /// <summary>
    /// Lets ReConnectMultiPve act on only one answer per prompt; it is cleared before each prompt
    /// that calls back into it is shown again.
    /// </summary>
    public bool isConnectSelected = false;

    #region public params
    /// <summary>
    /// Filled from the relay response in HandleReConnectMultiPveRspByPvpSvr.
    /// </summary>
    public int reconnectMapID { get; set; }
    public int reconnectSubLevel { get; set; }
    public int reconnectGameCountDown { get; set; }
    public TeamCoverInfo[] reconnectTeamerCoverInfoList { get; set; }
    #endregion

    #region 1v1 login

    
    /// <summary>
    /// Room taken from the game server's reconnect notify. ReconnectPvpServer reads the PVP URL and
    /// room id from it, and HandleGetMultiPveMapDataReq reads the room id without a null check, so
    /// it must be set first.
    /// </summary>
    private MatchRoomInfo roomInfo = null;

    /// <summary>
    /// Login result stored by OnMSDKLoginSuccess before the connection starts; SendLoginPVPReq
    /// reads its tokens.
    /// </summary>
    private LoginRetInfo msdkLoginRet = null;

    #endregion

    #region Singleton
    /// <summary>
    /// Set only by InstanceInit, not in Start.
    /// </summary>
    private static FMultiPVEConnectMgr mInstance;
    public static FMultiPVEConnectMgr Instance { get { return mInstance; } }
    #endregion
    // Use this for initialization
    void Start () {
        // Paired with the unregistration in OnDestroy so that no handler outlives this component.
        RegisterMsgHandle();
	}

    void OnDestroy() 
    {
        UnRegisterMsgHandle();
    }

    public void InstanceInit()
    {
        mInstance = this;
    }

    /// <summary>
    /// 注册消息接收通道
    /// </summary>
    private void RegisterMsgHandle()
    {
        // MsgID_RECONNECT is handled on two connections: the game-server connection delivers the
        // room info and the match connection delivers relay data, and each handler acts only on
        // its own operation type.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgID_RECONNECT, HandleReConnectMultiPveRspByGameSvr);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgID_MATCH_NOTIFY, DispatchMatchNotify);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgID_RECONNECT, HandleReConnectMultiPveRspByPvpSvr);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgID_RECONNECT_RSP, HandlePvpSvrRsp);
    }

    /// <summary>
    /// 卸载消息接受通道
    /// </summary>
    private void UnRegisterMsgHandle()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgID_RECONNECT, HandleReConnectMultiPveRspByGameSvr);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgID_MATCH_NOTIFY, DispatchMatchNotify);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgID_RECONNECT, HandleReConnectMultiPveRspByPvpSvr);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgID_RECONNECT_RSP, HandlePvpSvrRsp);
    }

    /// <summary>
    ///  获取重连消息默认构建协议体
    /// </summary>
    /// <param name="oprType">0:断线重连     2:重新进入多人挑战     3:获取多人挑战地图数据     6:清除断线重连状态</param>
    /// <returns>CSReconnectReq</returns>
    protected CSReconnectReq GetCSReconnectReq(ReconnectOpType oprType)
    {
        // chOperation is stored first because construct is given that value; callers then fill
        // only the member that matches the operation.
        CSReconnectReq csReconnectReq = new CSReconnectReq();
        csReconnectReq.chOperation = (sbyte)oprType;
        csReconnectReq.stReconnectDataReq.construct(csReconnectReq.chOperation);
        return csReconnectReq;
    }

    /// <summary>
    ///  重新进入多人挑战 （收到Room服务器后，给GameSvr发送此消息）     
    /// </summary>
    /// <param name="opeType">是否完全退出当前多人挑战 0：退出，1：不退出</param> 
    public void HandleReConnectMultiPveReq(sbyte opeType)
    {
        // Goes to the game server through FNetMsgManager; ReConnectMultiPve sends 1 on accept, and
        // CancelReconnectEnsure sends 0 on a confirmed cancel.
        CSReconnectReq csReconnectReq = GetCSReconnectReq(ReconnectOpType.ReconnectOpType_MatchReconnect);
        csReconnectReq.stReconnectDataReq.stMatchReconnectReq.chOperate = opeType;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgID_RECONNECT_REQ, csReconnectReq);
        FFileLogger.Log("FMultiPVEConnectMgr::HandleReConnectMultiPveReq() opeType:" + opeType);
    }

    /// <summary>
    ///  获取多人挑战地图数据 （收到Pvp服务器后，给PvpSvr发送此消息）     
    /// </summary>
    public void HandleGetMultiPveMapDataReq()
    {
        // Sent on the match connection after a successful PVP login; the reply comes back as
        // MsgID_RECONNECT and is handled by HandleReConnectMultiPveRspByPvpSvr.
        CSReconnectReq csReconnectReq = GetCSReconnectReq(ReconnectOpType.ReconnectOpType_MultiPveRelay);
        csReconnectReq.stReconnectDataReq.stMultiPveRelayReq.ullRoomID = roomInfo.ullRoomId;
        FMatchMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgID_RECONNECT_REQ, csReconnectReq);
    }

    private bool DispatchMatchNotify(ushort msgID, ref CSMsgBody pkg)
    {
        MsgID msgType = (MsgID)msgID;
        switch (msgType)
        {
            case MsgID.MsgID_MATCH_NOTIFY:
                CSMatchNotify csMatchNotify = pkg.stMatchNotify;
                if (null == csMatchNotify)
                {
                    FDebug.LogError(pkg + " is not an valid CSMatchReq");
                    return false;
                }
                // Only VoipOneGameActive is acted on, and only when no character id is known yet
                // (0) or the id matches. Every path returns false.
                MatchOpType opType = (MatchOpType)csMatchNotify.chOperation;
                switch (opType)
                {
                    case MatchOpType.MatchOpType_VoipOneGameActive:
                        if (FPVPManger.Instance.CharactorId == 0 || FPVPManger.Instance.CharactorId == csMatchNotify.stMatchDataNotify.stVoipOneGameActiveNotify.wCharacterId)
                        {
                            MultiTalkMgr.SingleGameUseMultiTalk = csMatchNotify.stMatchDataNotify.stVoipOneGameActiveNotify.chIsActive == 1;
                            FFileLogger.Log("FMultiPVEConnectMgr::DispatchMatchNotify MatchOpType.MatchOpType_VoipOneGameActive chIsActive:" + csMatchNotify.stMatchDataNotify.stVoipOneGameActiveNotify.chIsActive);
                        }
                        break;
                }
                break;
        }
        return false;
    }

    // GameSvr下发的消息
    private bool HandleReConnectMultiPveRspByGameSvr(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)MsgID.MsgID_RECONNECT)
        {
            return false;
        }
        CSReconnectNotify notifyData = pkg.stReconnectNotify;
        if (null == notifyData)
        {
            FFileLogger.LogError("FMultiPVEConnectMgr::HandleReConnectMultiPveRoomNotify() pkg.stReconnectNotify is null");
            return false;
        }
        if (notifyData.stReconnectDataNotify == null)
        {
            FFileLogger.LogError("FMultiPVEConnectMgr::HandleReConnectMultiPveRoomNotify() stReconnectDataNotify is null");
            return false;
        }
        ReconnectOpType opeType = (ReconnectOpType)notifyData.chOperation;
        switch (opeType)
        {
            case ReconnectOpType.ReconnectOpType_MatchReconnectNotify:
                FFileLogger.Log("FMultiPVEConnectMgr::HandleReConnectMultiPveRspByGameSvr() receive MatchOpType_MatchReconnectNotify msg");
                CSMatchReconnectNotify matchReconnectNotify = notifyData.stReconnectDataNotify.stMatchReconnectNotify;
                if (null == matchReconnectNotify || null == matchReconnectNotify.stMatchRoomInfo)
                {
                    FFileLogger.LogError("FMultiPVEConnectMgr::HandleReConnectMultiPveRoomNotify() matchReconnectNotify or matchReconnectNotify.stMatchRoomInfo is null");
                    return false;
                }
                // Stored before the UI check so that a later accept, even from a deferred prompt,
                // still finds the room.
                roomInfo = matchReconnectNotify.stMatchRoomInfo;
                if (handlePopUIEnd && FUNC_PVE_TEAM_RECONNECT_ENABLE)
                {
                    FFileLogger.Log("FMultiPveConnectMgr::HandleReConnectMultiPveRspByGameSvr() ShowMultiPveReconnectWins");
                    isWaitPopPveTeamReconnectUI = false;
                    ShowMultiPveReconnectWins();
                }
                else
                {
                    isWaitPopPveTeamReconnectUI = true;
                }            

                break;
        }
        return false;
    }

    // PvpSvr下发的消息
    private bool HandleReConnectMultiPveRspByPvpSvr(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)MsgID.MsgID_RECONNECT)
        {
            return false;
        }
        CSReconnectNotify notifyData = pkg.stReconnectNotify;
        if (null == notifyData)
        {
            FFileLogger.LogError("FMultiPVEConnectMgr::HandleReConnectMultiPveRoomNotify() pkg.stMatchNotify is null");
            return false;
        }
        if (notifyData.stReconnectDataNotify == null)
        {
            FFileLogger.LogError("FMultiPVEConnectMgr::HandleReConnectMultiPveRoomNotify() stMatchDataNotify is null");
            return false;
        }
        ReconnectOpType opeType = (ReconnectOpType)notifyData.chOperation;
        switch (opeType)
        {
            case ReconnectOpType.ReconnectOpType_MultiPveRelayRsp:
                CSMultiPveRelayRsp multiPveRelayRsp = notifyData.stReconnectDataNotify.stMultiPveRelayRsp;
                if (null == multiPveRelayRsp)
                {
                    FFileLogger.LogError("FMultiPVEConnectMgr::HandleReConnectMultiPveRoomNotify() notifyData.stMatchDataNotify.stMultiPveRelayRsp is null");
                    return false;
                }
                reconnectMapID = multiPveRelayRsp.iMapID;
                reconnectSubLevel = multiPveRelayRsp.iLevel;
                reconnectTeamerCoverInfoList = multiPveRelayRsp.astTeamCoverInfoList;
                reconnectGameCountDown = multiPveRelayRsp.iCountDownTime;
                // wPlayerSpeedRate is in hundredths: 150 becomes a rate of 1.5.
                FRoleManager.Instance.bunkerRoutMoveSpeedRate = multiPveRelayRsp.wPlayerSpeedRate / 100f;

                FPVPManger.Instance.CharactorId = multiPveRelayRsp.wCharacterId;
                FPVPManger.Instance.PVPTeamNum = multiPveRelayRsp.iTeamNum;

                FTeamPVEMgr.Instance.curMapID = reconnectMapID;
                // The difficulty is the fourth digit from the right of the map id.
                int curHardMode = GetDifficultyByMapId(reconnectMapID);
                FTeamPVEMgr.Instance.curHardType = curHardMode;
                // Map data is always recorded, but blessing, items and the scene change happen
                // only while a reconnect is in progress.
                if (isPveTeamReconnectting)
                {
                    WarBlessingInfo warBlessingInfo = multiPveRelayRsp.stWarBlessingInfo;
                    // The blessing is copied into the current level's record only if such a record
                    // exists.
                    FBlessingInfo fbt = FGlobalPlayerData.Instance.GetBlessingInfoOfCurrentLevel();
                    if (fbt != null)
                    {
                        fbt.iID = warBlessingInfo.iID;
                        fbt.iType = warBlessingInfo.iType;
                        fbt.iValue = warBlessingInfo.iValue;
                    }

                    // Both item tables are cleared and rebuilt from the response. Entries with
                    // resource id 0 are skipped, and Dictionary.Add throws if the same id appears
                    // twice.
                    FGlobalPlayerData.Instance.ClearLevelItems();
                    Dictionary<int, TssSdtInt> itemCarried = FGlobalPlayerData.Instance.itemCarried;

                    itemCarried.Clear();
                    PveItem[] itemCarriedArr = multiPveRelayRsp.astUsedItemList;
                    for (int i = 0, iMax = itemCarriedArr.Length; i < iMax; ++i)
                    {
                        PveItem item = itemCarriedArr[i];
                        int id = item.iResId;
                        if (id == 0)
                        {
                            continue;
                        }
                        itemCarried.Add(id, item.iResNum);
                    }

                    Dictionary<int, TssSdtInt> itemCarriedInCurLevel = FGlobalPlayerData.Instance.itemPickup;
                    itemCarriedInCurLevel.Clear();
                    PveItem[] itemPicked = multiPveRelayRsp.astPickupItemList;
                    for (int i = 0, iMax = itemPicked.Length; i < iMax; ++i)
                    {
                        PveItem item = itemPicked[i];
                        int id = item.iResId;
                        if (id == 0)
                        {
                            continue;
                        }
                        itemCarriedInCurLevel.Add(id, item.iResNum);
                    }
                    ReconnectTeamPveScene();
                    FDebug.Log(string.Format("FMultiPVEConnectMgr::ReconnectTeamPveScene\tmapID:{0}, subLevel = {1}", reconnectMapID, reconnectSubLevel));
                }
                break;
        }
        return false;
    }

    // 接收pvpSvrConn的回复,gameSvr在pvpSvrConn发HandleReConnectMultiPveRsp之前发的回包
    private bool HandlePvpSvrRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)MsgID.MsgID_RECONNECT_RSP)
        {
            return false;
        }

        if (null == pkg || null == pkg.stReconnectRsp)
        {
            return false;
        }

        // Only errors for the relay operation are handled. A room timeout means the session no
        // longer exists, so the end-of-match notice is shown; any other code becomes a retry
        // prompt whose text formats message 771 with the text looked up for that error code.
        if (0 != pkg.stReconnectRsp.iEno && (sbyte)ReconnectOpType.ReconnectOpType_MultiPveRelayRsp == pkg.stReconnectRsp.chOperation)
        {
            // assume that multi pve is end if timeout
            if (pkg.stReconnectRsp.iEno == (int)MATCH_ERROR_CODE.MATCH_ERR_ROOM_TIMEOUT) // game session not exist, which means multi pve has been end
            {
                ShowMultiPveIsEndWins();
            }
            else
            {
                ReconnectMultiPveFail(string.Format(FTableMgr.Instance.GetPopMsgStr(771), FTableMgr.Instance.GetPopMsgStr(pkg.stReconnectRsp.iEno)));
            }
        }
        return false;
    }

    /// <summary>
    /// Not registered by this class. It ignores everything unless team PVE mode is active and a
    /// reconnect is in progress; nEno 0 counts as success, and a missing body fails with an empty
    /// reason. Returns false in every case.
    /// </summary>
    public bool HandlePVPLoginRsp(ushort msgID, CSMsgBody pkg)
    {
        if (!FGlobalMiscData.Instance.IsTeamPVEMode() || !isPveTeamReconnectting)
        {
            return false;
        }
        if (msgID == (ushort)MsgID.MsgID_LOGIN_RES)
        {
            CSLoginRes loginResp = pkg.stLoginRes;
            if (null != loginResp)
            {
                if (loginResp.nEno == 0) // 登陆成功
                {
                    FGlobalMiscData.Instance.BeaconUploadPvpLogin(0, 0);
                    LoginPveSvrSuccess(loginResp);
                }
                else // 登陆失败
                {
                    FGlobalMiscData.Instance.BeaconUploadPvpLogin(0, loginResp.stResult.stLoginError.iReason);

                    LoginPveSvrFail(FTableMgr.Instance.GetPopMsgStr(loginResp.stResult.stLoginError.iReason));
                }
            }
            else
            {
                Instance.LoginPveSvrFail("");
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the fourth digit from the right as a number, or 0 for ids shorter than four
    /// characters. Example: 12345 becomes "12345", index 1 holds '2', and '2' - '0' gives 2.
    /// </summary>
    private int GetDifficultyByMapId(int mapId)
    {
        string strMapId = mapId.ToString();
        if (strMapId.Length < 4)// 以防万一
        {
            return 0;
        }
        return strMapId[strMapId.Length - 4] - '0';
    }
    #region Deal UI
    public void ShowMultiPveReconnectWins()
    {
        // A second notify during a reconnect is ignored, so no further prompt is shown.
        if (isPveTeamReconnectting)
        {
            return;
        }

        isPveTeamReconnectting = true;
        isWaitPopPveTeamReconnectUI = false;
        isPopUIShowing = true;

        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
        isConnectSelected = false;
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(MULTI_PVE_RECONNECT_TIPS_ID), POPMSG_TYPE.OK_NO, string.Empty, ReConnectMultiPve);
    }

    public void ShowMultiPveIsEndWins()
    {
        // Clears all popups, drops the PVP connection and cancels the pending timeout before
        // showing the end notice; its callback returns the player to the castle.
        FPopMsgMgr.Instance.ClearAll();
        DisconnectPVPServer();
        CancelInvoke("ReConnectMultiPveTimeOut");
        isPopUIShowing = true;
        FFileLogger.Log("FMultiPVEConnectMgr::ShowMultiPveIsEndWins()");
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(CANCEL_MULTI_PVE_RECONNECT_TIPS_ID), POPMSG_TYPE.OK, string.Empty, MultiPveEndCallBack);
    }

    private void MultiPveEndCallBack(bool isReConnect)
    {
        // Clears the reconnect state before firing the return-to-castle event.
        isPveTeamReconnectting = false;
        isPopUIShowing = false;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_NOTIFY_GOTO_CASTLE_WITHOUT_FADE, null, null);
    }

    private void ReConnectMultiPve(bool isReConnect)
    {
        // Ignores any answer after the first one for the current prompt.
        if (isConnectSelected)
        {
            return;
        }

        isConnectSelected = true;
        isPopUIShowing = false;

        if (isReConnect) // 确定
        {
            // 发0x1F8
            HandleReConnectMultiPveReq(1);

            FPopMsgMgr.Instance.Show(0, string.Empty, null, false);

            // CancelInvoke runs first so that repeated attempts leave only one pending timeout.
            CancelInvoke("ReConnectMultiPveTimeOut");
            Invoke("ReConnectMultiPveTimeOut", RECONNECT_TIME_OUT);


            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;
            // ReconnectPvpServer returns false only for missing room info or an empty PVP URL;
            // connection and login errors arrive later through OnPVPNetDisconnected and
            // HandlePVPLoginRsp.
            if (!ReconnectPvpServer())
            {
                ReconnectMultiPveFail("FMultiPVEConnectMgr::ReConnectMultiPve() ReconnectPvpServer fail");
            }
        }
        else // 取消
        {
            // Declining does not exit yet: CancelReconnectEnsure asks again and sends the exit
            // request only if the player confirms.
            isPopUIShowing = true;
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(CANCEL_MULTI_PVE_RECONNECT_DOUBLE_CHECK_TIPS_ID), POPMSG_TYPE.OK_NO, string.Empty, CancelReconnectEnsure);

        }
    }

    public void CancelReconnectEnsure(bool isCancel)
    {
        isPopUIShowing = false;
        if (isCancel)
        {
            HandleReConnectMultiPveReq(0);
            isPveTeamReconnectting = false;
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_NOTIFY_GOTO_CASTLE_WITHOUT_FADE, null, null);
        }
        else
        {
            // Rejecting the cancel shows the original prompt again, so the guard is reset to
            // accept its answer.
            isConnectSelected = false;
            isPopUIShowing = true;
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(MULTI_PVE_RECONNECT_TIPS_ID), POPMSG_TYPE.OK_NO, string.Empty, ReConnectMultiPve);
        }
    }

    #endregion

    #region Login & Reconnect

    private bool ReconnectPvpServer()
    {
        if (null == roomInfo)
        {
            FFileLogger.LogError("FMultiPVEConnectMgr::ReconnectPvpServer() roomInfo is null");
            return false;
        }
        // The PVP address comes from the room info's byte field; an empty string stops the attempt
        // before any connection is made.
        string pvpServerIP = FTableMgr.BytesToString(ref roomInfo.szPvpUrl);
        if (pvpServerIP != string.Empty)
        {
            FMatchGCPConnection.Instance.SetServerUrls(pvpServerIP);
        }
        else
        {
            FFileLogger.LogError("FMultiPVEConnectMgr::ReconnectPvpServer() pvpServerIP is null");
            
            return false;
        }

        // ConnectPVPServer always returns true, so the result here reflects only the checks above.
        FPVPManger.Instance.roomId = roomInfo.ullRoomId;
        return ConnectPVPServer();
    }

    /// <summary>
    /// Starts the chain MSDKProcessBegin, LoginPVPServer, OnMSDKLoginSuccess, OnMSDKProcessOver,
    /// LoginProcessBegin, which opens the match connection; OnPVPNetConnected then sends the login
    /// request.
    /// </summary>
    public bool ConnectPVPServer()
    {
        MSDKProcessBegin();
        return true;
    }

    #region MSDK Login
    public void MSDKProcessBegin()
    {
        LoginPVPServer();
    }

    private void LoginPVPServer()
    {
        // Reuses the existing MSDK login result when there is one; otherwise it builds one from
        // fixed token strings.
        if (MSDK.Instance.loginRetInfo != null)
        {
            OnMSDKLoginSuccess(MSDK.Instance.loginRetInfo);
        }
        else
        {
            string payToken = "PAY_TOKEN_PLACEHOLDER";
            string accessToken = "ACCESS_TOKEN_PLACEHOLDER";
            LoginRetInfo ret = new LoginRetInfo(0, 2, accessToken, null, null, null, payToken, null, null);
            OnMSDKLoginSuccess(ret);
        }
    }

    private void OnMSDKLoginSuccess(LoginRetInfo ret)
    {
        // Stored before the connection starts, because SendLoginPVPReq reads it once the
        // connection is up.
        msdkLoginRet = ret;
        OnMSDKProcessOver();
    }
    #endregion
    private void OnMSDKProcessOver()
    {
        LoginProcessBegin();
    }

    #region PVP Login流程
    private void LoginProcessBegin()
    {
        FGameRoot.Instance.matchGCPConnection.StartConnection(null);
    }

    public void OnPVPNetConnected(IPEndPoint ip)
    {
        SendLoginPVPReq();
    }
    private void SendLoginPVPReq()
    {
        CSLoginReq loginReq = new CSLoginReq();
        loginReq.iCliProtoVer = MetaLib.getVersion();
        // Empty token fields are left unset; the others are encoded with Encoding.Default.
        if (!string.IsNullOrEmpty(msdkLoginRet.accessToken))
        {
            loginReq.szAccessToken = System.Text.Encoding.Default.GetBytes(msdkLoginRet.accessToken);
        }
        if (!string.IsNullOrEmpty(msdkLoginRet.payToken))
        {
            loginReq.szPayToken = System.Text.Encoding.Default.GetBytes(msdkLoginRet.payToken);
        }
        if (!string.IsNullOrEmpty(msdkLoginRet.pf))
        {
            loginReq.szPf = System.Text.Encoding.Default.GetBytes(msdkLoginRet.pf);
        }
        loginReq.dwCliVer = FVersionManager.Instance.LocalVersion.ToABC();
        loginReq.iPlatformType = GMSDK_FenbeVo.Instance.clientTypeToServerType(msdkLoginRet.platform);
        loginReq.iDeviceType = 2;
        FMatchMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgID_LOGIN, loginReq);
    }

    public void OnPVPNetDisconnected(int retError)
    {
        // Negative codes are logged as errors and the rest as warnings. Every code except 1001
        // shows the retry prompt, and all codes are passed on to the exception manager and the
        // beacon upload.
        if (retError < 0)
        {
            FPVPManger.LogError("ConnectFailed, retError=" + retError);
        }
        else
        {
            FPVPManger.LogWarning("ConnectFailed, retError=" + retError);
        }

        if (retError != 1001)
        {
            ReconnectMultiPveFail(string.Format(FTableMgr.Instance.GetPopMsgStr(772), retError));
        }
        FPVPManger.Instance.ExceptionMgr.OnPVPNetDisconnected(retError, false);
        FGlobalMiscData.Instance.BeaconUploadPvpLogin(retError, 0);
        
    }

    public void DisconnectPVPServer()
    {
        // Does nothing when there is no connection instance; otherwise a heartbeat is sent before
        // the connection is closed.
        if (null != FMatchGCPConnection.Instance)
        {
            CSHeartBeatReq heartBeatReq = new CSHeartBeatReq();
            FMatchMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgID_HEART_BEAT, heartBeatReq);
            FMatchGCPConnection.Instance.CloseConnection();
            
            FPVPManger.LogWarning("FMatchGCPConnection.Instance.CloseConnection()");
        }
    }

    /// <summary>
    /// 登陆成功
    /// </summary>
    public void LoginPveSvrSuccess(CSLoginRes msg)
    {
        // These flags come from bits of ullFlag2: 256 turns the first on, 512 the second, and 2048
        // turns the third off. Example: a value of 768 sets the first two, and since bit 2048 is
        // clear, the third stays true.
        FGameManager.USE_OPTIMIZE_SHOOT = ((msg.stResult.stRoleEnterData.ullFlag2 & 256ul) != 0);
        FGameManager.USE_DISABLE_PVPCOORDINATES_OPTIMIZE = ((msg.stResult.stRoleEnterData.ullFlag2 & 512ul) != 0);
        FGameManager.USE_TEAM_PVE_NOT_RECONN_IN_SHORT_TIME = ((msg.stResult.stRoleEnterData.ullFlag2 & 2048ul) == 0);


        // With login done, the relay request follows; its response finishes the reconnect.
        HandleGetMultiPveMapDataReq();
    }
    /// <summary>
    /// 登陆失败
    /// </summary>
    public void LoginPveSvrFail(string failMsg = "")
    {
        // All popups are cleared before the failure prompt is shown.
        FPopMsgMgr.Instance.ClearAll();

        ReconnectMultiPveFail(string.Format(FTableMgr.Instance.GetPopMsgStr(773), failMsg));
    }

    private void ReconnectTeamPveScene()
    {
        // The timeout is cancelled before entering the game so that it cannot fire during the
        // scene change.
        CancelInvoke("ReConnectMultiPveTimeOut");

        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

        FGlobalMiscData.Instance.EnterGameInner(true);
    }

    /// <summary>
    /// Shared failure path: it disconnects, cancels the timeout, logs failReason without showing it
    /// to the player, and shows a retry prompt that calls ReConnectMultiPve again, with the guard
    /// reset so the answer is taken.
    /// </summary>
    public void ReconnectMultiPveFail(string failReason = "")
    {
        DisconnectPVPServer();

        CancelInvoke("ReConnectMultiPveTimeOut");
        isPopUIShowing = true;


        FFileLogger.LogError("FMultiPVEConnectMgr::ReconnectMultiPveFail() 重新进入多人挑战失败,失败原因：" + failReason);

        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

        isConnectSelected = false;
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(MULTI_PVE_RECONNECT_FAIL_TIPS_ID), POPMSG_TYPE.OK_NO, string.Empty, ReConnectMultiPve);
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the Invoke and CancelInvoke strings.
    /// Nothing happens when no reconnect is in progress; otherwise the same retry prompt as in
    /// ReconnectMultiPveFail is shown.
    /// </summary>
    public void ReConnectMultiPveTimeOut()
    {
        if (isPveTeamReconnectting)
        {
            // 登陆超时
            DisconnectPVPServer();

            isPopUIShowing = true;
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

            isConnectSelected = false;
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(MULTI_PVE_RECONNECT_FAIL_TIPS_ID), POPMSG_TYPE.OK_NO, string.Empty, ReConnectMultiPve);
        }
    }

    #endregion
    #endregion
}
