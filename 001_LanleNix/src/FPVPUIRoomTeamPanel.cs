/*
 * Room panel for a team PVP lobby. When enabled, it reads the team state held by FTeamPVEMgr,
 * copies room type and match subtype into FPVPManger, and redraws role buttons, mode labels,
 * player slots and the 1v1 invitee list. Events from the root dispatcher drive later refreshes:
 * they are attached on enable, detached on disable, and re-run UpdatePlayerList and
 * UpdatePanelInfo whenever membership or ready status changes. Button handlers check local setup,
 * then send requests through the team manager's network helper instead of changing the UI
 * directly. Update shows the room's remaining time and exits the state once it runs out.
 */
using System.Collections.Generic;
using protocol;
using UnityEngine;

/// <summary>
/// PVPPK大厅界面 
/// </summary>
public class FPVPUIRoomTeamPanel : MonoBehaviour, IEventListener
{
    //蓝色：防守方   红色：进攻方1是进攻方

    //队伍中玩家列表
    public FPVPUICreateRoomPlayerItem[] BlueTeamItemList;
    /// <summary>
    /// Red-side slots carry no data here; outside PK mode only their visibility is set, up to the
    /// room's per-side player limit.
    /// </summary>
    public GameObject[] RedTeamItemList;
    /// <summary>
    /// Single red-camp slot, filled only in PK mode and hidden in the other mode.
    /// </summary>
    public FPVPUICreateRoomPlayerItem RedPlayerItem;

    /// <summary>
    /// The same loop attaches these keys in AttachEvent and detaches them in DetachEvent, so a key
    /// added here reaches OnFireEvent for as long as the panel is enabled.
    /// </summary>
    public uint[] eventKeyList = new[]
    {
        FEventDefine.TeamPVE_MemberChanged,
        FEventDefine.TeamPVE_MemberStatusChanged,
        FEventDefine.PlayerStartPVPMatching,
        FEventDefine.TeamPVE_MyselfLeaveTeam,
        FEventDefine.PvpInviteeChange
    };

    /// <summary>
    /// Cached in Awake; most methods read team state through this field, while some go through
    /// FTeamPVEMgr.Instance directly.
    /// </summary>
    public FTeamPVEMgr teamPveMgr;

    public GameObject battlePrepareBtn; //备战按钮
    public GameObject readyBtn; //准备按钮
    public GameObject cancleReadybtn;
    public GameObject startmatchBtn;
    public GameObject inviteFriendBtn;
    public GameObject startGameBtn;
    public FChatText chatText;

    public UILabel leaveTimeLabel;
    /// <summary>
    /// 真第模式选择界面
    /// </summary>
    public GameObject zhendiModeSelectObject;

    /// <summary>
    /// 自由模式选择界面
    /// </summary>
    public GameObject freeModeSelectObject;

    /// <summary>
    /// 模式标签
    /// </summary>
    public UILabel modeLabel;

    /// <summary>
    /// 自由移动5v5按钮锁定
    /// </summary>
    public GameObject freeMove5v5LockObject;

    /// <summary>
    /// 自由移动5v5按钮
    /// </summary>
    public UIButton freeMove5v5Btn;

    /// <summary>
    /// 禁止爆破的锁定暗底
    /// </summary>
    public GameObject explose5V5LockObject;

    /// <summary>
    /// 禁止爆破按钮
    /// </summary>
    public UIButton explose5V5Btn;

    /// <summary>
    /// 自由移动模式状态
    /// </summary>
    public GameObject freeMoveModeObject;

    /// <summary>
    /// 真弟模式状态
    /// </summary>
    public GameObject zhendiModeObject;


    /// <summary>
    /// 防具按钮
    /// </summary>
    public GameObject ArmorBtn;

    [Tooltip("单挑PK列表")]
    /// <summary>
    /// 单挑时邀请列表
    /// </summary>
    public FMultiTierScrollView svOnePKInvitees;

    public GameObject pvp4v4LockObj;

    /// <summary>
    /// Snapshot of the manager's invitee list taken on each rebind and read by the scroll view's
    /// item callback.
    /// </summary>
    private List<FTeamPVEInvitee> listInvitee;

