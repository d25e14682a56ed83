/*
 * Drives the PVP room screen, keeping two columns of player slots, the role-specific buttons and
 * the room details in step with the room manager. Awake registers the panel with the HUD, takes
 * the room manager, clones five slots per team from templates and hides the panel. OnEnable
 * attaches the panel to the root event dispatcher for the keys in attachkeylist and OnDisable
 * detaches it; while attached, OnFireEvent re-reads room-manager state into slots, buttons and
 * labels. Update formats the room countdown each frame, refreshes kick countdowns and, after
 * UpdatePlayer sets isFreshWeapon, re-enables each occupied slot's gun texture once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FPVPUICreateRoomPanel : MonoBehaviour, IEventListener
{
    public GameObject BlueTeamItemTemplate;
    public GameObject BlueItemFather;

    [HideInInspector]
    public List<FPVPUICreateRoomPlayerItem> BlueTeamItemList;

    public GameObject RedTeamItemTemplate;
    public GameObject RedItemFather;
    
    [HideInInspector]
    public List<FPVPUICreateRoomPlayerItem> RedTeamItemList;

    /// <summary>
    /// Keys that AttachEvent and DetachEvent loop over; an event whose key is missing here never
    /// reaches OnFireEvent.
    /// </summary>
    public uint[] attachkeylist = new uint[]
    {
        FEventDefine.USER_ENTER_ROOM_EVENT_KEY_ID,
        FEventDefine.INIT_PLAYER_AFTER_USER_ENTER_ROOM_EVENT_KEY_ID,
        FEventDefine.ROOM_REFRESH_PLAYER_INFO_EVENT_ROOM_CHGGUN,
        FEventDefine.ROOM_QUIT_ROOM_EVENT_KEY_ID, 
        FEventDefine.ROOM_CHANGE_PASSWORD_EVENT_KEY_ID, 
        FEventDefine.UIEvent_OnGetClientReadyRes, 
        FEventDefine.UIEvent_OnGetGunUseRes,
        FEventDefine.ROOM_CHANGE_ROOM_MASTER_EVENT_KEY_ID,
        FEventDefine.ROOM_SWITCH_OB_ROOM_NOTICE_EVENT_KEY_ID,
        FEventDefine.UIEvent_OnSearchRoomIdListRes,
    };

    // intro part
    public FPVPRoomManager roomManager;
    public UITexture mapTex;
    public UILabel mapNameLabel;
    public UILabel timeLabel;
    public UILabel standingBattleTypeSprite;
    public UILabel freemoveBattleSprite;
    public UILabel battleLabel;

    public UILabel roomIdLabel;
    public GameObject mimaCreaterObject;

    //all btns
    public GameObject startButtonObject;
    public GameObject startButtonEffectObject;
    public GameObject readyButtonObject;
    public GameObject readyCancleObject;
    public GameObject joinButtonObject;
    public GameObject battlePrepareBtnObject;

    public FChatText chatText;
    /// <summary>
    /// Copied from roomManager.roomLeaveTime each frame and read as seconds; a negative value shows
    /// as 00:00.
    /// </summary>
    public float leaveTime = 0;


    public GameObject passwordPopObject;
    public UIInput passwordInput;
    public UILabel passwordLabel;

    // add robot
    [HideInInspector]
    public int nowAddrobotTeamId;
    /// <summary>
    /// Popup opened by ShowAddRobot; the three Add*Robot handlers and a click on aiBgObject hide it
    /// again.
    /// </summary>
    public GameObject addRobotObject;
    public GameObject leftRobotObject;
    public GameObject rightRobotObject;
    public GameObject masterWarningBtn;
    public GameObject rightEasyBtn;

    public GameObject aiBgObject;

    //fresh weapon 
    public bool isFreshWeapon = false;

    //ob
    public GameObject observeObject;
    public UILabel observeNumLabel;
    public UITexture oberveHeadTex;

    //frendinvite
    public GameObject inviteBtn;
    public GameObject ArmorBtn;

    [TooltipAttribute("发送房间链接CD")]
    public FCountTime sendLinkCD;
    public GameObject sendLinkNewTips;

    public Transform gameModePart;
    public UILabel gameModeText;

    /// <summary>
    /// Runs once before any OnEnable, so the HUD reference, roomManager and the slot lists exist
    /// before the first refresh.
    /// </summary>
    private void Awake()
    {
        FFrontEndHUD.Instance.PvpCreateRoomPanel = this;
        roomManager = FPVPManger.Instance.RoomMgr;

        // Deactivating here runs OnDisable and leaves the panel hidden, with no events attached
        // until something enables it.
        gameObject.SetActive(false);

        //去除 ai 添加框
        UIEventListener.Get(aiBgObject).onClick = HideAiObject;

        // Slots must exist before OnEnable, which clears them and then fills them through
        // UpdatePlayer.
        DealUIItemList();

        // 是否开启 装备系统
        ArmorBtn.SetActive( FGlobalMiscData.Instance.IsServerAllowArmor() );
        
        // 房间链接“NEW”标识
        sendLinkNewTips.SetActive(FGlobalMiscData.Instance.RoomLinkPvpNew);
    }
    
    /// <summary>
    /// Clones five slots per team and keeps only clones that carry the slot component, so a list
    /// can hold fewer than five. Blue slot i sits at (-274, 189 - 85i), so slot 4 is at y -151. Red
    /// slot i sits at (306, 200 - 85i), so slot 4 is at y -140.
    /// </summary>
    public void DealUIItemList()
    {
        float startX = -274;
        float startY = 189;

        float distY = 85;
        BlueTeamItemList = new List<FPVPUICreateRoomPlayerItem>();
        for (int i = 0; i < 5; i++)
        {
            GameObject temp = UnityEngine.Object.Instantiate(BlueTeamItemTemplate);
            if (temp != null)
            {
                temp.name = "BlueItem" + i.ToString();
                temp.transform.parent = BlueItemFather.transform;
                temp.transform.localPosition = new Vector3(startX, startY - i * distY, 0);
                temp.transform.localScale = new Vector3(1, 1, 1);

                FPVPUICreateRoomPlayerItem item = temp.GetComponent<FPVPUICreateRoomPlayerItem>();
                if (item != null)
                {
                    item.playerData = null;
                    BlueTeamItemList.Add(item);
                }
            }
        }
        // The template is hidden only after cloning, because Instantiate copies the active state
        // and clones made afterwards would start inactive.
        BlueTeamItemTemplate.SetActive(false);

        /////////////////////初始化
        float redStartX = 306;
        float redStartY = 200;

        float RedDistY = 85;

        RedTeamItemList = new List<FPVPUICreateRoomPlayerItem>();
        for (int i = 0; i < 5; i++)
        {
            GameObject temp = UnityEngine.Object.Instantiate(RedTeamItemTemplate);
            if (temp != null)
            {
                temp.name = "redItem" + i.ToString();
                temp.transform.parent = RedItemFather.transform;
                temp.transform.localPosition = new Vector3(redStartX, redStartY - i * RedDistY, 0);
                temp.transform.localScale = new Vector3(1, 1, 1);

                FPVPUICreateRoomPlayerItem item = temp.GetComponent<FPVPUICreateRoomPlayerItem>();
                if (item != null)
                {
                    item.playerData = null;
                    RedTeamItemList.Add(item);
                }
            }
        }
        RedTeamItemTemplate.SetActive(false);
    }

    // Use this for initialization
    void Start() {
        // 临时方案(仅解决PVP大头PK入战后再返回房间时，统计标记不正确的问题)
        if (FGlobalMiscData.Instance.gameMode == JalvoLiaMode.None)
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Losing the room info shows a tip and leaves the state, and this check repeats on every
        // frame the panel stays active.
        if (roomManager.nowRoominfo == null)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700255), 2.0f);
            FFEStateManager.Instance.ExitState();
            return;
        }

        leaveTime = roomManager.roomLeaveTime;

        if (leaveTime >= 0)
        {
            // Whole seconds are split for an MM:SS display; for example 125.7 becomes 125, then 2
            // minutes and 5 seconds, shown as 02:05 through the D2 padding.
            int seconds = (int)leaveTime;
            int realSeconds = seconds % 60;
            int realMinutes = seconds / 60;

            timeLabel.text = string.Format("{0,0:D2}:{1,0:D2}", realMinutes, realSeconds);
        }
        else
        {
            timeLabel.text = "00:00";
        }

        // Kick countdowns are re-read from the room manager every frame, not only when events
        // arrive.
        UpdateKickLeaveTime();

        // Turning each occupied slot's gun texture off and on runs its OnDisable and OnEnable
        // again. The flag is then cleared, so this happens once per UpdatePlayer call.
        if (isFreshWeapon)
        {
            for (int i = 0; i < BlueTeamItemList.Count; i++)
            {
                if(BlueTeamItemList[i].playerData != null)
                {
                    BlueTeamItemList[i].GunTexture.enabled = false;
                    BlueTeamItemList[i].GunTexture.enabled = true;
                }
            }

            for (int i = 0; i < RedTeamItemList.Count; i++)
            {
                if (RedTeamItemList[i].playerData != null)
                {
                    RedTeamItemList[i].GunTexture.enabled = false;
                    RedTeamItemList[i].GunTexture.enabled = true;
                }
            }

            isFreshWeapon = false;
        }
    }

    /// <summary>
    /// Each time the panel opens it rebinds chat, attaches events and rebuilds every slot and
    /// button from the current room state.
    /// </summary>
    void OnEnable()
    {
        ShowChat();
        AttachEvent();
        isFreshWeapon = false;

        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            // Wires the shared top-left back button to ReturnBtnClick and sets its label from
            // message 449.
            FFrontEndHUD.Instance.leftTopPanel.SetData(this.ReturnBtnClick,
                FTableMgr.Instance.GetPopMsgStr(449));
        }

        // Clearing playerData first stops UpdateTeamItem from skipping a slot whose role id
        // matches a player left over from an earlier visit.
        for (int i = 0; i < BlueTeamItemList.Count; i++)
        {
            BlueTeamItemList[i].playerData = null;
        }

        for (int i = 0; i < RedTeamItemList.Count; i++)
        {
            RedTeamItemList[i].playerData = null;
        }
        
        UpdatePlayer();
        UpdateUIInfo();
        // The start button is shown only when the local player created the room.
        if (startButtonObject != null)
        {
            if (roomManager.IsMySelfRoomCreater())
            {
                startButtonObject.SetActive(true);
            }
            else
            {
                startButtonObject.SetActive(false);
            }
        }

        // The start effect and the robot popup are hidden on every open.
        startButtonEffectObject.SetActive(false);
        addRobotObject.SetActive(false);
        FGameRoot.GC();

        RefreshGameModeText();
    }

    /// <summary>
    /// Sends the quit request first and then tells the room manager to begin its leave wait.
    /// </summary>
    public void ReturnBtnClick()
    {
        FPVPManger.Instance.RoomMgr.roomNetMgr.SendQuitRoomReq();

        // 通知玩家等待时间
        roomManager.EnterLeaveTime();
    }

    void OnDisable()
    {
        DetachEvent();
    }

    /// <summary>
    /// Each handled key re-syncs from the room manager. Only the two enter-room keys return true;
    /// the other keys return false. The keys are distinct, so at most one branch runs per call.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        //玩家进入，退出房间
        if (key == FEventDefine.USER_ENTER_ROOM_EVENT_KEY_ID)
        {
            UpdatePlayer();
            UpdatebtnList();
            UpdateUIInfo();
            return true;
        }
        
        //初始角色信息
        if (key == FEventDefine.INIT_PLAYER_AFTER_USER_ENTER_ROOM_EVENT_KEY_ID)
        {
            UpdateUIInfo();
            UpdatePlayer();
            return true;
        }
        
        //其他玩家切枪消息，有玩家切枪
        if (key == FEventDefine.ROOM_REFRESH_PLAYER_INFO_EVENT_ROOM_CHGGUN)
        {
            // Assumes param1 is a boxed ulong role id; a gun change by the local player is ignored
            // here.
            ulong uRoleId = (ulong)param1;
            if (uRoleId != FGlobalPlayerData.Instance.PlayerGid)
            {
                UpdatePlayer();
            }
            return false;
        }

        //修改密码
        if (key == FEventDefine.ROOM_CHANGE_PASSWORD_EVENT_KEY_ID)
        {
            // The password popup closes only when this event arrives, not in
            // OnClickSurePassWordBtn.
            SetPassWord();
            passwordPopObject.SetActive(false);
            return false;
        }

        // 收到玩家ready状态更新
        if (key == FEventDefine.UIEvent_OnGetClientReadyRes)
        {
            // A ready update for a role with no slot still refreshes the buttons and the slots.
            if (param1 != null)
            {
                ulong roleId = (ulong)param1;
                FPVPUICreateRoomPlayerItem item = GetPlayerItemByRoleId(roleId);
                if(item != null )
                {
                    item.UpdateReadyState();
                }
                UpdatebtnList();
                UpdatePlayer();
            }
        }

        // 收到玩家切枪消息，用来刷新用枪信息
        if (key == FEventDefine.UIEvent_OnGetGunUseRes)
        {
            if (param1 != null)
            {
                ulong roleId = (ulong)param1;
                FPVPUICreateRoomPlayerItem item = GetPlayerItemByRoleId(roleId);
                if (item != null)
                {
                    item.UpadteWeapon();
                }
                UpdatePlayer();
            }
        }

        // 房主更换事件
        if (key == FEventDefine.ROOM_CHANGE_ROOM_MASTER_EVENT_KEY_ID)
        {
            ChangeRoomMaster();
            UpdatePlayer();
            UpdateSendLinkInfo();
        }

        // 观察者 900t 切 队员更新
        if (key == FEventDefine.ROOM_SWITCH_OB_ROOM_NOTICE_EVENT_KEY_ID)
        {
            // Forced so every slot is rebound even when its role id did not change.
            UpdatePlayer(true);
            UpdatebtnList();
            UpdateUIInfo();
        }

        if(key == FEventDefine.UIEvent_OnSearchRoomIdListRes)
        {
            UpdateSendLinkInfo();
        }
        
        return false;
    }

    /// <summary>
    /// Returns the same priority, -1, for every key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    /// <summary>
    /// Uses AttachListenerNow for each key; OnDisable removes the same keys through DetachEvent.
    /// </summary>
    public void AttachEvent()
    {
        for (int i = 0; i < attachkeylist.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, attachkeylist[i]);
        }
    }
    public void DetachEvent()
    {
        for (int i = 0; i < attachkeylist.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, attachkeylist[i]);
        }
    }

    /// <summary>
    /// The chat container's visibility follows chatSwitch; the text is bound only when the chat
    /// switch is on and the external chat dictionary has a PvpRoomPanel entry.
    /// </summary>
    private void ShowChat()
    {
        if (chatText != null && chatText.transform.parent != null)
        {
            chatText.transform.parent.gameObject.SetActive(FGameRoot.Instance.chatMgr.chatSwitch);

            if (FGameRoot.Instance.chatMgr.chatSwitch && FGameRoot.Instance.chatMgr.dicExternalChats != null
                && FGameRoot.Instance.chatMgr.dicExternalChats.ContainsKey(EChatChn.PvpRoomPanel))
            {
                chatText.BindDataSource(FGameRoot.Instance.chatMgr.dicExternalChats[EChatChn.PvpRoomPanel]);
            }
        }
    }

    /// <summary>
    /// Sets isFreshWeapon so the next Update re-enables the gun textures, then rebuilds blue as
    /// team 0 and red as team 1 and re-evaluates the warning button.
    /// </summary>
    public void UpdatePlayer(bool isForce = false)
    {
        isFreshWeapon = true;
        UpdateTeamItem(BlueTeamItemList, roomManager.bluePlayerList, 0, isForce);
        UpdateTeamItem(RedTeamItemList, roomManager.redPlayerList, 1, isForce);
        UpdateWarningbtn();
    }

    /// <summary>
    /// Pairs slot i with player i and skips a slot already bound to the same role id unless isForce
    /// is set. After the first loop, i equals the smaller of the slot and player counts. The next
    /// slot is shown empty only while it is below the room's player cap, and later slots are
    /// hidden. Example: with five slots, two players and a cap of 3, slots 0 and 1 are bound, slot
    /// 2 shows empty, and slots 3 and 4 are hidden. Players beyond the slot count get no slot.
    /// </summary>
    void UpdateTeamItem(List<FPVPUICreateRoomPlayerItem> teamItemList, List<CSRoomPlayerData> playerList, int teamId, bool isForce = false)
    {
        int i = 0;
        for (i = 0; i < teamItemList.Count && i < playerList.Count; i++)
        {
            // 强制刷新
            if (teamItemList[i].playerData != null && teamItemList[i].playerData.ullRoleID == playerList[i].ullRoleID && !isForce)
            {
                continue;
            }

            teamItemList[i].teamId = teamId;
            teamItemList[i].gameObject.SetActive(true);

            teamItemList[i].SetRoomPlayerData(playerList[i]);
        }

        // Falls back to a cap of 1 when there is no room info, so at most slot 0 can show as an
        // empty seat.
        int maxplayerCount = 1;
        if (roomManager.nowRoominfo != null)
        {
            maxplayerCount = FPVPUtil.GetMaxplayerNum((protocol.RoomType)roomManager.nowRoominfo.chRoomType);
        }
        else
        {
            FFileLogger.LogError("UpdateTeamItem failed, roomManager.nowRoominfo is null");
        }

        for (; i < teamItemList.Count; i++)
        {
            teamItemList[i].teamId = teamId;
            // Cleared so the next non-forced update cannot match a role id in a slot that now
            // holds no player.
            teamItemList[i].playerData = null;
            if (i == playerList.Count && i < maxplayerCount)
            {
                teamItemList[i].gameObject.SetActive(true);
                teamItemList[i].SetRoomPlayerData(null);
            }
            else
            {
                teamItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides every role button, shows invite, then re-enables one set. An observer loses invite.
    /// The creator gets start, password, prepare and, if allowed, armor. Otherwise, in manual room
    /// state 1, a player whose ready state is 1 sees only cancel, and others see ready, prepare and
    /// armor. In every other state a player sees join, prepare and armor.
    /// </summary>
    public void UpdatebtnList()
    {
        startButtonObject.SetActive(false);
        readyButtonObject.SetActive(false);
        readyCancleObject.SetActive(false);
        mimaCreaterObject.SetActive(false);
        joinButtonObject.SetActive(false);

        battlePrepareBtnObject.SetActive(false);
        ArmorBtn.SetActive(false);
        startButtonEffectObject.SetActive(false);
        inviteBtn.SetActive(true);

        if (roomManager.IsObserver())
        {
            inviteBtn.SetActive(false);
        }
        else if (roomManager.IsMySelfRoomCreater())
        {
            startButtonObject.SetActive(true);
            mimaCreaterObject.SetActive(true);
            battlePrepareBtnObject.SetActive(true);

            if (FGlobalMiscData.Instance.IsServerAllowArmor())
            {
                ArmorBtn.SetActive(true);
            }
        }
        else if (roomManager.nowRoominfo.chManualRoomState == 1)// 准ready状态
        {
            if (roomManager.GetPlayerReadyState() == 1)
            {
                readyCancleObject.SetActive(true);
            }
            else
            {
                readyButtonObject.SetActive(true);
                battlePrepareBtnObject.SetActive(true);

                if (FGlobalMiscData.Instance.IsServerAllowArmor())
                {
                    ArmorBtn.SetActive(true);
                }
            }
        }
        else
        {
            battlePrepareBtnObject.SetActive(true);
            joinButtonObject.SetActive(true);

            if (FGlobalMiscData.Instance.IsServerAllowArmor())
            {
                ArmorBtn.SetActive(true);
            }
        }

        if (FPVPManger.Instance.IsOpenObMode())
        {
        }
    }

    /// <summary>
    /// Buttons are refreshed before the room and map checks, so they update even when either lookup
    /// fails and the method returns early.
    /// </summary>
    public void UpdateUIInfo()
    {
        UpdatebtnList();
        RoomInfo nowRoomInfo = roomManager.nowRoominfo;
        if (nowRoomInfo == null)
        {
            FDebug.LogError("nowRoomInfo is null in FPvpUICreateRoomPanel UpdateUIInfo");
            return;
        }

        // The map record is looked up by the room's map id; without it the map picture, labels,
        // password and send-link info are left unchanged.
        tdrStruct.ResMultiPlayerMap temp = FTableMgr.Instance.multiplayerMapTable.FindRecord(nowRoomInfo.iMapId);
        if (temp == null)
        {
            FDebug.LogError("ResMultiPlayerMap is null in FpvpUICreateRoomPanel UpdateUIInfo");
            return;
        }

        if (mapTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref temp.szPrePicPrefabPath), mapTex);
        }

        if (battleLabel != null)
        {
            int maxplayerNum = FPVPUtil.GetMaxplayerNum((protocol.RoomType)nowRoomInfo.chRoomType);
            // Both sides use the same cap, so a cap of 5 reads 5V5.
            battleLabel.text = maxplayerNum + "V" + maxplayerNum;
        }

        mapNameLabel.text = FTableMgr.BytesToString(ref temp.szName);
        // Builds a bracketed label from message 449 followed by ID: and the room's search id.
        roomIdLabel.text = string.Format("[{0}ID:{1}]", FTableMgr.Instance.GetPopMsgStr(449), nowRoomInfo.iSearchRoomID);

        //比赛类型update

        standingBattleTypeSprite.gameObject.SetActive(false);
        freemoveBattleSprite.gameObject.SetActive(false);

        //比赛类型
        if (!FPVPManger.IsNowTypeFreeMove(nowRoomInfo.chRoomType))
        {
            standingBattleTypeSprite.gameObject.SetActive(true);
        }
        else
        {
            freemoveBattleSprite.gameObject.SetActive(true);
        }

        if (roomManager.IsObserver())
        {
            observeObject.SetActive(true);
            // Shows the observer count against a fixed 5, for example X3/5 with three observers.
            observeNumLabel.text = "X" + roomManager.observerList.Count.ToString() + "/5";

            // The head icon comes from the local player's equipped avatar and is drawn only when
            // both the avatar and the texture are present.
            SkinOne skinInfo = StorageModule.Instance.GetEquipAvatarInfo();
            if (skinInfo != null)
            {
                tdrStruct.ResAvatarType tdrSkinInfo = StorageModule.Instance.GetLocalAvatarInfo(skinInfo.iAvatarID);
                if (tdrSkinInfo != null && oberveHeadTex != null)
                {
                    FUICommon.LoadUITexture(FTableMgr.BytesToString(ref tdrSkinInfo.stAvatorDesc.szHeadIconPath), oberveHeadTex);
                }
            }
        }
        else
        {
            observeObject.SetActive(false);
        }

        SetPassWord();

        UpdateWarningbtn();

        UpdateSendLinkInfo();
    }

    /// <summary>
    /// comfirm开始游戏的消息返回
    /// </summary>
    /// <param name="confirm"></param>
    public void ClickComfirm(bool confirm)
    {
        // Callback from the OK/NO popup raised in ClickStartGame; the start request is sent only
        // on confirm.
        if (confirm)
        {
            roomManager.roomNetMgr.SendStartRoomGame();
        }
    }

    /// <summary>
    /// 收到房主START GAME 消息
    /// </summary>
    public void ClickStartGame()
    {
        //战斗已经开始 点击开始直接加入战斗
        if (FPVPRoomManager.ENABLE_ENTER_FIGHT_HALF_WAY)
        {
            if (roomManager.nowRoominfo != null)
            {
                // With mid-fight joining enabled, manual room state 2 turns the start click into a
                // mid-fight join request.
                if (roomManager.nowRoominfo.chManualRoomState == 2) // 运行状态
                {
                    OnClickEnterFightHalfWay();
                    return;
                }
            }
        }
        


        // Turning the effect off before turning it on restarts it even when it is already showing.
        startButtonEffectObject.SetActive(false);
        startButtonEffectObject.SetActive(true);

        // Unequal team sizes, such as 3 against 2, raise a confirmation popup with message 824 and
        // ClickComfirm as its callback; equal sizes start at once.
        if (roomManager.bluePlayerList.Count != roomManager.redPlayerList.Count)
        {
            string popMsgStr = FTableMgr.Instance.GetPopMsgStr(824);
            FPopMsgMgr.Instance.Show(popMsgStr, POPMSG_TYPE.OK_NO, null, ClickComfirm);
        }
        else
        {
            roomManager.roomNetMgr.SendStartRoomGame();
        }

    }

    /// <summary>
    /// 点击准备按钮
    /// </summary>
    public void OnClickReady()
    {
        //战斗已经开始 点击准备直接加入战斗
        if (FPVPRoomManager.ENABLE_ENTER_FIGHT_HALF_WAY)
        {
            if (roomManager.nowRoominfo != null)
            {
                if (roomManager.nowRoominfo.chManualRoomState == 2) // 运行状态
                {
                    OnClickEnterFightHalfWay();
                    return;
                }
            }
        }


        // Sends ready value 1; OnClickCancleReady sends 0, the two states UpdatebtnList reads
        // through GetPlayerReadyState.
        roomManager.roomNetMgr.SendGetReadyReq(1);
    }

    /// <summary>
    /// 点击加入游戏
    /// </summary>
    public void OnClickEnterFightHalfWay()
    {
        roomManager.roomNetMgr.SendEnterFightHalfWayReq();
    }

    /// <summary>
    /// 点击取消准备按钮
    /// </summary>
    public void OnClickCancleReady()
    {
        roomManager.roomNetMgr.SendGetReadyReq(0);
    }
    
    public void OnClickEidtPassword()
    {
    }

    /// <summary>
    /// 点击切换地图按钮
    /// </summary>
    public void OnClickChangeMap()
    {
        // Only the room creator can open the map picker.
        if (!roomManager.IsMySelfRoomCreater())
        {
            return;
        }

        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PvpUIRoomChangeMapPopPanel != null)
        {
            FFrontEndHUD.Instance.PvpUIRoomChangeMapPopPanel.gameObject.SetActive(true);
        }
    }

    public void OnClickInviteFriend()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPInviteFriendPanel != null)
        {
            FFrontEndHUD.Instance.PVPInviteFriendPanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 战前准备
    /// </summary>
    public void OnClickBattlePrepare()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));
    }

    public void OnClickChat()
    {
        FFrontEndHUD.Instance.ChatPanel.Show(EChatChn.PvpRoom, EChatChn.PvpRoom);
    }

    /// <summary>
    /// Opens the popup prefilled with the room's current password from the room manager.
    /// </summary>
    public void OnClickPassWordBtn()
    {
        if (passwordPopObject != null)
        {
            passwordPopObject.SetActive(true);
        }

        passwordInput.value = roomManager.GetRoomPassWord();
    }

    public void OnClickSurePassWordBtn()
    {
        // Sends an empty string when there is no input field; the popup stays open until the
        // change-password event.
        string tempPW = string.Empty;

        if (passwordInput != null)
        {
            tempPW = passwordInput.value;
        }

        roomManager.roomNetMgr.SendChangePassword(tempPW);
    }

    public void OnClickClosePassWordBtn()
    {
        if (passwordPopObject != null)
        {
            passwordPopObject.SetActive(false);
        }
    }

    #region 战装系统
    // 打开战装系统界面
    public void OnClickToArmorBtn()
    {
        // Rechecks the server armor flag, so the click does nothing when armor is not allowed.
        if (FGlobalMiscData.Instance.IsServerAllowArmor())
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEArmorSystemState));
        }
    }
    #endregion

    /// <summary>
    /// Sends the same mid-fight join request as OnClickEnterFightHalfWay.
    /// </summary>
    public void JoinRuningGame()
    {
        roomManager.roomNetMgr.SendEnterFightHalfWayReq();
    }

    /// <summary>
    /// For every slot, passes the warning entry stored for its role id, or -1 for empty slots and
    /// players without a warning.
    /// </summary>
    public void UpdateKickLeaveTime()
    {
        for (int i = 0; i < BlueTeamItemList.Count; i++)
        {
            if (BlueTeamItemList[i].playerData != null && roomManager.roomWarningMemberList.ContainsKey(BlueTeamItemList[i].playerData.ullRoleID))
            {
                BlueTeamItemList[i].ShowKickLeaveTime(roomManager.roomWarningMemberList[BlueTeamItemList[i].playerData.ullRoleID]);
            }
            else
            {
                BlueTeamItemList[i].ShowKickLeaveTime(-1);
            }
        }

        for (int i = 0; i < RedTeamItemList.Count; i++)
        {
            if (RedTeamItemList[i].playerData != null && roomManager.roomWarningMemberList.ContainsKey(RedTeamItemList[i].playerData.ullRoleID))
            {
                RedTeamItemList[i].ShowKickLeaveTime(roomManager.roomWarningMemberList[RedTeamItemList[i].playerData.ullRoleID]);
            }
            else
            {
                RedTeamItemList[i].ShowKickLeaveTime(-1);
            }
        }

    }

    /// <summary>
    /// Shows the placeholder unless the join condition holds a password whose first byte is
    /// nonzero. Each character is then prefixed with a space, so 1234 shows as " 1 2 3 4".
    /// </summary>
    public void SetPassWord()
    {
        if (passwordLabel != null)
        {
            passwordLabel.text = " - - - -";

            // 无密码
            if (roomManager.nowRoominfo.stJoinCond == null ||
                roomManager.nowRoominfo.stJoinCond.szPasswd == null ||
                roomManager.nowRoominfo.stJoinCond.szPasswd.Length <= 0 ||
                roomManager.nowRoominfo.stJoinCond.szPasswd[0] == 0)
            {
                return;
            }

            byte[] pwdArray = roomManager.nowRoominfo.stJoinCond.szPasswd;

            string pwdStr = FTableMgr.BytesToString(ref pwdArray);
            string showPwdStr = string.Empty;

            if (pwdStr != null)
            {
                for (int i = 0; i < pwdStr.Length; i++)
                {
                    showPwdStr += " " + pwdStr[i];
                }
            }

            passwordLabel.text = showPwdStr;
        }
    }

    /// <summary>
    /// Stores the team the next robot goes to, then shows the left panel for team 0 and the right
    /// panel for any other id.
    /// </summary>
    public void ShowAddRobot(int teamId)
    {
        nowAddrobotTeamId = teamId;
        addRobotObject.SetActive(true);
        leftRobotObject.SetActive(false);
        rightRobotObject.SetActive(false);

        if (teamId == 0)
        {
            leftRobotObject.SetActive(true);
        }
        else
        {
            rightRobotObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only the easy choice fires the background-click event synchronously before sending; all
    /// three choices send the stored team id and close the popup.
    /// </summary>
    public void AddEasyRobot()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.UIEvent_OnUIClickShowBg, null, null);
        FPVPManger.Instance.RoomMgr.roomNetMgr.SendAddAI(nowAddrobotTeamId, AIDifficultLevel.LEVEL_NOVICE);
        addRobotObject.SetActive(false);
    }

    public void AddNormalRobot()
    {
        FPVPManger.Instance.RoomMgr.roomNetMgr.SendAddAI(nowAddrobotTeamId, AIDifficultLevel.LEVEL_NORMAL);
        addRobotObject.SetActive(false);
    }

    public void AddHardRobot()
    {
        FPVPManger.Instance.RoomMgr.roomNetMgr.SendAddAI(nowAddrobotTeamId, AIDifficultLevel.LEVEL_MASTER);
        addRobotObject.SetActive(false);
    }

    /// <summary>
    /// Sends the ready warning only when the local player created the room.
    /// </summary>
    public void MasterWarning()
    {
        if (roomManager.IsMySelfRoomCreater())
        {
            roomManager.roomNetMgr.SendRoomMasterReadyWarningReq();
        }
    }

    /// <summary>
    /// Shown only to the creator of a full room with at least two unready players and no member
    /// already under warning. For example, a full room with one unready player keeps it hidden.
    /// </summary>
    public void UpdateWarningbtn()
    {
        if (roomManager.IsMySelfRoomCreater() && roomManager.IsRoomMemberFull()
             && roomManager.GetUnreadyNum() >= 2 && roomManager.roomWarningMemberList.Count <= 0)
        {
            masterWarningBtn.SetActive(true);
        }
        else
        {
            masterWarningBtn.SetActive(false);
        }
    }

    /// <summary>
    /// The clicked object argument is ignored; Awake binds this to aiBgObject so a background click
    /// closes the robot popup.
    /// </summary>
    public void HideAiObject(GameObject object1)
    {
        if (addRobotObject != null)
        {
            addRobotObject.SetActive(false);
        }
    }

    // fresh
    public FPVPUICreateRoomPlayerItem GetPlayerItemByRoleId(ulong roleId)
    {
        // Searches blue before red and returns the first slot bound to the role id, or null when
        // no occupied slot matches.
        for (int i = 0; i < BlueTeamItemList.Count; i++)
        {
            if (BlueTeamItemList[i].playerData != null && BlueTeamItemList[i].playerData.ullRoleID == roleId)
            {
                return BlueTeamItemList[i];
            }
        }

        for (int i = 0; i < RedTeamItemList.Count; i++)
        {
            if (RedTeamItemList[i].playerData != null && RedTeamItemList[i].playerData.ullRoleID == roleId)
            {
                return RedTeamItemList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Refreshes the new master's slot. If the local player is now the creator, the kick button is
    /// shown on every other occupied slot; OnFireEvent then rebuilds the slots.
    /// </summary>
    public void ChangeRoomMaster()
    {
        ulong roleId = roomManager.nowRoominfo.ullRoomMaster;
        FPVPUICreateRoomPlayerItem item = GetPlayerItemByRoleId(roleId);
        if (item != null)
        {
            item.UpdateInfoByRoomPlayerData();
        }

        if (roomManager.IsMySelfRoomCreater())
        {
            for (int i = 0; i < BlueTeamItemList.Count; i++)
            {
                if (BlueTeamItemList[i].playerData != null && BlueTeamItemList[i].playerData.ullRoleID != roleId)
                {
                    BlueTeamItemList[i].KickOffBtn.gameObject.SetActive(true);
                }
            }

            for (int i = 0; i < RedTeamItemList.Count; i++)
            {
                if (RedTeamItemList[i].playerData != null && RedTeamItemList[i].playerData.ullRoleID != roleId)
                {
                    RedTeamItemList[i].KickOffBtn.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Requests team value 2, beyond the 0 and 1 that UpdateTeamItem assigns to the two teams.
    /// </summary>
    public void ChangeToObserver()
    {
        FPVPManger.Instance.RoomMgr.roomNetMgr.SendChangeTeam(2);
    }

    /// <summary>
    /// Visible only to the room master. The cooldown is 30 seconds minus the time since the last
    /// link, and a clock earlier than the last send counts as 0 elapsed. For example, now 1000 and
    /// last 990 give 10 elapsed and a 20-second countdown, while 45 elapsed gives -15 and hides it.
    /// </summary>
    private void UpdateSendLinkInfo()
    {
        if (FPVPManger.Instance.RoomMgr.nowRoominfo == null ||
           FPVPManger.Instance.RoomMgr.nowRoominfo.ullRoomMaster != FGlobalPlayerData.Instance.PlayerGid)
        {
            sendLinkCD.transform.parent.gameObject.SetActive(false);
            return;
        }

        sendLinkCD.transform.parent.gameObject.SetActive(true);
        uint t = FGlobalPlayerData.Instance.NowServerTime;
        if (t >= FGameRoot.Instance.chatMgr.lastSendLinkTime)
        {
            t -= FGameRoot.Instance.chatMgr.lastSendLinkTime;
        }
        else
        {
            t = 0;
        }

        int leftCD = 30 - (int)t;
        if (leftCD > 0)
        {
            sendLinkCD.gameObject.SetActive(true);
            // OnTimeLeaveFunc hides the countdown when it reaches zero.
            sendLinkCD.SetTime(null, leftCD, OnTimeLeaveFunc, FCountTime.ETimeFormat.MM);
        }
        else
        {
            sendLinkCD.gameObject.SetActive(false);
        }
    }
    private void OnTimeLeaveFunc()
    {
        sendLinkCD.gameObject.SetActive(false);
    }

    /// <summary>
    /// The NEW tag is cleared once and the cleared flag is stored globally, so Awake keeps it
    /// hidden later. It then opens chat and prepares a link from the room type and map id.
    /// </summary>
    public void OnBtnSendLinkClick()
    {
        if (sendLinkNewTips.activeSelf)
        {
            sendLinkNewTips.SetActive(false);
            FGlobalMiscData.Instance.RoomLinkPvpNew = false;
        }

        FFrontEndHUD.Instance.ChatPanel.Show(EChatChn.World, EChatChn.PvpRoom);
        FFrontEndHUD.Instance.ChatPanel.PrepareRoomLink(roomManager.nowRoominfo.chRoomType, roomManager.nowRoominfo.iMapId);
    }

    #region  玩法模式切换

    // 大头进入PK
    public void OnClickBigHead()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.BIG_HEAD);
    }

    // 获资源模式 
    public void OnClickGetResMode()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.GET_RESOURCE);
    }

    // 中立生物——15s积分
    public void OnClickNeutralUnit_Score()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.NEUTRALUNIT_GET_SCORE);
    }

    // 中立生物——火箭刷新
    public void OnClickNeutralUnit_Rocket()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.NEUTRALUNIT_ROCKET);
    }

    // 中立生物——伤害激活点
    public void OnClickNeutralUnit_DamageArea()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.NEUTRALUNIT_DAMAGE_AREA);
    }

    //与蓝波对战模式
    public void OnClickPKWithLans()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.PVP_MODE_WITH_LANS);
    }

    //选择蓝波对战模式    三个种类选择
    public void OnClickSelectLansPK()
    {
        SwitchPVPFestivalMode(PVPMatchSubType.PVP_SELECT_LANS_MODE);
    }

    /// <summary>
    /// Stores the subtype in the PVP manager, sends a GM command string ending in the subtype's
    /// number, mirrors the subtype into the room info as an sbyte when present and redraws the mode
    /// label.
    /// </summary>
    private void SwitchPVPFestivalMode(PVPMatchSubType subType)
    {
        FPVPManger.Instance.matchSubType = subType;
        FGMManager.Instance.SendGMCmd("##pvesetgamemode " + (int)subType);
        if (FPVPManger.Instance.RoomMgr.nowRoominfo != null)
        {
            FPVPManger.Instance.RoomMgr.nowRoominfo.chMatchSubType = (sbyte)subType;
        }
        RefreshGameModeText();
    }

    // 刷新玩法文本
    private void RefreshGameModeText()
    {
        // Message 161 is the default, so subtypes without a case below, such as
        // PVP_MODE_WITH_LANS, keep that text.
        string keyStr = FTableMgr.Instance.GetPopMsgStr(161);
        switch (FPVPManger.Instance.matchSubType)
        {
            case PVPMatchSubType.NORMAL: keyStr = FTableMgr.Instance.GetPopMsgStr(1001000); break;
            case PVPMatchSubType.FESTIVAL: keyStr = FTableMgr.Instance.GetPopMsgStr(1001001); break;
            case PVPMatchSubType.BIG_HEAD: keyStr = FTableMgr.Instance.GetPopMsgStr(1001002); break;
            case PVPMatchSubType.GET_RESOURCE: keyStr = FTableMgr.Instance.GetPopMsgStr(1001003); break;
            case PVPMatchSubType.PVP_SELECT_LANS_MODE: keyStr = FTableMgr.Instance.GetPopMsgStr(1001004); break;
            case PVPMatchSubType.NEUTRALUNIT_GET_SCORE: keyStr = FTableMgr.Instance.GetPopMsgStr(1001005); break;
            case PVPMatchSubType.NEUTRALUNIT_ROCKET: keyStr = FTableMgr.Instance.GetPopMsgStr(1001006); break;
            case PVPMatchSubType.NEUTRALUNIT_DAMAGE_AREA: keyStr = FTableMgr.Instance.GetPopMsgStr(1001007); break;
        }
        if(gameModeText != null)
        {
            gameModeText.text = keyStr;
        }
    }
    #endregion
}
