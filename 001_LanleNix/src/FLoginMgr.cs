/*
 * Drives the client's login to the game server and the setup that follows a successful login.
 * Login chooses one of three ELoginType paths and stores it in curLoginType; ConnectCallBack,
 * SendLoginReq, HandleLoginReqWaitOut and HandleLoginRes each branch on that stored value, so they
 * must run in that order for the same attempt. One timed callback, _timeOperation, guards the wait
 * for a login response, and a response cancels it. HandleLoginSuccess seeds many managers from
 * CSRoleEnterData and queues follow-up requests, whose replies come back to handlers registered
 * with FNetMsgManager. The same component also keeps sign-in, broadcast and notice data for other
 * code, and uploads local log files in chunks when the server asks.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using protocol;
using UnityEngine;

/// <summary>
/// Result callback handed to Login. The ReLogin path calls it with (false, null) when the
/// connection fails or the response times out, and with (true, msg) whenever a login response
/// arrives, whatever its error code, so the receiver must check msg.nEno itself.
/// </summary>
public delegate void LoginFinishCallBack(bool IsConnectAccept, CSLoginRes msg);

/// <summary>
/// 游戏登录管理器，负责网络的连接，游戏角色的验证连接，角色的创建。
/// </summary>
public class FLoginMgr : MonoBehaviour
{
    /// <summary>
    /// Login reward info from CSRoleEnterData. It is kept only while a total-login request is
    /// outstanding for a reward not yet received, and HandleWeekSignRsp reuses it for its single
    /// retry. HandleWeekSignReq and HandleGetLoginGiftReq set it back to null.
    /// </summary>
    [HideInInspector]
    public LoginRewardInfo weekSignData = null;
    /// <summary>
    /// Reward details from the last accepted total-login response. A response with bIsPlatVip 250
    /// that is retried does not overwrite it.
    /// </summary>
    [HideInInspector]
    public RoleTotalLoginRewardInfo weekSignReward = null;
    /// <summary>
    /// Whole monthly sign config response as last received. It is stored even when iErrNo is
    /// ERR_FAILED, which is only logged, and HandleLoginSuccess clears it before requesting it
    /// again.
    /// </summary>
    [HideInInspector]
    public CSUsrMonthSignCfgRsp monthSignCfgInfo = null;
    /// <summary>
    /// Monthly sign progress from the last sign response, cleared to null on each login success
    /// before the new request goes out.
    /// </summary>
    [HideInInspector]    
    public RoleSigingInfo monthSignInfo = null;
    /// <summary>
    /// Starts at 1, is set to 0 on each login success, and is then overwritten with chTodaySiginged
    /// when HandleMonthSignRsp arrives.
    /// </summary>
    [HideInInspector]    
    public int IsMonthSignToday = 1; //用以判断是否今日签到过。
    /// <summary>
    /// HandleMonthSignRsp sets this to false whenever the server's today-signed value is anything
    /// other than 1.
    /// </summary>
    [HideInInspector]    
    public bool IsShowMonthSign = false; //是否显示月签到,主要是打开过后还要进来就不需要再显示了
	
    /// <summary>
    /// Last broadcast response. UpdateBroadCast removes expired entries from astBroadcast in place
    /// and decrements iNum, so iNum marks how many leading slots are valid, not the array length.
    /// Its dwCookie is sent back with the next broadcast request.
    /// </summary>
    [HideInInspector]
    public CSGetBroadcastRes broadcastInfo = null;

    /// <summary>
    /// Entries of type LOGIN_NOTICE copied from the latest broadcast response. The list is rebuilt
    /// on every response and emptied on login success.
    /// </summary>
    [HideInInspector]
    public List<CSBroadcast> sysNotices = new List<CSBroadcast>();

    /// <summary>
    /// Copied from bIsPlatVip of the accepted total-login response, and reset to 0 each time
    /// HandleWeekSignReq runs.
    /// </summary>
    [HideInInspector]
    public int isPlatVip = 0;

    /// <summary>
    /// Copied from bPlatVipAddition of the accepted total-login response, and reset to 0 together
    /// with isPlatVip.
    /// </summary>
    [HideInInspector]
    public int platVipAdd = 0;

    /// <summary>
    /// Mode of the current login attempt, read by every later step. HandleCreateRoleReq forces it
    /// to Connect_Login so the login response that follows role creation takes the first-login
    /// branch.
    /// </summary>
    ELoginType curLoginType = ELoginType.Connect_Login;

    /// <summary>
    /// Stored by Login and invoked only on the Connect_ReLogin paths; it can be null.
    /// </summary>
    LoginFinishCallBack curResultCallBack = null;

    /// <summary>
    /// The only pending timed callback. TimeOperation replaces it, so the reconnect delay and the
    /// login-response timeout can never both be pending.
    /// </summary>
    protected Operation _timeOperation = null;

    /// <summary>
    /// Stored by Login; it suppresses the wait popup only on the Connect_ReLogin path, in both
    /// Login and SendLoginReq.
    /// </summary>
    protected bool isSilent = false;

    /// <summary>
    /// Retries left for the total-login request when the response carries bIsPlatVip 250.
    /// HandleLoginSuccess resets it to 1, so there is at most one retry per login.
    /// </summary>
    private int reqAgainCnt = 1;

    // fetch broadcast
    private float durTime = 0;
    /// <summary>
    /// realtimeSinceStartup when the last broadcast response arrived or the last entry expired.
    /// UpdateBroadCast measures each entry's lifetime from this moment.
    /// </summary>
    private float lastTime = 0;

    // login time statistics
    private float startLoginTime = 0;
    

	/// <summary>
	/// Polls broadcast expiry every frame.
	/// </summary>
	void Update ()
	{
        UpdateBroadCast();
	}

	/// <summary>
	/// Expires at most one broadcast entry per frame. Entries with chSrc 1 never expire. The first
	/// other entry whose chTimeLength seconds have passed since lastTime is removed by shifting the
	/// later entries down one slot. Example: iNum 3, entry 0 has chSrc 1, entry 1 has chTimeLength
	/// 10; 10 s after lastTime, entry 1 is dropped, entry 2 moves into slot 1, iNum becomes 2 and
	/// the timer restarts for the next entry.
	/// </summary>
	void UpdateBroadCast()
	{
        // Nothing expires before the first broadcast response or while the game state is
        // GameInner, so time spent in a match still counts once the player returns.
        if (broadcastInfo == null || FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner) return;

        durTime = UnityEngine.Time.realtimeSinceStartup - lastTime;
        // The bound is read again on every pass, but the loop stops right after a removal, so the
        // decrement below never affects an iteration that is still running.
        for (int i=0; i<broadcastInfo.iNum; ++i)
		{
            if (broadcastInfo.astBroadcast[i].chSrc == 1)
                continue;

            if(durTime >= broadcastInfo.astBroadcast[i].chTimeLength)
            {
                // Resetting lastTime makes the next entry's lifetime count from this removal
                // rather than from when the response arrived.
                lastTime = UnityEngine.Time.realtimeSinceStartup;
                --broadcastInfo.iNum ;
                // Shifting ends at the new iNum, so the old last slot keeps a stale copy that lies
                // outside the valid range.
                for(int j = i; j < broadcastInfo.iNum; j ++)
                {
                    broadcastInfo.astBroadcast[j] = broadcastInfo.astBroadcast[j + 1];
                }
                // GE_BROADCAST_STATUSUPDATE is fired synchronously, so listeners see the shortened
                // list before the frame continues.
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GE_BROADCAST_STATUSUPDATE, null, null);
                break;
            }
		}
	}

    /// <summary>
    /// Registers the long-lived message handlers. Server replies for those messages reach this
    /// component only after this call.
    /// </summary>
    public void InstanceInit()
    {
        this.AttachNetEvent();
    }

	/// <summary>
	/// Removes the handlers registered by InstanceInit so the message manager no longer calls into
	/// a destroyed component.
	/// </summary>
	void OnDestroy ()
	{
        this.DetachNetEvent();
	}

    /// <summary>
    /// Handlers that stay registered for the component's lifetime. DetachNetEvent removes the same
    /// list, so a handler added here needs its matching removal there. The login-response handler
    /// is not here; it is added and removed for each attempt.
    /// </summary>
    void AttachNetEvent()
    {
		// register event handle here         
        
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDCreateRoleRes, this.HandleCreateRoleRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDRoleGetZoneInfoRes, this.HandleZoneRoleInfoRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDUsrMonthSignCfgRes, this.HandleMonthSignCfgRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDRoleSigingRes, this.HandleMonthSignRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDGetLoginReward, this.HandleWeekSignRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDGetBroadcastRes, this.HandleGetBroadcastRsp);
	    FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDSwitchChangeNotify, this.HandleSwitchChangeNotify);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDGlobalFuncSwitchRes, this.HandleGlobalFuncSwitchRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDGlobalCfgRes, this.HandleGloablCfgRsp);

        // rename
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDRoleRenameRes, this.HandleChangeRoleNameRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDGuildRenameRes, this.HandleChangeGuildNameRes);

        // cloud log
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDUploadLogFileNtf, HandleUploadLogNotify);
    }

    /// <summary>
    /// Mirror of AttachNetEvent; each handler registered there is removed here with the same
    /// message id.
    /// </summary>
    void DetachNetEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDCreateRoleRes, this.HandleCreateRoleRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDRoleGetZoneInfoRes, this.HandleZoneRoleInfoRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDUsrMonthSignCfgRes, this.HandleMonthSignCfgRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDRoleSigingRes, this.HandleMonthSignRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDGetLoginReward, this.HandleWeekSignRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDGetBroadcastRes, this.HandleGetBroadcastRsp);
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDSwitchChangeNotify, this.HandleSwitchChangeNotify);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDGlobalFuncSwitchRes, this.HandleGlobalFuncSwitchRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDGlobalCfgRes, this.HandleGloablCfgRsp);
        // rename
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDRoleRenameRes, this.HandleChangeRoleNameRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDGuildRenameRes, this.HandleChangeGuildNameRes);

        // cloud log
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDUploadLogFileNtf, HandleUploadLogNotify);

    }

    /// <summary>
    /// Schedules func on the main thread after time seconds, converted to milliseconds (1 becomes
    /// 1000, 5 becomes 5000). Any timer already pending is cancelled first.
    /// </summary>
    private void TimeOperation(VFunc func, float time)
    {
        this.CancelTimeOperation();
        _timeOperation = OperationManager.DoVoidFuncOnMainThread(func, (long)(time * 1000), null);
    }

    /// <summary>
    /// Cancels the pending timer if there is one and clears the field, so a second call does
    /// nothing.
    /// </summary>
    private void CancelTimeOperation()
    {
        if (_timeOperation != null)
        {
            _timeOperation.cancel();
            _timeOperation = null;
        }
    }



    /// <summary>
    /// 登陆
    /// </summary>
    public void Login(ELoginType type, LoginFinishCallBack callback = null, bool isSilent = false)
    {
        // Login-process tracking is started only for a first connection; the two re-login paths
        // leave it untouched.
        if(type == ELoginType.Connect_Login)
        {
            FNetMsgManager.Instance.LoginProcessControl.OnLoginStart();
        }

        // These three fields are read later by ConnectCallBack, SendLoginReq and HandleLoginRes,
        // so they are set before any connection work starts.
        this.isSilent = isSilent;

        this.curLoginType = type;
        this.curResultCallBack = callback;

        FFileLogger.Log("FLoginMgr.Login " + type + " silent: " + isSilent);

        if (this.curLoginType == ELoginType.Connect_Login)
        {
            // Shows wait popup 192, then starts a connection unless one is already connecting. A
            // repeated call while connecting only updates the mode and callback that the pending
            // ConnectCallBack will read. startLoginTime records when the connection was started.
            FPopMsgMgr.Instance.Show(0, FTableMgr.Instance.GetPopMsgStr(192), null, false);

            if (FGameRoot.Instance.gcpConnection.GetNetState() != NetState.Connecting)
            {
                this.startLoginTime = UnityEngine.Time.realtimeSinceStartup;
                FGameRoot.Instance.gcpConnection.StartConnection(ConnectCallBack);
            }
        }
        else if (this.curLoginType == ELoginType.Connect_ReLogin)
        {
            if (!isSilent)
            {
                // The re-login wait popup has empty text and is skipped when the caller asked for
                // a silent re-login.
                FPopMsgMgr.Instance.Show(0, string.Empty, null, false);
            }

            // The old connection is closed first, and the new one starts one second later through
            // LaterConnection. Because it runs through TimeOperation, a later timer replaces this
            // delay.
            FGameRoot.Instance.gcpConnection.CloseConnection();
            TimeOperation(LaterConnection, 1);
        }
        else if (this.curLoginType == ELoginType.Connect_ReLogin_MainUI)
        {
            // Main-UI re-login closes the connection and leaves in-game state with ReturnToLogin.
            // No reconnect is started here.
            FGameRoot.Instance.gcpConnection.CloseConnection();

            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.ReturnToLogin);

        }

        // PvP data is reset only when there is no FGameManager; the second argument is true only
        // for a first login. Team PvE data is reset in every case below.
        if (FGameManager.Instance == null)
        {
            if (this.curLoginType == ELoginType.Connect_Login)
            {
                FPVPManger.Instance.ResetPvpData(true, true);
            }
            else
            {
                FPVPManger.Instance.ResetPvpData(true, false);
            }

        }

        FTeamPVEMgr.Instance.ResetData();
    }

    /// <summary>
    /// 链接后台
    /// </summary>
    public void LaterConnection()
    {
        // Clears the timer that invoked this method, so _timeOperation no longer points at a
        // finished operation.
        this.CancelTimeOperation();
        FFileLogger.Log("FLoginMgr.LaterConnection");
        FGameRoot.Instance.gcpConnection.StartConnection(ConnectCallBack);
    }

    /// <summary>
    /// 连接返回
    /// </summary>
    /// <param name="result"></param>
    public void ConnectCallBack(bool result, int errID)
    {
        // Connection result for the mode stored in curLoginType. On success each branch goes on to
        // SendLoginReq; on failure each branch reports in its own way.
        FFileLogger.Log("FLoginMgr.ConnectCallBack " + result + "  " + errID);

        // Error id -7 shows a dialog whose button calls CALLBACK_RETURNTO_LOGIN. Handling does not
        // stop here, so the mode-specific branch below also runs.
        if (errID == -7)
        {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(869), POPMSG_TYPE.OK,
                FTableMgr.Instance.GetPopMsgStr(235), CALLBACK_RETURNTO_LOGIN);
        }

        if (this.curLoginType == ELoginType.Connect_Login)
        {            
            // cache net state
            LoginControl.NET_TOGGLE = result;

            if (result)
            {                
                // The login process is enabled before the request is sent, so tracking is active
                // by the time the response arrives.
                FNetMsgManager.Instance.LoginProcessControl.EnableLoginProcess = true;

                this.SendLoginReq();
            }
            else
            {
                // On failure the login process is disabled and reset, and the error id is appended
                // to message 700018 inside the label colour tag [333333]...[-].
                FNetMsgManager.Instance.LoginProcessControl.EnableLoginProcess = false;
                FNetMsgManager.Instance.LoginProcessControl.Reset();

                FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700018) + "\n[333333]" + errID + "[-]", POPMSG_TYPE.OK);
            }
        }
        else if (this.curLoginType == ELoginType.Connect_ReLogin)
        {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

            if (result)
            {
                this.SendLoginReq();
            }
            else
            {
                // A failed reconnect is reported through the callback with no response message.
                if (this.curResultCallBack != null)
                    this.curResultCallBack(false, null);
            }
        }
        else if (this.curLoginType == ELoginType.Connect_ReLogin_MainUI)
        {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

            if (result)
            {
                this.SendLoginReq();
            }
            else
            {
                // Main-UI reconnect failure shows the error; its button runs CALLBACK_CHANNEL,
                // which returns to the login state.
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700018) + "\n[333333]" + errID + "[-]", POPMSG_TYPE.OK, null, CALLBACK_CHANNEL);
            }
        }
    }

    /// <summary>
    /// 发送验证请求
    /// </summary>
    public void SendLoginReq()
    {
        // Sends the login request for the current mode. Each path starts the 5 s
        // HandleLoginReqWaitOut timer before sending, so a response that arrives cancels it.
        // HandleLoginRes is removed and re-added before every send; HandleLoginRes or the timeout
        // removes it again, so it stays registered only for one attempt.
        FFileLogger.Log("FLoginMgr.SendLoginReq");
        if (this.curLoginType == ELoginType.Connect_Login)
        {
            // When a guest account is being bound, the transfer request is sent first. The login
            // request follows from HandleGuestBindingRsp once the bind succeeds, and no timeout is
            // started on this path.
            if(FGlobalMiscData.Instance.IsGuestBind)
            {
                GuestBindAccountReq();
            }
            else
            {
                FPopMsgMgr.Instance.Show(0, FTableMgr.Instance.GetPopMsgStr(193), null, false);

                // Timer first, then request: HandleLoginRes cancels this timer when the response
                // comes back.
                TimeOperation(HandleLoginReqWaitOut, 5);

                // A first login sends without the reconnect flag; both re-login paths pass true.
                CSLoginReq msgLogin = GenerateLoginReq(false);

                // Log for QA
                if (FGlobalMiscData.Instance.IsGuestLogin)
                {
                    FFileLogger.Log("[GuestMode]:SendLoginReq iCliProtoVer = " + MetaLib.getVersion());
                    // Tokens are logged only as <empty> or <hidden>, never by value.
                    FFileLogger.Log("[GuestMode]:SendLoginReq szAccessToken = " + (string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.accessToken) ? "<empty>" : "<hidden>"));
                    FFileLogger.Log("[GuestMode]:SendLoginReq szPayToken = " + (string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.payToken) ? "<empty>" : "<hidden>"));
                    FFileLogger.Log("[GuestMode]:SendLoginReq szPf = " + MSDK.Instance.loginRetInfo.pf);
                    FFileLogger.Log("[GuestMode]:SendLoginReq dwCliVer = " + FVersionManager.Instance.LocalVersion.ToABC());
                }

                FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);
                FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

                FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDLoginReq, msgLogin);
            }
        }
        else if (this.curLoginType == ELoginType.Connect_ReLogin)
        {
            if (!isSilent)
            {
                // Same empty-text wait popup as in Login, again skipped for a silent re-login.
                FPopMsgMgr.Instance.Show(0, string.Empty, null, false);
            }

            TimeOperation(HandleLoginReqWaitOut, 5);

            CSLoginReq msgLogin = GenerateLoginReq(true);

            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDLoginReq, msgLogin);
        }
        else if (this.curLoginType == ELoginType.Connect_ReLogin_MainUI)
        {
            // Main-UI re-login always shows the wait popup; isSilent is not consulted here.
            FPopMsgMgr.Instance.Show(0, string.Empty, null, false);

            TimeOperation(HandleLoginReqWaitOut, 5);

            CSLoginReq msgLogin = GenerateLoginReq(true);

            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDLoginReq, msgLogin);
        }
    }

    /// <summary>
    /// 公告
    /// </summary>
    public void SendGetBroadcastReq()
    {
        // Broadcast poll. HandleLoginSuccess calls this through InvokeRepeating every 600 s.
        CSGetBroadcastReq msgReq = new CSGetBroadcastReq();
        // Cookie 0 asks for all entries; after the first response, that response's dwCookie is
        // sent back instead.
        msgReq.dwCookie = 0; //拉取所有信息
        if (broadcastInfo != null)
            msgReq.dwCookie = broadcastInfo.dwCookie;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDGetBroadcastReq, msgReq);
    }

    /// <summary>
    /// 声称验证请求包
    /// </summary>
    /// <returns></returns>
    public CSLoginReq GenerateLoginReq(bool reconnect)
    {
        // Builds the login packet from the MSDK login result, the local version and device
        // details. String fields go through TdrUtil.AssignProtoBytesSafely into the packet's byte
        // arrays.
        CSLoginReq msgLogin = new CSLoginReq();
        msgLogin.iCliProtoVer = MetaLib.getVersion();

        // The device id is the fixed string "none"; it is logged and sent as is.
        string deviceID = "none";
        FFileLogger.Log("GenerateLoginReq deviceID=" + deviceID);
        TdrUtil.AssignProtoBytesSafely(ref msgLogin.szDeviceId, deviceID);
        TdrUtil.AssignProtoBytesSafely(ref msgLogin.szAccessToken, MSDK.Instance.loginRetInfo.accessToken);
        TdrUtil.AssignProtoBytesSafely(ref msgLogin.szPayToken, MSDK.Instance.loginRetInfo.payToken);
        TdrUtil.AssignProtoBytesSafely(ref msgLogin.szPf, MSDK.Instance.loginRetInfo.pf);
        msgLogin.dwCliVer = FVersionManager.Instance.LocalVersion.ToABC();
        TdrUtil.AssignProtoBytesSafely(ref msgLogin.szSystemHardware, SystemInfo.deviceModel);
        TdrUtil.AssignProtoBytesSafely(ref msgLogin.szSystemSoftware, SystemInfo.operatingSystem);
        msgLogin.iScreenWidth = Screen.width;
        msgLogin.iScreenHight = Screen.height;
        TdrUtil.AssignProtoBytesSafely(ref msgLogin.szCpuHardware, SystemInfo.processorType);

        // wFlag is a bit set. 0x01 marks a reconnect, 0x02 a Weixin login and 0x08 a QQ login, the
        // last two only when GameCenterLogin is above 0. Example: a reconnect on QQ with
        // GameCenterLogin 1 sends 0x01 | 0x08 = 0x09.
        if(reconnect)
        {
            msgLogin.wFlag |= 0x01; // 续传标志
        }

        if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin && FGlobalPlayerData.Instance.GameCenterLogin > 0)
        {
            msgLogin.wFlag |= 0x02; // 先Gamecenter再WeChat
        }

        if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ && FGlobalPlayerData.Instance.GameCenterLogin > 0)
        {
            msgLogin.wFlag |= 0x08; // 先Gamecenter再qq
        }

        //登陆平台
        msgLogin.iPlatformType = GMSDK_FenbeVo.Instance.clientTypeToServerType(MSDK.Instance.loginRetInfo.platform);
        msgLogin.iDeviceType = 2;
        return msgLogin;
    }


    /// <summary>
    /// 等待验证返回的回调函数
    /// </summary>
    private void HandleLoginReqWaitOut()
    {
        // Fires 5 s after a login request if no response came. Each branch hides the wait popup
        // and removes HandleLoginRes, so a late response is no longer handled. A first login
        // resets the login process and shows 700019. Re-login reports (false, null) to the
        // callback. Main-UI re-login shows 700018 with 1001 appended and returns to login when
        // confirmed.
        FFileLogger.Log("FLoginMgr.HandleLoginReqWaitOut");
        if (this.curLoginType == ELoginType.Connect_Login)
        {
            FNetMsgManager.Instance.LoginProcessControl.Reset();

            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700019), POPMSG_TYPE.OK);
        }
        else if (this.curLoginType == ELoginType.Connect_ReLogin)
        {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

            if (this.curResultCallBack != null)
                this.curResultCallBack(false, null);
        }
        else if (this.curLoginType == ELoginType.Connect_ReLogin_MainUI)
        {
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

			FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700018) + "\n[333333]1001[-]", POPMSG_TYPE.OK, null, CALLBACK_CHANNEL);
        }
    }


    /// <summary>
    /// 角色验证返回
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    bool HandleLoginRes(ushort msgID, ref CSMsgBody pkg)
    {
        // ResumeGame(0) runs before anything else, for every mode and even when the response body
        // is null.
        FGameRoot.ResumeGame(0);

        CSLoginRes msg = pkg.stLoginRes;
        FFileLogger.Log("FLoginMgr.HandleLoginRes: " + msg.dwSeq);

        if (this.curLoginType == ELoginType.Connect_Login)
        {
            // The timeout is cancelled and the handler removed, so only one response is processed
            // per attempt.
            this.CancelTimeOperation();

            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

			// A null response on a first login does nothing beyond the cancellation above, and the
			// method still returns true.
			if(msg != null)
			{
				FFileLogger.Log("FLoginMgr.Eno: " + msg.nEno);
	            switch ((ErrorCode)msg.nEno)
	            {
	                case ErrorCode.ERR_SUCCESS:
                        // Feature bits in ullFlag2 are read inverted: a clear bit enables the
                        // feature. Example: ullFlag2 0x40000 gives isUseNewImgNotice false,
                        // isUseNewNotice true, message logging on and G_IsBugRepair true.
                        bool isUseNewImgNotice = (msg.stResult.stRoleEnterData.ullFlag2 & 0x40000) == 0;
                        bool isUseNewNotice = (msg.stResult.stRoleEnterData.ullFlag2 & 0x20000) == 0;
                        FNetMsgManager.EnableMsgLog = (msg.stResult.stRoleEnterData.ullFlag2 & 0x80000) == 0;
                        UILabel.G_IsBugRepair = (msg.stResult.stRoleEnterData.ullFlag2 & 0x100000) == 0;

	                    // Player data is initialised first; DoAmsInit then only adds or removes
	                    // notice components.
	                    this.HandleLoginSuccess(msg.stResult.stRoleEnterData);
                        this.DoAmsInit(isUseNewImgNotice, isUseNewNotice);

                        // The PvP handshake number is stored only when positive; otherwise the
                        // earlier value is kept and an error is logged.
                        if (msg.iHandShakeMagicNumber > 0)
                        {
                            FGlobalPlayerData.Instance.PvpSvrHandShakeMagicNumber = msg.iHandShakeMagicNumber;
                        }
                        else
                        {
                            FPVPFileLogger.LogError("pkg.stLoginRes is null! set PvpSvrHandShakeMagicNumber failed");
                        }
	                    break;
	                case ErrorCode.ERR_WORLD_ONLINE_OTHERPLACE:
	                    FNetMsgManager.Instance.LoginProcessControl.Reset();

	                    FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
	                    // A login from elsewhere is shown according to stLoginError.iReason and
	                    // iPara; see HandleLoginErrorReason.
	                    this.HandleLoginErrorReason(msg.stResult.stLoginError.iReason, msg.stResult.stLoginError.iPara);
	                    break;
	                // An account with no role yet opens the create-role panel.
	                case ErrorCode.RC_NO_ROLEINDB:
	                    FNetMsgManager.Instance.LoginProcessControl.Reset();

	                    FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
	                    // This result means the account has no role yet. The create-role panel is
	                    // opened by an asynchronous event, and the later creation goes through
	                    // HandleCreateRoleReq.
	                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.UIEVENT_CREATE_ROLE_OPEN, null, null);
	                    break;
	                default:
	                    FNetMsgManager.Instance.LoginProcessControl.Reset();

	                    FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
	                    // Other error codes are shown by code in an OK popup after the login
	                    // process is reset.
	                    FPopMsgMgr.Instance.Show(msg.nEno, POPMSG_TYPE.OK);
	                    break;
	            }
			}

            return true;
        }
        // A re-login passes msg to the callback whether or not nEno signals success, then stores
        // the handshake number if it is positive.
        if (this.curLoginType == ELoginType.Connect_ReLogin)
        {
            this.CancelTimeOperation();

            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

            if (this.curResultCallBack != null)
                this.curResultCallBack(true, msg);

			if(msg != null && msg.iHandShakeMagicNumber > 0){
				FGlobalPlayerData.Instance.PvpSvrHandShakeMagicNumber = msg.iHandShakeMagicNumber;
			}else{
                FPVPFileLogger.LogError("pkg.stLoginRes is null! set PvpSvrHandShakeMagicNumber failed");
			}
        }
        else if (this.curLoginType == ELoginType.Connect_ReLogin_MainUI)
        {
            this.CancelTimeOperation();

            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

            // For a main-UI re-login, any error shows message 194 filled with the text for
            // iReason. It returns before HandleLoginSuccess, so player data and the handshake
            // number stay as they were, and the button runs CALLBACK_CHANNEL.
            if ((ErrorCode)msg.nEno != ErrorCode.ERR_SUCCESS)
            {
                string content = string.Format(FTableMgr.Instance.GetPopMsgStr(194), FTableMgr.Instance.GetPopMsgStr(msg.stResult.stLoginError.iReason));
                FPopMsgMgr.Instance.Show(content, POPMSG_TYPE.OK, null, CALLBACK_CHANNEL);
                return true;
            }

            // After player data is rebuilt, the lobby state machine is reset so panels show the
            // new data.
            this.HandleLoginSuccess(msg.stResult.stRoleEnterData);

            // Reset LobbyPanels state
            if (FFEStateManager.Instance != null)
            {
                FFEStateManager.Instance.ResetState();
            }
            else
            {
                FDebug.LogError("[LoginRes ELoginType.Connect_ReLogin_MainUI], FFEStateManager.Instance null!");
            }

			if(msg != null && msg.iHandShakeMagicNumber > 0){
				FGlobalPlayerData.Instance.PvpSvrHandShakeMagicNumber = msg.iHandShakeMagicNumber;
			}else{
                FPVPFileLogger.LogError("pkg.stLoginRes is null! set PvpSvrHandShakeMagicNumber failed");
			}

        }
        return true;
    }

    /// <summary>
    /// Applies the two notice flags from the login response to components on the FGameRoot object.
    /// When enabled, AmsNoticePanelMgr is added if missing, otherwise re-initialised, so it is
    /// never added twice. AmsGongGaoMgr is only added if missing. When disabled, an existing
    /// component of either kind is destroyed.
    /// </summary>
    void DoAmsInit(bool isUseNewImgNotice, bool isUseNewNotice)
    {
        AmsManager.isUseNewNoticePanel = isUseNewImgNotice;
        AmsManager.isUseNewGongGao = isUseNewNotice;

        if(AmsManager.isUseNewNoticePanel)
        {

            if(null == FGameRoot.Instance.GetComponent<AmsNoticePanelMgr>())
            {
                FGameRoot.Instance.gameObject.AddComponent<AmsNoticePanelMgr>();
            }
            else
            {
                AmsNoticePanelMgr.Instance.InitNoticePanel();
            }

        }
        else
        {
            if(null != FGameRoot.Instance.GetComponent<AmsNoticePanelMgr>())
            {
                FGameRoot.Instance.GetComponent<AmsNoticePanelMgr>().DestroyComponent();
            }
        }

        if(AmsManager.isUseNewGongGao)
        {
            if(null == FGameRoot.Instance.GetComponent<AmsGongGaoMgr>())
            {
                FGameRoot.Instance.gameObject.AddComponent<AmsGongGaoMgr>();
            }
        }
        else
        {
            if(null != FGameRoot.Instance.GetComponent<AmsGongGaoMgr>())
            {
                FGameRoot.Instance.GetComponent<AmsGongGaoMgr>().DestroyComponent();
            }
        }  
    }

    /// <summary>
    /// One-shot reply to GuestBindAccountReq. It removes itself, hides the wait popup and cancels
    /// any timer. A null body shows 700020, and a non-zero iEno shows the transfer error text. On
    /// success it sends the normal, non-reconnect login request with the same 5 s timeout and
    /// handler steps as SendLoginReq.
    /// </summary>
    bool HandleGuestBindingRsp(ushort msgID, ref CSMsgBody pkg)
    {
        FFileLogger.Log("[GuestMode]:HandleGuestBindingRsp Begin");

        CancelTimeOperation();

        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDTransferRoleDataRsp, this.HandleGuestBindingRsp);

        CSTransferRoleDataRsp msg = pkg.stTransferRoleDataRsp;

        // RPC Failed
        if(msg == null)
        {
            FFileLogger.LogError("[GuestMode]:HandleGuestBindingRsp CSTransferUserDataRsp is null.");
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700020), POPMSG_TYPE.OK);
            return true;
        }

        // GuestBind Failed
        if (msg.iEno != 0)
        {
            FFileLogger.Log("[GuestMode]:HandleGuestBindingRsp msg.iEno = " + msg.iEno);
            FPopMsgMgr.Instance.Show(FErrorMsg.TranferRoleErrCodeToString((TransferRoleDataErrorDef)msg.iEno), POPMSG_TYPE.OK);
            return true;
        }

        // bind successfully
        FFileLogger.Log("[GuestMode]:HandleGuestBindingRsp name=" + FTableMgr.BytesToString(ref msg.szGuestName));
        FFileLogger.Log("[GuestMode]:HandleGuestBindingRsp level=" + msg.iPlayerLevel);

        FPopMsgMgr.Instance.Show(0, FTableMgr.Instance.GetPopMsgStr(193), null, false);

        // From here the flow matches a first login: HandleLoginRes handles the reply in
        // Connect_Login mode, and the login success path clears IsGuestBind.
        TimeOperation(HandleLoginReqWaitOut, 5);

        CSLoginReq msgLogin = GenerateLoginReq(false);
        FFileLogger.Log("[GuestMode]:SendLoginReq iCliProtoVer = " + MetaLib.getVersion());
        FFileLogger.Log("[GuestMode]:SendLoginReq szAccessToken = " + (string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.accessToken) ? "<empty>" : "<hidden>"));
        FFileLogger.Log("[GuestMode]:SendLoginReq szPayToken = " + (string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.payToken) ? "<empty>" : "<hidden>"));
        FFileLogger.Log("[GuestMode]:SendLoginReq szPf = " + MSDK.Instance.loginRetInfo.pf);
        FFileLogger.Log("[GuestMode]:SendLoginReq dwCliVer = " + FVersionManager.Instance.LocalVersion.ToABC());

        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDLoginReq, msgLogin);
        return true;
    }

    /// <summary>
    /// Button callback of the low-client-version dialog in HandleLoginErrorReason; it quits the
    /// application whatever the button result.
    /// </summary>
    void CALLBACK_QUIT(bool confirmed)
    {
        Application.Quit();
    }

    /// <summary>
    /// 托管顶下线提示框回调
    /// </summary>
    /// <param name="confirmed"></param>
    void CALLBACK_CHANNEL(bool confirmed)
    {
        // Button callback used by the main-UI re-login failures. It closes the connection, clears
        // isLogin, empties the state stack and replaces it with FFELoginState; the argument is
        // ignored.
        FGameRoot.Instance.gcpConnection.CloseConnection();
        FGlobalMiscData.Instance.isLogin = false;

        FFEStateManager.Instance.ClearState();
        // in-game, use ReplaceState
        FFEStateManager.Instance.ReplaceState(typeof(FFELoginState), null, null);
    }

    /// <summary>
    /// 被顶号后下线回调
    /// </summary>
    public void CALLBACK_RETURNTO_LOGIN(bool confirm)
    {
        // Button callback for the errID -7 dialog in ConnectCallBack; it returns to the login
        // level.
        FGameRoot.Instance.ExitToLevelLogin();
    }

    public void HandleLogoutReq()
    {
        // The logout message is sent with an empty heartbeat body as its payload.
        CSHeartBeatReq msg = new CSHeartBeatReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDLogoutReq, msg);
    }

    public void HandleMonthSigingInfo()
    {
        // The reply is handled by HandleMonthSignRsp, which stays registered for the component's
        // lifetime.
        FFileLogger.Log("[FLoginMgr]:HandleMonthSigingInfo ReqMonthSignInfo");
        CSRoleSigingReq msg = new CSRoleSigingReq();
        msg.chReserved = 0;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDRoleSigingReq, msg);
    }

    public void HandleMonthSignCfgInfo()
    {
        FFileLogger.Log("[FLoginMgr]:HandleMonthSignCfgInfo ReqMonthSignCfgInfo");
        CSUsrMonthSignCfgReq msg = new CSUsrMonthSignCfgReq();
        // The role id comes from PlayerGid, so this must run after InitGlobalPlayerData, as it
        // does in HandleLoginSuccess.
        msg.ullRoleId = FGlobalPlayerData.Instance.PlayerGid;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDUsrMonthSignCfgReq, msg);
    }

    /// <summary>
    /// First half of a guest bind. Without GuestLoginInfo it shows 700021 and stops, sending
    /// nothing and starting no timer. Otherwise it shows OK popup 700022, registers the one-shot
    /// HandleGuestBindingRsp and sends the guest open id and access token.
    /// </summary>
    void GuestBindAccountReq()
    {
        FFileLogger.Log("[GuestMode]:SendLoginReq BindingGuest SendBindReq.");

        if(FGlobalMiscData.Instance.GuestLoginInfo == null)
        {
            FFileLogger.LogError("[GuestMode]:BindReq GuestLoginInfo is null.");
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700021), POPMSG_TYPE.OK);
            return;
        }
        FFileLogger.Log("[GuestMode]:BindReq guestOpenID = " + FGlobalMiscData.Instance.GuestLoginInfo.openid);
        FFileLogger.Log("[GuestMode]:BindReq QQ/WXOpenID = " + MSDK.Instance.loginRetInfo.openid);

        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700022), POPMSG_TYPE.OK);

        CSTransferRoleDataReq msgReq = new CSTransferRoleDataReq();

        msgReq.szGuestId = FTableMgr.StringToBytes(FGlobalMiscData.Instance.GuestLoginInfo.openid);
        msgReq.szAccessToken = FTableMgr.StringToBytes(FGlobalMiscData.Instance.GuestLoginInfo.accessToken);

        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDTransferRoleDataRsp, this.HandleGuestBindingRsp);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDTransferRoleDataReq, msgReq);
    }

    /// <summary>
    /// Applies a successful login. It first clears state from any earlier session, then seeds
    /// managers from data, decodes server feature flags, and queues the follow-up requests whose
    /// replies fill the rest of the client. Several later steps read values set earlier in this
    /// method, such as PlayerGid, IsDisableGuild and IsDisableFestival, so the order matters.
    /// </summary>
    public void HandleLoginSuccess(CSRoleEnterData data)
    {
        #region initialize

        // clear control stacks
        if (FFEStateManager.Instance != null)
        {
            FFEStateManager.Instance.ClearData();
        }

        // The function switch table is emptied here and refilled by HandleGlobalFuncSwitchRes
        // after HandleGlobaFuncSwitchReq below.
        FGlobalMiscData.Instance.dicFuncSwitchCfg.Clear();
        this.sysNotices.Clear();

        // PlatformDevelopment
        if (data != null)
        {
            // 保存自己的头像
            MSDKUserMgr.Instance.SaveSelfIconWithGID(data.ullGID);
            // Global player data, including PlayerGid, is set here; later requests in this method
            // read PlayerGid.
            FGlobalPlayerData.Instance.InitGlobalPlayerData(data);
            FGlobalMiscData.InitProgressInfo(data);
        }

        // adjust monthsignpanel shoding state
        if (null != FGameRoot.Instance && null != FGameRoot.Instance.loginMgr)
        {
            // Month-sign state is reset through FGameRoot.Instance.loginMgr before its requests
            // are sent again near the end of this method.
            FGameRoot.Instance.loginMgr.monthSignCfgInfo = null;
            FGameRoot.Instance.loginMgr.monthSignInfo = null;
            FGameRoot.Instance.loginMgr.IsMonthSignToday = 0; //用以判断是否今日签到过。
            FGameRoot.Instance.loginMgr.IsShowMonthSign = true; //显示月签到        
        }

        if (FGlobalMiscData.Instance != null)
        {
            FGlobalMiscData.Instance.ActiveDetalIdx = null; // 退出游戏之前活动详细Index为NULL
            FGlobalMiscData.Instance.ActiveIdx = null; // 退出游戏之前活动Index为NULL
            FGlobalMiscData.Instance.ActiveServerName = string.Empty; // 退出游戏之前活动服务器
        }

        // Reset     
        FGlobalMiscData.MainPageType = 0;//回到0，第一个页面

        #endregion

        // Requests the function switch list; the reply clears and refills dicFuncSwitchCfg and
        // fires GE_CTRL_GAMEFUNCSWITCH_UPDATED.
        HandleGlobaFuncSwitchReq();

        FGameRoot.Instance.lotteryMgr.RefreshRoleEnterData();

        FGameRoot.Instance.gamebleMgr.RefreshRoleEnterData(data);

        FGameRoot.Instance.chatMgr.HandleChatSysSwitchReq();

        // refresh roleEnterData
        StorageModule.Instance.RefreshRoleEnterData(data);
        ArmorDataSource.Instance.RefreshRoleEnterData(data);
        FRoleManager.Instance.RefreshRoleLvBaseInfo();
        FGameRoot.Instance.haulBackMgr.RefreshRoleEnterData(data);
        if (FTreasureCodeManager.Instance) FTreasureCodeManager.Instance.RefreshRoleEnterData(data);

        // init avatar inuse
        StorageModule.Instance.HandleAvatarReqOperation(0, SkinOpType.SKIN_OP_INIT);

        // Reset PvpData
        FPVPManger.Instance.ResetPvpData(true, true);

        // Reset TeamPveData
        FTeamPVEMgr.Instance.RefreshRoleEnterData(data);

        FGameRoot.Instance.levelMgr.RefreshRoleEnterData(data);
        FGameRoot.Instance.businessMgr.RefreshRoleEnterData(data);

        // refresh roleEnterData
        FGameRoot.Instance.expeditionMgr.RefreshRoleData(data);

        FAlarmMgr.Instance.RefreshRoleEnterData(data);
        //公开的全局信息
        HandleGloablCfgReq((int)GlobalCfgID.GLOBAL_CFG_PLAY_RULE);

        this.IsShowMonthSign = false;
        FGameRoot.Instance.ActiveTomorrowReset = true;

        // 成功绑定游客账号后登陆账号要清除游客登陆记录
        if(FGlobalMiscData.Instance.IsGuestBind)
        {
            // After a successful bind the guest record is cleared, and IsGuestBind is reset so the
            // next SendLoginReq logs in directly.
            GMSDK.Instance.resetGuest();
        }
        
        FGlobalMiscData.Instance.IsGuestBind = false;

        // cloud log
        HandleCloudLogCgfReq();

        FGlobalMiscData.Instance.IsInitUsrData = false;
        {
            // The user-setting and special-version handlers are registered here and remove
            // themselves when their reply arrives.
            HandleUserSettingReq();
            HandleSpecialVersionReq();
            FPVPManger.Instance.GetPVPPingAddress();
            if (data != null && data.stRoleProfile != null)
            {
                // Weekly and historic challenge and multi-PvE scores are copied from the role
                // profile when it is present.
                FGlobalMiscData.Instance.chlgWeeklyHighestScore = data.stRoleProfile.iChlgCurWkScore;
                FGlobalPlayerData.Instance.MultPVEWeeklyScore = data.stRoleProfile.iMultPveCurWkScore;
                FGlobalPlayerData.Instance.MultPVEhistoricScore = data.stRoleProfile.iMultPveLongAgoScore;
                FGlobalPlayerData.Instance.MultPVELastWeekScore = data.stRoleProfile.iMultPveLastWkScore;
            }
            if (data != null && data.stRoleProfile != null)
            {
                FGlobalMiscData.Instance.chlghistoricHighestScore = data.stEnterDataMisc.iMaxScore;
                if (data.stEnterDataMisc.iMaxNo > 0)
                {
                    // Stage index from stage number and sub-level, three sub-levels per stage:
                    // iMaxNo 4 and iMaxNoSubLv 2 give (4 - 1) * 3 + 2 = 11, and the
                    // endless-challenge manager gets 3. Nothing is set when iMaxNo is 0 or below.
                    FChallengeManager.historicMaxLevelIdx = (data.stEnterDataMisc.iMaxNo - 1) * 3 + data.stEnterDataMisc.iMaxNoSubLv;

                    // 无尽挑战
                    if (FChallengeNewManager.Instance)
                        FChallengeNewManager.Instance.HistoricMaxLevelIdx = (data.stEnterDataMisc.iMaxNo - 1);
                }
            }
        }

        if(data!= null)
        {
            // init midas message data
            MidasMessage.PayEnv = (data.bFlag & (int)LOGIN_RSP_FLAG.PAY_ENV) != 0 ? 0 : 1;
            MidasMessage.PayZoneID = data.wPayZone;
            MidasMessage.Instance.RegisterMidas();
            // Each bFlag and ullFlag2 flag here is a plain bit test: true when the named bit is
            // set, false otherwise. These values stay set until the next login success recomputes
            // them.
            FGlobalMiscData.Instance.isDisableActiveWeb = (data.bFlag & (int)LOGIN_RSP_FLAG.DISABLE_ACTIVE_WEB) == 0 ? false : true;
            FGlobalMiscData.Instance.needAntiDataUpLoad = (data.bFlag & (int)LOGIN_RSP_FLAG.ANTI_DATA_UP) == 0 ? false : true;
            FTestCasePanel.EnableGM = (data.bFlag & (int)LOGIN_RSP_FLAG.GM_ENABLED) == 0 ? false : true;
            FGlobalMiscData.Instance.IsAllowedShare = (data.bFlag & (int)LOGIN_RSP_FLAG.ALLOW_SHARE) == 0 ? false : true;

            // disable all route move optimize flags by (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_ALL_ROUTE_MOVE_OPTIMIZE)
            bool disableRouteOptAll = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_ALL_ROUTE_MOVE_OPTIMIZE) == 0 ? false : true;
            FGlobalMiscData.Instance.IsServerOpenRouteMove = !disableRouteOptAll;

            FGlobalMiscData.Instance.IsDisableAmendTeamPVEMoveSpeeed = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_ROUTE_MOVE_ENHANCE_GROUPPVE) == 0 ? false : true;

            FGlobalMiscData.Instance.IsDisableExpensiveLottery = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_EXPENSIVELOTTERY) == 0 ? false : true;
            FGlobalMiscData.Instance.IsDisableMiddleBunker = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_MIDDLEBUNKER) == 0 ? false : true;
            FGlobalMiscData.Instance.IsDisableNewBunkerRouteMove = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_NEWBUNKERROUTEMOVE) == 0 ? false : true;
            FGlobalMiscData.Instance.IsDisableUDPPPing = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_UDP_PING) == 0 ? false : true;
            FGlobalMiscData.Instance.IsDisableTeamPVEBreakMove = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_TEAM_PVE_BREAK_MOVE) == 0 ? false : true;
            FGlobalMiscData.Instance.IsDisableModbileNetDelayDisplay = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_MOBILE_NET_DELAY_DISPLAY) == 0 ? false : true;
            FGlobalMiscData.Instance.IsDisableFestival = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_FESTIVAL) == 0 ? false : true;
            FGlobalMiscData.Instance.IsDisableShake = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_SHAKE) == 0 ? false : true;
            FLbsManager.Instance.isDisableUnityApiIphone = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISIABLE_UNITY_API_IPHONE) == 0 ? false : true;
            FLbsManager.Instance.isDisableUnityApiAndroid = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISIABLE_UNITY_API_ANDROID) == 0 ? false : true;
            FPVPManger.DISABLE_PVPSVR_HAND_SHAKE = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_PVPSVR_HAND_SHAKE) == 0 ? false : true;
            FGlobalMiscData.Instance.IsDisableGuild = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_GUILD) == 0 ? false : true; // 封禁公会模块
            FGlobalMiscData.Instance.IsLowMemUnitPoolOptimize = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_LOW_MEM_UNIT_POOL_OPTIMIZE) == 0 ? false : true;
            FPVPManger.DISABLE_FIX_BUNKER_NOT_MOVE_BUG = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_FIX_BUNKER_NOT_MOVE_BUG) == 0 ? false : true;
            FPVPManger.DISABLE_RADAR_MAP_OPTIMIZE = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_RADAR_MAP_OPTIMIZE) == 0 ? false : true;
            FPVPManger.DISABLE_TRY_CONNECT_PVPSVR_TWICE = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_TRY_CONNECT_PVPSVR_TWICE) == 0 ? false : true;
            FPVPManger.Instance.IsDisableNewMoveMode = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_NEW_MOVE_MODE) == 0 ? false : true;

			FControllerActionSender.DISABLE_PVP_NAGLE_ALGORITHM = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_PVP_NAGLE_ALGORITHM) == 0 ? false : true;
            FPVPJoinManager.DISABLE_TEAM_INVITE_OPTIMIZE = (data.ullFlag2 & (ulong)LOGIN_RSP_FLAG2.DISABLE_TEAM_INVITE_OPTIMIZE) == 0 ? false : true;

            if (data.stLmEnterData != null)
            {
                // Grade display is on when iIsShieldGrade is 0; when stLmEnterData is null, the
                // previous value is kept.
                FGlobalMiscData.Instance.isLmGradeShow = data.stLmEnterData.iIsShieldGrade == 0 ? true : false;
            }

            // flag2 high 32bit
            ulong supperFlag = (data.ullFlag2 >> 32);

            // operator disable key control
            FGameRoot.IsDisablePVPUpdateFrequencyOptimize = (supperFlag & (ulong)LOGIN_SUPPER_RSP_FLAG.DISABLE_PVP_UPDATE_FREQUENCY_OPTIMIZE) == 0 ? false : true;
            FGameRoot.IsDisablePVEUpdateFrequencyOptimize = (supperFlag & (ulong)LOGIN_SUPPER_RSP_FLAG.DISABLE_PVE_UPDATE_FREQUENCY_OPTIMIZE) == 0 ? false : true;

            // Derived from the two flags above: with both set, IsAllDisableUpdateOptimize is true;
            // with neither set, IsAllEnableUpdateOptimize is true; with exactly one set, both are
            // false.
            FGameRoot.IsAllDisableUpdateOptimize = FGameRoot.IsDisablePVPUpdateFrequencyOptimize && FGameRoot.IsDisablePVEUpdateFrequencyOptimize;
            FGameRoot.IsAllEnableUpdateOptimize = !FGameRoot.IsDisablePVPUpdateFrequencyOptimize && !FGameRoot.IsDisablePVEUpdateFrequencyOptimize;

            FPVPManger.Instance.IsDisableExplosion = (supperFlag & (ulong)LOGIN_SUPPER_RSP_FLAG.DISABLE_EXPLOSION) == 0 ? false : true;
            FPVPManger.Instance.IsDisableKOF = (supperFlag & (ulong)LOGIN_SUPPER_RSP_FLAG.DISABLE_KOF) == 0 ? false : true;
            FPVPManger.DISABLE_FIX_PVP_UI_ROOT = (supperFlag & (ulong)LOGIN_SUPPER_RSP_FLAG.DISABLE_FIX_PVP_UI_ROOT) == 0 ? false : true;
            FPVPManger.DISABLE_PVP_SUMMON_UNIT_POOL = (supperFlag & (ulong)LOGIN_SUPPER_RSP_FLAG.DISABLE_PVP_SUMMON_UNIT_POOL) == 0 ? false : true;
            FPVPManger.DISABLE_LANS_PK_DELAY_CREATE_SKILL = (supperFlag & (ulong)LOGIN_SUPPER_RSP_FLAG.DISABLE_LANS_PK_DELAY_CREATE_SKILL) == 0 ? false : true;
            FPVPManger.DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_2 = (supperFlag & (ulong)LOGIN_SUPPER_RSP_FLAG.DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_2) == 0 ? false : true;

            // When level-2 optimisation is disabled, the saved SaveIsLowEffect preference is
            // deleted; otherwise an active low-effect setting drops quality to level 0.
            if(FPVPManger.DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_2)
            {
                if (UnityEngine.PlayerPrefs.HasKey("SaveIsLowEffect"))
                {
                    UnityEngine.PlayerPrefs.DeleteKey("SaveIsLowEffect");
                }

            }
            else if(FGlobalMiscData.Instance.IsLowEffect)
            {
                FHUDDebug.SetQualityLevel(0);
            }

            FPVPManger.DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_3 = (supperFlag & (ulong)LOGIN_SUPPER_RSP_FLAG.DISABLE_NON_PLAYER_WEAPON_OPTIMIZE_LEVEL_3) == 0 ? false : true;

            FPVPManger.DISABLE_NET_PING_DISPLAY_OPTIMIZE = (supperFlag & (ulong)LOGIN_SUPPER_RSP_FLAG.DISABLE_NET_PING_DISPLAY_OPTIMIZE) == 0 ? false : true;

            FZeroIncomeMgr.Instance.SendGetPunishRuleReq();

            FMailManager.Instance.GetAllMail();
            FWeaponPlanMgr.Instance.HandleGetWeaponPlanListReq();

            // 重置请求数据
            this.reqAgainCnt = 1;
            HandleWeekSignReq(data.stLoginReward);
            FGameRoot.Instance.storeTipsMgr.RefreshRoleEnterData(data);

            // mission
            FTaskSysMgr.Instance.isFirstReqTaskList = true;
            FTaskSysMgr.Instance.ClearAllData();
            FTaskSysMgr.Instance.HandleTaskReq();
            FTaskSysMgr.Instance.HandleNewerGoalReq();
            FTaskSysMgr.Instance.HandleOlderGoalReq();
            FBusinessMgr.Instance.HandleIDIPCfgReq();

            // Tips are removed at once, before the config request, so none linger while the reply
            // is pending.
            FGameRoot.Instance.idipTipsMgr.RemoveAllIDIPTips(); // in-time remove all first
            FGameRoot.Instance.idipTipsMgr.HandleIDIPTipsCfgReq();

            // clear idip info cache
            FGameRoot.Instance.idipActiveMgr.ClearActives();

            // 重新请求出入口处理
            FGameRoot.Instance.levelMgr.HandleLevelForbidReq();

            // 成就
            FAchievementMgr.Instance.ClearAllData();
            FAchievementMgr.Instance.HandleAchievementReq();

            FBookMgr.Instance.InitData(data.stHandbookNeedShow);
            FBookMgr.Instance.SetBookData(data.stHandbookInfo);

            FTitleManager.Instance.ReqGetHaveTitleList();

            // user address manager init
            FUserAddressMgr.Instance.ClearAllData();

            //PVP等级,军阶等级
            FPVPManger.Instance.ResultMgr.Init(data.stPvpBaseData, data.stPvpStatisticData);
            // Record-high ladder, military and free-move ladder levels are copied after
            // ResultMgr.Init.
            FPVPManger.Instance.ResultMgr.iHisPVPLadderLevel = data.stPvpStatisticData.iRecordHighLadderRankLv;
            FPVPManger.Instance.ResultMgr.iHisMilitaryRankLevel = data.stPvpStatisticData.iRecordHighMilitaryRankLv;
            FPVPManger.Instance.ResultMgr.iHisFreePVPLadderLevel = data.stPvpStatisticData.iRecordHighFreeMoveLadderRankLv;
            FGameRoot.Instance.chatMgr.refreshRoleEnterData(data);

            // Session list is requested only while the current server time is before
            // MaxChlgVSSignupEndTime.
            if (FGlobalPlayerData.Instance.NowServerTime < FGlobalMiscData.Instance.MaxChlgVSSignupEndTime)
            {
                // 比赛已经开启，刷新数据
                FGameRoot.Instance.gamebleMgr.HandleSessionListReq();
            }
        }

        // 请求是否是广告玩家
        CSPayRelatedReq reqAD = new CSPayRelatedReq();
        // Ad-player query. The notify pf is the login pf joined with getGamePf() and is set only
        // when loginRetInfo exists.
        reqAD.bType = (byte)PayReqType.E_PRT_AD_PLAYER;
        reqAD.stReqInfo.construct(reqAD.bType);
        if (MSDK.Instance.loginRetInfo != null)
        {
            reqAD.stReqInfo.szNotifyPF = Encoding.Default.GetBytes(MSDK.Instance.loginRetInfo.pf + MSDK.Instance.getGamePf());
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDPayRelatedReq, reqAD);

        // 获取米大师余额
        CSPayRelatedReq msgReq = new CSPayRelatedReq();
        msgReq.bType = (byte)PayReqType.E_PRT_QUERY_BALANCE;

        // Balance query; the pay token is attached only when it is non-empty.
        if (!String.IsNullOrEmpty(MSDK.Instance.loginRetInfo.payToken))
            msgReq.szPayToken = Encoding.Default.GetBytes(MSDK.Instance.loginRetInfo.payToken);
        msgReq.stReqInfo.construct(msgReq.bType);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDPayRelatedReq, msgReq);

        // Starts broadcast polling at once and then every 600 s, calling SendGetBroadcastReq by
        // name.
        this.InvokeRepeating("SendGetBroadcastReq", 0, 600);

        FFriendSysManager.Instance.ClearAllData();

        FFriendSysManager.Instance.ApplyFriendList();
        FFriendSysManager.Instance.ApplyFriendApplyList();

        FGameRoot.Instance.rechargeMgr.RefreshRechargeData();

        //清除排行
        FRankManager.Instance.ClearRankData();
        FRankManager.Instance.HandleAreaRankListReq(enuTopPlayerType.E_PVP_TOP_PLAYER);
        FRankManager.Instance.HandleAreaRankListReq(enuTopPlayerType.E_HANGUP_TOP_PLAYER);
        FRankManager.Instance.HandleAreaRankListReq(enuTopPlayerType.E_MULTI_PVE_TOP_PLAYER);
        FRankManager.Instance.HandleAreaRankListReq(enuTopPlayerType.E_RIDDLE_TOP_PLAYER);
        //赛季信息
        if (data != null)
        {
            // Season end times by index: 0 for PvP, 1 for challenge, 2 for multi PvE.
            // iSeasonAwardInfoCnt limits which are read; a count of 2 sets only the first two.
            if (data.iSeasonAwardInfoCnt > 0)
                FRankManager.Instance.SetAreaPVPRankClearing(data.astSeasonAwardInfo[0].dwSeasonEndTime);
            if (data.iSeasonAwardInfoCnt > 1)
                FRankManager.Instance.SetAreaChgleRankClearing(data.astSeasonAwardInfo[1].dwSeasonEndTime);
            if (data.iSeasonAwardInfoCnt > 2)
                FRankManager.Instance.SetAreaMultPVERankClearing(data.astSeasonAwardInfo[2].dwSeasonEndTime);
        }

        HandleMonthSignCfgInfo();

        FForbidManager.Instance.HandleGameForbidReq();
        // The login-success event is fired asynchronously, after the earlier requests have been
        // queued.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.GE_NET_LOGIN_SUCCESSED, null, null);
        FGuildManager.Instance.RefreshRoleEnterData(0);

        FGuildManager.Instance.InitGuildLivenessGiftData(data.stGuildLivenessGiftData);
        
        // 公会组队
        if (!FGlobalMiscData.Instance.IsDisableGuild)
        {
            FGuildManager.Instance.HandleGuildIdReq();
            FGuildManager.Instance.HandleGuildCfgReq();
        }
        FFestivalManager.Instance.RefreshRoleEnterData();
        if (!FGlobalMiscData.Instance.IsDisableFestival)
            FFestivalManager.Instance.HandleFestivalCfgReq();

        // LBS data init
        FLbsManager.Instance.RefreshRoleEnterData(data.ullGID);

        // TssAPI data is enabled only if its instance exists.
        if (TssAPI.Instance != null) TssAPI.Instance.EnableData = true;

        // Adv
        if (null != FAdvManager.Instance)
        {
            // Ad data is cleared and reloaded for the platform; a missing manager is only logged.
            FAdvManager.Instance.ClearAllData();
            FAdvManager.Instance.ReadAdvJsonConfigByPlatForm();
        }
        else
        {
            FFileLogger.LogError("FLoginMgr::HandleLoginSuccess() FAdvManager is null");
        }

        // 单局结算面板关注关系相关配置
        HandleGloablCfgReq((int)GlobalCfgID.GLOBAL_CFG_FOLLOW_UI);

        // 节日活动
        FGameRoot.Instance.springFestivalMgr.HandleGetActivityDetailReq();

        // 首次登陆打开月签页面
        HandleMonthSigingInfo();
    }


    /// <summary>
    /// 秒转换成日期
    /// </summary>
    /// <param name="sec"></param>
    /// <returns></returns>
    public static string SecondsToDate(int sec)
    {
        // Formats a duration in seconds as day, hour and minute text. Adding 59 rounds up to the
        // next whole minute. Larger units force smaller ones: 90061 becomes 90120, giving 1 day, 1
        // hour, 2 minutes; 3601 gives 0 days, 1 hour, 1 minute with no day part. 0 becomes 59,
        // every part is zero and the result is an empty string.
        FDebug.Log("SecondsToDate " + sec);

        string result = string.Empty;
        sec += 59;
        int day = sec / (24 * 3600);
        sec = (sec % (24 * 3600));
        int hour = sec / 3600;
        sec = sec % 3600;
        int min = sec / 60;

        if (day > 0)
            result += string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), day);

        if ((day > 0) || (hour > 0))
            result += string.Format(FTableMgr.Instance.GetPopMsgStr(1000006), hour);

        if ((day > 0) || (hour > 0) || (min > 0))
            result += string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), min);
        return result;
    }

    /// <summary>
    /// 处理账号在其他地方登录的消息
    /// </summary>
    /// <param name="reason"></param>
    void HandleLoginErrorReason(int reason, int para)
    {
        // Shows why a login was refused. Every branch resets the login process and clears all
        // popups first. -30030 fires GE_NET_OFFLINEINGAMEREPLACE and shows nothing itself. A ban
        // shows its remaining time from para through SecondsToDate. A low client version quits on
        // confirm. Other reasons are shown by code.
        switch (reason)
        {
            case -30030:
                {
                    FNetMsgManager.Instance.LoginProcessControl.Reset();

                    FPopMsgMgr.Instance.ClearAll();
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.GE_NET_OFFLINEINGAMEREPLACE, null, null);
                }
                break;
            case protocolMacros.LOGIN_ERR_CAN_NOT_TRANFER_GUEST_ROLE_DATA:
                {
                    FNetMsgManager.Instance.LoginProcessControl.Reset();

                    FPopMsgMgr.Instance.ClearAll();
                    FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700023), POPMSG_TYPE.OK);
                }
                break;
            case protocolMacros.LOGIN_ERR_ROLE_BAN:
                {
                    FNetMsgManager.Instance.LoginProcessControl.Reset();

                    FPopMsgMgr.Instance.ClearAll();
                    string popmsg = string.Format(FTableMgr.Instance.GetPopMsgStr(700024), SecondsToDate(para));
                    FPopMsgMgr.Instance.Show(popmsg, POPMSG_TYPE.OK);
                }
                break;
            case protocolMacros.LOGIN_ERR_LOW_CLI_VER:
                {
                    FNetMsgManager.Instance.LoginProcessControl.Reset();

                    FPopMsgMgr.Instance.ClearAll();
                    FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700119), POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(105), CALLBACK_QUIT);
                }
                break;
            default:
                {
                    FNetMsgManager.Instance.LoginProcessControl.Reset();

                    FPopMsgMgr.Instance.ClearAll();
                    FPopMsgMgr.Instance.Show(reason, POPMSG_TYPE.OK);
                }
                break;
        }
    }

    #region cloud log
    public void HandleCloudLogCgfReq()
    {
        // Remove-then-add leaves the reply handler registered after each request; unlike the
        // user-setting handler, it does not remove itself.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDCloudLogCfgRes, HandleCloudLogCgfRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDCloudLogCfgRes, HandleCloudLogCgfRes);

        CSCloudLogCfgReq msg = new CSCloudLogCfgReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCloudLogCfgReq, msg);
    }


    /// <summary>
    /// Starts FCloudLogger with reporting on when chEnableReport is non-zero, plus the config text.
    /// A null body is logged and returns false.
    /// </summary>
    public bool HandleCloudLogCgfRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSCloudLogCfgRes msg = pkg.stCloudLogCfgRes;
        if (msg == null)
        {
            FDebug.Log("HandleCloudLogCgfRes msg = null");
            return false;
        }

        FCloudLogger.Init(msg.chEnableReport != 0, FTableMgr.BytesToString(ref msg.szCfg));
        return true;
    }
    #endregion

    #region user define setting
    public void HandleUserSettingReq()
    {
        CSUsrSettingQueryReq msg = new CSUsrSettingQueryReq();
        msg.ullRoleId = FGlobalPlayerData.Instance.PlayerGid;
        // The handler is registered just before sending, and HandleUserSettingRes removes it on
        // arrival.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDUsrSettingQueryRes, this.HandleUserSettingRes);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDUsrSettingQueryReq, msg);
    }

    /// <summary>
    /// One-shot reply that removes itself even when the body is null. The item string is parsed
    /// twice: once into FUserSetting for the values, once as an untyped dictionary to see which
    /// keys are present, so settings missing from the JSON keep their current values. Any exception
    /// is logged, and later steps, including BossIntroFlags, are then skipped.
    /// </summary>
    public bool HandleUserSettingRes(ushort msgID, ref CSMsgBody pkg)
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDUsrSettingQueryRes, this.HandleUserSettingRes);
        CSUsrSettingQueryRsp msg = pkg.stUsrSettingQueryRsp;
        if (msg == null)
        {
            FFileLogger.Log("HandleUserSettingRes msg = null");
            return false;
        }
        try
        {
            string buffData = FTableMgr.BytesToString(ref msg.stUsrQuerySetting.szBuffData);
            // The buff data string is passed on even when empty; only the item JSON is skipped
            // when empty.
            FGlobalMiscData.Instance.InitUserSvrDataDic(buffData);

            string itemStr = FTableMgr.BytesToString(ref msg.stUsrQuerySetting.szUsrSettingItem);
            if (!string.IsNullOrEmpty(itemStr))
            {
                FUserSetting userSetting = LitJson.JsonMapper.ToObject<FUserSetting>(itemStr);                
                if(null != userSetting)
                {
                    IDictionary data = LitJson.JsonMapper.ToObject(itemStr);
                    if (data.Contains("togMusic"))
                    {
                        // 音乐开关
                        FSettingsPanel.ApplyToggleMusic(userSetting.togMusic);
                    }

                    if (data.Contains("togJoystick"))
                    {
                        // 摇杆开关
                        FSettingsPanel.ApplyToggleJoyStick(userSetting.togJoystick);
                    }

                    if (data.Contains("moveInputFactor"))
                    {
                        // 移动输入
                        FSettingsPanel.ApplyChangeMoveFactor((float)userSetting.moveInputFactor);
                    }
                    
                    // 设置视野抬头速度
                    if (data.Contains("cameraUpSpeed"))
                    {
                        FSettingsPanel.ApplyChangeCameraUpSpeed((float)userSetting.cameraUpSpeed);
                    }
                    if (data.Contains("togMusic"))
                    {
                        // CurOperateID is taken from freeMoveOperateID under the togMusic key
                        // check.
                        FGlobalMiscData.Instance.CurOperateID = userSetting.freeMoveOperateID;
                       
                    }

                    // 推送设置
                    if (userSetting.togPushMsgs != null)
                    {
                        // Push toggles are applied by position: togPushMsgs[i] goes to push slot
                        // i.
                        for (int i=0;i<userSetting.togPushMsgs.Length;i++)
                        {
                            FGlobalMiscData.SetIsPushMsg(i, userSetting.togPushMsgs[i]);
                        }
                    }
                }
            }

            FGlobalMiscData.Instance.BossIntroFlags = msg.stUsrQuerySetting.ullBossShowBit;
        }
        catch (Exception e)
        {
            FFileLogger.LogError("HandleUserSettingRes Exception: " + e.Message);
        }


        return true;
    }

    #endregion
    public void HandleSpecialVersionReq()
    {
        CSUsrSpecialVersionReq msg = new CSUsrSpecialVersionReq();
        // Open id is encoded as UTF-8; only field d of the local version is sent.
        msg.szOpenId = System.Text.Encoding.UTF8.GetBytes(MSDK.Instance.loginRetInfo.openid);
        msg.iClientVersion = FVersionManager.Instance.LocalVersion.d;
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDUsrSpecialVersionRes, this.HandleSpecialVersionRes);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDUsrSpecialVersionReq, msg);
    }

    /// <summary>
    /// One-shot reply that removes itself. When chNeedUpdate is 0, iUpdateNetType decides
    /// hasSpecialVersionUpdate: IGNORE_TYPE is true on a local-area (Wi-Fi) connection, otherwise
    /// only if NetDelay is below iUpdateNetLag; WIFI_ONLY needs a local-area connection; NO_WIFI
    /// needs a low delay and no local-area connection; other types leave it false. Example:
    /// IGNORE_TYPE on mobile data, delay 80, lag 100 gives true.
    /// </summary>
    public bool HandleSpecialVersionRes(ushort msgID, ref CSMsgBody pkg)
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDUsrSpecialVersionRes, this.HandleSpecialVersionRes);
        CSUsrSpecialVersionRsp msg = pkg.stUsrSpecialVersionRsp;
        if (msg == null)
        {
            FDebug.Log("HandleSpecialVersionRes msg = null");
            return false;
        }
        FGlobalMiscData.Instance.hasSpecialVersionUpdate = false;
        if (msg.chNeedUpdate == 0)
        {
            bool netReacheable = (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
            int NetDelay = FPVPManger.Instance.GetNetDelay();

            switch (msg.iUpdateNetType)
            {
                case (int)UpdateChannelType.IGNORE_TYPE:
                    if (netReacheable)
                    {
                        FGlobalMiscData.Instance.hasSpecialVersionUpdate = true;
                    }
                    else
                    {
                        FGlobalMiscData.Instance.hasSpecialVersionUpdate = (NetDelay < msg.iUpdateNetLag);
                    }
                    break;
                case (int)UpdateChannelType.WIFI_ONLY:
                    FGlobalMiscData.Instance.hasSpecialVersionUpdate = netReacheable;
                    break;
                case (int)UpdateChannelType.NO_WIFI:
                    FGlobalMiscData.Instance.hasSpecialVersionUpdate = ((NetDelay < msg.iUpdateNetLag) && (!netReacheable));
                    break;
                default:
                    break;
            }

            FGlobalMiscData.Instance.specialVersionBuildCode = msg.iNewVersion;
            FGlobalMiscData.Instance.specialVersionDesc = FTableMgr.BytesToString(ref msg.szVersionDesc);
            FGlobalMiscData.Instance.specialVersionUrl = FTableMgr.BytesToString(ref msg.szUrl);
            // Version details are stored before the top-left panel refreshes its tip point, which
            // is skipped if the panel does not exist.
            if (FFrontEndHUD.Instance.leftTopPanel != null)
            {
                FFrontEndHUD.Instance.leftTopPanel.SetPointTips();
            }           
        }
        else
        {
            // Any other chNeedUpdate stores only the URL and forces the flag to false.
            FGlobalMiscData.Instance.specialVersionUrl = FTableMgr.BytesToString(ref msg.szUrl);
            FGlobalMiscData.Instance.hasSpecialVersionUpdate = false;
        }
        return false;
    }

    #region 通知开关
    public void HandleSwitchChangeReq(ulong flag, bool isEnabled = true)
    {
        CSSwitchChangeReq req = new CSSwitchChangeReq();
        req.ullFlag = flag;
        // Disabling sends bEnable 0; the default is enabling with 1.
        req.bEnable = isEnabled ? (byte)1 : (byte)0;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDSwitchChangeReq, req);
    }

    bool HandleSwitchChangeNotify(ushort msgID, ref CSMsgBody pkg)
    {
        CSSwitchChangeNotify msg = pkg.stSwitchChangeNotify;
        if (msg == null)
        {
            FFileLogger.LogError("HandleSwitchChangeNotify failed, invalid msgId=" + msgID);
            return false;
        }

        // Switch bits: 1 free-move tutorial passed, 2 PvE tutorial unlocked, 4 hides the game VIP
        // badge, 8 disables position sharing, 16 disables chat. Example: ullFlag 5 gives the
        // tutorial passed, PvE locked and IsShowGameVip false.
        FGlobalMiscData.Instance.IsFreeMoveTutorialPassed = ((msg.ullFlag & 1) >0);
        FGlobalMiscData.Instance.IsTutorialPVEUnLock = ((msg.ullFlag & 2) > 0);
        FGlobalPlayerData.Instance.IsShowGameVip = ((msg.ullFlag & 4) == 0);
        FLbsManager.Instance.SetIsDisabledSharePosi(((msg.ullFlag & 8) > 0), true);
        FLbsManager.Instance.SetIsDisabledAllowedChat(((msg.ullFlag & 16) > 0));
        FGlobalMiscData.Instance.IsTutorialRoomUnlock = ((msg.ullFlag & (ulong)ESwitchFlagDef.ESF_FIRSTROOM_TUTORIAL) >0);
        FGlobalMiscData.Instance.IsTutorialArmorEquipUnlock = ((msg.ullFlag & (ulong)ESwitchFlagDef.ESF_ARMOREQUIP_TUTORIAL) >0);
		
        FGlobalMiscData.Instance.IsTutorialVoiceUnlock = ((msg.ullFlag & (ulong)ESwitchFlagDef.ESF_VOICE_TUTORIAL) >0);		
		FGlobalMiscData.Instance.IsTutorialVoiceUnLockInner = ((msg.ullFlag & (ulong)ESwitchFlagDef.ESF_INGAME_VOICE_TUTORIAL) >0);
        // IsAllowLook is inverted: true when the ESF_VIEW_PLAYER bit is clear.
        FGlobalMiscData.Instance.IsAllowLook = ((msg.ullFlag & (ulong)ESwitchFlagDef.ESF_VIEW_PLAYER) <=0);

        FGlobalMiscData.Instance.IsTutorialPKWatchUnlock = ((msg.ullFlag & (ulong)ESwitchFlagDef.ESF_WATCH_TUTORIAL) >0);
        FGlobalMiscData.Instance.IsTutorialExpeditionPlayAgain = ((msg.ullFlag & (ulong)ESwitchFlagDef.ESF_PLAY_AGAIN_ACT_TUTORIAL) >0);
        return true;
    }
    #endregion

    #region game func switch config

    /// <summary>
    /// 请求玩法配置开关，用于动态开关配置
    /// </summary>
    void HandleGlobaFuncSwitchReq()
    {
        CSGlobalFuncSwitchReq req = new CSGlobalFuncSwitchReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDGlobalFuncSwitchReq, req);
    }

    bool HandleGlobalFuncSwitchRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSGlobalFuncSwitchRes msg = pkg.stGlobalFuncSwitchRes;
        if (msg == null)
        {
            FFileLogger.LogError("HandleGlobalFuncSwitchRes failed, invalid msgId=" + msgID);
            return false;
        }
        // The table is rebuilt from the first wSwitchNum entries, keyed by bFuncId; if an id
        // repeats, the first entry wins. Listeners are told by GE_CTRL_GAMEFUNCSWITCH_UPDATED.
        FGlobalMiscData.Instance.dicFuncSwitchCfg.Clear();
        for (int i = 0; i < msg.wSwitchNum; i++)
        {
            if (!FGlobalMiscData.Instance.dicFuncSwitchCfg.ContainsKey(msg.astSwitchList[i].bFuncId))
                FGlobalMiscData.Instance.dicFuncSwitchCfg.Add(msg.astSwitchList[i].bFuncId, msg.astSwitchList[i]);
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GE_CTRL_GAMEFUNCSWITCH_UPDATED, null, null);

        return false;
    }
    #endregion

    #region global config
    public void HandleGloablCfgReq(int id)
    {
        CSGlobalCfgReq msg = new CSGlobalCfgReq();
        // Each request asks for exactly one config id.
        msg.iNum = 1;
        msg.ID[0] = id;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDGlobalCfgReq, msg);
    }

    bool HandleGloablCfgRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSGlobalCfgRsp msg = pkg.stGlobalCfgRsp;
        if (msg == null)
        {
            FFileLogger.LogError("HandleGloablCfgRsp failed, invalid msgId=" + msgID);
            return false;
        }

        // A non-zero iEno shows a two-argument tip with that code's text and leaves dicGlobalCfg
        // unchanged.
        if (msg.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(msg.iEno), 2, 0, 0);
            return false;
        }
        // Entries are inserted or overwritten by iID and the table is never cleared, so configs
        // from separate requests accumulate; within one reply, a later duplicate id wins.
        for (int i = 0; i < msg.iNum; i++)
        {
            if (!FGlobalMiscData.Instance.dicGlobalCfg.ContainsKey(msg.astGlobalCfg[i].iID))
                FGlobalMiscData.Instance.dicGlobalCfg.Add(msg.astGlobalCfg[i].iID, msg.astGlobalCfg[i]);
            else
                FGlobalMiscData.Instance.dicGlobalCfg[msg.astGlobalCfg[i].iID] = msg.astGlobalCfg[i];
        }

        // When the reply holds one entry, its id is passed with the event so listeners can tell
        // which config arrived; otherwise null is passed.
        if (msg.iNum == 1)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GE_CTRL_GLOBALCFG_GET, msg.astGlobalCfg[0].iID, null);
        }
        else
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GE_CTRL_GLOBALCFG_GET, null, null);
        }
        return false;
    }
    #endregion

    #region change role name
    public void HandleChangeRoleNameReq(string newName)
    {
        CSRoleRenameReq msg = new CSRoleRenameReq();
        // The new name is sent as bytes from FTableMgr.StringToBytes.
        msg.szName = FTableMgr.StringToBytes(newName);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDRoleRenameReq, msg);
    }

    /// <summary>
    /// On success the name is written to the account info, the raw and string player name, and the
    /// player's own entry in the friend list if present; listeners are told with
    /// GE_GLOBAL_UPDATEPOPMSG. An error code shows a tip and changes nothing.
    /// </summary>
    bool HandleChangeRoleNameRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSRoleRenameRsp msg = pkg.stRoleRenameRsp;
        if (msg == null)
        {
            FFileLogger.Log("HandleChangeRoleNameRes res = null");
            return false;
        }

        if (msg.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(msg.iEno), 2, 0, 0);
            return false;
        }

        FGlobalPlayerData.Instance.AccountInfo.szName = msg.szName;
        FGlobalPlayerData.Instance.PlayerNameBytes = msg.szName;
        FGlobalPlayerData.Instance.PlayerName = FTableMgr.BytesToString(ref msg.szName);

        FriendNewBaseInfo cPlayer = FGameRoot.Instance.friendSysManager.GetFriendById(FGlobalPlayerData.Instance.PlayerGid);
        if (cPlayer != null)
        {
            cPlayer.stRoleBaseInfo.szName = msg.szName;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GE_GLOBAL_UPDATEPOPMSG, null, null);

        return false;
    }
    #endregion

    #region change guild name

    public void HandleChangeGuildNameReq(string newName)
    {
        CSGuildRenameReq msg = new CSGuildRenameReq();
        msg.szName = FTableMgr.StringToBytes(newName);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDGuildRenameReq, msg);
    }

    /// <summary>
    /// On success only the cached self-guild name is updated, if guild details are loaded; the same
    /// event as for a role rename is fired.
    /// </summary>
    bool HandleChangeGuildNameRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSGuildRenameRsp msg = pkg.stGuildRenameRsp;
        if (msg == null)
        {
            FFileLogger.Log("HandleChangeGuildNameRes res = null");
            return false;
        }

        if (msg.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(msg.iEno), 2, 0, 0);
            return false;
        }
        if (FGuildManager.Instance.mSelfGuildDetailInfo != null)
        {
            FGuildManager.Instance.mSelfGuildDetailInfo.strName = FTableMgr.BytesToString(ref msg.szName);
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GE_GLOBAL_UPDATEPOPMSG, null, null);

        return false;
    }
    #endregion

    #region CreateRole
    /// <summary>
    /// 创建角色
    /// </summary>
    /// <param name="name"></param>
    public void HandleCreateRoleReq(string name)
    {
        // Null or empty names are ignored. A waiting popup is shown with HandleCreateRoleWaitOut
        // as its callback, and HandleLoginRes is registered with curLoginType forced to
        // Connect_Login, so a login response after creation runs the first-login branch and, on
        // success, HandleLoginSuccess. No TimeOperation timeout is started here.
        if (name != null && name.Length > 0)
        {
            FPopMsgMgr.Instance.Show(13, FTableMgr.Instance.GetPopMsgStr(201), HandleCreateRoleWaitOut, false);

            CSCreateRoleReq msg = new CSCreateRoleReq();
            msg.szRoleName = Encoding.UTF8.GetBytes(name);

            FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDLoginRes, this.HandleLoginRes);

            this.curLoginType = ELoginType.Connect_Login;

            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCreateRoleReq, msg);
        }
    }

    /// <summary>
    /// 创建角色回复
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    bool HandleCreateRoleRes(ushort msgID, ref CSMsgBody pkg)
    {
        // A null body returns without hiding the popup. Otherwise the popup is hidden and the code
        // handled: an existing role shows 700025, success sends a "registration" event through
        // GMSDK with the open id and login type, and other codes are logged and shown.
        CSCreateRoleRes msg = pkg.stCreateRoleRes;
        if (msg == null)
        {
            FFileLogger.Log("HandleCreateRoleRes msg = null");
            return true;
        }

        FFileLogger.Log("HandleCreateRoleRes nEno:" + msg.iEno.ToString());

        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);
        switch ((ErrorCode)msg.iEno)
        {
            case ErrorCode.ERR_WORLD_ONLY_ONE_ROLE://角色已存在
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700025), POPMSG_TYPE.OK);
                break;
            case ErrorCode.ERR_SUCCESS:
                GMSDK.Instance.sendAppsFlyerRichEvent("registration", "open id,event_value_1", 
                    MSDK.Instance.loginRetInfo.openid + "," 
                    + GMSDKUtility.getLoginTypeString(MSDK.Instance.loginRetInfo));
                break;
            default:
                FDebug.LogError("CreateRole res error: " + msg.iEno);
                FPopMsgMgr.Instance.Show(msg.iEno, POPMSG_TYPE.OK);//其他错误
                break;
        }

        return true;
    }

    private void HandleCreateRoleWaitOut(bool isTrue)
    {
        // Called from the create-role wait popup; it hides the create-role panel if present and
        // shows 700026.
        if (FFrontEndHUD.Instance.createRolePanel != null)
            FFrontEndHUD.Instance.createRolePanel.gameObject.SetActive(false);
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700026), POPMSG_TYPE.OK);
    }
    #endregion
    #region 签到

    private void HandleWeekSignReq(LoginRewardInfo data)
    {
        // Vip fields and stored login data are reset on every call, so a login with nothing to
        // claim leaves them at 0 and null.
        this.isPlatVip = 0;
        this.platVipAdd = 0;
        this.weekSignData = null;

        // 登入签到
        if (data != null && data.iReceived == 0 && data.iLoginDay >= 1)
        {
            FGameRoot.Instance.idipActiveMgr.HandleActityReq(WorkActivityIDs.HUODONGZHONGXIN);
            this.weekSignData = data;
            CSRoleTotalLoginReq msg = new CSRoleTotalLoginReq();
            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDGetTotalLoginReward, msg);
        }
    }

    /// <summary>
    /// 每周签到领取返回后返回前台
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    private bool HandleWeekSignRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSRoleTotalLoginRes msg = pkg.stRoleTotalLoginRes;
        if (msg == null || msg.stRoleTotalLoginRewardInfo == null)
        {
            FFileLogger.Log("[FLoginMgr]::HandleWeekSignRsp res is null");
            return true;
        }

        // bIsPlatVip 250 triggers one resend with the stored login data: reqAgainCnt goes from 1
        // to 0. A second 250 is accepted and stored as the vip value.
        if (msg.bIsPlatVip == 250 && this.reqAgainCnt > 0)
        {
            this.reqAgainCnt--;
            HandleWeekSignReq(this.weekSignData);
            return true;
        }

        this.weekSignReward = msg.stRoleTotalLoginRewardInfo;
        this.isPlatVip = msg.bIsPlatVip;
        this.platVipAdd = msg.bPlatVipAddition;
        FDebug.Log("[FLoginMgr]::HandleWeekSignRsp weekSignReward");

        return true;
    }

    public void HandleGetLoginGiftReq()
    {
        // Only clears the stored login reward data.
        this.weekSignData = null;
    }

    /// <summary>
    /// 每周签到领取返回后返回前台
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    private bool HandleGetLoginGiftRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSGetLoginRewardRsp msg = pkg.stGetLoginRewardRsp;
        if (msg == null)
        {
            FDebug.Log("HandleGetLoginGiftRes res is null");
            return false;
        }
        // Code 0 is accepted silently; any other code is shown in an OK popup and logged.
        switch (msg.iEno)
        {
            case 0:
                break;
            default:
                FPopMsgMgr.Instance.Show(msg.iEno, POPMSG_TYPE.OK);
                FDebug.Log(msg.iEno.ToString());
                break;

        }
        return false;
    }
    #endregion

    #region 排行榜
    /// <summary>
    /// 区服信息返回
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    private bool HandleZoneRoleInfoRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSZoneRoleInfoRsp msg = pkg.stZoneRoleInfoRsp;
        if (msg == null)
        {
            FDebug.Log("HandleZoneRoleInfoRes res is null");
            return false;
        }
        switch (msg.iEno)
        {
            case 0:
                // On success the zone list replaces AryLocalChn; any error code is shown in a
                // popup.
                FGlobalMiscData.AryLocalChn = msg.ZoneList;
                break;
            default:
                FPopMsgMgr.Instance.Show(msg.iEno, POPMSG_TYPE.OK);
                break;
        }
        return false;
    }
    #endregion

    #region RecallPlayerAddition

    bool HandleSweepInfoChange(ushort msgID, ref CSMsgBody pkg)
    {
        CSSweepInfoChangeRsp msg = pkg.stSweepInfoChangeRsp;

        // Only checks for a null body; it changes no state and returns false either way.
        if (msg == null)
        {
            FDebug.Log("HandleZoneRoleInfoRes res is null");
            return false;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// 月度签到
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    public bool HandleMonthSignCfgRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSUsrMonthSignCfgRsp msg = pkg.stMonthSignAwardCfgRsp;
        if (msg == null)
        {
            FFileLogger.LogError("[FLoginMgr]:HandleMonthSignCfgRsp CSRoleSigingRes is NULL.");
            return true;
        }

        // ERR_FAILED is only logged; the response is still stored below.
        if (msg.iErrNo == (int)ErrorCode.ERR_FAILED)
        {
            FFileLogger.LogError("[FLoginMgr]:HandleMonthSignCfgRsp ErrNo = " + msg.iErrNo);
        }

        FFileLogger.Log("[FLoginMgr]:HandleMonthSignCfgRsp Month = " + msg.iMonth);

        this.monthSignCfgInfo = msg;
        return false;
    }

    public bool HandleMonthSignRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSRoleSigingRes msg = pkg.stRoleSigingRes;
        if (msg == null)
        {
            FFileLogger.LogError("[FLoginMgr]:HandleMonthSignRsp CSRoleSigingRes is NULL.");
            return true;
        }

        FFileLogger.Log("[FLoginMgr]:HandleMonthSignRsp IsMonthSignToday = " + msg.chTodaySiginged + " chNum = " + msg.stRoleSigingInfo.chNum);

        // Stores the progress and today's flag; any value other than 1 turns off IsShowMonthSign.
        this.monthSignInfo = msg.stRoleSigingInfo;
        this.IsMonthSignToday = msg.chTodaySiginged;
        if (IsMonthSignToday != 1)
        {
            IsShowMonthSign = false;
        }

        return false;
    }

    #region boradcast
    /// <summary>
    /// 公告返回
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    public bool HandleGetBroadcastRsp(ushort msgID, ref CSMsgBody pkg)
    {
        MsgID msgId = (MsgID)msgID;
        // Replies with any other message id are ignored.
        if (msgId != MsgID.MsgIDGetBroadcastRes)
            return true;
        // The new response replaces the old one, sysNotices is rebuilt from its LOGIN_NOTICE
        // entries, and lastTime is reset so expiry in UpdateBroadCast restarts from this moment.
        broadcastInfo = pkg.stGetBroadcastRes;
        sysNotices.Clear();
        for (int i = 0; i < broadcastInfo.iNum; i++)
        {
            if (broadcastInfo.astBroadcast[i].chType == (int)BroadcastType.LOGIN_NOTICE)
            {
                sysNotices.Add(broadcastInfo.astBroadcast[i]);
            }
        }
        lastTime = UnityEngine.Time.realtimeSinceStartup;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.GE_BROADCAST_UPDATE, null, null);
        return true;
    }

    #endregion

    #region upload log

    /// <summary>
    /// Uploads every file in the log folder when the server asks. It stops when the body is null,
    /// when the connection is not Connected (message 557), or when iNetType is 2 without a
    /// local-area (Wi-Fi) connection.
    /// </summary>
    bool HandleUploadLogNotify(ushort msgID, ref CSMsgBody pkg)
    {
        CSUploadLogFileNtf msg = pkg.stUploadLogFileNtf;
        if (msg == null)
        {
            FFileLogger.Log("FLoginMgr::HandleUploadLogNotify\tCSUploadLogFileNtf is null");
            return true;
        }
        NetState curNetState = FGameRoot.Instance.gcpConnection.GetNetState();
        if (curNetState != NetState.Connected)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(557), POPMSG_TYPE.OK);
            return true;
        }
        if (msg.iNetType == 2 && Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(104) + ":" + FTableMgr.Instance.GetPopMsgStr(464), POPMSG_TYPE.OK);
            return true;
        }

        string logPath = FGlobalConfig.LogDir();
        if (!Directory.Exists(logPath))
        {
            Directory.CreateDirectory(logPath);
        }

        int cSharedBufferBytes = 300 * 1024;
        DirectoryInfo dirInfo = new DirectoryInfo(logPath);
        // PlayerPrefs keeps, under each file name, the last iUploadID it was uploaded for, so a
        // repeated notice with the same id skips files already sent.
        foreach (FileInfo nextFile in dirInfo.GetFiles())
        {
            if (PlayerPrefs.GetInt(nextFile.Name, -1) == msg.iUploadID)
            {
                continue;
            }	

            long fileLen = nextFile.Length;
            long logFileHasRead = 0;
            FileStream fileStream = null;
            BinaryReader binaryReader = null;
            try
            {
                fileStream = new FileStream(nextFile.FullName, FileMode.Open);
                binaryReader = new BinaryReader(fileStream);
                // Part count is the file length divided by 300 KB (307200 bytes), rounded up.
                // Example: 700000 bytes gives 3 parts of 307200, 307200 and 85600 bytes. An empty
                // file has 0 parts, sends nothing and is still marked.
                int totalPart = (int)(fileLen / cSharedBufferBytes + (fileLen % cSharedBufferBytes > 0 ? 1 : 0));
                int curPart = 1;
                while (logFileHasRead != fileLen)
                {
                    if ((logFileHasRead + cSharedBufferBytes) > fileLen)
                    {
                        UploadLogFilePieceByPiece(binaryReader, totalPart, curPart, (int)(fileLen - logFileHasRead));
                        logFileHasRead = fileLen;
                    }
                    else
                    {
                        UploadLogFilePieceByPiece(binaryReader, totalPart, curPart, cSharedBufferBytes);
                        logFileHasRead += cSharedBufferBytes;
                    }
                    ++curPart;
                }
                // The file is marked only after all parts are sent; after an exception it stays
                // unmarked, so the next notice with the same id sends it again.
                PlayerPrefs.SetInt(nextFile.Name, msg.iUploadID);
            }
            catch (Exception ex)
            {
                FFileLogger.Log(String.Format("FLoginMgr::HandleUploadLogNotify\tUploadFailed.Name:{0}, ex.Message:{1}", nextFile.Name, ex.Message));
            }
            finally
            {
                // Reader and stream are closed in finally, whether the upload finished or threw.
                if (binaryReader != null)
                {
                    binaryReader.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// UploadLogFilePieceByPiece
    /// </summary>
    /// <param name="logReader"></param>
    /// <param name="length"></param>
    private void UploadLogFilePieceByPiece(BinaryReader logReader, int totalPart, int curPart, int length)
    {
        // Reads the next length bytes from the current position, Base64-encodes them, and passes
        // them with their 1-based part number and the total to BeaconUploadLog.
        byte[] buffer = logReader.ReadBytes(length);
        FGlobalMiscData.Instance.BeaconUploadLog(Convert.ToBase64String(buffer), totalPart, curPart);
    }
    #endregion
}
