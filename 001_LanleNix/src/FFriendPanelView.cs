/*
 * Drives the friend panel. A row of bottom tab toggles switches between the platform-friend list,
 * the game-friend list, friend requests, the invite view and the nearby-people view, and each
 * switch re-binds the scroll list from the friend manager's lists. The panel listens on the root
 * event dispatcher only while enabled, and friend and friend-state events re-sort and re-bind the
 * current tab's list. Update polls the manager's refresh cooldown flags to relabel the two refresh
 * buttons, and it also times a separate 1.5-second share cooldown. Invite buttons branch on the
 * login platform, share results return through a callback stored on GMSDK, and a password popup
 * passes typed text to the PVP room manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FFriendPanelView : MonoBehaviour,IEventListener
{
    /// <summary>
    /// Tab currently shown. OnTogBottomButton sets it, and UpdateFriendItemList and RefreshHotPoint
    /// branch on it.
    /// </summary>
    private FriendTabType nowType = FriendTabType.QQ_FRIEND;
    public GameObject friendListGo;
    public FPersonelStateView personerStateView;
    public GameObject inviteFriendGo;
    public GameObject addFriendGo;
    public FInvitePlayerView invitePlayerView;
     public FNearFriendPanel nearFriendView;
    public GameObject QQFriendToggleObject;
    public GameObject gameFriendToggleObject;
    public GameObject friendApplyToggleObject;
    public GameObject invitePlayerToggleObject;
    public GameObject NearFriendToggleObject;
    public UISprite bgLeft;
    public UISprite bgRight;
    public UIInput addFriendInput;
    public UILabel friendApplyUnreadNumLabel;
    public UILabel friendNumValue;
    public UILabel friendNumLabel;
    public FScrollView friendListScrollView;
    public UILabel tecentFriendTabLabelBk;
    public UILabel tecentFriendTabLabelUp;
    [Tooltip("邀请有礼锁")]
    public GameObject lockInvitePlayer;
    [Tooltip("邀请有礼禁用")]
    public GameObject disableInvitePlayer;
    [Tooltip("附近的人锁")]
    public GameObject lockNearPerson;
    [Tooltip("附近的人小红点")]
    public GameObject nearPersonHotPoint;
    /// <summary>
    /// Seconds the share button stays blocked after a click; Update counts interCDTime up to this
    /// value.
    /// </summary>
    private float cdTime = 1.5f;
    
    /// <summary>
    /// The selected toggle; lastTabGo holds the one selected before it. Awake starts both at the
    /// platform-friend toggle, and RollBackTog uses lastTabGo to return to the previous tab.
    /// </summary>
    private GameObject curTabGo;
    private GameObject lastTabGo;
    /// <summary>
    /// Id of the friend last picked in each list. When it is non-zero and found,
    /// UpdateFriendItemList scrolls near it; a tab change resets both to 0.
    /// </summary>
    public ulong clickPlatformFriend = 0;
    public ulong clickGameFriendId = 0;

    public UILabel refreshQQFreindStateBtnLabel;
    public UILabel refreshGameFreindStateBtnLabel;
    /// <summary>
    /// False means the refresh button label must be redrawn once. Update sets the flag to true
    /// after that redraw once the cooldown is over, so an idle label is not rewritten every frame.
    /// </summary>
    private bool isQQFriendStateRefreshNormal = false;
    private bool isGameFriendStateRefreshNormal = false;

    public GameObject passwordPopObject;
    public UIInput passwordInput;

    #region unity
    void Awake() 
	{
		// Registers the panel on the HUD so other code can reach it; OnDestroy clears the
		// reference again.
		FFrontEndHUD.Instance.FriendSysPanel = this;

		curTabGo = QQFriendToggleObject;
		lastTabGo = QQFriendToggleObject;
		// Init runs after the tab fields are set, and it ends by deactivating the panel, so the
		// panel stays hidden until something activates it.
		Init();
	}

    void Update()
    {
        // While a cooldown runs, the label is rewritten every frame so the countdown number stays
        // current. After the cooldown ends it is rewritten only once, to drop the number.
        if (FFriendSysManager.Instance.IsRefreshGameFriendStateCD)
        {
            isGameFriendStateRefreshNormal = false;
            UpdateFriendStateRefreshBtn(true);
        }
        else
        {
            if (!isGameFriendStateRefreshNormal)
            {
                UpdateFriendStateRefreshBtn(true);
                isGameFriendStateRefreshNormal = true;
            }
        }
        if (FFriendSysManager.Instance.IsRefreshQQFriendStateCD)
        {
            isQQFriendStateRefreshNormal = false;
            UpdateFriendStateRefreshBtn(false);
        }
        else
        {
            if (!isQQFriendStateRefreshNormal)
            {
                UpdateFriendStateRefreshBtn(false);
                isQQFriendStateRefreshNormal = true;
            }
        }

        // Real time is used here, so the 1.5-second share block still counts down while the game's
        // time scale is changed.
        if (isShareCD)
        {
            if (interCDTime < cdTime)
            {
                interCDTime += RealTime.deltaTime;
            }
            if (interCDTime >= cdTime)
            {
                isShareCD = false;
                interCDTime = 0;
            }
        }

    }

    void OnDestroy()
    {
        isQQFriendStateRefreshNormal = false;
        isGameFriendStateRefreshNormal = false;
        // The null check lets teardown proceed when the HUD instance is already gone.
        if(FFrontEndHUD.Instance != null)
        FFrontEndHUD.Instance.FriendSysPanel = null;
    }
    void Start()
    {
        // Start runs once per component, so the width and offset additions in InitPos are never
        // applied twice.
        InitPos();
    }

    void OnEnable()
    {
		if (FFrontEndHUD.Instance.leftTopPanel != null)
		{
            // Wires the shared top-left back button to BtnPreClicked each time the panel opens.
            FFrontEndHUD.Instance.leftTopPanel.SetData(BtnPreClicked, FTableMgr.Instance.GetPopMsgStr(374));
		}
        
        // Clearing both flags makes the next Update redraw both refresh labels, even if the
        // cooldown ended while the panel was hidden.
        isQQFriendStateRefreshNormal = false;
        isGameFriendStateRefreshNormal = false;
        AttachEvent();
		// Re-applies the remembered tab, which re-binds its list with current data and sets the
		// visibility of each sub-view.
		OnTogBottomButton(curTabGo);

        RefreshLock();
        RefreshHotPoint();
        if (passwordPopObject != null)
        {
            passwordPopObject.SetActive(false);
        }
        // Runs after the tab setup, so the tutorial starts on a fully built panel.
        CheckTutorial();
    }
    void RefreshHotPoint()
    {
        if (nearPersonHotPoint)
        {
            if (FLbsManager.Instance.CheckShowShakeRedPoint() && FGlobalMiscData.GetIsShowRedPoint((int)HotPointSaveType.Shake))
            {
                nearPersonHotPoint.SetActive(true);
                // The red dot is suppressed while the nearby tab itself is open, even when both
                // show conditions hold.
                if (nowType == FriendTabType.NEAR_FRIEND)
                {
                    nearPersonHotPoint.SetActive(false);
                }
            }
            else
            {
                nearPersonHotPoint.SetActive(false);
            }
        }
    }
    void RefreshLock()
    { 
        // Under isAppleReview the invite tab is covered by its disabled overlay instead of the
        // lock.
        if(FGlobalMiscData.Instance.isAppleReview)
        {
            disableInvitePlayer.SetActive(true);
        }
        else
        {
            disableInvitePlayer.SetActive(false);
        }

        // The lock is shown only when the disabled overlay is off. Disabling the toggle's collider
        // stops tab selection, so the click lands on the lock and shows a tip instead.
        if (disableInvitePlayer.activeSelf==false&&FGlobalMiscData.Instance.CheckFuncLock((int)FuncOpenType.InvitePlayerGift))
        {
            lockInvitePlayer.SetActive(true);
            if (invitePlayerToggleObject)
            { 
                invitePlayerToggleObject.collider.enabled = false;
            }
            // Assigned only when empty, so repeated RefreshLock calls do not replace the handler.
            if (UIEventListener.Get(lockInvitePlayer).onClick == null)
            {
                UIEventListener.Get(lockInvitePlayer).onClick = OnLockClick;
            }
        }
        else
        {
            lockInvitePlayer.SetActive(false);
            if (invitePlayerToggleObject)
            { 
                invitePlayerToggleObject.collider.enabled = true;
            }
        }


        // The nearby-people tab follows the same lock pattern without a disabled overlay; its
        // toggle is optional and checked for null.
        if (FGlobalMiscData.Instance.CheckFuncLock((int)FuncOpenType.NearPerson))
        {
            lockNearPerson.SetActive(true);
            if (NearFriendToggleObject)
            {
                NearFriendToggleObject.collider.enabled = false;
            }
            if (UIEventListener.Get(lockNearPerson).onClick == null)
            {
                UIEventListener.Get(lockNearPerson).onClick = OnLockClick;
            }
        }
        else
        {
            lockNearPerson.SetActive(false);
            if (NearFriendToggleObject)
            {
                NearFriendToggleObject.collider.enabled = true;
            }
        }
    }
    void OnDisable()
    {
        // Every event attached in OnEnable is detached here, so a hidden panel does not react to
        // dispatcher events.
        FGameRoot.UnloadUnusedAssets();
        DetachEvent();
    }

    /// <summary>
    /// Returns the same priority, -1, for every event key.
    /// </summary>
    public int GetListenerPriority(uint eventKey) 
	{
		return -1;
	}

	/// <summary>
	/// The keys here must match DetachEvent one for one; otherwise the dispatcher keeps calling a
	/// disabled or destroyed panel.
	/// </summary>
	public void AttachEvent() 
	{
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_FRIEND_UPGRADE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_ADD_FRIEND_APPLY_UPGRADE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_FRIEND_DELETE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_LBS_ShAKE_TIMES);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_USE_SHAKE_CHANGE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_USE_NEARPERSON_CHANGE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_GET_GLOBAL_SWITCH_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_FRIEND_STATE_UPGRADE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, PvpEventDefs.PVPROOM_SHOWROOMLIST_PASSWORDPOP);
    }

    public void DetachEvent() 
	{
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, GameLogicEventDefs.EVENT_FRIEND_UPGRADE);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, GameLogicEventDefs.EVENT_ADD_FRIEND_APPLY_UPGRADE);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, GameLogicEventDefs.EVENT_FRIEND_DELETE);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, GameLogicEventDefs.EVENT_LBS_ShAKE_TIMES);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, GameLogicEventDefs.EVENT_USE_SHAKE_CHANGE);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, GameLogicEventDefs.EVENT_USE_NEARPERSON_CHANGE);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, GameLogicEventDefs.EVENT_GET_GLOBAL_SWITCH_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, GameLogicEventDefs.EVENT_FRIEND_STATE_UPGRADE);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, PvpEventDefs.PVPROOM_SHOWROOMLIST_PASSWORDPOP);

    }

    /// <summary>
    /// Only the friend, friend-request and friend-state branches return true. Every other key,
    /// including the password popup key, returns false after it is handled.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2) 
	{
        if (key == GameLogicEventDefs.EVENT_FRIEND_UPGRADE)
        {
            UpdateFriendItemList();
            return true;
        }
        else if (key == GameLogicEventDefs.EVENT_ADD_FRIEND_APPLY_UPGRADE)
        {
            UpdateFriendItemList();
            return true;
        }
        else if (key == GameLogicEventDefs.EVENT_FRIEND_DELETE)
        {
            // A delete event carries an int in param1, which is passed on as the scroll target
            // index instead of looking up the clicked friend.
            UpdateFriendItemList((int)param1);
        }
        else if (key == GameLogicEventDefs.EVENT_LBS_ShAKE_TIMES)
        {
            // Lock and red-dot refreshes are skipped while the panel object is inactive; OnEnable
            // re-runs them on the next open.
            if (this.gameObject.activeSelf)
            {
                RefreshHotPoint();
            }
        }
        else if (key == GameLogicEventDefs.EVENT_USE_SHAKE_CHANGE || key == GameLogicEventDefs.EVENT_USE_NEARPERSON_CHANGE)
        {
        }
        else if (key == GameLogicEventDefs.EVENT_GET_GLOBAL_SWITCH_SUCCESS)
        {
            if (this.gameObject.activeSelf)
            {
                RefreshLock();
                RefreshHotPoint();
            }
        }
        else if (key == GameLogicEventDefs.EVENT_FRIEND_STATE_UPGRADE)
        {
            UpdateFriendItemList();
            return true;
        }
        else if(key == PvpEventDefs.PVPROOM_SHOWROOMLIST_PASSWORDPOP)
        {
            // Opens the room password popup on this panel when the PVP room list asks for it.
            ShowPassWordPopObject();
            return false;
        }

		return false;
	}

    

    #endregion

    #region logic

    private void Init()
    {
        //QQAndWX_friend 初始化好友文本
        tecentFriendTabLabelBk.text = MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin
           ? FTableMgr.Instance.GetPopMsgStr(1000017)
           : FTableMgr.Instance.GetPopMsgStr(1000018);

        // Both tab labels use the same platform-dependent text, so the normal and highlighted
        // states match.
        tecentFriendTabLabelUp.text = MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin
            ? FTableMgr.Instance.GetPopMsgStr(1000017)
           : FTableMgr.Instance.GetPopMsgStr(1000018);
        // Every tab toggle routes to OnTogBottomButton, which tells the tabs apart by comparing
        // the clicked object with these fields.
        UIEventListener.Get(QQFriendToggleObject).onClick = OnTogBottomButton;
        UIEventListener.Get(gameFriendToggleObject).onClick = OnTogBottomButton;
        UIEventListener.Get(friendApplyToggleObject).onClick = OnTogBottomButton;
        UIEventListener.Get(invitePlayerToggleObject).onClick = OnTogBottomButton;
        if(NearFriendToggleObject)
        UIEventListener.Get(NearFriendToggleObject).onClick = OnTogBottomButton;
        // The panel starts hidden; because friendNumValue is also turned off, the count is shown
        // only through friendNumLabel.
        this.gameObject.SetActive(false);
        friendNumValue.gameObject.SetActive(false);
    }

    /// <summary>
    ///index 0表示不限制滚动
    /// </summary>
    /// <param name="index"></param>
    private void UpdateFriendItemList(int index=0)
    {
        // Index is the scroll target. The default 0 means no target, so the clicked friend id is
        // looked up instead.
        if (nowType == FriendTabType.QQ_FRIEND)
        {
            var nowList = FFriendSysManager.Instance.QQFriendInfoList;
            var nowZZList = FFriendSysManager.Instance.QQFriendInfoList.Count;

            // Sorts the manager's own list in place. The item callbacks read the same list by
            // position, so rows match this order.
            nowList.Sort(SortFriendByState);

            if (index == 0)
            {
                index = GetIndexByID(clickPlatformFriend, nowList);
            }

            // A found position is pushed two rows further and capped at the last row. For example,
            // position 5 in a 10-item list gives a target of 7.
            if (index != 0)
            {
                index = GetAdjustIndex(index, nowZZList - 1);
            }

            // Binds the row count and the per-row fill callback; the view calls UpdateQQFriendItem
            // for each visible row index.
            friendListScrollView.BindDataSource(nowList.Count, UpdateQQFriendItem, index);
            if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
            {
                friendNumLabel.text = FTableMgr.Instance.GetPopMsgStr(1000017) + "  " + nowZZList.ToString();
            }
            else
            {
                friendNumLabel.text = FTableMgr.Instance.GetPopMsgStr(1000018) + "  " + nowZZList.ToString();
            }
        }
        else if (nowType == FriendTabType.GAME_FRIEND)
        {
            var nowList = FFriendSysManager.Instance.GameFriendInfoList;
            
            nowList.Sort(SortFriendByState);

            if (index == 0)
            {
                index = GetIndexByID(clickGameFriendId, nowList);
            }
            if (index != 0)
            {
                index = GetAdjustIndex(index, nowList.Count - 1);
            }

            friendListScrollView.BindDataSource(nowList.Count, UpdateGameFriendItem, index);

            // The game-friend count is shown against a fixed 100, for example a label ending in
            // 37/100.
            friendNumLabel.text = FTableMgr.Instance.GetPopMsgStr(379) + "：" + nowList.Count + "/" + 100;
            
        }

        else if (nowType == FriendTabType.PERSONEL_STATE) //好友请求
        {
            // The request tab has no list binding here; its own view reloads, and all unread
            // requests are then marked read.
            personerStateView.RefreshData();
            //读取全部请求
            if (FFriendSysManager.Instance.FriendApplyUnReadNum > 0)
            {
                FFriendSysManager.Instance.ReadAllFriendApply();
                FFriendSysManager.Instance.FriendApplyUnReadNum = 0;
            }
        }
        // Runs for every tab: the unread badge's parent is hidden when the count is 0, so a zero
        // is never shown.
        friendApplyUnreadNumLabel.transform.parent.gameObject.SetActive(FFriendSysManager.Instance.FriendApplyUnReadNum > 0);
        friendApplyUnreadNumLabel.text = FFriendSysManager.Instance.FriendApplyUnReadNum.ToString();

    }

    /// <summary>
    /// Linear search by ullGID. A return of 0 means both "first row" and "not found", and callers
    /// treat 0 as no scroll target.
    /// </summary>
    int GetIndexByID(ulong id, List<FriendNewBaseInfo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].ullGID == id)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// 优先级 在线》离线，战力值高》战力值低
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="obj_"></param>
    /// <returns></returns>
    public static int SortFriendByState(FriendNewBaseInfo obj, FriendNewBaseInfo obj_)
    {
        // States are fetched per comparison, so a sort makes repeated manager lookups for the same
        // friend.
        var state1 = FFriendSysManager.Instance.GetFriendState(obj.ullGID);
        var state2 = FFriendSysManager.Instance.GetFriendState(obj_.ullGID);

        // A friend counts as playing when bit 32 or bit 64 of the state is set. For example, a
        // state of 96 or 32 counts as playing, and 16 does not.
        bool isState1_Playing = (state1 & 32) > 0 || (state1 & 64) > 0;
        bool isState2_Playing = (state2 & 32) > 0 || (state2 & 64) > 0;

        if (isState1_Playing && !isState2_Playing)
        {
            return -1;//-1排前面
        }
        else if (isState2_Playing && !isState1_Playing)
        {
            return 1;
        }
        else
        {
            // When both friends are playing or both are not, the higher power score sorts first,
            // and then the lower ullGID. For example, friends with ids 7 and 3 and equal power
            // order as 3 then 7, so the order stays stable between refreshes.
            var power1 = FFriendSysManager.Instance.GetFriendPowerScore(obj.ullGID);
            var power2 = FFriendSysManager.Instance.GetFriendPowerScore(obj_.ullGID);
            if (power1 < power2)
            {
                return 1;
            }
            else if (power1 > power2)
            {
                return -1;
            }

            //实在一样就按照ID排序
            if (obj.ullGID < obj_.ullGID)
            {
                return -1;
            }
            else if (obj_.ullGID < obj.ullGID)
            {
                return 1;
            }

            return 0;
        }

    }

    /// <summary>
    /// Adds two rows so the target is not at the very edge of the view, capped at maxIndex. For
    /// example, index 8 with maxIndex 9 gives 10, capped to 9.
    /// </summary>
    int GetAdjustIndex(int index,int maxIndex)
    {
        var adjustIndex = index + 2;
        adjustIndex = (adjustIndex > maxIndex) ? maxIndex : adjustIndex;
        return adjustIndex;
    }


    /// <summary>
    /// Reads the list the view was bound to. An index beyond the current count leaves that row
    /// untouched, which covers a list that shrank after binding.
    /// </summary>
    private void UpdateGameFriendItem(Transform tran, int index)
    {
        var nowList = FFriendSysManager.Instance.GameFriendInfoList;
        if (index >= nowList.Count)
        {
            return;
        }
        var item = tran.gameObject.GetComponent<FFriendItemView>();
        if (item != null)
        {
            item.SetFriendInfoItem(nowList[index], true);
        }
    }

    private void UpdateQQFriendItem(Transform tran, int index)
    {
        var nowList = FFriendSysManager.Instance.QQFriendInfoList;
        
        if (index >= nowList.Count)
        {
            return;
        }
        var item = tran.gameObject.GetComponent<FFriendItemView>();
        if (item != null)
        {
            // Passes false here and true for game friends, so the item view can tell the two lists
            // apart.
            item.SetFriendInfoItem(nowList[index], false);
        }
    }

    /// <summary>
    /// Also wired as the click handler of every toggle and reused by OnEnable and RollBackTog. It
    /// sets the tab type, switches the sub-views, then rebuilds the list and the red dot.
    /// </summary>
    public void OnTogBottomButton(GameObject object1)
    {
        FGameRoot.UnloadUnusedAssets();
        lastTabGo = curTabGo;
        curTabGo = object1;
        // A real tab change clears the remembered clicked friends, so the new list does not scroll
        // to a selection made in another tab.
        if (curTabGo != lastTabGo)
        {
            clickPlatformFriend = 0;
            clickGameFriendId = 0;
        }
        // A GameObject that matches no toggle leaves nowType unchanged, but the visibility updates
        // below still run.
        if (object1 == QQFriendToggleObject)
        {
            nowType = FriendTabType.QQ_FRIEND;
        }
        else if (object1 == gameFriendToggleObject)
        {
            nowType = FriendTabType.GAME_FRIEND;
        }
        else if (object1 == friendApplyToggleObject)
        {
            nowType = FriendTabType.PERSONEL_STATE;
        }
        else if (object1 == invitePlayerToggleObject)
        {
            nowType = FriendTabType.INVITE_PLAYER;
        }
        else if (object1 == NearFriendToggleObject)
        {
            nowType = FriendTabType.NEAR_FRIEND;
        }

        // Forces both refresh labels to redraw on the next Update after a tab switch.
        isQQFriendStateRefreshNormal = false;
        isGameFriendStateRefreshNormal = false;
        inviteFriendGo.SetActive(nowType == FriendTabType.QQ_FRIEND);
        addFriendGo.SetActive(nowType == FriendTabType.GAME_FRIEND);
        friendListGo.SetActive(nowType == FriendTabType.GAME_FRIEND || nowType == FriendTabType.QQ_FRIEND);

        if (nowType == FriendTabType.PERSONEL_STATE)
        {
            personerStateView.Show();
        }
        else
        {
            personerStateView.Hide();
        }

        if (nowType == FriendTabType.INVITE_PLAYER)
        {
            invitePlayerView.Show();
        }
        else
        {
            invitePlayerView.Hide();
        }
        if(nearFriendView)
        {
            if (nowType == FriendTabType.NEAR_FRIEND)
            {
                nearFriendView.Show(this);
            }
            else
            {
                nearFriendView.Hide();
            }
        }

        // Applied after the tab visibility, so under isAppleReview the invite-friend area stays
        // hidden even on the platform-friend tab.
        if(FGlobalMiscData.Instance.isAppleReview)
        {
            inviteFriendGo.SetActive(false);
        }

        // Rebuilt last, after nowType is final, because UpdateFriendItemList branches on it.
        UpdateFriendItemList();
        RefreshHotPoint();
    }

    void OnLockClick(GameObject go)
    {
        // Shared by both lock overlays; shows a two-second tip.
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232), 2.0f);
    }

    /// <summary>
    /// 外部手动动态转移到TAB
    /// </summary>
    public void RollBackTog()
    {
        // Returns to the tab selected before the current one, or to the platform-friend tab when
        // there is no different previous tab. The UIToggle is set first so the visual selection
        // matches the reapplied tab.
        if (lastTabGo == null)
        {
            return;
        }

        if (lastTabGo != curTabGo)
        {
            var lastTog = lastTabGo.GetComponent<UIToggle>();
            if (lastTog == null)
            {
                return;
            }
            lastTog.value = true;
            // OnTogBottomButton then stores the current tab as lastTabGo, so a second rollback
            // goes back the other way.
            OnTogBottomButton(lastTabGo);
        }
        else
        {
            var myFriendToggle = QQFriendToggleObject.GetComponent<UIToggle>();
            if (myFriendToggle == null)
            {
                return;
            }
            myFriendToggle.value = true;
            if (QQFriendToggleObject != null)
            {
                OnTogBottomButton(QQFriendToggleObject);
            }
        }
    }

    /// <summary>
    /// Leaves the panel by exiting the current front-end state.
    /// </summary>
    public void BtnPreClicked()
    {
        FFEStateManager.Instance.ExitState();
    }

    /// <summary>
    /// Input containing "+" is rejected up front, since ulong.Parse accepts a leading plus such as
    /// "+123". Empty text, non-digits, negative numbers and values above ulong.MaxValue throw
    /// inside the try and show the same tip.
    /// </summary>
    public void AddFriendOnClick()
    {
        //添加好友id输入框
        if (addFriendInput.value.Contains("+"))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(380), 2.0f);
            return;
        }
        try
        {
            ulong tmpFriendId = ulong.Parse(addFriendInput.value);
            FFriendSysManager.Instance.ApplyAddFriend(tmpFriendId);
        }
        catch (Exception err)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(380), 2.0f);
            FDebug.Log(err.ToString());
        }
    }

    /// <summary>
    /// Does nothing during the cooldown. Otherwise it starts a 10-second cooldown on the manager
    /// before sending the request, so Update shows the countdown at once; false selects the
    /// platform-friend refresh.
    /// </summary>
    public void RefreshQQFriendStateOnClick()
    {
        //刷新好友状态
        if (FFriendSysManager.Instance.IsRefreshQQFriendStateCD)
        {
            return;
        }
        FFriendSysManager.Instance.RefreshQQFriendStateCDTime = 10;
        FFriendSysManager.Instance.IsRefreshQQFriendStateCD = true;
        FFriendSysManager.Instance.ReqRefreshFriendState(false);
    }


    /// <summary>
    /// Same cooldown pattern as the platform-friend refresh, using the game-friend cooldown and
    /// calling ReqRefreshFriendState with its default argument.
    /// </summary>
    public void RefreshGameFriendStateOnClick()
    {
        //刷新好友状态
        if (FFriendSysManager.Instance.IsRefreshGameFriendStateCD)
        {
            return;
        }

        FFriendSysManager.Instance.RefreshGameFriendStateCDTime = 10;
        FFriendSysManager.Instance.IsRefreshGameFriendStateCD = true;
        FFriendSysManager.Instance.ReqRefreshFriendState();
    }

    /// <summary>
    /// Checks that the logged-in platform's app is installed before sharing, and stops with a tip
    /// if it is not. A login platform other than the two handled shows a tip instead.
    /// </summary>
    public void InviteFriendOnClick()
    {
        //邀请好友id输入框
        
        if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
        {
            if (!MSDK.Instance.getIsPlatformInstalled((int)PlatformType.QQ))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50052), 2.0f);
                FFileLogger.Log("getIsPlatformInstalled: QQ_NotInstall");
                return;
            }
            FFileLogger.Log("[FFriendPanelView]:InviteFriendOnClik ShareInvite platform QQ");
            var userinfo = MSDKUserMgr.Instance.userSelf;
            // The QQ share link needs the signed-in user's openId; without user info only a tip is
            // shown.
            if (userinfo != null)
            {
                var shareUrlPath =
                    String.Format(
                        "http://gamecenter.qq.com/gcjump?appid={0}&pf=invite&from=androidqq&plat=qq&originuin={1}&ADTAG=gameobj.msg_invite",
                        "YOUR_QQ_APP_ID", userinfo.openId);
                
                MSDK.Instance.shareStructMsg_QQ(ShareTargetType.QQSession,
                FTableMgr.Instance.GetPopMsgStr(200020),
                FTableMgr.Instance.GetPopMsgStr(200021),
                shareUrlPath,
                FTableMgr.Instance.GetPopMsgStr(200023));
            }
            else
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(381), 2.0f);
            }
        }
        else if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
        {
            if (!MSDK.Instance.getIsPlatformInstalled((int)PlatformType.Weixin))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50051), 2.0f);
                FFileLogger.Log("getIsPlatformInstalled: WX_NotInstall");
                return;
            }
            FFileLogger.Log("[FFriendPanelView]:InviteFriendOnClik ShareInvite platform WX");
            MSDK.Instance.shareStructMsg_WX(
                ShareTargetType.QQSession, 
                FTableMgr.Instance.GetPopMsgStr(200020), 
                FTableMgr.Instance.GetPopMsgStr(200021),
                WXMsgTag.Invite,
                FShareManager.Instance.GetShareInvitePath(),
                "WFInviteFriend");
        }
        else
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(382), 2.0f);
        }
    }

    /// <summary>
    /// Widens both backgrounds by offsetSpriteW, moves them apart by half of offsetW each, and
    /// lowers the right background's parent by offsetH. The deltas are added to the current values,
    /// so this must run only once.
    /// </summary>
    private void InitPos()
    {
        float newW = FLayoutConst.offsetSpriteW;
        float dx = FLayoutConst.offsetW * 0.5f;
        bgLeft.width += (int)newW;
        bgRight.width += (int)newW;
        FLayoutConst.Translate(bgRight.transform, dx, 0);
        FLayoutConst.Translate(bgLeft.transform, -dx, 0);
        FLayoutConst.Translate(bgRight.transform.parent, 0, -FLayoutConst.offsetH);
    }

    /// <summary>
    /// True updates the game-friend button and false the platform-friend button. During a cooldown
    /// the rounded seconds are appended; for example 9.6 seconds left shows the tip text followed
    /// by (10).
    /// </summary>
    private void UpdateFriendStateRefreshBtn(bool isGameFriend)
    {
        string listContent = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.REFRESH_FRIEND_STATE_TIPS);
        if (isGameFriend)
        {
            if (FFriendSysManager.Instance.IsRefreshGameFriendStateCD)
            {
                if (refreshGameFreindStateBtnLabel)
                    refreshGameFreindStateBtnLabel.text = listContent +"("+ Mathf.RoundToInt(FFriendSysManager.Instance.RefreshGameFriendStateCDTime).ToString()+")";
            }
            else
            {
                if (refreshGameFreindStateBtnLabel)
                    refreshGameFreindStateBtnLabel.text = listContent;
            }
        }
        else
        {
            if (FFriendSysManager.Instance.IsRefreshQQFriendStateCD)
            {
                if (refreshQQFreindStateBtnLabel)
                    refreshQQFreindStateBtnLabel.text = listContent + "(" + Mathf.RoundToInt(FFriendSysManager.Instance.RefreshQQFriendStateCDTime).ToString()+")";
            }
            else
            {
                if (refreshQQFreindStateBtnLabel)
                    refreshQQFreindStateBtnLabel.text = listContent ;
            }
        }
    }

    /// <summary>
    /// 显示密码弹窗
    /// </summary>
    public void ShowPassWordPopObject()
    {
        // The input is cleared every time the popup opens, so an earlier password is not sent
        // again.
        if (passwordPopObject != null)
        {
            passwordPopObject.SetActive(true);
        }

        if (passwordInput != null)
        {
            passwordInput.value = string.Empty;
        }
    }

    /// <summary>
    /// Stores the typed password on the room manager before sending the join request. Without an
    /// input field an empty string is stored.
    /// </summary>
    public void SendJoinRoom()
    {
        string str = string.Empty;
        if (passwordInput != null)
            str = passwordInput.value;

        var pvpMgr = FPVPManger.Instance.RoomMgr;
        pvpMgr.nowInputPassword = str;
        pvpMgr.roomNetMgr.SendjoinRoomGame();
        passwordPopObject.SetActive(false);
    }

    public void ClosePassword()
    {
        passwordPopObject.SetActive(false);
    }

    private void CheckTutorial()
    {
        // The watch tutorial is offered only when it is not yet unlocked, watching is allowed, and
        // PVP access is not disabled.
        if (!FGlobalMiscData.Instance.IsTutorialPKWatchUnlock
            && FGlobalMiscData.Instance.IsAllowLook && FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) != FSysAccessController.AccessState.FSAS_DISABLE)
        {
            if (FTutorialManager.Instance && FTutorialManager.Instance.CreateTutorial(FTutorialType.PKWatch))
            {
                // Marked unlocked only when the tutorial was actually created, so a failed
                // creation is retried on a later open.
                FGameRoot.Instance.loginMgr.HandleSwitchChangeReq(2048ul, true);
                FGlobalMiscData.Instance.IsTutorialPKWatchUnlock = true;
            }
        }
    }

    #endregion
    private bool isShareCD = false;
    private float interCDTime = 0;

    /// <summary>
    /// The click is ignored during the 1.5-second share block. Otherwise the block starts and
    /// HandleShareResult is registered as the GMSDK share callback before the platform share is
    /// sent.
    /// </summary>
    public void InviteFriendCalsariaOnClick()
    {
        if (isShareCD)
        {
            GMSDKUtility.logAqua("FFriendPanelView", "InviteFriendCalsariaOnClick", "分享按钮CD中，忽略此次click事件");
            return;
        }
        GMSDKUtility.logLime("FFriendPanelView", "InviteFriendCalsariaOnClick", "响应此次click事件");
        isShareCD = true;
        interCDTime = 0;
        // A callback still set here means the previous share never reported back. It is only
        // logged, and then replaced below.
        if (GMSDK.Instance.onShareCallback != null)
        {
            GMSDKUtility.logLime("FFriendPanelView", "InviteFriendCalsariaOnClick", "上次分享并未返回handler，但又过了分享CD，可能有问题");
        }
        GMSDK.Instance.onShareCallback = new GShareCallbackDelegate(HandleShareResult);

        if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
        {
            GMSDKUtility.logLime("FFriendPanelView", "InviteFriendCalsariaOnClick", "InviteFriend platform Gas");
            var shareUrlPath = FShareManager.Instance.GetShareInvitePath();
            var shareUrlThumbPath = GMSDKLocalization.AppName;
            var shareDesc = FTableMgr.Instance.GetPopMsgStr(200021);

            //分享tag为WX_MEDIA_TAG_STRING[3]=="MediaTagUnset"
            GMSDK.Instance.inviteGasFriendWithPath(shareUrlPath, shareUrlThumbPath, shareDesc, "MediaTagUnset");
        }
        else if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
        {
            GMSDKUtility.logLime("FFriendPanelView", "InviteFriendCalsariaOnClick", "InviteFriend platform FB");
            string appName = GMSDKLocalization.AppName;
            string shareDesc = FTableMgr.Instance.GetPopMsgStr(200021);
            // With no tap URL from the CDN strings, sendFBRequest is used with only the
            // description and app name. Otherwise inviteFBFriend also gets the link and image
            // URLs.
            if (string.IsNullOrEmpty(GMSDK.Instance.cdnStrings.shareImgTapURL))
            {
                GMSDK.Instance.sendFBRequest(shareDesc, appName);
            }
            else
            {
                string appUrl = GMSDKLocalization.AppName;
                string linkUrl = GMSDK.Instance.cdnStrings.shareImgTapURL;
                string imgUrl = GMSDK.Instance.cdnStrings.shareImgURL;
                GMSDK.Instance.inviteFBFriend(appName, appUrl, shareDesc, linkUrl, imgUrl);
            }
        }
    }
    /// <summary>
    /// 分享成功后的回调，Share成功后App会被割裂，拿到分享结果，FriendPanelView被destroy，HandleShareResult方法成为野指针，所以要在Share后务必处理此delegate，暂时将FriendPanelView作为单例存于Instance中
    /// </summary>
    /// <param name="result"></param>
    public void HandleShareResult(GShareRetInfo result)
    {
        // Success sends a tracking event with the login openid. Not-supported and not-installed
        // results show the install tip for the login platform, and any other flag is logged with
        // its numeric code.
        if (result.flag == eFlag.eFlag_Succ)
        {
            GMSDKUtility.logLime("FFriendPanelView", "HandleShareResult", "Share succeeded");

            string openID = MSDK.Instance.loginRetInfo.openid;
            GMSDK.Instance.sendAppsFlyerRichEvent("add in-game friend", "open id", openID);
        }
        else if (result.flag == eFlag.eFlag_BT_NotSupportApi ||
                 result.flag == eFlag.eFlag_BT_NotInstall)
        {
            if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr (50051), 2.0f);
                GMSDKUtility.logAqua("FFriendPanelView", "HandleShareResult", "gas not installed");
            }
            else
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50052), 2.0f);
                GMSDKUtility.logAqua("FFriendPanelView", "HandleShareResult", "facebook not installed");
            }
        }
        else
        {
            GMSDKUtility.logAqua("FFriendPanelView", "HandleShareResult", ("failed errorCode:" + (int)result.flag));
        }

        // Cleared for every result, so the next share click does not see a stale callback.
        GMSDK.Instance.onShareCallback = null;
    }
}
