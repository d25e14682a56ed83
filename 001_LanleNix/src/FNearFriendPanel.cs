/*
 * Runs the nearby-players view of the friend panel. It shows and hides masks, tips and the refresh
 * and shake buttons based on flags held by FLbsManager, and fills friendListScrollView from the
 * keys of FLbsManager.Instance.lbsNearRoleDic. Show is the entry point: it resets the child
 * panels, asks once for LBS consent through a popup, and restarts GPS only when nothing is already
 * locating or searching. Later changes arrive as dispatcher events, which the panel listens to
 * only while enabled and acts on only while active. Update polls the manager's refresh cooldown
 * and runs a local cooldown for the shake button, and the shake events swap between shakePanel and
 * shakeSuccessPanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FNearFriendPanel : MonoBehaviour, IEventListener
{
    private FFriendPanelView parentPanel;

    public GameObject refreshBtn;
    public GameObject getLocationMask;
    public UILabel getLocationLabel;
    public UILabel getNearFriLabel;
    public UIButton refreshUIBtn;
    public UILabel ButtonRefreshText;
    public GameObject setBtn;

    public GameObject shakeBtn;

    public FSwitchBtn maleToggle;
    public FSwitchBtn femaleToggle;

    public FNearFriendSettingPanel settingPanel;

    public FShakePanel shakePanel;
    public FShakeSuccessPanel shakeSuccessPanel;

    public FScrollView friendListScrollView;

    public GameObject disableSharePosiTips;
    public UILabel LbsNumLabel;
    public UILabel noNearPersonLabel;

    public UILabel canNotGetLocationLabel;
    [Tooltip("摇一摇红点")]
    public GameObject hotPoint;

    /// <summary>
    /// True once the refresh button has been set to its normal, non-cooldown look. Update uses it
    /// to restyle only once when the cooldown ends. Show, Hide and OnDestroy clear it so the style
    /// is applied again on the next frame.
    /// </summary>
    private bool isRefreshNormal;
    /// <summary>
    /// Local click cooldown for the shake button. ShakeFuc starts it and Update clears it once
    /// interShakeTime reaches shakeBtnCDTime.
    /// </summary>
    private bool isShakeBtnCD;
    private float interShakeTime;
    /// <summary>
    /// Uids of nearby roles in the order they are shown. RefreshNearPersonList rebuilds it,
    /// UpdateListItemByIndex indexes into it, and RefreshNoPersonTips checks whether it is empty,
    /// so all three depend on the same contents.
    /// </summary>
    private List<UInt64> lbsRoleChooseList = new List<UInt64>();

    /// <summary>
    /// Length of the shake cooldown in seconds, measured with Time.deltaTime. For example, at 60
    /// fps about 60 frames pass before the button accepts another click.
    /// </summary>
    private float shakeBtnCDTime = 1.0f;

    void Awake()
    {
        // Click handlers are bound only when the references are set, but the two toggles are
        // hidden right afterwards, so the gender handlers cannot be reached from the UI while the
        // toggles stay hidden.
        if (maleToggle != null)
        {
            UIEventListener.Get(maleToggle.gameObject).onClick = OnClickChooseMale;
        }

        if (femaleToggle != null)
        {
            UIEventListener.Get(femaleToggle.gameObject).onClick = OnClickChooseFemale;
        }

        if (refreshBtn) UIEventListener.Get(refreshBtn).onClick = RefreshFuc;
        if (setBtn) UIEventListener.Get(setBtn).onClick = SetFuc;

        if (shakeBtn) UIEventListener.Get(shakeBtn).onClick = ShakeFuc;

        maleToggle.gameObject.SetActive(false);
        femaleToggle.gameObject.SetActive(false);

        // GameObject.Find takes a full hierarchy path and returns only active objects. Each label
        // is hidden only if it exists at exactly this path and is active when Awake runs;
        // otherwise it is skipped.
        GameObject maleLabel = GameObject.Find("UI Root/_UICamera/FFriendPanelView/nearfriendView/Labelmale");
        if (maleLabel)
        {
            maleLabel.SetActive(false);
        }

        GameObject femaleLabel = GameObject.Find("UI Root/_UICamera/FFriendPanelView/nearfriendView/LabelFemale");
        if (femaleLabel)
        {
            femaleLabel.SetActive(false);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // During the manager's refresh cooldown the button is restyled every frame, so its
        // countdown text keeps following restRefreshNearTime. After the cooldown ends, the normal
        // style is applied once and isRefreshNormal stops further calls.
        if (FLbsManager.Instance.isRefreshNearCD)
        {
            isRefreshNormal = false;
            RfreshRefreshBtnStyle();
        }
        else
        {
            if (!isRefreshNormal)
            {
                RfreshRefreshBtnStyle();
                isRefreshNormal = true;
            }
        }

        //摇一摇按钮CD
        if (isShakeBtnCD)
        {
            // Time.deltaTime accumulates until it reaches shakeBtnCDTime. The timer then resets to
            // zero so the next ShakeFuc starts from a clean count.
            interShakeTime += Time.deltaTime;
            if (interShakeTime >= shakeBtnCDTime)
            {
                interShakeTime = 0.0f;
                isShakeBtnCD = false;
            }
        }
    }

    public void Show(FFriendPanelView parentPanel)
    {
        // Order matters: the child panels and tips are reset before the consent check. This means
        // that even when the consent popup returns early, the view is left in a clean state with
        // the location and hot-point labels up to date.
        RefreshShakeNew();

        //显示摇一摇按钮
        RefreshShakeBtn();

        // Forces Update to restyle the refresh button on the next frame, even if the cooldown has
        // already ended.
        isRefreshNormal = false;

        if (shakePanel != null)
        {
            if (shakePanel.gameObject.activeSelf)
            {
                shakePanel.Hide();
            }
        }

        if (shakeSuccessPanel)
        {
            shakeSuccessPanel.Hide();
        }

        this.parentPanel = parentPanel;
        this.gameObject.SetActive(true);

        if (settingPanel)
        {
            //点击附近按钮开始，别人的设置面板应该关闭
            settingPanel.Hide();
        }

        if (getLocationMask)
        {
            getLocationMask.gameObject.SetActive(false);
        }

        if (disableSharePosiTips)
        {
            disableSharePosiTips.SetActive(false);
        }

        if (noNearPersonLabel)
        {
            noNearPersonLabel.gameObject.SetActive(false);
        }

        if (canNotGetLocationLabel)
        {
            canNotGetLocationLabel.gameObject.SetActive(false);
        }

        RefreshLocationShow();

        //摇一摇，一级界面红点
        RefreshHotPoint();

        // The first time, the panel asks for consent instead of locating. OpenNearFriendFuc
        // receives the answer and does the GPS start and refreshes that the rest of Show would
        // otherwise do.
        if (!FLbsManager.Instance.IsUsedLBS())
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(723),
            POPMSG_TYPE.OK_NO,
            string.Empty,
            OpenNearFriendFuc);

            return;
        }

        // GPS is restarted only when sharing is enabled and the manager is not already holding
        // results, searching, or locating. This avoids interrupting a search already in progress
        // each time the panel is opened.
        if (!FLbsManager.Instance.isDisabledSharePosi && !FLbsManager.Instance.isGetNearRole && !FLbsManager.Instance.isSearchingNearPerson && !FLbsManager.Instance.IsGettingLocation)
        {
            FLbsManager.Instance.StopGps();
            FLbsManager.Instance.GetStartGPS(false, true, false, false);
        }

        RefreshMask();
        RefreshDisablePosiTips();
        RefreshNearPersonList();
    }

    //刷新摇一摇按钮
    public void RefreshShakeBtn()
    {
        if (shakeBtn)
        {
            // The button is shown unless the ShakeLbs function is forbidden in global misc data.
            shakeBtn.SetActive(!FGlobalMiscData.Instance.CheckFuncForbid((int)eFuncForbidType.ShakeLbs));
        }
    }

    public void RefreshHotPoint()
    {
        if (hotPoint)
        {
            // The red dot needs both the manager's shake condition and the global red-point flag
            // for ShakeLbs. If either is false, it is hidden.
            if (FLbsManager.Instance.CheckShowShakeRedPoint() &&
                FGlobalMiscData.GetIsShowRedPoint((int)eFuncForbidType.ShakeLbs))
            {
                hotPoint.SetActive(true);
            }
            else
            {
                hotPoint.SetActive(false);
            }
        }
    }

    private void OpenNearFriendFuc(bool confirm)
    {
        // On confirm, LBS is marked as used so the popup does not come back. GPS is always
        // stopped, but it is restarted only when position sharing is not disabled. On refusal, the
        // parent panel rolls its tab back.
        if (confirm)
        {
            FLbsManager.Instance.SetUsedLBS(true);
            if (!FLbsManager.Instance.isDisabledSharePosi)
            {
                FLbsManager.Instance.StopGps();
                FLbsManager.Instance.GetStartGPS(false, true, false, false);
            }
            else
            {
                FLbsManager.Instance.StopGps();
            }
            RefreshMask();
            RefreshDisablePosiTips();
            RefreshNearPersonList();
        }
        else
        {
            CancelOpenNearFriend();
        }
    }

    private void CancelOpenNearFriend()
    {
        // parentPanel is set only by Show, so before the first Show there is nothing to roll back.
        if (parentPanel == null)
        {
            return;
        }

        parentPanel.RollBackTog();
    }

    public void ShakeFuc(GameObject btn)
    {
        // Clicks during the local cooldown are dropped. Otherwise the daily-times request is sent
        // and the cooldown restarts from zero.
        if (isShakeBtnCD)
        {
            return;
        }

        FLbsManager.Instance.HandleShakeDailyTimesReq();

        interShakeTime = 0.0f;
        isShakeBtnCD = true;
    }

    public void RefreshPanelState()
    {
        // Does nothing while the panel is inactive or before the player has agreed to LBS, so the
        // event handlers can call it freely.
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        if (!FLbsManager.Instance.IsUsedLBS())
        {
            return;
        }

        //遮罩
        RefreshMask();

        //取消定位按钮
        RefreshDisablePosiTips();

        //没有附近的好友
        RefreshNoPersonTips();

        RefreshLocationShow();

        RefreshShowCannotGetGPS();
    }

    //刷新底部经纬度显示
    private void RefreshLocationShow()
    {
        // Shows the raw coordinates only after the manager reports that locating has finished.
        // Otherwise it shows a fixed English message.
        if (LbsNumLabel != null && FLbsManager.Instance)
        {
            if (FLbsManager.Instance.IsLocationFinished)
            {
                LbsNumLabel.text = "longitude:" + FLbsManager.Instance.Longitude + ",latitude:" + FLbsManager.Instance.Latitude;
            }
            else
            {
                LbsNumLabel.text = "can not get longitude and latitude!";
            }
        }
    }

    public void RefreshLocationSwitchState()
    {
        RefreshNearPersonList();
    }

    public void RefreshShowCannotGetGPS()
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        // The label is shown only when there is no finished location, no location request in
        // progress, and sharing is still enabled. In every other case it is hidden.
        if (!canNotGetLocationLabel)
        {
            return;
        }

        //本地无gps信息且GPS已关
        if (!FLbsManager.Instance.IsLocationFinished && !FLbsManager.Instance.IsGettingLocation && !FLbsManager.Instance.isDisabledSharePosi)
        {
            canNotGetLocationLabel.gameObject.SetActive(true);
            canNotGetLocationLabel.text = FTableMgr.Instance.GetPopMsgStr(722);
        }
        else
        {
            canNotGetLocationLabel.gameObject.SetActive(false);
        }
    }

    private void CannotGetLocationBack(bool confirm)
    {
        if (!confirm)
        {
            return;
        }

        // Marks shake as used, rolls back the parent tab, restarts GPS, and refreshes the mask and
        // tips. It acts only when the popup answer is confirm.
        FLbsManager.Instance.SetUsedShake(true);

        if (parentPanel != null)
        {
            parentPanel.RollBackTog();
        }
        FLbsManager.Instance.StopGps();
        FLbsManager.Instance.GetStartGPS(false, true, false, false);
        RefreshMask();

        RefreshDisablePosiTips();
        RefreshNoPersonTips();
    }

    public void RefreshNearPersonList()
    {
        // The list is rebuilt from the manager's dictionary keys, so the order follows that
        // dictionary's enumeration order. It must be rebuilt before BindDataSource, because the
        // item callback indexes into it by position.
        RefreshMask();
        lbsRoleChooseList.Clear();
        lbsRoleChooseList.AddRange(FLbsManager.Instance.lbsNearRoleDic.Keys);

        friendListScrollView.BindDataSource(lbsRoleChooseList.Count, UpdateListItemByIndex, GetAdjustIndex(lbsRoleChooseList));

        // Runs after the rebuild because its empty-list check reads lbsRoleChooseList.
        RefreshNoPersonTips();
    }

    //当前聊天的角色
    public int GetAdjustIndex(List<UInt64> showList)
    {
        // Returns the index passed to BindDataSource for the role in ClickNearFriendUID: two past
        // its position, capped at the last index. With 5 entries, a match at 1 gives 3 and a match
        // at 3 gives 4 (5 is capped). An empty list or no match gives 0.
        if (showList == null || showList.Count < 1)
        {
            return 0;
        }

        UInt64 targetUid = FFriendSysManager.Instance.ClickNearFriendUID;
        int lastIndex = showList.Count - 1;

        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i] == targetUid)
            {
                return ((i + 2) > lastIndex) ? lastIndex : i+2;
            }
        }

        return 0;
    }

    private void UpdateListItemByIndex(Transform tran, int index)
    {
        // index comes from the scroll view and is used directly on lbsRoleChooseList. Items
        // without an FUINearFriendListItem component are left untouched.
        FUINearFriendListItem item = tran.GetComponent<FUINearFriendListItem>();

        if (item != null)
        {
            item.SetData(lbsRoleChooseList[index]);
        }
    }

    public void OnMaleChange()
    {
        RefreshNearPersonList();
    }

    public void OnFemaleChange()
    {
        RefreshNearPersonList();
    }

    public void RefreshMask()
    {
        // The mask is first cleared, then set up again from the manager's flags. If both searching
        // and locating are true, the locating branch runs last and wins, so the location label is
        // shown instead of the near-friend label.
        if (getLocationMask)
        {
            getLocationMask.SetActive(false);
        }

        if (FLbsManager.Instance.isSearchingNearPerson)
        {
            if (getLocationMask)
            {
                getLocationMask.SetActive(true);
            }

            if (getLocationLabel)
            {
                getLocationLabel.gameObject.SetActive(false);
            }

            if (getNearFriLabel)
            {
                getNearFriLabel.gameObject.SetActive(true);
            }
        }

        if (FLbsManager.Instance.IsGettingLocation)
        {
            if (getLocationMask)
            {
                getLocationMask.SetActive(true);
            }

            if (getLocationLabel)
            {
                getLocationLabel.gameObject.SetActive(true);
            }

            if (getNearFriLabel)
            {
                getNearFriLabel.gameObject.SetActive(false);
            }

            return;
        }
    }

    private void RefreshDisablePosiTips()
    {
        if (FLbsManager.Instance.isDisabledSharePosi)
        {
            if (disableSharePosiTips)
            {
                disableSharePosiTips.SetActive(true);
            }
        }
        else
        {
            if (disableSharePosiTips)
            {
                disableSharePosiTips.SetActive(false);
            }
        }
    }

    private void RefreshNoPersonTips()
    {
        // The "no one nearby" label is shown only as the last case: sharing enabled, not locating,
        // not searching, location finished, and an empty list. Each earlier check hides it and
        // returns.
        if (FLbsManager.Instance.isDisabledSharePosi)
        {
            if (noNearPersonLabel)
            {
                noNearPersonLabel.gameObject.SetActive(false);
            }
            return;
        }

        if (FLbsManager.Instance.IsGettingLocation)
        {
            if (noNearPersonLabel)
            {
                noNearPersonLabel.gameObject.SetActive(false);
            }
            return;
        }

        if (FLbsManager.Instance.isSearchingNearPerson)
        {
            if (noNearPersonLabel)
            {
                noNearPersonLabel.gameObject.SetActive(false);
            }

            return;
        }

        if (!FLbsManager.Instance.IsLocationFinished)
        {
            if (noNearPersonLabel)
            {
                noNearPersonLabel.gameObject.SetActive(false);
            }

            return;
        }

        if (lbsRoleChooseList.Count > 0)
        {
            if (noNearPersonLabel)
            {
                noNearPersonLabel.gameObject.SetActive(false);
            }

            return;
        }

        if (noNearPersonLabel)
        {
            noNearPersonLabel.gameObject.SetActive(true);
        }
    }

    private void RfreshRefreshBtnStyle()
    {
        // During cooldown the button is disabled, and the remaining time is rounded into a format
        // string (for example, 4.6 becomes 5). Outside cooldown it is enabled and shows a fixed
        // table string.
        if (FLbsManager.Instance.isRefreshNearCD)
        {
            if (refreshUIBtn != null)
            {
                refreshUIBtn.isEnabled = false;
            }

            if (ButtonRefreshText != null)
            {
                ButtonRefreshText.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000021),
                    Mathf.RoundToInt(FLbsManager.Instance.restRefreshNearTime));
            }
        }
        else
        {
            if (refreshUIBtn != null)
            {
                refreshUIBtn.isEnabled = true;
            }

            if (ButtonRefreshText != null)
            {
                ButtonRefreshText.text = FTableMgr.Instance.GetPopMsgStr(890);
            }
        }
    }

    //刷新new摇一摇
    public void RefreshShakeNew()
    {
    }

    public void OnClickChooseMale(GameObject btn)
    {
        // Turning a toggle on always succeeds. Turning it off is refused while the other toggle is
        // already off, so at least one stays on. For example, with male on and female off, a click
        // on male returns and leaves it on.
        if (maleToggle == null)
        {
            return;
        }
        if (maleToggle.value == false)
        {
            maleToggle.SetState(true);
            RefreshNearPersonList();
        }
        else 
        {
            if (femaleToggle != null && femaleToggle.value == false)
            {
                return;
            }
            maleToggle.SetState(false);
            RefreshNearPersonList();
        }
    }

    public void OnClickChooseFemale(GameObject btn)
    {
        // Same rule as OnClickChooseMale with the roles swapped: female cannot be turned off while
        // male is off.
        if (femaleToggle == null)
        {
            return;
        }
        if (femaleToggle.value == false)
        {
            femaleToggle.SetState(true);
            RefreshNearPersonList();
        }
        else
        {
            if (maleToggle != null && maleToggle.value == false)
            {
                return;
            }
            femaleToggle.SetState(false);
            RefreshNearPersonList();
        }
    }

    public void RefreshFuc(GameObject btn)
    {
        // Refresh does nothing while position sharing is disabled. Otherwise the manager starts a
        // search, and the mask and tips are updated at once to show the searching state.
        if (FLbsManager.Instance.isDisabledSharePosi)
        {
            return;
        }

        FLbsManager.Instance.StartRefreshNearFriend();

        RefreshMask();
        RefreshNoPersonTips();
    }

    public void SetFuc (GameObject btn)
    {
        if (settingPanel)
        {
            settingPanel.Show();
        }
    }

    public void Hide()
    {
        // Clearing the flag makes the next Show restyle the refresh button from the current
        // cooldown state.
        isRefreshNormal = false;

        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        isRefreshNormal = false;
    }

    void OnEnable()
    {
        // Listeners are attached on enable and detached on disable, so events are only received
        // while the component is enabled. They are re-attached each time the object becomes active
        // again.
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
    }

    public int GetListenerPriority(uint eventKey)
    {
        // Same priority, -1, for every event key.
        return -1;
    }

    #region AddListenEvent

    public void AttachEvent()
    {
        //刷新附近的好友
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NearFriend_RefreshFriend);

        //刷新附近好友遮罩
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NearFriend_RefreshMask);

        //刷新附近好友列表
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NearFriend_RefreshFriendList);

        //刷新设置界面真人展示开关
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NearFriend_RefreshSetSwitch);

        //点击附近的好友定位
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NearFriend_ClickFiend);

        //刷新是否开启游戏定位
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.AllowLocationChange);

        //刷新附近好友行
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NearFriend_RefreshFriendRow);

        //刷新红点
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NearFocusHotPointRefresh);

        //刷新取消允许聊天
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.AllowChatSuccess);

        //摇一摇失败回包，摇一摇按钮特效结束，摇一摇cd结束，没有摇到人
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NearFriend_ShakeFailNoPerson);

        //摇一摇活动开启显示
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NearFriend_ShakeActiveShow);

        //服务器推送可以摇一摇信息 摇一摇红点 
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.NearFriend_ShakePush);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.NearFriend_RefreshFriend);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.NearFriend_RefreshMask);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.NearFriend_RefreshFriendList);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.NearFriend_RefreshSetSwitch);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.NearFriend_ClickFiend);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.AllowLocationChange);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.NearFriend_RefreshFriendRow);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.NearFocusHotPointRefresh);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.AllowChatSuccess);

        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.NearFriend_ShakeFailNoPerson);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.NearFriend_ShakeActiveShow);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.NearFriend_ShakePush);
    }

    public bool OnFireEvent(UInt32 key, object param1, object param2)
    {
        // Events are ignored while the object is inactive. Every path returns false, including
        // keys with no case.
        if (!this.gameObject.activeSelf)
        {
            return false;
        }

        switch (key)
        {
            case FEventDefine.NearFriend_RefreshFriend:
                {
                    RefreshNearPersonList();
                    RefreshPanelState();
                    break;
                }
            case FEventDefine.NearFriend_RefreshMask:
                {
                    // This key drives the shake result view, not the nearby list mask.
                    RefreshShakeFriendListAndShow();
                    break;
                }
            case FEventDefine.NearFriend_ShakeFailNoPerson:
                {
                    RefreshShakeCountEnd();
                    break;
                }
            case FEventDefine.NearFriend_RefreshFriendList:
                {
                    break;
                }
            case FEventDefine.NearFriend_RefreshSetSwitch:
                {
                    // The settings switch is refreshed only while the settings panel is visible.
                    // The nearby list and panel state are refreshed in any case.
                    if (settingPanel != null && settingPanel.gameObject.activeSelf)
                    {
                        settingPanel.RefreshPosiSwitchState();
                    }
                    RefreshNearPersonList();
                    RefreshPanelState();
                    break;
                }
            case FEventDefine.AllowChatSuccess:
                {
                    if (settingPanel != null && settingPanel.gameObject.activeSelf)
                    {
                        settingPanel.RefreshChatSwitchState();
                    }

                    RefreshNearPersonList();
                    break;
                }
            case FEventDefine.NearFriend_ClickFiend:
                {
                    RefreshShowCannotGetGPS();
                    RefreshPanelState();
                    break;
                }
            case FEventDefine.AllowLocationChange:
                {
                    RefreshShowCannotGetGPS();
                    RefreshPanelState();
                    break;
                }
            case FEventDefine.NearFriend_RefreshFriendRow:
                {
                    //聊天界面结束，前后左右倒滚
                    RefreshPanelState();
                    break;
                }
            case FEventDefine.NearFocusHotPointRefresh:
                {
                    RefreshHotPoint();
                    break;
                }
            case FEventDefine.NearFriend_ShakeActiveShow:
                {
                    // param1 is unboxed as a bool and param2 is read as an optional string. When
                    // the event is open, the shake panel is shown; when it is closed, the message
                    // is shown as a TIPS popup if present.
                    bool isOpen = (bool)param1;
                    string msg = param2 as string;
                    if (isOpen)
                    {
                        if (shakePanel != null)
                        {
                            shakePanel.Show(true);
                        }
                    }
                    else
                    {
                        if (msg != null && !string.IsNullOrEmpty(msg))
                        {
                            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, msg, 2.0f, 0.0f, 0.0f);
                        }
                    }
                    break;
                }
            case FEventDefine.NearFriend_ShakePush:
                {
                    RefreshShakeNew();
                    break;
                }
            case FEventDefine.ShakeDailyTimesRestore:
                {
                    RefreshShakeBtn();
                    RefreshHotPoint();
                    break;
                }
        }

        return false;
    }

    #endregion

    #region 摇一摇
    //摇一摇失败没有摇到人，摇一摇结束
    public void RefreshShakeCountEnd()
    {
        // Moves to the success panel only when the shake panel is visible, out of its cooldown, no
        // shake search is running, and the panel is in SHAKECDEND. With no shakePanel assigned,
        // those checks are skipped and the success panel is shown directly.
        if (shakePanel)
        {
            if (!shakePanel.gameObject.activeSelf)
            {
                return;
            }

            if (shakePanel.isShakeCD)
            {
                return;
            }

            if (FLbsManager.Instance.isSearchingShakePerson)
            {
                return;
            }

            if (shakePanel.panelState != FShakePanel.PanelState.SHAKECDEND)
            {
                return;
            }
        }

        if (shakeSuccessPanel)
        {
            shakeSuccessPanel.Show();

            if (shakePanel)
            {
                shakePanel.Hide();
            }
        }
    }

    public void RefreshShakeFriendListAndShow()
    {
        // If the success panel is already open, it is only refreshed. Otherwise the same gate as
        // RefreshShakeCountEnd applies, except that no check is made on isSearchingShakePerson.
        if (shakeSuccessPanel && shakeSuccessPanel.gameObject.activeSelf)
        {
            shakeSuccessPanel.Refresh();

            return;
        }

        if (shakePanel)
        {
            if (!shakePanel.gameObject.activeSelf)
            {
                return;
            }

            if (shakePanel.isShakeCD)
            {
                return;
            }

            if (shakePanel.panelState != FShakePanel.PanelState.SHAKECDEND)
            {
                return;
            }
        }

        if (shakeSuccessPanel)
        {
            shakeSuccessPanel.Show();

            if (shakePanel)
            {
                shakePanel.Hide();
            }
        }
    }
    #endregion
}
