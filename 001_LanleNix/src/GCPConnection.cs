/*
 * Runs a client connection over the TGCP API and supplies two queue wrappers. _StartConnection
 * builds a fresh TGCPAPI from the MSDK login result, configures it, then calls Start. UpdateState
 * then polls Update, reads the event flags, and on each pass sends at most one queued message and
 * receives at most one. Received buffers are unpacked with TdrUtil and go through OnRecvMsgWrap;
 * the OnRecvMsg override hands them to FNetMsgManager, while failures go to OnException or
 * OnSingleDisconnected. _tgcpAPI is shared by all these paths: each init tears down any previous
 * instance first, and _CloseConnection and OnDisconnected set it to null, which UpdateState and
 * GetLastError check.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class GCPConnection : ConnectionBase
{
    // TGCP API
    protected Apollo.TGCPAPI _tgcpAPI = null;
    /// <summary>
    /// Filled by each _tgcpAPI.Update call in UpdateState, and replaced with a zeroed struct
    /// whenever an init method creates a new TGCPAPI.
    /// </summary>
    protected Apollo.TGCPEvent _tgcpEvents;
    /// <summary>
    /// Only gates the log line written when an UpdateState pass finds the send-ready flag clear;
    /// nothing in this class sets it.
    /// </summary>
    protected bool isLogSendFull = false;

    /// <summary>
    /// Passed unchanged as the third argument of set_security_info by each of the three init
    /// methods, together with the AES method and in-server key mode below.
    /// </summary>
    protected string _tgcpDh_p = "89C2EA4328D07E1E1639BDFC4808FB7CF07427E04483672F95A0F45ADBFA64826E6F81CFCEB2D3A3A0D2B3F4C021EBC93E2CBF7687AD5B012CA0A497FAF487AB";
    /// <summary>
    /// The service id is the first argument, and _tgcpSOCKET_BUFFER_SIZE (1024 * 1024 * 2 =
    /// 2,097,152) is the fourth argument, of create_and_init and create_and_init_string in every
    /// init method.
    /// </summary>
    protected int _tgcpServiceId = 2;
    protected Apollo.eEncryptMethod _tgcpEncMethod = Apollo.eEncryptMethod.TGCP_ENCRYPT_METHOD_AES;
    protected Apollo.eKeyMaking _tgcpKeyMode = Apollo.eKeyMaking.TGCP_KEY_MAKING_INSVR;
    protected int _tgcpSOCKET_BUFFER_SIZE = 1024 * 1024 * 2;

    protected override void Awake()
    {
        base.Awake();
    }
    /// <summary>
    /// Builds a new TGCPAPI from MSDK.Instance.loginRetInfo in a fixed order: tear down the old
    /// instance, pick the account type from the platform, create and init with the openid as a
    /// string, set the auth type and security info, and set the refresh token when one is present.
    /// Returns false at the first step that fails; a failure after the teardown leaves _tgcpAPI
    /// holding the new instance.
    /// </summary>
    protected bool InitTGCP()
    {
        LoginRetInfo retInfo = MSDK.Instance.loginRetInfo;
        if (retInfo == null)
        {
            FDebug.LogError("InitTGCP failed, _msdkRetInfo is null!");
            return false;
        }

        // The old instance is shut down in the order CloseConnection, Stop, Fini, Destroy before
        // being replaced, the same order _CloseConnection uses.
        if(_tgcpAPI != null)
        {
            _tgcpAPI.CloseConnection();
            _tgcpAPI.Stop();
            _tgcpAPI.Fini();
            _tgcpAPI.Destroy();
        }
        _tgcpAPI = new Apollo.TGCPAPI();
        _tgcpEvents = new Apollo.TGCPEvent();

        // Only the three platforms below set accType and accValue; any other platform leaves
        // accType at NONE and accValue null.
        Apollo.eAccountType accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_NONE;
        Byte[] accValue = null;
        // QQ 平台
        if (retInfo.platform == PlatformType.QQ)
        {
            accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_QQ_OPENID;
            accValue = System.Text.Encoding.Default.GetBytes("YOUR_QQ_APPID");
        }
        // 微信 平台
        else if (retInfo.platform == PlatformType.Weixin)
        {
            accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_WX_OPENID;
            accValue = System.Text.Encoding.Default.GetBytes("YOUR_WX_APPID");
        }
        else if (retInfo.platform == PlatformType.Guest)
        {
            accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_GUEST_OPENID;
            accValue = System.Text.Encoding.Default.GetBytes("G_YOUR_QQ_APPID");
        }

        int ret = 0;
        // This check runs after the new TGCPAPI exists. On failure the player gets a popup whose
        // button callback, CALLBACK_RETURNTO_LOGIN, leaves for the login level.
        if (string.IsNullOrEmpty(retInfo.openid) || string.IsNullOrEmpty(retInfo.accessToken))
        {
            FFileLogger.LogError("TGCP init failed openid or accesstoken is null or empty! ");
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(831), POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(235), CALLBACK_RETURNTO_LOGIN);
            return false;
        }
        // Encoding.Default depends on the platform and runtime, so the token's byte form follows
        // that default rather than a fixed encoding.
        Byte[] inAccessToken = System.Text.Encoding.Default.GetBytes(retInfo.accessToken);

        // The openid goes in as a string here. InitTGCP_Calsaria passes 0 and sets the openid
        // afterwards instead.
        ret = _tgcpAPI.create_and_init_string(_tgcpServiceId, accValue, accValue.Length, _tgcpSOCKET_BUFFER_SIZE, accType, retInfo.openid, inAccessToken, inAccessToken.Length);
        if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
        {
            FFileLogger.LogError("TGCP init failed: " + (TGCP_ERROR)ret);
            return false;
        }
        // The unconditional call after this block also sets TGCP_AUTH_NONE, so in this method the
        // auth type ends as NONE whatever IsPvpsvrConnection returns.
        if (IsPvpsvrConnection())
        {
            _tgcpAPI.set_authtype(Apollo.eAuthType.TGCP_AUTH_NONE);
        }

        // 测试环境跳过SSO的发放
        _tgcpAPI.set_authtype(Apollo.eAuthType.TGCP_AUTH_NONE);

        // Any non-success code here fails init after only a log entry, with no popup.
        ret = _tgcpAPI.set_security_info(_tgcpEncMethod, _tgcpKeyMode, _tgcpDh_p);
        if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
        {
            FFileLogger.LogError("TGCP set_security_info failed: " + (TGCP_ERROR)ret);
            return false;
        }

        // A missing refresh token is skipped rather than treated as an error, but a rejected one
        // fails init.
        if (!string.IsNullOrEmpty(retInfo.refreshToken))
        {
            Byte[] inRefreshToken = System.Text.Encoding.Default.GetBytes(retInfo.refreshToken);
            // 最后一个参数 是否强制刷新 false
            ret = _tgcpAPI.set_refresh_token(inRefreshToken, inRefreshToken.Length, 0);
            if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
            {
                FFileLogger.LogError("TGCP set_refresh_token failed: " + (TGCP_ERROR)ret);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Ignores confirm and always calls ExitToLevelLogin, so any answer to the popup leads back to
    /// the login level.
    /// </summary>
    public void CALLBACK_RETURNTO_LOGIN(bool confirm)
    {
        FGameRoot.Instance.ExitToLevelLogin();
    }

    /// <summary>
    /// Drains pending TGCP events. nEvents starts at the first pass's event_num and afterwards
    /// becomes the smaller of itself and the new event_num, so it never grows. Each handled queue,
    /// token, send or receive event subtracts one, and the loop repeats while any remain. Example:
    /// event_num 3 with the send and receive flags set leaves nEvents at 1, so Update runs again.
    /// If that pass reports event_num 1 with only the receive flag, nEvents drops to 0 and the loop
    /// ends.
    /// </summary>
    protected override void UpdateState()
    {
        if(_tgcpAPI == null)
        {
            return;
        }
        uint nEvents = 0;
        do
        {
            // A non-zero Update result is treated as a dropped connection and ends the method
            // before any flag is read.
            int ret = _tgcpAPI.Update(ref _tgcpEvents);
            if (ret != 0)
            {
                OnSingleDisconnected(ret);
                return;
            }
            // 本次需要处理的事件数
            if (nEvents == 0)
            {
                // nEvents is 0 here only on the first pass, because the loop exits as soon as it
                // reaches 0.
                nEvents = _tgcpEvents.event_num;
            }
            else
            {
                nEvents = _tgcpEvents.event_num < nEvents ? _tgcpEvents.event_num : nEvents;
            }
            // 全是0，没有任何事件，不用设置下一次Update的事件
            if ((_tgcpEvents.events & 0x3f) == 0)
            {
                // Only the low six flag bits (mask 0x3f) count. With none of them set, the loop
                // ends after this pass even if event_num was non-zero.
                nEvents = 0;
            }

            if (nEvents > 0)
            {
                // Server-full and stopped-by-server are reported at Low level and break out of the
                // loop without a decrement, so no send or receive happens on that pass.
                if ((_tgcpEvents.events & ((1u << ((int)TGCP_EVENTS.TGCP_EVENT_SVR_ISFULL)))) > 0)
                {
                    OnException("svr is full", NetExceptionLvl.Low);
                    break;
                }
                // 事件1：连接关闭
                if ((_tgcpEvents.events & ((1u << ((int)TGCP_EVENTS.TGCP_EVENT_STOPED_BY_SVR)))) > 0)
                {
                    OnException("close by svr " + _tgcpAPI.GetServerStopReason(), NetExceptionLvl.Low);
                    break;
                }
                // 事件2：进队通知
                if ((_tgcpEvents.events & ((1u << ((int)TGCP_EVENTS.TGCP_EVENT_ENTER_QUEUE)))) > 0)
                {
                    // 在里面等着吧
                    Apollo.QueueNotify queueNotify = _tgcpAPI.GetQueue();
                    // The queue position is only reported; the pass goes on to the token, send and
                    // receive checks.
                    OnException("in queue: " + queueNotify.pos + " length:" + queueNotify.queue_len, NetExceptionLvl.Low);
                    nEvents--;
                }
                // 事件3：AccessToken过期
                if ((_tgcpEvents.events & ((1u << ((int)TGCP_EVENTS.TGCP_EVENT_ACCESS_TOEKN_EXPIRED)))) > 0)
                {
                    // GetAccessToken writes into a 512-byte buffer, with bufSize as its in/out
                    // length. The token is not used further here, and a non-zero result returns
                    // from UpdateState without a disconnect call.
                    byte[] buf = new byte[512];
                    int bufSize = buf.Length;
                    // 重新获取AccessToken
                    if (_tgcpAPI.GetAccessToken(buf, ref bufSize) != 0)
                    {
                        return;
                    }
                    nEvents--;
                }
                // 事件4：可以发了
                if ((_tgcpEvents.events & ((1u << ((int)TGCP_EVENTS.TGCP_EVENT_IS_SEND_READY)))) > 0)
                {
                    // OnConnectedWrap runs for both the send-ready and the receivable flag.
                    // SendAMsg handles at most the head of the queue, and a non-zero result from a
                    // packing or send error ends the loop.
                    OnConnectedWrap();
                    if (SendAMsg() != 0)
                    {
                        break;
                    }
                    nEvents--;
                }
                else
                {
                    if(isLogSendFull)
                        FPVPFileLogger.LogError("发送缓冲区已满");
                }

                // 事件5：可以读了
                if ((_tgcpEvents.events & ((1u << ((int)TGCP_EVENTS.TGCP_EVENT_IS_RECVABLE)))) > 0)
                {
                    // A receive or unpack failure ends the loop. A successful call that returns
                    // zero bytes gives 0 and still counts as a handled event.
                    OnConnectedWrap();
                    if (RecvMsg() != 0)
                    {
                        break;
                    }
                    nEvents--;
                }
            }
        }
        while (nEvents > 0);
    }
    /// <summary>
    /// 使用TGCP连接
    /// </summary>
    /// <param name="url">服务器地址</param>
    protected override void _StartConnection(string url)
    {
        // The Calsaria variant is the init that is actually used. InitTGCP and
        // InitTGCP_Calsaria_Auth_None are not called from here.
        if (!InitTGCP_Calsaria())
        {
            // On init failure OnSingleDisconnected receives -2000, and Start is never called.
            FFileLogger.LogError("TGCP Start Connection failed, init tgcp failed! ");
            OnSingleDisconnected(-2000);
            return;
        }
        // The heartbeat is reset before Start; OnDisconnected resets it again after a drop.
        ResetHeartBearter();

        FFileLogger.Log("_StartConnection: " + url);
        // 链接服务器
        int ret = _tgcpAPI.Start(url);
        // A non-success Start is reported through OnSingleDisconnected with the TGCP code. Success
        // only means the attempt has begun.
        if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
        {
            FFileLogger.LogError("TGCP Start Connection failed: " + (TGCP_ERROR)ret + ", url=" + url);
            OnSingleDisconnected(ret);
            return;
        }
        //这个连接的过程是通过 update 来判断是否连接成功
    }
    /// <summary>
    /// Tears down in the same order as the init methods, then clears _tgcpAPI. After that
    /// UpdateState returns at once and GetLastError returns an empty string.
    /// </summary>
    protected override void _CloseConnection()
    {
        if (_tgcpAPI != null)
        {
            _tgcpAPI.CloseConnection();
            _tgcpAPI.Stop();
            _tgcpAPI.Fini();
            _tgcpAPI.Destroy();
            _tgcpAPI = null;

        }
    }
    /// <summary>
    /// Drops the _tgcpAPI reference before the base handling, so later UpdateState calls do nothing
    /// until a new connection is started.
    /// </summary>
    protected override void OnDisconnected(int retError)
    {
        _tgcpAPI = null;
        base.OnDisconnected(retError);

        ResetHeartBearter();
    }

    protected virtual void ResetHeartBearter()
    {
        FNetMsgManager.Instance.ResetHeartBeater(); 
    }

    /// <summary>
    /// Sends the head of _sendQueue, peeking first so the message is removed only once its outcome
    /// is known. Returns 0 when the queue is empty, after a successful send, or when the
    /// buffer-full code -25 led to Flush. Returns -1 on a packing error and the TGCP code on any
    /// other send error. A queued message leaves the queue in every branch, so a call never retries
    /// it.
    /// </summary>
    protected virtual int SendAMsg()
    {
        if (_sendQueue.Count <= 0)
        {
            return 0;
        }

        SendInfo msg = _sendQueue.Peek();
        int sendLength = 0;
        // TdrUtil packs the message into the shared _sendBuffer and reports the packed size
        // through sendLength, which then bounds the Send call.
        tsf4g_tdr_csharp.TdrError.ErrorType errType = TdrUtil.MsgToBuffer(msg, _sendBuffer, ref sendLength);
        if (errType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            FFileLogger.LogError("TdrUnil Msg to Buffer failed: " + errType + " msg:" + msg.msgID);
            OnException("Data pack error " + errType, NetExceptionLvl.Mid);
            _sendQueue.Dequeue();
            return -1;
        }

        int ret = _tgcpAPI.Send(_sendBuffer, sendLength, 0 /*即时发送*/);
        if (ret == (int)TGCP_ERROR.TGCP_SUCCESS)
        {
            _sendQueue.Dequeue();
        }
        else if (ret == -25 /*缓冲区不足*/)
        {
            // 这里直接调用flush，否则可能发生死循环
            _tgcpAPI.Flush();
            // Because 0 is returned, UpdateState counts the send-ready event as handled and keeps
            // looping.
            ret = 0;    // 就不检验Flush的结果
            _sendQueue.Dequeue();
        }
        else
        {
            //意外错误后消息移除队列
            OnException("SendAMsg error:" + (TGCP_ERROR)ret + ",msg:" + msg.msgID, NetExceptionLvl.Low);
            // The returned non-zero code makes UpdateState break out of its loop.
            _sendQueue.Dequeue();
        }

        return ret;
    }

    /// <summary>
    /// Receives one message into _recvBuffer; recvLength goes in as the buffer capacity and comes
    /// back as the received size. The bytes are unpacked with TdrUtil into a new RecvInfo and
    /// passed to OnRecvMsgWrap. Returns the TGCP code on failure, 0 when nothing arrived or a
    /// message was delivered, and -1 when unpacking fails.
    /// </summary>
    protected virtual int RecvMsg()
    {
        int recvLength = _recvBuffer.Length;
        int ret = _tgcpAPI.Recv(_recvBuffer, ref recvLength, 0/*即时接收*/);
        if (ret != (int)TGCP_ERROR.TGCP_SUCCESS || recvLength <= 0)
        {
            return ret;
        }

        RecvInfo recvInfo = new RecvInfo();
        recvInfo.msgBody = new protocol.CSMsgBody(); //缺了这个ui 注册接口不起作用
        recvInfo.len = recvLength;
        tsf4g_tdr_csharp.TdrError.ErrorType errType = TdrUtil.BufferToMsg(ref recvInfo.msgID, ref recvInfo.msgBody, _recvBuffer, recvLength);
        if (errType != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            FFileLogger.LogError("Unpack Msg fail: " + (protocol.MsgID)recvInfo.msgID + "  len:" + recvLength + "  error:" + errType);
            OnException("Data unpack error " + recvInfo.msgID, NetExceptionLvl.Mid);
            return -1;
        }

        OnRecvMsgWrap(recvInfo);

        return ret;
    }

    /// <summary>
    /// Forwards the unpacked message ID and body to FNetMsgManager.HandleRawMsg.
    /// </summary>
    protected override void OnRecvMsg(RecvInfo recvInfo)
    {
        FNetMsgManager.Instance.HandleRawMsg(recvInfo.msgID, recvInfo.msgBody);
    }

    /// <summary>
    /// Low only writes a warning to the log. Mid logs an error and shows an OK popup. High does the
    /// same but attaches CALLBACK_QUIT, so confirming the popup quits the application. Any other
    /// level produces no output.
    /// </summary>
    protected override void OnException(string exception, NetExceptionLvl lvl = NetExceptionLvl.Low)
    {
        switch (lvl)
        {
            case NetExceptionLvl.Low:
                Debug.LogWarning(this + "[Net]: " + exception);
                break;
            case NetExceptionLvl.Mid:
                Debug.LogError(this + "[Net]: " + exception);
                FPopMsgMgr.Instance.Show("[Net]: " + exception, POPMSG_TYPE.OK);
                break;
            case NetExceptionLvl.High:
                Debug.LogError(this + "[Net]: " + exception);
                FPopMsgMgr.Instance.Show("[Net]: " + exception, POPMSG_TYPE.OK, string.Empty, CALLBACK_QUIT);
                break;
        }
    }
    /// <summary>
    /// Quits whatever the confirmed value is.
    /// </summary>
    void CALLBACK_QUIT(bool confirmed)
    {
        Application.Quit();
    }

    public override string GetLastError()
    {
        if (_tgcpAPI != null)
        {
            // Reports the TDR error string kept by the current TGCPAPI; with no instance the
            // result is empty.
            return _tgcpAPI.GetTdrLastErrorString();
        }
        else
        {
            return string.Empty;
        }
    }

    public virtual bool IsPvpsvrConnection()
    {
        // Returns false in this class. When a derived class returns true, every init method sets
        // TGCP_AUTH_NONE.
        return false;
    }

    /// <summary>
    /// Follows the same sequence as InitTGCP, with three differences. accValue is replaced by a
    /// fixed string for every platform. The openid is set after init through SetOpenIDAccount.
    /// TGCP_AUTH_NONE is set only when IsPvpsvrConnection returns true.
    /// </summary>
    protected bool InitTGCP_Calsaria()
    {
        LoginRetInfo retInfo = MSDK.Instance.loginRetInfo;
        if (retInfo == null)
        {
            FDebug.LogError("InitTGCP failed, _msdkRetInfo is null!");
            return false;
        }

        if (_tgcpAPI != null)
        {
            _tgcpAPI.CloseConnection();
            _tgcpAPI.Stop();
            _tgcpAPI.Fini();
            _tgcpAPI.Destroy();
        }
        _tgcpAPI = new Apollo.TGCPAPI();
        _tgcpEvents = new Apollo.TGCPEvent();

        Apollo.eAccountType accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_NONE;
        Byte[] accValue = null;
        // QQ 平台
        if (retInfo.platform == PlatformType.QQ)
        {
            accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_QQ_OPENID;
            accValue = System.Text.Encoding.Default.GetBytes("YOUR_QQ_APPID");
        }
        // 微信 平台
        else if (retInfo.platform == PlatformType.Weixin)
        {
            accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_WX_OPENID;
            accValue = System.Text.Encoding.Default.GetBytes("YOUR_WX_APPID");
        }
        else if (retInfo.platform == PlatformType.Guest)
        {
            accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_GUEST_OPENID;
            accValue = System.Text.Encoding.Default.GetBytes("G_YOUR_QQ_APPID");
        }
        // Overwrites the platform's accValue, so the branches above only decide accType.
        accValue = System.Text.Encoding.Default.GetBytes("fenbevo");

        int ret = 0;
        if (string.IsNullOrEmpty(retInfo.openid) || string.IsNullOrEmpty(retInfo.accessToken))
        {
            FFileLogger.LogError("TGCP init failed openid or accesstoken is null or empty! ");
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(831), POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(235), CALLBACK_RETURNTO_LOGIN);
            return false;
        }
        Byte[] inAccessToken = System.Text.Encoding.Default.GetBytes(retInfo.accessToken);

        ret = _tgcpAPI.create_and_init(_tgcpServiceId, accValue, accValue.Length, _tgcpSOCKET_BUFFER_SIZE, accType, 0, inAccessToken, inAccessToken.Length);
        if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
        {
            FFileLogger.LogError("TGCP init failed: " + (TGCP_ERROR)ret);
            return false;
        }

        // The openid is registered under the WX openid account type whatever accType was chosen. A
        // failure here is raised at High level, so its popup quits the application, unlike the
        // create, security and refresh-token failures, which only log.
        ret = _tgcpAPI.SetOpenIDAccount(Apollo.eAccountType.TGCP_ACCOUNT_TYPE_WX_OPENID, retInfo.openid);
        if(ret != (int)TGCP_ERROR.TGCP_SUCCESS)
        {
            OnException("TGCP SetOpenIDAccount failed: " + (TGCP_ERROR)ret, NetExceptionLvl.High);
            return false;
        }

        if (IsPvpsvrConnection())
        {
            _tgcpAPI.set_authtype(Apollo.eAuthType.TGCP_AUTH_NONE);
        }

        ret = _tgcpAPI.set_security_info(_tgcpEncMethod, _tgcpKeyMode, _tgcpDh_p);
        if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
        {
            FFileLogger.LogError("TGCP set_security_info failed: " + (TGCP_ERROR)ret);
            return false;
        }

        if (!string.IsNullOrEmpty(retInfo.refreshToken))
        {
            Byte[] inRefreshToken = System.Text.Encoding.Default.GetBytes(retInfo.refreshToken);
            // 最后一个参数 是否强制刷新 false
            ret = _tgcpAPI.set_refresh_token(inRefreshToken, inRefreshToken.Length, 0);
            if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
            {
                FFileLogger.LogError("TGCP set_refresh_token failed: " + (TGCP_ERROR)ret);
                return false;
            }
        }

        return true;
    }

    



    /// <summary>
    /// 创建tgcp连接的流程就这几步
    /// </summary>
    protected bool InitTGCP_Calsaria_Auth_None()
    {
        // Same steps as InitTGCP, except that TGCP_AUTH_NONE is set only when IsPvpsvrConnection
        // returns true.
        LoginRetInfo retInfo = MSDK.Instance.loginRetInfo;
        if (retInfo == null)
        {
            FDebug.LogError("InitTGCP failed, _msdkRetInfo is null!");
            return false;
        }

        if (_tgcpAPI != null)
        {
            _tgcpAPI.CloseConnection();
            _tgcpAPI.Stop();
            _tgcpAPI.Fini();
            _tgcpAPI.Destroy();
        }
        _tgcpAPI = new Apollo.TGCPAPI();
        _tgcpEvents = new Apollo.TGCPEvent();

        Apollo.eAccountType accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_NONE;
        Byte[] accValue = null;
        // QQ 平台
        if (retInfo.platform == PlatformType.QQ)
        {
            accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_QQ_OPENID;
            accValue = System.Text.Encoding.Default.GetBytes("YOUR_QQ_APPID");
        }
        // 微信 平台
        else if (retInfo.platform == PlatformType.Weixin)
        {
            accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_WX_OPENID;
            accValue = System.Text.Encoding.Default.GetBytes("YOUR_WX_APPID");
        }
        else if (retInfo.platform == PlatformType.Guest)
        {
            accType = Apollo.eAccountType.TGCP_ACCOUNT_TYPE_GUEST_OPENID;
            accValue = System.Text.Encoding.Default.GetBytes("G_YOUR_QQ_APPID");
        }

        int ret = 0;
        if (string.IsNullOrEmpty(retInfo.openid) || string.IsNullOrEmpty(retInfo.accessToken))
        {
            FFileLogger.LogError("TGCP init failed openid or accesstoken is null or empty! ");
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(831), POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(235), CALLBACK_RETURNTO_LOGIN);
            return false;
        }
        Byte[] inAccessToken = System.Text.Encoding.Default.GetBytes(retInfo.accessToken);

        ret = _tgcpAPI.create_and_init_string(_tgcpServiceId, accValue, accValue.Length, _tgcpSOCKET_BUFFER_SIZE, accType, retInfo.openid, inAccessToken, inAccessToken.Length);
        if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
        {
            FFileLogger.LogError("TGCP init failed: " + (TGCP_ERROR)ret);
            return false;
        }
        if (IsPvpsvrConnection())
        {
            _tgcpAPI.set_authtype(Apollo.eAuthType.TGCP_AUTH_NONE);
        }

        ret = _tgcpAPI.set_security_info(_tgcpEncMethod, _tgcpKeyMode, _tgcpDh_p);
        if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
        {
            FFileLogger.LogError("TGCP set_security_info failed: " + (TGCP_ERROR)ret);
            return false;
        }

        if (!string.IsNullOrEmpty(retInfo.refreshToken))
        {
            Byte[] inRefreshToken = System.Text.Encoding.Default.GetBytes(retInfo.refreshToken);
            // 最后一个参数 是否强制刷新 false
            ret = _tgcpAPI.set_refresh_token(inRefreshToken, inRefreshToken.Length, 0);
            if (ret != (int)TGCP_ERROR.TGCP_SUCCESS)
            {
                FFileLogger.LogError("TGCP set_refresh_token failed: " + (TGCP_ERROR)ret);
                return false;
            }
        }

        return true;
    }
}

