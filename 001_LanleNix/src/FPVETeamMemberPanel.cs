/*
 * Runs the team PVE room panel: member slots, leader or member buttons, a countdown, the revive
 * item count, chat and a cooldown on sending a room link. Enabling the panel subscribes to team
 * events, asks the server for a member refresh and draws from the data cached in FTeamPVEMgr.
 * Later events redraw it, and disabling unsubscribes. Update shows the remaining time each frame
 * and leaves the state when the time runs out. Start, match and ready first pass through an
 * optional multi-talk tip and a network tip before anything is sent.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FPVETeamMemberPanel : MonoBehaviour,IEventListener
{
    /// <summary>
    /// Item id whose stack count appears on the revive label as "x" followed by the count.
    /// </summary>
    public const int RELIVEBI_RES_ID = 3201;
    public FPVETeamMemberPanelItem[] itemList;   //显示队伍玩家的UI
    /// <summary>
    /// Net indicator that Update refreshes each frame from the measured delay; UpdatePlayerList
    /// points it at the local player's slot.
    /// </summary>
    public FUIPVPNetInfo uinetinfo;
    public FPVETeamLevelInfo levelInfo;
    public UILabel timeLabel;
    public FTeamPVEMgr teamPveMgr;
    public GameObject readyBtnObject;     //玩家点击准备
    public GameObject startBattlebtnObject; //队长开始战斗
    public GameObject matchPlayerObject;  //匹配玩家
    public GameObject goReadyBtnObject;
    public GameObject cancleReadBtnObject;
    public FChatText chatText;
    public GameObject battlePrepareBtn;
    public UIWidget bottomWidget;
    public UITweener[] tweens;
    public UILabel fuhuoNumLabel;
    public FCountTime sendLinkCD;
    public GameObject sendLinkNewTips;

    /// <summary>
    /// Registers the panel with the HUD, widens the bottom widget by the gap between the adjusted
    /// and manual screen widths, moves its parent down by the layout offset, and ends with the
    /// panel inactive.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.PVETeamMemberPanel = this;
        teamPveMgr = FTeamPVEMgr.Instance;
        bottomWidget.width += (int)(UIRoot.GetAjustWidth() - UIRoot.manualWidth);
        FLayoutConst.Translate(bottomWidget.transform.parent, 0, -FLayoutConst.offsetH);
        gameObject.SetActive(false);
        sendLinkNewTips.SetActive(FGlobalMiscData.Instance.RoomLinkPveNew);
    }

    void OnDestroy()
    {
        // The HUD reference is cleared only while a HUD instance still exists.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.PVETeamMemberPanel = null;
        }
    }

    // Use this for initialization
    void Start()
    {
        // An existing game mode is left as it is; only None is replaced with TeamPVE.
        if (FGlobalMiscData.Instance.gameMode == JalvoLiaMode.None)
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;
        }

        //重置寻找好友组队信息
        FTeamPVEMgr.Instance.ResetPlayAgainTeamInfo();
    }

    void Update()
    {
        int delay = FPVPManger.Instance.GetNetDelay();
        if (uinetinfo != null)
        {
            uinetinfo.RefreshState(delay);
        }

        if (FTeamPVEMgr.Instance.nowleaveTime > 0)
        {
            // A remaining time of 125 gives minute 2 and second 5, shown as 02:05.
            int nowleave = (int)FTeamPVEMgr.Instance.nowleaveTime;
            int second = nowleave % 60;
            int minute = nowleave / 60;
            timeLabel.text = string.Format("{0,0:D2}:{1,0:D2}", minute, second);
        }
        else
        {
            // When the time is zero or below, the team data is reset, the current front-end state
            // exited and a tip shown; this branch runs on every frame the panel is active while
            // the time is not positive.
            timeLabel.text = "00:00";
            FTeamPVEMgr.Instance.ResetData();
            FFEStateManager.Instance.ExitState();
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700135), 2.0f);
        }
    }

    /// <summary>
    /// Return-button callback bound in OnEnable; it only asks the server to quit the team.
    /// </summary>
    public void OnReturn()
    {
        FTeamPVEMgr.Instance.NetDataMgr.SendQuitPVETeam();
    }

    void OnEnable()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.leftTopPanel != null)
        {
            // The top-left return button is bound to OnReturn each time the panel is enabled.
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(552), null);
        }
        AttachEvent();
        FFriendSysManager.Instance.nowViewFriendId = 0;
        // The refresh request goes out before drawing, so the draw below uses what is already
        // cached and member-list events redraw the panel later.
        FTeamPVEMgr.Instance.NetDataMgr.SendMemberRefresh();
        UpdateShowInfo();
        UpdatePlayerList();
    }

    void OnDisable()
    {
        DetachEvent();
        // Leaving the panel also closes the invite panel, if there is one.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVETeamInvitePanel != null)
        {
            FFrontEndHUD.Instance.PVETeamInvitePanel.gameObject.SetActive(false);
        }
    }

   public void Show()
   {
       // Without team info the player quits the team and the state is exited instead of showing an
       // empty room.
       if (FTeamPVEMgr.Instance.teamInfo == null)
       {
           FTeamPVEMgr.Instance.NetDataMgr.SendQuitPVETeam();
           FFEStateManager.Instance.ExitState();
           return;
       }

        ShowChat();
        // Tweens are reset to their start before activation and only played forward from
        // OnTweenDelay, which is handed to FrameInvote with 3.
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].OnResetToStart();
        }
        gameObject.SetActive(true);
        FLayoutConst.FrameInvote(3, OnTweenDelay);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnTweenDelay()
    {
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].PlayForward();
        }
    }

    public void UpdateShowInfo()
    {
        // The record is only checked for existence; a missing sub-level description leaves every
        // button as it was.
        tdrStruct.ResSubLevelDesc resSubLeveldesc = FTableMgr.Instance.subLevelDescTable.FindRecord(teamPveMgr.curMapID);
        if (resSubLeveldesc == null)
        {
            FDebug.LogError("ResSubLevelDesc is null in FPVETeamMemberPanel UpdateShowInfo");
            return;
        }
        startBattlebtnObject.SetActive(false);
        readyBtnObject.SetActive(false);
        matchPlayerObject.SetActive(false);

        // The team creator gets the start, prepare and match buttons; other members get the ready
        // button, with go-ready or cancel-ready chosen by their ready flag.
        if (teamPveMgr.IsMySelfTeamCreate())
        {
            startBattlebtnObject.SetActive(true);
            battlePrepareBtn.SetActive(true);
            matchPlayerObject.SetActive(true);
            
        }
        else
        {
            readyBtnObject.SetActive(true);

            TmpTeamMember memberInfo = FTeamPVEMgr.Instance.GetMySelfTeamMember();
            if (memberInfo == null)
            {
                FDebug.LogError("SelfTmpTeamMember is null in UpdateShowInfo FPVETeamMemberPanel");
                return;
            }
            goReadyBtnObject.SetActive(false);
            cancleReadBtnObject.SetActive(false);
            // Battle prepare can only be opened while not ready; a ready member sees cancel-ready
            // instead.
            if (memberInfo.bIsReady == 0)
            {
                goReadyBtnObject.SetActive(true); 
                battlePrepareBtn.SetActive(true);
            }
            else
            {
                cancleReadBtnObject.SetActive(true); 
                battlePrepareBtn.SetActive(false);
            }
        }

        if(fuhuoNumLabel!=null)
        {
            fuhuoNumLabel.text = "x" + StorageModule.Instance.GetItemCount(RELIVEBI_RES_ID).ToString();
        }

        levelInfo.SetData(teamPveMgr.curMapID);
        UpdateSendLinkInfo();
    }

    //显示玩家列表
    public void UpdatePlayerList()
    {
        List<TmpTeamMember> teammemberList = teamPveMgr.teamMemberList;
        if (teammemberList == null)
        {
            FDebug.LogError("TmpTeamMemberList is null in FPVETeamMemberPanel");
            return;
        }

        // With 3 members and 5 slots, slots 0 to 2 show players, slot 3 shows the empty part and
        // slot 4 is hidden. When members fill or exceed the slots, no empty slot appears and
        // members past the last slot are not drawn.
        for (int i = 0; i < itemList.Length; i++)
        {
            // Both parts are hidden first, so a slot reused from an earlier draw shows only the
            // part chosen below.
            itemList[i].emptyPart.SetActive(false);
            itemList[i].playerPart.SetActive(false);
            if (i >= teammemberList.Count)
            {
                if (i == teammemberList.Count)
                {
                    itemList[i].emptyPart.SetActive(true);
                    itemList[i].gameObject.SetActive(true);
                }
                else
                {
                    itemList[i].gameObject.SetActive(false);
                }
                continue;
            }
            itemList[i].gameObject.SetActive(true);
            itemList[i].playerPart.SetActive(true);
            itemList[i].SetTeamPlayerData(teammemberList[i]);
            if (teammemberList[i].ullRoleID == FGlobalPlayerData.Instance.PlayerGid)    //玩家
            {
                // The local player's slot supplies the net indicator that Update refreshes; if the
                // local player is not in the list, the previous indicator is kept.
                uinetinfo = itemList[i].netInfo;
            }
        }
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Both team update events redraw buttons and slots, a kick needs nothing here, and every
        // case returns false.
        switch(key)
        {
            case TeamPVEDefs.TEAMPVE_MEMBERLIST_UPDATE:
                {
                    UpdateShowInfo();
                    UpdatePlayerList();
                    break;
                }
            case TeamPVEDefs.TeamPVE_TeamInfo_Update:
                {
                    UpdateShowInfo();
                    UpdatePlayerList();
                    break;
                }
            case TeamPVEDefs.TeamPVE_StartMatch:
                {
                    if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVETeamInvitePanel != null)
                    {
                        FFrontEndHUD.Instance.PVETeamInvitePanel.gameObject.SetActive(false);
                    }
                    break;
                }

            case TeamPVEDefs.TeamPVE_LeaveTeam:
                {
                    FFEStateManager.Instance.ExitState();
                    break;
                }
            case TeamPVEDefs.TeamPVE_BeKick:
                {
                    break;
                }

                case TeamPVEDefs.TeamPVE_NetDelayUpdate:
                 {
                     UpdateNetDeley();
                     break;
                 }

            // Sending a chat message redraws the link cooldown from the chat manager's last send
            // time.
            case LobbyUIEventDefs.Lobby_Chat_Send:
                {
                    UpdateSendLinkInfo();
                    break;
                }
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    /// <summary>
    /// Subscribes to the same seven keys that DetachEvent removes; OnEnable and OnDisable keep the
    /// two paired.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, TeamPVEDefs.TEAMPVE_MEMBERLIST_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, TeamPVEDefs.TeamPVE_TeamInfo_Update);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, TeamPVEDefs.TeamPVE_StartMatch);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, TeamPVEDefs.TeamPVE_LeaveTeam);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, TeamPVEDefs.TeamPVE_BeKick);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, TeamPVEDefs.TeamPVE_NetDelayUpdate);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_Chat_Send);
        
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TeamPVEDefs.TEAMPVE_MEMBERLIST_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TeamPVEDefs.TeamPVE_TeamInfo_Update);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TeamPVEDefs.TeamPVE_StartMatch);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TeamPVEDefs.TeamPVE_LeaveTeam);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TeamPVEDefs.TeamPVE_BeKick);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, TeamPVEDefs.TeamPVE_NetDelayUpdate);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Chat_Send);
    }

    public void OnClickStartMatch()
    {
        // Checks run in order: multi-PVE close state, manager data, minimum member count, then
        // power. Any failure returns without sending.
        if (FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(282), 2.0f);
              return;
        }
        if (teamPveMgr == null || teamPveMgr.teamMemberList == null || teamPveMgr.teamInfo == null)
        {
            FFileLogger.Log("[FPVETeamMenber]:OnClickStartMatch:teamPveMgr == null || teamPveMgr.teamMemberList == null || teamPveMgr.teamInfo == null");
            return;
        }
        // With iStartMember 3 and two members, the tip is shown with 3 filled into the message and
        // nothing is sent.
        if (teamPveMgr.teamMemberList.Count < teamPveMgr.teamInfo.iStartMember)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(700141), teamPveMgr.teamInfo.iStartMember),2.0f);
            return;
        }

        if (!FTeamPVEMgr.Instance.IsPowerEnough())
        {
            return;
        }
        FFileLogger.Log("OnClickStartMatch gameMode:" + FGlobalMiscData.Instance.gameMode);

        // Non-guest players whose server and user settings allow multi-talk see the multi-talk tip
        // first; its callback then runs the same network-tip step as the else branch.
        if (!FGlobalMiscData.Instance.IsGuestLogin && FGlobalMiscData.Instance.IsServerAllowMultiTalk() && FGlobalMiscData.Instance.IsUserAllowMultiTalk())
        {
            FFrontEndHUD.Instance.MultiTalkTipsPanel.Show(MULTITALK_CALLBACK_StartMatch_Immediate);
        }
        else
        {
            // ShowMultPVENetTips returns false when no tip is shown, and the request is then sent
            // at once; otherwise CALLBACK_StartMatch sends it only if the player confirms.
            bool isShow = FGlobalMiscData.Instance.ShowMultPVENetTips(CALLBACK_StartMatch);
            if (isShow == false)
            {
                teamPveMgr.NetDataMgr.SendStartMatch(true);
            }
        }
    }

    /// <summary>
    /// Same flow as OnClickStartMatch, but without the manager-data and member-count checks, and it
    /// sends SendStartMatch(false).
    /// </summary>
    public void OnClickMatchPlayer()
    {
        if (FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(282), 2.0f);
            return;
        }
        if (!FTeamPVEMgr.Instance.IsPowerEnough())
        {
            return;
        }
        if (!FGlobalMiscData.Instance.IsGuestLogin && FGlobalMiscData.Instance.IsServerAllowMultiTalk() && FGlobalMiscData.Instance.IsUserAllowMultiTalk())
        {
            FFrontEndHUD.Instance.MultiTalkTipsPanel.Show(MULTITALK_CALLBACK_StartMatch_NotImmediate);
        }
        else
        {
            bool isShow = FGlobalMiscData.Instance.ShowMultPVENetTips(CALLBACK_MatchPlayer);
            if (isShow == false)
            {
                FTeamPVEMgr.Instance.NetDataMgr.SendStartMatch(false);
            }
        }
    }

    public void OnClickBattlePrepare()
    {
        if (FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(282), 2.0f);
            return;
        }
        FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));
    }

    public void OnClickReady()
    {
        TmpTeamMember self = FTeamPVEMgr.Instance.GetMySelfTeamMember();
        // Only the change from not ready to ready goes through the tips; cancelling, or a missing
        // self entry, sends the ready operation directly.
        if (self != null && self.bIsReady==0)//去准备才需要二次确认
        {
            if (!FGlobalMiscData.Instance.IsGuestLogin && FGlobalMiscData.Instance.IsServerAllowMultiTalk() && FGlobalMiscData.Instance.IsUserAllowMultiTalk())
            {
                FFrontEndHUD.Instance.MultiTalkTipsPanel.Show(MULTITALK_CALLBACK_Ready);
            }
            else
            {
                bool isShow = FGlobalMiscData.Instance.ShowMultPVENetTips(CALLBACK_Ready);
                if (isShow == false)
                {
                    teamPveMgr.SendReadyOP();
                }
            }
        }
        else
        {
            teamPveMgr.SendReadyOP();
        }
    }


    public void OnClickChatbtn()
    {
        FFrontEndHUD.Instance.ChatPanel.Show(EChatChn.PveRoom, EChatChn.PveRoom, string.Empty);
    }

    void ShowChat()
    {
        if (chatText != null && chatText.transform.parent != null)
        {
            chatText.transform.parent.gameObject.SetActive(FGameRoot.Instance.chatMgr.chatSwitch);
            // The chat container follows the chat switch; the data source is bound only when chat
            // is on and an external chat list exists for PveRoomPanel.
            if (FGameRoot.Instance.chatMgr.chatSwitch && FGameRoot.Instance.chatMgr.dicExternalChats.ContainsKey(EChatChn.PveRoomPanel))
            {
                chatText.BindDataSource(FGameRoot.Instance.chatMgr.dicExternalChats[EChatChn.PveRoomPanel]);
            }
        }
    }

    public void UpdateNetDeley()
    {
        for (int i = 0 ; i < itemList.Length; i++)
        {
            itemList[i].Updatedelay();   //玩家信息显示
        }
    }

    /// <summary>
    /// The network-tip callbacks send only on a true answer; declining leaves the team state
    /// unchanged.
    /// </summary>
    void CALLBACK_StartMatch(bool isTrue)
    {
        if (isTrue)
        {
            teamPveMgr.NetDataMgr.SendStartMatch(true);
        }
    }

    void CALLBACK_MatchPlayer(bool isTrue)
    {
        if (isTrue)
        {
            teamPveMgr.NetDataMgr.SendStartMatch(false);
        }
    }

    //确认了提示，在执行组队匹配
    void MULTITALK_CALLBACK_StartMatch_Immediate()
    {
        bool isShow = FGlobalMiscData.Instance.ShowMultPVENetTips(CALLBACK_StartMatch);
        if (isShow == false)
        {
            teamPveMgr.NetDataMgr.SendStartMatch(true);
        }
    }

    void MULTITALK_CALLBACK_StartMatch_NotImmediate()
    {
        bool isShow = FGlobalMiscData.Instance.ShowMultPVENetTips(CALLBACK_MatchPlayer);
        if (isShow == false)
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendStartMatch(false);
        }
    }

    void CALLBACK_Ready(bool isTrue)
    {
        if (isTrue)
        {
            teamPveMgr.SendReadyOP();
        }
    }
    
    void MULTITALK_CALLBACK_Ready()
    {
        bool isShow = FGlobalMiscData.Instance.ShowMultPVENetTips(CALLBACK_Ready);
        if (isShow == false)
        {
            teamPveMgr.SendReadyOP();
        }
    }

    void UpdateSendLinkInfo()
    {
        // Only the team master sees the link button and its cooldown.
        if (teamPveMgr.teamInfo == null || teamPveMgr.teamInfo.ullMasterID != FGlobalPlayerData.Instance.PlayerGid)
        {
            sendLinkCD.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            sendLinkCD.transform.parent.gameObject.SetActive(true);
            uint nowTime = FGlobalPlayerData.Instance.NowServerTime;
            // The times are unsigned, so a last send time later than the current time counts as
            // zero elapsed instead of wrapping around.
            if (nowTime >= FGameRoot.Instance.chatMgr.lastSendLinkTime)
            {
                nowTime = nowTime - FGameRoot.Instance.chatMgr.lastSendLinkTime;
            }
            else
            {
                nowTime = 0;
            }
            // The cooldown is 30: 12 elapsed leaves 18, counted down by sendLinkCD, which
            // OnTimeLeaveFunc hides at the end; 30 or more elapsed hides the countdown at once.
            int restTime = 30 - (int)nowTime;
            if (restTime > 0)
            {
                sendLinkCD.gameObject.SetActive(true);
                sendLinkCD.SetTime(null, restTime, OnTimeLeaveFunc, FCountTime.ETimeFormat.MM);
            }
            else
            {
                sendLinkCD.gameObject.SetActive(false);
            }
        }
    }

    void OnTimeLeaveFunc()
    {
        sendLinkCD.gameObject.SetActive(false);
    }

    public void OnBtnSendLinkClick()
    {
        // The first click clears the sendLinkNewTips marker and stores RoomLinkPveNew as false, so
        // Awake keeps the marker hidden next time.
        if (sendLinkNewTips.activeSelf)
        {
            sendLinkNewTips.SetActive(false);
            FGlobalMiscData.Instance.RoomLinkPveNew = false;
        }
        // Opens chat with World as the first channel and PveRoom as the second, then prepares a
        // link carrying the room type and map id.
        FFrontEndHUD.Instance.ChatPanel.Show(EChatChn.World, EChatChn.PveRoom, string.Empty);
        FFrontEndHUD.Instance.ChatPanel.PrepareRoomLink(teamPveMgr.teamInfo.iRoomType, teamPveMgr.teamInfo.iMapID);
    }
}
