/*
 * Runs the settings screen. Awake links each button and toggle to a click handler, builds the
 * red-point and push-message toggle rows from config tables, and hides the panel until Show fills
 * the controls from global player and misc data. Layout is chained: the red-point rows place
 * pushSettings, the push rows place otherSettings, and Show's count of visible toggles places the
 * second-password block and then the user-protocol block. Toggle clicks pass a one-second debounce
 * and go to static Apply methods that write global settings or send server requests. Update and
 * dispatcher events keep the second-password panels and server-confirmed toggles current.
 */
using protocol;
using UnityEngine;

/// <summary>
///     设置界面
/// </summary>
public class FSettingsPanel : MonoBehaviour, IEventListener
{
    // 其它设置偏移量
    private const float Other_Setting_Offset = 8f;

    //用戶协议
    private const float User_Protocoal_Offset = 197f;

    // 推送设置偏移量
    private const float Push_Setting_Offset = 34f;

    //安全密码偏移
    private const float Code_second_Offset = -16f;

    /// <summary>
    ///     播放音效按钮
    /// </summary>
    public FToggleBtn togSound = null;

    /// <summary>
    ///     播放音乐按钮
    /// </summary>
    public FToggleBtn togMusic = null;

    /// <summary>
    ///     接受强行邀请
    /// </summary>
    public FToggleBtn togAccpetPower = null;

    /// <summary>
    ///     简洁模式
    /// </summary>
    public FToggleBtn togLowEffect = null;

    /// <summary>
    ///     助跑辅助
    /// </summary>
    public FToggleBtn togAssist = null;

    /// <summary>
    ///     使用摇杆
    /// </summary>
    public FToggleBtn togJoystick = null;

    /// <summary>
    ///     允许世界聊天
    /// </summary>
    public FToggleBtn togChatWorld = null;

    /// <summary>
    ///     显示VIP信息
    /// </summary>
    public FToggleBtn togShowGameVip = null;

    /// <summary>
    ///     允许分享坐标信息
    /// </summary>
    public FToggleBtn togAllowPosi = null;

    /// <summary>
    ///     复合发言
    /// </summary>
    public FToggleBtn togAllowMultiTalk = null;

    /// <summary>
    ///     允许别人偷窥
    /// </summary>
    public FToggleBtn togAllowLook = null;

    /// <summary>
    ///     允许高帧率
    /// </summary>
    public FToggleBtn togHighFrame = null;

    /// <summary>
    /// Switches the music style through IsPlayClassicMusic; Show sets its state only when this
    /// reference is assigned.
    /// </summary>
    public FToggleBtn togMusicStyle = null;

    //梅开二度是否隐藏排位标志
    public FToggleBtn togLmGradeIconShow = null;

    //游戏中显示个性化称号（彰显你的地位）
    public FToggleBtn togAtGameShowTitle = null;

    /// <summary>
    ///     切换到游客的按钮
    /// </summary>
    [Tooltip("游客帐号绑定按钮")] public GameObject btnGuestBind = null;

    //用户协议
    public GameObject btnServiceProto;
    /// <summary>
    /// Each opens a URL from GMSDK's CDN string set when clicked.
    /// </summary>
    public GameObject btnPrivacyProto;
    public GameObject btnContractProto;
    /// <summary>
    /// Parent of the protocol buttons; hidden when isAppleReview is set, and placed
    /// User_Protocoal_Offset below codeGo by InitOtherPosi.
    /// </summary>
    public GameObject userProtocolGo;


    /// <summary>
    ///     切换渠道按钮
    /// </summary>
    public GameObject btnChangeChn = null;

    /// <summary>
    ///     退出游戏按钮
    /// </summary>
    public GameObject btnExitGame = null;

    /// <summary>
    ///     游戏动画按钮
    /// </summary>
    public GameObject btnGameAnim = null;

    /// <summary>
    ///     意见反馈按钮
    /// </summary>
    public GameObject btnFeedBack = null;

    /// <summary>
    ///     常见问题按钮
    /// </summary>
    public GameObject btnQAndA = null;

    /// <summary>
    ///     关于按钮
    /// </summary>
    public GameObject btnAbout = null;

    /// <summary>
    ///     关于按钮的小红点
    /// </summary>
    public GameObject btnAboutHotPoint = null;

    /// <summary>
    ///     输入灵敏度
    /// </summary>
    public UISlider sliderSensitive = null;

    /// <summary>
    ///     渠道名称标签
    /// </summary>
    public UILabel labChnName = null;

    /// <summary>
    ///     游戏官网
    /// </summary>
    public GameObject btnHomePage = null;

    /// <summary>
    ///     微博
    /// </summary>
    public GameObject btnBBS = null;

    /// <summary>
    ///     拷贝OpenID
    /// </summary>
    public GameObject btnCopyOpenID = null;

    /// <summary>
    /// Second-password block; InitOtherPosi moves it below the rows of the other-settings grid.
    /// </summary>
    public GameObject codeGo;
    /// <summary>
    /// RefreshCodeShow shows at most one of these three panels, chosen from the second-password
    /// state: set a code, change it, or end a pending cancel.
    /// </summary>
    public GameObject setCodePanel;
    public GameObject changeCodePanel;
    public GameObject endCancelPanel;

    /// <summary>
    /// btnCodeGo and btnChangeCode both open the lock-code panel; btnCancelCode asks to start a
    /// cancel and btnEndCancel asks to stop one.
    /// </summary>
    public GameObject btnCodeGo;
    public GameObject btnChangeCode;
    public GameObject btnCancelCode;
    public GameObject btnEndCancel;

    /// <summary>
    /// Shows FGlobalMiscData.SecondCodeNew and is cleared, together with that flag, by the first
    /// click on a code button.
    /// </summary>
    public GameObject codeNew;

    /// <summary>
    /// RefreshCodeShow fills these labels from pop-message table entries; Update rewrites
    /// endCancelCodeLabel every frame.
    /// </summary>
    public UILabel setCodeLabel;
    public UILabel changeCodeLabel;
    public UILabel cancelCodeLabel;
    public UILabel endCancelCodeLabel;

    /// <summary>
    /// PushGridGo parents the cloned push toggles. TogglePush is the template row: it serves as the
    /// first push toggle and is also cloned for the red-point rows.
    /// </summary>
    public GameObject PushGridGo;
    public UISprite pushBkSprite;
    public GameObject TogglePush;
    public GameObject otherSettings;

    /// <summary>
    /// Show repositions all four grids, and otherGrid's maxPerLine and cellHeight drive
    /// InitOtherPosi's layout maths.
    /// </summary>
    public UIGrid otherGrid;
    public UIGrid basicGrid;
    public UIGrid pushGrid;
    public UIGrid userProtoGrid;

