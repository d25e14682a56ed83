/*
 * Keeps the client-side state of a timed alarm event: its task list, remaining time, accept time
 * and the player's own finish stats, plus two area ranking lists. A single instance registers in
 * Awake for two game events and three network messages, and removes those registrations in
 * OnDestroy. Unlock-level checks in OnFireEvent send an info request. HandleAlarmGetInfoRsp then
 * resets all alarm state, rebuilds the tasks from the response and the task table, and picks
 * persisted display slots for them. Accept and result messages update the same fields and patch
 * the player's own rank entries in place. Each path ends by firing a synchronous change event for
 * listeners.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;
using tdrStruct;
using Random = UnityEngine.Random;

public class FAlarmMgr : MonoBehaviour,IEventListener
{
    /// <summary>
    /// Set in Awake and returned by Instance; it holds null until some instance has woken.
    /// </summary>
    private static FAlarmMgr mInstance;
    /// <summary>
    /// Tasks of the current alarm, in the order the server listed them; GetAlarmTaskStyle reads
    /// only the first entry.
    /// </summary>
    public List<FRandTask> listTask = new List<FRandTask>();
    public List<CSSinglePlayerRankData> areaTimesRankList = new List<CSSinglePlayerRankData>();
    public List<CSSinglePlayerRankData> areaSpeedRankList = new List<CSSinglePlayerRankData>();
    /// <summary>
    /// Distinct slot indices in the range 0 to dotNum-1, one per task and sorted ascending,
    /// mirrored in PlayerPrefs so the same alarm keeps the same layout across sessions.
    /// </summary>
    public List<int> randIndex = new List<int>();
    public bool isDurAlarm = false;     //是否正在进行紧急军情
    public bool isReqAlarmInfo = false; //是否已请求
    public bool isReqAreaRank = false;  //是否已获取爆区排行
    public int alarmId = 0;
    public int selfAlarmFinishTimes = 0;
    public int selfAlarmFinishSpeed = 0;
    public int selfNowFinishSpeed = 0;
    /// <summary>
    /// Copied from each info response, before the return code is checked, and cleared by
    /// InstanceInit.
    /// </summary>
    uint dwNextAlarmTime = 0;
    uint reqedNextAlarmTime = 0;
    AlarmCommInfo alarmCommInfo = new AlarmCommInfo();
    /// <summary>
    /// Size of the slot pool that GenerateRandomIndex draws from, so it caps how many distinct
    /// slots the tasks can take.
    /// </summary>
    int dotNum = 5;                     //生成的个数
    /// <summary>
    /// Raw accept value from the server, kept as given; zero or below means not accepted, and the
    /// AcceptTime getter derives an elapsed value from it.
    /// </summary>
    long acceptTime = 0;                //任物生效时间戳 部分情况下可正算
    uint getAptSvrTime = 0;             //生效时的合戳
    /// <summary>
    /// Remaining seconds as last reported, paired with getLeftSvrTime so the getter can count down
    /// without new messages.
    /// </summary>
    uint nowAlarmLeftTime = 0;
    uint getLeftSvrTime = 0;
    
    public static FAlarmMgr Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// The setter stores the raw server value, while the getter returns a derived difference rather
    /// than that value.
    /// </summary>
    public long AcceptTime
    {
        set { acceptTime = value; }

        get
        {
            if (acceptTime <= 0) return 0;
            uint now = FGlobalPlayerData.Instance.NowServerTime;
            // Shifts server seconds by 28800, reduces them modulo 86400 (a day) and subtracts
            // acceptTime divided by 1000. For example, a day value of 36000 and an acceptTime of
            // 30000000 give 36000 - 30000 = 6000.
            return (now + 28800) % 86400 - acceptTime / 1000;
        }
    }

    public bool isAccept()
    {
        if (acceptTime > 0) return true;
        return false;
    }

    /// <summary>
    /// An empty or null list counts as not complete, so the result is true only when there is at
    /// least one task and every task's state is true.
    /// </summary>
    public bool CheckIsAllComplete()
    {
        if (listTask == null || listTask.Count <= 0) return false;

        bool isComplete = true;
        for (int i = 0; i < listTask.Count; i++)
        {
            isComplete = isComplete && listTask[i].state;
        }

        return isComplete;
    }

    /// <summary>
    /// Setting the value also records the current server time, so the getter reports the time left
    /// at this moment and not the value as sent.
    /// </summary>
    public uint NowAlarmLeftTime
    {
        set
        {
            nowAlarmLeftTime = value;
            getLeftSvrTime = FGlobalPlayerData.Instance.NowServerTime;
        }
        get
        {
            if (nowAlarmLeftTime <= 0)
            {
                return 0;
            }

            // Subtracts the seconds elapsed since the set. For example, 2000 set at server time
            // 100000 reads 1500 at 100500 and is clamped to 0 from 102000 on.
            long tmpTime = nowAlarmLeftTime - (FGlobalPlayerData.Instance.NowServerTime - (long)getLeftSvrTime);
            if (tmpTime <= 0)
            {
                tmpTime = 0;
            }

            return (uint)tmpTime;
        }
    }

    /// <summary>
    /// Rebuilds either the times list or the speed list, depending on rankType, from a rank-top
    /// response. Other rank types leave both lists alone, but their players' head images are still
    /// registered.
    /// </summary>
    public void RefreshAreaTimesList(CSPlayerRankTopRes data, enuTopPlayerType rankType)
    {
        if (rankType == enuTopPlayerType.enuAlarmAreaTimesTop)
            areaTimesRankList.Clear();
        else if (rankType == enuTopPlayerType.enuAlarmAreaSpeedTop)
            areaSpeedRankList.Clear();

        // The list has already been cleared here, so a null response leaves it empty and fires no
        // change event.
        if (data == null) return;

        // Collects players with no head image URL so that they can be fetched in one batch after
        // the loop.
        List<ulong> notDataId = new List<ulong>();
        for (int i = 0; i < data.wCount; i++)
        {
            CSSinglePlayerRankData csData = new CSSinglePlayerRankData();
            csData.ullPlayerID = data.astPlayers[i].ullPlayerID;
            csData.dwPlayerScore = data.astPlayers[i].dwPlayerScore;
            csData.szName = data.astPlayers[i].szName;
            csData.szHeadImgUrl = data.astPlayers[i].szHeadImgUrl;
            csData.bPlatVip = data.astPlayers[i].bPlatVip;
            csData.bGameVip = data.astPlayers[i].bGameVip;
            csData.chPlatLogin = data.astPlayers[i].chPlatLogin;
            csData.iTitleId = data.astPlayers[i].iTitleId;

            if (rankType == enuTopPlayerType.enuAlarmAreaTimesTop)
                areaTimesRankList.Add(csData);
            else if (rankType == enuTopPlayerType.enuAlarmAreaSpeedTop)
                areaSpeedRankList.Add(csData);

            //头像
            string imgUrl = FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl);
            // A player with a usable URL is registered at once with the user manager and the
            // global image cache.
            if (data.astPlayers[i].szHeadImgUrl != null && imgUrl != null && imgUrl.Length > 0)
            {
                MSDKUserMgr.Instance.AddInfo(data.astPlayers[i].ullPlayerID.ToString(), false, FTableMgr.BytesToString(ref data.astPlayers[i].szName),
                                    null, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));
                if (FGlobalPlayerData.Instance != null)
                {
                    FGlobalPlayerData.Instance.AddImgUrl(data.astPlayers[i].ullPlayerID, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));
                }
            }
            else
            {
                // An id of zero is left out of the batch fetch.
                if (data.astPlayers[i].ullPlayerID != 0)
                {
                    notDataId.Add(data.astPlayers[i].ullPlayerID);
                }
            }
        }//for i

        //获取头像
        if (FGlobalPlayerData.Instance != null)
        {
            // Runs even when notDataId is empty; what the request does with an empty list is up to
            // HandleHeadImgUrlReq.
            FGlobalPlayerData.Instance.HandleHeadImgUrlReq(notDataId, UrlImageIconType.AreaRank);
        }
        // Fired after the list is complete so that listeners read the final, ordered data.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ON_ALARM_RANK_CHANGE, null, null);
    }
    
    /// <summary>
    /// Registration here pairs with DetachEvent and DetachNetEvent in OnDestroy, so the handlers
    /// live exactly as long as this component.
    /// </summary>
    void Awake()
    {
        mInstance = this;
        AttachEvent();
        AttachNetEvent();
    }

    /// <summary>
    /// Clears alarm state for a fresh role; selfNowFinishSpeed is left as it was, and
    /// RefreshRoleEnterData zeroes it afterwards.
    /// </summary>
    public void InstanceInit()
    {
        listTask.Clear();
        alarmCommInfo = new AlarmCommInfo();
        alarmId = 0;
        acceptTime = 0;
        nowAlarmLeftTime = 0;
        getLeftSvrTime = 0;
        isReqAlarmInfo = false;
        isDurAlarm = false;
        isReqAreaRank = false;
        selfAlarmFinishSpeed = 0;
        selfAlarmFinishTimes = 0;
        dwNextAlarmTime = 0;
        reqedNextAlarmTime = 0;
        randIndex.Clear();
    }
    /// <summary>
    /// Always resets first, so a null role record still leaves the alarm cleared; the finish counts
    /// then come from the role's enter data.
    /// </summary>
    public void RefreshRoleEnterData(CSRoleEnterData data)
    {
        InstanceInit();

        if (data == null) return;
        selfNowFinishSpeed = 0;
        selfAlarmFinishSpeed = data.iAlarmFinishSpeed;
        selfAlarmFinishTimes = data.iAlarmFinishTimes;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.ON_SVR_ATTR_NOTIFY);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.ON_LEVEL_UP);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.ON_SVR_ATTR_NOTIFY);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.ON_LEVEL_UP);
    }

    /// <summary>
    /// Both branches send an info request only when the role meets the unlock level from the global
    /// config. The handler always returns false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case (int)FEventDefine.ON_SVR_ATTR_NOTIFY:
                if ((int)param1 == (int)GlobalCfgDefine.GCI_ALARM_UNLOCK_LEVEL)
                {
                    if (FGlobalMiscData.Instance.dicGlobalCfg.ContainsKey((int)GlobalCfgDefine.GCI_ALARM_UNLOCK_LEVEL) == true)
                    {
                        if (FRoleManager.Instance == null) break;
                        // While not in Apple review, a non-null newer-goal table blocks the alarm
                        // entirely; the same rule appears in IsShowAlarmIcon.
                        if (!FGlobalMiscData.Instance.isAppleReview && FTaskSysMgr.Instance.dicNewerGoal != null) break;
                        GlobalCfg cfg = FGlobalMiscData.Instance.dicGlobalCfg[(int)GlobalCfgDefine.GCI_ALARM_UNLOCK_LEVEL];
                        int roleNowLv = FRoleManager.Instance.curLvInfo.lv;
                        if (cfg == null || roleNowLv <= 0) break;
                        if (roleNowLv >= cfg.iValue)
                        {
                              HandleAlarmGetInfoReq();
                        }//if roleNowLv
                    }//if dic contain
                }//if param1
                break;
            // param1 is the new level and param2 the previous one, both unboxed as int.
            case (int)FEventDefine.ON_LEVEL_UP:
                int lv = (int)param1;
                int lastLv = (int)param2;

                if (FRoleManager.Instance == null) break;
                if (!FGlobalMiscData.Instance.isAppleReview && FTaskSysMgr.Instance.dicNewerGoal != null) break;
                GlobalCfg globalCfg = FGlobalMiscData.Instance.dicGlobalCfg[(int)GlobalCfgDefine.GCI_ALARM_UNLOCK_LEVEL];
                if (globalCfg == null || lv <= 0) break;
                // Requests only when the threshold is crossed. With a threshold of 20, going from
                // 19 to 20 sends a request, but going from 20 to 21 does not.
                if (lv >= globalCfg.iValue && lastLv < globalCfg.iValue)
                {
                    HandleAlarmGetInfoReq();
                }//if        
        
                break;
            default: break;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    
    void AttachNetEvent()
    {

        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSDEFINE.CS_MSG_ALARM_GET_INFO_RSP, HandleAlarmGetInfoRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSDEFINE.CS_MSG_ALARM_ACCEPT_RSP, HandleAlarmAcceptRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSDEFINE.CS_MSG_ALARM_RESULT_NOTIFY, HandleAlarmResultNotify);
    }

    void DetachNetEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSDEFINE.CS_MSG_ALARM_GET_INFO_RSP, HandleAlarmGetInfoRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSDEFINE.CS_MSG_ALARM_ACCEPT_RSP, HandleAlarmAcceptRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSDEFINE.CS_MSG_ALARM_RESULT_NOTIFY, HandleAlarmResultNotify);
    }

    void Start()
    {
        
    }

    /// <summary>
    /// True only while an alarm is marked active and the counted-down remaining time is still above
    /// zero.
    /// </summary>
    public bool isInAlarmTime()
    {
        if (isDurAlarm && NowAlarmLeftTime > 0)
        {
            return true;
        }
        
        return false;
    }

    
    //发起获取军情
    public void HandleAlarmGetInfoReq()
    {
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ALARM_GETINFO_REQ, new CSAlarmGetInfoReq());
    }

    /// <summary>
    /// Builds a synthetic successful response, alarm 51 with three identical tasks, and feeds it
    /// through the real handler to drive the info path without a server.
    /// </summary>
    void Fake()
    {
        CSMsgBody pkg = new CSMsgBody();
        pkg.stAlarmGetInfoRsp = new CSAlarmGetInfoRsp();
        CSAlarmGetInfoRsp data = pkg.stAlarmGetInfoRsp;
        data.iRetCode = 0;
        data.stAlarmInfo = new AlarmDataInfo();
        data.stAlarmInfo.dwAcceptTime = 1000;
        data.stAlarmInfo.dwLeftTime = 2000;
        data.stAlarmInfo.stAlarmComm = new AlarmCommInfo();
        AlarmCommInfo data2 = data.stAlarmInfo.stAlarmComm;
        data2.dwAlarmID = 51;
        data2.bTaskNum = 3;
        data2.astTaskList = new OneTask[3];
        data2.astTaskList[0] = new OneTask();
        data2.astTaskList[0].nID = 1001;
        data2.astTaskList[0].iAwardTypeNum = 2;
        data2.astTaskList[0].nType = 1;
        data2.astTaskList[0].nSubType = 1;
        data2.astTaskList[0].iTotalNum = 1;
        data2.astTaskList[0].astAwardForTask = new TaskAwardDesc[2];
        data2.astTaskList[0].astAwardForTask[0] = new TaskAwardDesc();
        data2.astTaskList[0].astAwardForTask[1] = new TaskAwardDesc();
        data2.astTaskList[0].astAwardForTask[0].iAwardItemID = 3031;
        data2.astTaskList[0].astAwardForTask[0].iAwardNum = 5;
        data2.astTaskList[0].astAwardForTask[1].iAwardItemID = 3031;
        data2.astTaskList[0].astAwardForTask[1].iAwardNum = 5;

        data2.astTaskList[1] = new OneTask();
        data2.astTaskList[1].nID = 1001;
        data2.astTaskList[1].iAwardTypeNum = 2;
        data2.astTaskList[1].nType = 1;
        data2.astTaskList[1].nSubType = 1;
        data2.astTaskList[1].iTotalNum = 1;
        data2.astTaskList[1].astAwardForTask = new TaskAwardDesc[2];
        data2.astTaskList[1].astAwardForTask[0] = new TaskAwardDesc();
        data2.astTaskList[1].astAwardForTask[1] = new TaskAwardDesc();
        data2.astTaskList[1].astAwardForTask[0].iAwardItemID = 3031;
        data2.astTaskList[1].astAwardForTask[0].iAwardNum = 5;
        data2.astTaskList[1].astAwardForTask[1].iAwardItemID = 3031;
        data2.astTaskList[1].astAwardForTask[1].iAwardNum = 5;

        data2.astTaskList[2] = new OneTask();
        data2.astTaskList[2].nID = 1001;
        data2.astTaskList[2].iAwardTypeNum = 2;
        data2.astTaskList[2].nType = 1;
        data2.astTaskList[2].nSubType = 1;
        data2.astTaskList[2].iTotalNum = 1;
        data2.astTaskList[2].astAwardForTask = new TaskAwardDesc[2];
        data2.astTaskList[2].astAwardForTask[0] = new TaskAwardDesc();
        data2.astTaskList[2].astAwardForTask[1] = new TaskAwardDesc();
        data2.astTaskList[2].astAwardForTask[0].iAwardItemID = 3031;
        data2.astTaskList[2].astAwardForTask[0].iAwardNum = 5;
        data2.astTaskList[2].astAwardForTask[1].iAwardItemID = 3031;
        data2.astTaskList[2].astAwardForTask[1].iAwardNum = 5;


        HandleAlarmGetInfoRsp(0, ref pkg);
    }

    /// <summary>
    /// The handler always returns false. Every call wipes the previous alarm first, so a failed or
    /// empty response leaves no stale tasks behind.
    /// </summary>
    bool HandleAlarmGetInfoRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSAlarmGetInfoRsp rsp = pkg.stAlarmGetInfoRsp;
        if (rsp == null) { FDebug.Log("FAlarmMgr.stAlarmGetInfoRsp is null"); return false; }

        //重置
        listTask.Clear();
        alarmId = 0;
        acceptTime = 0;
        getAptSvrTime = 0;
        nowAlarmLeftTime = 0;
        selfNowFinishSpeed = 0;
        getLeftSvrTime = 0;
        dwNextAlarmTime = 0;
        isDurAlarm = false;
        isReqAlarmInfo = true;
        alarmCommInfo = new AlarmCommInfo();
        // Taken before the return code is checked, so an error response can still carry the next
        // alarm time.
        if (rsp.stAlarmInfo != null) dwNextAlarmTime = rsp.stAlarmInfo.dwNextAlarmTime;

        switch (rsp.iRetCode)
        {
            case 0:
                if (rsp.stAlarmInfo == null)
                {
                    FFileLogger.Log("[FAlarmMgr] HandleAlarmGetInfoRsp rsp.stAlarmInfo is null!");
                    return false;
                }
                     
                // Marked active before the task checks, so a response with no tasks still counts
                // as an active alarm for isInAlarmTime.
                isDurAlarm = true;                              
                
                // Goes through the property setters on purpose: NowAlarmLeftTime stamps the
                // current server time, and the countdown depends on that stamp.
                AcceptTime = rsp.stAlarmInfo.dwAcceptTime;
                NowAlarmLeftTime = rsp.stAlarmInfo.dwLeftTime;

                selfNowFinishSpeed = rsp.stAlarmInfo.iAlarmFinishSpeed;
                               
                if (rsp.stAlarmInfo.stAlarmComm != null)
                {
                    alarmCommInfo = rsp.stAlarmInfo.stAlarmComm;
                    alarmId = (int)alarmCommInfo.dwAlarmID;
 
                    //任物处理
                    if (alarmCommInfo.bTaskNum <= 0) return false;
                    if (alarmCommInfo.astTaskList == null) return false;

                    // bTaskNum sets the loop count, and the guard below stops at the array length;
                    // those early returns skip the change event and the slot generation.
                    for (int i = 0; i < alarmCommInfo.bTaskNum; i++)
                    {
                        if (i >= alarmCommInfo.astTaskList.Length) return false;
                        protocol.OneTask net = alarmCommInfo.astTaskList[i];
                        tdrStruct.ResRandTaskCfg taskCfg = FTableMgr.Instance.alarmTaskCfg.FindRecord(net.nID);
                        AddAlarmTask(taskCfg, net);
                    }//for 加入任物

                    // Runs only after all tasks are added, because the number of slots generated
                    // equals listTask.Count.
                    CheckAndGenerateRandom();
                }
                else
                {
                    FDebug.Log("[FalarmMgr] HandleAlarmGetInfoRsp rsp.stAlarmInfo.stAlarmComm is null");
                }//if stAlarmCommInfo
                break;
            default:
                // An alarm that does not exist is treated as a normal idle state and shows no
                // popup; every other error code shows its table message.
                if (rsp.iRetCode != protocolMacros.ALARM_NOT_EXISTS)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iRetCode), 2f, 0f, 0f);
                }
                break;
        }

        // Reached on success and on error codes alike, but not on the early returns above.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ON_ALARM_INFO_CHANGE, null, null);
        return false;
    }
    
    /// <summary>
    /// Sends requests for both rank types; RefreshAreaTimesList can take either kind of response.
    /// </summary>
    public void HandleAreaRankReq()
    {
        isReqAreaRank = true;
        FRankManager.Instance.HandleAreaRankListReq(enuTopPlayerType.enuAlarmAreaTimesTop);
        FRankManager.Instance.HandleAreaRankListReq(enuTopPlayerType.enuAlarmAreaSpeedTop);
    }
       
    /// <summary>
    /// Sends whatever alarmId holds, which is 0 until an info response has set it.
    /// </summary>
    public void HandleAlarmAcceptReq()
    {
        CSAlarmAcceptReq req = new CSAlarmAcceptReq();
        req.iAlarmID = alarmId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_ALARM_ACCEPT_REQ, req);
    }

    /// <summary>
    /// On success only alarmId and the accept value change. ON_ALARM_ACCEPT fires whether or not
    /// the call succeeded, and the handler returns false.
    /// </summary>
    bool HandleAlarmAcceptRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSAlarmAcceptRsp rsp = pkg.stAlarmAcceptRsp;
        if (rsp == null) { FDebug.Log("FAlarmMgr.stAlarmAcceptRsp is null"); return false; }

        switch (rsp.iRetCode)
        {
            case 0:
                alarmId = rsp.iAlarmID;
                AcceptTime = rsp.dwAcceptTime;
                break;
            default:
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iRetCode), 2f, 0f, 0f);
                break;            
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ON_ALARM_ACCEPT, null, null);
        return false;
    }

    /// <summary>
    /// Replaces the player's own totals with the server's values, then patches the loaded rank
    /// lists so they agree before listeners are told.
    /// </summary>
    bool HandleAlarmResultNotify(ushort msgID, ref CSMsgBody pkg)
    {
        CSAlarmResultNotify data = pkg.stAlarmResultNotify;
        if (data == null) { FDebug.Log("FAlarmMgr.stAlarmResultNotify is null"); return false; }

        selfAlarmFinishTimes = data.iFinishTimes;
        selfAlarmFinishSpeed = data.iFastFinishSpeed;
        selfNowFinishSpeed = data.iFinishSpeed;

        CheckAddSelfAreaRank();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ON_ALARM_SELF_FIN, null, null);
        return false;
    }

    /// <summary>
    /// Finds the local player in each rank list and overwrites the score only if it differs, then
    /// re-sorts just the lists that changed.
    /// </summary>
    void CheckAddSelfAreaRank()
    {
        bool bTimesDirty = false;
        bool bSpeedDirty = false;

        if (areaTimesRankList.Count > 0)
        {
            for (int i = 0; i < areaTimesRankList.Count; i++)
            {
                if (areaTimesRankList[i] == null) continue;
                if (areaTimesRankList[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
                {
                    // The break sits inside the inequality check, so when the score already
                    // matches the loop moves on to the remaining entries.
                    if (areaTimesRankList[i].dwPlayerScore != selfAlarmFinishTimes)
                    {
                        areaTimesRankList[i].dwPlayerScore = (uint)selfAlarmFinishTimes;
                        bTimesDirty = true;
                        break;
                    }
                }
            }
        }

        if (areaSpeedRankList.Count > 0)
        {
            for (int i = 0; i < areaSpeedRankList.Count; i++)
            {
                if (areaSpeedRankList[i] == null) continue;
                if (areaSpeedRankList[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
                {
                    if (areaSpeedRankList[i].dwPlayerScore != selfAlarmFinishSpeed)
                    {
                        areaSpeedRankList[i].dwPlayerScore = (uint)selfAlarmFinishSpeed;
                        bSpeedDirty = true;
                        break;
                    }
                }
            }
        }

        // The times list sorts descending with CompareFriTimes, while the speed list sorts
        // ascending with CompareFriSpeed, so the smaller speed value ranks first.
        if (bTimesDirty)
        {
            areaTimesRankList.Sort(CompareFriTimes);
        }
        if (bSpeedDirty)
        {
            areaSpeedRankList.Sort(CompareFriSpeed);
        }
    }
        
    /// <summary>
    /// The task factory may return null, for example for a record it cannot build, and such tasks
    /// are not added.
    /// </summary>
    void AddAlarmTask(ResRandTaskCfg cfg,OneTask net)
    {
        FRandTask task = FRandTaskMgr.AddTaskByCfg(cfg, net);
        if (task == null) return;
        listTask.Add(task);
    }

    //军情任务样式见tdrStruct.RandTaskType
    public RandTaskType GetAlarmTaskStyle()
    {
        // Returns the invalid style whenever the icon is hidden or there is no usable first task;
        // otherwise the first task's net type stands for the whole alarm.
        if (!IsShowAlarmIcon())
            return RandTaskType.eRESRANDTASK_RANDTASKTYPE_ALARM_INVALID;
        if (listTask == null || listTask.Count == 0)
            return RandTaskType.eRESRANDTASK_RANDTASKTYPE_ALARM_INVALID;
        if (listTask[0] == null || listTask[0].net == null)
            return RandTaskType.eRESRANDTASK_RANDTASKTYPE_ALARM_INVALID;
        return (RandTaskType)listTask[0].net.nType;
    }

    /// <summary>
    /// Matches on net.nID: a known task gets its net data replaced, and an unknown one is looked up
    /// in the alarm task table and appended.
    /// </summary>
    public void UpdateOneTask(OneTask task)
    {
        if (task == null) return;
        bool haveTask = false;
        for (int i = 0; i < listTask.Count; i++)
        {
            if (task.nID == listTask[i].net.nID)
            {
                FRandTask tk = listTask[i];
                tk.SetNetData(task);
                haveTask = true;
                break;
            }
        } //for

        if (haveTask == false)
        {
            tdrStruct.ResRandTaskCfg taskCfg = FTableMgr.Instance.alarmTaskCfg.FindRecord(task.nID);
            AddAlarmTask(taskCfg, task);
        }
    }

    //检查是否保存了对应军情id的随机数列表
    void CheckAndGenerateRandom()
    {
        if (listTask.Count <= 0)
        {
            return;
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run or an alarm id of 0
        // always regenerates the slots.
        int localAlarmId = PlayerPrefs.GetInt("alarmId");
        if (localAlarmId != alarmId || alarmId == 0)
        {
            GenerateRandomIndex(dotNum, listTask.Count);
            return;
        }

        randIndex.Clear();

        for (int i = 0; i < listTask.Count; i++)
        {
            // Loads one stored slot per current task; a missing key reads as 0, so two or more
            // missing entries repeat and the repeat check triggers a fresh draw.
            int n = PlayerPrefs.GetInt("alarmRandomIndex" + i.ToString());
            randIndex.Add(n);
        }

        if (CheckRepeat(randIndex))
        {
            GenerateRandomIndex(dotNum, listTask.Count);
        }
    }

    /// <summary>
    /// Compares every pair of distinct positions and returns true on the first equal pair; a null
    /// list counts as free of repeats.
    /// </summary>
    bool CheckRepeat(List<int> randNum)
    {
        if (randNum == null) return false;
        for (int i = 0; i < randNum.Count; i++)
        {
            for (int j = 0; j < randNum.Count; j++)
            {
                if (i != j && randNum[i] == randNum[j])
                {
                    return true;
                }
            }
        }

        return false;
    }

    //list indx 从0开始
    public void GenerateRandomIndex(int n, int generateNum)//该生成多少个number in n
    {
        // Draws generateNum distinct values from 0 to n-1 without replacement, sorts them and
        // stores them with the alarm id in PlayerPrefs.
        randIndex.Clear();

        List<int> randList = new List<int>();
        for (int i = 0; i < n; i++)
        {
            randList.Add(i);
        }

        // For example, with n=5 and three tasks, the draws might remove 3, then 0, then 4 from the
        // pool, and sorting gives randIndex [0, 3, 4].
        for (int i = 0; i < generateNum; i++)
        {
            int index = Random.Range(0, randList.Count);
            if (index >= randList.Count) index = randList.Count - 1;
            randIndex.Add(randList[index]);
            randList.RemoveAt(index);
        }

        if (randIndex.Count <= 0)
        {
            return;
        }

        randIndex.Sort(CompareRandomIndex);

        // The alarm id is saved alongside the slots so that CheckAndGenerateRandom reuses them
        // only for the same alarm.
        PlayerPrefs.SetInt("alarmId", alarmId);
        for (int i = 0; i < randIndex.Count; i++)
        {
            PlayerPrefs.SetInt("alarmRandomIndex" + i.ToString(), randIndex[i]);
        }
    }

    //比较函数 排序sortRandomList
    int CompareRandomIndex(int a, int b)
    {
        // Plain ascending integer order for sorting randIndex.
        if (a == b)
        {
            return 0;
        }
        else if (a > b)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    
    void OnDestroy()
    {
        DetachEvent();
        DetachNetEvent();
    }

    /// <summary>
    /// The local player reads the cached field; anyone else reads the friend record, and a player
    /// who is not a friend gets 0.
    /// </summary>
    public int GetFriTimes(ulong gid)
    {
        if (gid == FGlobalPlayerData.Instance.PlayerGid)
        {
            return selfAlarmFinishTimes;
        }

        protocol.FriendNewBaseInfo friendInfo = FFriendSysManager.Instance.GetFriendById(gid, false);
        if (friendInfo == null) return 0;
        return friendInfo.stRoleBaseInfo.iAlarmFinishTimes;
    }
    
    public bool IsShowTutorial()
    {
        // A missing key reads as 0, so the tutorial shows until SetHaveShowedTutorial writes 1
        // under the same key.
        int a=PlayerPrefs.GetInt(GetLocalTutorialPath());
        if (a == 0) return true;
        return false;
    }

    public void SetHaveShowedTutorial()
    {
        PlayerPrefs.SetInt(GetLocalTutorialPath(),1);
    }

    /// <summary>
    /// The key includes the tutorial id string, so each id keeps its own flag.
    /// </summary>
    string GetLocalTutorialPath()
    {
        return "haveAlarmTutorial" + FGlobalMiscData.gTutorialGIDStr;
    }

    /// <summary>
    /// Same lookup as GetFriTimes but for the best finish speed: the cached field for self, the
    /// friend record otherwise, and 0 when the player is not a friend.
    /// </summary>
    public int GetFriSpeedTime(ulong gid)
    {
        if (gid == FGlobalPlayerData.Instance.PlayerGid)
        {
            return selfAlarmFinishSpeed;
        }
                
        protocol.FriendNewBaseInfo friendInfo = FFriendSysManager.Instance.GetFriendById(gid, false);
        if (friendInfo == null) return 0;
        return friendInfo.stRoleBaseInfo.iAlarmFinishSpeed;
    }

    /// <summary>
    /// True only when the unlock config exists, the role manager is present, the newer-goal block
    /// does not apply, the role level meets the threshold and an alarm is still counting down.
    /// </summary>
    public bool IsShowAlarmIcon()
    {
        if (FGlobalMiscData.Instance.dicGlobalCfg.ContainsKey((int)GlobalCfgDefine.GCI_ALARM_UNLOCK_LEVEL) == true)    //常规军情入口级别
        {
            if(FRoleManager.Instance == null) return false;
            if(!FGlobalMiscData.Instance.isAppleReview && FTaskSysMgr.Instance.dicNewerGoal != null) return false;
            GlobalCfg cfg = FGlobalMiscData.Instance.dicGlobalCfg[(int)GlobalCfgDefine.GCI_ALARM_UNLOCK_LEVEL];
            int roleNowLv =FRoleManager.Instance.curLvInfo.lv;
            if (cfg == null || roleNowLv <= 0) return false;

            if (roleNowLv >= cfg.iValue && isInAlarmTime())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Descending score order; a null entry on either side compares equal, as does the same object.
    /// </summary>
    private int CompareFriTimes(CSSinglePlayerRankData ac, CSSinglePlayerRankData bc)
    {
        if (ac == null || bc == null)
        {
            return 0;
        }

        if (ac == bc)
        {
            return 0;
        }

        uint ai = ac.dwPlayerScore;
        uint bi = bc.dwPlayerScore;

        // A higher score returns -1 so that it sorts earlier.
        if (ai > bi)
        {
            return -1;
        }
        else if (ai == bi)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Ascending score order, the reverse of CompareFriTimes, so a lower value sorts earlier; nulls
    /// compare equal.
    /// </summary>
    private int CompareFriSpeed(CSSinglePlayerRankData ac, CSSinglePlayerRankData bc)
    {
        if (ac == null || bc == null)
        {
            return 0;
        }

        if (ac == bc)
        {
            return 0;
        }

        uint ai = ac.dwPlayerScore;
        uint bi = bc.dwPlayerScore;

        if (ai > bi)
        {
            return 1;
        }
        else if (ai == bi)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }
}
