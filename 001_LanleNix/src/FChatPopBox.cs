/*
 * A chat pop-up with four boxes: face picker, player menu, input-channel tabs and recent private
 * players. Show is the entry point: it activates exactly the box matching the requested type and
 * fills it. The button handlers act on the playerId and chatTxt that Show stored, then usually
 * call Hide. Awake wires every click handler and subscribes to the report-success event, which
 * OnDestroy unsubscribes. Channel and private-target changes are pushed to the HUD chat panel and
 * to the shared chat manager.
 */
using UnityEngine;
using protocol;
using System.Collections.Generic;


public class FChatPopBox : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Selects which of the four boxes Show activates.
    /// </summary>
    public enum EBoxType
    {
        face,
        menu,
        inputChn,
        playerRecord,
    }

    /// <summary>
    /// Only the first this many font symbols are offered as faces.
    /// </summary>
    public const int Chat_Face_Count = 76;

    // 面部表情框
    [Tooltip("表情的box")]
    public GameObject facesBox;
    [Tooltip("显示表情的label")]
    public UILabel faces;
    [Tooltip("表情列表点击组件")]
    public FLabelClick facesClick;
    [Tooltip("上一表情页")]
    public UIButton prevPage;
    [Tooltip("下一表情页")]
    public UIButton nextPage;
    [Tooltip("删除表情")]
    public GameObject deleteFace;

    // 玩家菜单框
    [Tooltip("菜单box")]
    public GameObject menuBox;
    [Tooltip("菜单：玩家名字")]
    public UILabel playerName;
    [Tooltip("菜单：查看")]
    public GameObject btnView;
    [Tooltip("菜单：私聊")]
    public GameObject btnChat;
    [Tooltip("菜单：邀请PVP")]
    public GameObject btnPVP;
    [Tooltip("菜单：添加好友")]
    public GameObject btnAdd;
    [Tooltip("菜单：举报")]
    public GameObject btnReport;
    [Tooltip("菜单：加入黑名单")]
    public GameObject btnBlacklist;
    [Tooltip("菜单：黑名单锁")]
    public GameObject blacklistLock;
    [Tooltip("菜单Grid")]
    public FUIGrid menuGrid;
    // 输入频道
    [Tooltip("输入频道box")]
    public GameObject inputChnBox;
    public UISprite inputBg;
    [Tooltip("输入频道：房间")]
    public UILabel txtRoom;
    public GameObject tabRoom;
    [Tooltip("输入频道：世界")]
    public GameObject tabWorld;
    [Tooltip("输入频道：战队")]
    public GameObject tabTeam;
    [Tooltip("输入频道：私聊")]
    public GameObject tabPrivate;
    // 历史私聊玩家
    [Tooltip("历史聊天玩家")]
    public GameObject playersBox;
    public FScrollView svPlayers;
    // 输入玩家id
    public UIInput playerInput;

    // 表情
    private int curFacesPage = 1;
    /// <summary>
    /// Stays 0 when the font has no symbols, so SetFacePage rejects every page.
    /// </summary>
    private int facesPageMax;
    /// <summary>
    /// Target of the menu actions; 0 means no player, which keeps the menu box hidden.
    /// </summary>
    private ulong playerId;
    /// <summary>
    /// Last resolved display name, passed to PVP invites and the blacklist request.
    /// </summary>
    private string playerNameStr = string.Empty;
    /// <summary>
    /// Set of face symbol sequences; it is used as a lookup to tell a trailing face from ordinary
    /// text when deleting.
    /// </summary>
    private Dictionary<string, bool> dicSymbols = new Dictionary<string, bool>();

    /// <summary>
    /// Set when the player-id input is clicked. Update clears it and submits once the input loses
    /// selection.
    /// </summary>
    private bool isPlayerInput;

    private FChatMgr chatMgr;

    private string chatTxt;

    void Awake()
    {
        // If a required reference is missing, Awake stops here. No handlers are wired, chatMgr
        // stays null and no event is attached.
        if (!CheckComponent()) return;

        dicSymbols.Clear();
        if (faces != null && faces.bitmapFont != null && faces.bitmapFont.symbols != null)
        {
            // At 60 faces per page, two pages cover up to 120 symbols. With 76 faces, page 1 holds
            // 60 and page 2 holds 16.
            facesPageMax = 2;

            for (int i = 0; i < Chat_Face_Count && i < faces.bitmapFont.symbols.Count; i++)
            {
                // Duplicate sequences among the first symbols would make Add throw.
                dicSymbols.Add(faces.bitmapFont.symbols[i].sequence, true);
            }
        }

        UIEventListener.Get(prevPage.gameObject).onClick = OnBtnPrevPage;
        UIEventListener.Get(nextPage.gameObject).onClick = OnBtnNextPage;
        UIEventListener.Get(deleteFace).onClick = OnBtnDeleteFace;

        UIEventListener.Get(btnView).onClick = OnBtnViewClick;
        UIEventListener.Get(btnChat).onClick = OnBtnChatClick;
        UIEventListener.Get(btnPVP).onClick = OnBtnPVPClick;
        UIEventListener.Get(btnAdd).onClick = OnBtnAddClick;
        // btnReport is optional and not checked in CheckComponent.
        if (btnReport)
        {
            UIEventListener.Get(btnReport).onClick = OnBtnReportClick;
        }
        UIEventListener.Get(btnBlacklist).onClick = OnBtnBlacklistClick;

        // A click on the pop box's own root, outside the child buttons, closes it.
        UIEventListener.Get(gameObject).onClick = OnBtnCloseClick;
        UIEventListener.Get(tabRoom).onClick = OnTabRoom;
        UIEventListener.Get(tabWorld).onClick = OnTabWorld;
        UIEventListener.Get(tabTeam).onClick = OnTabTeam;
        UIEventListener.Get(tabPrivate).onClick = OnTabPrivate;

        // Id entry is not submitted here; Update submits it when focus leaves the input.
        UIEventListener.Get(playerInput.gameObject).onClick = OnPlayerInput;

        chatMgr = FGameRoot.Instance.chatMgr;
        AttachEvent();
    }
    /// <summary>
    /// Checks the references Awake depends on, in order, and stops at the first missing one. Only
    /// that one is logged.
    /// </summary>
    private bool CheckComponent()
    {
        if (facesBox == null)
        {
            FFileLogger.Log("[FChatPopBox] facesBox is null");
            return false;
        }
        if (faces == null)
        {
            FFileLogger.Log("[FChatPopBox] faces is null");
            return false;
        }
        if (facesClick == null)
        {
            FFileLogger.Log("[FChatPopBox] facesClick is null");
            return false;
        }

        if (menuBox == null)
        {
            FFileLogger.Log("[FChatPopBox] menuBox is null");
            return false;
        }
        if (playerName == null)
        {
            FFileLogger.Log("[FChatPopBox] playerName is null");
            return false;
        }
        if (btnView == null)
        {
            FFileLogger.Log("[FChatPopBox] btnView is null");
            return false;
        }
        if (btnChat == null)
        {
            FFileLogger.Log("[FChatPopBox] btnChat is null");
            return false;
        }
        if (btnPVP == null)
        {
            FFileLogger.Log("[FChatPopBox] btnPVP is null");
            return false;
        }
        if (btnAdd == null)
        {
            FFileLogger.Log("[FChatPopBox] btnAdd is null");
            return false;
        }

        if (inputChnBox == null)
        {
            FFileLogger.Log("[FChatPopBox] inputChnBox is null");
            return false;
        }
        if (tabWorld == null)
        {
            FFileLogger.Log("[FChatPopBox] tabWorld is null");
            return false;
        }
        if (tabTeam == null)
        {
            FFileLogger.Log("[FChatPopBox] tabTeam is null");
            return false;
        }
        if (tabPrivate == null)
        {
            FFileLogger.Log("[FChatPopBox] tabPrivate is null");
            return false;
        }

        return true;
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    /// <summary>
    /// Same priority for every event key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }
    public void AttachEvent()
    {
        // Subscription is added in Awake and removed in OnDestroy, so the box hears report
        // successes only while it exists.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Report_Success);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Report_Success);
    }
    /// <summary>
    /// Reports every event as handled, including keys it ignores.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case LobbyUIEventDefs.Lobby_Report_Success:
                {
                    ReportSuccessCallBack();
                }
                break;
        }

        return true;
    }
    /// <summary>
    /// A successful report closes both the report panel opened from the menu and this pop box.
    /// </summary>
    void ReportSuccessCallBack()
    {
        if (null != FFrontEndHUD.Instance.reportPanel)
        {
            FFrontEndHUD.Instance.reportPanel.Hide();
        }

        Hide();
    }
    /// <summary>
    /// Polling catches the moment the id input loses focus, whether from the user clicking away or
    /// from submitting.
    /// </summary>
    void Update()
    {
        if (isPlayerInput && !playerInput.isSelected)
        {
            isPlayerInput = false;
            OnPlayerInputOK();
        }
    }

    /// <summary>
    /// Each box is toggled from the type, so a second Show call with another type switches boxes
    /// cleanly.
    /// </summary>
    public void Show(EBoxType type = EBoxType.face, ulong playerId = 0, string chatTxt = null)
    {
        gameObject.SetActive(true);

        this.playerId = playerId;

        // chatTxt is stored for every type but read only by the report button.
        facesBox.SetActive(type == EBoxType.face);
        this.chatTxt = chatTxt;

        if (facesBox.activeSelf)
        {
            SetFacePage();
        }

        // The menu needs a real player; Show(menu, 0) leaves every box hidden except the root.
        menuBox.SetActive(type == EBoxType.menu && playerId != 0);

        if (menuBox.activeSelf)
        {
            SetMenuData();
        }

        inputChnBox.SetActive(type == EBoxType.inputChn);

        if (inputChnBox.activeSelf)
        {
            // A nonzero main channel means the player is in a room, so the extra room tab is
            // shown. The background is raised from 150 to 200 to fit it.
            if (FFrontEndHUD.Instance._chatPanel != null && FFrontEndHUD.Instance._chatPanel.curMainChn != 0)
            {
                FFrontEndHUD.Instance._chatPanel.GetChnDesc(FFrontEndHUD.Instance._chatPanel.curMainChn, txtRoom);
                tabRoom.SetActive(true);
                inputBg.height = 200;
            }
            else
            {
                tabRoom.SetActive(false);
                inputBg.height = 150;
            }
        }

        playersBox.SetActive(type == EBoxType.playerRecord);
        if (playersBox.activeSelf)
        {
            SetPlayersData();
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the menu for playerId. If the id is not in dicChatPlayer, the name label and
    /// playerNameStr keep their previous values.
    /// </summary>
    private void SetMenuData()
    {
        if (chatMgr.dicChatPlayer.ContainsKey(playerId))
        {
            FChatPlayer player = chatMgr.dicChatPlayer[playerId];

            if (player.name != null)
            {
                playerName.text = player.name;
                playerNameStr = player.name;
            }
            else
            {
                playerName.text = playerId.ToString();
                playerNameStr = playerName.text;
            }
        }

        // Private chat is offered only outside PVE/PVP rooms and the PVP team channel.
        if (chatMgr.curShowChn != EChatChn.PveRoom && chatMgr.curShowChn != EChatChn.PvpRoom && chatMgr.curShowChn != EChatChn.PvpTeam)
        {
            btnChat.SetActive(true);
        }
        else
        {
            btnChat.SetActive(false);
        }

        btnAdd.SetActive(!FGlobalMiscData.Instance.IsGuestLogin);
        blacklistLock.SetActive(FGlobalMiscData.Instance.CheckFuncLock(24));
        // The lock's click handler is registered only once, on the first Show that finds it
        // active.
        if (blacklistLock.activeSelf && UIEventListener.Get(blacklistLock).onClick == null)
        {
            UIEventListener.Get(blacklistLock).onClick = OnBlacklistLockClick;
        }
        if (menuGrid)
        {
            // Buttons were just shown or hidden, so the grid relayouts to close the gaps.
            menuGrid.Reposition();
        }
    }

    /// <summary>
    /// Out-of-range pages are ignored, so prev/next at the ends are harmless.
    /// </summary>
    private void SetFacePage(int page = 1)
    {
        if (page <= 0 || page > facesPageMax) return;

        curFacesPage = page;

        string curFaces = string.Empty;
        if (faces != null && faces.bitmapFont != null && faces.bitmapFont.symbols != null)
        {
            BMSymbol symbol = null;
            // tail is min(symbol count, Chat_Face_Count). With 76 faces, page 2 gives bI = 60 and
            // eI = min(120, 76) = 76, which is 16 faces.
            int tail = faces.bitmapFont.symbols.Count < Chat_Face_Count ? faces.bitmapFont.symbols.Count : Chat_Face_Count;

            int eI = Mathf.Min(page * 60, tail);
            int bI = (page - 1) * 60;
            if (bI < 0) bI = 0;
            for (int i = bI; i < eI; i++)
            {
                symbol = faces.bitmapFont.symbols[i];

                // Each face is wrapped in a url tag whose key is "f" plus the sequence, so a click
                // on facesClick can tell which face was chosen.
                curFaces += "[url=f" + symbol.sequence + "]" + symbol.sequence + "[/url]";
            }
        }
        faces.text = curFaces;

        // Buttons are disabled at the first and last page.
        prevPage.isEnabled = page > 1;
        nextPage.isEnabled = page < facesPageMax;
    }
    private void OnBtnPrevPage(GameObject btn)
    {
        SetFacePage(curFacesPage - 1);
    }
    private void OnBtnNextPage(GameObject btn)
    {
        SetFacePage(curFacesPage + 1);
    }
    /// <summary>
    /// Backspace for the chat input. Faces are taken as 4-character sequences: if the last four
    /// characters match one, all four are removed, otherwise one character is.
    /// </summary>
    private void OnBtnDeleteFace(GameObject btn)
    {
        if (FFrontEndHUD.Instance._chatPanel != null)
        {
            UIInput input = FFrontEndHUD.Instance._chatPanel.input;
            string curTxt = input.value;
            if (curTxt.Length <= 0) return;

            if (curTxt.Length >= 4 && dicSymbols.ContainsKey(curTxt.Substring(curTxt.Length - 4, 4)))
            {
                input.value = curTxt.Substring(0, curTxt.Length - 4);
            }
            else
            {
                input.value = curTxt.Substring(0, curTxt.Length - 1);
            }
        }
    }

    private void SetPlayersData()
    {
        // The scroll view asks for rows by index; UpdatePlayerByIndex resolves each index through
        // listPrivatePlayer into dicPrivatePlayer.
        svPlayers.BindDataSource(chatMgr.listPrivatePlayer.Count, UpdatePlayerByIndex, 0);
    }
    private void UpdatePlayerByIndex(Transform item, int index)
    {
        // A listed id missing from the dictionary leaves that row's previous data in place.
        if (chatMgr.dicPrivatePlayer.ContainsKey(chatMgr.listPrivatePlayer[index]))
        {
            FChatPlayer player = chatMgr.dicPrivatePlayer[chatMgr.listPrivatePlayer[index]];

            FChatPlayerItem it = item.GetComponent<FChatPlayerItem>();
            if (it != null)
            {
                it.SetData(player);
            }
        }
    }

    /// <summary>
    /// The view request goes through only for players known to dicChatPlayer; the box hides either
    /// way.
    /// </summary>
    private void OnBtnViewClick(GameObject btn)
    {
        if (chatMgr.dicChatPlayer.ContainsKey(playerId))
        {
            string nameStr = string.Empty;
            FFriendSysManager.Instance.nowViewFriendId = playerId;
            FFriendSysManager.Instance.ReqFriendOperation(nameStr, playerId, 7, 0);

        }

        Hide();
    }
    private void OnBtnChatClick(GameObject btn)
    {
        if (chatMgr.dicChatPlayer.ContainsKey(playerId))
        {
            // Sets the private target, then switches the input channel to private.
            chatMgr.privateChatId = playerId;
            if (FFrontEndHUD.Instance._chatPanel)
            {
                FFrontEndHUD.Instance._chatPanel.SetInputSelectChn(EChatChn.Private);
            }
        }

        Hide();
    }
    private void OnBtnPVPClick(GameObject btn)
    {
        // PVP access is checked before any team logic.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50056), 2f);
            return;
        }

        // With no team, this creates a 1V1 team and invites the player. That is refused if already
        // in a PVP room or if the main weapon check fails.
        if (null == FTeamPVEMgr.Instance.teamInfo)
        {
            if (null != FPVPManger.Instance.RoomMgr.nowRoominfo)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700436), 2f);
                return;
            }

            if (!FUIActorUtil.Instance.CheckPlayerMainWeaponValid())
                return;

            FPVPManger.Instance.RoomMgr.firstType = EPVPRoomFirstRoomType.EPVPRoomFirstRoomType_Standing;

            FTeamPVEMgr.Instance.NetDataMgr.SendCreatePVETeam(0, 0, RoomType.RoomType_1V1, 0);
            // Invitees are reset so that only this player is invited to the new team.
            FTeamPVEMgr.Instance.ClearInvitee();
            FTeamPVEMgr.Instance.AddInvitee(playerId);
            FTeamPVEMgr.Instance.AddOnePKInvitee(playerId, playerNameStr, false);
        }
        else
        {
            // An existing team can invite only if it is a 1V1 room.
            if (FTeamPVEMgr.Instance.teamInfo.iRoomType != (int)RoomType.RoomType_1V1)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700436), 2f);
                return;
            }

            FTeamPVEMgr.Instance.NetDataMgr.SendTeamPVEFriendInvite(playerId, 1);
            // The last flag is false on the new-team path above and true here.
            FTeamPVEMgr.Instance.AddOnePKInvitee(playerId, playerNameStr, true);
        }

        Hide();
    }
    private void OnBtnAddClick(GameObject btn)
    {
        FFriendSysManager.Instance.ApplyAddFriend(playerId, false);
        Hide();
    }

    private void OnBtnReportClick(GameObject btn)
    {
        ChatBody body = new ChatBody();
        // chatTxt is the text passed to Show and is reported as the chat content.
        body.szContent = System.Text.Encoding.UTF8.GetBytes(chatTxt);
        FFrontEndHUD.Instance.reportPanel.ShowReportPanel(CSReportType.ReportType_Chat, playerId, body, 0);
    }
    private void OnBtnBlacklistClick(GameObject btn)
    {
        // OnCheckAddToBlacklist receives the confirmation result and sends the request only when
        // it is true.
        FGameRoot.Instance.friendSysManager.AddToBlacklist(playerId, new POPMSG_CALLBACK(OnCheckAddToBlacklist));
    }
    private void OnBlacklistLockClick(GameObject btn)
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232), 2f);
    }
    private void OnCheckAddToBlacklist(bool isTrue)
    {
        if (isTrue)
        {
            // The name is trimmed and converted to bytes for the request.
            FGameRoot.Instance.friendSysManager.HandleAddToBlacklistReq(playerId, FTableMgr.StringToBytes(playerNameStr.Trim()));
        }
    }

    private void OnBtnCloseClick(GameObject btn)
    {
        Hide();
    }
    private void OnTabRoom(GameObject btn)
    {
        if (FFrontEndHUD.Instance._chatPanel)
        {
            // Returns input to the room channel shown as the extra tab.
            FFrontEndHUD.Instance._chatPanel.SetInputSelectChn(FFrontEndHUD.Instance._chatPanel.curMainChn);
        }

        Hide();
    }
    private void OnTabWorld(GameObject btn)
    {
        if (FFrontEndHUD.Instance._chatPanel)
        {
            FFrontEndHUD.Instance._chatPanel.SetInputSelectChn(EChatChn.World);
        }

        Hide();
    }

    private void OnTabTeam(GameObject btn)
    {
        if (FFrontEndHUD.Instance._chatPanel)
        {
            FFrontEndHUD.Instance._chatPanel.SetInputSelectChn(EChatChn.Team);
        }

        Hide();
    }
    private void OnTabPrivate(GameObject btn)
    {
        if (FFrontEndHUD.Instance._chatPanel)
        {
            FFrontEndHUD.Instance._chatPanel.SetInputSelectChn(EChatChn.Private);
        }

        Hide();
    }

    private void OnPlayerInput(GameObject btn)
    {
        isPlayerInput = true;
    }
    /// <summary>
    /// Runs once focus leaves the id input. The input is cleared first, so rejected text is
    /// discarded.
    /// </summary>
    private void OnPlayerInputOK()
    {
        string curTxt = playerInput.value;
        if (curTxt.Length <= 0) return;

        playerInput.value = string.Empty;

        // Only ASCII digits are accepted; a sign, spaces or letters end the call silently.
        for (int i = 0; i < curTxt.Length; i++) // 不是数字
        {
            if (curTxt[i] < '0' || curTxt[i] > '9') return;
        }

        ulong id;
        // TryParse still rejects all-digit text too large for ulong, for example 21 digits.
        if (!ulong.TryParse(curTxt, out id)) return;
        FChatPlayer player = null;
        // The name is looked up in recent chat players first, then in private players.
        if (chatMgr.dicChatPlayer.ContainsKey(id))
        {
            player = chatMgr.dicChatPlayer[id];
        }
        else if (chatMgr.dicPrivatePlayer.ContainsKey(id))
        {
            player = chatMgr.dicPrivatePlayer[id];
        }

        if (FFrontEndHUD.Instance._chatPanel)
        {
            if (player != null && player.name != null)
            {
                FFrontEndHUD.Instance._chatPanel.privatePlaber.text = player.name;
            }
            else
            {
                // An unknown id is shown as the typed digits.
                FFrontEndHUD.Instance._chatPanel.privatePlaber.text = curTxt;
            }
        }

        // The id becomes the private target even when no known player has it.
        chatMgr.privateChatId = id;

        Hide();
    }
}
