/*
 * Drives the invite-friends panel, which has three tabs: online friends, guild members and nearby
 * players. Selecting a tab sets nowTogObject, and GetInviteList picks that tab's lists from the
 * PVP invite manager. UpdateList binds the scroll view to their item count, or to zero while it
 * sends a fresh request or a location lookup is still running. UpdateItemInfo fills each row from
 * the main list first and, on the friend tab, from the offline platform friend list after it.
 * Dispatcher events rebind or refresh the list and update the locating hint. Opening the nearby
 * tab without location use asks for consent and rolls back to the earlier tab if refused.
 */
using protocol;

using System.Collections.Generic;
using UnityEngine;

public class FUIPVPInviteFriendPanel : MonoBehaviour,IEventListener {

    public GameObject friendTogObject;
    public GameObject guildTogObject;
    public GameObject nearPersonTogObject;

    [Tooltip("附近的人锁")]
    public GameObject nearPersonLock;

    [Tooltip("战队锁")]
    public GameObject guildLock;

    public FScrollView scrollView;

    [Tooltip("附近的人新标签")]
    public GameObject nearPersonNew;
    public GameObject getingPosiObj;
    /// <summary>
    /// Rows the scroll view shows first, taken from the invite manager for the current tab.
    /// </summary>
    List<FPVPFrienddata> inviteList;
    /// <summary>
    /// Rows appended after inviteList. Only the friend tab sets it; every other tab leaves it null.
    /// </summary>
    List<FPVPFrienddata> inviteExList;
    GameObject nowTogObject;
    /// <summary>
    /// Tab selected before the current one, used by RollBackTog when nearby consent is refused.
    /// </summary>
    GameObject lastTogObject;

    void Awake()
    {


        FFrontEndHUD.Instance.PVPInviteFriendPanel = this;
        this.gameObject.SetActive(false);

        // The friend tab is the starting tab, and both trackers point at it so a rollback always
        // has a target.
        nowTogObject = friendTogObject;
        lastTogObject = friendTogObject;
        UIEventListener.Get(friendTogObject).onClick = OnTogInviteType;
        UIEventListener.Get(guildTogObject).onClick = OnTogInviteType;
        UIEventListener.Get(nearPersonTogObject).onClick = OnTogInviteType;

        if(nearPersonTogObject != null)
        {
            UIEventListener.Get(nearPersonTogObject).onClick = OnTogInviteType;
        }
    }

    void OnEnable()
    {
        // Invitee selections from an earlier opening are cleared each time the panel is shown.
        FTeamPVEMgr.Instance.ClearInvitee();
        FPVPManger.Instance.RoomMgr.inviteeList.Clear();
        //战队成员需要得到信息 这跟UI是有关的 所以不放在数据层
        if (FGuildManager.Instance && FGuildManager.Instance.IsAddedGuild() && FGuildManager.Instance.isGetMemberInfo == false)
        {
            // Requested only while isGetMemberInfo is false. A later FES_REFRESH_GUILD_MEMBER
            // event rebinds the list with isMemberChanged set.
            FGuildManager.Instance.HandleSelfGuildMemberInfoReq();
        }
        // Listeners are attached before UpdateList sends any request, so events raised from then
        // on reach OnFireEvent.
        AttachEvent();
        UpdateList();
        RefreshNearPersonLock();
        RefreshGuildLock();
    }