    /// <summary>
    ///     推送消息设置
    /// </summary>
    [Tooltip("推送消息设置")] public GameObject pushSettings;

    /// <summary>
    ///     红点提示设置
    /// </summary>
    [Tooltip("红点提示设置")] public GameObject redPointSettings;

    /// <summary>
    ///     红点提示列表
    /// </summary>
    [Tooltip("红点提示列表")] public UIGrid redPointGrid;

    /// <summary>
    ///     红点提示设置背景
    /// </summary>
    [Tooltip("红点提示设置背景")] public UISprite redPointBg;

    /// <summary>
    ///     其他设置背景
    /// </summary>
    [Tooltip("其他设置背景")] public UISprite otherSettingsBg;

    /// <summary>
    /// pushMsgCfgs[i] is the config for TogglePushList[i]; Show and OnTogglePushClick rely on this
    /// pairing by index.
    /// </summary>
    private readonly System.Collections.Generic.List<tdrStruct.ResPushMsgCfg> pushMsgCfgs =
        new System.Collections.Generic.List<tdrStruct.ResPushMsgCfg>();

    /// <summary>
    /// Holds the template TogglePush at index 0 when there is at least one push config, followed by
    /// the clones made under PushGridGo.
    /// </summary>
    private readonly System.Collections.Generic.List<GameObject> TogglePushList =
        new System.Collections.Generic.List<GameObject>();

    /// <summary>
    /// redPointCfgs[i] is the config for toggleRedPointList[i]; Show and OnToggleRedPointClick rely
    /// on this pairing by index.
    /// </summary>
    private readonly System.Collections.Generic.List<tdrStruct.ResLobbyRedPointCfg> redPointCfgs =
        new System.Collections.Generic.List<tdrStruct.ResLobbyRedPointCfg>();

    private readonly System.Collections.Generic.List<GameObject> toggleRedPointList =
        new System.Collections.Generic.List<GameObject>();

    /// <summary>
    /// Debounce flag: OnToggleClick sets it and DelayTogClick clears it one second later, so
    /// further toggle clicks are ignored in that window.
    /// </summary>
    private bool isClick;

    // 上一次的二级密码状态
    private SecondCodeState mLastUpdate2CodeState;

    /// <summary>
    /// Runs once: registers the panel with the HUD, connects the handlers, builds the dynamic
    /// toggle rows, then hides itself so that only Show makes it visible.
    /// </summary>
    private void Awake()
    {
        // Lets other HUD code reach this panel; OnDestroy clears the reference again.
        FFrontEndHUD.Instance.SettingPanel = this;


        UIEventListener.Get(btnChangeChn).onClick = OnBtnChangeChnClick;
        UIEventListener.Get(btnExitGame).onClick = OnBtnExitGameClick;
        UIEventListener.Get(btnGameAnim).onClick = OnBtnGameAnimClick;
        UIEventListener.Get(btnFeedBack).onClick = OnBtnFeedBackClick;
        UIEventListener.Get(btnQAndA).onClick = OnBtnQAndAClick;
        UIEventListener.Get(btnAbout).onClick = OnBtnAboutClick;
        // All fixed toggles share OnToggleClick, which tells them apart by reference.
        UIEventListener.Get(togSound.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togMusic.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togAccpetPower.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togLowEffect.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togAssist.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togJoystick.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togChatWorld.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togShowGameVip.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togAllowPosi.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togAllowMultiTalk.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togAllowLook.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togHighFrame.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togMusicStyle.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togLmGradeIconShow.gameObject).onClick = OnToggleClick;
        UIEventListener.Get(togAtGameShowTitle.gameObject).onClick = OnToggleClick;

        UIEventListener.Get(btnServiceProto).onClick = OnBtnServiceProtoClick;
        UIEventListener.Get(btnPrivacyProto).onClick = OnBtnPrivacyProtoClick;
        UIEventListener.Get(btnContractProto).onClick = OnBtnContractProtoClick;

        UIEventListener.Get(btnCodeGo).onClick = OnBtnCodeClick;
        UIEventListener.Get(btnChangeCode).onClick = OnBtnCodeClick;
        UIEventListener.Get(btnCancelCode).onClick = OnCancelCodeClick;
        UIEventListener.Get(btnEndCancel).onClick = OnEndCancelCodeClick;

        // The change-channel button starts hidden; Show also hides it for guest logins.
        if (btnChangeChn)
            btnChangeChn.SetActive(false);
        UIEventListener.Get(btnHomePage).onClick = OnBtnUrlClick;
        UIEventListener.Get(btnBBS).onClick = OnBtnBBSUrlClick;
        UIEventListener.Get(btnCopyOpenID).onClick = OnBtnCopyOpenID;

        // Under isAppleReview the whole user-protocol block is hidden, in addition to the buttons
        // SetAppleShow handles.
        if (FGlobalMiscData.Instance.isAppleReview)
        {
            userProtocolGo.SetActive(false);
        }

        if (btnGuestBind)
        {
            UIEventListener.Get(btnGuestBind).onClick = OnUserBindClick;
        }

        // Must run before InitPushToggles. It positions pushSettings, whose y InitPushToggles
        // reads to place otherSettings, and it clones TogglePush before InitPushToggles relabels
        // that template.
        InitLobbyRedPointCfg();
        InitPushToggles();
        // The panel stays inactive until Show turns it and its parent on.
        gameObject.SetActive(false);

        SetAppleShow();
    }
    private void OnBtnServiceProtoClick(GameObject btn)
    {
        // Opens the terms-and-conditions URL from the CDN string set in the system browser.
        Application.OpenURL(GMSDK.Instance.cdnStrings.URL_TERMS_CONDITIONS);
    }

    private void OnBtnPrivacyProtoClick(GameObject btn)
    {
        Application.OpenURL(GMSDK.Instance.cdnStrings.URL_PRIVACY_POLICY);
    }
    private void OnBtnContractProtoClick(GameObject btn)
    {
        Application.OpenURL(GMSDK.Instance.cdnStrings.URL_SERVICE_PROTOCAL);
    }

