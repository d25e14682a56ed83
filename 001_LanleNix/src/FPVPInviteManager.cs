/*
 * Keeps the lists of players the local user can invite (online friends, online guild members,
 * nearby players) and the invites received from other players. The constructor registers handlers
 * for server replies. The friend and guild reply handlers each rebuild their list, start a
 * 10-second throttle that the IsShould checks read, and fire an asynchronous SNS page update. The
 * nearby list is rebuilt from the LBS manager's dictionary when the near-person event arrives.
 * Received invites sit in ReceiveInviteList, where the add methods update or replace an entry with
 * the same inviter id instead of adding a second one. OnDestroy undoes the registrations.
 */
using System.Collections.Generic;
using protocol;
using UnityEngine;

public class FPVPInviteManager : IEventListener
{
    /// <summary>
    /// Each friend reply assigns a new list to this field instead of clearing the old one, so a
    /// caller holding the earlier reference keeps the earlier contents.
    /// </summary>
    public List<FPVPFrienddata> onlineFriendsList = new List<FPVPFrienddata>();//可以邀请好友列表
    public Dictionary<ulong, FPVPFrienddata> dicOnlineFriend = new Dictionary<ulong, FPVPFrienddata>();
    public List<FPVPFrienddata> onlineGuildMemberlist = new List<FPVPFrienddata>();//可以邀请的工会列表
    /// <summary>
    /// Refilled after each friend reply with the same objects as onlineFriendsList, so a change to
    /// an entry's roomtype shows in both lists.
    /// </summary>
    public List<FPVPFrienddata> pvpOnlineFriendList = new List<FPVPFrienddata>(); //PVP面板显示的好友列表
    /// <summary>
    /// Entries built here carry only serData.ullFriendId; every other field of serData keeps its
    /// default value.
    /// </summary>
    public List<FPVPFrienddata> nearPersonList = new List<FPVPFrienddata>();      //可以邀请的附近玩家
    public List<FPVPFrienddata> allPlatFriendList = new List<FPVPFrienddata>();
    public List<FPVPFrienddata> pvePlatOfflineFriendList = new List<FPVPFrienddata>();//PVE 不在线好友列表
    public List<FPVPFrienddata> pvpPlatOfflineFriendList = new List<FPVPFrienddata>();//PVP 不在线好友列表
    /// <summary>
    /// Each change to this list through the methods below fires FRIEND_RESFRESH_INVITE_LIST
    /// synchronously, except when AddPVPRoomModeInviter is called with isRefresh false.
    /// </summary>
    public List<FReceiveInviteData> ReceiveInviteList = new List<FReceiveInviteData>();//存储收到所有的邀请

    /// <summary>
    /// Time.time value before which IsShoudUpdateOnLineFriend returns false; a successful friend
    /// reply sets it 10 seconds ahead.
    /// </summary>
    private float nextGetOnlineFriendTime;
    private float nextGetOnlineGuildMemberTime;
    /// <summary>
    /// Both add methods set this to true; nothing in this class sets it back to false.
    /// </summary>
    public bool IsHasNewInviter=false;