    void OnDisable()
    {
        DetachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
        inviteList = null;

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.PVPInviteFriendPanel = null;
        }
    }

    #region ui refresh
    void RefreshNearPersonLock()
    {
        if (nearPersonLock)
        {
            if (FGlobalMiscData.Instance.CheckFuncLock((int)LockFuncType.Lf_NearbyFriend))
            {
                nearPersonLock.SetActive(true);

                // Assigns the handler only when none is set, so repeated refreshes do not replace
                // an existing one.
                if (UIEventListener.Get(nearPersonLock).onClick == null)
                {
                    UIEventListener.Get(nearPersonLock).onClick = OnLockClick;
                }
            }
            else
            {
                nearPersonLock.SetActive(false);
            }
        }
    }

    void RefreshGuildLock()
    {
        if (guildLock)
        {
            if (!FGuildManager.Instance.IsGuildOpen)
            {
                guildLock.SetActive(true);

                if (UIEventListener.Get(guildLock).onClick == null)
                {
                    UIEventListener.Get(guildLock).onClick = OnLockClick;
                }
            }
            else
            {
                guildLock.SetActive(false);
            }
        }
    }

    private void OnLockClick(GameObject go)
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232), 2);
    }

    private void RollBackTog()
    {
        if (lastTogObject == null)
        {
            return;
        }

        // Trace: on the friend tab, tapping nearby sets last = friend and now = nearby. Refusing
        // consent lands here, re-checks the friend toggle and calls OnTogInviteType, which leaves
        // last = nearby and now = friend.
        if (lastTogObject != nowTogObject)
        {
            UIToggle tog = lastTogObject.GetComponent<UIToggle>();

            if (tog == null)
            {
                return;
            }

            tog.value = true;

            OnTogInviteType(lastTogObject);
        }
        else
        {
            // When both trackers match there is no distinct earlier tab, so the friend tab is used
            // instead.
            UIToggle friendTog = friendTogObject.GetComponent<UIToggle>();

            if (friendTog == null)
            {
                return;
            }

            friendTog.value = true;

            OnTogInviteType(friendTogObject);
        }

    }

    public void OnTogInviteType(GameObject object1)
    {
        // The trackers move before the consent check, so nowTogObject already names the nearby tab
        // while the prompt is open.
        lastTogObject = nowTogObject;

        nowTogObject = object1;

        if (object1 == nearPersonTogObject && !FLbsManager.Instance.IsUsedLBS())
        {
            // Returns without calling UpdateList; the list is rebuilt only once OpenNearFriendFuc
            // gets a positive answer.
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(723), POPMSG_TYPE.OK_NO, string.Empty, OpenNearFriendFuc);
            return;
        }

        UpdateList();
    }

    void OpenNearFriendFuc(bool confirm)
    {
        if (confirm)
        {
            FLbsManager.Instance.SetUsedLBS(true);

            UpdateList();
        }
        else
        {
            CancelOpenNearFriend();
        }
    }

    void CancelOpenNearFriend()
    {
        RollBackTog();
    }

    public void UpdateItemInfo(Transform tran, int index)
    {

        FPVPFriendItem item = tran.GetComponent<FPVPFriendItem>();

        if (item != null)
        {

            // Indexes below inviteList.Count map straight into it, and the tag follows the current
            // tab.
            if (index < inviteList.Count)
            {

                if (nowTogObject == friendTogObject)
                {
                    item.inviteFriendTag = MatchInviteSource.MIS_FRIEND;
                }
                else if (nowTogObject == guildTogObject)
                {
                    item.inviteFriendTag = MatchInviteSource.MIS_GUILD;
                }
                else if (nowTogObject == nearPersonTogObject)
                {
                    item.inviteFriendTag = MatchInviteSource.MIS_NEARBY;
                }
                item.setItemInfo(inviteList[index]);
            }
            else 
            {
                if (inviteExList != null)
                {
                    // The index continues into the second list. For example, with 3 online
                    // friends, index 4 gives inviteExList[1]. Rows beyond both lists are left
                    // unchanged.
                    index -= inviteList.Count;
                    if (0 <= index && index < inviteExList.Count)
                    {
                        // Extra rows exist only on the friend tab, so they are always tagged as
                        // friends.
                        item.inviteFriendTag = MatchInviteSource.MIS_FRIEND;
                        item.setItemInfo(inviteExList[index]);
                    }
                }
            }
        }
    }

    void GetInviteList()
    {
        // Reset first so an offline list from the friend tab is not counted on another tab. If no
        // tab matches, inviteList keeps its old value.
        inviteExList = null;
        if (nowTogObject == friendTogObject)
        {
            inviteList = FPVPManger.Instance.InviteMgr.pvpOnlineFriendList;
            inviteExList = FPVPManger.Instance.InviteMgr.pvpPlatOfflineFriendList;
        }
        else if (nowTogObject == guildTogObject)
        {
            inviteList = FPVPManger.Instance.InviteMgr.onlineGuildMemberlist;
        }
        else if (nowTogObject == nearPersonTogObject)
        {
            inviteList = FPVPManger.Instance.InviteMgr.nearPersonList;
        }
    }

    public void UpdateList(bool isMemberChanged = false)
    {

        GetInviteList();

        if (inviteList == null)
        {
            return;
        }

        if (nowTogObject == friendTogObject)
        {
            // When the online friends are stale, a request is sent and the list is bound empty
            // until a later rebind or refresh.
            if (FPVPManger.Instance.InviteMgr.IsShoudUpdateOnLineFriend() == false)
            {
                int numEx = inviteExList != null ? inviteExList.Count : 0;
                scrollView.BindDataSource(inviteList.Count + numEx, UpdateItemInfo);
            }
            else
            {
                FPVPManger.Instance.InviteMgr.SendGetOnlineFriends();
                scrollView.BindDataSource(0, UpdateItemInfo);
            }
        }
        else if (nowTogObject == guildTogObject)
        {
            if (FPVPManger.Instance.InviteMgr.IsShouldUpdateOnlineGuildMember() == false)
            {
                scrollView.BindDataSource(inviteList.Count, UpdateItemInfo);
            }
            else
            {
                FPVPManger.Instance.InviteMgr.SendGetGuilidOnlineMembers();
                scrollView.BindDataSource(0, UpdateItemInfo);
            }
        }
        else if (nowTogObject == nearPersonTogObject)
        {
            // The nearby tab never sends a request here; it stays empty while a location fetch or
            // nearby search is running.
            if (FLbsManager.Instance.IsGettingLocation == false && !FLbsManager.Instance.isSearchingNearPerson)
            {
                // isMemberChanged binds the current count without consulting the staleness check.
                if (isMemberChanged)
                {
                    scrollView.BindDataSource(inviteList.Count, UpdateItemInfo);
                }
                else if (FPVPManger.Instance.InviteMgr.IsShouldUpdatePnlineNearFriend() == false)
                {
                    scrollView.BindDataSource(inviteList.Count, UpdateItemInfo);
                }
                else
                {
                    scrollView.BindDataSource(0, UpdateItemInfo);
                }
            }
            else
            {
                scrollView.BindDataSource(0, UpdateItemInfo);
            }
        }

        // Runs for every tab, so the locating hint is hidden whenever another tab is shown.
        RefreshGetingPosiTips();
    }

    public void RefreshGetingPosiTips()
    {
        if (getingPosiObj != null)
        {
            if (nowTogObject == nearPersonTogObject)
            {
                if (FLbsManager.Instance.IsGettingLocation)
                {
                    getingPosiObj.SetActive(true);
                }
                else
                {
                    getingPosiObj.SetActive(false);
                }
            }
            else
            {
                getingPosiObj.SetActive(false);
            }
        }
    }

    public void RefreshList()
    {
        GetInviteList();

        if (inviteList == null)
        {
            return;
        }
        int numEx = inviteExList != null ? inviteExList.Count : 0;
        // The count again includes the offline extras, and RefreshCurrent is called instead of
        // rebinding the data source.
        scrollView.RefreshCurrent(inviteList.Count + numEx);
    }

    public void OnClickClose()
    {
        this.gameObject.SetActive(false);
    }
    #endregion

    #region event

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == FEventDefine.FES_REFRESH_GUILD_MEMBER)
        {
            // Passing true matters only on the nearby tab; the friend and guild tabs still go
            // through their staleness checks and may send a new request.
            UpdateList(true);
            return true;
        }
        else if (key == FEventDefine.FES_NOTIFY_PVPINVITE_CB)
        {
            RefreshList();
            return true;
        }
        else if ((key == FEventDefine.FGE_LOCATION_INFO_CHANGED) ||
            (key == FEventDefine.FES_REQUEST_GET_NEAR_PERSON_FAILED) ||
            (key == FEventDefine.FGE_INPUT_LOCATION_INFO_CHANGED))
        {
            // Location events only touch the locating hint and are ignored while the panel is
            // hidden. They return false, unlike the two list events above.
            if (this.gameObject.activeSelf == false)
            {
                return false;
            }

            RefreshGetingPosiTips();
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {

        return -1;
    }

    public void AttachEvent()
    {

        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FES_REFRESH_GUILD_MEMBER);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FES_NOTIFY_PVPINVITE_CB);

        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FGE_LOCATION_INFO_CHANGED);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FGE_INPUT_LOCATION_INFO_CHANGED);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FES_REQUEST_GET_NEAR_PERSON_FAILED);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FES_REFRESH_GUILD_MEMBER);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FES_NOTIFY_PVPINVITE_CB);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FGE_LOCATION_INFO_CHANGED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FGE_INPUT_LOCATION_INFO_CHANGED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FES_REQUEST_GET_NEAR_PERSON_FAILED);
    }



    #endregion

}
