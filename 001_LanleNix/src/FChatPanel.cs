/*
 * A Unity NGUI chat panel that shows chat records by channel tab, sends typed messages through the
 * shared chat manager, handles clicks on links inside messages, and cycles timed system notices.
 * Awake wires the buttons and tabs and subscribes to dispatcher events, which arrive in
 * OnFireEvent; OnDestroy unsubscribes. A send runs the input through ParseText, then
 * FilterInvalidChars, then SendChat, and a null at any step stops it. textChn (the channel on
 * screen), inputChnSelect (the channel picked for input), inputChn (the channel of the current
 * send) and chatRoomLinkType (a room link waiting to be sent) are shared by most methods. Update
 * drives the notice rotation every frame.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using protocol;
using UnityEngine;

public class FChatPanel : MonoBehaviour, IEventListener
{
    [Tooltip("关闭按钮")]
    public GameObject btnClose;
    [Tooltip("发送按钮")]
    public GameObject btnSend;
    [Tooltip("要花费的发送按钮")]
    public GameObject btnSendCost;
    [Tooltip("表情按钮")]
    public GameObject btnFace;
    [Tooltip("频道选择按钮")]
    public GameObject btnInputChn;
    [Tooltip("私聊玩家选择按钮")]
    public GameObject btnPrivatePlayer;
    [Tooltip("背景关闭")]
    public GameObject btnBg;
    [Tooltip("发送要花费的值")]
    public UILabel sendCostGem;
    [Tooltip("当前私聊的玩家名")]
    public UILabel privatePlaber;
    [Tooltip("内容输入")]
    public UIInput input;
    [Tooltip("内容输入label")]
    public UILabel inputLabel;
    [Tooltip("内容入的背景sprite")]
    public UISprite inputBg;
    [Tooltip("聊天内容框")]
    public FChatText chatText;
    [Tooltip("显示频道页签按钮")]
    public List<UIToggle> chnTabs;
    [Tooltip("弹框相关")]
    public FChatPopBox chatPopBox;
    [Tooltip("输入频道的名字label")]
    public UILabel inputChnLabel;
    [Tooltip("第一个页签的不按状态")]
    public UILabel firstTabUp;
    [Tooltip("第一个页签的按下状态")]
    public UILabel firstTabDown;
    [Tooltip("新私聊的红点")]
    public GameObject newPrivatePoint;
    [Tooltip("当前喇叭的数量")]
    public UILabel hornValue;
    [Tooltip("聊天公告框")]
    public GameObject sysNoticeBox;
    [Tooltip("聊天公告标题")]
    public UILabel noticeTitle;
    [Tooltip("聊天公告内容")]
    public UILabel noticeLabel;
    [Tooltip("聊天公告背景")]
    public UISprite noticeBg;
    [Tooltip("房间链接")]
    public UILabel linkTips;


    /// <summary>
    /// The tab now selected; OnShowChnChange picks it from a channel and OnChnTabChange commits it
    /// and sets its toggle.
    /// </summary>
    UIToggle curTog;
    /// <summary>
    /// The channel whose record is bound to chatText; it is the key looked up in
    /// chatMgr.dicChatRecord by ShowChat.
    /// </summary>
    EChatChn textChn = EChatChn.All;
    /// <summary>
    /// The channel the current send goes to. ParseText copies it from inputChnSelect on every send
    /// and may switch it to Private for "/ID text" input, and SendChat branches on it.
    /// </summary>
    EChatChn inputChn = EChatChn.All;
    /// <summary>
    /// Written only by SetInputSelectChn, which normalises the value through GetChnDesc, so
    /// channels without a label case end up as World.
    /// </summary>
    [HideInInspector]
    public EChatChn inputChnSelect = EChatChn.All; // 输入频道的选择
    /// <summary>
    /// SetChatMainChnType accepts only the four listed values; the first tab shows this channel and
    /// its label text depends on it.
    /// </summary>
    [HideInInspector]
    public EChatChn curMainChn = EChatChn.All; // 当前的主频道[World WLD,PVE_ROOM, PVP_TEAM, PVP_ROOM]里的其中一种
    FChatMgr chatMgr;
    /// <summary>
    /// Set by OnBtnSendClick and cleared two seconds later by the invoked SendCoolTimer, whether
    /// the send succeeded or not.
    /// </summary>
    bool sendCool = false; // 是否在发送冷却中
    /// <summary>
    /// Cleared after a successful send; while it stays false, a CHAT_SEND_FAIL event puts
    /// inputRecord back into the input box.
    /// </summary>
    bool isEdited = false; // 当前输入是否编辑过，如果编辑过 刷新关键字就不覆盖输入
    string inputRecord; // 之前发送的记录内容
    /// <summary>
    /// Where the next notice search starts; HandleSysNotice wraps it to 0 once it passes the end of
    /// the list.
    /// </summary>
    int curSysNoticeIdx = 0; // 当前公告索引
    List<CSBroadcast> sysNotices = null; // 公告缓存
    /// <summary>
    /// Seconds left in the notice display phase; while it is above zero the cool-down timer does
    /// not tick.
    /// </summary>
    float noticeShowTimer = 0;
    /// <summary>
    /// Seconds left before the next notice is chosen; it runs only after the display phase has
    /// ended.
    /// </summary>
    float noticeCoolTimer = 0;
    /// <summary>
    /// A room link waiting to go out with the next World, All or Team message; ROOM_TYPE_NONE means
    /// none. PrepareRoomLink sets it, and SendChat and Hide reset it.
    /// </summary>
    RoomType chatRoomLinkType = RoomType.ROOM_TYPE_NONE;


    /// <summary>
    /// Registers this panel with the HUD before the component check, so the HUD reference is set
    /// even when the check fails. A failed check returns early, leaving the click handlers unwired,
    /// chatMgr unset and no events attached.
    /// </summary>
    void Awake()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.ChatPanel = this;
        }
        if (false == CheckComponent())
        {
            return;
        }
        
        UIEventListener.Get(btnBg).onClick = OnBtnInput;
        UIEventListener.Get(input.gameObject).onClick = OnBtnInput;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        UIEventListener.Get(btnSend).onClick = OnBtnSendClick;
        UIEventListener.Get(btnSendCost).onClick = OnBtnSendClick;
        UIEventListener.Get(btnFace).onClick = OnBtnFaceClick;
        UIEventListener.Get(btnInputChn).onClick = OnBtnInputChn;
        UIEventListener.Get(btnPrivatePlayer).onClick = OnBtnPrivatePlayer;

        foreach (var tog in chnTabs)
        {
            UIEventListener.Get(tog.gameObject).onClick = OnChnTabChange;
        }
        // The first tab is the default selection, and the third tab stays hidden until
        // OnShowChnChange turns tabs 1 to 3 back on.
        curTog = chnTabs[0];
        chnTabs[2].gameObject.SetActive(false);

        newPrivatePoint.SetActive(false);
        // Links clicked in the face box and in the chat text both go to ParseUrl, which branches
        // on the link's first character.
        chatPopBox.facesClick.ParseUrl = ParseUrl;
        chatText.ParseUrl = ParseUrl;

        chatMgr = FGameRoot.Instance.chatMgr;
        AttachEvent();

        // Starts input on World, which also shows the send button that displays a cost.
        SetInputSelectChn(EChatChn.World);

        var globalItem = FTableMgr.Instance.globalCfg.FindRecord(50031);
        if (globalItem != null)
        {
            sendCostGem.text = "x1";
        }

        // The 40-character limit also bounds face codes that ParseUrl appends to the input.
        input.characterLimit = 40;
        // 初始
        sysNoticeBox.SetActive(false);
    }

    /// <summary>
    /// Checks the serialized references in a fixed order, logs the first missing one and returns
    /// false. chnTabs needs at least four entries because indexes 0 to 3 are used throughout the
    /// class. Not every field is checked here; btnFace, btnInputChn and linkTips, for example, are
    /// not.
    /// </summary>
    bool CheckComponent()
    {
        if (btnClose == null)
        {
            FFileLogger.Log("[FChatPanel] btnClose is null");
            return false;
        }
        if (btnSend == null)
        {
            FFileLogger.Log("[FChatPanel] btnSend is null");
            return false;
        }
        if (input == null)
        {
            FFileLogger.Log("[FChatPanel] input is null");
            return false;
        }
        if (chatText == null)
        {
            FFileLogger.Log("[FChatPanel] chatText is null");
            return false;
        }
        if (chnTabs == null || chnTabs.Count < 4)
        {
            FFileLogger.Log("[FChatPanel] chnTabs is null");
            return false;
        }
        if (chatPopBox == null)
        {
            FFileLogger.Log("[FChatPanel] chatPopBox is null");
            return false;
        }
        if (inputLabel == null)
        {
            FFileLogger.Log("[FChatPanel] inputLabel is null");
            return false;
        }
        if (inputChnLabel == null)
        {
            FFileLogger.Log("[FChatPanel] inputChnLabel is null");
            return false;
        }
        if (firstTabUp == null)
        {
            FFileLogger.Log("[FChatPanel] firstTabUp is null");
            return false;
        }
        if (firstTabDown == null)
        {
            FFileLogger.Log("[FChatPanel] firstTabDown is null");
            return false;
        }
        if (newPrivatePoint == null)
        {
            FFileLogger.Log("[FChatPanel] newPrivatePoint is null");
            return false;
        }
        if (sysNoticeBox == null)
        {
            FFileLogger.Log("[FChatPanel] sysNoticeBox is null");
            return false;
        }
        if (noticeLabel == null)
        {
            FFileLogger.Log("[FChatPanel] noticeLabel is null");
            return false;
        }
        if (noticeTitle == null)
        {
            FFileLogger.Log("[FChatPanel] noticeTitle is null");
            return false;
        }
        return true;
    }

    void OnDestroy()
    {
        // Clears the manager's cached player info and drops the manager reference before the
        // listeners are detached.
        chatMgr.ClearNoQuotePlayerInfo();
        chatMgr = null;
        DetachEvent();
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.ChatPanel = null;
        }
    }

    void Update()
    {
        // Runs every frame, even when no notice list is loaded; HandleSysNotice returns early when
        // there is nothing to do.
        HandleSysNotice();
    }


    #region IEventListener
    /// <summary>
    /// Each key attached here must also be detached in DetachEvent, or the dispatcher keeps calling
    /// this panel after it is destroyed. The events are delivered to OnFireEvent.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CHAT_CLOSE_PANEL);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CHAT_SEND_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CHAT_SET_INPUT_SELECT_CHN);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CHAT_SEND_FAIL);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CHAT_CLOSEPANEL_GROUP_REQ);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.GAME_VICTORY_REQUEST_LEAVE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.SYSNOTICE_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CHAT_UPDATE_SHOW);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CHAT_HORN_SUCCESS);
    }
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHAT_CLOSE_PANEL);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHAT_SEND_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHAT_SET_INPUT_SELECT_CHN);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHAT_SEND_FAIL);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHAT_CLOSEPANEL_GROUP_REQ);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GAME_VICTORY_REQUEST_LEAVE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SYSNOTICE_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHAT_UPDATE_SHOW);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHAT_HORN_SUCCESS);
    }
    /// <summary>
    /// Any value outside the four accepted channels is ignored and curMainChn keeps its old value.
    /// Calling with no argument resets it to All.
    /// </summary>
    void SetChatMainChnType(EChatChn mainChn = EChatChn.All)
    {
        if (mainChn == EChatChn.All || mainChn == EChatChn.PveRoom || mainChn == EChatChn.PvpRoom || mainChn == EChatChn.PvpTeam)
        {
            curMainChn = mainChn;
        }
    }

    /// <summary>
    /// curMainChn is set before OnShowChnChange because the first tab's label and channel are read
    /// from it. Only Team is also copied to the input channel; other channels keep the current
    /// input selection.
    /// </summary>
    public void Show(EChatChn showChn = EChatChn.All,EChatChn mainChn = EChatChn.All, string defaultName = "")
    {
        if (input)
        {
            input.value = defaultName;
        }
        SetChatMainChnType(mainChn);
        gameObject.SetActive(true);
        OnShowChnChange(showChn);
        RefreshHornValue();
        RefreshSysNotice();
        HandleUnReadPoint();
        if (showChn == EChatChn.Team)
        {
            SetInputSelectChn(showChn);
        }
        linkTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// This overload always resets the main channel to All. For a private chat with a nonzero id it
    /// records the target on the manager before SetInputSelectChn, so the name label can be
    /// resolved. Example: Show(Private, 12345, name) sets privateChatId to 12345, selects the
    /// fourth tab and shows that player's name.
    /// </summary>
    public void Show(EChatChn showChn, UInt64 chatId, string chatName)
    {
        SetChatMainChnType();
        gameObject.SetActive(true);
        if (showChn == EChatChn.Private && chatId != 0)
        {
            chatMgr.privateChatId = chatId;
            chatMgr.AddPrivateChatPlayer(chatId, chatName);
        }
        OnShowChnChange(showChn);
        SetInputSelectChn(showChn);
        RefreshHornValue();
        RefreshSysNotice();
        HandleUnReadPoint();
        linkTips.gameObject.SetActive(false);
    }
    public void Hide()
    {
        // Resets the first tab so the panel reopens on it.
        UIToggle tog = chnTabs[0].GetComponent<UIToggle>();
        if (tog != null)
        {
            tog.value = true;
        }
        // Room input channels fall back to World because they only apply while a room is the main
        // channel.
        if (inputChnSelect == EChatChn.PveRoom || inputChnSelect == EChatChn.PvpRoom || inputChnSelect == EChatChn.PvpTeam)
        {
            SetInputSelectChn(EChatChn.World);
        }
        // A pending room link is dropped on close, so it is never sent on a later visit.
        chatRoomLinkType = RoomType.ROOM_TYPE_NONE;
        chatMgr.ClearNoQuotePlayerInfo();
        gameObject.SetActive(false);
    }

    // 点击离开按钮
    void OnBtnCloseClick(GameObject btn)
    {
        Hide();
    }
    // 点击输入框
    void OnBtnInput(GameObject btn)
    {
        // Marks the input as edited so a later send failure does not overwrite what the user is
        // typing.
        isEdited = true;
        if (chatPopBox.gameObject.activeSelf)
        {
            chatPopBox.Hide();
        }
    }
    void SendCoolTimer()
    {
        sendCool = false;
    }
    // 点击发送
    void OnBtnSendClick(GameObject btn)
    {
        // The two-second cool-down starts before the text is checked, so even an invalid attempt
        // blocks sends for two seconds. ParseText, FilterInvalidChars and SendChat each pass a
        // null on, and SendChat returns false for it, so invalid input stays in the box. On
        // success the raw input is saved in inputRecord before it is cleared, so CHAT_SEND_FAIL
        // can restore it.
        if (sendCool == true)
        {
            return;
        }
        sendCool = true;
        Invoke("SendCoolTimer", 2);
        if (chatPopBox.gameObject.activeSelf)
        {
            chatPopBox.Hide();
        }
        if (SendChat(FilterInvalidChars(ParseText(input.value))))
        {
            inputRecord = input.value;
            input.value = string.Empty;
            isEdited = false;
            chatText.scrollView.Press(true);
        }
    }

    // 点击表情
    void OnBtnFaceClick(GameObject btn)
    {
        chatPopBox.Show(FChatPopBox.EBoxType.face);
    }

    // 点击输入频道
    void OnBtnInputChn(GameObject btn)
    {
        chatPopBox.Show(FChatPopBox.EBoxType.inputChn);
    }

    // 点击私聊玩家选择
    void OnBtnPrivatePlayer(GameObject btn)
    {
        chatPopBox.Show(FChatPopBox.EBoxType.playerRecord);
    }


    // 聊天显示框改变
    void OnShowChnChange(EChatChn showChn)
    {
        // Maps the channel to a tab; the room channels share the first tab. After the labels are
        // set, OnChnTabChange works out textChn again from the tab. For example, showChn PveRoom
        // while curMainChn is All selects tab 0, and textChn ends up as All. When a room is the
        // main channel, the input channel follows showChn; Show(World, PvpRoom) selects World for
        // input.
        textChn = showChn;
        switch (showChn)
        {
            case EChatChn.All:
                curTog = chnTabs[0];
                break;
            case EChatChn.World:
                curTog = chnTabs[1];
                break;
            case EChatChn.Team:
                curTog = chnTabs[2];
                break;
            case EChatChn.Private:
                curTog = chnTabs[3];
                break;
            case EChatChn.PveRoom:
                curTog = chnTabs[0];
                break;
            case EChatChn.PvpRoom:
                curTog = chnTabs[0];
                break;
            case EChatChn.PvpTeam:
                curTog = chnTabs[0];
                break;
        }
        if (curMainChn == EChatChn.PveRoom)
        {
            firstTabUp.text = FTableMgr.Instance.GetPopMsgStr(449);// 所在房间
            firstTabDown.text = FTableMgr.Instance.GetPopMsgStr(449);// 所在房间
        }
        else if (curMainChn == EChatChn.PvpRoom)
        {
            firstTabUp.text = FTableMgr.Instance.GetPopMsgStr(449);// 所在房间
            firstTabDown.text = FTableMgr.Instance.GetPopMsgStr(449);// 所在房间
        }
        else if (curMainChn == EChatChn.PvpTeam)
        {
            firstTabUp.text = FTableMgr.Instance.GetPopMsgStr(204);// 房间队伍
            firstTabDown.text = FTableMgr.Instance.GetPopMsgStr(204);// 房间队伍
        }
        else
        {
            firstTabUp.text = FTableMgr.Instance.GetPopMsgStr(450);// 主城频道
            firstTabDown.text = FTableMgr.Instance.GetPopMsgStr(450);// 主城频道
        }

        if (curMainChn == EChatChn.PveRoom || curMainChn == EChatChn.PvpRoom || curMainChn == EChatChn.PvpTeam)
        {
            SetInputSelectChn(textChn);
        }

        // Tabs 1 to 3 are turned back on here, including the third tab that Awake hid.
        chnTabs[1].gameObject.SetActive(true);
        chnTabs[2].gameObject.SetActive(true);
        chnTabs[3].gameObject.SetActive(true);
        OnChnTabChange(curTog.gameObject);
    }
    // 改变页签
    void OnChnTabChange(GameObject btn)
    {
        // The placeholder text is cleared first and set only for the private tab. The chosen
        // channel is written to chatMgr.curShowChn before the record is rebound. A button without
        // a UIToggle changes nothing but still closes the pop box.
        UIToggle tog = btn.GetComponent<UIToggle>();
        if (tog != null)
        {
            input.defaultText = string.Empty;
            if (tog == chnTabs[0])
            {
                textChn = curMainChn;
            }
            else if (tog == chnTabs[1])
            {
                textChn = EChatChn.World;
            }
            else if (tog == chnTabs[2])
            {
                textChn = EChatChn.Team;
            }
            else if (tog == chnTabs[3])
            {
                textChn = EChatChn.Private;
                input.defaultText = FTableMgr.Instance.GetPopMsgStr(451); // "请输入玩家ID/玩家昵称";
                newPrivatePoint.SetActive(false);
            }
            curTog = tog;
            curTog.value = true;
            chatMgr.curShowChn = textChn;
            ShowChat();
        }

        if (chatPopBox.gameObject.activeSelf)
        {
            chatPopBox.Hide();
        }
    }


    // 发送聊天
    bool SendChat(string chatText)
    {
        // Branches on inputChn as set by ParseText. All and World check the horn count against
        // curMainChn and return false without sending when there are not enough horns, so the
        // input is kept. A pending room link is sent once in place of the normal request and then
        // cleared. Room channels go out as an async dispatcher event. The method returns true for
        // any non-null text that passes the horn check.
        if (chatText == null)
            return false;
        switch (inputChn)
        {
            case EChatChn.All:
            case EChatChn.World:
                if (!chatMgr.CheckIsHornEnough(curMainChn))
                    return false;
                if (chatRoomLinkType != RoomType.ROOM_TYPE_NONE)
                {
                    chatMgr.SendRoomLink(inputChn, chatRoomLinkType, chatText);
                    chatRoomLinkType = RoomType.ROOM_TYPE_NONE;
                    linkTips.gameObject.SetActive(false);
                }
                else
                {
                    chatMgr.HandleChatZoneReq(chatText);
                }
                break;
            case EChatChn.Private:
                chatMgr.HandleChatPrivateReq(chatMgr.privateChatId, chatText);
                break;
            case EChatChn.Team:
                if (chatRoomLinkType != RoomType.ROOM_TYPE_NONE)
                {
                    chatMgr.SendRoomLink(inputChn, chatRoomLinkType, chatText);
                    chatRoomLinkType = RoomType.ROOM_TYPE_NONE;
                    linkTips.gameObject.SetActive(false);
                }
                else
                {
                    chatMgr.HandleChatGuildReq(chatText);
                }
                break;
            case EChatChn.PveRoom:
            case EChatChn.PvpRoom:
            case EChatChn.PvpTeam:
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.CHAT_ROOM_MESSAGE_SEND_REQ, inputChn, chatText);
                break;
        }
        return true;
    }
    // 显示聊天
    void ShowChat()
    {
        // When the record has no entry for textChn, the previous binding stays on screen.
        if (chatMgr.dicChatRecord.ContainsKey(textChn))
        {
            chatText.BindDataSource(chatMgr.dicChatRecord[textChn]);
        }
    }

    // link点击事件
    void ParseUrl(string url, FChatInfo chat = null)
    {
        // The first character is the link type and the rest is the payload; a link of one
        // character or fewer is ignored. Example: "f12" gives nLen 2 and appends "12" only if the
        // input length plus 2 is at most characterLimit (40). An "m" link converts the payload to
        // a UInt64 id and opens the menu box with the chat's text. An "i" link passes the chat
        // message to OnRoomLinkClick.
        if (url == null || url.Length <= 1)
            return;
        var nLen = url.Length - 1;
        switch (url[0])
        {
            case 'f':// face
                if (nLen + input.value.Length <= input.characterLimit)
                {
                    input.value += url.Substring(1, nLen);
                }
                break;
            case 'm':// menu
                chatPopBox.Show(FChatPopBox.EBoxType.menu, Convert.ToUInt64(url.Substring(1, nLen)), chat.text);
                break;
            case 'i':// roomType
                {
                    OnRoomLinkClick(chat);
                }
                break;
            default:
                break;
        }
    }


    // 处理聊天输入 返回解析结果
    string ParseText(string chatText)
    {
        // inputChn is taken from the selection again on every send, so the "/ID" switch to Private
        // lasts for one message only. Empty text is allowed only when a room link is pending, and
        // then the link is sent with no text.
        if (chatText == null)
            return null;
        inputChn = inputChnSelect;

        if (chatText.Length <= 0)
        {
            if (chatRoomLinkType != RoomType.ROOM_TYPE_NONE)
            {
                return chatText;
            }
            chatMgr.AddErrTips(textChn, FTableMgr.Instance.GetPopMsgStr(453));
            // 输入不能为空哦
            return null;
        }
        // private chat
        if (chatText[0] == '/')
        {
            // Example: "/12345 hello" gives spaceIdx 6 and playerIDStr "12345", sets privateChatId
            // to 12345, and leaves "hello" as the text. "/ hi" (spaceIdx 1), "/abc hi" and "/123"
            // with no space are all rejected as bad.
            bool bad = false;
            int spaceIdx = chatText.IndexOf(' ');
            if (spaceIdx > 1)
            {
                string playerIDStr = chatText.Substring(1, spaceIdx - 1);// 第0个是'/'
                // check if is a ID
                for (int i = 0; i < playerIDStr.Length; i++)
                {
                    if (playerIDStr[i] < '0' || playerIDStr[i] > '9')
                    {
                        bad = true;
                        break;
                    }
                }
                if (!bad)
                {
                    spaceIdx++;
                    chatText = chatText.Substring(spaceIdx, chatText.Length - spaceIdx);// 跳过len的space
                    // The parsed id stays on the manager, so later private sends go to this player
                    // too.
                    chatMgr.privateChatId = Convert.ToUInt64(playerIDStr);
                }
            }
            else
            {
                bad = true;
            }
            if (bad)
            {
                chatMgr.AddErrTips(textChn, FTableMgr.Instance.GetPopMsgStr(454));
                // 私聊格式错误 先/ID 再要聊的内容
                return null;
            }
            inputChn = EChatChn.Private;
        }


        // Covers both a selected Private channel and the "/ID" form. Id 0 means no target is
        // chosen, and sending to one's own id is refused.
        if (inputChn == EChatChn.Private)
        {
            if (chatMgr.privateChatId == 0)
            {
                chatMgr.AddErrTips(textChn, FTableMgr.Instance.GetPopMsgStr(454));
                // 私聊格式错误 先/ID 再要聊的内容
                return null;
            }
            if (chatMgr.privateChatId == chatMgr.myPlayerId)
            {
                chatMgr.AddErrTips(textChn, FTableMgr.Instance.GetPopMsgStr(456));
                // 不能自言自语哦
                return null;
            }
        }
        // Team sends need guild membership as reported by FGuildManager.
        if (inputChn == EChatChn.Team)
        {
            if (!FGuildManager.Instance.IsAddedGuild())
            {
                chatMgr.AddErrTips(textChn, FTableMgr.Instance.GetPopMsgStr(457));
                // 没有加入公会不能发言
                return null;
            }
        }

        // 检查只有空格的情况
        bool allSpace = true;
        // Catches text that is only spaces, including what is left after the "/ID " prefix.
        // Example: "/5 " leaves an empty string, and "   " is all spaces; both get tip 453.
        for (int i = 0; i < chatText.Length; i++)
        {
            if (chatText[i] != ' ')
            {
                allSpace = false;
                break;
            }
        }
        if (allSpace || chatText.Length <= 0)
        {
            chatMgr.AddErrTips(textChn, FTableMgr.Instance.GetPopMsgStr(453));
            return null;
        }
        return chatText;
    }

    // 过滤非法字符
    string FilterInvalidChars(string chatText)
    {
        // Null passes through. Carriage returns, line feeds and square brackets are removed, since
        // square brackets mark NGUI markup such as the colour tags used in this panel. Whitespace
        // runs are then cut to one space, so "a \t b" becomes "a b".
        if (chatText == null)
            return null;
        int len = chatText.Length;
        // 去掉回车 [ ] 避免Link失效BUG
        chatText = Regex.Replace(chatText, @"[\r\n\[\]]", string.Empty);
        // Empty input with a pending link has len 0, so it skips this tip and goes through as an
        // empty string.
        if (len != 0 && chatText.Length == 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700446), 2, 0, 0);
            return null;
        }
        // 输入的内容，如果出现连续输入的空格，则最多只出现一个空格
        chatText = Regex.Replace(chatText, @"\s+", " ");
        return chatText;
    }

    // 输入框选择的频道
    public void SetInputSelectChn(EChatChn inputChn)
    {
        // GetChnDesc sets the channel label and also normalises the channel, so passing All
        // selects World. Only World shows the cost send button.
        inputChn = GetChnDesc(inputChn, inputChnLabel);
        btnSendCost.SetActive(inputChn == EChatChn.World);
        btnSend.SetActive(!btnSendCost.activeSelf);
        inputChnSelect = inputChn;
        // The private layout narrows the input by 100 pixels and moves it 100 to the right to make
        // room for the player button; ResizeCollider keeps the click area the same size as the
        // sprite.
        if (inputChn == EChatChn.Private)
        {
            btnPrivatePlayer.SetActive(true);
            inputBg.width = 400;
            inputLabel.width = 390;
            inputBg.transform.localPosition = new Vector3(-203, -215);
            inputBg.ResizeCollider();
            // The target's name is looked up in dicChatPlayer first, then in dicPrivatePlayer, and
            // the numeric id is shown if neither has a name.
            if (chatMgr.privateChatId != 0)
            {
                if (chatMgr.dicChatPlayer.ContainsKey(chatMgr.privateChatId) && chatMgr.dicChatPlayer[chatMgr.privateChatId].name != null)
                {
                    privatePlaber.text = chatMgr.dicChatPlayer[chatMgr.privateChatId].name;
                }
                else if (chatMgr.dicPrivatePlayer.ContainsKey(chatMgr.privateChatId) && chatMgr.dicPrivatePlayer[chatMgr.privateChatId].name != null)
                {
                    privatePlaber.text = chatMgr.dicPrivatePlayer[chatMgr.privateChatId].name;
                }
                else
                {
                    privatePlaber.text = chatMgr.privateChatId.ToString();
                }
            }
            else
            {
                privatePlaber.text = FTableMgr.Instance.GetPopMsgStr(461);
            }
        }
        else
        {
            btnPrivatePlayer.SetActive(false);
            inputBg.width = 500;
            inputLabel.width = 490;
            inputBg.transform.localPosition = new Vector3(-303, -215);
            inputBg.ResizeCollider();
        }

        // The link tip is shown only on World or Team with a link pending, the two input channels
        // on which SendChat sends links.
        linkTips.gameObject.SetActive((inputChn == EChatChn.World || inputChn == EChatChn.Team) && chatRoomLinkType != RoomType.ROOM_TYPE_NONE);
    }

    /// <summary>
    /// Writes an NGUI colour-tagged channel name into the label and returns the channel to use. Any
    /// channel without its own case, such as All, is shown as World and World is returned. With a
    /// null label nothing is normalised and chn comes back unchanged.
    /// </summary>
    public EChatChn GetChnDesc(EChatChn chn, UILabel label)
    {
        if (label == null)
        {
            return chn;
        }
        switch (chn)
        {
            case EChatChn.World:
                label.text = "[f7b35b]" + FTableMgr.Instance.GetPopMsgStr(458) + "[-]";
                return chn;
            case EChatChn.Team:
                label.text = "[7bd346]" + FTableMgr.Instance.GetPopMsgStr(204) + "[-]";
                return chn;
            case EChatChn.Private:
                label.text = "[c156ff]" + FTableMgr.Instance.GetPopMsgStr(459) + "[-]";
                return chn;
            case EChatChn.PveRoom:
                label.text = "[6bdaff]" + FTableMgr.Instance.GetPopMsgStr(449) + "[-]";
                return chn;
            case EChatChn.PvpRoom:
                label.text = "[6bdaff]" + FTableMgr.Instance.GetPopMsgStr(717) + "[-]";
                return chn;
            case EChatChn.PvpTeam:
                label.text = "[6bdaff]" + FTableMgr.Instance.GetPopMsgStr(718) + "[-]";
                return chn;
            default:
                label.text = "[f7b35b]" + FTableMgr.Instance.GetPopMsgStr(458) + "[-]";
                return EChatChn.World;
        }
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // This event is handled even while the panel is hidden; every other event is ignored when
        // the panel is inactive. The method returns false on every path.
        if (key == FEventDefine.CHAT_SET_INPUT_SELECT_CHN)
        {
            SetInputSelectChn(EChatChn.World);
        }
        if (!gameObject.activeSelf)
        {
            return false;
        }
        switch (key)
        {
            case FEventDefine.CHAT_SEND_SUCCESS:
                {
                    // The horn count is refreshed now and again one second later through Invoke.
                    chatText.MoveToBottom();
                    RefreshHornValue(); // 消息发送成功刷新一下喇叭数量
                    Invoke("RefreshHornValue", 1);
                    break;
                }
            case FEventDefine.CHAT_CLOSE_PANEL:
                {
                    chatText.RefreshData();
                    break;
                }
            case FEventDefine.CHAT_CLOSEPANEL_GROUP_REQ:
                {
                    HandleUnReadPoint(); // 刷新一下 头上的
                    break;
                }
            case FEventDefine.CHAT_SEND_FAIL:
                {
                    if (!isEdited)
                    {
                        input.value = inputRecord;
                    }
                    break;
                }
            case FEventDefine.GAME_VICTORY_REQUEST_LEAVE:
                {
                    Hide();
                    break;
                }
            case FEventDefine.SYSNOTICE_UPDATE:
                {
                    RefreshSysNotice();
                    break;
                }
            case FEventDefine.CHAT_UPDATE_SHOW:
                {
                    // Only the All and World views are redrawn; other channels keep their current
                    // binding.
                    if (textChn == EChatChn.All || textChn == EChatChn.World)
                    {
                        ShowChat();
                    }
                    break;
                }
            case FEventDefine.CHAT_HORN_SUCCESS:
                {
                    RefreshHornValue();
                    break;
                }
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        // Every event key gets the same priority, 0.
        return 0;
    }
    #endregion

    void HandleUnReadPoint()
    {
        // This only turns the dot on; OnChnTabChange turns it off when the private tab is opened.
        if (chatMgr.dicChatRecord[EChatChn.Private].unreadCnt > 0)
        {
            newPrivatePoint.SetActive(true);
        }
    }

    void RefreshHornValue()
    {
        if (hornValue)
        {
            // Reads the count of item 3181 from storage each time it is called; nothing is cached.
            hornValue.text = "x " + StorageModule.Instance.GetItemCount(3181);
        }
    }

    /// <summary>
    /// Both timers are set to at least half a second, so the first notice is picked about a second
    /// after a refresh. Timers that are already running are left alone. The notice list is taken by
    /// reference from the login manager.
    /// </summary>
    void RefreshSysNotice()
    {
        if (noticeShowTimer <= 0)
        {
            noticeShowTimer = 0.5f;
        }
        if (noticeCoolTimer <= 0)
        {
            noticeCoolTimer = 0.5f;
        }
        sysNotices = FGameRoot.Instance.loginMgr.sysNotices;
    }
    /// <summary>
    /// A two-phase timer. While the display timer runs it counts down and hides the box once it
    /// drops below zero. After that the cool-down timer counts down; when it drops below zero the
    /// next notice is chosen and both timers are set again. If the list is null at that moment,
    /// both timers stay at or below zero and nothing more happens until RefreshSysNotice sets them
    /// again.
    /// </summary>
    void HandleSysNotice()
    {
        if (noticeShowTimer > 0)
        {
            noticeShowTimer -= RealTime.deltaTime;
            if (noticeShowTimer < 0)
            {
                sysNoticeBox.SetActive(false);
            }
            return;
        }
        if (noticeCoolTimer > 0)
        {
            noticeCoolTimer -= RealTime.deltaTime;
            if (noticeCoolTimer < 0)
            {
                if (sysNotices == null)
                    return;
                if (curSysNoticeIdx >= sysNotices.Count)
                {
                    curSysNoticeIdx = 0;
                }
                var now = FGlobalPlayerData.Instance.NowServerTime;
                CSBroadcast notice = null;
                // Scans from curSysNoticeIdx for the first notice whose begin and end times
                // include the server time. Example: three notices with the index at 1, where
                // notice 1 is outside its window and notice 2 is inside, shows notice 2 and moves
                // the index to 3, so the next pick wraps to 0. If none match, i ends at Count, the
                // box stays hidden and the next pick wraps.
                int i = curSysNoticeIdx;
                for (; i < sysNotices.Count; i++)
                {
                    notice = sysNotices[i];
                    if (now < notice.dwBeginTime || now > notice.dwEndTime)
                    {
                        continue;// 不显示
                    }
                    sysNoticeBox.SetActive(true);
                    noticeTitle.text = FTableMgr.Instance.GetPopMsgStr(700177);// 系统公告
                    // The background height follows the label's measured height plus 26, so the
                    // box grows with wrapped text.
                    noticeLabel.text = "                  " + FTableMgr.BytesToString(ref notice.szContent);
                    noticeBg.height = (int)noticeLabel.localSize.y + 26;
                    break;
                }
                // The cool-down lasts at least 3 seconds and the display at least 15, whatever the
                // configured defaults are.
                noticeCoolTimer = Math.Max(3, FDefaultValues.Instance.GetFloat("DefaultNoticeCDTime"));
                noticeShowTimer = Math.Max(15, FDefaultValues.Instance.GetFloat("DefaultNoticeShowTime"));
                // The index moves on past the notice that was shown.
                if (curSysNoticeIdx <= i)
                {
                    curSysNoticeIdx = i + 1;
                }
            }
        }
    }
    public void PrepareRoomLink(int roomType, int mapId = 0)
    {
        // The link is not sent here; it goes out with the next World or Team message, even an
        // empty one.
        chatRoomLinkType = (RoomType)roomType;
        linkTips.gameObject.SetActive(true);
        linkTips.text = "[u][ff9900]" + chatMgr.GetRoomLinkDesc(roomType, mapId) + "[-][/u]";
    }
    /// <summary>
    /// Acts only on the first attachment, and only when its chType is 0; clicks on the player's own
    /// messages are ignored. For a PVP invite it refuses while the player is in a room or a PVE
    /// team or PVP is locked. Otherwise it switches to PVP mode, points the match connection at the
    /// invite's server URLs, sets the join flags for the invited room and connects. For a team
    /// invite the checks run in the reverse order. It then needs the level to be enterable and to
    /// resolve to a sublevel, and sends an accept request to the inviter.
    /// </summary>
    public void OnRoomLinkClick(FChatInfo chat)
    {
        if (chat != null)
        {
            if (chat.listAttach.Count > 0)
            {
                if (chat.sender.id == FGlobalPlayerData.Instance.PlayerGid)
                    return;
                var attach = chat.listAttach[0];
                if (attach.chType == 0)
                {
                    var inviteInfo = attach.stData.stChatInvite;
                    switch ((GameModeType)inviteInfo.chGameMode)
                    {
                        case GameModeType.GAME_MODE_DEFAULT:
                            break;
                        case GameModeType.GAME_MODE_PVP:
                            {
                                // 已在房间里
                                if (FPVPManger.Instance.RoomMgr.nowRoominfo != null)
                                {
                                    if (FPVPManger.Instance.RoomMgr.nowRoominfo.ullRoomId == inviteInfo.ullRoomId)
                                    {
                                        // 已在您所在的房间
                                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700444), 2, 0, 0);
                                    }
                                    else
                                    {
                                        // 请先退出现在的房间
                                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(872), 2, 0, 0);
                                    }
                                    return;
                                }
                                if (FTeamPVEMgr.Instance.teamInfo != null)
                                {
                                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(872), 2, 0, 0);
                                    return;
                                }
                                if (CheckIsPVPLock(inviteInfo.iRoomType))
                                {
                                    return;
                                }
                                FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
                                FMatchGCPConnection.Instance.SetServerUrls(FTableMgr.BytesToString(ref inviteInfo.szSzPvpSvrUrl));
                                FPVPManger.Instance.RoomMgr.isShouldJoinRoom = true;
                                FPVPManger.Instance.RoomMgr.isBeInviteToJoinRoom = true;
                                FPVPManger.Instance.RoomMgr.isShouldPassWord = false;
                                FPVPManger.Instance.RoomMgr.nowJoinRoomId = inviteInfo.ullRoomId;
                                FPVPManger.Instance.JoinManager.ConnectPVPServer();
                                FPVPManger.Instance.RoomMgr.nowJoinRoomtype = 0;
                            }
                            break;
                        case GameModeType.GAME_MODE_TEAM:
                            {
                                if (FTeamPVEMgr.Instance.teamInfo != null)
                                {
                                    if (FTeamPVEMgr.Instance.teamInfo.ullTeamID == inviteInfo.ullRoomId)
                                    {
                                        // 已在您所在的房间
                                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700444), 2, 0, 0);
                                    }
                                    else
                                    {
                                        // 请先退出现在的房间
                                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(872), 2, 0, 0);
                                    }
                                    return;
                                }
                                if (FPVPManger.Instance.RoomMgr.nowRoominfo != null)
                                {
                                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(872), 2, 0, 0);
                                    return;
                                }
                                if (CheckIsPVETeamLock())
                                {
                                    return;
                                }
                                if (!FTeamPVEMgr.Instance.IsCanEnterLevel(inviteInfo.iMapId))
                                {
                                    return;
                                }
                                // The sublevel is needed for its difficulty value; if it is not
                                // found, no accept request is sent.
                                FSubLevel Level = FSectionMgr.Instance.GetSublevel(inviteInfo.iMapId);
                                if (Level != null)
                                {
                                    TmpTeamInfo param = new TmpTeamInfo();
                                    param.iMapID = inviteInfo.iMapId;
                                    param.iRoomType = inviteInfo.iRoomType;
                                    param.ullTeamID = inviteInfo.ullRoomId;
                                    param.iHardLevel = (int)Level.levelDiffulty;
                                    FTeamPVEMgr.Instance.NetDataMgr.SendTeamPVEBeInviteReq((int)tagTeamPVEType.TEAM_PVE_CODE_INVITE_ACCEPT, param, chat.sender.id);
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
    // 判断是否满足PVP条件
    bool CheckIsPVPLock(int roomType)
    {
        // Runs the checks in order; the first one that fails shows its tip and returns true. Free
        // 1v1 to 4v4 rooms also need free-move match access. False means the player may join.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            //系统锁定
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50056), 2, 0, 0);
            return true;
        }
        if (FGlobalMiscData.Instance.CheckFuncLock((int)protocol.eRoomSharedCondition.eRSC_Func_LockPVP))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(283), 2, 0, 0);
            // 战术竞技暂未开放
            return true;
        }
        if (!FPVPManger.Instance.isUpFirstClass())
        {

            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700243), 2, 0, 0);
            // 基地等级必须达到2级
            return true;
        }
        if (!FGlobalMiscData.Instance.IsTutorialRoomUnlock)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700449), 2, 0, 0);
            return true;
        }
        if ((int)RoomType.ROOM_TYPE_FREE_1V1 == roomType
                || (int)RoomType.ROOM_TYPE_FREE_2V2 == roomType
                || (int)RoomType.ROOM_TYPE_FREE_3V3 == roomType
                || (int)RoomType.ROOM_TYPE_FREE_4V4 == roomType)
        {
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Freemove_Match) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400046), 2, 0, 0);
                return true;
            }
        }
        return false;
    }
    // 判断是否满足PVE多人副本条件
    bool CheckIsPVETeamLock()
    {
        // Same pattern as CheckIsPVPLock: the global PVE team lock is checked first, then the PVE
        // UI access state, and the first one that fails shows a tip and returns true.
        if (FGlobalMiscData.Instance.PVETeamLock)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(283), 2, 0, 0);
            //  PVE 暂未开放呢
            return true;
        }
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PVE_UILock) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            //系统锁定
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50056), 2, 0, 0);
            return true;
        }
        return false;
    }
}
