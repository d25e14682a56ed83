/*
 * Keeps the client's achievement state and exchanges it with the server. HandleAchievementReq and
 * HandleAchievementRewardReq send requests. HandleAchievementRes takes the responses, rebuilding
 * everything on a list op or replacing one record on an update op. Each server record becomes an
 * FAchievementTask whose OnCreate files itself into listAchievement, or its id into listXunZhang,
 * and adjusts completeNum, so this class and FAchievementBase share those fields. InstanceInit
 * must run before Instance is non-null, and Start registers the response handler.
 */
using System.Collections.Generic;
using protocol;
using System;
using UnityEngine;

public class FAchievementMgr : MonoBehaviour
{
    public const bool isAchieveFuncOpen = true;

    /// <summary>
    /// Count of records that OnCreate filed as ERECEIVED, lowered on each COMPLETE update.
    /// CheckAchieveComplete reports whether it is above zero.
    /// </summary>
    [HideInInspector] public int completeNum = 0;
    private static FAchievementMgr mInstance;
    /// <summary>
    /// Displayed achievement rows, with ERECEIVED records moved to the front.
    /// </summary>
    [HideInInspector] public List<FAchievementBase> listAchievement = new List<FAchievementBase>();
    /// <summary>
    /// Ids of COMPLETE achievements, kept free of duplicates and sorted ascending after list and
    /// update responses.
    /// </summary>
    public List<int> listXunZhang = new List<int>();
    /// <summary>
    /// Ids managed through AddNewXunZhang, IsNewXunZhang and RemoveNewXunZhangList, and cleared
    /// together with the other lists.
    /// </summary>
    private List<int> listNewXunZhang = new List<int>();

    private const ushort CmdAchieveReq = (ushort)MsgID.MSGID_ACHIVEMENT_REQ;
    private const ushort CmdAchieve = (ushort)MsgID.MSGID_ACHIVEMENT_RES;
    private const uint CmdAchievementInfo = 5040u;
    private const uint CmdAchievementFinishList = 5070u;
    private const uint CmdNewXunZhang = 5071u;
    private const int ClientFuncAchieve = 10;

    public static FAchievementMgr Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Start()
    {
        AttachEvent();
    }

    private void OnDestroy()
    {
        FFileLogger.Log("--FAchievementMgr::OnDestroy() ClearAllData");
        ClearAllData();
        DetachEvent();
        mInstance = null;
    }

    /// <summary>
    /// Sets the singleton. Until this runs, Instance returns null and FAchievementBase.OnCreate
    /// cannot register records.
    /// </summary>
    public void InstanceInit()
    {
        mInstance = this;
        FFileLogger.Log("--FAchievementMgr::InstanceInit() ClearAllData");
        ClearAllData();
    }

    public void ClearAllData()
    {
        listXunZhang.Clear();
        listAchievement.Clear();
        listNewXunZhang.Clear();
        completeNum = 0;
    }

    public virtual void AttachEvent()
    {
        FNetMsgManager.Instance.RegisterMsgHandler(CmdAchieve, HandleAchievementRes);
    }