    /// <summary>
    /// Polls the second-password state every frame. While a cancel is pending it refreshes the
    /// countdown text; otherwise it rebuilds the panels only when the state differs from the one
    /// last seen.
    /// </summary>
    private void Update()
    {
        // NULL stands in for the state when no FTreasureCodeManager exists, so the else branch
        // runs.
        var state = SecondCodeState.NULL;
        if (FTreasureCodeManager.Instance != null)
            state = FTreasureCodeManager.Instance.GetSecCodeState();

        if (state == SecondCodeState.CancelingCode)
        {
            // Recording CancelingCode here means that leaving this state later counts as a change
            // and triggers RefreshCodeShow.
            mLastUpdate2CodeState = state;
            if (endCancelCodeLabel != null)
                endCancelCodeLabel.text = FTableMgr.Instance.GetPopMsgStr(914) + " " +
                                          FGlobalPlayerData.Instance.GetTimeDesc(
                                              FTreasureCodeManager.Instance.GetPasswdCancelTime()) + '\n' +
                                          FTableMgr.Instance.GetPopMsgStr(915);
            // Once the remaining cancel time is 60 or less, the end-cancel button is hidden and
            // stays hidden until RefreshCodeShow turns it back on.
            if (FTreasureCodeManager.Instance.GetPasswdCancelTime() <= 60 && btnEndCancel.activeSelf)
                btnEndCancel.SetActive(false);
        }
        else
        {
            // Example: CancelingCode ends and the state becomes NullCode, which differs from the
            // stored state, so the panels switch once and the new state is stored.
            if (mLastUpdate2CodeState != state)
            {
                RefreshCodeShow();
                mLastUpdate2CodeState = state;
            }
            // Outside a pending cancel the label is written with a time of 0.
            if (endCancelCodeLabel != null)
                endCancelCodeLabel.text = FTableMgr.Instance.GetPopMsgStr(914) + " " +
                                          FGlobalPlayerData.Instance.GetTimeDesc(0) + '\n' +
                                          FTableMgr.Instance.GetPopMsgStr(915);
        }
    }

    /// <summary>
    ///     设置二级密码
    /// </summary>
    private void RefreshCodeShow()
    {
        // Panel switching needs FGlobalMiscData; the label text below is set either way.
        if (FGlobalMiscData.Instance != null)
        {
            var noPasswd = false;
            var changePasswd = false;
            var cancelPasswd = false;
            var state = SecondCodeState.NULL;
            if (FTreasureCodeManager.Instance != null)
                state = FTreasureCodeManager.Instance.GetSecCodeState();
            // Maps the state to one flag. NULL or any other state leaves all three false, hiding
            // every panel.
            if (state == SecondCodeState.NullCode)
                noPasswd = true;
            else if (state == SecondCodeState.SettingCode)
                changePasswd = true;
            else if (state == SecondCodeState.CancelingCode)
                cancelPasswd = true;
            // Keeps Update's change detection in sync when this is called from clicks or events.
            mLastUpdate2CodeState = state;

            if (setCodePanel)
            {
                setCodePanel.SetActive(noPasswd);
                // The "new" marker is only shown on the set-code panel.
                if(codeNew && FGlobalMiscData.Instance != null)
                {
                    codeNew.SetActive(FGlobalMiscData.Instance.SecondCodeNew);
                }
            }

            if (changeCodePanel)
                changeCodePanel.SetActive(changePasswd);

            if (endCancelPanel)
                endCancelPanel.SetActive(cancelPasswd);
            // Restores the end-cancel button that Update hides near the end of the countdown.
            if (cancelPasswd)
                btnEndCancel.SetActive(true);
        }

        //文本设置
        if (setCodeLabel != null)
            setCodeLabel.text = FTableMgr.Instance.GetPopMsgStr(910);
        if (changeCodeLabel != null)
            changeCodeLabel.text = FTableMgr.Instance.GetPopMsgStr(911);
        if (cancelCodeLabel != null)
            cancelCodeLabel.text = FTableMgr.Instance.GetPopMsgStr(912);
        if (endCancelCodeLabel != null)
            endCancelCodeLabel.text = FTableMgr.Instance.GetPopMsgStr(914) + " " +
                                      FGlobalPlayerData.Instance.GetTimeDesc(
                                          FTreasureCodeManager.Instance.GetPasswdCancelTime()) + '\n' +
                                      FTableMgr.Instance.GetPopMsgStr(915);
    }

