using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// The returning-player ("haul back") system: a player who comes back after a long absence gets
/// daily login awards and tasks for sostenutoTime seconds from backTime, and an old friend who
/// summons such players earns awards by how many came back (beSummonedNum).
/// The state comes from four server replies: saved data (back time, contribution, login days,
/// daily awards, tasks), the summon list, and the two award claims. Each reply fires
/// EVT_OLDER_WELFARE_AWARD_REFRESH or EVT_SUMMON_FRIENDS_LIST_REFRESH with an EHaulBackEvent.
/// </summary>
public class FHualBackMgr
{
    /// <summary>How long the returning period lasts: seven days.</summary>
    public const uint DEFAULT_SOSTENUTO_TIME = 7 * 24 * 3600;

    public uint backTime;
    public uint sostenutoTime = DEFAULT_SOSTENUTO_TIME;
    public int contributionValue;
    public int loginDays;
    public int beSummonedNum;

    /// <summary>Daily award state by day number.</summary>
    public Dictionary<int, SavePlayerDailyAwardReceiveInfo> dicOlderDailyAward = new Dictionary<int, SavePlayerDailyAwardReceiveInfo>();
    /// <summary>Summon award state by the number of players that must have come back.</summary>
    public Dictionary<int, SavePlayerGiftReceiveInfo> dicSummonAward = new Dictionary<int, SavePlayerGiftReceiveInfo>();
    public List<FRandTask> listOlderTask = new List<FRandTask>();
    public List<SavePlayerInfo> listSummonFriends = new List<SavePlayerInfo>();

