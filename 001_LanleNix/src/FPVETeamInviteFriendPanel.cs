/*
 * Runs the team invite panel. Three tabs choose friends, guild members or nearby players, and the
 * chosen list is bound to the scroll view, which fills each row through UpdateItemInfo. Enabling
 * the panel clears invitees, may request guild member data, rebuilds the list and refreshes the
 * tab locks. Switching tabs records the previous tab, so declining to enable location for the
 * nearby tab can roll back to it. When a list is flagged stale, the panel sends a fetch and binds
 * zero rows; dispatcher events then rebind or refresh the list and update the locating tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FPVETeamInviteFriendPanel : MonoBehaviour, IEventListener
{
    public GameObject friendTogObject;
    public GameObject guildTogObject;
    public GameObject nearPersonTogObject;
    [Tooltip("附近的人锁")]
    public GameObject nearPersonLock;
    [Tooltip("战队锁")]
    public GameObject guildLock;
    public FScrollView scrollView;
    public GameObject getingPosiObj;

    /// <summary>
    /// These hold the tab now shown and the one before it. Both start at the friend tab, and
    /// RollBackTog uses them to undo a cancelled switch.
    /// </summary>
    GameObject nowTogObject;
    GameObject lastTogObject;

    List<FPVPFrienddata> inviteList;        //好友组队邀请对象
    List<FPVPFrienddata> inviteExList;      //好友组队离线邀请对象

    /// <summary>
    /// Registers this panel on the HUD and routes the clicks of all three tabs to OnTogInviteType.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.PVETeamInvitePanel = this;

        nowTogObject = friendTogObject;
        lastTogObject = friendTogObject;

        UIEventListener.Get(friendTogObject).onClick = OnTogInviteType;
        UIEventListener.Get(guildTogObject).onClick = OnTogInviteType;
        UIEventListener.Get(nearPersonTogObject).onClick = OnTogInviteType;
    }

    void OnEnable()
    {
        AttachEvent();
		// Invitees are cleared each time the panel opens. Guild member data is requested only when
		// the player is in a guild and that data has not been fetched yet.
		FTeamPVEMgr.Instance.ClearInvitee();
        if (FGuildManager.Instance && FGuildManager.Instance.IsAddedGuild() && !FGuildManager.Instance.isGetMemberInfo)
        {
            FGuildManager.Instance.HandleSelfGuildMemberInfoReq();
        }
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
        if (FFrontEndHUD.Instance != null)
        {
            // This clears the PVETeamInvitePanel slot set in Awake.
            FFrontEndHUD.Instance.PVETeamInvitePanel = null;
        }
    }

    void RefreshNearPersonLock()
    {
        if (nearPersonLock)
        {
            // The lock covers the nearby tab while the function is locked. Its click handler is
            // assigned only when none is set, so repeated enables keep the existing handler.
            if (FGlobalMiscData.Instance.CheckFuncLock((int)FunctionType.FT_OpenNearPersonInvite))
            {
                nearPersonLock.SetActive(true);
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
            // Same lock handling for the guild tab, driven by whether guilds are open.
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
    void OnLockClick(GameObject go)
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int)CommonClientErrorCode.UNFINISHCONDITION), 2f);
    }
    /// <summary>
    /// Restores the tab that was selected before the cancelled switch by setting its toggle and
    /// re-running OnTogInviteType. Example: from friends, tapping nearby sets last to friends and
    /// now to nearby; declining selects friends again and leaves last as nearby and now as friends.
    /// If the two match, the friend tab is selected.
    /// </summary>
    void RollBackTog()
    {
        if (lastTogObject == null) return;
        if (lastTogObject != nowTogObject)
        {
            UIToggle togTab = lastTogObject.GetComponent<UIToggle>();
            if (togTab == null) return;
            togTab.value = true;
            OnTogInviteType(lastTogObject);
        }
        else
        {
            UIToggle togTab = friendTogObject.GetComponent<UIToggle>();
            if (togTab == null) return;
            togTab.value = true;
            OnTogInviteType(friendTogObject);
        }
    }
    /// <summary>
    /// now and last are updated before the location check, so while the confirmation is pending the
    /// nearby tab already counts as current. If location use is off, the popup's answer goes to
    /// OpenNearFriendFuc and the list is not rebuilt yet.
    /// </summary>
    public void OnTogInviteType(GameObject object1)
    {
        lastTogObject = nowTogObject;
        nowTogObject = object1;

        if (object1 == nearPersonTogObject)
        {
            if (!FLbsManager.Instance.IsUsedLBS())
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(723), POPMSG_TYPE.OK_NO, string.Empty, OpenNearFriendFuc);
                return;
            }
        }

        UpdateList();
    }

    /// <summary>
    /// Confirming turns location use on and builds the nearby list; declining rolls the tab back.
    /// </summary>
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

    void GetInviteList()
    {
        // inviteExList is cleared on each call, so offline friends are appended only on the friend
        // tab; the guild and nearby tabs leave it null.
        inviteExList = null;
        if (nowTogObject == friendTogObject)//全部好友
        {
            inviteList = FPVPManger.Instance.InviteMgr.onlineFriendsList;
            inviteExList = FPVPManger.Instance.InviteMgr.pvePlatOfflineFriendList;
        }
        else if (nowTogObject == guildTogObject)//战队好友
        {
            inviteList = FPVPManger.Instance.InviteMgr.onlineGuildMemberlist;
        }
        else if (nowTogObject == nearPersonTogObject)//附近好友
        {
            inviteList = FPVPManger.Instance.InviteMgr.nearPersonList;
        }
    }

    /// <summary>
    /// ScrollView 刷新子项回调方法
    /// </summary>
    /// <param name="tran">Item 物体的Transform组件对象</param>
    /// <param name="index">Item 对应的下标</param>
    public void UpdateItemInfo(Transform tran, int index)
    {
        FPVETeamInviteFriendItem infoItem = tran.GetComponent<FPVETeamInviteFriendItem>();
        if (infoItem != null)
        {
            //item 对应的下标小于count的时候，正常赋值
            if (index < inviteList.Count)
            {
                // The row tag follows the active tab and must be set before setItemInfo, which
                // redraws the row straight away.
                if (nowTogObject == friendTogObject)
                {
                    infoItem.inviteFriendTag = MatchInviteSource.FRIEND_INVITE;
                }
                else if (nowTogObject == guildTogObject)
                {
                    infoItem.inviteFriendTag = MatchInviteSource.GUILD_MEMBER_INVITE;
                }
                else if (nowTogObject == nearPersonTogObject)
                {
                    infoItem.inviteFriendTag = MatchInviteSource.NEAR_FRIEND_INVITE;
                }
                infoItem.setItemInfo(inviteList[index]);
                return;
            }
            else if (inviteExList != null)//展示离线好友
            {
                // Rows after the online list map into the offline list. With 3 online and 2
                // offline friends, 5 rows are bound and row 4 reads inviteExList[1]. Rows in this
                // branch always get the friend tag.
                index = index - inviteList.Count;
                if (index >= 0 && index < inviteExList.Count)
                {
                    infoItem.inviteFriendTag = MatchInviteSource.FRIEND_INVITE;
                    infoItem.setItemInfo(inviteExList[index]);
                }
            }
        }
    }

    /// <summary>
    /// 绑定数据到ScrollView（用于经常更新数据的Scrow Item）
    /// </summary>
    public void UpdateList(bool isMemberChanged = false)
    {
        // Does nothing if the active tab has no list. When the online friend or guild list is
        // stale, a fetch is sent and zero rows are bound for now. Otherwise the friend tab binds
        // the online count plus the offline count.
        GetInviteList();
        if (inviteList == null)
        {
            return;
        }
        if (nowTogObject == friendTogObject)
        {
            if (!FPVPManger.Instance.InviteMgr.IsShoudUpdateOnLineFriend())
            {
                int cnt = inviteExList != null ? inviteExList.Count : 0;
                scrollView.BindDataSource(inviteList.Count + cnt, UpdateItemInfo,0);
            }
            else
            {
                FPVPManger.Instance.InviteMgr.SendGetOnlineFriends();
                scrollView.BindDataSource(0, UpdateItemInfo);
            }
        }
        else if (nowTogObject == guildTogObject)
        {
            if (!FPVPManger.Instance.InviteMgr.IsShouldUpdateOnlineGuildMember())
            {
                scrollView.BindDataSource(inviteList.Count, UpdateItemInfo,0);
            }
            else
            {
                FPVPManger.Instance.InviteMgr.SendGetGuilidOnlineMembers();
                scrollView.BindDataSource(0, UpdateItemInfo);
            }
        }
        else if (nowTogObject == nearPersonTogObject)
        {
            // Nearby rows are bound only when neither a location fix nor a search is running.
            // isMemberChanged binds the current list even when it is flagged for update.
            if (!FLbsManager.Instance.IsGettingLocation && !FLbsManager.Instance.isSearchingNearPerson)
            {
                if (isMemberChanged)
                {
                    scrollView.BindDataSource(inviteList.Count, UpdateItemInfo,0);
                }
                else if (!FPVPManger.Instance.InviteMgr.IsShouldUpdatePnlineNearFriend())
                {
                    scrollView.BindDataSource(inviteList.Count, UpdateItemInfo,0);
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

        // Runs after binding, so the locating tip matches the tab just shown.
        RefreshGetingPosiTips();
    }

    /// <summary>
    /// The locating tip is visible only on the nearby tab, and only while a location request is in
    /// progress.
    /// </summary>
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

    /// <summary>
    /// Recounts the online and offline entries and refreshes the current rows through
    /// RefreshCurrent instead of rebinding.
    /// </summary>
    public void RefreshList()
    {
        GetInviteList();
        if (inviteList == null)
        {
            return;
        }
        int cnt = inviteExList != null ? inviteExList.Count : 0;
        scrollView.RefreshCurrent(inviteList.Count + cnt);
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Invite cancellations refresh the rows. Guild member list updates rebind with
    /// isMemberChanged. Location events update only the tip, and only while the panel object is
    /// active. The method returns false in every case.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == FEventDefine.PVE_TEAM_INVITE_CANCELED_OR_REJECTED)
        {
            RefreshList();
        }

        if (key == FEventDefine.EGVE_GUILD_MEMBER_INFO_LIST_UPDATE)
        {
            UpdateList(true);
        }

        if (key == FEventDefine.LBS_GETING_LOCATION_SUCCEED ||
            key == FEventDefine.LBS_GETING_LOCATION_FAILURE ||
            key == FEventDefine.LBS_GETING_SEARCH_NEAR_PERSON_SUCCEED)
        {
            if (!gameObject.activeSelf) return false;
            RefreshGetingPosiTips();
        }
        return false;
    }



    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    /// <summary>
    /// Listeners are attached in OnEnable and detached in OnDisable and OnDestroy, so the
    /// registrations follow the panel's active state.
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EGVE_GUILD_MEMBER_INFO_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.PVE_TEAM_INVITE_CANCELED_OR_REJECTED);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.PVE_PVP_CREATE_SUC);

        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.LBS_GETING_LOCATION_SUCCEED);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.LBS_GETING_LOCATION_FAILURE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.LBS_GETING_SEARCH_NEAR_PERSON_SUCCEED);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGVE_GUILD_MEMBER_INFO_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PVE_TEAM_INVITE_CANCELED_OR_REJECTED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PVE_PVP_CREATE_SUC);

        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.LBS_GETING_LOCATION_SUCCEED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.LBS_GETING_LOCATION_FAILURE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.LBS_GETING_SEARCH_NEAR_PERSON_SUCCEED);
    }
}
