/*
 * Keeps the client-side friend data and sends friend, offline-event, hire and gift-invitation
 * requests through FNetMsgManager; five registered response handlers rebuild the cached tables
 * when replies arrive. Friend records live in per-category dictionaries keyed by gid (platform,
 * game, recommended, combined and power rank). SetListByPower regenerates the public lists from
 * those dictionaries, sorted by combat power, so anything that writes a dictionary must rebuild
 * afterwards. Handlers are added in Start and removed in OnDestroy; each one dispatches on the
 * reply's operation code, updates state, then fires FGameRoot.rootEventDispatcher events for the
 * UI. Some flows span several calls through shared fields: nowViewFriendId and RoleDetailReqType
 * steer detail replies, reHireFriendID drives hire retries, tempAddFriendGid carries an add-friend
 * request across a blacklist removal, and resetCode and resetCnt bound invitation retries.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using protocol;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Selects which table AddFriendToDic writes. qqFriend, gameFriend and recommendFriend each pick a
/// category dictionary, and all picks the combined friendInfoDic. Platform and game friends are
/// therefore written twice: once with their category and once with all.
/// </summary>
public enum AddFriendType
{
    qqFriend        =   0,
    gameFriend,
    recommendFriend,
    all,
}

public class FFriendSysManager : MonoBehaviour
{
    /// <summary>Friend request operations (protocol.FriendOpType).</summary>
    public enum E_FriendOperation
    {
        /// <summary>
        /// Gives protocol.FriendOpType.FriendOpType_FriendDetail a local enum name; it is the only
        /// member.
        /// </summary>
        ReqInfoDetail = protocol.FriendOpType.FriendOpType_FriendDetail,
    }

    /// <summary>
    /// Cooldown length in seconds for friend state refreshes. Update only counts the
    /// Refresh*StateCDTime properties down once a caller has set them and raised the matching flag.
    /// </summary>
    public const float REFRESH_FRIEND_STATE_CD  =   10f;

    // ---- 我的好友 ----
    public bool IsRefreshQQFriendStateCD { get; set; }  //QQ平台好友状态刷新CD
    /// <summary>
    /// Each IsRefresh...StateCD flag pairs with its ...CDTime seconds. Update decrements the time
    /// only while the flag is true, and at zero or below it clamps the time to 0 and clears the
    /// flag.
    /// </summary>
    public bool IsRefreshGameFriendStateCD { get; set; }    //游戏内好友状态刷新CD
    public float RefreshQQFriendStateCDTime { get; set; }    //QQ平台好友状态刷新CD秒数
    public float RefreshGameFriendStateCDTime { get; set; }  //游戏内好友状态刷新CD秒数

    /// <summary>
    /// These dictionaries are the source of truth, keyed by gid. The lists further down are rebuilt
    /// from them by SetListByPower, or by CreateBranchRecoFriendList for recommendations. The
    /// Del*Data methods are the exception: they patch a list and its dictionary together.
    /// </summary>
    private Dictionary<ulong, protocol.FriendNewBaseInfo> qqFriendInfoDic = new Dictionary<ulong, FriendNewBaseInfo>();    //平台好友表
    private Dictionary<ulong, protocol.FriendNewBaseInfo> gameFriendInfoDic = new Dictionary<ulong, FriendNewBaseInfo>();    //游戏好友表
    private Dictionary<ulong, protocol.FriendNewBaseInfo> recommendFriendInfoDic = new Dictionary<ulong, FriendNewBaseInfo>();   //推荐好友总列表
    /// <summary>
    /// Invite state for each recommended gid. AddFriendToDic resets it to noneSend every time a
    /// recommendation reply carries the gid again.
    /// </summary>
    private Dictionary<ulong, RecommendFriendType> recommendFriendTypeDic = new Dictionary<ulong, RecommendFriendType>();  //推荐列表好友状态
    /// <summary>
    /// Union of platform and game friends. IsFriend, GetFriendById and the power comparers read
    /// only this table, so a gid missing here counts as not a friend and sorts with power 0.
    /// </summary>
    private Dictionary<ulong, protocol.FriendNewBaseInfo> friendInfoDic = new Dictionary<ulong, FriendNewBaseInfo>();    //好友总列表
    /// <summary>
    /// Price, free-hire time and CD per friend, built by AddPowerRankDic; SetListByPower copies the
    /// entries into powerRankList and sorts them.
    /// </summary>
    private Dictionary<ulong, PowerRankExt> powerRankDic = new Dictionary<ulong, PowerRankExt>();   //好友战力排行表
    /// <summary>
    /// Online status per role id, filled by HandleFriendStateRsp. GetFriendState reports
    /// OnlineStatusType_OFFLINE for ids not present yet.
    /// </summary>
    private Dictionary<ulong, UInt16> friendStateDic = new Dictionary<ulong, UInt16>();   //好友状态

    private List<protocol.FriendNewBaseInfo> qqFriendInfoList = new List<protocol.FriendNewBaseInfo>();   //qq好友列表
    private List<protocol.FriendNewBaseInfo> gameFriendInfoList = new List<protocol.FriendNewBaseInfo>();   //游戏好友列表
    private List<protocol.FriendNewBaseInfo> recommendFriendInfoList = new List<protocol.FriendNewBaseInfo>(); //推荐好友总列表
    /// <summary>
    /// Each of the five branch lists receives every fifth entry of recommendFriendInfoList, dealt
    /// in turn by CreateBranchRecoFriendList.
    /// </summary>
    private List<protocol.FriendNewBaseInfo> recommendPKFriendInfoList = new List<protocol.FriendNewBaseInfo>(); //推荐好友PK列表
    private List<protocol.FriendNewBaseInfo> recommendFreePKFriendInfoList = new List<protocol.FriendNewBaseInfo>(); //推荐好友免费体验列表
    private List<protocol.FriendNewBaseInfo> recommendCHLGFriendInfoList = new List<protocol.FriendNewBaseInfo>(); //推荐好友挑战列表
    private List<protocol.FriendNewBaseInfo> recommendHireFriendInfoList = new List<protocol.FriendNewBaseInfo>(); //推荐好友招募列表
    private List<protocol.FriendNewBaseInfo> recommendMultPVEFriendInfoList = new List<protocol.FriendNewBaseInfo>();//推荐好友组队列表
    private List<protocol.FriendNewBaseInfo> friendInfoList = new List<protocol.FriendNewBaseInfo>();   //好友列表

    // ---- 招募数据 ----
    private WeaponDetail_TssSdt hireFriendMainWeaponDetail = new WeaponDetail_TssSdt();
    /// <summary>
    /// Hire data for the friend being hired, set by a successful employ reply or by
    /// SetHireFriendDetail. The properties below return these references directly, so callers see a
    /// later replacement only by reading the property again.
    /// </summary>
    private WeaponDetail_TssSdt hireFriendSubWeaponDetail = new WeaponDetail_TssSdt();
    private protocol.TeamMemberDetail hireFriendDetail = new TeamMemberDetail();
    public WeaponDetail_TssSdt HireFriendSubWeaponDetail
    {
        get
        {
            return hireFriendSubWeaponDetail;
        }
    }
    public WeaponDetail_TssSdt HireFriendMainWeapon
    {
        get
        {
            return hireFriendMainWeaponDetail;
        }
    }
    public TeamMemberDetail HireFriendDetail
    {
        get
        {
            return hireFriendDetail;
        }
    }

    /// <summary>
    /// Each list property returns the live internal list. SetListByPower clears and refills it in
    /// place, so a held reference shows the new contents, and any edit by a caller changes this
    /// cache.
    /// </summary>
    public List<protocol.FriendNewBaseInfo> QQFriendInfoList
    {
        get
        {
            return qqFriendInfoList;
        }
    }

    public List<protocol.FriendNewBaseInfo> GameFriendInfoList
    {
        get
        {
            return gameFriendInfoList;
        }
    }

    public List<protocol.FriendNewBaseInfo> RecommendFriendInfoList
    {
        get
        {
            return recommendFriendInfoList;
        }
    }

    public List<protocol.FriendNewBaseInfo> FriendInfoList
    {
        get
        {
            return friendInfoList;
        }
    }



    // ---- 好友申请 ----
    private List<protocol.CSOfflineEvent> friendApplyList = new List<CSOfflineEvent>();

    /// <summary>
    /// Applications sorted newest first by SortFriendApply, upserted by iEventId and removed one at
    /// a time by DelFriendApply.
    /// </summary>
    public List<protocol.CSOfflineEvent> FriendApplyList
    {
        get
        {
            return friendApplyList;
        }
    }

    /// <summary>
    /// Taken from the server's iNotReadNum on a full fetch and raised by one for each pushed
    /// application. Only the public setter lowers it.
    /// </summary>
    private int friendApplyUnReadNum = 0;       //好友申请未读新增条数
    public int FriendApplyUnReadNum
    {
        get
        {
            return friendApplyUnReadNum;
        }
        set
        {
            friendApplyUnReadNum = value;
        }
    }

    /// <summary>
    /// Gid whose detail reply should open the friend view. UpdateAreaFriendDetail compares each
    /// incoming detail against it, and GetNowShowFriendData and the GetNow* helpers read
    /// AreaPlayerDetailList at this key.
    /// </summary>
    private ulong mCurViewFriendUID = 0;        //当前查看信息的好友ID
    public ulong nowViewFriendId
    {
        get
        {
            return mCurViewFriendUID;
        }
        set
        {
            mCurViewFriendUID = value;
        }
    }

    private ulong clickNearFriendUID = 0;       //点击的周边好友ID
    public ulong ClickNearFriendUID
    {
        get
        {
            return clickNearFriendUID;
        }
        set
        {
            clickNearFriendUID = value;
        }
    }

    /// <summary>
    /// Cache of FriendDetailRes replies keyed by role id. Each reply upserts its entry, and
    /// ApplyFriendList empties the cache.
    /// </summary>
    public Dictionary<ulong, FriendDetailRes> AreaPlayerDetailList = new Dictionary<ulong, FriendDetailRes>();

    /// <summary>
    /// Retry count and target gid for the employ request. ReqHireFriend resets the count and stores
    /// the gid, and HandleHireFriendRsp retries a loading error at most three times through
    /// ReReqHireFriend.
    /// </summary>
    int reHireFriendNum = 0;
    ulong reHireFriendID = 0;
    /// <summary>
    /// Decides what UpdateAreaFriendDetail does with a detail for the viewed gid: 1 routes it to
    /// the expedition hire flow, and any other value opens the friend info state. Every detail
    /// reply resets it to 0, so it must be set again before each request.
    /// </summary>
    private int roleDetailReqType = 0;      //请求角色详细信息类型 （0，查看好友角色信息界面  1，切换招募武器及列表界面）
    public int RoleDetailReqType
    {
        get
        {
            return roleDetailReqType;
        }
        set
        {
            roleDetailReqType = value;
        }
    }

    public static FFriendSysManager Instance
    {
        get
        {
            // Resolves through FGameRoot on every access, with no static field of its own. It
            // always follows whatever FGameRoot.Instance.friendSysManager currently points to.
            return FGameRoot.Instance.friendSysManager;
        }
    }

    /// <summary>
    /// Stamina gift cooldown per friend: remaining seconds plus the local second at which they were
    /// recorded. GetFriendHealthLeaveTime reads this table.
    /// </summary>
    private Dictionary<ulong, FFriendHealthInfo> friendHealthInfo = new Dictionary<ulong, FFriendHealthInfo>();

    public List<PowerRankExt> powerRankList = new List<PowerRankExt>();

    /// <summary>
    /// Whole seconds, taken from DateTime.Now ticks, at the last hire-related update for each gid.
    /// AddPowerRankDic writes entries, HandleHireFriendRsp refreshes existing ones,
    /// DelPowerRankList removes one, and InitHealthData clears them all.
    /// </summary>
    public Dictionary<ulong, long> friendHireCDTimer = new Dictionary<ulong, long>();

    // ---- 好友体力分享 ----
    public ulong CacheGiveHealthFriend = 0;        //赠送体力好友ID

    /// <summary>
    /// Maps score to gid, kept in ascending score order by SortedList. ResortBeyondFriendList fills
    /// it and GetChallengeWillBeyondFriend consumes it from the low end. Keys must be unique, so a
    /// score already present cannot be added again.
    /// </summary>
    public SortedList friendBeyondQueue = new SortedList();       //经典挑战超越好友列表(分数,ID)

    /// <summary>
    /// Record describing the local player in the beyond queue. ResortBeyondFriendList writes its
    /// gid, score, openid and display name, and GetChallengeWillBeyondFriend returns it when the
    /// next target is the player.
    /// </summary>
    public protocol.FriendNewBaseInfo mySelfBaseInfo = new FriendNewBaseInfo();

    /// <summary>
    /// Gid whose add-friend request waits for a blacklist removal; 0 means nothing is waiting.
    /// </summary>
    private ulong tempAddFriendGid;

    /// <summary>
    /// Copied from iOffInviteCD of each GetFriendInfoList reply.
    /// </summary>
    [HideInInspector]
    public int OfflineInviteCD;

    /// <summary>
    /// blacklist and dicBlacklist hold the same CSBlackListItem objects. Every add, remove and
    /// rebuild below updates both, so the list keeps display order and the dictionary answers
    /// lookups by ullRoleId.
    /// </summary>
    [HideInInspector]
    public List<CSBlackListItem> blacklist = new List<CSBlackListItem>();
    [HideInInspector]
    public Dictionary<ulong, CSBlackListItem> dicBlacklist = new Dictionary<ulong, CSBlackListItem>();

    /// <summary>
    /// Last GetInvitationInfo reply. It is null after ApplyFriendList until the next reply arrives.
    /// </summary>
    [HideInInspector]
    public CSGiftInvitationGetInvitationInfoRsp invitationInfo;

    // ---- 2D miniGame ----
    //HUB点击入口
    private ulong resetCode = 0;
    /// <summary>
    /// resetCode holds the invitation code to resend and resetCnt counts retries.
    /// HandleAcceptPlayerInviteReq allows two retries.
    /// </summary>
    private ulong resetCnt = 0;

    // ---- Unity Func ----
    // Use this for initialization
    void Start()
    {
        // Handlers are added at Start, so replies that reach FNetMsgManager before this component
        // starts are not seen here.
        RegisterMsgHandle();
    }
	
	// Update is called once per frame
	void Update()
    {
        // Counts each cooldown down by frame time while its flag is set. Example: starting at 10
        // seconds at 60 fps, each frame subtracts about 0.0167, so the flag clears after about 600
        // frames with the time clamped to 0.
        if(IsRefreshQQFriendStateCD == true)
        {
            RefreshQQFriendStateCDTime -= Time.deltaTime;
            if (RefreshQQFriendStateCDTime <= 0f)
            {
                RefreshQQFriendStateCDTime = 0f;
                IsRefreshQQFriendStateCD = false;
            }
        }

        if (IsRefreshGameFriendStateCD == true)
        {
            RefreshGameFriendStateCDTime -= Time.deltaTime;
            if (RefreshGameFriendStateCDTime <= 0f)
            {
                RefreshGameFriendStateCDTime = 0f;
                IsRefreshGameFriendStateCD = false;
            }
        }
    }

    void OnDestroy()
    {
        // Removes exactly the five handlers that Start added, using the same methods. A new
        // Register call needs a matching UnRegister here.
        UnRegisterMsgHandle();
    }

    // ---- Func ----
    /// <summary>
    /// 注册网络协议处理回调
    /// </summary>
    private void RegisterMsgHandle()
    {
        // The five handlers cover friend replies, offline events (friend applications), employ
        // replies, gift-invitation replies and gift-invitation notifications.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_FRIEND_RES, HandleFriendSysResRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_OFFLINEEVENT_RES, HandleFriendApplyResRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_EMPLOY_ROLE_RSP, HandleHireFriendRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_GIFT_INVITATION_RSP, HandleInvitePlayerRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_GIFT_INVITATION_NOTIFY, HandleInvitePlayerNotify);
    }

    /// <summary>
    /// 注销网络协议处理回调
    /// </summary>
    private void UnRegisterMsgHandle()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_FRIEND_RES, HandleFriendSysResRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_OFFLINEEVENT_RES, HandleFriendApplyResRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_EMPLOY_ROLE_RSP, HandleHireFriendRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_GIFT_INVITATION_RSP, HandleInvitePlayerRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_GIFT_INVITATION_NOTIFY, HandleInvitePlayerNotify);
    }

    /// <summary>
    /// 清除好友数据
    /// </summary>
    public void ClearAllData()
    {
        //clear game friend state
        RefreshGameFriendStateCDTime = 0f;
        // Stops both refresh cooldowns and drops cached online states. Friend tables,
        // applications, blacklist and hire data stay; ApplyFriendList clears most of those.
        IsRefreshGameFriendStateCD = false;
        //clear qq friend state
        RefreshQQFriendStateCDTime = 0f;
        IsRefreshQQFriendStateCD = false;

        friendStateDic.Clear();
    }

    /// <summary>
    /// 获取好友申请列表请求
    /// </summary>
    public void ApplyFriendApplyList()
    {
        CSOflnEvtReq req = new CSOflnEvtReq();
        // Op 1 asks for the application list. HandleFriendApplyResRsp handles the reply as case 1
        // and replaces friendApplyList.
        req.chOp = 1;

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_OFFLINEEVENT_REQ, req, null);
    }

    /// <summary>
    /// 获取好友列表请求
    /// </summary>
    public void ApplyFriendList()
    {
        CSFriendReq req = new CSFriendReq();
        // Every friend, recommendation, power, blacklist, beyond and detail table is emptied
        // before op 10 goes out, so readers see empty friend data until replies refill it.
        // friendStateDic, friendApplyList, friendHealthInfo, friendHireCDTimer and the hire data
        // are not touched here.
        req.chOperation = 10;

        qqFriendInfoDic.Clear();
        gameFriendInfoDic.Clear();
        friendInfoDic.Clear();
        powerRankDic.Clear();
        recommendFriendInfoDic.Clear();
        recommendFriendTypeDic.Clear();

        qqFriendInfoList.Clear();
        gameFriendInfoList.Clear();
        friendInfoList.Clear();
        powerRankList.Clear();
        recommendFriendInfoList.Clear();
        recommendPKFriendInfoList.Clear();
        recommendFreePKFriendInfoList.Clear();
        recommendCHLGFriendInfoList.Clear();
        recommendHireFriendInfoList.Clear();
        recommendMultPVEFriendInfoList.Clear();
        blacklist.Clear();
        dicBlacklist.Clear();
        friendBeyondQueue.Clear();
        AreaPlayerDetailList.Clear();

        invitationInfo = null;
        resetCode = 0;
        resetCnt = 0;
        
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FRIEND_REQ, req, null);
    }

    /// <summary>
    /// 获取好友完整数据请求
    /// </summary>
    /// <param name="friendIdList">好友ID列表</param>
    /// <param name="isGameFriend"></param>
    public void HandleGetFriendInfoByIdListReq(List<ulong> friendIdList, bool isGameFriend)
    {
        // Nothing is sent for a null or empty list, which is what HandleIDList passes when it
        // finds no new ids.
        if (friendIdList == null || friendIdList.Count == 0) return;

        protocol.CSFriendReq req = new protocol.CSFriendReq();
        req.chOperation = 15;

        req.stFriendDataReq = new CSFriendDataReq();
        req.stFriendDataReq.stFriendGetInfoByIdReqData = new CSFriendGetInfoByIdReqData();
        // The reply carries bIsInnerFriend back, and HandleFriendSysResRsp uses it to file the
        // returned records as game friends (1) or platform friends (0).
        req.stFriendDataReq.stFriendGetInfoByIdReqData.bIsInnerFriend = (byte)(isGameFriend == true ? 1 : 0);

        req.stFriendDataReq.stFriendGetInfoByIdReqData.iRoleNum = friendIdList.Count;
        req.stFriendDataReq.stFriendGetInfoByIdReqData.FriendIdList = friendIdList.ToArray();

        FFileLogger.Log("FFriendSysManager::HandleGetFriendInfoByIdListReq() isGameFriend:" + isGameFriend);
        // Unlike the other requests here, this one passes GetFriendInfoByIdListTimeoutHandle as
        // its timeout callback, along with three extra flags to FNetMsgManager.
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FRIEND_REQ, req, GetFriendInfoByIdListTimeoutHandle, false, false, true);
    }

    /// <summary>
    /// 获取好友完整数据超时回调
    /// </summary>
    /// <param name="timeOutType">超时类型</param>
    /// <param name="msgID">消息ID</param>
    public void GetFriendInfoByIdListTimeoutHandle(FTimeOutType timeOutType, ushort msgID)
    {
        // Only FTimeOutType.TimeOut is logged. Other timeout types are ignored, and nothing is
        // retried in either case.
        switch(timeOutType)
        {
            case FTimeOutType.TimeOut:
                FFileLogger.LogError("FFriendSysManager::GetFriendInfoByIdListTimeoutHandle() get friend data by friendId timeout");
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 发送添加好友请求
    /// </summary>
    /// <param name="friendId">好友ID</param>
    public bool ApplyAddFriend(ulong friendId,bool isAI = false)
    {
        // Checks run in order: AI target, blacklist, existing friendship, then a cap of 100 game
        // friends. An AI target gets pop message 383 and returns true without any request; the
        // FriendOpType_FriendAdd reply shows the same message id.
        if (isAI == true)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(383), 2f);
            return true;
        }

        // For a blacklisted gid this shows a confirm dialog and returns false. If the player
        // confirms, the removal reply calls ApplyAddFriend again for the same gid.
        if (RemoveIfInBlacklist(friendId))
            return false;

        if (IsFriend(friendId) == true)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(384), 2f);
            return false;
        }
         
        // Counts only gameFriendInfoList, so platform friends do not count toward the limit of
        // 100.
        if (FFriendSysManager.Instance.GameFriendInfoList.Count >= 100)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(373), 2f);
            return false;
        }

        // Op 8 carries the target gid. The method returns true once the request is handed to
        // FNetMsgManager, before any reply.
        CSFriendReq req = new CSFriendReq();
        req.chOperation = 8;
        CSFriendDataReq dataReq = new CSFriendDataReq();
        FriendAddReq addReq = new FriendAddReq();
        addReq.ullRoldID = friendId;
        dataReq.stFriendAddReq = addReq;
        req.stFriendDataReq = dataReq;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FRIEND_REQ, req, null);
        return true;
    }

    /// <summary>
    /// 发送删除好友请求
    /// </summary>
    /// <param name="friendId">好友ID</param>
    public void ApplyDelFriend(ulong friendId)
    {
        CSFriendReq req = new CSFriendReq();
        // Op 9 with the target gid. Local tables change only when the FriendOpType_DelFriend reply
        // reaches DelGameFriend.
        req.chOperation = 9;
        CSFriendDataReq dataReq = new CSFriendDataReq();
        FriendDelReq delReq = new FriendDelReq();
        delReq.ullRoldID = friendId;
        dataReq.stFriendDelReq = delReq;
        req.stFriendDataReq = dataReq;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FRIEND_REQ, req, null);
    }

    /// <summary>
    /// 发送同意好友申请请求
    /// </summary>
    /// <param name="friendApplyID">申请ID</param>
    /// <param name="type">指定类型</param>
    /// <param name="isAgree">是否同意</param>
    public void FriendApplyOperation(int friendApplyID, byte type, bool isAgree)
    {
        CSOflnEvtReq req = new CSOflnEvtReq();
        req.chOp = 3; //处理一条指定类型的离线事件

        CSOflnEvtReqData reqData = new CSOflnEvtReqData();
        CSOflnEvtHandleReqData handleData = new CSOflnEvtHandleReqData();
        handleData.iEventId = friendApplyID;    //处理ID
        handleData.bEventType = type;    //事件类型 （1，添加好友）

        OflnEvtHandleData addFriData = new OflnEvtHandleData();
        // 1 accepts the application and 0 declines it. friendApplyList is not changed by this
        // request.
        addFriData.bIsAgreeAddFriReq = (byte)(isAgree == true ? 1 : 0);
        handleData.stHandleData = addFriData;

        reqData.stOflnEvtHandleReqData = handleData;
        req.stDataReq = reqData;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_OFFLINEEVENT_REQ, req, null);
    }

    /// <summary>
    /// 一键阅读好友申请请求
    /// </summary>
    public void ReadAllFriendApply()
    {
        CSOflnEvtReq req = new CSOflnEvtReq();
        // Op 4 carries no payload. friendApplyUnReadNum keeps its local value after this call.
        req.chOp = 4;   //接受请求后需要把所有已经读取过的消息都改成已读

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_OFFLINEEVENT_REQ, req, null);
    }

    /// <summary>
    /// 删除指定类型的所有好友申请请求
    /// </summary>
    public void DelAllFriendApply()
    {
        CSOflnEvtReq req = new CSOflnEvtReq();
        req.chOp = 5;   //指定类型的事件的操作类型 （5，删除所有指定类型的已读取的离线事件）

        req.stDataReq = new CSOflnEvtReqData();
        req.stDataReq.stOflnEvtDelTypeReq = new CSOflnEvtDelTypeReq();
        req.stDataReq.stOflnEvtDelTypeReq.bEventType = 1;    //事件类型 （1，好友申请）

        // Only the request is sent; friendApplyList is not changed here.
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_OFFLINEEVENT_REQ, req, null);
    }

    /// <summary>
    /// 好友相关操作请求
    /// </summary>
    /// <param name="openid">好友openid</param>
    /// <param name="gid">好友ID</param>
    /// <param name="optype">请求类型 （3，赠送体力，4，设置拒收体力，7，好友详细信息）</param>
    /// <param name="param">附加参数</param>
    public void ReqFriendOperation(string openid, ulong gid, int optype, int param = 0)
    {
        // optype goes straight into chOperation. A payload is set only for GiveFriendVigor (gid
        // plus openid bytes), SetRefuseVigorStatus (param as the status) and 7 (a detail request
        // for gid); any other optype is sent with no payload set by this method.
        CSFriendReq req = new CSFriendReq();
        req.chOperation = (sbyte)optype;
        if (optype == (int)FriendOpType.FriendOpType_GiveFriendVigor)
        {
            CSGiveFriendVigorReq reqData = new CSGiveFriendVigorReq();
            reqData.ullFriendGID = gid;
            reqData.szOpenId = Encoding.Default.GetBytes(openid);
            req.stFriendDataReq.stGiveFriendVigorReq = reqData;
        }
        else if (optype == (int)FriendOpType.FriendOpType_SetRefuseVigorStatus)
        {
            CSSetRefuseVigorStatusReq reqData = new CSSetRefuseVigorStatusReq();
            reqData.chRefuseVigorStatus = (sbyte)param;
            req.stFriendDataReq.stSetRefuseVigorStatusReq = reqData;
        }
        else if (optype == 7)
        {
            FriendDetailReq reqData = new FriendDetailReq();
            // The op 7 reply lands in UpdateAreaFriendDetail, which acts on nowViewFriendId and
            // RoleDetailReqType as they stand when the reply arrives.
            reqData.ullFriendGid = gid;
            req.stFriendDataReq.stFriendDetailReq = reqData;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FRIEND_REQ, req, null);
    }

    /// <summary>
    /// 重置招募好友武器数据
    /// </summary>
    /// <param name="detail"></param>
    /// <param name="memberDetail"></param>
    public void SetHireFriendDetail(FriendDetailRes detail, TeamMemberDetail memberDetail)
    {
        // With both arguments present, the hire weapons come from the detail's main and off hand,
        // and the member detail is stored as given. If either argument is null, only the id and
        // avatar of the current hireFriendDetail are zeroed and the weapons stay.
        if (detail != null && memberDetail != null)
        {
            hireFriendMainWeaponDetail = FWeaponUtil.DetailToTss(detail.stFriendRoleInfo.stMainHand);
            hireFriendSubWeaponDetail = FWeaponUtil.DetailToTss(detail.stFriendRoleInfo.stOffHand);
            hireFriendDetail = memberDetail;
        }
        else
            OnResetHireFriendDeatil();
    }

    /// <summary>
    /// 招募好友
    /// </summary>
    /// <param name="uid">好友ID</param>
    public void ReqHireFriend(ulong uid)
    {
        // The hire data stays null between request and reply. OnResetHireFriendDeatil skips a null
        // detail, and readers of the three properties must handle null until
        // JalvoLiaEvent_HireSucccess fires.
        hireFriendMainWeaponDetail = null;
        hireFriendSubWeaponDetail = null;
        hireFriendDetail = null;

        CSEmployRoleReq req = new CSEmployRoleReq();
        req.ullGID = uid;
        // A fresh hire resets the retry count and stores the gid, which ReReqHireFriend resends
        // without taking an argument.
        reHireFriendNum = 0;
        reHireFriendID = uid;

        // bSrcType is 1 in expedition mode and 0 otherwise. ReReqHireFriend repeats this check at
        // resend time, so a mode change between attempts changes the value sent.
        if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            req.bSrcType = 1;
        }
        else
        {
            req.bSrcType = 0;
        }

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_EMPLOY_ROLE_REQ, req, null);
    }

    /// <summary>
    /// HandleHireFriendRsp schedules this by name through MonoBehaviour.Invoke, so renaming it
    /// breaks the retry. It rebuilds the request from reHireFriendID and leaves reHireFriendNum
    /// alone.
    /// </summary>
    public void ReReqHireFriend()
    {
        CSEmployRoleReq req = new CSEmployRoleReq();
        req.ullGID = reHireFriendID;
        if (FGlobalMiscData.Instance.IsExpeditionMode())
            req.bSrcType = 1;
        else
            req.bSrcType = 0;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_EMPLOY_ROLE_REQ, req, null);
    }

    /// <summary>
    /// 请求刷新好友状态
    /// </summary>
    /// <param name="isGameFriend">是否游戏内好友</param>
    public void ReqRefreshFriendState(bool isGameFriend = true, bool isUserOps = false)
    {
        // Builds one request covering every gid of the chosen category, in the list's current
        // power order. An empty category logs and sends nothing.
        List<FriendNewBaseInfo> reqFriendList = (isGameFriend == true) ? gameFriendInfoList : qqFriendInfoList;
        if (reqFriendList == null || reqFriendList.Count == 0)
        {
            FFileLogger.Log("FFriendSysManager::ReqRefreshFriendState reqFriendList is null or length is 0, isGameFriend:" + isGameFriend);
            return;
        }

        //Init
        int friendCount = reqFriendList.Count;
        ulong[] friendGidArray = new ulong[friendCount];
        for (int index = 0; index < friendCount; index++)
        {
            friendGidArray[index] = reqFriendList[index].ullGID;
        }

        //Req
        CSFriendReq req = new CSFriendReq();
        req.chOperation = (sbyte)FriendOpType.FriendOpType_RefreshFriLstState;

        req.stFriendDataReq = new CSFriendDataReq();
        req.stFriendDataReq.stRefreshFriLstStatusReq = new CSFriRefreshStatusReq();
        // bRefreshType is 1 for a user-triggered refresh and 0 otherwise. bFriendType is 0 for
        // game friends and 1 for platform friends, the reverse of bIsInnerFriend's encoding.
        req.stFriendDataReq.stRefreshFriLstStatusReq.bRefreshType = (byte)(isUserOps == true ? 1 : 0);
        req.stFriendDataReq.stRefreshFriLstStatusReq.bFriendType = (byte)(isGameFriend == true ? 0 : 1);

        req.stFriendDataReq.stRefreshFriLstStatusReq.stRefreshFriList = new FriList();
        req.stFriendDataReq.stRefreshFriLstStatusReq.stRefreshFriList.iFriCount = friendCount;
        req.stFriendDataReq.stRefreshFriLstStatusReq.stRefreshFriList.FriListDetail = friendGidArray;

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FRIEND_REQ, req, null);

        FFileLogger.Log("FFriendSysManager::ReqRefreshFriendState isGameFriend:" + isGameFriend);
    }

    /// <summary>
    /// 请求刷新好友状态
    /// </summary>
    /// <param name="friendID">指定好友ID</param>
    public void ReqRefreshFriendState(ulong friendID, bool isUserOps = false)
    {
        //Init
        int friendCount = 1;
        // Single-gid request. Unlike the list overload, it does not set bFriendType.
        // GetFriendState calls this for ids missing from the state cache.
        ulong[] friendGidArray = { friendID };

        //Req
        CSFriendReq req = new CSFriendReq();
        req.chOperation = (sbyte)FriendOpType.FriendOpType_RefreshFriLstState;

        req.stFriendDataReq = new CSFriendDataReq();
        req.stFriendDataReq.stRefreshFriLstStatusReq = new CSFriRefreshStatusReq();
        req.stFriendDataReq.stRefreshFriLstStatusReq.bRefreshType = (byte)(isUserOps == true ? 1 : 0);
        req.stFriendDataReq.stRefreshFriLstStatusReq.stRefreshFriList = new FriList();
        req.stFriendDataReq.stRefreshFriLstStatusReq.stRefreshFriList.iFriCount = friendCount;
        req.stFriendDataReq.stRefreshFriLstStatusReq.stRefreshFriList.FriListDetail = friendGidArray;

        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FRIEND_REQ, req, null);

        FFileLogger.Log("FFriendSysManager::ReqRefreshFriendState friendID:" + friendID);
    }

    // ---- 协议回调 ----
    /// <summary>
    /// 处理好友申请操作回调
    /// </summary>
    /// <param name="msgId"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    private bool HandleFriendApplyResRsp(ushort msgId, ref CSMsgBody pkg)
    {
        // Handles offline-event replies only; other ids fall through to return false. On iEno 0,
        // op 1 replaces the list and takes the server's unread count, and op 2 upserts one pushed
        // application and adds one to the count.
        if (msgId == (ushort)MsgID.MSGID_OFFLINEEVENT_RES)
        {
            CSOflnEvtRes rsp = pkg.stOflnEvtRes;
            if (rsp != null)
            {
                if (rsp.iEno == 0)
                {
                    // 1：获取指定类型的离线事件  2：添加新的离线事件通知
                    switch (rsp.chOp)
                    {
                        case 1:
                            friendApplyList.Clear();
                            CSOfflineEvent[] eventList = rsp.stDataRes.stOflnEvtGetRes.astEventList;
                            for (int index = 0; index < eventList.Length; index++)
                            {
                                friendApplyList.Add(eventList[index]);
                            }
                            SortFriendApply();
                            friendApplyUnReadNum = rsp.stDataRes.stOflnEvtGetRes.iNotReadNum;
                            break;
                        case 2:
                            AddFriendApply(rsp.stDataRes.stEventNotify);
                            SortFriendApply();
                            // The count rises even when AddFriendApply replaced an existing
                            // iEventId. Example: unread 3, then two pushes carrying the same event
                            // id gives 5 with one list entry.
                            friendApplyUnReadNum++;
                            break;
                        default:
                            break;
                    }

                    // The red point and the ApplyList event run for every successful offline-event
                    // reply, including op codes other than 1 and 2.
                    if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.leftBottomPanel != null)
                    {
                        FFrontEndHUD.Instance.leftBottomPanel.RefreshFriendRedPoint();    //显示好友红点
                    }

                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_ApplyList, null, null);   //刷新好友申请界面
                }
                else
                {
                    // A non-zero iEno shows its text only when FTableMgr has a pop message type
                    // for that code; otherwise the error passes silently.
                    if(FTableMgr.Instance.GetPopMsgType(rsp.iEno)!= 0)
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2f);
                }
            }
            else
            {
                FDebug.LogError("MailMsg is NUll");
            }
        }
        
        return false;
    }

    /// <summary>
    /// 强制重新登录
    /// </summary>
    /// <param name="confirmed"></param>
    private void CallBack_ReLoadQQ( bool confirmed )
    {
        // The confirmed argument is not read. The steps run in this order: flag an MSDK relogin,
        // log out of MSDK and the network layer, clear cached users, mark the session logged out,
        // then load Level_Login.
        FGlobalMiscData.Instance.isMSDKReLogin = true;
        MSDK.Instance.logout();
        FNetMsgManager.Instance.OnLogout();
        MSDKUserMgr.Instance.ClearUserInfos();
        FGlobalMiscData.Instance.isLogin = false;
        Application.LoadLevel("Level_Login");
    }

    /// <summary>
    /// 处理好友基础数据回调
    /// </summary>
    /// <param name="msgId"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    private bool HandleFriendSysResRsp(ushort msgId,ref CSMsgBody pkg)
    {
        // Order of steps: message-id filter, null check, error handling, guest branch, then
        // dispatch on chOperation. Every path returns false.
        if (msgId != (ushort)MsgID.MSGID_FRIEND_RES)
            return false;

        CSFriendRes rsp = pkg.stFriendRes;
        if(rsp == null)
        {
            FDebug.LogError("CSFriendRes is NUll");
            return false;
        }

        if (rsp.iEno != 0)
        {
            // An expired token opens an OK dialog that runs CallBack_ReLoadQQ. Any other error
            // code shows a tip when a pop message type exists for it.
            if (rsp.iEno == protocolMacros.RELAT_ERR_TOKEN_EXPIRED)
            {
                FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700037), POPMSG_TYPE.OK, null, this.CallBack_ReLoadQQ, null, null);
                return false;
            }
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != 0)
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2f);
            return false;
        }
        
        // Guest logins take a reduced path that handles only GetFriendInfoList and
        // FriendDetailInfo.
        if (FGlobalMiscData.Instance.IsGuestLogin)
            return HandleFriendResRspByGuest(rsp);

        FFileLogger.Log("FFriendSysManager::HandleFriendSysResRsp() chOperation:" + rsp.chOperation);
        switch (rsp.chOperation)
        {
            case (int)FriendOpType.FriendOpType_GetFriendIdList:
                {
                    // An id-list notification drives a diff against the cached list. New ids
                    // trigger a GetInfoById request, whose reply is handled by the next case.
                    HandleIDList(rsp.stFriendDataRes.stFriendIdListNotifyData);
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_FriendList, null, null);
                }
                break;

            case (int)FriendOpType.FriendOpType_GetInfoById:
                {
                    if (rsp.stFriendDataRes.stFriendGetInfoByIdResData == null)
                    {
                        FFileLogger.LogError("FFriendSysManager::HandleFriendSysResRsp() rsp.stFriendDataRes.stFriendGetInfoByIdResData is null");
                    }
                    else
                    {
                        // After the records merge, a state refresh goes out for the whole
                        // category, so online states follow each info batch.
                        UpdateFriendInfo(rsp.stFriendDataRes.stFriendGetInfoByIdResData.astFriendBaseInfo,
                            rsp.stFriendDataRes.stFriendGetInfoByIdResData.bIsInnerFriend == 1);
                        ReqRefreshFriendState(rsp.stFriendDataRes.stFriendGetInfoByIdResData.bIsInnerFriend == 1);
                    }
                }
                break;
            case (int)FriendOpType.FriendOpType_GetFriendInfoList:
                {
                    CSGetFriendInfoListRsp listRsp = rsp.stFriendDataRes.stGetFriendInfoListRsp;
                    if (listRsp == null)
                    {
                        FDebug.LogError("FFriendSysManager::HandleFriendSysResRsp() listRsp is null");
                    }
                    else
                    {
                        UpdateFriendInfo(listRsp.astFriendBaseInfo, listRsp.bIsInnerFriend == 1);
                        ReqRefreshFriendState(listRsp.bIsInnerFriend == 1);
                        // Besides merging the list, this reply is the source of OfflineInviteCD.
                        OfflineInviteCD = listRsp.iOffInviteCD;
                    }
                }
                break;
            case (int)FriendOpType.FriendOpType_UpdateFriendInfo:
                {
                    // A pushed friend record is added as a game friend, and only that friend's
                    // state is refreshed.
                    AddNewGameFriend(rsp.stFriendDataRes.stFriendInfoNotify);
                    ReqRefreshFriendState(rsp.stFriendDataRes.stFriendInfoNotify.ullGID);
                }
                break;
            case (int)FriendOpType.FriendOpType_DelFriend:
                {
                    DelGameFriend(rsp.stFriendDataRes.stFriendDelRes);
                }
                break;
            case (int)FriendOpType.FriendOpType_GiveFriendVigor:
                {
                    GiveFriendVigourSuccess(rsp.stFriendDataRes.stGiveFriendVigorRes);
                }
                break;
            case (int)FriendOpType.FriendOpType_SetRefuseVigorStatus:
                {
                    CSSetRefuseVigorStatusRes reqRes = rsp.stFriendDataRes.stSetRefuseVigorStatusRes;
                    // Any status other than 1 counts as accepting stamina. The item update event
                    // carries the player's own gid.
                    if (reqRes.chRefuseVigorStatus == 1)
                        FGlobalPlayerData.Instance.IsRefuseHealth = true;
                    else
                        FGlobalPlayerData.Instance.IsRefuseHealth = false;
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_UpdateFriendItemInfo, FGlobalPlayerData.Instance.PlayerGid, null);
                }
                break;

            case (int)FriendOpType.FriendOpType_FriendDetailInfo:
                {
                    UpdateAreaFriendDetail(rsp.stFriendDataRes.stFriendDetailRes);
                }
                break;
            case (int)FriendOpType.FriendOpType_FriendAdd:
                {
					FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(383), 2f);
                }
                break;
            case (int)FriendOpType.FriendOpType_GetBranchList:
                {
                    UpdateRecommendFriend(rsp.stFriendDataRes.stFriRecommendResData);
                }
                break;
            case (int)FriendOpType.FriendOpType_ChlgTopAward:
                {
                    // The award replies here and in the next case are passed to listeners as event
                    // arguments without changing local state.
                    CSFriendChlgTopAwardResData resData = rsp.stFriendDataRes.stFriendChlgTopAwardResData;
                    if (resData == null)
                    {
                        FFileLogger.LogError("[FFriendSysManager]:HandleFriendApplyReRsp FriendOpType_ChlgTopAward stFriendChlgTopAwardResData is null.");
                    }
                    else
                    {
                        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_OnFriendChlgTopAward, resData, null);
                    }
                }
                break;
            case (int)FriendOpType.FriendOpType_MultPveTopAward:
                {
                    CSFriendMultPveTopAwardResData resData = rsp.stFriendDataRes.stFriendMultPveTopAwardResData;
                    if (resData == null)
                    {
                        FFileLogger.LogError("[FFriendSysManager]:HandleFriendApplyReRsp FriendOpType_MultPveTopAward stFriendChlgTopAwardResData is null.");
                    }
                    else
                    {
                        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_BeyondFriend_MultPve, resData, null);
                    }
                }
                break;
            case (int)FriendOpType.FriendOpType_OffFriInviteReport:
                {
                    // The blacklist cases below route one-item add and remove replies and the full
                    // list replacement to their handlers.
                    HandleOfflinePlatFriendRsp(rsp.stFriendDataRes.stOffFriReportRes);
                }
                break;
            case (int)FriendOpType.FriendOpType_AddToBlackList:
                {
                    HandleAddToBlacklistRes(rsp.stFriendDataRes.stAddBlackListRoleInfo);
                }
                break;
            case (int)FriendOpType.FriendOpType_RemoveFromBlackList:
                {
                    HandleRemoveFromBlacklistRes(rsp.stFriendDataRes.ullRemoveBlacklistRoleId);
                }
                break;
            case (int)FriendOpType.FriendOpType_UpdateBlackList:
                {
                    HandleBlacklistRes(rsp.stFriendDataRes.stUpdateBlackList);
                }
                break;
            case (int)FriendOpType.FriendOpType_RefreshFriLstState:
                {
                    HandleFriendStateRsp(rsp.stFriendDataRes.stRefreshFriLstStatusRsp);
                }
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// 处理FriendOpType_GetFriendIdList消息
    /// </summary>
    /// <param name="idListData"></param>
    private void HandleIDList(CSFriendIdListNotifyData idListData)
    {
        // Example: cached game gids {11, 22, 33} and server ids {22, 33, 44}. DelFriendByList
        // removes 11, then a request goes out for 44; if nothing is new, no request is sent. The
        // diff reads the list as SetListByPower last sorted it.
        if (idListData == null)
            return;

        //请求游戏存在但是非本平台好友的列表
        if (idListData.bIsInnerFriend == 1)
        {
            DelFriendByList(GetNeedDelFriendIDList(gameFriendInfoList, idListData.FriendIdList), true);
            HandleGetFriendInfoByIdListReq(GetNeedAddFriendIDList(gameFriendInfoList, idListData.FriendIdList), true);
        }
        //请求该平台下的游戏好友列表
        else
        {
            DelFriendByList(GetNeedDelFriendIDList(qqFriendInfoList, idListData.FriendIdList), false);
            HandleGetFriendInfoByIdListReq(GetNeedAddFriendIDList(qqFriendInfoList, idListData.FriendIdList), false);
        }
    }

    /// <summary>
    /// 更新好友数据回调
    /// </summary>
    /// <param name="friendBaseInfoArray"></param>
    /// <param name="isGameFriend"></param>
    private void UpdateFriendInfo(protocol.FriendNewBaseInfo[] friendBaseInfoArray, bool isGameFriend)
    {
        //处理游戏好友
        if (isGameFriend == true)
        {
            // Each record goes into its category table, the combined table and powerRankDic, and
            // its nickname and picture are registered with MSDKUserMgr. Pictures download once per
            // batch, and the array must not be null.
            for (int i = 0; i < friendBaseInfoArray.Length; i++)
            {
                AddFriendToDic(friendBaseInfoArray[i].ullGID, friendBaseInfoArray[i], AddFriendType.gameFriend);
                AddFriendToDic(friendBaseInfoArray[i].ullGID, friendBaseInfoArray[i], AddFriendType.all);
                AddPowerRankDic(friendBaseInfoArray[i].ullGID, friendBaseInfoArray[i].stPowerInfo.iPrice, friendBaseInfoArray[i].stPowerInfo.dwUpTime,friendBaseInfoArray[i].stPowerInfo.iCD);
                MSDKUserMgr.Instance.AddInfo(friendBaseInfoArray[i].ullGID.ToString(), false, FTableMgr.BytesToString(ref friendBaseInfoArray[i].stMsdkFriendInfo.szNickName), null, FTableMgr.BytesToString(ref friendBaseInfoArray[i].stMsdkFriendInfo.szPicture));
            }
            MSDKUserMgr.Instance.DownloadPics();
        }
        //处理平台好友
        else
        {
            for (int i = 0; i < friendBaseInfoArray.Length; i++)
            {
                AddFriendToDic(friendBaseInfoArray[i].ullGID, friendBaseInfoArray[i], AddFriendType.qqFriend);
                AddFriendToDic(friendBaseInfoArray[i].ullGID, friendBaseInfoArray[i], AddFriendType.all);
                AddPowerRankDic(friendBaseInfoArray[i].ullGID, friendBaseInfoArray[i].stPowerInfo.iPrice, friendBaseInfoArray[i].stPowerInfo.dwUpTime, friendBaseInfoArray[i].stPowerInfo.iCD);
                MSDKUserMgr.Instance.AddInfo(friendBaseInfoArray[i].ullGID.ToString(), false, FTableMgr.BytesToString(ref friendBaseInfoArray[i].stMsdkFriendInfo.szNickName), null, FTableMgr.BytesToString(ref friendBaseInfoArray[i].stMsdkFriendInfo.szPicture));
            }
            MSDKUserMgr.Instance.DownloadPics();
        }

        // Lists are rebuilt once after the whole batch. The invite manager then receives the
        // platform list, even when the batch held game friends.
        SetListByPower();

        FPVPManger.Instance.InviteMgr.RefreshInvitePlatFriendList(qqFriendInfoList);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_FriendList, null, null);
    }

    /// <summary>
    /// 获取需要增加的好友ID队列
    /// </summary>
    /// <param name="oldFriendList"></param>
    /// <param name="newFriendId"></param>
    /// <returns></returns>
    private List<ulong> GetNeedAddFriendIDList(List<protocol.FriendNewBaseInfo> oldFriendList, ulong[] newFriendId)
    {
        // Returns, in newFriendId order, each id that no entry of oldFriendList carries; a
        // repeated id is returned each time it appears. Cost grows with the product of both sizes.
        List<ulong> needAddFriendIDList = new List<ulong>();
        bool isFind = false;
        for (int i = 0; i < newFriendId.Length; i++)
        {
            isFind = false;
            for (int j = 0; j < oldFriendList.Count; j++)
            {
                if (newFriendId[i] == oldFriendList[j].ullGID)
                {
                    isFind = true;
                    break;
                }
            }
            if (isFind == true)
                continue;
            needAddFriendIDList.Add(newFriendId[i]);
        }
        return needAddFriendIDList;
    }

    /// <summary>
    /// 获取需要标记删除的好友ID队列
    /// </summary>
    /// <param name="oldFriendList"></param>
    /// <param name="newFriendId"></param>
    /// <returns></returns>
    private List<ulong> GetNeedDelFriendIDList(List<protocol.FriendNewBaseInfo> oldFriendList, ulong[] newFriendId)
    {
        // Counterpart of GetNeedAddFriendIDList: returns, in list order, the gids of oldFriendList
        // that are absent from newFriendId.
        List<ulong> needAddFriendIDList = new List<ulong>();
        bool isFind = false;
        for (int i = 0; i < oldFriendList.Count; i++)
        {
            isFind = false;
            for (int j = 0; j < newFriendId.Length; j++)
            {
                if (newFriendId[j] == oldFriendList[i].ullGID)
                {
                    isFind = true;
                    break;
                }
            }
            if (isFind == true)
                continue;
            needAddFriendIDList.Add(oldFriendList[i].ullGID);
        }
        return needAddFriendIDList;
    }

    /// <summary>
    /// 根据ID队列删除好友操作
    /// </summary>
    /// <param name="delList"></param>
    /// <param name="isGameFriend"></param>
    private void DelFriendByList(List<ulong> delList, bool isGameFriend)
    {
        // The category removal follows isGameFriend, but friendInfoDic and powerRankDic entries
        // are removed either way. A gid dropped from one category therefore also leaves the
        // combined and power tables, even if the other category still holds it. The lists are then
        // rebuilt.
        for (int i = 0; i < delList.Count; i++)
        {
            if (qqFriendInfoDic.ContainsKey(delList[i]) && isGameFriend == false)
                qqFriendInfoDic.Remove(delList[i]);
            if (gameFriendInfoDic.ContainsKey(delList[i]) && isGameFriend == true)
                gameFriendInfoDic.Remove(delList[i]);
            if (friendInfoDic.ContainsKey(delList[i]))
                friendInfoDic.Remove(delList[i]);
            if (powerRankDic.ContainsKey(delList[i]))
                powerRankDic.Remove(delList[i]);

        }
        SetListByPower();
    }

    /// <summary>
    /// 添加新的游戏好友
    /// </summary>
    /// <param name="newFriend"></param>
    private void AddNewGameFriend(FriendNewBaseInfo newFriend)
    {
        if(newFriend == null)
        {
            FFileLogger.LogError("FFriendSysManager::AddNewGameFriend() newFriend is null");
            return;
        }
        // Makes the same writes as UpdateFriendInfo, but for one record.
        AddFriendToDic(newFriend.ullGID, newFriend, AddFriendType.gameFriend);
        AddFriendToDic(newFriend.ullGID, newFriend, AddFriendType.all);
        AddPowerRankDic(newFriend.ullGID, newFriend.stPowerInfo.iPrice, newFriend.stPowerInfo.dwUpTime, newFriend.stPowerInfo.iCD);
        // Removes the new friend from every recommendation list and table so it stops being
        // suggested.
        if(IsRecommendFriend(newFriend.ullGID) == true)
        {
            DelRecommendGameFriend(newFriend.ullGID);
        }

        FFileLogger.Log("[FFriendSysManager]:AddNewGameFriend new friendId:" + newFriend.ullGID.ToString());
        MSDKUserMgr.Instance.AddInfo(newFriend.ullGID.ToString(), false, FTableMgr.BytesToString(ref newFriend.stMsdkFriendInfo.szNickName), null, FTableMgr.BytesToString(ref newFriend.stMsdkFriendInfo.szPicture));
        SetListByPower();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_FriendList, null, null);
        MSDKUserMgr.Instance.DownloadPics();
    }

    /// <summary>
    /// 移除游戏好友
    /// </summary>
    /// <param name="delFriend"></param>
    private void DelGameFriend(FriendDelRes delFriend)
    {
        if (delFriend != null)
        {
            // The index must be read before DelGameFriendData removes the entry, or the lookup
            // fails. Listeners of JalvoLiaEvent_DelFriend receive the position the friend held in the
            // power-sorted gameFriendInfoList.
            int index = GetIndexOfGameFriend(delFriend.ullRoldID);
            DelGameFriendData(delFriend.ullRoldID);
            // Only game tables and power data are cleared. A gid that is also a platform friend
            // stays in qqFriendInfoDic and qqFriendInfoList.
            DelPowerRankList(delFriend.ullRoldID);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_DelFriend, index, null);
        }
        else
        {
            FDebug.LogError("FFriendSysManager::DelGameFriend() delFriend is null");
        }
    }

    /// <summary>
    /// 赠送体力操作成功回调
    /// </summary>
    /// <param name="vigores"></param>
    private void GiveFriendVigourSuccess(CSGiveFriendVigorRes vigores)
    {
        // The gift cooldown is set locally to 10800 seconds as soon as the reply arrives, and the
        // item refresh event carries the friend's gid. Sharing is offered only when the gift is
        // not a rebate, review mode and guest login are off, and sharing is allowed.
        FFileLogger.Log("[FFriendSysManager]:GiveFriendVigourSuccess FriendOpType_GiveFriendVigor UID=" + vigores.ullFriendGID);
        SetFriendHealthLeaveTime(vigores.ullFriendGID, 10800);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_UpdateFriendItemInfo, vigores.ullFriendGID, null);
        if (vigores.bIsRebateVigor == 0 && !FGlobalMiscData.Instance.isAppleReview && !FGlobalMiscData.Instance.IsGuestLogin && FGlobalMiscData.Instance.IsAllowedShare)
        {
            // For CalsariaLocale.Thailand with platform QQ, the share goes out at once with no
            // confirmation dialog. Every other case asks first through the POWER_GIVE popup.
            if (GMSDKLocalization.locale == CalsariaLocale.Thailand && MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
            {
                GMSDKUtility.logLime("FFriendSysManager", "GiveFriendVigourSuccess", "泰版FB用户，强制分享体力到FB", false);
                TellFBFriendDirectly(vigores.ullFriendGID);
            }
            else
            {
                // The POWER_GIVE dialog's callback reads CacheGiveHealthFriend rather than the gid
                // passed here, so that field must already name the same friend for the share to
                // reach them.
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.POWER_GIVE, TellFriendGiveHealthCalsaria, vigores.ullFriendGID);
            }
        }
    }

    /// <summary>
    /// 更新周边好友详细信息
    /// </summary>
    /// <param name="detailData"></param>
    private void UpdateAreaFriendDetail(FriendDetailRes detailData)
    {       
        // Each reply is stored first, and acted on further only if it belongs to nowViewFriendId.
        if (detailData == null)
        {
            FFileLogger.LogError("FFriendSysManager::UpdateAreaFriendDetail() detailData is null");
            return;
        }

        if (AreaPlayerDetailList.ContainsKey(detailData.ullRoleID))
            AreaPlayerDetailList[detailData.ullRoleID] = detailData;
        else
            AreaPlayerDetailList.Add(detailData.ullRoleID, detailData);

        // Both branches depend on nowViewFriendId having been set to this gid before the reply
        // arrived.
        if (detailData.ullRoleID == nowViewFriendId)
        {            
            //招募好友武器
            if (RoleDetailReqType == 1)
            {
                FGameRoot.Instance.expeditionMgr.SetHireFriendDetail(detailData);
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.JalvoLiaEvent_HireWeaponListShow, null, null);
            }
            else
            {
                FFEStateBase curState = FFEStateManager.Instance.GetCurrentState();
                // On the main page, the HUD panels fade out before the curtain swaps to
                // FFEFriendInfoState. From any other state, the state manager replaces the state
                // directly.
                if (curState != null && curState.GetType().Equals(typeof(FFEMainPageState)))
                {
                    if (FFrontEndHUD.Instance.leftBottomPanel)
                        FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();

                    if (FFrontEndHUD.Instance.mainPagePanel)
                        FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
                    FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFEFriendInfoState));
                }
                else
                {
                    FFEStateManager.Instance.ReplaceState(typeof(FFEFriendInfoState));
                }
            }
        }
        // Runs for every reply, including replies for other gids. If a reply for another gid
        // arrives first, the later reply for the viewed gid takes the info-page branch instead of
        // the hire branch.
        RoleDetailReqType = 0;

        FriendNewBaseInfo info = GetFriendById(detailData.ullRoleID);
        // Copies the detail's main-hand quality into the cached base record, so list views match
        // the detail page.
        if (info != null && info.stRoleBaseInfo != null && detailData.stFriendRoleInfo != null && detailData.stFriendRoleInfo.stMainHand != null)
        {
            if (detailData.stFriendRoleInfo.stMainHand.bQuality != info.stRoleBaseInfo.bWeaponQuality)
            {
                info.stRoleBaseInfo.bWeaponQuality = detailData.stFriendRoleInfo.stMainHand.bQuality;
            }
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_FriendRoleDetail, detailData.ullRoleID, null);
    }

    /// <summary>
    /// 推荐好友回调
    /// </summary>
    /// <param name="listRecomRsp"></param>
    private void UpdateRecommendFriend(CSFriRecommendResData listRecomRsp)
    {
        // Recommendations merge into recommendFriendInfoDic: earlier entries stay, and repeated
        // ones reset to noneSend. Branches are then rebuilt, and the friend lists are re-sorted
        // even though this reply does not change them.
        if (listRecomRsp == null)
        {
            FFileLogger.LogError("FFriendSysManeger:UpdateRecommendFriend listRecomRsp is null");
            return;
        }

        {
            for (int i = 0; i < listRecomRsp.astFriendBaseInfo.Length; i++)
            {
                AddFriendToDic(listRecomRsp.astFriendBaseInfo[i].ullGID, listRecomRsp.astFriendBaseInfo[i], AddFriendType.recommendFriend);
                MSDKUserMgr.Instance.AddInfo(listRecomRsp.astFriendBaseInfo[i].ullGID.ToString(), false, FTableMgr.BytesToString(ref listRecomRsp.astFriendBaseInfo[i].stMsdkFriendInfo.szNickName), null, FTableMgr.BytesToString(ref listRecomRsp.astFriendBaseInfo[i].stMsdkFriendInfo.szPicture));
            }
            MSDKUserMgr.Instance.DownloadPics();
        }
        SetListByPower();
        CreateBranchRecoFriendList();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_FriendList, null, null);
    }






    // --- 好友相关 ---
    /// <summary>
    /// 获取好友在游戏好友列表(已按照我的服务器战斗力排序)中的下标
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public int GetIndexOfGameFriend(ulong gid)
    {
        // Position in the power-sorted gameFriendInfoList. A gid that is absent also yields 0, the
        // same as the first entry.
        for (int i = 0; i < gameFriendInfoList.Count; i++)
        {
            if (gameFriendInfoList[i].ullGID == gid)
            {
                return i;
            }
        }
        return 0;
    }

    public int GetIndexOfPlatFormFriend(ulong gid)
    {
        // Same search over the power-sorted qqFriendInfoList; an absent gid also yields 0.
        for (int i = 0; i < qqFriendInfoList.Count; i++)
        {
            if (qqFriendInfoList[i].ullGID == gid) return i;
        }
        return 0;
    }

    /// <summary>
    /// 处理游客登录时的好友回包
    /// </summary>
    /// <param name="rsp"></param>
    /// <returns></returns>
    protected bool HandleFriendResRspByGuest(CSFriendRes rsp)
    {
        // Replies with other op codes are ignored, and every path returns false.
        if (rsp == null)
            return false;

        switch (rsp.chOperation)
        {
            case (int)FriendOpType.FriendOpType_GetFriendInfoList:
                {
                    CSGetFriendInfoListRsp listRsp = rsp.stFriendDataRes.stGetFriendInfoListRsp;
                    if (listRsp == null)
                        break;

                    // Scans at most iRoleNum entries and never past the array end. Only the first
                    // entry with a gid of 10000 or less is stored, in the category chosen by
                    // bIsInnerFriend, and the loop ends there.
                    for(int i=0; i<listRsp.iRoleNum && i<listRsp.astFriendBaseInfo.Length; i++)
                    {
                        if (listRsp.astFriendBaseInfo[i].ullGID <= 10000)
                        {
                            AddFriendType type = listRsp.bIsInnerFriend == 1 ? AddFriendType.gameFriend : AddFriendType.qqFriend;
                            AddFriendToDic(listRsp.astFriendBaseInfo[i].ullGID, listRsp.astFriendBaseInfo[i], type);
                            AddFriendToDic(listRsp.astFriendBaseInfo[i].ullGID, listRsp.astFriendBaseInfo[i], AddFriendType.all);
                            AddPowerRankDic(listRsp.astFriendBaseInfo[i].ullGID, listRsp.astFriendBaseInfo[i].stPowerInfo.iPrice, listRsp.astFriendBaseInfo[i].stPowerInfo.dwUpTime, listRsp.astFriendBaseInfo[i].stPowerInfo.iCD);
                            break;
                        }
                    }
                    SetListByPower();
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_FriendList, null, null);
                }
                break;
            case (int)FriendOpType.FriendOpType_FriendDetailInfo:
                {
                    UpdateAreaFriendDetail(rsp.stFriendDataRes.stFriendDetailRes);
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// 处理招募请求返回
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    protected bool HandleHireFriendRsp(ushort msgID, ref CSMsgBody pkg)
    {
        // Only the reply body is checked; msgID is not. A null body returns false, as does every
        // error path.
        CSEmployRoleRsp rsp = pkg.stEmployRoleRsp;

        if (rsp == null)
            return false;
        
        if (rsp.iEno != 0)
        {
            if (rsp.iEno == protocolMacros.FRIEND_ERR_LOADING)
            {
                // Over three FRIEND_ERR_LOADING replies, reHireFriendNum goes 0→1→2→3, and each
                // reply schedules ReReqHireFriend 0.1 seconds later. A fourth loading reply shows
                // the error tip, closes the pop message and logs.
                if (reHireFriendNum < 3)
                {
                    Invoke("ReReqHireFriend", 0.1f);
                    reHireFriendNum++;
                }
                else
                {
                    if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != 0)
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2f);
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.JalvoLiaEvent_ClosenPopMsg, null, null);
                    FFileLogger.LogError("FFriendSysManager::HandleHireFriendRsp() wait serve get friendData TimeOut" + rsp.iEno);
                }
            }
            else
            {
                FFileLogger.LogError("FFriendSysManager::HandleHireFriendRsp() can't hire friend" + rsp.iEno);
                if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != 0)
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2f);

                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.JalvoLiaEvent_ClosenPopMsg, null, null);
            }
            return false;
        }

        // On success the hire data is replaced, and HireSucccess fires asynchronously with the
        // hired gid. The price and free-hire time are copied into the power rank records
        // afterwards, and true is returned.
        hireFriendMainWeaponDetail = FWeaponUtil.DetailToTss(rsp.stWeaponDetail);
        hireFriendSubWeaponDetail = FWeaponUtil.DetailToTss(rsp.stSubWeaponDetail);
        hireFriendDetail = rsp.stMemberDetail;
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.JalvoLiaEvent_HireSucccess, rsp.ullGID, null);

        // Whole seconds, as in AddPowerRankDic. The stamp only updates gids already present in
        // friendHireCDTimer.
        long time = (System.DateTime.Now.Ticks / 10000000);
        for (int i=0; i<powerRankList.Count;i++)
        {
            if (powerRankList[i].ullGID == rsp.ullGID)
            {
                powerRankList[i].dwUpTime = rsp.dwUpTime;
                powerRankList[i].iPrice = rsp.iPrice;
                break;
            }
        }
        
        if(friendHireCDTimer.ContainsKey(rsp.ullGID))
        {
            friendHireCDTimer[rsp.ullGID] = time;
        }
        if (powerRankDic.ContainsKey(rsp.ullGID))
        {
            // After SetListByPower, the list and the dictionary share PowerRankExt objects, so
            // both writes usually touch one record. This write still covers a record that
            // AddPowerRankDic replaced since the last rebuild.
            powerRankDic[rsp.ullGID].dwUpTime = rsp.dwUpTime;
            powerRankDic[rsp.ullGID].iPrice = rsp.iPrice;
        }

        return true;
    }

    /// <summary>
    /// 添加好友信息记录
    /// </summary>
    /// <param name="roleGid"></param>
    /// <param name="friendInfo"></param>
    private void AddFriendToDic(ulong roleGid, FriendNewBaseInfo friendInfo, AddFriendType addType)
    {
        // The local player is never stored. Each case upserts, so a repeated gid overwrites the
        // older record.
        if (roleGid == FGlobalPlayerData.Instance.PlayerGid)    //过滤自己
            return;

        switch(addType)
        {
            case AddFriendType.qqFriend:
                {
                    if (qqFriendInfoDic.ContainsKey(roleGid))
                        qqFriendInfoDic[roleGid] = friendInfo;
                    else
                        qqFriendInfoDic.Add(roleGid, friendInfo);
                }
                break;

            case AddFriendType.gameFriend:
                {
                    if (gameFriendInfoDic.ContainsKey(roleGid))
                        gameFriendInfoDic[roleGid] = friendInfo;
                    else
                        gameFriendInfoDic.Add(roleGid, friendInfo);
                }
                break;

            case AddFriendType.recommendFriend:
                {
                    if(recommendFriendInfoDic.ContainsKey(roleGid))
                    {
                        recommendFriendInfoDic[roleGid] = friendInfo;
                        // A repeated recommendation resets the invite state, so any state set
                        // earlier through SetRecommendFriendType is lost.
                        recommendFriendTypeDic[roleGid] = RecommendFriendType.noneSend;   //推荐好友的初始化状态为未发送邀请
                    }
                    else
                    {
                        recommendFriendInfoDic.Add(roleGid, friendInfo);
                        recommendFriendTypeDic.Add(roleGid, RecommendFriendType.noneSend);   //推荐好友的初始化状态为未发送邀请
                    }
                }
                break;

            case AddFriendType.all:
                {
                    if (friendInfoDic.ContainsKey(roleGid))
                        friendInfoDic[roleGid] = friendInfo;
                    else
                        friendInfoDic.Add(roleGid, friendInfo);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 添加排行榜信息记录
    /// </summary>
    /// <param name="roleGid"></param>
    /// <param name="price"></param>
    /// <param name="freeHireTime"></param>
    private void AddPowerRankDic(ulong roleGid, int price, uint freeHireTime, int cd)
    {
        if (roleGid == FGlobalPlayerData.Instance.PlayerGid)    //过滤自己
            return;

        // DateTime.Now.Ticks counts 100-nanosecond units, so dividing by 10,000,000 gives whole
        // seconds. Every call stamps the gid, even when it only updates an existing friend.
        long time = (System.DateTime.Now.Ticks / 10000000);
        if (friendHireCDTimer.ContainsKey(roleGid))
        {
            friendHireCDTimer[roleGid] = time;
        }
        else
        {
            friendHireCDTimer.Add(roleGid, time);
        }

        // A new PowerRankExt replaces any older one. References taken from powerRankList before
        // this call keep the old values until SetListByPower runs.
        PowerRankExt powerRank = new PowerRankExt();
        powerRank.ullGID = roleGid;
        powerRank.iPrice = price;
        powerRank.dwUpTime = freeHireTime;
        powerRank.iCD = cd;

        if (powerRankDic.ContainsKey(roleGid))
            powerRankDic[roleGid] = powerRank;
        else
            powerRankDic.Add(roleGid, powerRank);
    }

    /// <summary>
    /// 删除排行中记录的玩家记录
    /// </summary>
    /// <param name="roleGid"></param>
    private void DelPowerRankList(ulong roleGid)
    {
        // Removes the gid from the power list, the power table and the hire stamps. Removal keeps
        // the order of what remains, so no resort is needed.
        for(int i=0; i<powerRankList.Count; i++)
        {
            if(powerRankList[i].ullGID == roleGid)
            {
                powerRankList.RemoveAt(i);
                break;
            }
        }

        if (powerRankDic.ContainsKey(roleGid))
            powerRankDic.Remove(roleGid);

        if (friendHireCDTimer.ContainsKey(roleGid))
            friendHireCDTimer.Remove(roleGid);
    }



    // --- 好友申请 ---
    /// <summary>
    /// 添加好友申请记录
    /// </summary>
    /// <param name="friendApply"></param>
    public void AddFriendApply(CSOfflineEvent friendApply)
    {
        // Upserts by iEventId and leaves sorting to the caller; HandleFriendApplyResRsp sorts
        // right after.
        for(int i=0; i<friendApplyList.Count; i++)
        {
            if(friendApplyList[i].iEventId == friendApply.iEventId)
            {
                friendApplyList[i] = friendApply;
                return;
            }
        }

        friendApplyList.Add(friendApply);
    }

    /// <summary>
    /// 从推荐列表删除记录
    /// </summary>
    /// <param name="friendId"></param>
    public void DelRecommendGameFriend(ulong friendId)
    {
        // Removes the first matching entry from the overall list and from each of the five
        // branches, then from both recommendation tables. A gid that is not recommended leaves
        // everything unchanged.
        if (recommendFriendInfoList != null)
        {
            for (int i = 0; i < recommendFriendInfoList.Count; i++)
            {
                if ((recommendFriendInfoList[i] != null))
                    if (recommendFriendInfoList[i].ullGID == friendId)
                    {
                        recommendFriendInfoList.RemoveAt(i);
                        break;
                    }
            }
        }

        for (int i = 0; i < recommendPKFriendInfoList.Count; i++)
        {
            if(recommendPKFriendInfoList[i].ullGID == friendId)
            {
                recommendPKFriendInfoList.RemoveAt(i);
                break;
            }
        }

        for (int i = 0; i < recommendFreePKFriendInfoList.Count; i++)
        {
            if (recommendFreePKFriendInfoList[i].ullGID == friendId)
            {
                recommendFreePKFriendInfoList.RemoveAt(i);
                break;
            }
        }

        for (int i = 0; i < recommendCHLGFriendInfoList.Count; i++)
        {
            if(recommendCHLGFriendInfoList[i].ullGID == friendId)
            {
                recommendCHLGFriendInfoList.RemoveAt(i);
                break;
            }
        }

        for (int i = 0; i < recommendHireFriendInfoList.Count; i++)
        {
            if(recommendHireFriendInfoList[i].ullGID == friendId)
            {
                recommendHireFriendInfoList.RemoveAt(i);
                break;
            }
        }
        for (int i = 0; i < recommendMultPVEFriendInfoList.Count; i++)
        {
            if (recommendMultPVEFriendInfoList[i].ullGID == friendId)
            {
                recommendMultPVEFriendInfoList.RemoveAt(i);
                break;
            }
        }

        if (IsRecommendFriend(friendId))
        {
            recommendFriendInfoDic.Remove(friendId);
            recommendFriendTypeDic.Remove(friendId);
        }
    }

    /// <summary>
    /// 从好友缓存列表中删除记录
    /// </summary>
    /// <param name="friendId"></param>
    public void DelGameFriendData(ulong friendId)
    {
        // Patches list and dictionary directly instead of rebuilding them, so the remaining power
        // order holds without a resort.
        for (int i=0; i<gameFriendInfoList.Count; i++)
        {
            if(gameFriendInfoList[i].ullGID == friendId)
            {
                gameFriendInfoList.RemoveAt(i);
                break;
            }
        }

        gameFriendInfoDic.Remove(friendId);

        for(int i=0; i<friendInfoList.Count; i++)
        {
            if(friendInfoList[i].ullGID == friendId)
            {
                friendInfoList.RemoveAt(i);
                break;
            }
        }

        friendInfoDic.Remove(friendId);
    }

    /// <summary>
    /// 从平台好友列表中删除记录
    /// </summary>
    /// <param name="friendId"></param>
    public void DelPlatFriendData(ulong friendId)
    {
        // Same in-place removal as DelGameFriendData, applied to the platform tables and the
        // combined tables.
        for (int i = 0; i < qqFriendInfoList.Count; i++)
        {
            if (qqFriendInfoList[i].ullGID == friendId)
            {
                qqFriendInfoList.RemoveAt(i);
                break;
            }
        }

        qqFriendInfoDic.Remove(friendId);

        for (int i = 0; i < friendInfoList.Count; i++)
        {
            if (friendInfoList[i].ullGID == friendId)
            {
                friendInfoList.RemoveAt(i);
                break;
            }
        }

        friendInfoDic.Remove(friendId);
    }

    /// <summary>
    /// 删除好友申请记录
    /// </summary>
    /// <param name="friendApplyId"></param>
    public void DelFriendApply(int friendApplyId)
    {
        // Fires ApplyList even when no entry matched, and leaves the unread count unchanged.
        for (int i = 0; i < friendApplyList.Count; i++)
        {
            if (friendApplyList[i].iEventId == friendApplyId)
            {
                friendApplyList.RemoveAt(i);
                break;
            }
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_ApplyList, null, null);
    }

    /// <summary>
    /// 通过好友ID获取缓存记录
    /// </summary>
    /// <param name="friendID"></param>
    /// <returns></returns>
    public FriendNewBaseInfo GetFriendById(ulong friendID, bool isGameFriend = false)
    {
        // isGameFriend is not consulted; the lookup always uses the combined table.
        if (friendInfoDic.ContainsKey(friendID))
            return friendInfoDic[friendID];
        return null;
    }

    /// <summary>
    /// 通过推荐ID获取缓存记录
    /// </summary>
    /// <param name="friendID"></param>
    /// <returns></returns>
    public FriendNewBaseInfo GetRecommendFriendById(ulong friendID, bool isGameFriend = false)
    {
        if (recommendFriendInfoDic.ContainsKey(friendID))
            return recommendFriendInfoDic[friendID];
        return null;
    }

    /// <summary>
    /// 是否存在于好友列表
    /// </summary>
    /// <param name="friendId"></param>
    /// <returns></returns>
    public bool IsFriend(ulong friendId)
    {
        if (friendInfoDic.ContainsKey(friendId))
            return true;
        return false;
    }

    /// <summary>
    /// 好友昵称
    /// </summary>
    /// <param name="friendId"></param>
    /// <returns></returns>
    public string GetFriendNickName(ulong friendId)
    {
        // Returns null when the friend or its MSDK info is missing, while GetFriendBaseName
        // returns string.Empty in the same cases, so callers test each result differently.
        if(friendInfoDic != null)
        {
            if (friendInfoDic.ContainsKey(friendId))
            {
                if (friendInfoDic[friendId] != null && friendInfoDic[friendId].stMsdkFriendInfo != null)
                    return FTableMgr.BytesToString(ref friendInfoDic[friendId].stMsdkFriendInfo.szNickName);
                else
                    return null;
            }
            else
            {
                return null;
            }
        }
        return null;
    }

    /// <summary>
    /// 好友游戏名字
    /// </summary>
    /// <param name="friendId"></param>
    /// <returns></returns>
    public string GetFriendBaseName(ulong friendId)
    {
        // Reads the in-game role name from stRoleBaseInfo rather than the platform nickname.
        if (friendInfoDic == null)
            return string.Empty;
        if (friendInfoDic.ContainsKey(friendId))
        {
            if (friendInfoDic[friendId] != null && friendInfoDic[friendId].stRoleBaseInfo != null)
                return FTableMgr.BytesToString(ref friendInfoDic[friendId].stRoleBaseInfo.szName);
            else
                return string.Empty;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 是否存在于游戏内好友列表
    /// </summary>
    /// <param name="friendId"></param>
    /// <returns></returns>
    public bool IsGameFriend(ulong friendId)
    {
        if (gameFriendInfoDic.ContainsKey(friendId))
            return true;
        return false;
    }

    public bool IsPVPFriend(ulong friendId)
    {
        // Compares iPveMaxLevelId with a fixed level id. Gids outside the combined table give
        // false.
        protocol.FriendNewBaseInfo info = GetFriendById(friendId);
        if (info != null && info.stRoleBaseInfo.iPveMaxLevelId >= 2001003)
        {
            return true;
        }
        return false;
    }

    public bool IsPVETeamFriend(ulong friendId)
    {
        // Same test as IsPVPFriend, but against a higher fixed level id.
        protocol.FriendNewBaseInfo info = GetFriendById(friendId);
        if (info != null && info.stRoleBaseInfo.iPveMaxLevelId >= 3001005)
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// 是否存在于推荐好友列表
    /// </summary>
    /// <param name="friendId"></param>
    /// <returns></returns>
    public bool IsRecommendFriend(ulong friendId)
    {
        if (recommendFriendInfoDic.ContainsKey(friendId))
            return true;
        return false;
    }

    /// <summary>
    /// 设置推荐好友邀请状态
    /// </summary>
    /// <param name="friendId"></param>
    /// <returns></returns>
    public bool SetRecommendFriendType(ulong friendId, RecommendFriendType type)
    {
        // Only gids already present from a recommendation reply can be set; any other gid returns
        // false.
        if (recommendFriendTypeDic.ContainsKey(friendId))
        {
            recommendFriendTypeDic[friendId] = type;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取好友邀请状态
    /// </summary>
    /// <param name="friendId"></param>
    /// <returns></returns>
    public RecommendFriendType GetRecommendFriendTypeById(ulong friendId)
    {
        // An unknown gid reports noneSend, the same as a recommendation with no invite sent.
        if (recommendFriendTypeDic.ContainsKey(friendId))
            return recommendFriendTypeDic[friendId];
        return RecommendFriendType.noneSend;
    }

    /// <summary>
    /// 获取好友普通战关卡积分
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public int GetFriendNormalScore(ulong gid)
    {
        // The local player's score comes from levelMgr and a friend's from iPveTotalScore; anyone
        // else scores 0.
        if (FGlobalPlayerData.Instance.PlayerGid == gid)
        {
            return FGameRoot.Instance.levelMgr.GetTotalLevelScore();
        }
        else
        {
            if (IsFriend(gid))
            {
                return GetFriendById(gid).stRoleBaseInfo.iPveTotalScore;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// 发送离线好友报告
    /// </summary>
    /// 
    public void HandleOfflinePlatFriendInvite(ulong friendId, ulong teamId = 0, int roomType = 0)
    {
        // Nothing happens for a gid outside the combined table. Otherwise the op 17 report goes
        // out first, then a platform share to the friend's openid.
        FriendNewBaseInfo info = GetFriendById(friendId);
        if (info == null)
            return;

        protocol.CSFriendReq req = new protocol.CSFriendReq();
        req.chOperation = 17; //OffFriReport
        req.stFriendDataReq.stOffFriReportReq = new CSOffFriInviteReportReqData();
        req.stFriendDataReq.stOffFriReportReq.ullRoleID = friendId;
        req.stFriendDataReq.stOffFriReportReq.ullTeamId = teamId;
        req.stFriendDataReq.stOffFriReportReq.iRoomType = roomType;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FRIEND_REQ, req, null);

        // Without MSDK login info, or on a platform other than QQ, QQHall or Weixin, only the
        // report is sent.
        if (MSDK.Instance.loginRetInfo == null)
            return;
        switch (MSDK.Instance.loginRetInfo.platform)
        {
            case PlatformType.QQ:
            case PlatformType.QQHall:
                {
                    MSDK.Instance.shareToGameFriend_QQ(QQShareMsgOper.WakeupGame, FTableMgr.BytesToString(ref info.stMsdkFriendInfo.szOpenId), FTableMgr.Instance.GetPopMsgStr(200020), FTableMgr.Instance.GetPopMsgStr(200039), FTableMgr.Instance.GetPopMsgStr(200022), FTableMgr.Instance.GetPopMsgStr(200023), "Fenbevo", QQMsgTag.SendHeart, "FenbevoSendHeart");
                }
                break;
            case PlatformType.Weixin:
                {
                    WXImageMsg imgMsg = new WXImageMsg();
                    imgMsg.msgType = WXMsgType.Image;
                    imgMsg.imgUrl = FTableMgr.Instance.GetPopMsgStr(200023);
                    imgMsg.imgWidth = 128;
                    imgMsg.imgHeight = 128;

                    WXAppButton appButton = new WXAppButton();
                    appButton.btnType = WXButtonType.App;
                    appButton.btnName = "离线好友测试";
                    appButton.btnMsg = "离线好友测试";
                    MSDK.Instance.shareToGameCenter_WX(FTableMgr.BytesToString(ref info.stMsdkFriendInfo.szOpenId), FTableMgr.Instance.GetPopMsgStr(200020), FTableMgr.Instance.GetPopMsgStr(200039), imgMsg, appButton, "FenbevoSendHeart");
                }
                break;
        }
    }

    /// <summary>
    /// 处理离线好友邀请上报返回
    /// </summary>
    /// <param name="rsp"></param>
    void HandleOfflinePlatFriendRsp(CSOffFriInviteReportResData rsp)
    {
        if (rsp == null)
            return;

        // The reply updates the friend's dwLastOffInviteTime when the gid is cached, and fires
        // both refresh events either way.
        FriendNewBaseInfo info = GetFriendById(rsp.ullRoleID);
        if (info != null)
        {
            info.stRoleBaseInfo.dwLastOffInviteTime = rsp.dwLastOffInviteTime;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_OfflineFriendRes, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_ReChlgRefreshPlatUI, null, null);
    }

    // ---- 对战相关 ----
    /// <summary>
    /// 好友申请按创建时间倒序排序
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int CompareFriendApplyFunc(CSOfflineEvent a, CSOfflineEvent b)
    {
        // Sorts by iCreateTime in descending order. Example: events created at 100 and 250 sort as
        // 250, then 100.
        if (a.iCreateTime < b.iCreateTime)
            return 1;
        else if (a.iCreateTime > b.iCreateTime)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// 排序好友申请列表
    /// </summary>
    private void SortFriendApply()
    {
        friendApplyList.Sort(new Comparison<CSOfflineEvent>(CompareFriendApplyFunc));
    }

    /// <summary>
    /// 排序服务器返回的好友列表
    /// </summary>
    private void SetListByPower()
    {
        // Rebuilds powerRankList, qqFriendInfoList, gameFriendInfoList and friendInfoList in place
        // from their dictionaries, each sorted by descending GetFriendPowerScore. List.Sort is not
        // stable, so equal powers have no fixed order. Recommendation lists are not touched here.
        powerRankList.Clear();
        foreach (ulong key in powerRankDic.Keys)
        {
            powerRankList.Add(powerRankDic[key]);
        }
        powerRankList.Sort(CompareFriendPowerFunc);
        qqFriendInfoList.Clear();
        foreach (ulong key in qqFriendInfoDic.Keys)
        {
            qqFriendInfoList.Add(qqFriendInfoDic[key]);
        }
        qqFriendInfoList.Sort(CompareFriendPowerFunc);
        gameFriendInfoList.Clear();
        foreach (ulong key in gameFriendInfoDic.Keys)
        {
            gameFriendInfoList.Add(gameFriendInfoDic[key]);
        }
        gameFriendInfoList.Sort(CompareFriendPowerFunc);
        friendInfoList.Clear();
        foreach (ulong key in friendInfoDic.Keys)
        {
            friendInfoList.Add(friendInfoDic[key]);
        }
        friendInfoList.Sort(CompareFriendPowerFunc);
    }

    /// <summary>
    /// 创建推荐列表（服务器端暂时只下发了一个列表，客户端还是需要拆分开）
    /// </summary>
    public void CreateBranchRecoFriendList()
    {
        // The overall list is rebuilt in the dictionary's enumeration order and is not sorted by
        // power.
        if (recommendFriendInfoList == null)
        {
            recommendFriendInfoList = new List<FriendNewBaseInfo>();
        }
        else
        {
            recommendFriendInfoList.Clear();
        }

        foreach (ulong key in recommendFriendInfoDic.Keys)
        {
            recommendFriendInfoList.Add(recommendFriendInfoDic[key]);
        }

        recommendPKFriendInfoList.Clear();
        recommendFreePKFriendInfoList.Clear();
        recommendCHLGFriendInfoList.Clear();
        recommendHireFriendInfoList.Clear();
        recommendMultPVEFriendInfoList.Clear();

        if (recommendFriendInfoList == null || recommendFriendInfoList.Count == 0)
            return;

        // Example with seven recommendations at positions 0 to 6: PK gets 0 and 5, CHLG gets 1 and
        // 6, MULTPVE 2, FREEPK 3, and hire 4.
        for (int loop = 0; loop < recommendFriendInfoList.Count; loop++)
        {
            if (loop % 5 == 0)
                recommendPKFriendInfoList.Add(recommendFriendInfoList[loop]);
            else if (loop % 5 == 1)
                recommendCHLGFriendInfoList.Add(recommendFriendInfoList[loop]);
            else if (loop % 5 == 2)
                recommendMultPVEFriendInfoList.Add(recommendFriendInfoList[loop]);
            else if (loop % 5 == 3)
                recommendFreePKFriendInfoList.Add(recommendFriendInfoList[loop]);
            else
                recommendHireFriendInfoList.Add(recommendFriendInfoList[loop]); 
        }
    }

    /// <summary>
    /// 获取推荐的分列表
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<protocol.FriendNewBaseInfo> GetRecommendBranchFriendList(RecommendFriendListType type)
    {
        // Any type not matched above falls back to the hire branch.
        if(type == RecommendFriendListType.PK)
        {
            return recommendPKFriendInfoList;
        }
        else if(type == RecommendFriendListType.CHLG)
        {
            return recommendCHLGFriendInfoList;
        }
        else if(type == RecommendFriendListType.MULTPVE)
        {
            return recommendMultPVEFriendInfoList;
        }
        else if (type == RecommendFriendListType.FREEPK)
        {
            return recommendFreePKFriendInfoList;
        }
        return recommendHireFriendInfoList;
    }

    /// <summary>
    /// 获取好友战力值
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public UInt32 GetFriendPowerScore(ulong uid)
    {
        // The local player uses the battle power of the main role from FRoleManager, or 0 when
        // that role is not loaded. A friend uses stPowerInfo.dwCombatPower from the combined
        // table. Anyone else gets 0.
        if (FGlobalPlayerData.Instance.PlayerGid == uid)
        {
            if(uid == FGlobalPlayerData.Instance.PlayerGid)
            {
                FTempRoleData tempData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
                if (tempData != null)
                {
                    return (UInt32)tempData.attrCalculator.BattlePower;
                }
                return 0;
            }

        }
        else
        {
            if (IsFriend(uid))
            {
                return GetFriendById(uid).stPowerInfo.dwCombatPower;
            }
            else
            {
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取好友主武器战力值
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public int GetFriendFireScore(ulong uid)
    {
        // The local player uses the power of the main-hand weapon in the main role's play list, or
        // 0 when the list or weapon is missing. A friend uses stMainHand.iPower. Anyone else gets
        // 0.
        if (uid == FGlobalPlayerData.Instance.PlayerGid)
        {
            PlayListDetail list = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
            if (list == null)
                return 0;
            FWeaponProp weapon = StorageModule.Instance.GetWeaponInfo(list.iMainHandID);
            if (weapon == null)
                return 0;
            return FWeaponUtil.Instance.GetWeaponBattlePower(weapon.weaponDetail, true);
        }
        else
        {
            if (IsFriend(uid))
            {
                return GetFriendById(uid).stRoleBaseInfo.stMainHand.iPower;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// 获取推荐好友战力值
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public UInt32 GetRecommendFriendPowerScore(ulong uid)
    {
        // Values come from the recommendation table, not the friend tables. The local player and
        // gids that are not recommended get 0.
        if (FGlobalPlayerData.Instance.PlayerGid == uid)
        {
            return 0;
        }
        else
        {
            if (IsRecommendFriend(uid))
            {
                return GetRecommendFriendById(uid).stPowerInfo.dwCombatPower;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// 获取推荐好友主武器战力值
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public int GetRecommendFriendFireScore(ulong uid)
    {
        // Same lookup as GetRecommendFriendPowerScore, but returns the main-hand weapon power.
        if (FGlobalPlayerData.Instance.PlayerGid == uid)
        {
            return 0;
        }
        else
        {
            if (IsRecommendFriend(uid))
            {
                return GetRecommendFriendById(uid).stRoleBaseInfo.stMainHand.iPower;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// 比较ID1和ID2的战力值大小
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int CompareFriendPowerFunc(PowerRankExt a, PowerRankExt b)
    {
        // Returns 1 when a has less power, so higher power sorts first. Example: a 500 and b 800
        // gives 1, placing b before a. Instance is resolved on each call, so sorting needs
        // FGameRoot ready.
        UInt32 a_power = FFriendSysManager.Instance.GetFriendPowerScore(a.ullGID);
        UInt32 b_power = FFriendSysManager.Instance.GetFriendPowerScore(b.ullGID);
        if (a_power < b_power)
            return 1;
        else if (a_power > b_power)
            return -1;
        else
            return 0;
    }

    public static int CompareFriendPowerFunc(FriendNewBaseInfo a, FriendNewBaseInfo b)
    {
        // Same descending order for FriendNewBaseInfo lists; the power comes from the combined
        // table, not from a or b.
        UInt32 a_power = FFriendSysManager.Instance.GetFriendPowerScore(a.ullGID);
        UInt32 b_power = FFriendSysManager.Instance.GetFriendPowerScore(b.ullGID);
        if (a_power < b_power)
            return 1;
        else if (a_power > b_power)
            return -1;
        else
            return 0;
    }

    // ---- 关卡相关 ----
    /// <summary>
    /// 初始化赠送体力结构体
    /// </summary>
    /// <param name="info"></param>
    public void InitHealthData(CSActorSendVigorInfo info)
    {
        // Replaces all stamina gift state with the server records and also clears the hire stamps.
        // dwDeadTime is stored as remaining seconds, stamped with the current second, in the same
        // shape SetFriendHealthLeaveTime uses. iNum is taken as the record count.
        friendHealthInfo.Clear();
        friendHireCDTimer.Clear();
        for(int i=0; i<info.iNum;i++)
        {
            CSSendVigorRecord record = info.astSendVigorRecordList[i];
            FFriendHealthInfo healthInfo = new FFriendHealthInfo();
            healthInfo.HealthDeadTime = (int)record.dwDeadTime;
            healthInfo.HealthDeadTimeCurrent = (int)(ApplicationEX.GetCurrnSystemMillisecond() / 1000);
            friendHealthInfo.Add(record.ullFriendGID, healthInfo);
        }
    }

    /// <summary>
    /// 设置赠送体力CD
    /// </summary>
    /// <param name="gid"></param>
    /// <param name="second"></param>
    public void SetFriendHealthLeaveTime(ulong gid, int second)
    {
        // Upsert. The stamp is the current system second, so GetFriendHealthLeaveTime can subtract
        // the time elapsed since then.
        if (friendHealthInfo.ContainsKey(gid))
        {
            friendHealthInfo[gid].HealthDeadTime = second;
            friendHealthInfo[gid].HealthDeadTimeCurrent = (int)(ApplicationEX.GetCurrnSystemMillisecond() / 1000);
        }
        else
        {
            FFriendHealthInfo healthInfo = new FFriendHealthInfo();
            healthInfo.HealthDeadTime = second;
            healthInfo.HealthDeadTimeCurrent = (int)(ApplicationEX.GetCurrnSystemMillisecond() / 1000);
            friendHealthInfo.Add(gid, healthInfo);
        }
    }

    /// <summary>
    /// 获取赠送体力冷却时间(好友赠送体力返回 0可进行下一次赠送)
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public int GetFriendHealthLeaveTime(ulong gid)
    {
        // Example: a cooldown set to 10800 at second 1000 returns 10800 - 3600 = 7200 at second
        // 4600. After the full period the result goes negative rather than clamping. Only a stored
        // value of 0 or less, or an unknown gid, returns 0 directly.
        if (friendHealthInfo.ContainsKey(gid))
        {
            FFriendHealthInfo info = friendHealthInfo[gid];
            if (info.HealthDeadTime <= 0)
                return 0;
            int currentTime = (int)(ApplicationEX.GetCurrnSystemMillisecond() / 1000);
            int countDown = info.HealthDeadTime - (currentTime - info.HealthDeadTimeCurrent);
            return countDown;
        }
        return 0;
    }

    /// <summary>
    /// 通知平台好友已赠送体力
    /// </summary>
    /// <param name="IsTell"></param>
    private void TellFriendGiveHealth(bool IsTell)
    {
        // Declining the dialog does nothing. The success tip shows as soon as the share call
        // returns; no result callback is involved.
        if (IsTell)
        {
            // Same rule as the Calsaria path: no share unless CacheGiveHealthFriend is nonzero and
            // still a friend. Platforms other than QQ, QQHall and Weixin do nothing.
            if (CacheGiveHealthFriend > 0 && IsFriend(CacheGiveHealthFriend))
            {
                FriendNewBaseInfo info = GetFriendById(CacheGiveHealthFriend);
                if (info == null)
                    return;
                if (MSDK.Instance.loginRetInfo == null)
                    return;
                switch (MSDK.Instance.loginRetInfo.platform)
                {
                    case PlatformType.QQ:
                    case PlatformType.QQHall:
                        {
                            MSDK.Instance.shareToGameFriend_QQ(QQShareMsgOper.WakeupGame, FTableMgr.BytesToString(ref info.stMsdkFriendInfo.szOpenId), FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_TITLE), FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_DESC2), FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_QQGAMECENTER), FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_QQIMAGEURL), "Fenbevo", QQMsgTag.SendHeart, "FenbevoSendHeart");
                            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_SUCCESS), 2f);
                        }
                        break;
                    case PlatformType.Weixin:
                        {
                            WXImageMsg imgMsg = new WXImageMsg();
                            imgMsg.msgType = WXMsgType.Image;
                            imgMsg.imgUrl = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_QQIMAGEURL);
                            imgMsg.imgWidth = 128;
                            imgMsg.imgHeight = 128;

                            WXAppButton appButton = new WXAppButton();
                            appButton.btnType = WXButtonType.App;
                            appButton.btnName = FTableMgr.Instance.GetPopMsgStr(385);
                            appButton.btnMsg = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_TITLE);
                            MSDK.Instance.shareToGameCenter_WX(FTableMgr.BytesToString(ref info.stMsdkFriendInfo.szOpenId), FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_TITLE), FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_DESC2), imgMsg, appButton, "FenbevoSendHeart");
                            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_SUCCESS), 2f);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 重新排序超越好友列表
    /// </summary>
    public void ResortBeyondFriendList()
    {
        // The local player enters at the historic highest score only when ChlgTotalScore does not
        // exceed it. A friend enters only when their week score is above ChlgTotalScore and that
        // score is not yet a key. Example: total 300, highest 350, friends at 280, 400 and 400
        // give keys 350 (self) and 400 (the first such friend).
        string str = FTableMgr.Instance.GetPopMsgStr(386);
        int SelfTotalScore = FGlobalPlayerData.Instance.ChlgTotalScore;
        
        friendBeyondQueue.Clear();

        mySelfBaseInfo.ullGID = FGlobalPlayerData.Instance.PlayerGid;
        mySelfBaseInfo.stRoleBaseInfo.iChlgCurWkScore = FGlobalMiscData.Instance.chlghistoricHighestScore;
        if (MSDKUserMgr.Instance.userSelf != null)
        {
            mySelfBaseInfo.stMsdkFriendInfo.szOpenId = FTableMgr.StringToBytes(MSDKUserMgr.Instance.userSelf.openId);
        }
        
        mySelfBaseInfo.stRoleBaseInfo.szName = FTableMgr.StringToBytes(str);
        // Adding the player first means a friend tying the player's key is skipped by the Contains
        // check.
        if (SelfTotalScore <= FGlobalMiscData.Instance.chlghistoricHighestScore)
            friendBeyondQueue.Add(FGlobalMiscData.Instance.chlghistoricHighestScore, FGlobalPlayerData.Instance.PlayerGid);

        for (int i=0; i< FriendInfoList.Count; i++)
        {
            if ((SelfTotalScore < FriendInfoList[i].stRoleBaseInfo.iChlgCurWkScore) && !friendBeyondQueue.Contains(FriendInfoList[i].stRoleBaseInfo.iChlgCurWkScore))
            {
                friendBeyondQueue.Add(FriendInfoList[i].stRoleBaseInfo.iChlgCurWkScore, FriendInfoList[i].ullGID);
            }
        }
    }

    /// <summary>
    /// 根据分数获取超越好友
    /// </summary>
    /// <param name="score"></param>
    /// <returns></returns>
    public FriendNewBaseInfo GetChallengeWillBeyondFriend(int score)
    {
        // Drops entries below score from the front, then looks at the next one up. Example: keys
        // {120, 300, 500} and score 250 remove 120 and return the entry at 300. That entry stays,
        // so a later call with a higher score continues from it.
        while (friendBeyondQueue.Count > 0 && (int)friendBeyondQueue.GetKey(0) < score)
        {
            friendBeyondQueue.RemoveAt(0);
        }
        if (friendBeyondQueue.Count > 0)
        {
            // Gid 0 or the player's gid maps to mySelfBaseInfo. A gid that is no longer a friend
            // returns null, and its entry stays in the queue.
            ulong gid = (ulong)friendBeyondQueue.GetByIndex(0);
            if (gid == 0 || gid == FGlobalPlayerData.Instance.PlayerGid)
            {
                return mySelfBaseInfo;
            }
            else if (IsFriend(gid))
            {
                return GetFriendById(gid);
            }
        }

        return null;
    }

    /// <summary>
    /// 获取好友详细信息
    /// </summary>
    /// <returns></returns>
    public FriendDetailRes GetNowShowFriendData()
    {
        // All GetNow* helpers below start from this lookup and return null or a default when no
        // detail is cached for nowViewFriendId.
        if (AreaPlayerDetailList.ContainsKey(nowViewFriendId))
            return AreaPlayerDetailList[nowViewFriendId];
        return null;
    }

    /// <summary>
    /// 获取当前主角称号ID
    /// </summary>
    /// <returns></returns>
    public int GetNowShowFriendEquipTitle()
    {
        if (AreaPlayerDetailList.ContainsKey(nowViewFriendId))
        {
            FriendDetailRes friend = AreaPlayerDetailList[nowViewFriendId];
            if (friend != null)
            {
                // Returns the first equipped title, bounded by both iTitleNum and the array
                // length, or 0 when none is equipped.
                for (int i = 0; i < friend.iTitleNum && i < friend.astTitles.Length; i++)
                {
                    if (friend.astTitles[i].chState == (int)protocol.TitleOpType._TITLE_OP_TYPE_EQUIP)
                    {
                        return friend.astTitles[i].iID;
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取好友武器详细信息
    /// </summary>
    /// <returns></returns>
    public WeaponDetail_TssSdt GetNowFriendWepondetail(int gid)
    {
        // Searches the main hand, the off hand, then each mercenary's main hand, converting the
        // first match to a new WeaponDetail_TssSdt. Returns null when nothing matches.
        FriendDetailRes friend = GetNowShowFriendData();
        if (friend == null)
            return null;
        if (gid == friend.stFriendRoleInfo.stMainHand.iId)
            return FWeaponUtil.DetailToTss(friend.stFriendRoleInfo.stMainHand);
        if (gid == friend.stFriendRoleInfo.stOffHand.iId)
            return FWeaponUtil.DetailToTss(friend.stFriendRoleInfo.stOffHand);
        for (int i = 0; i < friend.astFriendLansquenetInfo.Length; i++)
        {
            FriendLansquenetInfo lans = friend.astFriendLansquenetInfo[i];
            if (lans.stMainHand.iId == gid)
                return FWeaponUtil.DetailToTss(lans.stMainHand);
        }
        return null;
    }

    /// <summary>
    /// 获取当前好友佣兵详细信息
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public LansquenetDetail GetNowLansquenentDetail(int gid)
    {
        FriendDetailRes friend = GetNowShowFriendData();
        if (friend == null)
            return null;
        // Builds a new LansquenetDetail on each match, casting iLevel to UInt16 and iQuality to
        // byte.
        for (int i = 0; i < friend.astFriendLansquenetInfo.Length; i++)
        {
            FriendLansquenetInfo lans = friend.astFriendLansquenetInfo[i];
            if (lans.iId == gid)
                return new LansquenetDetail
                {
                    iId = lans.iId,
                    wLevel = (UInt16)lans.iLevel,
                    bQuality = (byte)lans.iQuality,
                    iResId = lans.iResId
                };
        }
        return null;
    }
    
    /// <summary>
    /// 获取当前打开好友角色信息
    /// </summary>
    /// <returns></returns>
    /// 
    public FriendLansquenetInfo GetNowFriendLansquenentInfo(int gid)
    {
        FriendDetailRes friend = GetNowShowFriendData();
        if (friend == null)
            return null;
        for (int i = 0; i < friend.astFriendLansquenetInfo.Length; i++)
        {
            if (friend.astFriendLansquenetInfo[i].iId == gid)
                return friend.astFriendLansquenetInfo[i];
        }
        return null;
    }

    public TeamMemberDetail GetNowMainRoleInfo()
    {
        FriendDetailRes friend = GetNowShowFriendData();
        if (friend == null)
            return null;
        // In the default unchecked context, the (int) cast of ullRoleID keeps only the low 32
        // bits.
        return new TeamMemberDetail
        {
            iId = (int)friend.ullRoleID,
            iLevel = friend.stFriendRoleInfo.iLevel,
            iResId = friend.stFriendRoleInfo.iResId
        };
    }

    /// <summary>
    /// 队伍页面显示用的Plalist数据
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public PlayListDetail GetNowPlayListDetail(int gid)
    {
        FriendDetailRes friend = GetNowShowFriendData();
        if (friend == null)
            return null;
        // The main role is matched through the same int cast of ullRoleID; mercenaries are matched
        // by iId.
        if ((int)friend.ullRoleID == gid)
        {
            return new PlayListDetail
            {
                iRoleID = (int)friend.ullRoleID,
                iMainHandID = friend.stFriendRoleInfo.stMainHand.iId,
                iOffHandID = friend.stFriendRoleInfo.stOffHand.iId,
            };
        }
        for (int i = 0; i < friend.astFriendLansquenetInfo.Length; i++)
        {
            FriendLansquenetInfo lans = friend.astFriendLansquenetInfo[i];
            if (lans.iId == gid)
            {
                return new PlayListDetail
                {
                    iRoleID = lans.iId,
                    iMainHandID = lans.stMainHand.iId,
                };
            }
        }

        return null;
    }

    /// <summary>
    /// 当前角色和佣兵阵容数据
    /// </summary>
    /// <returns></returns>
    public PlayListDetail[] GetNowAllPlayListDetail()
    {
        FriendDetailRes friend = GetNowShowFriendData();
        if (friend == null)
            return null;
        // The array has room for every mercenary slot plus the role, but only iLansquenetNum
        // entries are filled. Later slots stay null, as does any id without a match.
        PlayListDetail[] plays = new PlayListDetail[friend.astFriendLansquenetInfo.Length + 1];
        plays[0] = GetNowPlayListDetail((int)friend.ullRoleID);
        for (int i = 0; i < friend.iLansquenetNum; i++)
        {
            plays[i + 1] = GetNowPlayListDetail(friend.astFriendLansquenetInfo[i].iId);
        }

        return plays;
    }

    /// <summary>
    /// 获取当前伙伴信息
    /// </summary>
    /// <returns></returns>
    public VehicleDetail GetNowVehicleDetail()
    {
        FriendDetailRes friend = GetNowShowFriendData();
        // Returns null when no detail is cached or the friend has no vehicle.
        if (friend == null || friend.iVehicleNum < 1)
            return null;

        return friend.stFriendVehicleInfo;
    }

    /// <summary>
    /// 伙伴界面是否解锁
    /// </summary>
    /// <returns></returns>
    public bool IsVehicleLock()
    {
        FriendDetailRes friend = GetNowShowFriendData();
        if (friend == null || friend.iVehicleNum < 1)
            return false;

        // Returns false without data or without a vehicle. Otherwise returns true while iPvePassID
        // is below vehicleUnlockLevel.
        return friend.iPvePassID < FGlobalMiscData.Instance.vehicleUnlockLevel;
    }



    // ---- 其他 ----
    /// <summary>
    /// 重置正在招募好友的详情
    /// </summary>
    public void OnResetHireFriendDeatil()
    {
        // Clears only iId and iAvatarResId, in place; the hire weapons are untouched.
        if (hireFriendDetail == null) return;
        hireFriendDetail.iId = 0;
        hireFriendDetail.iAvatarResId = 0;
    }

    /// <summary>
    /// 获取好友头像信息
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public string GetRoleGameHeadIcon(ulong gid)
    {
        string avatorName = string.Empty;
        // The player's own gid resolves through the equipped skin; any other gid resolves through
        // dwAvatarID of its combined-table record. The first missing link returns string.Empty.
        if (gid == (ulong)StorageModule.Instance.GetMainRoleGID())
        {
            SkinOne skinInfo = StorageModule.Instance.GetEquipAvatarInfo();
            if (skinInfo == null)
                return avatorName;

            tdrStruct.ResAvatarType resAvator = StorageModule.Instance.GetLocalAvatarInfo(skinInfo.iAvatarID);
            if (resAvator == null)
                return avatorName;
            
            avatorName = FTableMgr.BytesToString(ref resAvator.stAvatorDesc.szHeadIconPath);
            return avatorName;
        }
        FriendNewBaseInfo info = GetFriendById(gid, false);
        if (info == null)
            return avatorName;

        tdrStruct.ResAvatarType resAvator2 = StorageModule.Instance.GetLocalAvatarInfo((int)info.stRoleBaseInfo.dwAvatarID);
        if (resAvator2 == null)
            return avatorName;
        
        avatorName = FTableMgr.BytesToString(ref resAvator2.stAvatorDesc.szHeadIconPath);
        return avatorName;
    }

    /// <summary>
    /// 获取好友Card图信息
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public string GetRoleGameCardIcon(ulong gid)
    {
        // Same lookup path as GetRoleGameHeadIcon, but it reads szCardIconPath.
        string avatorName = string.Empty;
        if (gid == (ulong)StorageModule.Instance.GetMainRoleGID())
        {
            SkinOne skinInfo = StorageModule.Instance.GetEquipAvatarInfo();
            if (skinInfo == null)
                return avatorName;

            tdrStruct.ResAvatarType resAvator = StorageModule.Instance.GetLocalAvatarInfo(skinInfo.iAvatarID);
            if (resAvator == null)
                return avatorName;

            avatorName = FTableMgr.BytesToString(ref resAvator.stAvatorDesc.szCardIconPath);
            return avatorName;
        }
        FriendNewBaseInfo info = GetFriendById(gid, false);
        if (info == null)
            return avatorName;

        tdrStruct.ResAvatarType resAvator2 = StorageModule.Instance.GetLocalAvatarInfo((int)info.stRoleBaseInfo.dwAvatarID);
        if (resAvator2 == null)
            return avatorName;

        avatorName = FTableMgr.BytesToString(ref resAvator2.stAvatorDesc.szCardIconPath);
        return avatorName;
    }

    /// <summary>
    /// 好友组队征服
    /// </summary>
    /// <param name="gid"></param>
    /// <param name="score"></param>
    public void SetFriendMultPVECurWeekScore(ulong gid, int score)
    {
        // The stored score only rises. Example: a stored 800 stays 800 for 600 and becomes 900 for
        // 900. Gids outside the combined table are ignored.
        if(friendInfoDic.ContainsKey(gid))
        {
            if (friendInfoDic[gid] != null && friendInfoDic[gid].stRoleBaseInfo != null)
            {
                if(friendInfoDic[gid].stRoleBaseInfo.iMultPveCurWkScore < score)
                    friendInfoDic[gid].stRoleBaseInfo.iMultPveCurWkScore = score;
            }
        }
    }

    // ---- 2D miniGame ----

    /// <summary>
    /// HUB url 之后，请求查询其有无邀请者
    /// </summary>
    public void HandleInviteInfoReq()
    {
        // The reply reaches HandleInviteInfoRsp, which stores it in invitationInfo.
        CSGiftInvitationGameReq req = new CSGiftInvitationGameReq();
        req.chOperation = (sbyte)GiftInvitationOpType.InvitationOpType_GetInvitationInfo;
        req.stDataReq.stGetInvitationInfoReq = new CSGiftInvitationGetInvitationInfoReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_GIFT_INVITATION_REQ, req, null, false, false, false);
    }
    
    /// <summary>
    /// 被邀请者再建立连接
    /// </summary>
    /// <param name="code"></param>
    public void HandleAcceptPlayerInviteReq(ulong code, bool isRetry = false)
    {
        // Trace: the first call (isRetry false) sets the count to 0 and stores the code. Two
        // GIFTINVITATION_RETRY errors raise the count to 1, then 2. A third one fails
        // HandleInvitePlayerRsp's check and shows the tip. A retry call made with the count at 2
        // or more clears resetCode and sends nothing.
        if (isRetry)
        {
            if (resetCnt >= 2) 
            {
                resetCode = 0;
                return;
            }

            ++resetCnt;
        }
        else 
        {
            resetCnt = 0;
            resetCode = code;
        }

        CSGiftInvitationGameReq req = new CSGiftInvitationGameReq();
        req.chOperation = (sbyte)GiftInvitationOpType.InvitationOpType_AcceptInvitation;
        req.stDataReq.stAcceptInvitationReq = new CSGiftInvitationAcceptInvitationReq();
        // On retries, code is the resetCode that HandleInvitePlayerRsp passes back in.
        req.stDataReq.stAcceptInvitationReq.ullInvitationCode = code;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_GIFT_INVITATION_REQ, req, null, false, false, false);
    }

    /// <summary>
    /// 邀请者领奖
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="inviteeId"></param>
    public void HandleInvitePlayerAwardReq(int levelId, ulong inviteeId)
    {
        // Requests the gift for one level and invitee; the reply reaches
        // HandleInvitePlayerAwardRsp.
        CSGiftInvitationGameReq req = new CSGiftInvitationGameReq();
        req.chOperation = (sbyte)GiftInvitationOpType.InvitationOpType_ReceiveGift;
        req.stDataReq.stReceiveGiftReq = new CSGiftInvitationReceiveGiftReq();
        req.stDataReq.stReceiveGiftReq.iLevel = levelId;
        req.stDataReq.stReceiveGiftReq.ullInviteeId = inviteeId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_GIFT_INVITATION_REQ, req, null, false, false, false);
    }

    /// <summary>
    /// 邀请有礼rsp
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    bool HandleInvitePlayerRsp(ushort msgID, ref CSMsgBody pkg)
    {
        // A null reply and every error path return true; a successful dispatch returns false.
        CSGiftInvitationGameRsp rsp = pkg.stGiftInvitationRsp;
        if (rsp == null)
        {
            FFileLogger.Log("[FFriendSysMnanger]::HandleInvitePlayerRsp is null!");
            return true;
        }
        if (rsp.iEno != 0)
        {
            if (rsp.iEno == protocolMacros.GIFTINVITATION_RETRY && resetCnt < 2)
            {
                HandleAcceptPlayerInviteReq(resetCode, true);
                return true;
            }
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2f);
            return true;
        }

        switch ((GiftInvitationOpType)rsp.chOperation)
        {
            case GiftInvitationOpType.InvitationOpType_GetInvitationInfo:
                HandleInviteInfoRsp(rsp.stDataRsp.stGetInvitationInfoRsp);
                break;
            case GiftInvitationOpType.InvitationOpType_AcceptInvitation:
                HandleAcceptPlayerInviteRsp(rsp.stDataRsp.stAcceptInvitationRsp);
                break;
            case GiftInvitationOpType.InvitationOpType_ReceiveGift:
                HandleInvitePlayerAwardRsp(rsp.stDataRsp.stReceiveGiftRsp);
                break;
            case GiftInvitationOpType.InvitationOpType_Set_Invitation_Time:
                HandleSetSendMsgFriendTimeRsp(rsp.stDataRsp.stSetInvitationTimeRsp);
                break;
        }

        return false;
    }

    /// <summary>
    /// 获取邀请信息rsp
    /// </summary>
    /// <param name="rsp"></param>
    void HandleInviteInfoRsp(CSGiftInvitationGetInvitationInfoRsp rsp)
    {
        if (rsp == null)
            return;
        // The reply is stored whole for the UI. The event carries the op type as an int, so
        // listeners can tell which action triggered the refresh.
        invitationInfo = rsp;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_InvitationPageRefresh, (int)protocol.GiftInvitationOpType.InvitationOpType_GetInvitationInfo, null);
    }

    /// <summary>
    /// 邀请者连接，被邀请者接收弹板rsp
    /// </summary>
    /// <param name="rsp"></param>
    void HandleAcceptPlayerInviteRsp(CSGiftInvitationAcceptInvitationRsp rsp)
    {
        if (rsp == null)
            return;
        // Shows the success tip and refreshes the page, then clears the retry state.
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700203), 2f);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_InvitationPageRefresh, (int)protocol.GiftInvitationOpType.InvitationOpType_AcceptInvitation, null);
        resetCode = 0;
        resetCnt = 100;//防止因为网络不好cancel和rsp协议乱序导致的错误拉取

        HandleInviteInfoReq(); //接受后再次拉取，刷新红点
    }

    void HandleInvitePlayerAwardRsp(CSGiftInvitationReceiveGiftRsp rsp)
    {
        if (rsp == null)
            return;
        // Shows the award tip and refreshes the page, then fetches the invitation info again.
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(171), 2f);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_InvitationPageRefresh, (int)protocol.GiftInvitationOpType.InvitationOpType_ReceiveGift, null);

        HandleInviteInfoReq(); //领取后再次拉取，刷新红点
    }

    /// <summary>
    /// 邀请有礼后台notify服务器，转告自己ID
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="pkg"></param>
    /// <returns></returns>
    bool HandleInvitePlayerNotify(ushort msgID, ref CSMsgBody pkg)
    {
        CSGiftInvitationGameNotify notify = pkg.stGiftInvitationNotify;
        if (notify == null || notify.stDataNotify == null)
        {
            FFileLogger.Log("[FFriendSysMnanger]::HandleInvitePlayerNotify is null!");
            return true;
        }

        // Only a notify that names a nonzero role triggers a new GetInvitationInfo request.
        if (notify.stDataNotify.stAccetpInvitationNotify.ullRoleID != 0)
        {
            HandleInviteInfoReq(); //拉取界面信息，判断是否需要添加按钮显示
        }

        return false;
    }

    /// <summary>
    /// 删除or设置已发送邀请好友过期
    /// </summary>
    /// <param name="roleId"></param>
    public void HandleSetSendMsgFriendTimeReq(ulong roleId)
    {
        // The reply reaches HandleSetSendMsgFriendTimeRsp, which only fires a page refresh.
        CSGiftInvitationGameReq req = new CSGiftInvitationGameReq();
        req.chOperation = (sbyte)GiftInvitationOpType.InvitationOpType_Set_Invitation_Time;
        req.stDataReq.stSetInvitationTimeReq = new CSGiftInvitationSetInvitationTimeReq();
        req.stDataReq.stSetInvitationTimeReq.ullRoleID = roleId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_GIFT_INVITATION_REQ, req, null);
    }

    void HandleSetSendMsgFriendTimeRsp(CSGiftInvitationSetInvitationTimeRsp rsp)
    {
        // The reply's content is not read; listeners get only the op type.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_InvitationPageRefresh, (int)protocol.GiftInvitationOpType.InvitationOpType_Set_Invitation_Time, null);
    }



    // ---好友状态---
    /// <summary>
    /// 处理好友状态回复
    /// </summary>
    /// <param name="res"></param>
    private void HandleFriendStateRsp(CSFriRefreshStatusRsp res)
    {
        // res itself must be non-null. A null inner list logs and returns without firing the
        // event.
        if (res.stFriStatusList == null || res.stFriStatusList.astFriStatusDetail == null)
        {
            FFileLogger.Log("FFriendSysManager::HandleFriendStateRsp stFriStatusList or astFriStatusDetail is null");
            return;
        }

        FFileLogger.Log("FFriendSysManager::HandleFriendStateRsp count:" + res.stFriStatusList.astFriStatusDetail.Length);
        if (friendStateDic == null)
            friendStateDic = new Dictionary<ulong, ushort>();
        {
            ulong roleID;
            ushort state;

            // Upserts each listed state. States for ids absent from this reply stay as they were.
            for (int loop = 0; loop < res.stFriStatusList.astFriStatusDetail.Length; loop++)
            {
                roleID = res.stFriStatusList.astFriStatusDetail[loop].ullRoleId;
                state = res.stFriStatusList.astFriStatusDetail[loop].wStatus;

                //Save To Dic
                if (friendStateDic.ContainsKey(roleID))
                    friendStateDic[roleID] = state;
                else
                    friendStateDic.Add(roleID, state);
            }
        }
        // Fires once per reply, after all states are stored.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_FriendStateRefresh, null, null);
    }

    // ---黑名单---
    /// <summary>
    /// 处理黑名单返回
    /// </summary>
    /// <param name="res"></param>
    void HandleBlacklistRes(CSUpdateBlackList res)
    {
        if (res == null)
            return;
        
        blacklist.Clear();
        dicBlacklist.Clear();

        // Replaces the whole blacklist. iNum is the entry count, and duplicate ullRoleId entries
        // keep the first occurrence.
        for (int index = 0; index < res.iNum; index++)
        {
            if (!dicBlacklist.ContainsKey(res.astList[index].ullRoleId))
            {
                dicBlacklist.Add(res.astList[index].ullRoleId, res.astList[index]);
                blacklist.Add(res.astList[index]);
            }
        }
    }

    /// <summary>
    /// Sends the gid and name bytes; the reply reaches HandleAddToBlacklistRes.
    /// </summary>
    public void HandleAddToBlacklistReq(ulong gid, byte[] name)
    {
        CSFriendReq req = new CSFriendReq();
        req.chOperation = (sbyte)FriendOpType.FriendOpType_AddToBlackList;
        req.stFriendDataReq.stAddBlackListRoleInfo = new CSBlackListItem();
        req.stFriendDataReq.stAddBlackListRoleInfo.ullRoleId = gid;
        req.stFriendDataReq.stAddBlackListRoleInfo.szName = name;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FRIEND_REQ, req, null);
    }

    /// <summary>
    /// Adds the entry if it is new, then removes the gid from platform and game friend data and
    /// from the power tables. The lists are not re-sorted, because Del*Data patch them in place.
    /// Fires the friend list event and shows pop message 700343.
    /// </summary>
    private void HandleAddToBlacklistRes(CSBlackListItem res)
    {
        if (res == null)
            return;
        
        if (!dicBlacklist.ContainsKey(res.ullRoleId))
        {
            dicBlacklist.Add(res.ullRoleId, res);
            blacklist.Add(res);
        }
        if (qqFriendInfoDic.ContainsKey(res.ullRoleId))
        {
            DelPlatFriendData(res.ullRoleId);
        }
        if (gameFriendInfoDic.ContainsKey(res.ullRoleId))
        {
            DelGameFriendData(res.ullRoleId);
        }
        DelPowerRankList(res.ullRoleId);

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_FriendList, null, null);
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700343), 2f);
    }
    
    /// <summary>
    /// The reply reaches HandleRemoveFromBlacklistRes.
    /// </summary>
    public void HandleRemoveFromBlacklistReq(ulong gid)
    {
        CSFriendReq req = new CSFriendReq();
        req.chOperation = (sbyte)FriendOpType.FriendOpType_RemoveFromBlackList;
        req.stFriendDataReq.ullRemoveBlacklistRoleId = gid;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_FRIEND_REQ, req, null);
    }

    /// <summary>
    /// Removes the same object from the list and the dictionary. If gid matches tempAddFriendGid,
    /// the pending add-friend is resent and passes through every ApplyAddFriend check again, now
    /// with the gid off the blacklist. tempAddFriendGid is reset to 0 either way.
    /// </summary>
    private void HandleRemoveFromBlacklistRes(ulong gid)
    {
        if (dicBlacklist.ContainsKey(gid))
        {
            blacklist.Remove(dicBlacklist[gid]);
            dicBlacklist.Remove(gid);
        }
        if (tempAddFriendGid == gid) ApplyAddFriend(tempAddFriendGid);  //添加之前判断此时是否好友，并cd是否允许添加
        tempAddFriendGid = 0;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.JalvoLiaEvent_FriendList, null, null);
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700344), 2f);
    }

    /// <summary>
    /// An already-blacklisted gid gets a tip. Otherwise the method asks with pop message 700277 for
    /// friends or 700278 for others, passes the answer to onCheckAdd, and sends nothing itself.
    /// </summary>
    public void AddToBlacklist(ulong playerId, POPMSG_CALLBACK onCheckAdd)
    {
        if (IsInBlacklist(playerId))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(protocolMacros.FRIEND_ERR_AREADY_BLACK), 2f);
            return;
        }
        if (friendInfoDic.ContainsKey(playerId))
        {
            FPopMsgMgr.Instance.Show(700277, POPMSG_TYPE.OK_NO, string.Empty, onCheckAdd);
        }
        else
        {
            FPopMsgMgr.Instance.Show(700278, POPMSG_TYPE.OK_NO, string.Empty, onCheckAdd);
        }
    }

    /// <summary>
    /// When CheckFuncLock for EFunc_UnLock24 returns true, every gid counts as not blacklisted, and
    /// ApplyAddFriend then skips the blacklist prompt.
    /// </summary>
    public bool IsInBlacklist(ulong gid)
    {
        if (FGlobalMiscData.Instance.CheckFuncLock(EFuncLockType.EFunc_UnLock24))
        {
            return false;
        }
        if (dicBlacklist.ContainsKey(gid))
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Clears any older pending gid first, so only the latest blocked add can be resumed.
    /// </summary>
    private bool RemoveIfInBlacklist(ulong gid)
    {
        tempAddFriendGid = 0;
        if (IsInBlacklist(gid))
        {
            tempAddFriendGid = gid;
            FPopMsgMgr.Instance.Show(700280, POPMSG_TYPE.OK_NO, string.Empty, OnCheckInBlacklist);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Confirming with a pending gid sends the removal. Declining leaves tempAddFriendGid set until
    /// the next RemoveIfInBlacklist call or removal reply.
    /// </summary>
    private void OnCheckInBlacklist(bool isTrue)
    {
        if (isTrue && tempAddFriendGid != 0)
        {
            HandleRemoveFromBlacklistReq(tempAddFriendGid);
        }
    }

    /// <summary>
    /// Returns the cached state, or OFFLINE on a miss. Each miss with needRefresh true sends a
    /// single-gid refresh, so repeated calls before the reply each send a request.
    /// </summary>
    public UInt16 GetFriendState(ulong roleID, bool needRefresh = true)
    {
        if (friendStateDic == null)
        {
            FFileLogger.LogError("FFriendSysManager::GetFriendState() friendStateDic is null");
            friendStateDic = new Dictionary<ulong, ushort>();
            ReqRefreshFriendState(roleID);
            return (ushort)protocol.OnlineStatusType.OnlineStatusType_OFFLINE;
        }
            
        if (friendStateDic.ContainsKey(roleID))
        {
            return friendStateDic[roleID];
        }
        else
        {
            if (needRefresh == true)
                ReqRefreshFriendState(roleID);
            return (ushort)protocol.OnlineStatusType.OnlineStatusType_OFFLINE;
        }
    }

    /// <summary>
    /// 提示跨平台好友赠送体力
    /// </summary>
    /// <param name="IsTell"></param>
    private void TellFriendGiveHealthCalsaria(bool IsTell)
    {
        // Stops on a declined dialog, a zero or non-friend CacheGiveHealthFriend, a missing
        // record, or missing MSDK login info; each of the last two is logged first.
        if (!IsTell)
        {
            return;
        }

        if (CacheGiveHealthFriend == 0 || !IsFriend(CacheGiveHealthFriend))
        {
            // return if target is nobody
            return;
        }

        FriendNewBaseInfo targetFriend = GetFriendById(CacheGiveHealthFriend);
        if (targetFriend == null)
        {
            GMSDKUtility.logAqua("FFriendSysManager", "TellFriendGiveHealthCalsaria", "FriendNewBaseInfo is null", false);
            return;
        }

        if (MSDK.Instance.loginRetInfo == null)
        {
            GMSDKUtility.logAqua("FFriendSysManager", "TellFriendGiveHealthCalsaria", "FGlobalMiscData.loginAccountInfo is null", false);
            return;
        }

        string openID = FTableMgr.BytesToString(ref targetFriend.stMsdkFriendInfo.szOpenId);
        GMSDKUtility.logAqua("FFriendSysManager", "TellFriendGiveHealthCalsaria", "call native code, target openID = " + openID, false);

        // The callback is set just before each send, so a later share replaces one still waiting
        // for its result.
        GMSDK.Instance.onShareCallback = this.GHandleShareResult;
        string imagesrc = GMSDK.Instance.cdnStrings.shareImgURL;
        GMSDK.Instance.sendToFriendDirectly(openID, GMSDKLocalization.AppName, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_DESC2), imagesrc, GMSDKLocalization.facebook_object_id);
    }

    private void TellFBFriendDirectly(ulong targetID)
    {
        // Same send as TellFriendGiveHealthCalsaria, but for the given gid, with no dialog answer
        // or IsFriend check. A gid outside the combined table only logs.
        FriendNewBaseInfo targetFriend = GetFriendById(targetID);
        if (targetFriend == null)
        {
            GMSDKUtility.logAqua("FFriendSysManager", "TellFBFriendDirectly", "FriendNewBaseInfo is null", false);
            return;
        }

        if (MSDK.Instance.loginRetInfo == null)
        {
            GMSDKUtility.logAqua("FFriendSysManager", "TellFBFriendDirectly", "FGlobalMiscData.loginAccountInfo is null", false);
            return;
        }

        string openID = FTableMgr.BytesToString(ref targetFriend.stMsdkFriendInfo.szOpenId);
        GMSDKUtility.logAqua("FFriendSysManager", "TellFBFriendDirectly", "call native code, target openID = " + openID, false);

        GMSDK.Instance.onShareCallback = this.GHandleShareResult;
        string imagesrc = GMSDK.Instance.cdnStrings.shareImgURL;
        GMSDK.Instance.sendToFriendDirectly(openID, GMSDKLocalization.AppName, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_DESC2), imagesrc, GMSDKLocalization.facebook_object_id);
    }

    /// <summary>
    /// Clears onShareCallback before acting, so each result is handled once. Success shows the tip;
    /// failure and cancel only log.
    /// </summary>
    public void GHandleShareResult(GShareRetInfo result)
    {
        // clear delegate
        GMSDK.Instance.onShareCallback = null;

        // on success
        if (result.flag == protocol.MSDKRet.Succ)
        {
            GMSDKUtility.logAqua("FFriendSysManager", "GHandleShareResult", "send health success callback", false);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.FRIEND_SENDHEART_SUCCESS), 2f);
        }
        // on fail and cancel
        else
        {
            GMSDKUtility.logAqua("FFriendSysManager", "GHandleShareResult", "send health fail callback", false);
        }
    }
}
