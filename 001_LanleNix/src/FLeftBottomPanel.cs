/*
 * Runs the lobby's bottom-left menu bar, a row of buttons that each open a front-end screen and
 * carry lock, effect and red-dot hints. Awake registers the panel with FFrontEndHUD, subscribes to
 * dispatcher events, wires press and click handlers and creates a TweenPosition. Start fixes the
 * bar's anchors and then deactivates the object, so SetActiveState(true) is the path that shows
 * the bar and recomputes every hint. A click waits UI_Trans_Delay_Time through Invoke, then
 * switches state, usually through the stage curtain fade, and slides this panel and the main page
 * panel down. Between showings, OnFireEvent refreshes single hints as their data changes.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

/// <summary>
/// Receives dispatcher events through OnFireEvent and GetListenerPriority; registration happens in
/// Awake and is removed only in OnDestroy.
/// </summary>
public class FLeftBottomPanel : MonoBehaviour,IEventListener
{
    /// <summary>
    /// Seconds each click handler waits before its transition method runs through Invoke, so the
    /// effect restarted by the matching press handler has 0.1 s on screen before the state change.
    /// </summary>
    public const float UI_Trans_Delay_Time = 0.1f;

    /// <summary>
    /// Start refreshes this widget's anchors once and then clears every anchor target, so the bar
    /// keeps the rect computed at that moment.
    /// </summary>
    [Tooltip("菜单条父节点")]
    public UIWidget BottomBar;

    [Tooltip("主角按钮")]
    public GameObject ButtonMainRole;
    /// <summary>
    /// The *Effect objects are restarted by their press handler and switched off after the click's
    /// transition; HideButtonEffect turns all eight off in Awake and OnEnable.
    /// </summary>
    public GameObject MainRoleEffect;

    [Tooltip("战队按钮")]
    public GameObject ButtonGuild;

    [Tooltip("佣兵按钮")]
    public GameObject ButtonTeam;
    public GameObject TeamEffect;

    [Tooltip("载具按钮")]
    public GameObject ButtonVehicles;
    public GameObject VehiclesEffect;

    [Tooltip("仓库按钮")]
    public GameObject ButtonStorage;
    public GameObject StorageEffect;

    [Tooltip("任务按钮")]
    public GameObject ButtonTask;
    public GameObject TasksEffect;

    [Tooltip("好友按钮")]
    public GameObject ButtonFriend;
    public GameObject FriendEffect;

    [Tooltip("战队按钮")]
    public GameObject ButtonZhanDui;
    public GameObject ZhanDuiEffect;

    [Tooltip("商城按钮")]
    public GameObject ButtonShop;
    public GameObject ShopEffect;

    /// <summary>
    /// newPointMask, hotPointMask and freeLottery are driven together by SetNewPointMask, which
    /// shows at most one of them.
    /// </summary>
    [Tooltip("商城的入口new提示")]
    public GameObject newPointMask;

    [Tooltip("商城的入口hot提示")]
    public GameObject hotPointMask;

    [Tooltip("免费抽卡")]
    public GameObject freeLottery;

    /// <summary>
    /// Shown by LockShopBtn and hidden by UnLockShopBtn; SetActiveState picks between the two from
    /// the shop access state.
    /// </summary>
    [Tooltip("商城锁定图标")]
    public UISprite SpriteShopLock;

    [Tooltip("商城按钮特效")]
    public GameObject EffectShopBtn;

    /// <summary>
    /// Tinted 0.4 grey when the shop is locked and plain white when unlocked.
    /// </summary>
    [Tooltip("商城按钮底图")]
    public UISprite SpriteShopBtn;

    /// <summary>
    /// Set to white in both LockShopBtn and UnLockShopBtn, so only the button base changes tint.
    /// </summary>
    public UISprite SpriteShopTitle;

    /// <summary>
    /// Toggled through RefreshGuildLockByLv; for guest logins it is hidden and the guild button
    /// tint is left untouched.
    /// </summary>
    [Tooltip("战队锁定图标")]
    public UISprite SpriteGuildLock;
    
    [Tooltip("战队按钮底图")]
    public UISprite SpriteGuildBtn;

    /// <summary>
    /// Recomputed only inside SetActiveState(true); no dispatcher event refreshes it.
    /// </summary>
    [Tooltip("主角升级提示")]
    public UISprite MainRoleHotPoint;

    /// <summary>
    /// SetTaskPointTips never leaves both task hints visible at once.
    /// </summary>
    [Tooltip("任务提示(感叹号)")]
    public UISprite TaskHotPointMark;
    [Tooltip("任务提示(圆点)")]
    public UISprite TaskHotPointDot;
    [Tooltip("仓库提示(圆点)")]
    public UISprite StoragePointDot;
    [Tooltip("战队提示(圆点)")]
    public UISprite ZhanDuiPointDot;
    [Tooltip("好友提示(圆点)")]
    public UISprite FriendPointDot;

    /// <summary>
    /// Shared by ActionFadeIn and ActionFadeOut; each restarts it from the current local position,
    /// so a fade started mid-slide continues from where the panel is.
    /// </summary>
    TweenPosition tween;

    void Awake()
    {
        // Events are attached before the panel is hidden in Start and stay attached until
        // OnDestroy, so the hint icons are refreshed even while the bar is not shown.
        AttachEvent();

        // Other code, including OnTask and OnFriend in this class, reaches the panel through this
        // HUD reference; OnDestroy clears it again.
        FFrontEndHUD.Instance.leftBottomPanel = this;

        if(ButtonMainRole)
        {
            // UIEventListener.Get adds or fetches NGUI's listener on the button, and assigning
            // with = replaces any handler that was set there before.
            UIEventListener.Get(ButtonMainRole).onPress = OnMainPress;
            UIEventListener.Get(ButtonMainRole).onClick = OnMainClick;
        }
        if (ButtonTeam)
        {
            UIEventListener.Get(ButtonTeam).onPress = OnLansPress;
            UIEventListener.Get(ButtonTeam).onClick = OnLansClick;
        }
        if (ButtonVehicles)
        {
            UIEventListener.Get(ButtonVehicles).onPress = OnVehiclesPress;
            UIEventListener.Get(ButtonVehicles).onClick = OnVehiclesClick;
        }
        if (ButtonStorage)
        {
            UIEventListener.Get(ButtonStorage).onPress = OnStoragePress;
            UIEventListener.Get(ButtonStorage).onClick = OnStorageClick;
        }
        if (ButtonTask)
        {
            UIEventListener.Get(ButtonTask).onPress = OnTaskPress;
            UIEventListener.Get(ButtonTask).onClick = OnTaskClick;
        }
        if (ButtonShop)
        {
            UIEventListener.Get(ButtonShop).onPress = OnShopPress;
            UIEventListener.Get(ButtonShop).onClick = OnShopClick;
        }
        if (ButtonZhanDui)
        {
            UIEventListener.Get(ButtonZhanDui).onPress = OnZhanDuiPress;
            UIEventListener.Get(ButtonZhanDui).onClick = OnZhanDuiClick;
        }
        if (ButtonFriend)
        {
            UIEventListener.Get(ButtonFriend).onPress = OnFriendPress;
            UIEventListener.Get(ButtonFriend).onClick = OnFriendClick;
        }
        //关闭红点
        if (MainRoleHotPoint)
        {
            // The main-role, team and friend dots start hidden; SetActiveState(true) and the
            // events decide later whether each one shows.
            MainRoleHotPoint.gameObject.SetActive(false);
        }
        if(ZhanDuiPointDot)
        {
            ZhanDuiPointDot.gameObject.SetActive(false);
        }
        if (FriendPointDot)
        {
            FriendPointDot.gameObject.SetActive(false);
        }

        if (tween == null)
        {
            // The tween lives on this panel's own GameObject, so it moves the whole bar including
            // BottomBar's children.
            tween = gameObject.AddComponent<TweenPosition>();
        }
        // A 0.3 s slide that ignores Time.timeScale, so it still plays at normal speed when game
        // time is slowed or paused.
        tween.duration = 0.3f;
        tween.ignoreTimeScale = true;
        // Kept disabled until a fade sets from and to and re-enables it.
        tween.enabled = false;

        HideButtonEffect();
    }

    /// <summary>
    /// Switches off every press effect that is assigned; fields left empty in the inspector are
    /// skipped.
    /// </summary>
    private void HideButtonEffect()
    {
        if (MainRoleEffect)
        {
            MainRoleEffect.SetActive(false);
        }
        if (TeamEffect)
        {
            TeamEffect.SetActive(false);
        }
        if (VehiclesEffect)
        {
            VehiclesEffect.SetActive(false);
        }
        if (StorageEffect)
        {
            StorageEffect.SetActive(false);
        }
        if (TasksEffect)
        {
            TasksEffect.SetActive(false);
        }
        if (FriendEffect)
        {
            FriendEffect.SetActive(false);
        }
        if (ZhanDuiEffect)
        {
            ZhanDuiEffect.SetActive(false);
        }
        if (ShopEffect)
        {
            ShopEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Runs on each activation, for example when SetActiveState(true) shows the bar, clearing any
    /// effect still active from before the panel was hidden.
    /// </summary>
    void OnEnable()
    {
        HideButtonEffect();
    }

    void Start()
    {
        // Resolves the anchored layout once while the targets are still bound; the unbinding below
        // then freezes that result.
        ForceUpdateAnchor(BottomBar);
        if (BottomBar)
        {
            //首先为了防止其他模块修改了Anchor的Target所以手动解绑一下
            if (BottomBar.leftAnchor != null && BottomBar.leftAnchor.target)
            {
                BottomBar.leftAnchor.target = null;
            }
            if (BottomBar.rightAnchor != null && BottomBar.rightAnchor.target)
            {
                BottomBar.rightAnchor.target = null;
            }
            if (BottomBar.topAnchor != null && BottomBar.topAnchor.target)
            {
                BottomBar.topAnchor.target = null;
            }
            if (BottomBar.bottomAnchor != null && BottomBar.bottomAnchor.target)
            {
                BottomBar.bottomAnchor.target = null;
            }
        }
        // After the first Start the bar stays inactive until SetActiveState(true) is called.
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        DetachEvent();
        // FFrontEndHUD.Instance may already be null during teardown, so the back-reference is
        // cleared only when the HUD still exists.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.leftBottomPanel = null;
        }
    }

    /// <summary>
    /// Subscribes to ten event keys; each one needs a matching DetachListenerNow in DetachEvent, or
    /// the dispatcher keeps a reference to a destroyed panel.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Lottery_Free);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Task_Complete);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Prop_Refresh);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Storage_Fragile_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameInfoDataEventDefs.PLAYER_LEVEL_CHANED);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GuildEventDefs.Event_Guild_GetCfg_Done);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GuildEventDefs.Event_Guild_GetID_Done);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_GET_GLOBAL_SWITCH_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_LBS_ShAKE_TIMES);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GuildEventDefs.Event_Guild_RefreshDetailInfo);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Lottery_Free);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Task_Complete);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Prop_Refresh);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Fragile_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameInfoDataEventDefs.PLAYER_LEVEL_CHANED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GuildEventDefs.Event_Guild_GetCfg_Done);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GuildEventDefs.Event_Guild_GetID_Done);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_GET_GLOBAL_SWITCH_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_LBS_ShAKE_TIMES);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GuildEventDefs.Event_Guild_RefreshDetailInfo);
    }

    /// <summary>
    /// Maps each event key to the refresh of one hint and returns false for every key, including
    /// keys it does not handle.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case LobbyUIEventDefs.Lobby_Prop_Refresh:
            case LobbyUIEventDefs.Lobby_Lottery_Free:
                SetNewPointMask();
                break;
            case LobbyUIEventDefs.Lobby_Task_Complete:
                SetTaskPointTips();
                break;
            case LobbyUIEventDefs.Lobby_Storage_Fragile_Change:
                SetStoragePointTips();     
                break;
            case GameInfoDataEventDefs.PLAYER_LEVEL_CHANED:
                // The event's first parameter is unboxed straight to int, so it must be a boxed
                // int or the cast throws InvalidCastException.
                int curLevel = (int)param1;
                RefreshGuildLockByLv(curLevel);
                break;
            case GuildEventDefs.Event_Guild_GetCfg_Done:
            case GuildEventDefs.Event_Guild_GetID_Done:
                // Guild config and ID results re-run the lock check with the role's current level
                // read from FRoleManager instead of from the event parameters.
                int lv = FRoleManager.Instance.curLvInfo.lv;
                RefreshGuildLockByLv(lv);
                break;
            case GuildEventDefs.Event_Guild_RefreshDetailInfo:
                RefreshGuildPoint();
                break;
            case GameLogicEventDefs.EVENT_GET_GLOBAL_SWITCH_SUCCESS:
                RefreshFriendRedPoint();
                break;
            case GameLogicEventDefs.EVENT_LBS_ShAKE_TIMES:
                RefreshFriendRedPoint();
                break;
            default:
                break;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        // Returns the same priority 0 for every event key.
        return 0;
    }

    /// <summary>
    /// Hides all three shop markers first, so a disabled shop leaves every marker hidden. Then it
    /// shows only the first one whose condition holds and returns. The order is: freeLottery for a
    /// free lottery draw or an open activity bag, then newPointMask, then hotPointMask. For
    /// example, when both new and hot are reported for StorePVE and no free draw exists, only
    /// newPointMask appears.
    /// </summary>
    private void SetNewPointMask()
    {
        if (freeLottery)
        {
            freeLottery.SetActive(false);
        }
        if (newPointMask)
        {
            newPointMask.SetActive(false);
        }
        if (hotPointMask)
        {
            hotPointMask.SetActive(false);
        }

        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            return;
        }

        // Both lottery checks also need freeLottery to be assigned; without it they are skipped,
        // and the new and hot checks can still show a marker.
        if (freeLottery && FGameRoot.Instance.lotteryMgr.CheckLotteryFree())
        {
            freeLottery.SetActive(true);
            return;
        }
        else if (freeLottery && FBusinessMgr.Instance.CheckActBagOpen())
        {
            freeLottery.SetActive(true);
            return;
        }

        if (newPointMask && FGameRoot.Instance.storeTipsMgr.CheckIsNew(EStoreTipsType.StorePVE, -1))
        {
            newPointMask.SetActive(true);
            return;
        }
        if (hotPointMask && FGameRoot.Instance.storeTipsMgr.CheckIsHot(EStoreTipsType.StorePVE, -1))
        {
            hotPointMask.SetActive(true);
            return;
        }
        
    }


    /// <summary>
    /// Reacts only to press-down; switching the effect off and on re-activates its object, which
    /// restarts whatever plays on enable.
    /// </summary>
    public void OnMainPress(GameObject btn, bool isPress)
    {
        if (isPress && MainRoleEffect)
        {
            MainRoleEffect.SetActive(false);
            MainRoleEffect.SetActive(true);
        }
    }

    public void OnMainClick(GameObject btn)
    {
        // Invoke finds the method by the string name, so renaming OnMain is not caught at compile
        // time and the click then does nothing.
        Invoke("OnMain", FLeftBottomPanel.UI_Trans_Delay_Time);
    }

    /// <summary>
    /// Opens the team state with ResetIndex 0, where OnTeam uses 1 and OnTeamVehicles uses 4. With
    /// a stage curtain it fades to the state and slides both panels out. Without one it replaces
    /// the state at once, and neither panel is slid.
    /// </summary>
    public void OnMain()
    {
        FFrontEndHUD.Instance.teamPanel.ResetIndex = 0;
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETeamState), null, null);
            PanelFadeOutScene();
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFETeamState), null, null);
        }
        if (MainRoleEffect)
        {
            MainRoleEffect.SetActive(false);
        }

        // Sends the same tutorial enter-team event as OnTeam.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_CLICK_ENTERTEAM, null, null);
    }

    /// <summary>
    /// Opens the guild through FGuildManager when its instance exists; otherwise it shows pop
    /// message 462 as a 2 s tip.
    /// </summary>
    public void OnOpenGuild(GameObject btn)
    {
        if (FGuildManager.Instance)
        {
            FGuildManager.Instance.OpenGuild();
        }
        else
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(462), 2f);
        }
    }


    /// <summary>
    /// Restarts TeamEffect on press-down in the same way as OnMainPress.
    /// </summary>
    public void OnLansPress(GameObject btn, bool isPress)
    {
        if (isPress && TeamEffect)
        {
            TeamEffect.SetActive(false);
            TeamEffect.SetActive(true);
        }
    }

    public void OnLansClick(GameObject btn)
    {
        Invoke("OnTeam", FLeftBottomPanel.UI_Trans_Delay_Time);
    }

    public void OnTeam()
    {
        // ResetIndex 1 selects a different starting index on the team panel than OnMain's 0; the
        // transition steps that follow are the same.
        FFrontEndHUD.Instance.teamPanel.ResetIndex = 1;
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETeamState), null, null);
            PanelFadeOutScene();
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFETeamState), null, null);
        }
        if (TeamEffect)
        {
            TeamEffect.SetActive(false);
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_CLICK_ENTERTEAM, null, null);
    }


    public void OnVehiclesPress(GameObject btn, bool isPress)
    {
        if (isPress && VehiclesEffect)
        {
            VehiclesEffect.SetActive(false);
            VehiclesEffect.SetActive(true);
        }
    }

    public void OnVehiclesClick(GameObject btn)
    {
        Invoke("OnTeamVehicles", FLeftBottomPanel.UI_Trans_Delay_Time);
    }

    /// <summary>
    /// Checks teamPanel for null before setting ResetIndex 4, then transitions like OnMain, but
    /// fires no tutorial event.
    /// </summary>
    void OnTeamVehicles()
    {
        if (FFrontEndHUD.Instance.teamPanel != null)
            FFrontEndHUD.Instance.teamPanel.ResetIndex = 4;

        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETeamState), null, null);
            PanelFadeOutScene();
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFETeamState), null, null);
        }
        if (VehiclesEffect)
        {
            VehiclesEffect.SetActive(false);
        }
    }

    public void OnStoragePress(GameObject btn, bool isPress)
    {
        if (isPress && StorageEffect)
        {
            StorageEffect.SetActive(false);
            StorageEffect.SetActive(true);
        }
    }

    public void OnStorageClick(GameObject btn)
    {
        Invoke("OnStorage", FLeftBottomPanel.UI_Trans_Delay_Time);
    }

    void OnStorage()
    {
        // A disabled storage system shows tip 400026 and returns before the transition and before
        // StorageEffect is turned off.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_StorageSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400026), 2f);
            return;
        }

        // Passed as the state parameter to FFEStorageState, carrying STATE_NORMAL, 0 and
        // SelectModeMajor.
        StorageStatePare pare = new StorageStatePare();
        pare.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);
        if (FFrontEndHUD.Instance.uiStageCurtain != null)
        {
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEStorageState), pare, null);
            PanelFadeOutScene();
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), pare, null);
        }
        if (StorageEffect)
        {
            StorageEffect.SetActive(false);
        }
    }

    public void OnTaskPress(GameObject btn, bool isPress)
    {
        if (isPress && TasksEffect)
        {
            TasksEffect.SetActive(false);
            TasksEffect.SetActive(true);
        }
    }

    public void OnTaskClick(GameObject btn)
    {
        Invoke("OnTask", FLeftBottomPanel.UI_Trans_Delay_Time);
    }

    /// <summary>
    /// A disabled task system shows tip 400022 and returns. Otherwise the tutorial click is fired
    /// before the fade to the task state. The panel slides itself out through the HUD reference set
    /// in Awake, which gives the same result as PanelFadeOutScene.
    /// </summary>
    void OnTask()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_TaskSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400022), 2f);
            return;
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UILOBBY_CLICK, TutorialClick.BUTTON_MAIN_TASK, null);

        FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETaskSysState), null, null);
        
        if (FFrontEndHUD.Instance.leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        }
        if (FFrontEndHUD.Instance.mainPagePanel)
        {
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
        }
        if (TasksEffect)
        {
            TasksEffect.SetActive(false);
        }
    }

    public void OnZhanDuiPress(GameObject btn, bool isPress)
    {
        if (isPress && ZhanDuiEffect)
        {
            ZhanDuiEffect.SetActive(false);
            ZhanDuiEffect.SetActive(true);
        }
    }

    public void OnZhanDuiClick(GameObject btn)
    {
        Invoke("OnZhanDui", FLeftBottomPanel.UI_Trans_Delay_Time);
    }

    void OnZhanDui()
    {
        // The checks run in order: guest login gets OK popup 700188, a closed guild gets tip
        // 50059, and a level below Gloabl_Create_UseLevel gets tip 50058, both tips formatted with
        // that level. For example, at level 9 with an open guild and a required level of 10, tip
        // 50058 shows the number 10. Only the last branch opens the guild and slides the panels
        // out. ZhanDuiEffect is turned off in every branch.
        int curLevel = FRoleManager.Instance.curLvInfo.lv;
        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700188), POPMSG_TYPE.OK);
        }
        else if (!FGuildManager.Instance.IsGuildOpen)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(50059), FGuildManager.Gloabl_Create_UseLevel), 2f);
        }
        else if (curLevel < FGuildManager.Gloabl_Create_UseLevel)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(50058), FGuildManager.Gloabl_Create_UseLevel), 2f);
        }
        else
        {
            FGuildManager.Instance.OpenGuild();
            PanelFadeOutScene();
        }
        if (ZhanDuiEffect)
        {
            ZhanDuiEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Restarts FriendEffect on press-down like the other press handlers.
    /// </summary>
    public void OnFriendPress(GameObject btn, bool isPress)
    {
        if (isPress && FriendEffect)
        {
            FriendEffect.SetActive(false);
            FriendEffect.SetActive(true);
        }
    }

    public void OnFriendClick(GameObject btn)
    {
        Invoke("OnFriend", FLeftBottomPanel.UI_Trans_Delay_Time);
    }

    /// <summary>
    /// Guest logins get the guest popup and return before anything changes. Otherwise both click
    /// ids on FriendSysPanel are reset to 0 before PushStageFade, where the team and storage paths
    /// use ReplaceStageFade. The panel slides out through the HUD reference.
    /// </summary>
    void OnFriend()
    {
        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_FRIENDPANEL_CLOSE), POPMSG_TYPE.OK);
            return;
        }
        FFrontEndHUD.Instance.FriendSysPanel.clickGameFriendId = 0;
        FFrontEndHUD.Instance.FriendSysPanel.clickPlatformFriend = 0;
        FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFEFriendSysState), null, null);

        if (FFrontEndHUD.Instance.leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        }
        if (FFrontEndHUD.Instance.mainPagePanel)
        {
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
        }
        if (FriendEffect)
        {
            FriendEffect.SetActive(false);
        }
    }

    private void OnShopPress(GameObject btn, bool isPress)
    {
        if (isPress && ShopEffect)
        {
            ShopEffect.SetActive(false);
            ShopEffect.SetActive(true);
        }
    }

    private void OnShopClick(GameObject btn)
    {
        Invoke("OnShop", FLeftBottomPanel.UI_Trans_Delay_Time);
    }

    void OnShop()
    {
        // A disabled shop shows tip 400024 and returns before the tutorial event and the
        // transition.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f);
            return;
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UILOBBY_CLICK, TutorialClick.BUTTON_MAIN_SHOP, null);

        // During the UIGETSNIPER_USAGE tutorial phase the shop state gets EShopTabType.Lottery as
        // its parameter; otherwise it gets null.
        if (FGlobalMiscData.tutorialPhase == TutorialPhase.UIGETSNIPER_USAGE)
        {
            FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFEShopState), EShopTabType.Lottery, null);
        }
        else
        {
            FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFEShopState), null, null);
        }
        PanelFadeOutScene();
        //隐藏New标志
        if (newPointMask && newPointMask.activeSelf)
        {
            FGameRoot.Instance.storeTipsMgr.RemoveNew(EStoreTipsType.StorePVE, -1);
            FGameRoot.Instance.storeTipsMgr.RemoveHot(EStoreTipsType.StorePVE, -1);
        }
        if (hotPointMask && hotPointMask.activeSelf)
        {
            FGameRoot.Instance.storeTipsMgr.RemoveNew(EStoreTipsType.StorePVE, -1);
            FGameRoot.Instance.storeTipsMgr.RemoveHot(EStoreTipsType.StorePVE, -1);
        }
    }

    // 设置整个面板开启或者关闭状态 true是为开启状态
    public void SetActiveState(bool state)
    {
        // Only true does any refresh: it arms the slide-in, sets the shop lock (which also runs
        // SetNewPointMask), then the guild lock and every dot. False just deactivates the object
        // with no slide.
        if (state == true)
        {
            // The tween is armed while the object may still be inactive and starts moving once the
            // object is activated at the end.
            ActionFadeIn();
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                LockShopBtn();
            }
            else
            {
                UnLockShopBtn();
            }
            int curLevel = FRoleManager.Instance.curLvInfo.lv;
            RefreshGuildLockByLv(curLevel);

            if (MainRoleHotPoint)
            {
                //红点出现条件
                //1、主角/佣兵/载具/四格装备是否可以升级
                //2、佣兵解锁条件是否满足
                if (IsMainPlayerCanUpgrade() || IsLansquenetsCanUpgrade() || IsVehiclesCanUpgrade() || IsLansqSlotUnlock())
                {
                    MainRoleHotPoint.gameObject.SetActive(true);
                }
                else
                {
                    MainRoleHotPoint.gameObject.SetActive(false);
                }
            }
            RefreshGuildPoint();
            RefreshFriendRedPoint();
            SetTaskPointTips();
            SetStoragePointTips();
        }

        gameObject.SetActive(state);
    }

    /// <summary>
    /// Shows the dot only when the player has joined a guild, the guild is open and the level is at
    /// least Gloabl_Create_UseLevel. One of these must also hold: sign-in pending with its red
    /// point, a log red point, a dilatation red point, or a gift to collect. For example, level 20
    /// against a required 15, already signed, with a gift pending shows the dot.
    /// </summary>
    private void RefreshGuildPoint()
    {
        if (ZhanDuiPointDot)
        {
            bool isShowSignPoint = !FGuildManager.Instance.IsSign() && FGuildManager.Instance.IsSignRedpoint();
            int curLevel = FRoleManager.Instance.curLvInfo.lv;
            int mustGuildLevel = FGuildManager.Gloabl_Create_UseLevel;
            if (FGuildManager.Instance.IsAddedGuild() && FGuildManager.Instance.IsGuildOpen && curLevel >= mustGuildLevel &&
                (isShowSignPoint
                || FGuildManager.Instance.CheckLogRedPoint()
                || FGuildManager.Instance.CheckDilatationRedPoint()
                || FGuildManager.Instance.IsHaveGettingGift()))
            {
                ZhanDuiPointDot.gameObject.SetActive(true);
            }
            else
            {
                ZhanDuiPointDot.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Guests never see the dot. Others see it for any unread friend application, or when red-point
    /// switch 4 is on and FLbsManager reports a shake red point.
    /// </summary>
    public void RefreshFriendRedPoint()
    {
        if (FriendPointDot)
        {
            if (FGlobalMiscData.Instance.IsGuestLogin)
            {
                FriendPointDot.gameObject.SetActive(false);
            }
            else if (FFriendSysManager.Instance.FriendApplyUnReadNum > 0 || (FGlobalMiscData.GetIsShowRedPoint(4) && FLbsManager.Instance.CheckShowShakeRedPoint()))
            {
                FriendPointDot.gameObject.SetActive(true);
            }
            else
            {
                FriendPointDot.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Slides this panel out and also the main page panel when that panel is present.
    /// </summary>
    void PanelFadeOutScene()
    {
        ActionFadeOut();
        if (FFrontEndHUD.Instance.mainPagePanel != null)
        {
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
        }
    }

    /// <summary>
    /// Only the y of tween.to is written, so x and z keep their earlier values. A bar at y 0 slides
    /// to y -130 over 0.3 s, and ActionFadeIn takes it back to y 0.
    /// </summary>
    public void ActionFadeOut()
    {
        if (tween != null)
        {
            tween.from = this.transform.localPosition;
            tween.to.y = -130;
            tween.ignoreTimeScale = true;
            tween.ResetToBeginning();
            tween.enabled = true;
        }
    }

    /// <summary>
    /// Mirrors ActionFadeOut with a target y of 0; starting from the current position lets an
    /// interrupted slide-out reverse smoothly.
    /// </summary>
    void ActionFadeIn()
    {
        if (tween != null)
        {
            tween.from = this.transform.localPosition;
            tween.to.y = 0;
            tween.ignoreTimeScale = true;
            tween.ResetToBeginning();
            tween.enabled = true;
        }
    }

    /// <summary>
    /// Each anchor's target rect is updated before the widget, so the widget anchors to the
    /// targets' current positions. Sides are handled in the order left, bottom, right, top.
    /// UpdateAnchors runs once, and only when at least one side has a target.
    /// </summary>
    void ForceUpdateAnchor(UIWidget widget)
    {
        widget.ResetAnchors();
        bool needUpdateAnchor = false;
        if (widget.leftAnchor.target)
        {
            needUpdateAnchor = true;
            if (widget.leftAnchor.rect != null)
            {
                widget.leftAnchor.rect.Update();
            }
        }
        if (widget.bottomAnchor.target)
        {
            needUpdateAnchor = true;
            if (widget.bottomAnchor.rect != null)
            {
                widget.bottomAnchor.rect.Update();
            }
        }
        if (widget.rightAnchor.target)
        {
            needUpdateAnchor = true;
            if (widget.rightAnchor.rect != null)
            {
                widget.rightAnchor.rect.Update();
            }
        }
        if (widget.topAnchor.target)
        {
            needUpdateAnchor = true;
            if (widget.topAnchor.rect != null)
            {
                widget.topAnchor.rect.Update();
            }
        }
        if (needUpdateAnchor)
        {
            widget.UpdateAnchors();
        }
    }

    /// <summary>
    /// Restores the shop button to white, hides the lock and turns the button effect on, then
    /// re-evaluates the three shop markers.
    /// </summary>
    public void UnLockShopBtn()
    {
        if (SpriteShopLock)
        {
            SpriteShopLock.gameObject.SetActive(false);
        }
        if (EffectShopBtn)
        {
            EffectShopBtn.SetActive(true);
        }
        if (SpriteShopBtn)
        {
            SpriteShopBtn.color = new Color(1, 1, 1);
        }
        if (SpriteShopTitle)
        {
            SpriteShopTitle.color = new Color(1, 1, 1);
        }

        SetNewPointMask();
    }

    /// <summary>
    /// Greys the button to 0.4 and hides its effect. The SetNewPointMask call then keeps all
    /// markers hidden whenever shop access is disabled.
    /// </summary>
    public void LockShopBtn()
    {
        if (SpriteShopLock)
        {
            SpriteShopLock.gameObject.SetActive(true);
        }
        if (EffectShopBtn)
        {
            EffectShopBtn.SetActive(false);
        }
        if (SpriteShopBtn)
        {
            SpriteShopBtn.color = new Color(0.4f, 0.4f, 0.4f);
        }
        if (SpriteShopTitle)
        {
            SpriteShopTitle.color = new Color(1, 1, 1);
        }

        SetNewPointMask();
    }

    /// <summary>
    /// Guests get the lock icon and effect hidden with no tint change. For everyone else the button
    /// is locked when the guild is closed or curLevel is below Gloabl_Create_UseLevel, and unlocked
    /// otherwise.
    /// </summary>
    void RefreshGuildLockByLv(int curLevel)
    {
        if (FGlobalMiscData.Instance.IsGuestLogin)
        {
            if (SpriteGuildLock)
            {
                SpriteGuildLock.gameObject.SetActive(false);
            }
            if (ZhanDuiEffect)
            {
                ZhanDuiEffect.SetActive(false);
            }
        }
        else
        {
            if (!FGuildManager.Instance.IsGuildOpen || curLevel < FGuildManager.Gloabl_Create_UseLevel)
            {
                LockGuildBtn();
            }
            else
            {
                UnlockGuildBtn();
            }
        }
    }

    /// <summary>
    /// Unlocking does not turn ZhanDuiEffect back on; only the lock icon and tint change.
    /// </summary>
    public void UnlockGuildBtn()
    {
        if (SpriteGuildLock)
        {
            SpriteGuildLock.gameObject.SetActive(false);
        }
        if (SpriteGuildBtn)
        {
            SpriteGuildBtn.color = new Color(1, 1, 1);
        }
    }
    /// <summary>
    /// Locking also turns ZhanDuiEffect off, so a locked button shows no effect.
    /// </summary>
    public void LockGuildBtn()
    {
        if (SpriteGuildLock)
        {
            SpriteGuildLock.gameObject.SetActive(true);
        }
        if (ZhanDuiEffect)
        {
            ZhanDuiEffect.SetActive(false);
        }
        if (SpriteGuildBtn)
        {
            SpriteGuildBtn.color = new Color(0.4f, 0.4f, 0.4f);
        }
    }

    //主角是否可以升级
    bool IsMainPlayerCanUpgrade()
    {
        // Checks equipment slots 0 to 4 of the main role. The access check inside the loop breaks
        // out at once when equipment upgrade is disabled, which skips every slot. The weapon check
        // below still runs.
        for (int i = 0; i < 5; ++i)
        {
            if(FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PlayerEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                break;
            }
            int type = FUIActorUtil.Instance.IsEuqipCanUpLevel(StorageModule.Instance.GetMainRoleGID(), i, -1, -1);
            //表示可以升级
            if (type == 0 || type == 3 || type == 4)
            {
                return true;
            }
        }
        //检查主角武器是否可以升级
        PlayListDetail playerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (playerWeaponInfo != null)
        {
            if (playerWeaponInfo.iMainHandID > 0)
            {
                // A weapon counts only when it has a positive id, an upgrade or widget-upgrade
                // tip, and weapon-component upgrade is not disabled; main and off hand are checked
                // the same way.
                if (FWeaponUtil.Instance.OnTipUserToUpWeapon(playerWeaponInfo.iMainHandID) || FWeaponUtil.Instance.OnTipUserToUpWeaponWidget(playerWeaponInfo.iMainHandID))
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponCompUpgrade) != FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        return true;
                    }
                }
            }
            if (playerWeaponInfo.iOffHandID > 0)
            {
                if (FWeaponUtil.Instance.OnTipUserToUpWeapon(playerWeaponInfo.iOffHandID) || FWeaponUtil.Instance.OnTipUserToUpWeaponWidget(playerWeaponInfo.iOffHandID))
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponCompUpgrade) != FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    //佣兵是否可以升级    
    bool IsLansquenetsCanUpgrade()
    {
        // Red-point switch 1 gates the whole mercenary check; when it is off the result is false
        // without looking at any data.
        if (!FGlobalMiscData.GetIsShowRedPoint(1))
        {
            return false;
        }

        List<PlayListDetail> Lansquenets = StorageModule.Instance.playerWeaponTaken;
        for (int i = 0; i < Lansquenets.Count; ++i)
        {
            // Empty entries, role id 0 and the main role itself are skipped, since
            // IsMainPlayerCanUpgrade already covers the main role.
            if(Lansquenets[i] == null || Lansquenets[i].iRoleID == 0)
            {
                continue;
            }

            if (Lansquenets[i].iRoleID == StorageModule.Instance.GetMainRoleGID())
            {
                continue;    
            }
            for (int j = 0; j < 5; ++j)
            {
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PlayerEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
                {
                    break;
                }
                int type = FUIActorUtil.Instance.IsEuqipCanUpLevel(Lansquenets[i].iRoleID, j, -1, -1);
                //表示可以升级
                if (type == 0 || type == 3 || type == 4)
                {
                    return true;
                }
            }
            // After the five equipment slots, only the main-hand weapon id of each mercenary is
            // tested here.
            if (Lansquenets[i].iMainHandID > 0)
            {
                if (FWeaponUtil.Instance.OnTipUserToUpWeapon(Lansquenets[i].iMainHandID) || FWeaponUtil.Instance.OnTipUserToUpWeaponWidget(Lansquenets[i].iMainHandID))
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponCompUpgrade) != FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        return true;
                    }
                }
            }
            //加上佣兵是否可以提升品阶或者升级的提示
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE 
                || FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqUpQulity) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                continue;
            }
            if (FUIActorUtil.Instance.IsLansquenetCanUp(Lansquenets[i].iRoleID) || FUIActorUtil.Instance.IsLansquenetCanQuality(Lansquenets[i].iRoleID))
            {
                return true;
            }
        }

        return false;
    }
    //载具是否可以升级
    bool IsVehiclesCanUpgrade()
    {
        // Red-point switch 2 gates the vehicle check in the same way switch 1 gates mercenaries.
        if (!FGlobalMiscData.GetIsShowRedPoint(2))
        {
            return false;
        }

        return FVehicleManager.Instance.CanUpgrade();
    }

    bool IsLansqSlotUnlock()
    {
        // Slot 3 is considered only once slot 2 is unlocked, so at most one slot's rule is
        // checked. Slot 2 needs the VIP level strictly above its value or the main role's level at
        // least its required level. For example, with a VIP requirement of 3 and a level
        // requirement of 20, VIP 3 at level 18 gives false, and VIP 4 gives true.
        if (!StorageModule.Instance.IsUnlockLansquenetSlot(2))
        {
            tdrStruct.ResLansquenetLatticeUnlock resLansqLattice = FTableMgr.Instance.lansUnLockCfg.FindRecord(2);
            if (FGlobalPlayerData.Instance.VipLevel > resLansqLattice.iUnlockVipLevel || StorageModule.Instance.GetNowMainRoleInfo().teamMemberDetail.iLevel >= resLansqLattice.iUnlockLevel)
            {
                return true;
            }
        }
        else if (!StorageModule.Instance.IsUnlockLansquenetSlot(3))
        {
            tdrStruct.ResLansquenetLatticeUnlock resLansqLattice = FTableMgr.Instance.lansUnLockCfg.FindRecord(3);
            // For slot 3 the VIP comparison is greater-or-equal, and owning at least one of item
            // 3185 also counts.
            if (FGlobalPlayerData.Instance.VipLevel >= resLansqLattice.iUnlockVipLevel)
            {
                return true;
            }
            if (StorageModule.Instance.GetItemCount(3185) > 0)
            {
                return true;
            }
        }

        return false;
    }

    public void SetTaskPointTips()
    {
        // With a completed task, the exclamation mark is hidden and the dot shows unless the task
        // system is disabled. Without one, the dot is hidden and the mark shows only when
        // red-point switch 3 is on and an unfinished daily task remains.
        if (FGameRoot.Instance.taskSysMgr.CheckTaskComplete())
        {
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_TaskSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                if (TaskHotPointMark)
                {
                    TaskHotPointMark.gameObject.SetActive(false);
                }
                if (TaskHotPointDot)
                {
                    TaskHotPointDot.gameObject.SetActive(false);
                }
            }
            else
            {
                if (TaskHotPointMark)
                {
                    TaskHotPointMark.gameObject.SetActive(false);
                }
                if (TaskHotPointDot)
                {
                    TaskHotPointDot.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (TaskHotPointMark)
            {
                TaskHotPointMark.gameObject.SetActive(FGlobalMiscData.GetIsShowRedPoint(3) && FGameRoot.Instance.taskSysMgr.CheckHaveNoCompleteDaliyTask());
            }
            if (TaskHotPointDot)
            {
                TaskHotPointDot.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The dot is hidden first, so a missing StorageModule or an unmatched composed state leaves it
    /// hidden.
    /// </summary>
    public void SetStoragePointTips()
    {
        if (StoragePointDot)
        {
            StoragePointDot.gameObject.SetActive(false);
        }

        if (StorageModule.Instance == null)
        {
            return;
        }

        StorageModule.FragileComposed composedstate = StorageModule.Instance.CheckIsComposedWeapon();
        // Common_Composed needs the common fragment hint not yet clicked, and Advance_Composed the
        // advanced one. Composed_All shows when either is unclicked; for example, common clicked
        // but advanced not still shows the dot.
        if ((composedstate == StorageModule.FragileComposed.Common_Composed && !StorageModule.Instance.isLocalFragClick()) ||
            (composedstate == StorageModule.FragileComposed.Composed_All && (!StorageModule.Instance.isLocalFragClick() || !StorageModule.Instance.isLocalADFragClick()))
            || (composedstate == StorageModule.FragileComposed.Advance_Composed && !StorageModule.Instance.isLocalADFragClick()))
        {
            if (StoragePointDot)
            {
                StoragePointDot.gameObject.SetActive(true);
            }
        }
    }
}