/// <summary>
/// A thin FNetQueue wrapper over Queue&lt;T&gt; with no locking. Peek and Dequeue on an empty queue
/// throw InvalidOperationException from Queue&lt;T&gt;.
/// </summary>
public class FQueue<T> : FNetQueue<T>
{
    private Queue<T> queue;
    public FQueue()
    {
        queue = new Queue<T>();
    }
    public int Count { get { return queue.Count; } }

    public T Peek()
    {
        return queue.Peek();
    }

    public void Enqueue(T obj)
    {
        queue.Enqueue(obj);
    }

    public T Dequeue()
    {
        return queue.Dequeue();
    }

    public void Clear()
    {
        queue.Clear();
    }
}

/// <summary>
/// Same operations as FQueue, each under one lock on a private object. Each call is atomic on its
/// own, but a Count check followed by Peek or Dequeue takes the lock twice, so another thread can
/// change the queue in between.
/// </summary>
public class FConcurrentQueue<T> : FNetQueue<T>
{
    private Queue<T> queue;
    private readonly object syncLock = new object();
    public FConcurrentQueue()
    {
        queue = new Queue<T>();
    }

    public int Count
    {
        get
        {
            lock (syncLock)
                return queue.Count;
        }
    }

    public T Peek()
    {
        lock (syncLock)
            return queue.Peek();
    }

    public void Enqueue(T obj)
    {
        lock (syncLock)
            queue.Enqueue(obj);
    }

    public T Dequeue()
    {
        lock (syncLock)
            return queue.Dequeue();
    }

    public void Clear()
    {
        lock (syncLock)
            queue.Clear();
    }
}
