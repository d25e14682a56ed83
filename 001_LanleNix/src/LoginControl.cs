/// <summary>
/// LoginControl
/// 处理MSDK消息及与后端连接认证，处理完毕后启动前端Scene
/// </summary>
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Drives the login scene from sign-in to loading the FrontEnd scene. GMSDK login leads to a server
/// list built from the CDN config, then the LOGIN_GMSDK_OVER and LOGIN_GLOGIN_OVER events, which
/// this component fires and also listens to itself. The older MSDK and TCLS handlers follow the
/// same steps through their own callbacks. Two flags gate the stages: isLoginProcessLoaded lets the
/// server-list stage start once, and isLoginProcessFinished plus a finished or absent notice lets
/// CheckLoadNextScene load the next scene.
/// </summary>
public class LoginControl : MonoBehaviour, IEventListener
{
    #region Fields

    /// <summary>
    /// Awake activates loginButtonGroup, and setButtonGroup enables or greys its UIButton children
    /// according to the stored user-policy preference.
    /// </summary>
    [Tooltip("安卓下的登录按钮组")]
    public GameObject loginButtonGroup;
    [Tooltip("安卓下的QQ登录按钮")]
    public GameObject loginQQButton;
    [Tooltip("安卓下的微信登录按钮")]
    public GameObject loginWXButton;

    /// <summary>
    /// iosButtonControl is only ever set inactive, in Awake and again in every updateDisplay call,
    /// so the iOS button group is never shown by this component.
    /// </summary>
    [Tooltip("IOS下的登录按钮组")]
    public GameObject iosButtonControl;
    [Tooltip("IOS下的QQ登录按钮")]
    public GameObject iosLoginQQButton;
    [Tooltip("IOS下的微信登录按钮")]
    public GameObject iosLoginWXButton;
    [Tooltip("IOS下的游客登录按钮")]
    public GameObject iosLoginGuestButton;

    /// <summary>
    /// 显示游戏背景和logo部分的GameObject
    /// </summary>
    public GameObject loginLoading;

    /// <summary>
    /// 登录成功开始启动下个Scene
    /// </summary>
    public FNoticePanel_Start noticePanel;

    /// <summary>
    /// 显示游戏版本的标签
    /// </summary>
    public UILabel lab_Version;

    /// <summary>
    /// 游客账帐号绑定面板
    /// </summary>
    [Tooltip("游客帐号绑定面板")]
    public GameObject guestBindPanel;

    /// <summary>
    /// 客户绑定提示
    /// </summary>
    [Tooltip("游客帐号绑定提示")]
    public UILabel labelGuestBindTips;

    /// <summary>
    /// 取消当前操作按钮
    /// </summary>
    [Tooltip("取消当前绑定操作按钮")]
    public GameObject guestBindCancel;

    #region

    /// <summary>
    /// TCLSWrapper封装类定义了对服务器过窗口的请求
    /// </summary>
    private TCLSWrapper tclsWrapper;

    /// <summary>
    /// 获取用户信息是否超时，当用户在游戏中登录有效时，会马上返回
    /// 用户在游戏中未登录或者获取信息较慢的情况下，登录前端场景会提前一段时间，开启定时器
    /// 防止页面长时间找不到剩余时间初始化结果，导致用户无法登录！
    /// </summary>
    protected Operation getUserInfoTimeOut;

    // 记录登录后端流程是否已经处于加载中，不能重复加载！！
    private bool isLoginProcessLoaded;

    // 记录登录前端流程是否完成
    private bool isLoginProcessFinished;

    // 是否处于调用授权后等待MSDK授权的阶段
    private bool isWaitingAuthorize;

    // MSDK授权成功或失败
    private bool isMSDKHasResult;

    // 开始授权时间
    private float startAuthrizeTime;

    #endregion

    #region

    /// <summary>
    /// 是否同意使用条款
    /// </summary>
    public UIToggle agreeTerms;

    /// <summary>
    /// 使用条款GameObject
    /// </summary>
    public GameObject userPolicy;

    #endregion

    /// <summary>
    /// Static, so it keeps its value across scene loads and component instances. It is set true
    /// once HandleServerList or GetChnFromJsonCallBack has obtained a non-empty channel list, and
    /// nothing here sets it back to false.
    /// </summary>
    public static bool NET_TOGGLE = false;

    #endregion

    #region Methods

    #region Event system

    // GMSDK登录CallBack回来事件
    private uint[] eventKeyArray = new uint[] {
        FEventDefine.LOGIN_GMSDK_OVER,               //GMSDK登录事件
        FEventDefine.LOGIN_GLOGIN_OVER
    };

    /// <summary>
    /// Every key in eventKeyArray gets the same priority of 0.
    /// </summary>
    int IEventListener.GetListenerPriority( uint eventKey )
    {
        return 0;
    }

    /// <summary>
    /// Routes the two login events to their handlers; any other key is ignored.
    /// </summary>
    bool IEventListener.OnFireEvent( uint key, object param1, object param2 )
    {
        switch( key ) {
            case FEventDefine.LOGIN_GMSDK_OVER:
                OnGMSDKProcessOver();
                break;
            case FEventDefine.LOGIN_GLOGIN_OVER:
                OnGLoginProcessOver();
                break;
        }

        // Returns false for every key, whether handled or not.
        return false;
    }
    #endregion

    #region Unity callback

    /// <summary>
    /// Runs before Start, so the GMSDK login callback and the event listeners are in place before
    /// Start's GMSDKProcessBegin can trigger a login result or fire an event.
    /// </summary>
    private void Awake()
    {
        #region Pre initial

        FGameRoot gameRoot = FGameRoot.Instance;

        // Drops any popups left over from a previous scene before the login flow shows its own.
        FPopMsgMgr.Instance.ClearAll();
        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.NONE);

        // GMSDK登录相关回调函数
        InitGMSDK();
        GMSDK.Instance.getBuildInfo();

        // 初始化事件系统
        AttachEvent();

        #endregion

        #region  Begin MSDK login

        // 安卓下显示一组登录按钮，此处把父节点设为正常显示
        if (loginButtonGroup)
        {
            loginButtonGroup.SetActive(true);
        }

        // IOS下的按钮组，此处把父节点隐藏
        if (iosButtonControl)
        {
            iosButtonControl.SetActive(false);
        }

        #endregion

        // 初始化同意用户协议
        agreeTerms.value = PlayerPrefs.GetInt("OBLERO_CHECK_USER_POLICY") == 1 ? true : false;