    public void InstanceInit()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_SAVE_PLAYER_GET_SAVED_DATA_RSP, HandleSaveGetSavedDataRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_SAVE_PLAYER_GET_PLAYER_LIST_RSP, HandleSavePlayerGetPlayerListRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_SAVE_PLAYER_SET_INVITE_TIME_RSP, HandleSavePlayerSetInviteTimeRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_SAVE_PLAYER_GET_AWARD_RSP, HandleSavePlayerGetAwardRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_SAVE_PLAYER_GET_DAILY_AWARD_RSP, HandleSavePlayerGetDailyAwardRsp);
    }

    /// <summary>A role has entered: what the last role had is dropped and its saved data asked for.</summary>
    public void RefreshRoleEnterData(CSRoleEnterData data)
    {
        backTime = 0;
        contributionValue = 0;
        loginDays = 0;
        beSummonedNum = 0;
        dicOlderDailyAward.Clear();
        dicSummonAward.Clear();
        listOlderTask.Clear();
        listSummonFriends.Clear();
        HandleSaveGetSavedDataReq();
    }

    /// <summary>A daily award reached (day within the login days) and not taken, or a task done and not awarded.</summary>
    public bool CheckHasOlderAwards()
    {
        foreach (KeyValuePair<int, SavePlayerDailyAwardReceiveInfo> pair in dicOlderDailyAward)
        {
            if (pair.Key <= loginDays && pair.Value.chIsReceive == 0)
            {
                return true;
            }
        }
        for (int i = 0; i < listOlderTask.Count; i++)
        {
            if (listOlderTask[i].state && !listOlderTask[i].award)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>A summon award whose count has been reached and is not taken.</summary>
    public bool CheckHasSummonAwards()
    {
        foreach (KeyValuePair<int, SavePlayerGiftReceiveInfo> pair in dicSummonAward)
        {
            if (pair.Key <= beSummonedNum && pair.Value.chIsReceive == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Friends that can be summoned now come first, then by when they can be summoned again.</summary>
    public void SortSummonFriendList()
    {
        uint now = FGlobalPlayerData.Instance.NowServerTime;
        listSummonFriends.Sort(delegate(SavePlayerInfo a, SavePlayerInfo b)
        {
            bool readyA = a.dwNextInviteTime < now;
            bool readyB = b.dwNextInviteTime < now;
            if (readyA != readyB)
            {
                return readyA ? -1 : 1;
            }
            return a.dwNextInviteTime.CompareTo(b.dwNextInviteTime);
        });
    }

    #region requests
    public void HandleSaveGetSavedDataReq()
    {
        CSSavePlayerGetSavedDataReq req = new CSSavePlayerGetSavedDataReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_SAVE_PLAYER_GET_SAVED_DATA_REQ, req, null, false, true);
    }

    public void HandleSavePlayerGetPlayerListReq()
    {
        CSSavePlayerGetPlayerListReq req = new CSSavePlayerGetPlayerListReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_SAVE_PLAYER_GET_PLAYER_LIST_REQ, req);
    }

    public void HandleSavePlayerSetInviteTimeReq(ulong roleId)
    {
        CSSavePlayerSetInviteTimeReq req = new CSSavePlayerSetInviteTimeReq();
        req.ullRoleId = roleId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_SAVE_PLAYER_SET_INVITE_TIME_REQ, req);
    }

    public void HandleSavePlayerGetAwardReq(int successNum)
    {
        CSSavePlayerGetAwardReq req = new CSSavePlayerGetAwardReq();
        req.iSuccessNum = successNum;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_SAVE_PLAYER_GET_AWARD_REQ, req);
    }

    public void HandleSavePlayerGetDailyAwardReq(int day)
    {
        CSSavePlayerGetDailyAwardReq req = new CSSavePlayerGetDailyAwardReq();
        req.iDay = day;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_SAVE_PLAYER_GET_DAILY_AWARD_REQ, req);
    }
    #endregion

    #region replies
    bool HandleSaveGetSavedDataRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSSavePlayerGetSavedDataRsp rsp = pkg.stSavePlayerGetSavedDataRsp;
        if (rsp == null || !CheckEno(rsp.iEno))
        {
            return false;
        }
        backTime = rsp.dwBackTime;
        contributionValue = rsp.iContributionValue;
        loginDays = rsp.iLoginDays;

        dicOlderDailyAward.Clear();
        for (int i = 0; rsp.astSavePlayerDailyAwardReceiveInfo != null && i < rsp.iDailyAwardReceiveInfoNum && i < rsp.astSavePlayerDailyAwardReceiveInfo.Length; i++)
        {
            SavePlayerDailyAwardReceiveInfo info = rsp.astSavePlayerDailyAwardReceiveInfo[i];
            if (info != null)
            {
                dicOlderDailyAward[info.chDay] = info;
            }
        }

        listOlderTask.Clear();
        RandTaskSet set = rsp.stRandTaskSet;
        for (int i = 0; set != null && set.astTaskList != null && i < set.bTaskNum && i < set.astTaskList.Length; i++)
        {
            OneTask net = set.astTaskList[i];
            ResRandTaskCfg cfg = (net == null) ? null : FTableMgr.Instance.alarmTaskCfg.FindRecord(net.nID);
            FRandTask task = FRandTaskMgr.AddTaskByCfg(cfg, net);
            if (task != null)
            {
                listOlderTask.Add(task);
            }
        }

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EVT_OLDER_WELFARE_AWARD_REFRESH, EHaulBackEvent.GetOlderWelfareData, null);
        return true;
    }

    bool HandleSavePlayerGetPlayerListRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSSavePlayerGetPlayerListRsp rsp = pkg.stSavePlayerGetPlayerListRsp;
        if (rsp == null || !CheckEno(rsp.iEno))
        {
            return false;
        }
        listSummonFriends.Clear();
        for (int i = 0; rsp.astSavePlayerInfo != null && i < rsp.iSavePlayerInfoNum && i < rsp.astSavePlayerInfo.Length; i++)
        {
            if (rsp.astSavePlayerInfo[i] != null)
            {
                listSummonFriends.Add(rsp.astSavePlayerInfo[i]);
            }
        }
        beSummonedNum = rsp.iSavePlayerSuccessNum;

        dicSummonAward.Clear();
        for (int i = 0; rsp.astSavePlayerGiftReceiveInfo != null && i < rsp.iSavePlayerGiftReceiveInfoNum && i < rsp.astSavePlayerGiftReceiveInfo.Length; i++)
        {
            SavePlayerGiftReceiveInfo info = rsp.astSavePlayerGiftReceiveInfo[i];
            if (info != null)
            {
                dicSummonAward[info.iSuccessNum] = info;
            }
        }
        SortSummonFriendList();
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EVT_SUMMON_FRIENDS_LIST_REFRESH, EHaulBackEvent.RefreshFriendList, null);
        return true;
    }

    /// <summary>A friend was summoned: the list (with its next summon times) is asked for anew.</summary>
    bool HandleSavePlayerSetInviteTimeRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSSavePlayerSetInviteTimeRsp rsp = pkg.stSavePlayerSetInviteTimeRsp;
        if (rsp == null || !CheckEno(rsp.iEno))
        {
            return false;
        }
        HandleSavePlayerGetPlayerListReq();
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EVT_SUMMON_FRIENDS_LIST_REFRESH, EHaulBackEvent.SetSummonTime, null);
        return true;
    }

    bool HandleSavePlayerGetAwardRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSSavePlayerGetAwardRsp rsp = pkg.stSavePlayerGetAwradRsp;
        if (rsp == null || !CheckEno(rsp.iEno))
        {
            return false;
        }
        SavePlayerGiftReceiveInfo info;
        if (dicSummonAward.TryGetValue(rsp.iSuccessNum, out info))
        {
            info.chIsReceive = 1;
        }
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EVT_SUMMON_FRIENDS_LIST_REFRESH, EHaulBackEvent.GetSummonAward, null);
        return true;
    }

    bool HandleSavePlayerGetDailyAwardRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSSavePlayerGetDailyAwardRsp rsp = pkg.stSavePlayerGetDailyAwardRsp;
        if (rsp == null || !CheckEno(rsp.iEno))
        {
            return false;
        }
        SavePlayerDailyAwardReceiveInfo info;
        if (dicOlderDailyAward.TryGetValue(rsp.iDay, out info))
        {
            info.chIsReceive = 1;
        }
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EVT_OLDER_WELFARE_AWARD_REFRESH, EHaulBackEvent.GetOlderDailyAward, null);
        return true;
    }

    /// <summary>A non-zero code shows its pop-up text (when it has one) and fails the reply.</summary>
    private static bool CheckEno(int eno)
    {
        if (eno == 0)
        {
            return true;
        }
        FFileLogger.LogError("[FHualBackMgr] reply error " + eno);
        if (FTableMgr.Instance.GetPopMsgType(eno) != POPMSG_TYPE.NONE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(eno), 2f);
        }
        return false;
    }
    #endregion
}