    /// <summary>
    /// The three handlers registered here must stay in step with the three removed in OnDestroy, or
    /// replies would keep reaching this instance after it is torn down.
    /// </summary>
    public FPVPInviteManager()
    {
        AttachEvent();
        FNetMsgManager.Instance.RegisterMsgHandler((int)SvrMsgType.MSGTYPE_C_CS_MATCH_REP, HandleGameSvrMatchRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((int)SvrMsgType.MSGTYPE_C_CS_GETFRIENDONLINE_REP, HandleGetOnlineFriends);
        FNetMsgManager.Instance.RegisterMsgHandler((int)SvrMsgType.MSGTYPE_C_CS_GET_GUILD_MEMBERONLINE_REP, HandleGetGuildOnlineMembers);
    }

    /// <summary>
    /// Only the near-person event is acted on; any other key is logged. Every path returns false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
             
            case FEventDefine.FEVENTS_LBS_UPDATE_NEAR_PERSON:
                RefreshInviteNearPersonList();
                // Fires even when the rebuild returned early, so the page then redraws with an
                // empty nearby list.
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.FEVENTS_UPDATE_SNS_PAGE, 0, 0);
                break;
            default:
                FDebug.Log("Unsolved key=" + key);
                break;
        }

        return false;
    }

    /// <summary>
    /// Leaves ReceiveInviteList, allPlatFriendList and both offline lists untouched, so received
    /// invites survive a reset.
    /// </summary>
    public void ResetInviteManager()
    {
        onlineFriendsList.Clear();
        onlineGuildMemberlist.Clear();
        pvpOnlineFriendList.Clear();
        // Zero lies at or below any Time.time, so the next IsShould check after a reset allows a
        // fresh request at once.
        nextGetOnlineFriendTime = 0;
        nextGetOnlineGuildMemberTime = 0;
        dicOnlineFriend.Clear();
        nearPersonList.Clear();
    }

    protected void OnDestroy()
    {
        DetachEvent();
        FNetMsgManager.Instance.UnRegisterMsgHandler((int)SvrMsgType.MSGTYPE_C_CS_MATCH_REP, HandleGameSvrMatchRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((int)SvrMsgType.MSGTYPE_C_CS_GETFRIENDONLINE_REP, HandleGetOnlineFriends);
        FNetMsgManager.Instance.UnRegisterMsgHandler((int)SvrMsgType.MSGTYPE_C_CS_GET_GUILD_MEMBERONLINE_REP, HandleGetGuildOnlineMembers);
    }

    #region IEventListener implementation

    public virtual void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEVENTS_LBS_UPDATE_NEAR_PERSON);
    }

    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENTS_LBS_UPDATE_NEAR_PERSON);
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    #endregion

    /// <summary>
    /// Only MATCH_DROP_LEVEL_DETAIL is forwarded, to the level manager. Because the default case
    /// also sets bProcessed, other operation types are ignored without a log. Returns false on
    /// every path.
    /// </summary>
    private bool HandleGameSvrMatchRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID == (int)SvrMsgType.MSGTYPE_C_CS_MATCH_REP)
        {
            bool bProcessed = false;
            MatchOpType apiType = (MatchOpType)pkg.stMatchRes.chOperation;
            switch (apiType)
            {                  
                case MatchOpType.MATCH_DROP_LEVEL_DETAIL: //多人pve掉落
                    FGameRoot.Instance.levelMgr.HandleTeamPveDropDetailRsp(pkg.stMatchRes.stMatchDataRes.stMultiPveSubDropShowRsp);
                    bProcessed = true;
                    break;

                default:
                    //do nothing
                    bProcessed = true;
                    break;
            }

            if (!bProcessed)
            {
                FDebug.LogError("HandleGameSvrRsp， failed to process oprType=" + (MatchOpType)pkg.stMatchRes.chOperation);
            }
        }
        else
        {
            FDebug.LogError("Invalid Msg Type=" + pkg);
        }

        return false;
    }

  
    //刷新数据
    #region
    public void RefreshInvitePlatFriendList(List<FriendNewBaseInfo> platFriendDetails)
    {
       
    }

    public void RefreshInviteNearPersonList()
    {
      
        // Cleared before the checks, so both early returns below leave the list empty rather than
        // stale.
        nearPersonList.Clear();
        FPVPFrienddata vmalldata = null;
        //刷新附近的人
        if (FLbsManager.Instance == null)
        {
            return;
        }
        if (FLbsManager.Instance.lbsNearRoleDic == null || FLbsManager.Instance.lbsNearRoleDic.Count == 0)
        {
            return;
        }
        // The dictionary keys are copied into a list so they can be read by index. Only ids are
        // taken, not the role values.
        List<ulong> nearPersonkeylist = new List<ulong>();
        nearPersonkeylist.AddRange(FLbsManager.Instance.lbsNearRoleDic.Keys);
        for (int i = 0; i < nearPersonkeylist.Count; i++)
        {
            vmalldata = new FPVPFrienddata();
            vmalldata.serData = new CSInviteFriendData();
            vmalldata.serData.ullFriendId = nearPersonkeylist[i];
            nearPersonList.Add(vmalldata);
        }
        return;
    }
     private void RefreshPlatOfflineFriend()
    {
    }

    #endregion

    //获取在线好友或工会成员
    #region

    public bool SendGetOnlineFriends()//获取在线好友
    {
        CSGetFriendOnlineListReq req = new CSGetFriendOnlineListReq();
        req.chEmpty = 0;

        int rt = FNetMsgManager.Instance.SendMsgToServer((int)SvrMsgType.MSGTYPE_C_CS_GETFRIENDONLINE_REQ, req);
        // A true result only means the send call returned zero or more. The list itself changes
        // later, in HandleGetOnlineFriends.
        return (rt >= 0);
    }

    public bool HandleGetOnlineFriends(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (int)SvrMsgType.MSGTYPE_C_CS_GETFRIENDONLINE_REP)
        {
            FDebug.LogError("invalid msgId=" + msgID);
            return false;
        }
        CSGetFriendOnlineListRsp rsp = pkg.stGetFriendOnlineListRsp;
        if (rsp.iEno != 0)
        {
            // An error reply shows a tip and returns before the throttle is set, so a new request
            // is allowed at once.
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno));
            return false;
        }

        this.nextGetOnlineFriendTime = Time.time + 10;
        // The previous list is kept only to carry each friend's roomtype into the rebuilt entry.
        List<FPVPFrienddata> oldonlineFriendsList = onlineFriendsList;
        onlineFriendsList = new List<FPVPFrienddata>();
        // Reads iRoleNum entries from astFriendList. A repeated id in the reply is dropped: for
        // ids [5, 7, 5] the list becomes [5, 7].
        for (int i = 0; i < rsp.iRoleNum; i++)
        {
            FPVPFrienddata FPVPFriend = new FPVPFrienddata();
            FPVPFriend.serData = rsp.astFriendList[i];
            bool isSelf = false;
            for (int m = 0; m < onlineFriendsList.Count; m++)
            {
                if (FPVPFriend.serData.ullFriendId == onlineFriendsList[m].serData.ullFriendId)
                {
                    isSelf = true;
                }
            }
            if (isSelf)
            {
                continue;
            }
            // Copies roomtype from the old entry with the same id. The object itself is new, so
            // any other field set on the old entry is lost.
            for (int k = 0; k < oldonlineFriendsList.Count; k++)
            {
                if (FPVPFriend.serData.ullFriendId == oldonlineFriendsList[k].serData.ullFriendId)
                {
                    FPVPFriend.roomtype = oldonlineFriendsList[k].roomtype;
                }
            }
            
            onlineFriendsList.Add(FPVPFriend);
        }
        // Refilled from the deduplicated list, so it holds the same count and order as
        // onlineFriendsList.
        pvpOnlineFriendList.Clear();
        for (int j = 0; j < onlineFriendsList.Count; j++)
        {
            pvpOnlineFriendList.Add(onlineFriendsList[j]);
        }

        RefreshPlatOfflineFriend();
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.FEVENTS_UPDATE_SNS_PAGE, 0, 0);
        return true;
    }


    public bool SendGetGuilidOnlineMembers()//获取工会成员
    {
        // Without a guild, nothing is sent and false is returned. The guild id is read only after
        // this check.
        if (!FGuildManager.Instance.IsAddedGuild())
        {
            return false;
        }

        CSGetGuildMemberOnlineListReq req = new CSGetGuildMemberOnlineListReq();
        req.ullGuildID = FGuildManager.Instance.mSelfGuildDetailInfo.ullID;
        int rt = FNetMsgManager.Instance.SendMsgToServer((int)SvrMsgType.MSGTYPE_C_CS_GET_GUILD_MEMBERONLINE_REQ, req);
        return (rt >= 0);
    }

    public bool HandleGetGuildOnlineMembers(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (int)SvrMsgType.MSGTYPE_C_CS_GET_GUILD_MEMBERONLINE_REP)
        {
            return false;
        }
        // pkg is a ref parameter. Checking it here keeps the field read below from running on a
        // null body.
        if(pkg == null)
        {
            FDebug.LogError("CSMsgBody is null in HandleGetGuildOnlineMembers");
            return false;
        }
        CSGetGuildMemberOnlineListRsp rsp = pkg.stGetGuildMemberOnlineListRsp;

        if (rsp.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno));
            return false;
        }
        // Unlike the friend handler, a member already in the old list is reused whole. Its serData
        // is not updated from this reply.
        List<FPVPFrienddata> oldonlineGuildMemberlist = onlineGuildMemberlist;
        onlineGuildMemberlist = new List<FPVPFrienddata>();
        nextGetOnlineGuildMemberTime = Time.time + 10;
        for (int i = 0; i < rsp.iRoleNum; i++)
        {
            // When FGuildManager.Instance converts to true, ids the guild manager does not hold as
            // members are skipped. Otherwise no filtering is done.
            if (FGuildManager.Instance && !FGuildManager.Instance.IsContainMember(rsp.astMemberList[i].ullFriendId))
            {
                continue;
            }
            bool isContain = false;
            for (int k = 0; k < oldonlineGuildMemberlist.Count; k++)
            {
                if (rsp.astMemberList[i].ullFriendId == oldonlineGuildMemberlist[k].serData.ullFriendId)
                {
                    isContain = true;
                    onlineGuildMemberlist.Add(oldonlineGuildMemberlist[k]);
                    break;
                }
            }
            if (isContain)
            {
                continue;
            }
            FPVPFrienddata FPVPFriend = new FPVPFrienddata();
            FPVPFriend.serData = rsp.astMemberList[i];
            onlineGuildMemberlist.Add(FPVPFriend);
        }
        // Example: old [A, B] and reply [B, C] give a new list of [the old B object, a new C]. The
        // old list is then emptied, so any other holder of it sees zero entries.
        oldonlineGuildMemberlist.Clear();
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.FEVENTS_UPDATE_SNS_PAGE, 0, 0);
        return true;
    }

    public bool SendGetNearPersonOnlineMembers()
    {
        return false;
    }

    #endregion

    /// <summary>
    /// Checks run in a fixed order and the first failure returns false with a warning. The
    /// FFrontEndHUD null check comes first, so the panel reads below only run when the HUD exists.
    /// </summary>
    public bool IsCanReciveInvite()
    {
        if (IsInPvpInvite()
            || FFrontEndHUD.Instance == null //主界面是否存在
            || FPVPManger.Instance.PlayerState != EMatchPlayerState.MATCH_PLAYER_STATE_NONE) //状态不是大厅
        {
            // The same warning is written whichever of the three conditions failed, showing the
            // invite flag and the player state.
            FDebug.LogWarning("Cann't accept invite, IsInPvpInvite=" + IsInPvpInvite()
                + ",FPVPManger.Instance.PlayerState=" + FPVPManger.Instance.PlayerState);
            return false;
        }
        if (FTeamPVEMgr.Instance.IsInTeamPVEInvite)
        {
            FDebug.LogWarning("Cann't accept invite, FTeamPVEMgr.Instance.IsInTeamPVEInvite is true");
            return false;
        }
        // The null test uses the _pvpCreateRoomPanel field, but the active test goes through the
        // PvpCreateRoomPanel property. The matching-layer check below follows the same pattern.
        if (FFrontEndHUD.Instance._pvpCreateRoomPanel != null && FFrontEndHUD.Instance.PvpCreateRoomPanel.gameObject.activeSelf) //PVP创建房间窗口是否出现
        {
            FDebug.LogWarning("Cann't accept invite, PvpCreateRoomPanel is active");
            return false;
        }
        if (FFrontEndHUD.Instance._PVPMatchingLayer != null && FFrontEndHUD.Instance.PVPMatchingLayer.gameObject.activeSelf)//PVP匹配界面是否出现
        {
            FDebug.LogWarning("Cann't accept invite, PVPMatchingLayer is active");
            return false;
        }
        if (FChallengeManager.isInSkipLvPanel//副本扫荡进行中
            || FGameRoot.Instance.levelMgr.isMopUpNow)
        {
           
            FDebug.LogWarning("Cann't accept invite, FChallengeManager.isInSkipLvPanel=" + FChallengeManager.isInSkipLvPanel
                + ",FGameRoot.Instance.levelMgr.isMopUpNow=" + FGameRoot.Instance.levelMgr.isMopUpNow);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Quits the application when isconfirm is true and does nothing otherwise.
    /// </summary>
    public void JumpDownload(bool isconfirm)
    {
        if (isconfirm)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Looks only in the friend system. An unknown id is logged and returned as its decimal string,
    /// so callers always get a non-null name.
    /// </summary>
    public string GetFriendName(ulong playerId)
    {
        FriendNewBaseInfo friend = null;
        friend = FFriendSysManager.Instance.GetFriendById(playerId);
        if (null != friend)
        {
            return FTableMgr.BytesToString(ref friend.stRoleBaseInfo.szName);
        }
        FPVPFileLogger.LogError("no such friend ,friendId=" + playerId);
        return playerId.ToString();
    }

    /// <summary>
    /// Tries friends, then guild members, then nearby players, then one-PK invitees, and the first
    /// hit wins. For an id found in none of them, the id itself is logged and returned as a string.
    /// </summary>
    public string GetInviterName(ulong playerId)
    {
        FriendNewBaseInfo friend = null;
        friend = FFriendSysManager.Instance.GetFriendById(playerId);
        if (null != friend)
        {
            return FTableMgr.BytesToString(ref friend.stRoleBaseInfo.szName);
        }

        FGuildMemberInfo guildMacMber = null;
        guildMacMber = FGuildManager.Instance.GetGuildMemberInfo(playerId);
        if (guildMacMber != null)
        {
            return guildMacMber.strName;
        }

        CSLbsRole nearPerson = null;
        nearPerson = FLbsManager.Instance.GetNearFriendRoleInfo(playerId);
        if (null != nearPerson)
        {
            return FTableMgr.BytesToString(ref nearPerson.szName);
        }

        FOnePKInvitee onePkFriend = null;
        onePkFriend = FTeamPVEMgr.Instance.GetOnePKInvitee(playerId);
        if (null != onePkFriend)
        {
            return onePkFriend.name;
        }
        FPVPFileLogger.LogError("no such inviter ,playerId=" + playerId);
        return playerId.ToString();
    }

    #region//刷新界面数据
    //刷新在线数据需要间隔10秒
    public bool IsShoudUpdateOnLineFriend()
    {
        // Example: a friend reply at Time.time 100 sets the next time to 110, so this returns
        // false at 105 and true from 110 on.
        if (Time.time < nextGetOnlineFriendTime)
        {
            return false;
        }
        return true;
    }

    public bool IsShouldUpdateOnlineGuildMember()
    {
        if (!FGuildManager.Instance.IsAddedGuild())
        {
            // Shows a tip looked up by a fixed message id. Returning false here means callers send
            // no guild request while the user is outside a guild.
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50055));
            return false;
        }
        if (Time.time < nextGetOnlineGuildMemberTime)
        {
            return false;
        }
        return true;
    }
    //刷新附近的人是服务器指定的间隔时间
    public bool IsShouldUpdatePnlineNearFriend()
    {
        if (FLbsManager.Instance == null)
        {
            return false;
        }
        if (FLbsManager.Instance.isDisabledSharePosi)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(743));
            return false;
        }
        if (!FLbsManager.Instance.StartRefreshNearFriend())
        {
            return false;
        }
        return true;
    }

    #endregion

    #region 可以接受邀请的时候，主界面右下角提示特效

    public void ShowBeInviteTips()
    {
        // Both the HUD and its tip are null-checked, so calling this before the HUD exists does
        // nothing.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPBeInviteTips != null)
        {
            FFrontEndHUD.Instance.PVPBeInviteTips.Show();
        }
    }

    #endregion

    #region //隐藏主界面右下角提示

    /// <summary>
    /// Hides the tip and the be-invited panel separately, each under its own null check, so one
    /// missing object does not stop the other from being hidden.
    /// </summary>
    public void HideBeInviteTips()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPBeInviteTips != null)
        {
            FFrontEndHUD.Instance.PVPBeInviteTips.gameObject.SetActive(false);
        }
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPbeInviteFriendPanel != null)
        {
            FFrontEndHUD.Instance.PVPbeInviteFriendPanel.gameObject.SetActive(false);
        }
    }
    #endregion

    #region//邀请相关

    /// <summary>
    /// True when either a PVE team or a PVP room is present. IsCanReciveInvite refuses invites in
    /// that case.
    /// </summary>
    public bool IsInPvpInvite()
    {
        if (FTeamPVEMgr.Instance.teamInfo != null || FPVPManger.Instance.RoomMgr.nowRoominfo != null)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// In PVP room mode the room's inviteeList decides; in any other mode the team PVE manager
    /// does. IsPlayerInTeam below splits the same way.
    /// </summary>
    public bool IsHasInvited(ulong palyerId)
    {
        if (FPVPManger.Instance.RoomMgr.IsPVPRoomMode())
        {
            return FPVPManger.Instance.RoomMgr.inviteeList.Contains(palyerId);
        }
        return FTeamPVEMgr.Instance.IsRoleHasInvite(palyerId);
    }
    
    public bool IsPlayerInTeam(ulong roleID)
    {
        if (FPVPManger.Instance.RoomMgr.IsPVPRoomMode())
        {
            return FPVPManger.Instance.RoomMgr.IsTeamHasplayer(roleID);
        }
        return FTeamPVEMgr.Instance.IsInNowTeam(roleID);
    }

    /// <summary>
    /// teaminfo must not be null, because its iRoomType is read on both paths. An existing entry
    /// for roleID is updated field by field in place, so references to it held elsewhere see the
    /// new values; otherwise a new entry is appended. Either way isRoomType ends up false.
    /// </summary>
    public void AddPVPTeamInviter(ulong roleID, TmpTeamInfo teaminfo,int source,byte[] szName,byte[] szHeadImgUrl,byte bGameVip,int dwCombatPower,int dwFirePower,int title)
    {
        IsHasNewInviter = true;
        for (int i = 0; i < ReceiveInviteList.Count; i++)
        {
            if (ReceiveInviteList[i].friendId == roleID)
            {
                ReceiveInviteList[i].roomtype = (RoomType)teaminfo.iRoomType;
                ReceiveInviteList[i].isRoomType = false;
                ReceiveInviteList[i].teamInfo = teaminfo;
                ReceiveInviteList[i].sourceType = source;
                ReceiveInviteList[i].szName = szName;
                ReceiveInviteList[i].szHeadImgUrl = szHeadImgUrl;
                ReceiveInviteList[i].bGameVip = bGameVip;
                ReceiveInviteList[i].dwCombatPower = dwCombatPower;
                ReceiveInviteList[i].dwFirePower = dwFirePower;
                ReceiveInviteList[i].titleID = title;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FRIEND_RESFRESH_INVITE_LIST, null, null);
                return;
            }
        }
       

        FReceiveInviteData data = new FReceiveInviteData();
        data.friendId = roleID;
        data.roomtype = (RoomType)teaminfo.iRoomType;
        data.isRoomType = false;
        data.teamInfo = teaminfo;
        data.sourceType = source;
        data.szName = szName;
        data.szHeadImgUrl = szHeadImgUrl;
        data.bGameVip = bGameVip;
        data.dwCombatPower = dwCombatPower;
        data.dwFirePower = dwFirePower;
        data.titleID = title;
        ReceiveInviteList.Add(data);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FRIEND_RESFRESH_INVITE_LIST, null, null);
        return;
    }

    /// <summary>
    /// data1 itself is changed, with isRoomType set to true, before it is stored. An existing entry
    /// with the same id is replaced by this object rather than updated. Passing isRefresh false
    /// stores the data without firing the refresh event.
    /// </summary>
    public void AddPVPRoomModeInviter(ulong roleID, FReceiveInviteData data1, bool isRefresh=true)
    {
        IsHasNewInviter = true;
        data1.isRoomType = true;
        for (int i = 0; i < ReceiveInviteList.Count; i++)
        {
            if (ReceiveInviteList[i].friendId == roleID)
            {
                ReceiveInviteList[i] = data1;
                if (isRefresh)
                {
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FRIEND_RESFRESH_INVITE_LIST, null, null);
                }
                return;
            }
        }
        ReceiveInviteList.Add(data1);

        if (isRefresh)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FRIEND_RESFRESH_INVITE_LIST, null, null);
        }
    }

    /// <summary>
    /// Returns the first entry whose friendId matches, or null when there is none.
    /// </summary>
    public FReceiveInviteData GetRecDataByRoleID(ulong roleID)
    {
        for (int i = 0; i < ReceiveInviteList.Count; i++)
        {
            if (roleID == ReceiveInviteList[i].friendId)
            {
                return ReceiveInviteList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Removes only the first matching entry and fires the refresh event. When no entry matches,
    /// nothing changes and no event fires.
    /// </summary>
    public void RemoveRoomInviter(ulong roleId)
    {
        for (int i = 0; i < ReceiveInviteList.Count; i++)
        {
            if (ReceiveInviteList[i].friendId == roleId)
            {
                ReceiveInviteList.RemoveAt(i);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FRIEND_RESFRESH_INVITE_LIST, null, null);
                return;
            }
        }
    }
    #endregion
}