        // Applies the stored policy choice and the guest-bind state to the buttons and panels as
        // soon as the scene wakes.
        updateDisplay();
    }

    /// <summary>
    /// LoginControl 初始化回调函数
    /// </summary>
    private void Start()
    {
        // 设置区服版本信息显示
        if (lab_Version != null)
        {
            // Shows the local client version, not the server name; the server name is used by
            // GLoginProcessBegin.
            lab_Version.text = FVersionManager.Instance.LocalVersion.ToString();
        }

        // 设置游客绑定面板为false
        if (guestBindPanel)
        {
            // Awake's updateDisplay may already have shown this panel in guest-bind mode.
            // GMSDKAuthorize in the next step calls updateDisplay again in that mode, which shows
            // the panel once more.
            guestBindPanel.SetActive(false);
        }

        // Begins with authorization: either auto-login from a stored record, or showing the
        // buttons for a manual choice.
        GMSDKProcessBegin();
    }

    /// <summary>
    /// LoginControl Update回调函数
    /// </summary>
    private void Update()
    {
        //安卓中点击返回键退出应用
        if(Input.GetKeyDown(KeyCode.Home)||Input.GetKeyDown(KeyCode.Escape)){
            // Home or Escape on the login screen ends the application outright, with no
            // confirmation popup.
            UnityEngine.Application.Quit();
            
        }
    }

    private void OnDestroy()
    {
        // Listeners must be removed here, or the root dispatcher would keep calling a destroyed
        // component.
        DetachEvent();

        // The are only destroyed when quit application
        if( getUserInfoTimeOut != null )
        {
            // Cancels the pending user-info timeout so HandleUserInfoWaitOut cannot fire an event
            // after this component is gone.
            getUserInfoTimeOut.cancel();
        }

        FFileLogger.Log( "LoginControl OnDestroy" );

        // Reset the gloal callback handler of MSDK
        if( MSDK.IsInstanceExist() )
        {
            // Clears the MSDK callbacks so they no longer point at methods of this destroyed
            // instance.
            MSDK.Instance.onLoginCallback = null;
            MSDK.Instance.onShareCallback = null;
            MSDK.Instance.onWakeupCallback = null;
        }
    }
    #endregion

    #region Event system methods
    /// <summary>
    /// Registers this component for every key in eventKeyArray, then rebuilds the dispatcher tree
    /// so the new listeners take effect.
    /// </summary>
    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        // Called once after the loop rather than per key.
        FGameRoot.rootEventDispatcher.UpdateTree();
    }

    /// <summary>
    /// Removes the same keys that AttachEvent registered, immediately rather than deferred.
    /// </summary>
    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
    }
    #endregion



    #region MSDK methods & event handler

    /// <summary>
    /// 开始MSDK登录，检测本地的token之后调用相应默认的QQ或WX登录
    /// </summary>
    private void MSDKProcessBegin()
    {
        // 使getUserInfo一定返回
        if ( File.Exists( Application.persistentDataPath + "/token.txt" ) )
        {
            // A saved token.txt in persistent storage is parsed and taken as a successful login
            // without any platform call.
            GMSDKUtility.logLime( "LoginControl", "MSDKProcessBegin", "找到 token.txt", false );
            var txtStr = File.ReadAllText( Application.persistentDataPath + "/token.txt" );
            LoginRetInfo ret = LoginRetInfo.FronString( txtStr );
            OnMSDKLoginSuccess( ret );
        }
        else
        {
            GMSDKUtility.logLime( "LoginControl", "MSDKProcessBegin", "未找到 token.txt", false );

            // Seconds since the Unix epoch, taken from UTC; its string form becomes the openid of
            // the generated record.
            TimeSpan ts = DateTime.UtcNow - new DateTime( 1970, 1, 1, 0, 0, 0 ); //获取时间轴差值，也即时间戳

            // 修改openid
            string retStr = "retCode:0\nplatform:2\nopenid:" + ts.TotalSeconds.ToString() + "\naccessToken:ACCESS_TOKEN_PLACEHOLDER\n" +
                            "pf:PF_PLACEHOLDER\n" +
                            "pfkey:PFKEY_PLACEHOLDER\nuserid:\nrefreshToken:\npayToken:PAY_TOKEN_PLACEHOLDER";
            // The text uses one key:value pair per line, the form that LoginRetInfo.FronString
            // parses; the record is then handled exactly like a real login success.
            LoginRetInfo ret = LoginRetInfo.FronString( retStr );
            OnMSDKLoginSuccess( ret );
        }
    }


    /// <summary>
    /// Reached when user info arrives or the timeout fires. It cancels the timer so the other path
    /// cannot start the stage again, then moves to the server list.
    /// </summary>
    private void OnMSDKProcessOver()
    {
        if (getUserInfoTimeOut != null)
        {
            getUserInfoTimeOut.cancel();
            getUserInfoTimeOut = null;
        }
        LoginProcessBegin();
    }

    /// <summary>
    /// Shares isLoginProcessLoaded with GLoginProcessBegin, so only one of the two server-list
    /// stages can start per component lifetime; any repeat call only logs a warning.
    /// </summary>
    private void LoginProcessBegin()
    {
        if (isLoginProcessLoaded)
        {
            FFileLogger.LogWarning("Try to redo LoginProcess!");
            return;
        }
        isLoginProcessLoaded = true;

        // 此处不是生命周期函数，因此挂在此组件上无影响
        tclsWrapper = this.gameObject.AddComponent<TCLSWrapper>();
        // HandleServerList receives the node list on success, and HandleTCLSFailed falls back to
        // the JSON channel list on failure.
        tclsWrapper.onGetNodeList = new HandleNodeListDelegate(HandleServerList);
        tclsWrapper.onFailed = new HandleTCLSDirFailed(HandleTCLSFailed);

    }

    /// <summary>
    /// Marks the login stage done; the scene still waits in CheckLoadNextScene if a notice is
    /// showing.
    /// </summary>
    private void OnLoginProcessOver()
    {
        isLoginProcessFinished = true;

        CheckLoadNextScene();
    }

    /// <summary>
    /// Called from two places: when login finishes and when the notice closes. Each call checks
    /// both conditions, so whichever event happens last starts the scene load.
    /// </summary>
    private void CheckLoadNextScene()
    {
        // A missing notice panel counts as finished.
        bool bNoticeOver = noticePanel == null || noticePanel.IsNoticeOver();

        if (bNoticeOver && isLoginProcessFinished)
        {
            // Clear all wait msg: Maybe waiting output channel
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

            SetLoginLoading(true);

            FGameRoot.ResumeGame();

            // OnLoadFrontEnd runs 3 seconds later, while the loading background stays visible.
            Invoke("OnLoadFrontEnd", 3f);
        }
    }

    /// <summary>
    /// loginLoading must be assigned; unlike lab_Version and guestBindPanel, it is not null-checked
    /// here.
    /// </summary>
    private void SetLoginLoading(bool show)
    {
        loginLoading.SetActive(show);
    }
    #region MSDK
    /// <summary>
    /// Token auto-refresh and in-game token checks are turned off during login; OnLoadFrontEnd
    /// turns them back on just before the next scene loads.
    /// </summary>
    private void InitMSDK()
    {
        MSDK.Instance.onLoginCallback = HandleLoginResult;
        MSDK.Instance.onShareCallback = HandleShareResult;
        MSDK.Instance.onWakeupCallback = HandleWakeupResult;
        MSDK.Instance.disableAutoRefreshToken = true;
        MSDK.Instance.enableInGameTokenCheck = false;
        MidasMessage.CheckInstance();
    }

    /// <summary>
    /// EnterAuthrize arms the wait state that CheckMSDKSuccess later settles.
    /// </summary>
    private void MSDKLogin(PlatformType type)
    {
        EnterAuthrize();

        // The callback is set again because HandleLoginResult clears it after each result.
        MSDK.Instance.onLoginCallback = HandleLoginResult;

        switch (type)
        {
            case PlatformType.QQ:
                MSDK.Instance.loginQQ();
                break;
            case PlatformType.Weixin:
                MSDK.Instance.loginWX();
                break;
            case PlatformType.Guest:
                MSDK.Instance.loginGuest(LoginGuestType.ToLoginGuest);
                break;
        }
    }

    /// <summary>
    /// Re-evaluates all button and panel visibility through updateDisplay.
    /// </summary>
    private void ActiveQQWXButton(bool active)
    {
        updateDisplay();
    }

    /// <summary>
    /// 检查是否通过游戏中心唤醒
    /// </summary>
    /// <returns></returns>
    private bool CheckIfGameCenterLogin(ref WakeupRetInfo wakeupInfo)
    {
        // For Weixin, a wakeup counts as game-center launched only when messageExt equals
        // "WX_GameCenter"; an empty or null messageExt returns false without the comparison.
        if (wakeupInfo.platform == PlatformType.Weixin &&
            !String.IsNullOrEmpty(wakeupInfo.messageExt) &&
            wakeupInfo.messageExt.Equals("WX_GameCenter"))
        {
            return true;
        }
        string launchValue;
        // For QQ, the extInfo dictionary must exist and contain launchfrom equal to
        // "sq_gamecenter"; a missing key leaves launchValue unused and returns false.
        if (wakeupInfo.platform == PlatformType.QQ &&
            wakeupInfo.extInfo != null && wakeupInfo.extInfo.TryGetValue("launchfrom", out launchValue) &&
            launchValue.Equals("sq_gamecenter"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 授权（根据情况）
    /// 1.如果是切换账号，直接调用QQ或WX的自动登录
    /// 2.如果没有切换账号：
    ///     2.1、如果是用微信登录，调用自动登录；
    ///     2.2、如果是通过QQ登录，那么根据是否有本地token利用MSDK授权，否则就弹出QQ授权页面。
    /// </summary>
    public void MSDKAuthorize()
    {
        // Starts the authorize timer; HandleLoginResult reports the elapsed time with the result
        // flag.
        startAuthrizeTime = Time.realtimeSinceStartup;

        #region Quit login flow directly

        // A pending relogin request is consumed, which resets the flag and GameCenterLogin, and
        // the buttons are shown instead of logging in automatically.
        if (FGlobalMiscData.Instance.isMSDKReLogin)
        {
            FGlobalMiscData.Instance.isMSDKReLogin = false;
            FGlobalPlayerData.Instance.GameCenterLogin = 0;

            ActiveQQWXButton(true);
        }
        else if (FGlobalMiscData.Instance.isMSDKSwitchUser)
        {
            // 切换帐号重新登录
            if (MSDK.Instance.wakeupRetInfo.platform == PlatformType.Weixin)
            {
                MSDKLogin(PlatformType.Weixin);
            }
            else
            {
                // On a user switch that was not woken by Weixin, the stored login record is reused
                // only when its flag is success or WX refresh success; otherwise the buttons are
                // offered.
                LoginRetInfo ret = MSDK.Instance.getLoginRecord();
                // For switch user QQ login, just use it if token is valid
                if (ret.flag == CallbackFlag.CALLBACK_SUCCESS || ret.flag == CallbackFlag.WX_RefreshTokenSucc)
                {
                    OnMSDKLoginSuccess(ret);
                }
                else
                {
                    ActiveQQWXButton(true);
                }
            }
        }
        else
        {
            // With no wakeup, a wakeup with platform Un_Login, or a cancelled wakeup, the block is
            // skipped and the flow falls through to loginWithLocalInfo.
            WakeupRetInfo wakeupInfo = MSDK.Instance.getBufferWakeupInfo();
            if (wakeupInfo != null &&
                wakeupInfo.platform != PlatformType.Un_Login &&
                wakeupInfo.flag != CallbackFlag.CALLBACK_CANCEL)
            {
                if (CheckIfGameCenterLogin(ref wakeupInfo))
                {
                    if (wakeupInfo.platform == PlatformType.Weixin)
                    {
                        FGlobalPlayerData.Instance.GameCenterLogin = 1;
                        MSDKLogin(PlatformType.Weixin);
                        return;
                    }
                    else if (wakeupInfo.platform == PlatformType.QQ)
                    {
                        FGlobalPlayerData.Instance.GameCenterLogin = 1;
                    }

                }
                // None continues to local login, NeedRelogin shows the buttons, and SelectUser
                // asks the user which account to keep; the last two return before
                // loginWithLocalInfo.
                MSDK.WakeupState result = MSDK.Instance.CheckWakeupState(wakeupInfo);
                FFileLogger.Log("LoginControl WakeupState: " + result);
                switch (result)
                {
                    case MSDK.WakeupState.None:
                        break;
                    case MSDK.WakeupState.NeedRelogin:
                        ActiveQQWXButton(true);
                        return;
                    case MSDK.WakeupState.SelectUser:

                        // The text defaults to message 825, then is replaced by 932 when the
                        // cached login is QQ or by 931 when it is Weixin.
                        string customStr = FTableMgr.Instance.GetPopMsgStr(825);
                        if (MSDK.Instance.loginRetInfo != null &&
                            MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
                        {
                            customStr = FTableMgr.Instance.GetPopMsgStr(932);
                        }
                        else if (MSDK.Instance.loginRetInfo != null &&
                                 MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
                        {
                            customStr = FTableMgr.Instance.GetPopMsgStr(931);
                        }
                        // The answer comes back through CALLBACK_DIFF_ACCOUNT.
                        FPopMsgMgr.Instance.Show(customStr, POPMSG_TYPE.OK_NO, FTableMgr.Instance.GetPopMsgStr(826), CALLBACK_DIFF_ACCOUNT, FTableMgr.Instance.GetPopMsgStr(827), FTableMgr.Instance.GetPopMsgStr(828));
                        return;
                }
            }

            // Reached for a wakeup in state None or for no usable wakeup at all, including a QQ
            // game-center wakeup, which only sets GameCenterLogin on the way.
            SetLoginLoading(true);
            MSDK.Instance.loginWithLocalInfo();
        }
        #endregion
    }

    /// <summary>
    /// A Weixin wakeup always goes to a fresh Weixin login whatever the answer. For QQ, confirm
    /// switches to the wakeup account, and decline keeps the local account.
    /// </summary>
    public void CALLBACK_DIFF_ACCOUNT(bool confirm)
    {
        if (MSDK.Instance.wakeupRetInfo.platform == PlatformType.Weixin)
        {
            MSDKLogin(PlatformType.Weixin);
        }
        else
        {
            if (confirm)
            {
                // If switching to the wakeup account succeeds, only the loading view is shown
                // while MSDK delivers the result. Otherwise a normal QQ login is started.
                if (MSDK.Instance.loginByWakeup(true))
                {
                    SetLoginLoading(true);
                }
                else
                {
                    MSDKLogin(PlatformType.QQ);
                }
            }
            else
            {
                // The wakeup account is declined, and the previously stored local login is used.
                MSDK.Instance.loginByWakeup(false);
                SetLoginLoading(true);
                MSDK.Instance.loginWithLocalInfo();
            }
        }
    }

    /// <summary>
    /// WX登录按钮事件
    /// </summary>
    public void OnWXClick()
    {
        GMSDKLogin(ePlatform.ePlatform_GC);
    }

    /// <summary>
    /// QQ登录按钮事件
    /// </summary>
    public void OnQQClick()
    {
        GMSDKLogin(ePlatform.ePlatform_FB);
    }

    public void OnGuestClick()
    {
        GMSDKLogin(ePlatform.ePlatform_Guest);
    }

    /// <summary>
    /// 开始授权
    /// </summary>
    public void EnterAuthrize()
    {
        // isWaitingAuthorize and isMSDKHasResult form the state that CheckMSDKSuccess inspects
        // when a result arrives or when the app resumes.
        isWaitingAuthorize = true;
        isMSDKHasResult = false;

        FPopMsgMgr.Instance.Show(0f, string.Empty, null, false);

        ActiveQQWXButton(false);

        // Restarts the elapsed-time base for this attempt.
        startAuthrizeTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Returning from an external authorization app resumes the game. The check runs 1 second
    /// later, so a login callback that does arrive has time to record its result first.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            Invoke("CheckMSDKSuccess", 1f);
        }
    }

    /// <summary>
    /// Runs only once per EnterAuthrize, because it clears isWaitingAuthorize. If no result was
    /// recorded by then, it closes the wait popup and re-offers the buttons so the user is not left
    /// stuck.
    /// </summary>
    private void CheckMSDKSuccess()
    {
        FFileLogger.Log("LoginControl CheckMSDKSuccess: " + isWaitingAuthorize + "   " + isMSDKHasResult);
        if (isWaitingAuthorize)
        {
            isWaitingAuthorize = false;

            if (!isMSDKHasResult)
            {
                FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

                ActiveQQWXButton(true);
            }
        }
    }

    /// <summary>
    /// The guest-bind branch only acts on success: it caches the result, notifies TssAPI, starts
    /// the 7000 timeout and requests user info. The other branch routes every flag to success, a
    /// platform retry, a token refresh, or re-showing the buttons.
    /// </summary>
    private void HandleLoginResult(LoginRetInfo result)
    {
        if (FGlobalMiscData.Instance.IsGuestBind)
        {
            FFileLogger.Log(string.Format("[Guest]:HandleLoginResult LoginRetInfo flag={0}", result.flag));
            if (result.flag == CallbackFlag.WX_RefreshTokenSucc || result.flag == CallbackFlag.CALLBACK_SUCCESS)
            {
                FFileLogger.Log(string.Format("[Guest]:HandleLoginResult LoginRetInfo={0}", result.openid));

                isMSDKHasResult = true;

                MSDK.Instance.loginRetInfo = result;

                if (TssAPI.Instance != null)
                {
                    TssAPI.Instance.OnMSDKLoginSuccess(result);
                }

                // If user info never arrives, HandleUserInfoWaitOut fires LOGIN_GMSDK_OVER so the
                // flow still continues.
                getUserInfoTimeOut = OperationManager.DoVoidFuncOnMainThread(HandleUserInfoWaitOut, 7000);

                // 获取用户信息的时间不受控制，用户在第三方应用中登录过情况下
                // 服务器返回数据不能保证一定可以及时返回
                // 请求用户信息
                MSDKUserMgr.Instance.SyncUserInfo(result);
            }
        }
        else
        {
            FFileLogger.Log("LoginControl HandleLoginResult: " + result.flag);
            SetLoginLoading(false);

            // Elapsed seconds since startAuthrizeTime, uploaded with the numeric flag.
            float startandloginTime = Time.realtimeSinceStartup - startAuthrizeTime;
            FGlobalMiscData.Instance.BeaconUploadMSDKAuthorize((int)result.flag, startandloginTime);
            switch (result.flag)
            {
                case CallbackFlag.WX_RefreshTokenSucc:
                case CallbackFlag.CALLBACK_SUCCESS:
                    OnMSDKLoginSuccess(result);
                    break;
                // Invalid QQ tokens and the generic error all retry an interactive QQ login.
                case CallbackFlag.QQ_TokenInvalid:
                case CallbackFlag.QQ_AccessTokenInvalid:
                case CallbackFlag.CALLBACK_ERROR:
                    MSDKLogin(PlatformType.QQ);
                    break;
                case CallbackFlag.WX_AccessTokenExpired:
                    MSDKLogin(PlatformType.Weixin);
                    break;
                // A Weixin refresh-token expiry asks MSDK to refresh; the outcome comes back
                // through the login callback, which is then cleared on the next line.
                case CallbackFlag.WX_RefreshTokenTokenExpired:
                    MSDK.Instance.refreshToken();
                    break;
                case CallbackFlag.NoRecord:
                    FFileLogger.Log("First time login, No local login record!");
                    ActiveQQWXButton(true);
                    break;

                default:
                    // 判断是否我们关注的错误
                    CheckMSDKLoginResultError(result.flag);
                    ActiveQQWXButton(true);
                    break;
            }
        }

        // Each result is handled once; MSDKLogin sets the callback again before the next attempt.
        MSDK.Instance.onLoginCallback = null;
        CheckMSDKSuccess();
    }

    /// <summary>
    /// Only logs the outcome, except that an expired WX access token triggers a token refresh.
    /// </summary>
    private void HandleShareResult(ShareRetInfo result)
    {
        if (result.flag == CallbackFlag.CALLBACK_SUCCESS)
        {
            FFileLogger.Log("HandleShareResult Success");
        }
        else
        {
            FFileLogger.Log("HandleShareResult failed errorCode:" + (int)result.flag);
            if (result.flag == CallbackFlag.WX_AccessTokenExpired)
            {
                // access token过期了
                MSDK.Instance.refreshToken();
            }
        }
    }

    private void HandleWakeupResult(WakeupRetInfo result)
    {
        FGlobalPlayerData.Instance.GameCenterLogin = CheckIfGameCenterLogin(ref result) ? 1 : 0;
        if (result.flag == CallbackFlag.CALLBACK_SUCCESS)
        {
            //当被唤醒的平台与上次登陆平台不一致时， 应切换灰度登陆配置数据
            LoginRetInfo loginRecord = MSDK.Instance.getLoginRecord();
            // A null openid on either side counts as a different account, because the whole
            // condition is compared to false. Only a matching non-null pair avoids the log.
            if ((loginRecord.openid != null &&
                 result.openid != null &&
                 loginRecord.openid.Equals(result.openid)) == false)
            {
                FFileLogger.Log("异帐号，重新登录？");
            }
        }
    }

    private void OnMSDKLoginSuccess(LoginRetInfo ret)
    {
        if (FVersionManager.Instance != null)
            FFileLogger.Log("FVersionManager.LocalVersion:" + FVersionManager.Instance.LocalVersion);
        FFileLogger.Log("OpenID:" + ret.openid);
        // The previous CurLoginOpenId becomes the last one, except on the first login, when both
        // take the new id. For example: first login A gives Last=A, Cur=A; then B gives Last=A,
        // Cur=B. GetChnFromJsonCallBack compares these two values.
        FGlobalMiscData.LastLoginOpenId = FGlobalMiscData.CurLoginOpenId.Equals(string.Empty) ? ret.openid : FGlobalMiscData.CurLoginOpenId;
        FGlobalMiscData.CurLoginOpenId = ret.openid;
        isMSDKHasResult = true;

        #region

        //// 保存登录信息到文件
        string writestr = ret.ToString();
        // Writes token_<openid>.txt, one file per account, in the same text form that
        // LoginRetInfo.FronString parses.
        File.WriteAllText(Application.persistentDataPath + "/token_" + ret.openid + ".txt", writestr);

        // Cache current msdk login info even for expired
        MSDK.Instance.loginRetInfo = ret;

        #endregion

        if (TssAPI.Instance != null)
        {
            TssAPI.Instance.OnMSDKLoginSuccess(ret);
        }

        // 获取游客信息应该排除，待底层提供好的实现！
        if (!FGlobalMiscData.Instance.IsGuestLogin)
        {
            // Guest logins start no timeout, so for them the flow depends on MSDKUserMgr producing
            // the login event.
            getUserInfoTimeOut = OperationManager.DoVoidFuncOnMainThread(HandleUserInfoWaitOut, 7000);
        }

        // 请求用户信息
        MSDKUserMgr.Instance.SyncUserInfo(ret);

        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

        // 公告显示：公告显示是LoginControl::LoginLoading状态结束后的显示状态
        // 因此公告显示结束后，应该自动进入下个场景：判断依据noticePanel == null || noticePanel.IsNoticeOver()
        if (noticePanel != null)
        {
            // The callback is wired before the panel is activated so a notice closing right away
            // still reaches HandleNoticeOver.
            noticePanel.noticeOverCallBack = HandleNoticeOver;
            if (!noticePanel.CheckHasNotice())
            {
                SetLoginLoading(true);
            }
            else
            {
                noticePanel.gameObject.SetActive(true);
            }
        }
        else
        {
            SetLoginLoading(true);
        }
    }

    /// <summary>
    /// The notice is done; if login already finished, this call starts the scene load.
    /// </summary>
    private void HandleNoticeOver()
    {
        SetLoginLoading(true);

        CheckLoadNextScene();
    }

    /// <summary>
    /// 获取账户信息超时，直接进入游戏
    /// </summary>
    private void HandleUserInfoWaitOut()
    {
        Debug.LogWarning("HandleUserInfoWaitOut..");
        // Fires the same event a successful user-info fetch leads to, moving on to the server-list
        // stage without user info.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LOGIN_GMSDK_OVER, null, null);
    }

    #endregion //MSDK methods & event handler
    #endregion //MSDK methods & event handler

    /// <summary>
    /// The popup's answer is ignored; any response quits the application.
    /// </summary>
    private void CALLBACK_QUIT(bool isTrue)
    {
        Application.Quit();
    }

    public void OnCancelGuestBind()
    {
    }

    #region

    /// <summary>
    /// Check whether error is neccessary to give user feedback
    /// </summary>
    private void CheckMSDKLoginResultError( CallbackFlag flag )
    {
        // Only the three guest failures show a 2-second tip; other flags are silent, and the
        // caller re-shows the buttons anyway.
        switch( flag )
        {
            case CallbackFlag.Guest_AccessTokenInvalid:
            case CallbackFlag.Guest_LoginFailed:
            case CallbackFlag.Guest_RegisterFailed:
                FPopMsgMgr.Instance.Show( POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr( FPopMsgID.LOGIN_ACESSTOKEN_FAIL ), 2.0f );
                break;
        }
    }

    /// <summary>
    /// 加载下个关卡
    /// </summary>
    private void OnLoadFrontEnd()
    {
        // Final step of the scene.
        FFileLogger.Important( "LoadLevel FrontEnd" );
        // Undoes the token settings made in InitMSDK, now that login is over.
        MSDK.Instance.disableAutoRefreshToken = false;
        MSDK.Instance.enableInGameTokenCheck = true;

        Application.LoadLevelAsync( "FrontEnd" );
    }
    #endregion

    // 登录前端完成后开启该场景进行后端流程登录
    #region TCLS and login server methods

    /// <summary>
    /// 读取本地CDO数据失败
    /// </summary>
    public void HandleTCLSFailed(int ret)
    {
        // The fallback is the channel list loaded from JSON by FChannelManager, with the failure
        // code passed along.
        FFileLogger.LogError("LoginControl::HandleTCLSFailed() 获取tcl服务器列表失败： " + ret);

        // GetChnFromJsonCallBack receives the result when loading completes.
        FChannelManager.Instance.GetChannelListFromJosn(ret, GetChnFromJsonCallBack);
    }

    public void GetChnFromJsonCallBack(int ret)
    {
        if (FChannelManager.Instance.channelList != null && 0 < FChannelManager.Instance.channelList.Count)
        {
            // Zone list exist and not same to validated open id, need check role to get valid last visited zone
            if (FGlobalMiscData.LastLoginId != 0 && FGlobalMiscData.CurLoginOpenId.Equals(FGlobalMiscData.LastLoginOpenId))
            {
                // The same account logged in last time with a known LastLoginId, so the role check
                // on a game server is skipped.
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LOGIN_GLOGIN_OVER, null, null);
            }
            else
            {
                // A new or changed account needs its roles fetched to find the last visited zone;
                // StartCheckRoleInfo ends by firing LOGIN_GLOGIN_OVER on all its paths.
                StartCheckRoleInfo();
            }
            // Set in both branches once a channel list exists.
            NET_TOGGLE = true;
        }
        else
        {
            if (loginLoading != null)
            {
                SetLoginLoading(false);
            }
            // Shows message 700048 with the failure code on a new line in the label's color
            // markup; confirming calls CALLBACK_QUIT, which exits.
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700048) + "\n[333333]" + ret + "[-]", POPMSG_TYPE.OK, 
                                     string.Empty, CALLBACK_QUIT);
        }
    }
    /// <summary>
    /// 分析获得的服务器列表
    /// </summary>
    /// <param name="nodeList"></param>
    public void HandleServerList(List<tdir_cs.TreeNodeEntry> nodeList)
    {
        // Builds TCLSChannel objects from a flat node list. Each category with a nonzero id
        // becomes a channel, and each leaf is attached to the channel whose id equals its
        // ulParentID.
        List<TCLSChannel> chnList = new List<TCLSChannel>();
        chnList.Clear();

        for (int index = 0; index < nodeList.Count; index++)
        {
            if (nodeList[index].wNodeType == NodeType.NODE_CATEGORY)
            {
                tdir_cs.CategoryEntry category = nodeList[index].stNodeData.stCategory;

                // A category with id 0 is dropped, along with any leaves that point to it.
                if (category.ulCategoryID != 0)
                {
                    TCLSChannel channel = new TCLSChannel();
                    channel.id = category.ulCategoryID;
                    channel.category = category;

                    chnList.Add(channel);
                }
            }
            else if (nodeList[index].wNodeType == NodeType.NODE_LEAF)
            {
                tdir_cs.LeafEntry leaf = nodeList[index].stNodeData.stLeaf;
                // Find only searches channels added so far, so a leaf listed before its category,
                // or one with an unknown parent, is silently dropped.
                TCLSChannel temp = chnList.Find(item => item.id == leaf.ulParentID);

                if (temp != null)
                {
                    temp.leafs.Add(leaf);
                }
            }
        }
        FChannelManager.Instance.InitChnListFromTcl(chnList);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LOGIN_GLOGIN_OVER, null, null);
        NET_TOGGLE = true;
    }

    /// <summary>
    /// Picks a random channel whose state is nonzero and returns its url. It returns null if the
    /// list is null or empty, or if every state is 0.
    /// </summary>
    private string GetRamdomSvrForCheckRoleInfo()
    {
        List<cChnItem> valid_svrs = FChannelManager.Instance.channelList;

        if (valid_svrs == null || valid_svrs.Count <= 0)
        {
            return null;
        }

        List<int> valid_ids = new List<int>();
        for (int index = 0; index < valid_svrs.Count; ++index)
        {
            // Entries with state 0 are skipped. For example, states [0, 2, 1] give valid_ids [1,
            // 2].
            if (valid_svrs[index].state == 0)
            {
                continue;
            }
            valid_ids.Add(index);
        }

        if (valid_ids.Count <= 0)
        {
            return null;
        }

        // Reseeds the global Unity random generator from the frame count, which also affects other
        // users of UnityEngine.Random.
        UnityEngine.Random.seed = Time.frameCount; // Note: frame_count is changing
        // The integer Range excludes the upper bound. With valid_ids [1, 2], it returns 0 or 1,
        // selecting channel 1 or channel 2.
        int rand_idx = UnityEngine.Random.Range(0, valid_ids.Count);
        FFileLogger.Log("GetRamdomSvrForCheckRoleInfo RandIndex: " + rand_idx);

        return valid_svrs[valid_ids[rand_idx]].url;
    }



    /// <summary>
    /// Every path ends with LOGIN_GLOGIN_OVER, either fired here or fired later by
    /// HandleCheckRoleInfoResult, so login finishes even if the role check cannot start.
    /// </summary>
    private void StartCheckRoleInfo()
    {
        try
        {
            // The CheckRole component is added before the url is known, so it stays attached even
            // when no server is found.
            CheckRole rol_check = this.gameObject.AddComponent<CheckRole>();
            string svr_url = GetRamdomSvrForCheckRoleInfo();
            if (svr_url != null)
            {
                rol_check.StartGetRoleInfo(HandleCheckRoleInfoResult, svr_url);
            }
            else
            {
                // No usable server: login finishes without role data, and the last-zone globals
                // keep their previous values.
                FFileLogger.LogError("No available game svr in StartCheckRoleInfo");
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LOGIN_GLOGIN_OVER, null, null);
            }
        }
        catch (Exception e)
        {
            FFileLogger.LogError("Exception in StartCheckRoleInfo: " + e.Message);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LOGIN_GLOGIN_OVER, null, null);
        }
    }

    /// <summary>
    /// Resets the last zone, the last id and the local channel array before reading the result, so
    /// a failed check leaves them empty or zero rather than stale.
    /// </summary>
    private void HandleCheckRoleInfoResult(bool success, int num, int[] chnArray)
    {
        FGlobalMiscData.LastLoginZoneId = 0;
        FGlobalMiscData.LastLoginId = 0;
        FGlobalMiscData.AryLocalChn = new int[0];

        if (success && num > 0)
        {
            FGlobalMiscData.AryLocalChn = chnArray;
            // The last array entry is taken as the last zone; num=3 reads chnArray[2], so chnArray
            // must hold at least num entries.
            FGlobalMiscData.LastLoginZoneId = chnArray[num - 1];
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LOGIN_GLOGIN_OVER, null, null);
    }

    /// <summary>
    /// Dismissing the disconnect popup still completes the login stage.
    /// </summary>
    public void POPMSG_CALLBACK_Disconnect(bool isConfirmed)
    {
        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LOGIN_GLOGIN_OVER, null, null);
    }

    #endregion
    #endregion //Methods
    /// <summary>
    /// Both branches show the user-policy object after first hiding it. Guest-bind mode also shows
    /// the bind panel and its tip text.
    /// </summary>
    private void updateDisplay()
    {
        // iOS 使用原有的登陆按钮，安卓使用GMSDK登陆按钮
        iosButtonControl.SetActive(false);

        // Hide user policy
        userPolicy.SetActive(false);

        // The login buttons are enabled only if the policy was accepted, so binding also requires
        // the checkbox.
        if (FGlobalMiscData.Instance.IsGuestBind)
        {
            userPolicy.SetActive(true);
            loginButtonGroup.SetActive(true);
            // 绑定时候默认需要打勾，不然无法登陆
            setButtonGroup(loginButtonGroup, PlayerPrefs.GetInt("OBLERO_CHECK_USER_POLICY") == 1);

            guestBindPanel.SetActive(true);
            labelGuestBindTips.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_BIND_PLATOMTIPS);
        }
        else
        {
            userPolicy.SetActive(true);
            bool checkPolicy = PlayerPrefs.GetInt("OBLERO_CHECK_USER_POLICY") == 1;
            setButtonGroup(loginButtonGroup, checkPolicy);
        }
    }

    /// <summary>
    /// inner function to set button group
    /// </summary>
    private void setButtonGroup(GameObject btnGroup, bool enabled)
    {
        // For each UIButton under the group: enable or disable it, then tint its child widgets.
        UIButton[] btnArray = btnGroup.GetComponentsInChildren<UIButton>();
        foreach(UIButton btn in btnArray){
            bool btnEnabled = enabled;
            // The button named exactly BtnQQ is forced off when both gas-only flags are set,
            // whatever enabled says.
            if( btn.name.CompareTo("BtnQQ") == 0 && GMSDKLocalization.GAS_ONLY_LOGIN && GMSDK.Instance.gasOnlyLogin ) {
                btnEnabled = false;
            }
            btn.isEnabled = btnEnabled;
            UIWidget[] widListArr = btn.GetComponentsInChildren<UIWidget>();
            foreach(UIWidget wid in widListArr) {
                // Widgets at depth 11 or below keep their colour; only the higher-depth ones are
                // tinted.
                if( wid.depth <= 11 ) {
                    continue;
                }
                if( btnEnabled ) {
                    wid.color = new Color( 1, 1, 1, 1 );
                }
                else {
                    // A disabled button's widgets turn grey (0.63 on each channel, fully opaque).
                    // An enabled one gets plain white.
                    wid.color = new Color( 0.63f, 0.63f, 0.63f, 1f );
                }
            }
        }
    }

    /// <summary>
    /// 勾选同意用户协议,才能打开登录按钮
    /// </summary>
    public void OnCheckUserPolicy()
    {
        // Stores 1 when agreeTerms.value reads false and 0 when it reads true, then refreshes the
        // buttons from the stored value.
        if (!agreeTerms.value)
        {
            PlayerPrefs.SetInt("OBLERO_CHECK_USER_POLICY", 1);
        }
        else
        {
            PlayerPrefs.SetInt("OBLERO_CHECK_USER_POLICY", 0);
        }

        updateDisplay();
    }

    public void OnClickUserPolicy()
    {
        // Opens the service protocol URL from the CDN strings in the system browser.
        Application.OpenURL( GMSDK.Instance.cdnStrings.URL_SERVICE_PROTOCAL );
    }
    #region GMSDK methods & event handler

    /// <summary>
    /// 开始GMSDK登陆，检测本地的登录记录之后调用相应的默认登录
    /// </summary>
    private void GMSDKProcessBegin()
    {
        // Authorization is the first step; auto-login or the button choice follows from there.
        GMSDKAuthorize();
    }

    /// <summary>
    /// Runs on LOGIN_GMSDK_OVER: it cancels any user-info timeout, then builds the server list.
    /// </summary>
    private void OnGMSDKProcessOver()
    {
        if (getUserInfoTimeOut != null)
        {
            getUserInfoTimeOut.cancel();
            getUserInfoTimeOut = null;
        }
        GLoginProcessBegin();
    }

    private void GLoginProcessBegin()
    {
        // Same once-only guard as LoginProcessBegin, sharing the same flag.
        if( isLoginProcessLoaded )
        {
            FFileLogger.LogWarning( "Try to redo LoginProcess!" );
            return;
        }
        isLoginProcessLoaded = true;

        // The server name and URL come from the CDN config, and the CDN version is appended to the
        // name when a local CDN copy exists.
        String serverName = GMSDK.Instance.cdnConfig.serverInfo.serverName;
        if (GMSDK.Instance.localCdnExists)
        {
            serverName = serverName+" "+GMSDK.Instance.cdnStrings.cdnVersion;
        }
        String serverURL = GMSDK.Instance.cdnConfig.serverInfo.serverURL;

        // channelList   => CellChannel.category.stStaticInfo.szaName
        // serverURL  => CellChannel  => leaf.stDynamicInfo.szConnectUrl

        //
        // fake data to test login 
        //
        List<tdir_cs.TreeNodeEntry> nodeList = new List<tdir_cs.TreeNodeEntry>();
        // Builds a one-category, one-leaf node list in the tdir_cs format that HandleServerList
        // expects. The category carries the display name and channel state.
        tdir_cs.TreeNodeEntry node_1 = new tdir_cs.TreeNodeEntry();
        node_1.wNodeType = 0;
        node_1.stNodeData.construct(node_1.wNodeType);
        node_1.stNodeData.stCategory.ulCategoryID = 100;
        node_1.stNodeData.stCategory.stStaticInfo.szName = FTableMgr.StringToBytes(serverName);
        node_1.stNodeData.stCategory.stStaticInfo.iCltAttr = 0;
        node_1.stNodeData.stCategory.stDynamicInfo.chStatus = (sbyte)GMSDK.Instance.channelState;    // success sate
        nodeList.Add(node_1);
        tdir_cs.TreeNodeEntry node_2 = new tdir_cs.TreeNodeEntry();
        node_2.wNodeType = 1;
        node_2.stNodeData.construct(node_2.wNodeType);
        // Parent id 100 matches the category id above, so HandleServerList attaches this leaf, and
        // its connect URL, to that channel.
        node_2.stNodeData.stLeaf.ulParentID = 100;
        node_2.stNodeData.stLeaf.ulLeafID = 101;
        node_2.stNodeData.stLeaf.stDynamicInfo.szConnectUrl = FTableMgr.StringToBytes(serverURL);
        nodeList.Add(node_2);
        // HandleServerList passes the channels to FChannelManager and fires LOGIN_GLOGIN_OVER.
        HandleServerList(nodeList);
    }

    /// <summary>
    /// Runs on LOGIN_GLOGIN_OVER, marking login finished for CheckLoadNextScene.
    /// </summary>
    private void OnGLoginProcessOver()
    {
        isLoginProcessFinished = true;

        CheckLoadNextScene();
    }

    /// <summary>
    /// Set once in Awake; GMSDKLogin sets it again before each manual attempt, because
    /// GHandleLoginResult clears it.
    /// </summary>
    private void InitGMSDK()
    {
        GMSDK.Instance.onLoginCallback = GHandleLoginResult;
    }

    /// <summary>
    /// 授权：游客绑定时直接显示登录按钮；
    /// 否则有本地登录记录时自动登录该平台，没有则显示登录按钮。
    /// </summary>
    public void GMSDKAuthorize()
    {
        // In guest-bind mode the stored record is not used; the user picks the platform to bind.
        if (FGlobalMiscData.Instance.IsGuestBind)
        {
            ActiveQQWXButton(true);
            return;
        }

        // A record with platform ePlatform_None means nothing is stored, and the buttons are
        // offered.
        GLoginRetInfo ret = GMSDK.Instance.getLoginRecord();
        
        if (ret.platform != ePlatform.ePlatform_None)
        {
            SetLoginLoading(true);
            // Auto-login to the stored platform, with the loading view covering the wait.
            GMSDK.Instance.loginPlatform((int)ret.platform);          // step 2
        }
        else
        {
            ActiveQQWXButton(true);
        }
    }

    /// <summary>
    /// Success continues to OnGMSDKLoginSuccess. The listed failures show tip 100006 for 2 seconds,
    /// and any other flag is only logged.
    /// </summary>
    private void GHandleLoginResult(GLoginRetInfo result)
    {
        SetLoginLoading(false);
        
        switch (result.flag)
        {
            case eFlag.eFlag_Succ:
                GMSDKUtility.logLime("LoginControl", "GHandleLoginResult", "Login success!", false );
                OnGMSDKLoginSuccess(result);
                break;
            case eFlag.eFlag_BT_NetworkError:
            case eFlag.eFlag_BT_ServerConnectionFail:
            case eFlag.eFlag_Error:
            case eFlag.eFlag_BT_UserCancel:
            case eFlag.eFlag_BT_UserDeny:
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(100006), 2);
                break;

            default:
                Debug.LogError("Login failed! Unexpected flag");
                break;
        }
        
        // Cleared after every result; the next manual login sets it again.
        GMSDK.Instance.onLoginCallback = null;
        // Settles a pending EnterAuthrize wait, re-offering the buttons if no result was recorded.
        CheckMSDKSuccess();
    }

    /// <summary>
    /// Stores the account, mirrors it into the MSDK types that other code reads, requests user info
    /// for non-guest logins, then fires LOGIN_GMSDK_OVER to start the server-list stage.
    /// </summary>
    private void OnGMSDKLoginSuccess(GLoginRetInfo ret)
    {
        if (TssAPI.Instance != null)
        {
            TssAPI.Instance.OnGMSDKLoginSuccess(ret);
        }

        // Same last/current openid rotation as OnMSDKLoginSuccess, using openID.
        FGlobalMiscData.LastLoginOpenId = FGlobalMiscData.CurLoginOpenId.Equals(string.Empty) ? ret.openID : FGlobalMiscData.CurLoginOpenId;
        FGlobalMiscData.CurLoginOpenId = ret.openID;
        // The Calsaria result is converted to the Tencent type because the rest of the code reads
        // login data from MSDK.
        MSDK.Instance.loginRetInfo = CalsariaToTencent.convertLoginRet(ret);

        // 更新用户信息
        MSDKUserMgr.Instance.msdkLoginRet = CalsariaToTencent.convertLoginRet( ret );

        // Guest accounts skip the user-info request.
        if (ret.platform != ePlatform.ePlatform_Guest)
        {
            // 设置GMSDK接口回调
            GMSDK.Instance.onUserInfoCallback = MSDKUserMgr.Instance.HandleUserInfoResult;
            GMSDK.Instance.getUserInfo(ret.accessToken);                          // step 3
        }

        // Starts the server-list stage through OnFireEvent. The notice wiring below follows it,
        // and CheckLoadNextScene waits for both the login and the notice.
        FGameRoot.rootEventDispatcher.FireSynchorEvent( FEventDefine.LOGIN_GMSDK_OVER, null, null );

        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

        // 公告显示：公告显示是LoginControl::LoginLoading状态结束后的显示状态
        // 因此公告显示结束后，应该自动进入下个场景：判断依据noticePanel == null || noticePanel.IsNoticeOver()
        if (noticePanel != null)
        {
            // The panel is shown only when a notice exists; otherwise the loading view is shown
            // and the login stage alone decides when the scene loads.
            noticePanel.noticeOverCallBack = HandleNoticeOver;
            if (!noticePanel.CheckHasNotice())
            {
                SetLoginLoading(true);
            }
            else
            {
                noticePanel.gameObject.SetActive(true);
            }
        }
        else
        {
            SetLoginLoading(true);
        }
    }
    
    /// <summary>
    /// Starts a manual login. It sets up the wait state and the callback, then calls the platform;
    /// in guest-bind mode it binds the current guest to the chosen platform instead.
    /// </summary>
    private void GMSDKLogin(ePlatform type)
    {
        // With both gas-only flags set, the ePlatform_FB option is refused with an announcement
        // before any wait state is entered.
        if (GMSDKLocalization.GAS_ONLY_LOGIN && GMSDK.Instance.gasOnlyLogin && type == ePlatform.ePlatform_FB){
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, GMSDK.Instance.cdnStrings.gasOnlyLoginAnnouce, 2);
            return;
        }
        EnterAuthrize();

        GMSDKUtility.logLime( "LoginControl", "GMSDKLogin", "set GMSDK.Instance.onLoginCallback", false );
        // Must be set before the platform call so the result has a handler.
        GMSDK.Instance.onLoginCallback = GHandleLoginResult;

        switch (type)
        {
            case ePlatform.ePlatform_GC:
                // ePlatform_GC binds the guest when in guest-bind mode and otherwise logs in
                // normally; ePlatform_FB follows the same pattern.
                if (FGlobalMiscData.Instance.IsGuestBind)
                {
                    GMSDK.Instance.bindGuestToGas();
                }
                else
                {
                    GMSDK.Instance.loginGas();
                }
                break;
            case ePlatform.ePlatform_FB:
                if (FGlobalMiscData.Instance.IsGuestBind)
                {
                    GMSDK.Instance.bindGuestToFB();
                }
                else
                {
                    GMSDK.Instance.loginFB();
                }
                break;
            case ePlatform.ePlatform_Guest:
                GMSDK.Instance.loginGuest();
                break;
        }
    }

    /// <summary>
    /// Garena登录按钮事件
    /// </summary>
    public void OnGasClick()
    {
        GMSDKLogin(ePlatform.ePlatform_GC);
    }

    /// <summary>
    /// 脸书登录按钮事件
    /// </summary>
    public void OnFBClick()
    {
        GMSDKLogin(ePlatform.ePlatform_FB);
    }   

    public void OnCalsariaGuestClick()
    {
        GMSDKLogin(ePlatform.ePlatform_Guest);
    }

    #endregion //GMSDK methods & event handler
   
}