    /// <summary>
    /// Clears the "new" marker on first use, both on screen and in FGlobalMiscData, then opens the
    /// HUD's lock-code panel to set or change the code.
    /// </summary>
    private void OnBtnCodeClick(GameObject btn)
    {
        if (codeNew != null && codeNew.activeSelf && FGlobalMiscData.Instance != null)
        {
            FGlobalMiscData.Instance.SecondCodeNew = false;
            codeNew.SetActive(false);
        }
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.lockCodePanel != null)
            FFrontEndHUD.Instance.lockCodePanel.Show();
    }

    /// <summary>
    /// Asks for confirmation; EnsureCancelCode sends the cancel request only when the user agrees.
    /// </summary>
    private void OnCancelCodeClick(GameObject btn)
    {
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(913), POPMSG_TYPE.OK_NO, string.Empty, EnsureCancelCode);
    }

    /// <summary>
    /// The request goes through FTreasureCodeManager. The resulting events (CancelSecCodeSuccess
    /// and others) refresh the panel through OnFireEvent.
    /// </summary>
    private void EnsureCancelCode(bool isComfirmed)
    {
        if (isComfirmed)
            if (FTreasureCodeManager.Instance != null)
                FTreasureCodeManager.Instance.HandleCancelCodeReq();
    }

    /// <summary>
    /// Checks the state again before asking. If the cancel has already ended, it only refreshes the
    /// panels instead of offering to stop it.
    /// </summary>
    private void OnEndCancelCodeClick(GameObject btn)
    {
        var state = SecondCodeState.NULL;
        if (FTreasureCodeManager.Instance != null)
            state = FTreasureCodeManager.Instance.GetSecCodeState();
        if (state != SecondCodeState.CancelingCode)
        {
            RefreshCodeShow();
            return;
        }

        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(915), POPMSG_TYPE.OK_NO, string.Empty,
            EnsureEndCancelCode);
    }

    /// <summary>
    /// Sends the stop-cancel request only when the user confirms and the manager exists.
    /// </summary>
    private void EnsureEndCancelCode(bool isComfirmed)
    {
        if (isComfirmed)
            if (FTreasureCodeManager.Instance != null)
                FTreasureCodeManager.Instance.HandleStopCancelCodeReq();
    }

    /// <summary>
    /// Hides the animation, about, feedback and Q&amp;A buttons when isAppleReview is set.
    /// </summary>
    private void SetAppleShow()
    {
        if (null != btnGameAnim)
        {
            btnGameAnim.gameObject.SetActive(!FGlobalMiscData.Instance.isAppleReview);
        }

        if (null != btnAbout)
        {
            btnAbout.gameObject.SetActive(!FGlobalMiscData.Instance.isAppleReview);
        }

        if (null != btnFeedBack)
        {
            btnFeedBack.gameObject.SetActive(!FGlobalMiscData.Instance.isAppleReview);
            // This second call leaves the feedback button hidden whatever isAppleReview holds.
            btnFeedBack.gameObject.SetActive(false);
        }

        if (null != btnQAndA)
        {
            btnQAndA.gameObject.SetActive(!FGlobalMiscData.Instance.isAppleReview);
        }
    }

    /// <summary>
    /// Clears the HUD's reference only while the HUD still exists.
    /// </summary>
    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
            FFrontEndHUD.Instance.SettingPanel = null;
    }

    /// <summary>
    /// Makes the panel and its parent visible and copies current settings into every control. It
    /// counts how many otherGrid children remain visible, repositions the grids, refreshes the
    /// second-password panels, then lays out the blocks below using that count.
    /// </summary>
    public void Show()
    {
        if (FGlobalPlayerData.Instance.LoginChannelName != null)
            labChnName.text = FGlobalPlayerData.Instance.LoginChannelName;

        // The parent is enabled first because a child cannot be active under an inactive parent.
        transform.parent.gameObject.SetActive(true);

        gameObject.SetActive(true);
        sliderSensitive.value = FSystemSetting.MoveInputFactor;
        // The about red dot shows when a special version update exists and has not been clicked
        // yet.
        if (btnAboutHotPoint != null)
            btnAboutHotPoint.SetActive(FGlobalMiscData.Instance.hasSpecialVersionUpdate &&
                                       !FGlobalMiscData.Instance.isSpecialVersionClicked);
        // Sound is shown from the saved FGlobalMiscData.IsPlaySound value.
        togSound.SetToggle(FGlobalMiscData.IsPlaySound);
        togMusic.SetToggle(FGlobalMiscData.IsPlayBGMusic);
        togLowEffect.SetToggle(FGlobalMiscData.Instance.IsLowEffect);
        // Both toggles show the inverse of stored "refuse" and "disabled" flags.
        togAccpetPower.SetToggle(!FGlobalPlayerData.Instance.IsRefuseHealth);
        togAllowPosi.SetToggle(!FLbsManager.Instance.isDisabledSharePosi);
        togAssist.SetToggle(false);
        togJoystick.SetToggle(FGlobalMiscData.GetUseJoystick());
        togChatWorld.SetToggle(FGameRoot.Instance.chatMgr.CheckChatChnOpenState(EChatChn.World));
        togAllowLook.SetToggle(FGlobalMiscData.Instance.IsAllowLook);
        togShowGameVip.SetToggle(FGlobalPlayerData.Instance.IsShowGameVip);
        togLmGradeIconShow.SetToggle(FGlobalMiscData.Instance.isLmGradeShow);
        if (togMusicStyle)
            togMusicStyle.SetToggle(FGlobalMiscData.IsPlayClassicMusic);

        // Starts from the total child count and is reduced once for each toggle hidden below.
        // Example: 10 children, title system off, multi-talk off, high-frame hidden, guest login
        // gives 10 - 4 = 6 for InitOtherPosi.
        var otherChildCount = otherGrid.transform.childCount;
        if (togAtGameShowTitle)
        {
            togAtGameShowTitle.SetToggle(FGlobalMiscData.IsAtGameShowTitle);
            // The title toggle is only offered when the title system is enabled.
            if (!FTitleManager.Instance.IsEnabelTitleSystem())
            {
                togAtGameShowTitle.gameObject.SetActive(false);
                --otherChildCount;
            }
            else
                togAtGameShowTitle.gameObject.SetActive(true);
        }

        // Index i pairs TogglePushList with pushMsgCfgs; InitPushToggles removes skipped ids
        // from pushMsgCfgs so the two lists stay aligned.
        for (var i = 0; i < TogglePushList.Count; i++)
        {
            var push = TogglePushList[i].GetComponent<FToggleBtn>();
            push.SetToggle(FGlobalMiscData.GetIsPushMsg(pushMsgCfgs[i].iID));
        }

        for (var i = 0; i < toggleRedPointList.Count; i++)
        {
            var point = toggleRedPointList[i].GetComponent<FToggleBtn>();
            point.SetToggle(FGlobalMiscData.GetIsShowRedPoint(redPointCfgs[i].iId));
        }

        sliderSensitive.value = FSystemSetting.MoveInputFactor;
        // The assist toggle is first reset to off above and then set here from the stored
        // quick-run value.
        var bOpenOn = IsOPenAssitAnim();
        togAssist.SetToggle(bOpenOn);

        // Multi-talk is shown only when the server allows it and the player is not a guest.
        if (!FGlobalMiscData.Instance.IsServerAllowMultiTalk())
        {
            togAllowMultiTalk.gameObject.SetActive(false);
            --otherChildCount;
        }
        else
        {
            if (FGlobalMiscData.Instance.IsGuestLogin)
            {
                togAllowMultiTalk.gameObject.SetActive(false);
                --otherChildCount;
            }
            else
            {
                togAllowMultiTalk.gameObject.SetActive(true);
                var userAllow = FGlobalMiscData.Instance.IsUserAllowMultiTalk();
                togAllowMultiTalk.SetToggle(userAllow);
            }
        }

        // The high-frame toggle is always hidden here, so its child is always subtracted.
        togHighFrame.gameObject.SetActive(false);
        --otherChildCount;

        // Guests cannot use the accept-invite toggle, and they get the bind button instead of the
        // change-channel button.
        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            if (togAccpetPower)
            {
                togAccpetPower.gameObject.SetActive(false);
                --otherChildCount;
            }
        }
        else
        {
            if (togAccpetPower)
                togAccpetPower.gameObject.SetActive(true);
        }

        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            if (btnChangeChn)
                btnChangeChn.SetActive(false);
            if (btnGuestBind)
                btnGuestBind.SetActive(true);
        }
        else
        {
            if (btnGuestBind)
                btnGuestBind.SetActive(false);
        }


        // Grids are repositioned after the visibility changes so hidden children leave no gaps.
        if (basicGrid)
            basicGrid.Reposition();
        if (pushGrid)
            pushGrid.Reposition();
        if (otherGrid)
            otherGrid.Reposition();
        if (userProtoGrid)
            userProtoGrid.Reposition();

        RefreshCodeShow();
        // Must come after the grid repositioning, and after InitPushToggles has placed
        // otherSettings, because it positions from otherSettings' y.
        InitOtherPosi(otherChildCount);
    }

    /// <summary>
    /// Return handler passed to the left-top panel in OnEnable: uploads settings, then leaves the
    /// front-end state.
    /// </summary>
    private void OnBtnReturnClick()
    {
        //save setting
        FGlobalMiscData.Instance.UploadUserSetting();

        FFEStateManager.Instance.ExitState();
    }

    /// <summary>
    /// Resets PVP data and hides pending invite tips before logging out.
    /// </summary>
    private void ClearData()
    {
        FPVPManger.Instance.ResetPvpData(false, true);
        FPVPManger.Instance.InviteMgr.HideBeInviteTips();
    }

    /// <summary>
    /// Shows a waiting popup and uploads settings, then calls DoChangeChn by name after one second.
    /// The Invoke string must match that method's name.
    /// </summary>
    private void OnBtnChangeChnClick(GameObject btn)
    {
        FPopMsgMgr.Instance.Show(0f, string.Empty, null, true);
        FGlobalMiscData.Instance.UploadUserSetting();
        Invoke("DoChangeChn", 1.0f);
    }

    /// <summary>
    /// Logs out and returns to the login state. It closes the WAIT popup opened by
    /// OnBtnChangeChnClick, hides the panel, clears PVP data, sends the logout request, and closes
    /// the connection last.
    /// </summary>
    private void DoChangeChn()
    {
        //user choose to change channel...
        FGlobalMiscData.Instance.IsPopMailEnable = false;
        FPopMsgMgr.Instance.ClearAll();
        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);

        gameObject.SetActive(false);

        ClearData();
        FGameRoot.Instance.loginMgr.HandleLogoutReq();
        FGlobalMiscData.Instance.isLogin = false;
        FGlobalMiscData.Instance.isNotice = false;

        // The login state replaces the current one before the network layer is told about the
        // logout.
        FFEStateManager.Instance.ReplaceState(typeof(FFELoginState));
        FNetMsgManager.Instance.OnLogout();
        FGameRoot.Instance.gcpConnection.CloseConnection();
    }

    /// <summary>
    /// Asks for confirmation before exiting; OnMsgBoxCallBack acts only on confirm.
    /// </summary>
    private void OnBtnExitGameClick(GameObject btn)
    {
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700059), POPMSG_TYPE.OK_NO,
            FTableMgr.Instance.GetPopMsgStr(102), OnMsgBoxCallBack);
    }

    /// <summary>
    /// On confirm it logs out of both SDKs, clears user info and login flags, closes the connection
    /// and loads the Level_Login scene.
    /// </summary>
    private void OnMsgBoxCallBack(bool isConfirmed)
    {
        if (isConfirmed)
        {
            FGlobalMiscData.Instance.IsPopMailEnable = false;
            FPopMsgMgr.Instance.ClearAll();
            GMSDK.Instance.logout();
            FGlobalMiscData.Instance.isLogin = false;
            FGlobalMiscData.Instance.isNotice = false;
            FNetMsgManager.Instance.OnLogout();
            // Sets isMSDKReLogin so that the next login runs through MSDK again.
            FGlobalMiscData.Instance.isMSDKReLogin = true;
            MSDK.Instance.logout();
            MSDKUserMgr.Instance.ClearUserInfos();
            FGameRoot.Instance.gcpConnection.CloseConnection();
            Application.LoadLevel("Level_Login");
        }
    }

    /// <summary>
    /// Plays the bundled demo movie full screen; any input cancels it.
    /// </summary>
    private void OnBtnGameAnimClick(GameObject btn)
    {
        Handheld.PlayFullScreenMovie("demo0910_H264_half.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput,
            FullScreenMovieScalingMode.Fill);
    }

    /// <summary>
    /// Only for guest logins. It refuses while the mailbox still holds mail; otherwise it sends an
    /// empty guest-transfer-out request to the server.
    /// </summary>
    private void OnUserBindClick(GameObject btn)
    {
        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            if (FGameRoot.HasInstance()
                && FGameRoot.Instance.mailManager != null
                && !FGameRoot.Instance.mailManager.IsMailEmpty())
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_BIND_MAILUNEMPTY), 2f, 0, 0);
                return;
            }

            var req = new CSGuestTransferOutReq();

            FNetMsgManager.Instance.SendMsgToServer((ushort) EClientMsgID.E_CS_GUEST_TRANSFER_OUT, req);
        }
    }

    /// <summary>
    /// Pushes the feedback state with a fade and fades out the HUD's side panels, if they are
    /// present.
    /// </summary>
    private void OnBtnFeedBackClick(GameObject btn)
    {
        FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFEFeedBackState));

        if (FFrontEndHUD.Instance.leftBottomPanel)
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        if (FFrontEndHUD.Instance.mainPagePanel)
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
    }

    private void OnBtnQAndAClick(GameObject btn)
    {
        Application.OpenURL(GMSDK.Instance.cdnStrings.URL_CUSTOMER_SERVICE);
    }

    private void OnBtnAboutClick(GameObject btn)
    {
        FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFEAboutState));

        if (FFrontEndHUD.Instance.leftBottomPanel)
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        if (FFrontEndHUD.Instance.mainPagePanel)
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
    }

    /// <summary>
    /// Common handler for the fixed toggles. It ignores clicks during the one-second debounce,
    /// works out the new value, and sends it to the matching Apply method.
    /// </summary>
    private void OnToggleClick(GameObject btn)
    {
        if (isClick)
        {
            return;
        }

        isClick = true;
        Invoke("DelayTogClick", 1f);

        var tog = btn.GetComponent<FToggleBtn>();
        var bIsOpen = false;
        if (tog != null)
            bIsOpen = tog.isOpened;
        // Accept-power, share-position and allow-look are not flipped here. bIsOpen keeps their
        // current value, and their visuals change only when the server-confirmed events reach
        // OnFireEvent.
        if (tog != togAccpetPower && tog != togAllowPosi && tog != togAllowLook)
            bIsOpen = tog.Toggle();


        if (tog == togSound)
            ApplyToggleSound(bIsOpen);
        else if (tog == togMusic)
        {
            ApplyToggleMusic(bIsOpen);
            // The music toggle plays its click sound directly; this happens after ApplyToggleMusic
            // has run.
            var UIPlaySoundComp = btn.GetComponent<UIPlaySound>();
            if (UIPlaySoundComp)
                UIPlaySoundComp.Play();
        }
        else if (tog == togAccpetPower)
        {
            // When accept-power is on, turning it off first needs a reject confirmation
            // (OnRejectPower); turning it on is applied directly.
            if (bIsOpen)
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.POWER_REJECT, OnRejectPower);
            else
                ApplyToggleAccpetPower(true);
        }
        else if (tog == togLowEffect)
            ApplyToggleLowEffect(bIsOpen);
        else if (tog == togAssist)
            ApplyToggleAssist(bIsOpen);
        else if (tog == togJoystick)
            ApplyToggleJoyStick(bIsOpen);
        else if (tog == togChatWorld)
            ApplyToggleChatWorld(bIsOpen);
        else if (tog == togShowGameVip)
            ApplyToggleShowGameVip(bIsOpen);
        else if (tog == togAllowPosi)
            ApplyToggleAllowPosi(bIsOpen);
        else if (tog == togAllowMultiTalk)
            ApplyToggleAllowMultiTalk(bIsOpen);
        else if (tog == togAllowLook)
            ApplyToggleAllowLook(bIsOpen);
        else if (tog == togHighFrame)
            ApplyToggleAllowHighFrame(bIsOpen);
        else if (tog == togMusicStyle)
            ApplyToggleMusicStyle(bIsOpen);
        else if (tog == togLmGradeIconShow)
            ApplyLmGradeIconShow(bIsOpen);
        else if (tog == togAtGameShowTitle)
            ApplyAtGameShowTitle(bIsOpen);
    }

    /// <summary>
    /// Stores the high-frame choice as 1 or 0 under its custom-setting key.
    /// </summary>
    private void ApplyToggleAllowHighFrame(bool tog)
    {
        FGlobalMiscData.Instance.SetUserSvrDataDic(
            ((int) CustomSettingOption.ENUM_CUSTOM_SETTING_HIGH_FRAME).ToString(), tog ? 1 : 0);
    }

    /// <summary>
    /// The argument is the toggle's current, unflipped value, so the request asks for its opposite.
    /// </summary>
    private void ApplyToggleAllowLook(bool tog)
    {
        FSettingMgr.Instance.HandleLookSwitchReq(!tog);
    }

    /// <summary>
    /// Stores the multi-talk choice as 1 or 0 under its custom-setting key.
    /// </summary>
    private void ApplyToggleAllowMultiTalk(bool tog)
    {
        FGlobalMiscData.Instance.SetUserSvrDataDic(
            ((int) CustomSettingOption.ENUM_CUSTOM_SETTING_MULIT_TALK_SWITCH).ToString(), tog ? 1 : 0);
    }

    private void ApplyToggleAllowPosi(bool isOpened)
    {
        // Receives the unflipped current value and sends it as the share-position property bit.
        FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((ulong) PropertyBits.PROP_BIT_SHARE_POS, isOpened);
    }

    private void ApplyToggleChatWorld(bool isOpened)
    {
        // Asks the chat manager to open or close the world channel.
        FGameRoot.Instance.chatMgr.HandleChatSelectReq(EChatChn.World, isOpened);
    }

    /// <summary>
    /// Updates the local flag at once but sends the inverse as the SHOW_VIP_INFO switch value.
    /// </summary>
    private void ApplyToggleShowGameVip(bool isOpened)
    {
        FGlobalPlayerData.Instance.IsShowGameVip = isOpened;
        FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((ulong) PropertyBits.SHOW_VIP_INFO, !isOpened);
    }

    /// <summary>
    /// Saves the style and clears the FrondEndMusicNew flag. If background music is on, it restarts
    /// the music on _UICamera; nothing more happens if that camera is missing.
    /// </summary>
    private void ApplyToggleMusicStyle(bool isOpened)
    {
        FGlobalMiscData.IsPlayClassicMusic = isOpened;
        FGlobalMiscData.Instance.FrondEndMusicNew = false;
        var objUICamera = GameObject.Find("_UICamera");
        if (objUICamera == null)
            return;
        if (FGlobalMiscData.IsPlayBGMusic)
        {
            var bgMusicScript = objUICamera.GetComponent<FPlayBackgroundMusic>();
            if (bgMusicScript != null)
                bgMusicScript.PlayBGMusic();
        }
    }

    /// <summary>
    /// Forwarded only if the competition manager exists.
    /// </summary>
    private void ApplyLmGradeIconShow(bool isOpened)
    {
        if (FCompetitionMgr.Instance != null)
            FCompetitionMgr.Instance.HandleSettingGradeShow(isOpened);
    }

    private void ApplyAtGameShowTitle(bool isOpened)
    {
        FGlobalMiscData.IsAtGameShowTitle = isOpened;
    }

    /// <summary>
    /// Called by Invoke one second after a toggle click, which ends the debounce.
    /// </summary>
    private void DelayTogClick()
    {
        isClick = false;
    }

    /// <summary>
    /// Callback of the reject confirmation: turns accept-power off only on yes.
    /// </summary>
    private void OnRejectPower(bool isYes)
    {
        if (isYes)
            ApplyToggleAccpetPower(false);
    }

    /// <summary>
    /// Sends the slider's current value through ApplyChangeMoveFactor.
    /// </summary>
    public void OnValueChange()
    {
        ApplyChangeMoveFactor(sliderSensitive.value);
    }

    /// <summary>
    /// 初始化推送消息的设置按钮
    /// </summary>
    private void InitPushToggles()
    {
        // Without PushGridGo both push lists stay empty, so Show and OnTogglePushClick have
        // nothing to pair.
        if (PushGridGo == null) return;
        for (var i = 0; i < FTableMgr.Instance.pushMsgCfg.Count; i++)
        {
            var item = FTableMgr.Instance.pushMsgCfg.GetRecord(i);
            if (item == null) continue;

            // Skips config id 6 while function 12 is locked or forbidden.
            if (item.iID == 6 && (FGlobalMiscData.Instance.CheckFuncLock(12) || FGlobalMiscData.Instance.CheckFuncForbid(12)))
                continue;
            pushMsgCfgs.Add(item);
        }
        // The first kept config reuses the template TogglePush rather than a clone.
        if (pushMsgCfgs.Count >= 1)
        {
            TogglePush.SetActive(true);
            var labPush = TogglePush.transform.FindChild("LabPush").GetComponent<UILabel>();
            if (labPush)
            {
                labPush.text = FTableMgr.BytesToString(ref pushMsgCfgs[0].szSetTitle);
            }
            TogglePushList.Add(TogglePush);
        }

        // Starts at 1 because entry 0 reuses the template TogglePush itself; skipped ids get no
        // toggle and are removed from pushMsgCfgs, so TogglePushList indices follow pushMsgCfgs.
        for (var i = 1; i < pushMsgCfgs.Count; i++)
        {
            if (pushMsgCfgs[i] != null)
            {
                // These three ids are removed so that no toggle is created for them. i is
                // decremented so that the entry that moves into slot i is checked next.
                if (pushMsgCfgs[i].iID == (int) ENUM_PUSH_MSG.eEPM_HUANGYE)
                { pushMsgCfgs.RemoveAt(i--); continue; }
                if (pushMsgCfgs[i].iID == (int) ENUM_PUSH_MSG.eEPM_SHOUHUTING)
                { pushMsgCfgs.RemoveAt(i--); continue; }
                if (pushMsgCfgs[i].iID == (int) ENUM_PUSH_MSG.eEPM_WORLD_BOX)
                { pushMsgCfgs.RemoveAt(i--); continue; }
            }
            // Each clone copies the template, including its click area; a listener is added to
            // every toggle in the loop below.
            var pushToggle = NGUITools.AddChild(PushGridGo, TogglePush);
            var labPush = pushToggle.transform.FindChild("LabPush").GetComponent<UILabel>();
            if (labPush)
            {
                labPush.text = FTableMgr.BytesToString(ref pushMsgCfgs[i].szSetTitle);
            }
            TogglePushList.Add(pushToggle);
        }

        for (var i = 0; i < TogglePushList.Count; i++)
        {
            UIEventListener.Get(TogglePushList[i]).onClick = OnTogglePushClick;
        }

        var pushGridRef = PushGridGo.GetComponent<UIGrid>();
        // The maxPerLine > 0 check avoids division by zero. Example: 4 toggles, 2 per line,
        // cellHeight 50 gives 2 rows, a background of 150, and otherSettings at pushSettings.y -
        // 150 + 8.
        if (pushGridRef != null && TogglePushList.Count > 0 && pushGridRef.maxPerLine > 0)
        {
            // Rows = ceiling of toggle count over maxPerLine, e.g. 7 toggles at 3 per line gives 2
            // rows; the extra row in (rowCount + 1) makes room for the section header.
            var rowCount = TogglePushList.Count / pushGridRef.maxPerLine +
                      ((TogglePushList.Count % pushGridRef.maxPerLine > 0) ? 1 : 0);
            if (pushBkSprite)
                pushBkSprite.height = (int) (pushGridRef.cellHeight * (rowCount + 1));
            otherSettings.transform.localPosition = new Vector3(otherSettings.transform.localPosition.x,
                pushSettings.transform.localPosition.y - pushGridRef.cellHeight * (rowCount + 1) + Other_Setting_Offset, 0);
        }
    }

    /// <summary>
    /// Lays out the blocks below the other settings from the number of visible toggles. Example: 5
    /// toggles, 2 per line, cellHeight 50 gives 3 rows; the background is 200 high, codeGo sits at
    /// otherSettings.y - 200 - 16, and userProtocolGo 197 below codeGo.
    /// </summary>
    private void InitOtherPosi(int togNum)
    {
        var rowCount = togNum / otherGrid.maxPerLine + ((togNum % otherGrid.maxPerLine > 0) ? 1 : 0);
        if (null != codeGo)
            codeGo.transform.localPosition = new Vector3(codeGo.transform.localPosition.x,
                otherSettings.transform.localPosition.y - otherGrid.cellHeight * (rowCount + 1) + Code_second_Offset, 0);

        if (otherSettingsBg)
        {
            otherSettingsBg.height = (int) (otherGrid.cellHeight * (rowCount + 1));
        }

        if (null != userProtocolGo)
            userProtocolGo.transform.localPosition = new Vector3(userProtocolGo.transform.localPosition.x,
                codeGo.transform.localPosition.y - User_Protocoal_Offset, 0);
    }

    /// <summary>
    /// Flips the clicked push toggle, finds its index by reference, and saves the new value under
    /// the config id at that index.
    /// </summary>
    private void OnTogglePushClick(GameObject pushObj)
    {
        var push = pushObj.GetComponent<FToggleBtn>();
        var isOpen = push.Toggle();
        for (var i = 0; i < TogglePushList.Count; i++)
        {
            if (pushObj == TogglePushList[i])
            {
                FGlobalMiscData.SetIsPushMsg(pushMsgCfgs[i].iID, isOpen);
                break;
            }
        }
    }

    /// <summary>
    /// 初始化红点提示标签
    /// </summary>
    private void InitLobbyRedPointCfg()
    {
        if (redPointSettings == null) return;
        for (var i = 0; i < FTableMgr.Instance.lobbyRedPointCfg.Count; i++)
        {
            var item = FTableMgr.Instance.lobbyRedPointCfg.GetRecord(i);
            if (item == null) continue;
            redPointCfgs.Add(item);
        }

        for (var i = 0; i < redPointCfgs.Count; i++)
        {
            var pushToggle = NGUITools.AddChild(redPointGrid.gameObject, TogglePush);
            var labPush = pushToggle.transform.FindChild("LabPush").GetComponent<UILabel>();
            if (labPush)
            {
                labPush.text = FTableMgr.BytesToString(ref redPointCfgs[i].szTitle);
            }
            toggleRedPointList.Add(pushToggle);
            UIEventListener.Get(pushToggle).onClick = OnToggleRedPointClick;
        }
        if (redPointBg)
            redPointBg.height = (int)(redPointGrid.cellHeight * ((redPointCfgs.Count / redPointGrid.maxPerLine) + 2));
        pushSettings.transform.localPosition = new Vector3(pushSettings.transform.localPosition.x, 
            redPointSettings.transform.localPosition.y - (redPointGrid.cellHeight * ((redPointCfgs.Count / redPointGrid.maxPerLine) + 2)) - Push_Setting_Offset, 0);
    }

    /// <summary>
    /// Flips the clicked red-point toggle and saves the value for the config id paired by index.
    /// </summary>
    private void OnToggleRedPointClick(GameObject go)
    {
        var pushToggle = go.GetComponent<FToggleBtn>();
        var isOpen = pushToggle.Toggle();
        for (var i = 0; i < toggleRedPointList.Count; i++)
        {
            if (go == toggleRedPointList[i])
            {
                FGlobalMiscData.SetIsShowRedPoint(redPointCfgs[i].iId, isOpen);
                break;
            }
        }
    }

    /// <summary>
    /// True only when the stored quick-run value is non-null and above zero; ApplyToggleAssist
    /// writes 1 or 0 under the same key.
    /// </summary>
    public bool IsOPenAssitAnim()
    {
        var valueReq =
            FGlobalMiscData.Instance.GetUserSvrData(
                ((int) CustomSettingOption.ENUM_CUSTOM_SETTING_QUICK_RUN).ToString(), 1);
        return valueReq != null && ((int) valueReq > 0);
    }

    /// <summary>
    /// Each enable sets the left-top panel's return action and title, and subscribes to events.
    /// Listeners are therefore active only while the panel is enabled.
    /// </summary>
    private void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBtnReturnClick, FTableMgr.Instance.GetPopMsgStr(486), null);

        AttachEvent();
    }

    private void OnDisable()
    {
        DetachEvent();
    }

    /// <summary>
    /// Subscribes to the three server-confirmed toggle updates and the four second-password
    /// results.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.AccpetPowerUpdate);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.AllowPosiUpdate);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.AllowLookUpdate);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.SetSecCodeSuccess);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.CancelSecCodeSuccess);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.CancelSecCodeStop);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ChangeSecCodeSuccess);
    }
    /// <summary>
    /// Removes exactly the listeners AttachEvent added.
    /// </summary>
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.AccpetPowerUpdate);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.AllowPosiUpdate);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.AllowLookUpdate);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.SetSecCodeSuccess);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.CancelSecCodeSuccess);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.CancelSecCodeStop);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.ChangeSecCodeSuccess);
    }

    /// <summary>
    /// 处理接受到的事件
    /// </summary>
    /// <param name="key"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    /// <returns></returns>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.AccpetPowerUpdate:
                {
                    // Accept-power is flipped from its current visual value; the other two toggles
                    // are set from stored data.
                    togAccpetPower.Toggle();
                    break;
                }
            case FEventDefine.AllowPosiUpdate:
                {
                    togAllowPosi.SetToggle(!FLbsManager.Instance.isDisabledSharePosi);
                    break;
                }
            case FEventDefine.AllowLookUpdate:
                {
                    togAllowLook.SetToggle(FGlobalMiscData.Instance.IsAllowLook);
                    break;
                }
            case FEventDefine.SetSecCodeSuccess:
            case FEventDefine.CancelSecCodeSuccess:
            case FEventDefine.CancelSecCodeStop:
            case FEventDefine.ChangeSecCodeSuccess:
                {
                    // Any second-password result rebuilds the panels and closes the HUD's
                    // lock-code panel.
                    RefreshCodeShow();
                    // 关闭code 锁定界面
                    if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._lockCodePanel != null)
                        FFrontEndHUD.Instance._lockCodePanel.Hide();
                    break;
                }
        }
        // Returns true for every key, handled or not.
        return true;
    }

    /// <summary>
    /// Same priority for every event key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    ///     设置音效
    /// </summary>
    /// <param name="tog"></param>
    public static void ApplyToggleSound(bool tog)
    {
        FGlobalMiscData.IsPlaySound = tog;
        if (tog)
            NGUITools.soundVolume = 1;
        else
            NGUITools.soundVolume = 0;
    }

    /// <summary>
    ///     播放音乐
    /// </summary>
    /// <param name="tog"></param>
    public static void ApplyToggleMusic(bool tog)
    {
        FGlobalMiscData.IsPlayBGMusic = tog;

        var objUICamera = GameObject.Find("_UICamera");
        var bgMusicScript = objUICamera.GetComponent<FPlayBackgroundMusic>();
        if (tog)
            bgMusicScript.PlayBGMusic();
        else
            bgMusicScript.StopBGMusic();
    }

    /// <summary>
    ///     是否接受强行邀请
    /// </summary>
    /// <param name="tog"></param>
    public static void ApplyToggleAccpetPower(bool tog)
    {
        var msdkInfo = MSDKUserMgr.Instance.userSelf;
        var msdkOpenID = "";
        if (msdkInfo != null)
            msdkOpenID = msdkInfo.openId;

        var gid = (ulong) StorageModule.Instance.GetMainRoleGID();
        if (tog)
            FFriendSysManager.Instance.ReqFriendOperation(msdkOpenID, gid, (int) ENUM_FriendOperationType.ReceiveSpur,
                (int) ENUM_ReceiveError.Success);
        else
            FFriendSysManager.Instance.ReqFriendOperation(msdkOpenID, gid, (int) ENUM_FriendOperationType.ReceiveSpur,
                (int) ENUM_ReceiveError.Reject);
    }

    /// <summary>
    ///     简洁模式
    /// </summary>
    /// <param name="tog"></param>
    public static void ApplyToggleLowEffect(bool tog)
    {
        FGlobalMiscData.Instance.IsLowEffect = tog;
        if (tog)
            FHUDDebug.SetQualityLevel(0);
        else
            FHUDDebug.SetQualityLevel((int) FSystemSetting.CalcGraphicLevel);
    }

    /// <summary>
    ///     设置灵敏度
    /// </summary>
    /// <param name="val"></param>
    public static void ApplyChangeMoveFactor(float val)
    {
        FSystemSetting.MoveInputFactor = val;
        FGameRoot.Instance.inputSystem.AdjustCtrlFactor(FSystemSetting.MoveInputFactor);
    }

    /// <summary>
    ///     设置摄像机升高速度
    /// </summary>
    /// <param name="val"></param>
    public static void ApplyChangeCameraUpSpeed(float val)
    {
        FSystemSetting.CameraUpSpeed = val;
        FCameraTouch.AdjustCameraUpSpeed(val);
    }

    /// <summary>
    ///     助跑辅助
    /// </summary>
    /// <param name="tog"></param>
    public static void ApplyToggleAssist(bool tog)
    {
        if (tog)
        {
            FGlobalMiscData.Instance.SetUserSvrDataDic(
                ((int) CustomSettingOption.ENUM_CUSTOM_SETTING_QUICK_RUN).ToString(), 1);
        }
        else
        {
            FGlobalMiscData.Instance.SetUserSvrDataDic(
                ((int) CustomSettingOption.ENUM_CUSTOM_SETTING_QUICK_RUN).ToString(), 0);
        }
    }

    /// <summary>
    ///     使用摇杆
    /// </summary>
    public static void ApplyToggleJoyStick(bool tog)
    {
        FGlobalMiscData.SetUseJoystick(tog);
    }

    /// <summary>
    /// Copies the open id from MSDK's login result to the clipboard, logs it, and shows a
    /// two-second success tip.
    /// </summary>
    private void OnBtnCopyOpenID(GameObject btn)
    {
        var info = MSDK.Instance.loginRetInfo;
        var openID = info.openid;
        GMSDKUtility.logLime("FSettingsPanel", "OnBtnCopyOpenID", "copy openID = " + openID);
        GMSDK.Instance.copyToClipboard(openID);
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, GMSDKLocalization.TXT_COPY_SUCCESS, 2f, 0, 0);
    }

    /// <summary>
    /// Opens the official website URL from the CDN string set.
    /// </summary>
    private void OnBtnUrlClick(GameObject btn)
    {
        Application.OpenURL(GMSDK.Instance.cdnStrings.URL_OFFICIAL_WEBSITE);
    }

    /// <summary>
    /// Opens the fan-page URL from the CDN string set.
    /// </summary>
    private void OnBtnBBSUrlClick(GameObject btn)
    {
        Application.OpenURL(GMSDK.Instance.cdnStrings.URL_FAN_PAGE);
    }
}