    void Awake()
    {
        teamPveMgr = FTeamPVEMgr.Instance;

        // Registers itself with the HUD so other code can reach this panel.
        FFrontEndHUD.Instance.PvpRoomTeamPanel = this;

        HideAllModeSelectObject();

        // Initial armor button state; UpdatePanelInfo re-evaluates it on every refresh.
        ArmorBtn.SetActive(FGlobalMiscData.Instance.IsServerAllowArmor());

        if (pvp4v4LockObj)
        {
            UIEventListener.Get(pvp4v4LockObj).onClick = OnClick4v4Lock;
        }
        // Leaves the panel inactive after wiring; the data refresh happens in OnEnable once
        // something shows it.
        gameObject.SetActive(false);

    }

    void Start()
    {
        // Picks the PVP game mode only when none has been chosen, keeping any mode already set.
        if (FGlobalMiscData.Instance.gameMode == JalvoLiaMode.None)
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        }

        FTeamPVEMgr.Instance.ResetPlayAgainTeamInfo();
    }

    private void OnClick4v4Lock(GameObject btn)
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700243));
    }

    /// <summary>
    /// 根据PK状态更新队伍中玩家列表
    /// </summary>
    public void UpdatePlayerListByPkMode()
    {
        // Every slot is hidden first, so only the two PK slots can end up visible.
        for (int i = 0; i < BlueTeamItemList.Length; i++)
        {
            BlueTeamItemList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < RedTeamItemList.Length; i++)
        {
            RedTeamItemList[i].SetActive(false);
        }

        // Slot 0 is shown before the lookup and hidden again if no Blue member exists; this needs
        // at least one entry in BlueTeamItemList.
        FPVPUICreateRoomPlayerItem blueItem = BlueTeamItemList[0];
        blueItem.gameObject.SetActive(true);

        var blueData = teamPveMgr.GetMemberByCampId((int)ECampType.Blue);

        if (blueData == null)
        {
            blueItem.gameObject.SetActive(false);
        }
        else
        {
            blueItem.SetTeamPlayerData(blueData);
        }

        // Red goes to RedPlayerItem rather than RedTeamItemList, which stays hidden in this mode.
        var redData = teamPveMgr.GetMemberByCampId((int)ECampType.Red);

        if (redData == null)
        {
            RedPlayerItem.gameObject.SetActive(false);
        }
        else
        {
            RedPlayerItem.gameObject.SetActive(true);
            RedPlayerItem.SetTeamPlayerData(redData);
        }
    }

    /// <summary>
    /// 更新所有队里的玩家列表
    /// </summary>
    public void UpdatePlayerList()
    {
        //判断是否是1V1模式
        if (!FTeamPVEMgr.Instance.IsNowPkMode())
        {
           
            // Per-side limit for the current room type; it decides how many empty slots stay
            // visible.
            int maxPlayerNum = FPVPManger.Instance.GetSingleMaxPlayerNum((RoomType) teamPveMgr.teamInfo.iRoomType);

            //更新队伍中玩家列表
            for (int i = 0; i < BlueTeamItemList.Length; i++)
            {
                // Example: with 5 slots, 2 members and a limit of 3, slots 0 and 1 show members,
                // slot 2 shows an empty place via ShowNull, and slots 3 and 4 are hidden.
                if (i < teamPveMgr.teamMemberList.Count)
                {

                    BlueTeamItemList[i].gameObject.SetActive(true);
                    BlueTeamItemList[i].SetTeamPlayerData(teamPveMgr.teamMemberList[i]);

              
                }
                else if (i < maxPlayerNum) //人数上限
                {
                    BlueTeamItemList[i].gameObject.SetActive(true);
                    BlueTeamItemList[i].ShowNull();

                }
                else
                {
                    
                    BlueTeamItemList[i].gameObject.SetActive(false);

                }
            }

            //红队显示问题
            for (int i = 0; i < RedTeamItemList.Length; i++)
            {
                // The same limit shows exactly the first maxPlayerNum red slots, e.g. 3 of 5 when
                // the limit is 3.
                if (i < maxPlayerNum)
                {
                    RedTeamItemList[i].SetActive(true);
                }
                else
                {
                    RedTeamItemList[i].SetActive(false);
                }
            }

            // The PK-only red slot is hidden outside PK mode; it is null-checked here but not in
            // the PK path.
            if (RedPlayerItem != null)
            {
                RedPlayerItem.gameObject.SetActive(false);
            }
        }
        else
        {
            //更新队伍中玩家列表
            UpdatePlayerListByPkMode();
        }
    }

    /// <summary>
    /// 刷新房间的名字模式等
    /// </summary>

    public void UpdatePanelInfo()
    {

        // Every role button is hidden first and only those matching the local player's role are
        // re-enabled below, so a change of leader or ready state leaves no stale button visible.
        battlePrepareBtn.SetActive(false);
        ArmorBtn.SetActive(false);
        readyBtn.SetActive(false);
        startmatchBtn.SetActive(false);
        startGameBtn.SetActive(false);
        cancleReadybtn.SetActive(false);
        inviteFriendBtn.SetActive(true);

        // Room type and subtype are written into the shared PVP manager before its IsLansquenetPK
        // query, and written again near the end of the method.
        FPVPManger.Instance.roomType = (RoomType)teamPveMgr.teamInfo.iRoomType;

        FPVPManger.Instance.matchSubType = (PVPMatchSubType)teamPveMgr.teamInfo.iMatchSubType;

        //燎原模式
        if (FPVPManger.Instance.IsLansquenetPK())
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        }

        //判断是否是队主
        if (teamPveMgr.IsMySelfTeamCreate())
        {
            // The creator gets start-match for multi-player rooms and start-game only for
            // RoomType_1V1; the free-move 1V1 type takes the start-match branch.
            battlePrepareBtn.SetActive(true);
            if (FGlobalMiscData.Instance.IsServerAllowArmor())
            {
                ArmorBtn.SetActive(true);
            }
            if (teamPveMgr.teamInfo.iRoomType != (int) RoomType.RoomType_1V1)
            {
                startmatchBtn.SetActive(true);
            }
            else
            {
                startGameBtn.SetActive(true);
            }
        }
        else
        {
            //如果是非队长就显示准备按钮
            TmpTeamMember data = FTeamPVEMgr.Instance.GetMySelfTeamMember();

            // Without the local member record the method stops here, so labels, mode objects and
            // the invitee list keep their previous state.
            if (data == null)
            {
                FDebug.LogError("SelfTmpTeamMember is null in UpdatePanelInfo FPVPUIRoomTeamPanel");
                return;
            }

            // bIsReady 0 means not ready: ready, battle-prepare and, if allowed, armor are
            // offered; a ready member sees only cancel-ready.
            if (data.bIsReady == 0)
            {
                readyBtn.SetActive(true);
                //非队主备战按钮开启
                battlePrepareBtn.SetActive(true);
                if (FGlobalMiscData.Instance.IsServerAllowArmor())
                {
                    ArmorBtn.SetActive(true);
                }
            }
            else
            {
                cancleReadybtn.SetActive(true);
            }
         }

        

        // Free-move variants of 1V1 and 2V2 share labels with their base types; room types not
        // listed here leave modeLabel's previous text unchanged.
        if (teamPveMgr.teamInfo.iRoomType == (int) protocol.RoomType.RoomType_1V1 ||
            teamPveMgr.teamInfo.iRoomType == (int) protocol.RoomType.RoomType_1V1_Freemove)
        {
            modeLabel.text = "1V1";
        }
        else if (teamPveMgr.teamInfo.iRoomType == (int) protocol.RoomType.RoomType_2V2 ||
                 teamPveMgr.teamInfo.iRoomType == (int) protocol.RoomType.RoomType_2V2_Freemove)
        {
            modeLabel.text = "2V2";
        }
        else if (teamPveMgr.teamInfo.iRoomType == (int) protocol.RoomType.RoomType_4V4)
        {
            modeLabel.text = "4V4";
        }
        else if (teamPveMgr.teamInfo.iRoomType == (int) protocol.RoomType.RoomType_5V5)
        {
            //爆破模式单独显示
            if (teamPveMgr.teamInfo.iMatchSubType == 8)
            {
                // Subtype 8 is the value OnClickBaopoBtn sends; that room gets a table string
                // rather than the plain 5V5 text.
                modeLabel.text = FTableMgr.Instance.GetPopMsgStr(700534);
            }
            else
            {
                modeLabel.text = "5V5";
            }
        }


        //如果gamemode是0 默认使用pvp
        int subFubType = teamPveMgr.teamInfo.iMatchSubType;

        // A mode already set is kept; PVP is chosen only when no mode is set and the subtype is
        // one of the three listed, otherwise gameMode stays None.
        if (FGlobalMiscData.Instance.gameMode == JalvoLiaMode.None)
        {
            if (subFubType == (int) PVPMatchSubType.MatchSubType_Happy ||
                subFubType == (int) PVPMatchSubType.ChickenMatch1 ||
                subFubType == (int)PVPMatchSubType.NovicePkMatch)
            {
                FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
            }
        }

        //自由移动模式按钮开关
        freeMoveModeObject.SetActive(false);
        // Exactly one of the two state objects stays active, chosen by whether the room type is a
        // free-move type; its UILabel, if present, gets the manager's mode name.
        zhendiModeObject.SetActive(false);

        UILabel stateLabel = null;

        if (FPVPManger.IsNowTypeFreeMove(teamPveMgr.teamInfo.iRoomType))
        {
            freeMoveModeObject.SetActive(true);
            stateLabel = freeMoveModeObject.GetComponent<UILabel>();
             
        }
        else
        {
            zhendiModeObject.SetActive(true);
            stateLabel = zhendiModeObject.GetComponent<UILabel>();
        }

        if (null != stateLabel)
        {
            stateLabel.text = FPVPManger.Instance.GetModeName();
        }

        //5v5自由移动模式是否开放
        if (FPVPManger.Instance.IsOpenFreeMove5V5())
        {
            // The lock overlay and the button's enabled flag are always set as opposite pairs, so
            // the overlay shows exactly when the button cannot be pressed.
            freeMove5v5LockObject.SetActive(false);
            freeMove5v5Btn.enabled = true;
        }
        else
        {
            freeMove5v5LockObject.SetActive(true);
            freeMove5v5Btn.enabled = false;
        }

        //是否禁止爆破
        if (FPVPManger.Instance.IsDisableExplosion)
        {  
            explose5V5LockObject.SetActive(true);
            explose5V5Btn.enabled = false;
        }
        else
        {
            explose5V5LockObject.SetActive(false);
            explose5V5Btn.enabled = true;
        }
        
        // Marks the PVP session as team-based and writes room type and subtype again, so the
        // manager matches teamInfo after this refresh.
        FPVPManger.Instance.IsTeamPVP = true;
        FPVPManger.Instance.roomType = (RoomType)teamPveMgr.teamInfo.iRoomType;

        FPVPManger.Instance.matchSubType = (PVPMatchSubType)teamPveMgr.teamInfo.iMatchSubType;


        if (FPVPManger.Instance.IsLansquenetPK())
        {
            // Overrides any earlier enabling: in Lansquenet PK the armor button ends hidden
            // whatever the role.
            ArmorBtn.SetActive(false);
        }
        //更新1v1 单挑邀请列表
        UpdateOnePKInviteeList();

        // The 4v4 lock overlay follows isUpFirstClass; clicking it only shows a tip, as wired in
        // Awake.
        if (pvp4v4LockObj)
        {
            if (!FPVPManger.Instance.isUpFirstClass())
            {
                pvp4v4LockObj.SetActive(true);
            }
            else
            {
                pvp4v4LockObj.SetActive(false);
            }
        }

    }

    void ShowChat()
    {
        // The chat parent's visibility follows the global chat switch; data is bound only when
        // chat is on and the room-panel channel exists.
        if (chatText != null && chatText.transform.parent != null)
        {
            chatText.transform.parent.gameObject.SetActive(FGameRoot.Instance.chatMgr.chatSwitch);
            if (FGameRoot.Instance.chatMgr.chatSwitch && FGameRoot.Instance.chatMgr.dicExternalChats.ContainsKey(EChatChn.PveRoomPanel))
                chatText.BindDataSource(FGameRoot.Instance.chatMgr.dicExternalChats[EChatChn.PveRoomPanel]);
        }
    }

    /// <summary>
    /// 隐藏所有模式选择按钮
    /// </summary>
    public void HideAllModeSelectObject()
    {
        if (zhendiModeSelectObject != null)
        {
            zhendiModeSelectObject.SetActive(false);
        }

        if (freeModeSelectObject != null)
        {
            freeModeSelectObject.SetActive(false);
        }
    }

    public void OnClickChatbtn()
    {
        FFrontEndHUD.Instance.ChatPanel.Show(EChatChn.PveRoom, EChatChn.PveRoom, string.Empty);
    }

    /// <summary>
    /// 返回上一级界面
    /// </summary>
    void BackToLastMenu()
    {
        // Only sends the quit request; the screen is left when TeamPVE_MyselfLeaveTeam arrives in
        // OnFireEvent.
        FTeamPVEMgr.Instance.NetDataMgr.SendQuitPVETeam();
    }

    #region 逻辑functon
    void OnEnable()
    {
        ShowChat();

       


        // Without team data nothing can be shown: the panel quits the team, leaves the state and
        // returns before attaching listeners.
        if (FTeamPVEMgr.Instance.teamInfo == null)
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendQuitPVETeam();
            FFEStateManager.Instance.ExitState();
            return;
        }

        if (FTeamPVEMgr.Instance.teamInfo != null)
        {
            FPVPManger.Instance.roomType = (RoomType)FTeamPVEMgr.Instance.teamInfo.iRoomType;
        }

        // Listeners are attached before the refresh and before the member-refresh request below,
        // so member events that follow reach OnFireEvent.
        AttachEvent();

        UpdatePanelInfo();
        UpdatePlayerList();

        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            // The top-left back button is pointed at BackToLastMenu each time the panel is shown.
            FFrontEndHUD.Instance.leftTopPanel.SetData(BackToLastMenu, FTableMgr.Instance.GetPopMsgStr(556));
        }

        if (zhendiModeSelectObject != null)
        {
            zhendiModeSelectObject.SetActive(false);
        }

        if (freeModeSelectObject != null)
        {
            freeModeSelectObject.SetActive(false);
        }

        // 刷新一下队伍成员的数据
        FTeamPVEMgr.Instance.NetDataMgr.SendMemberRefresh();
    }

    void OnDisable()
    {

        // Mirrors AttachEvent so the panel stops receiving team events while hidden.
        DetachEvent();
    }

    void Update()
    {
        if (FTeamPVEMgr.Instance.nowleaveTime > 0)
        {
            // Seconds are truncated to an int and shown as minutes:seconds with two digits each;
            // for example, 125.7 gives 02:05.
            int tmpTime = (int) (FTeamPVEMgr.Instance.nowleaveTime);

            int tmpS = tmpTime%60;
            int tmpM = tmpTime/60;

            if (leaveTimeLabel != null)
            {
                leaveTimeLabel.text = string.Format("{0,0:D2}:{1,0:D2}", tmpM, tmpS);
            }
        }
        else
        {
            //离开房间
            if (leaveTimeLabel != null)
            {
                leaveTimeLabel.text = "00:00";
            }

            // Runs on any frame in which the time is zero or below while the panel is active: team
            // data is reset, the state is exited and a tip is shown.
            FTeamPVEMgr.Instance.ResetData();
            FFEStateManager.Instance.ExitState();
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700135));
        }
    }



    /// <summary>
    /// 玩家邀请朋友按钮
    /// </summary>
    public void OnClickInviteBtn()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPInviteFriendPanel != null)
        {
            FFrontEndHUD.Instance.PVPInviteFriendPanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 玩家准备按钮
    /// </summary>
    public void OnClickReadyBtn()
    {
        // Lansquenet PK needs every token soldier slot filled (nonzero iLansID) and a sub-weapon
        // chosen; the first missing item shows its tip and aborts.
        if (FPVPManger.Instance.IsLansquenetPK())
        {
            //判断上阵角色是否未设置
            for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; i++)
            {
                if (FPVPManger.Instance.tokenSoldier[i].iLansID == 0)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700552));
                    return;
                }

            }

            if (FPVPManger.Instance.kofSubWeaponID == 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700592));
                return;
            }
        }

        //判断是否是当前角色是否以准备
        TmpTeamMember data = FTeamPVEMgr.Instance.GetMySelfTeamMember();
        // A member not yet ready goes through ShowMultPVENetTips. When it returns true, the
        // request waits for CALLBACK_Ready; otherwise it is sent now. A ready member, or a missing
        // record, sends at once.
        if (data != null && data.bIsReady == 0)
        {
          if (FGlobalMiscData.Instance.ShowMultPVENetTips(CALLBACK_Ready))
          {

          }
            else
          {
              teamPveMgr.SendReadyOP();
          }

        }
        else
        {
          teamPveMgr.SendReadyOP();
        }
        
    }

    /// <summary>
    /// 备战按钮
    /// </summary>
    public void OnClickBattlePrapareBtn()
    {
        // Blocked with a tip while the multi-PVE close state is active; otherwise the
        // fight-prepare state replaces the current one.
        if (FGameRoot.Instance.idipActiveMgr.CheckMultiPVECloseState())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(282));
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));
    }

    /// <summary>
    /// 防具按钮
    /// </summary>
    public void OnClickToArmorBtn()
    {
        if (FGlobalMiscData.Instance.IsServerAllowArmor() == true)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEArmorSystemState));
        }
    }

    /// <summary>
    /// 开始匹配按钮
    /// </summary>
    public void OnClickStartMatch()
    {
        // The same Lansquenet PK checks as OnClickReadyBtn, so matching cannot start with an
        // incomplete lineup.
        if (FPVPManger.Instance.IsLansquenetPK())
        {
            for (int i = 0; i < StorageModule.Instance.MAX_TOKEN_SOLDIER_COUNT; i++)
            {
                if (FPVPManger.Instance.tokenSoldier[i].iLansID == 0)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700552));
                    return;
                }

            }

            if (FPVPManger.Instance.kofSubWeaponID == 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700592));
                return;
            }
        }

        //清除邀请数据
        teamPveMgr.ClearInviteData();

        //通知邀请列表变化
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PvpInviteeChange, null, null);

        // Pending invites are cleared and the change is broadcast first, which also makes this
        // panel rebuild its 1v1 invitee list, before the match request goes out.
        FTeamPVEMgr.Instance.NetDataMgr.SendStartMatch(false);
    }

    #endregion
    /// <summary>
    /// Returns true for each key it consumes; PvpInviteeChange rebuilds the invitee list and then
    /// continues through the remaining checks, ending with false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        //队伍成员变化
        if (key == FEventDefine.TeamPVE_MemberChanged)
        {
            // Both membership and status changes redraw the slots first and then the role buttons
            // and labels.
            UpdatePlayerList();
            UpdatePanelInfo();
            return true;
        }

        //队伍状态变化
        if (key == FEventDefine.TeamPVE_MemberStatusChanged)
        {
            UpdatePlayerList();
            UpdatePanelInfo();
            return true;
        }

        //开始匹配按钮返回
        if (key == FEventDefine.PlayerStartPVPMatching)
        {
            // Consumed without any UI change.
            return true;
        }

        //更新邀请列表
        if (key == FEventDefine.PvpInviteeChange)
        {
            UpdateOnePKInviteeList();
        }

        //离开队伍
        if (key == FEventDefine.TeamPVE_MyselfLeaveTeam)
        {
            // Invitees are cleared before the state is exited.
            FTeamPVEMgr.Instance.ClearInvitee();

            FFEStateManager.Instance.ExitState();

            return true;
        }
        return false;
    }


    public int GetListenerPriority(uint eventKey)
    {
        // Same priority for every key.
        return -1;
    }

    public void AttachEvent()
    {
        for (int i = 0; i < eventKeyList.Length; i++)
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, eventKeyList[i]);
    }

    public void DetachEvent()
    {
        for (int i = 0; i < eventKeyList.Length; i++)
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyList[i]);
    }

    /// <summary>
    /// Callback for the tip shown by ShowMultPVENetTips; the ready request is sent only when it is
    /// called with true.
    /// </summary>
    void CALLBACK_Ready(bool isTrue)
    {
      if (isTrue)
      {
        teamPveMgr.SendReadyOP();
      }
    }

    //点击显示模式选择界面
    public void OnClickShowModepanel()
    {
        // Happy mode and both 1V1 types show a tip instead. Otherwise the button toggles: an open
        // selector is closed, or else the selector matching the current room type (free-move or
        // not) is opened.
        if (FPVPManger.Instance.IsHappyMode())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700635));
        }
        else if (teamPveMgr.teamInfo.iRoomType == (int) protocol.RoomType.RoomType_1V1 ||
                 teamPveMgr.teamInfo.iRoomType == (int) protocol.RoomType.RoomType_1V1_Freemove)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700257));
        }
        else
        {
            //按钮开关
            if ((zhendiModeSelectObject != null && zhendiModeSelectObject.activeSelf) ||
                (freeModeSelectObject != null && freeModeSelectObject.activeSelf))
            {
                HideAllModeSelectObject();
            }
            else
            {
                //判断当前状态然后显示
                if (FPVPManger.IsNowTypeFreeMove(teamPveMgr.teamInfo.iRoomType))
                {
                    if (freeModeSelectObject != null)
                    {
                        freeModeSelectObject.SetActive(true);
                    }
                }
                else
                {
                    if (zhendiModeSelectObject != null)
                    {
                        zhendiModeSelectObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 真弟模式
    /// </summary>
    public void OnClick2v2Btn()
    {
        
        // Requests the 2V2 type that matches the current freemode setting; beyond closing the
        // selectors, the panel itself is not changed here.
        if (FPVPManger.Instance.RoomMgr.IsNowFreemode())
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendChangeTeamInfo((int)RoomType.RoomType_2V2_Freemove, 0, 0, 0);
        }
        else
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendChangeTeamInfo((int)RoomType.RoomType_2V2, 0, 0, 0);
        }

        HideAllModeSelectObject();
    }
    /// <summary>
    /// 自由移动模式
    /// </summary>
    public void OnClick4v4btn()
    {
        // In free mode this button requests RoomType_5V5, otherwise RoomType_4V4.
        if (FPVPManger.Instance.RoomMgr.IsNowFreemode())
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendChangeTeamInfo((int)RoomType.RoomType_5V5, 0, 0, 0);
        }
        else
        {
            FTeamPVEMgr.Instance.NetDataMgr.SendChangeTeamInfo((int)RoomType.RoomType_4V4, 0, 0, 0);
        }

        HideAllModeSelectObject();
    }

    public void OnClickBaopoBtn()
    {
        // Always RoomType_5V5 with subtype 8, the value UpdatePanelInfo maps to its separate
        // label.
        FTeamPVEMgr.Instance.NetDataMgr.SendChangeTeamInfo((int)RoomType.RoomType_5V5, 0, 0, (PVPMatchSubType)8);

        HideAllModeSelectObject();
    }

    #region 1v1更新邀请列表

    /// <summary>
    /// 更新1v1 单挑邀请列表
    /// </summary>
    void UpdateOnePKInviteeList()
    {
        FTeamPVEMgr mgr = FTeamPVEMgr.Instance;

        // Only the standing RoomType_1V1 shows the list; the free-move 1V1 type and every other
        // type hide it.
        if (mgr.teamInfo != null && mgr.teamInfo.iRoomType == (int)RoomType.RoomType_1V1)
        {
            //如果队伍人数大于1 隐藏单挑邀请列表
            if (mgr.teamMemberList != null && mgr.teamMemberList.Count > 1)
            {
                // Once the team has more than one member the list is hidden.
                svOnePKInvitees.gameObject.SetActive(false);
                return;
            }
            else
            {
                //根据当前的角色位置来定位邀请列表的位置
                if (teamPveMgr.GetMemberByCampId((int)ECampType.Blue) != null)
                {
                    // The list goes to x = 290 when a Blue member exists and to x = -290
                    // otherwise, at y = 16 in both cases.
                    svOnePKInvitees.transform.localPosition = new Vector3(290, 16);
                }
                else
                {
                    svOnePKInvitees.transform.localPosition = new Vector3(-290, 16);
                }
                
                // Count is taken at bind time; the item callback checks each index against this
                // stored list again.
                listInvitee = FTeamPVEMgr.Instance.inviteeList;
                svOnePKInvitees.BindDataSource(listInvitee.Count, UpdatePKItemByIndex, UpdatePKItemKeyByIndex);
                svOnePKInvitees.gameObject.SetActive(true);
            }
        }
        else
        {
            svOnePKInvitees.gameObject.SetActive(false);
        }
    }

    void UpdatePKItemByIndex(Transform trans, int index)
    {
        FPVPOnePKInviteeItem item = trans.GetComponent<FPVPOnePKInviteeItem>();

        // Skips an index past the stored list, e.g. a row requested after the list shrank.
        if (item != null && index < listInvitee.Count)
        {
            item.SetData(listInvitee[index].roleID);
        }
    }

    int UpdatePKItemKeyByIndex(int index)
    {
        // Every index maps to key 1.
        return 1;
    }
    #endregion
}