    public virtual void DetachEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler(CmdAchieve, HandleAchievementRes);
    }

    /// <summary>
    /// 成就的请求
    /// </summary>
    public void HandleAchievementReq()
    {
        // When the achievement function is forbidden or locked, nothing is sent.
        if (IsFuncDisable())
        {
            FFileLogger.Log("--FAchievementMgr::HandleAchievementReq() Fun is Disable");
            return;
        }
        
        CSAchievementReq info = new CSAchievementReq();
        info.chOp = (sbyte)ACHIEVE_OP_TYPE.ACHIEVE_OP_LIST;

        FNetMsgManager.Instance.SendMsgToServer(CmdAchieveReq, info);
        FFileLogger.Log("[FAchievementMgr]::HandleAchievementReq:Time=" + DateTime.Now.ToString() + " UTCTime=" + FGlobalPlayerData.Instance.NowServerTime);
    }

    public void HandleAchievementRewardReq(int achieveID)
    {
        CSAchievementReq info = new CSAchievementReq();
        info.chOp = (sbyte)ACHIEVE_OP_TYPE.ACHIEVE_OP_REWARD;
        info.iAchievementID = achieveID;

        FNetMsgManager.Instance.SendMsgToServer(CmdAchieveReq, info);
    }

    /// <summary>
    /// 成就服务器返回
    /// </summary>
    private bool HandleAchievementRes(ushort msgID,ref CSMsgBody pkg)
    {
        CSAchievementRes res = pkg.stAchievementRes;
        if (null == res)
        {
            FFileLogger.Log("FAchievementMgr::HandleAchievementRes() res is null");
            return false;
        }
        
        if (res.iRetCode != 0)
        {
            // 服务器发送的成就列表中,此字段为正数,已经领取的成就为 -86003,特殊处理.
            // 成就列表将会少一个对应成就.
            if (res.iRetCode == protocolMacros.ACHIEVEMENT_REWARD_HAVE_GET && null != res.stAchievementRes)
            {
                FFileLogger.Log("FAchievementMgr::HandleAchievementRes() award has getted, curAwardAchieveId:" + res.stAchievementRes.iAchievementID);
                RemoveAchievement(res.stAchievementRes.iAchievementID);
            }
            // For every nonzero code, the popup text is looked up by the return code itself.
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(res.iRetCode), 2, 0, 0);
            return false;
        }

        if (null == res.stAchievementRes)
        {
            FFileLogger.Log("FAchievementMgr::HandleAchievementRes() stAchievementRes is null ");
            return false;
        }
        // The reward op changes nothing here; only list and update ops touch the data and fire
        // 5040.
        switch ((ACHIEVE_OP_TYPE)res.chOp)
        {
            case ACHIEVE_OP_TYPE.ACHIEVE_OP_LIST:
                RefreshAchieveList(res.stAchievementRes.stRoleAchievements);
                // The list is re-sorted after the rebuild because OnCreate appends ids in server
                // order.
                listXunZhang.Sort(SortXunZhangList);
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(CmdAchievementInfo, null, null);
                break;
            case ACHIEVE_OP_TYPE.ACHIEVE_OP_UPDATE:
                HandleAchievekUpdate(res.stAchievementRes.stOneAchievement);
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(CmdAchievementInfo, null, null);
                break;
            case ACHIEVE_OP_TYPE.ACHIEVE_OP_REWARD:
                break;
            default:
                {
                    break;
                }
        }

        return false;
    }

    /// <summary>
    /// 刷新成就列表
    /// </summary>
    private void RefreshAchieveList(RoleAchievement roleAchieves)
    {
        if (null == roleAchieves)
        {
            FFileLogger.Log("FAchievementMgr::RefreshAchieveList() roleAchieves is null");
            return;
        }
        // Clearing happens before the count check, so a response with nNum 0 or less leaves all
        // lists empty and completeNum at 0.
        ClearAllData();
        if (roleAchieves.nNum <= 0)
        {
            FFileLogger.Log("achieve's num is 0");
            return;
        }
        OneAchievement achievement = null;
        
        // Every slot of astAchievements is walked. nNum only decides whether the walk happens, and
        // null slots are logged and skipped.
        for(int i=0;i< roleAchieves.astAchievements.Length;++i)
        {
          achievement = roleAchieves.astAchievements[i];
          if ( null == achievement)
          {
              FFileLogger.LogError("FAchievementMgr::RefreshAchieveList() astAchievements[" + i + "] is null");
              continue;
          }

          AddAchieveTaskByNet(achievement);
        }
    }

    /// <summary>
    /// 成就接取和完成推送
    /// </summary>
    private void HandleAchievekUpdate(OneAchievement data)
    {
        if (null == data)
        {
            FFileLogger.Log("[FAchievementMgr]::HandleAchievekUpdate OneTaskNotiy is null ");
            return;
        }
        FFileLogger.Log("[FAchievementMgr]::HandleAchieveUpdate: ID = " + data.iAchievementID);

        // The old row is removed before the new one is built, so an update replaces a row instead
        // of duplicating it.
        RemoveAchievement(data.iAchievementID);

        AddAchieveTaskByNet(data);
        // For a COMPLETE update, OnCreate has already added the id to listXunZhang. completeNum is
        // then lowered, the list re-sorted, and 5071 fired with the id as its first parameter.
        if (data.chState == (int)TASK_STATE.COMPLETE)
        {
            completeNum--;
            listXunZhang.Sort(SortXunZhangList);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(CmdNewXunZhang, data.iAchievementID, null);
        }
    }

    /// <summary>
    /// 从列表里移除成就
    /// </summary>
    public void RemoveAchievement(int Id)
    {
        // Removes only the first row with the id, after OnDestroy nulls its cfg and net. 5070
        // fires whether or not a row matched.
        for (int i = 0; i < listAchievement.Count; i++)
        {
            if (listAchievement[i].net.iAchievementID == Id)
            {
                listAchievement[i].OnDestroy();
                listAchievement.RemoveAt(i);
                break;
            }
        }

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(CmdAchievementFinishList, null, null);
    }

    public void AddToTopInList(FAchievementBase achievement)
    {
        if (achievement != null)
        {
            // Remove followed by Insert avoids a duplicate: a row already in the list moves to
            // index 0, and a new one is inserted there.
            listAchievement.Remove(achievement);
            listAchievement.Insert(0, achievement);
        }
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(CmdAchievementFinishList, null, null);
    }

    public void AddXunZhang(int achieveId)
    {
        if (!listXunZhang.Contains(achieveId))
        {
            listXunZhang.Add(achieveId);
        }
    }

    public void AddNewXunZhang(int achieveId)
    {
        if (!listNewXunZhang.Contains(achieveId))
        {
            listNewXunZhang.Add(achieveId);
        }
    }

    public bool IsNewXunZhang(int achieveId)
    {
        return listNewXunZhang.Contains(achieveId);
    }

    public void RemoveNewXunZhangList(int achieveId)
    {
        listNewXunZhang.Remove(achieveId);
    }


    /// <summary>
    /// 是否有完成的成就
    /// </summary>
    /// <returns>true or false </returns>
    public bool CheckAchieveComplete()
    {
        return completeNum > 0;
    }
    
    /// <summary>
    /// 根据成就ID获得成就表对应的成就
    /// </summary>
    public tdrStruct.ResAchieveTaskCfg GetAchievementCfg(int achievementID)
    {
        // Returns null for ids missing from the config table, which AddAchieveTaskByNet logs as an
        // error.
        if (FTableMgr.Instance.achievementCfg.ContainsKey(achievementID))
        {
            return FTableMgr.Instance.achievementCfg.FindRecord(achievementID);
        }
        return null;
    }

    /// <summary>
    /// 通过协议获取任务信息
    /// </summary>
    private void AddAchieveTaskByNet(OneAchievement net)
    {
        if (null == net)
        {
            FFileLogger.LogError("FAchievementMgr::AddAchieveTaskByCfg() net is null");
            return;
        }
        tdrStruct.ResAchieveTaskCfg cfg = GetAchievementCfg(net.iAchievementID);
        if (null == cfg)
        {
            FFileLogger.LogError("FAchievementMgr::AddAchieveTaskByCfg() cfg is null, net achieveId:" + net.iAchievementID);
            return;
        }

        // The task is not kept here: OnCreate registers it in the lists itself, or only its id for
        // COMPLETE records.
        FAchievementTask task = new FAchievementTask();
        task.OnCreate(cfg, net);
    }


    public static int SortXunZhangList(int dXunZHangA,int dXunZHangB)
    {
        // Orders ids ascending, so (3, 7) gives -1 and (7, 3) gives 1. Equal ids also give 1,
        // never 0.
        if(dXunZHangA<dXunZHangB)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// 获取成就列表
    /// </summary>
    public List<FAchievementBase> GetShowAchieveList()
    {
        // Returns the live list, so any changes by the caller affect this manager.
        return listAchievement;
    }

    public List<int> GetShowXunZhangList()
    {
        return listXunZhang;
    }

    /// <summary>
    /// 成就类型的分享,检测好友和空间同时勾选过.
    /// </summary>
    public bool IsSharedXunZhangByID(int id)
    {
        // True only when both the friend flag and the space flag are set; one alone is not enough.
        if(IsSharedFriendByID(id) && IsSharedSpaceByID(id))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 成就类型的分享,只检测好友是否勾选过.
    /// </summary>
    public bool IsSharedFriendByID(int id)
    {
        // The key is XunZhangXuanYao plus fri, the player id string and the achievement id. A
        // missing key reads 0, negative values are clamped to 0, and any positive value counts as
        // shared.
        int tag = PlayerPrefs.GetInt("XunZhangXuanYaofri" + FGlobalMiscData.gTutorialGIDStr + id.ToString(), 0);

        if (tag < 0)
        {
            tag = 0;
        }
        if (tag > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 成就类型的分享,只检测空间是否勾选过.
    /// </summary>
    public bool IsSharedSpaceByID(int id)
    {
        // Same rules as the friend check, with spa in the key.
        int tag = PlayerPrefs.GetInt("XunZhangXuanYaospa" + FGlobalMiscData.gTutorialGIDStr + id.ToString(), 0);

        if (tag < 0)
        {
            tag = 0;
        }
        if (tag > 0)
        {
            return true;
        }
        return false;
    }

    public void SetSharedXunZhangByID(int id,int num,bool tag = true)
    {
        string sTag = string.Empty;
        // num 0 selects the friend key and any other value the space key. The key must keep the
        // format read by IsSharedFriendByID and IsSharedSpaceByID.
        if(num == 0)
        {
            sTag = "fri";
        }
        else
        {
            sTag = "spa";
        }
        // A true tag writes 1 to mark the target shared; false writes 0 to clear it.
        if (tag)
        {
            PlayerPrefs.SetInt("XunZhangXuanYao" + sTag + FGlobalMiscData.gTutorialGIDStr + id.ToString(), 1);
        }
        else
        {
            PlayerPrefs.SetInt("XunZhangXuanYao" + sTag + FGlobalMiscData.gTutorialGIDStr + id.ToString(), 0);
        } 
    }

    public bool IsFuncDisable()
    {
        // Reports disabled when the ClientFuncAchieve function is either forbidden or locked.
        return (FGlobalMiscData.Instance.CheckFuncForbid(ClientFuncAchieve) 
            || FGlobalMiscData.Instance.CheckFuncLock(ClientFuncAchieve));
    }

    /// <summary>
    /// 挑战成就是否完成达成
    /// </summary>
    public bool IsChlgAchieveDone() 
    {
        for (int i = 0; i < listAchievement.Count; i ++)
        {
            // True on the first listed record whose config type id is 6 or 10 and whose state is
            // ERECEIVED. COMPLETE records are never in listAchievement, so they are never counted.
            if (listAchievement[i].cfg.iAchieveTypeID == 6
                || listAchievement[i].cfg.iAchieveTypeID == 10)
            {
                if(listAchievement[i].net.chState == (int)TASK_STATE.ERECEIVED)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
