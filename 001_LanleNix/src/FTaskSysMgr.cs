/*
 * Keeps the client's copy of four task sets and rebuilds it from server replies: daily and main
 * tasks in lists, seven-day newer goals and sectioned older goals in dictionaries. Requests go out
 * through FNetMsgManager, and the three response handlers hooked in AttachEvent dispatch on the
 * reply's op code to a full rebuild, a single-task replacement or award bookkeeping. Each rebuild
 * creates task objects from FTableMgr config records, applies the server's progress, then fires
 * lobby events so the UI can redraw. Lobby_TaskSys_Notify events are routed to handlers registered
 * by mode and task type, and a 60-second repeating timer drives registered update handlers.
 * InstanceInit must run before use to set the singleton and create the two handler tables;
 * OnDestroy clears all data and unhooks everything.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// Implements IEventListener so the root dispatcher can deliver Lobby_TaskSys_Notify to
/// OnFireEvent.
/// </summary>
public class FTaskSysMgr : MonoBehaviour, IEventListener
{
    /// <summary>The series of the daily PVP task (see GetPVPTask).</summary>
    public const int SERIES_ID_EVERYDAY = 2;

    #region member
    [HideInInspector]
    public List<FDailyTask> listDTask = new List<FDailyTask>();
    [HideInInspector]
    public List<FMainTask> listMTask = new List<FMainTask>();
    [HideInInspector]
    public int[] complete = new int[2] { 0, 0 };

    [HideInInspector]
    public Dictionary<int, FNewerTask> dicNewerTask;
    [HideInInspector]
    public Dictionary<int, FNewerGoal> dicNewerGoal;
    [HideInInspector]
    public int curNewerDay = 1;

    [HideInInspector]
    public Dictionary<int, FOlderTask> dicOlderTask;
    [HideInInspector]
    public Dictionary<int, FOlderGoal> dicOlderGoal;
    [HideInInspector]
    public int curOlderSection = 0;

    [HideInInspector]
    public delegate void TaskEventHandler(FTaskSysEvent e);
    [HideInInspector]
    public delegate void TaskUpdateHandler();
    private TaskUpdateHandler updateHandler = null;
    /// <summary>
    /// One dictionary per task mode at index mode-1, each mapping a task type id to a multicast
    /// handler. InstanceInit adds exactly two dictionaries, so modes 1 and 2 are the usable ones.
    /// </summary>
    private List<Dictionary<int, TaskEventHandler>> eventHandler = new List<Dictionary<int, TaskEventHandler>>();
    /// <summary>The task modes handlers register under (as TASKMODE numbers them).</summary>
    public static class TASK_TYPE
    {
        public const int DAILY = (int)TASKMODE.DAILY;
    }

    /// <summary>
    /// While this is true, the list request sends chIsFirstTime 0. A successful list refresh clears
    /// it, and ERR_DATE_NOMATCH sets it again.
    /// </summary>
    public bool isFirstReqTaskList = true;
    /// <summary>
    /// Stays false while RefreshTaskList rebuilds the lists, so AddToTopInList does not fire
    /// Lobby_Task_Complete for each task. It becomes true only after the rebuild has finished.
    /// </summary>
    private bool listIsRefreshed = false;

    /// <summary>
    /// Id and type of the award request in flight, with 0 meaning none. HandleTaskRewardReq sets
    /// them; they are cleared by a matching award reply or by ERR_ROLEGUIDEID_NOMATCH.
    /// </summary>
    private int curAwardTaskId = 0;
    private int curAwardTaskType = 0;
    #endregion

    #region singleton
    private static FTaskSysMgr mInstance;
    /// <summary>
    /// Null until InstanceInit runs and null again after OnDestroy; there is no lazy creation.
    /// </summary>
    public static FTaskSysMgr Instance
    {
        get
        {
            return mInstance;
        }
    }
    #endregion

    #region initialize
    /// <summary>
    /// Hooks the dispatcher listener and the three network handlers when the component starts;
    /// OnDestroy reverses this.
    /// </summary>
    void Start()
    {
        AttachEvent();
    }
    /// <summary>
    /// Tears down in this order: tasks are released through their own OnDestroy, the handler tables
    /// are emptied, listeners are unhooked, and the singleton reference is cleared last.
    /// </summary>
    void OnDestroy()
    {
        FFileLogger.Log("--FTaskSysMgr::OnDestroy() ClearAllData");
        ClearAllData();
        ClearNewerTaskData();
        ClearOlderTaskData();

        this.eventHandler.Clear();
        this.updateHandler = null;
        this.DetachEvent();
        FTaskSysMgr.mInstance = null;
    }
    /// <summary>
    /// Must be called once before any Register or Notify call, because the two dictionaries it
    /// appends are what mode-1 indexing relies on. Listeners are attached separately, in Start.
    /// </summary>
    public void InstanceInit()
    {
        FTaskSysMgr.mInstance = this;
        // Index 0 serves mode 1 and index 1 serves mode 2.
        this.eventHandler.Add(new Dictionary<int, TaskEventHandler>());
        this.eventHandler.Add(new Dictionary<int, TaskEventHandler>());
        this.updateHandler = null;
        FFileLogger.Log("--FTaskSysMgr::InstanceInit() ClearAllData");
        ClearAllData();
        ClearNewerTaskData();
        ClearOlderTaskData();
    }
    #endregion

    #region function
    public void ClearAllData()
    {
        // Stops the update timer. RefreshTaskList restarts it only if some update handler has been
        // registered again by then.
        this.CancelInvoke("OnUpdateTask");
        for(int i=0; i<this.eventHandler.Count; i++)
        {
            // The keys are copied first, so the loop can write through the indexer without
            // enumerating the dictionary it changes. Entries are set to null rather than removed,
            // so the keys stay and a later += simply combines onto null.
            List<int> keys = new List<int>(this.eventHandler[i].Keys);
            for(int y=0, j=keys.Count; y<j; y++)
            {
               int key = keys[y];
               this.eventHandler[i][key] = null;
            }
        }
       // After this, every handler has to register again. RefreshTaskList calls this method before
       // rebuilding, so only registrations made during or after that rebuild stay live.
       this.updateHandler = null;
       this.listDTask.Clear();
       this.listMTask.Clear();
       this.complete[0] = 0;
       this.complete[1] = 0;
    }
    /// <summary>
    /// Each task's OnDestroy runs before the dictionary is emptied, iterating over a copy of the
    /// keys. Both dictionaries end up null rather than empty, which is why the rebuild paths
    /// allocate fresh ones.
    /// </summary>
    public void ClearNewerTaskData()
    {
        if (this.dicNewerTask != null)
        {
            List<int> keys = new List<int>(this.dicNewerTask.Keys);
            for(int i=0; i<keys.Count; i++)
            {
                this.dicNewerTask[keys[i]].OnDestroy();
            }
            this.dicNewerTask.Clear();
        }

        if (this.dicNewerGoal != null)
        {
            this.dicNewerGoal.Clear();
        }

        this.dicNewerGoal = null;
        this.dicNewerTask = null;
    }
    /// <summary>
    /// Mirrors ClearNewerTaskData for the older-goal dictionaries and also resets curOlderSection.
    /// </summary>
    public void ClearOlderTaskData()
    {
        if (this.dicOlderTask != null)
        {
            List<int> keys = new List<int>(this.dicOlderTask.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                this.dicOlderTask[keys[i]].OnDestroy();
            }
            this.dicOlderTask.Clear();
        }

        if (this.dicOlderGoal != null)
        {
            this.dicOlderGoal.Clear();
        }

        this.dicOlderGoal = null;
        this.dicOlderTask = null;

        // With the section back at 0, CheckIsNewStartOlderGoal returns false until a new section
        // list arrives.
        this.curOlderSection = 0;
    }
    #region interface
    /// <summary>
    /// Registers one listener and three message handlers. DetachEvent passes the same method
    /// groups, so each removal matches its registration.
    /// </summary>
    public virtual void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_TaskSys_Notify);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)TSFC2SPKGID.WCMDID_TSF4G_TASKRES, HandleTaskRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CS_PKG_ID.CS_PKG_ID_SEVENTASKRES, HandleNewerGoalRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CS_PKG_ID.CS_PKG_ID_OLDERTASKRES, HandleOlderGoalRes);
    }
    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_TaskSys_Notify);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)TSFC2SPKGID.WCMDID_TSF4G_TASKRES, HandleTaskRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CS_PKG_ID.CS_PKG_ID_SEVENTASKRES, HandleNewerGoalRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CS_PKG_ID.CS_PKG_ID_OLDERTASKRES, HandleOlderGoalRes);
    }
    /// <summary>
    /// Priority 0 for every event key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    /// <summary>
    /// Only Lobby_TaskSys_Notify is handled. param1 is cast with as, so a payload that is not an
    /// FTaskSysEvent arrives as null and NotifyTaskEvent ignores it. Returns false for every key.
    /// </summary>
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch(key)
        {
            case LobbyUIEventDefs.Lobby_TaskSys_Notify:
                {
                    NotifyTaskEvent(param1 as FTaskSysEvent);
                    break;
                }

            default:
                {
                    break;
                }
        }
        return false;
    }
    /// <summary>
    /// Asks the server for the full daily and main lists. chIsFirstTime is 0 on the first request
    /// and 1 afterwards, but it is forced back to 0 whenever either local list is empty. For
    /// example, holding 3 daily tasks and 0 main tasks still sends 0 on a later request.
    /// </summary>
    public void HandleTaskReq()
    {
        TaskReq req = new TaskReq();
        req.chOp = (sbyte)TaskOpType.OP_GETLIST;
        req.stDataReq = new TaskDataReq();
        req.stDataReq.chIsFirstTime = this.isFirstReqTaskList ? (sbyte)0 : (sbyte)1;
        if (this.listDTask.Count == 0 || this.listMTask.Count == 0)
        {
            FFileLogger.Log("no daily task or main task, set sendchWinType 0. listDTask:" + this.listDTask.Count + " listMTask: " + this.listMTask.Count);
            req.stDataReq.chIsFirstTime = 0;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)TSFC2SPKGID.WCMDID_TSF4G_TASKREQ, req);
        FFileLogger.Log("[FTaskSysMgr]::HandleTaskReq:Time=" + System.DateTime.Now.ToString() + " UTCTime=" + FGlobalPlayerData.Instance.NowServerTime);
    }

    /// <summary>
    /// Disables pop-up UI while the request is out and records the task id and type, so the reply
    /// handlers can match the award. The id is narrowed to short and the type to sbyte for the
    /// packet.
    /// </summary>
    public void HandleTaskRewardReq(int taskID, FKTaskType taskType)
    {
        FGameRoot.Instance.popUIMgr.Disable();
        this.curAwardTaskId = taskID;
        this.curAwardTaskType = (int)taskType;
        FDebug.Log("this.curAwardTaskId:" + this.curAwardTaskId);

        TaskReq req = new TaskReq();
        req.chOp = (sbyte)TaskOpType.OP_GETAWARD;
        req.stDataReq.stTaskInfo = new TaskDataInfo();
        req.stDataReq.stTaskInfo.nTaskID = (short)taskID;    
		req.stDataReq.stTaskInfo.chTaskType = (sbyte)taskType;
        FNetMsgManager.Instance.SendMsgToServer((ushort)TSFC2SPKGID.WCMDID_TSF4G_TASKREQ, req);
    }


    //----------- 新手目标(7天登陆奖励)
    public void HandleNewerGoalReq()
    {
        // Local newer data is dropped before asking. Until the reply arrives, dicNewerGoal is null
        // and the CheckNewer queries return false.
        this.ClearNewerTaskData();
        CSSevenTaskReq req = new CSSevenTaskReq();
        req.chOp = (sbyte)FKCSSevenTaskOpType.CS_TASK_OP_GETALL;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_PKG_ID.CS_PKG_ID_SEVENTASKREQ, req, null, false, false, true);
    }
    public void HandleNewerGoalRewardReq(int day)
    {
        // Claims the reward for one day; the reply's iDay drives GetNewerAward.
        FGameRoot.Instance.popUIMgr.Disable();
        CSSevenTaskReq req = new CSSevenTaskReq();
        req.chOp = (sbyte)FKCSSevenTaskOpType.CS_TASK_OP_GETAWARD;
        req.iDay = day;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_PKG_ID.CS_PKG_ID_SEVENTASKREQ, req);
    }


    // ---------- 长线任务 （老玩家回归）
    public void HandleOlderGoalReq()
    {
        // Local older data, including curOlderSection, is dropped before asking. Until the reply
        // arrives, CheckIsOlderGoalAward returns false.
        this.ClearOlderTaskData();
        CSOlderTaskReq req = new CSOlderTaskReq();
        req.chOp = (sbyte)FKCSOlderTaskOpType.CS_TASK_OP_GETALL;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_PKG_ID.CS_PKG_ID_OLDERTASKREQ, req, null, false, false, true);
    }
    public void HandleOlderGoalRewardReq(int section)
    {
        // Claims the reward for one section; the reply's iSection drives GetOlderAward.
        FGameRoot.Instance.popUIMgr.Disable();
        CSOlderTaskReq req = new CSOlderTaskReq();
        req.chOp = (sbyte)FKCSOlderTaskOpType.CS_TASK_OP_GETAWARD;
        req.iSection = section;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CS_PKG_ID.CS_PKG_ID_OLDERTASKREQ, req);
    }
    #endregion

    #region handle net
    /// <summary>
    /// Every non-null reply fires Event_TaskSysRSP_Refresh before errors are examined, so listeners
    /// hear about failed replies too. Every path returns false.
    /// </summary>
    bool HandleTaskRes(ushort msgID, ref CSMsgBody pkg)
    {
        TaskRes taskRes = pkg.stTaskRes;
        if (taskRes == null)
        {
            FFileLogger.Log("HandleTaskRes res is null");
            return false;
        }
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.Event_TaskSysRSP_Refresh, null, null);
        // On error, op 0 or OP_GETAWARD first fires the award-error event. Three codes are then
        // handled without a pop-up; any other code shows its pop message text for 2 seconds.
        if (taskRes.iEno != 0)
        {
            if (taskRes.chOp == 0 || taskRes.chOp == (int)TaskOpType.OP_GETAWARD)
            {
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.Event_GetTaskAward_Error, null, null);
            }

            if (taskRes.iEno == (int)TaskErr.ERR_ROLEGUIDEID_NOMATCH)
            {
                FFileLogger.Log("奖励已领取, curAwardTaskId:" + this.curAwardTaskId + " curAwardTaskType:" + this.curAwardTaskType);
                // The award was already taken on the server, so the pending task is removed
                // locally and the pending id and type are cleared. A pending id of 0 skips the
                // removal.
                if (this.curAwardTaskId != 0)
                {
                    this.RemoveTask(this.curAwardTaskId, this.curAwardTaskType);
                    this.curAwardTaskId = 0;
                    this.curAwardTaskType = 0;
                }
                return false;
            }
            else if (taskRes.iEno == (int)TaskErr.ERR_DATE_NOMATCH)
            {
                // The server's date does not match, so the list is fetched again as a first-time
                // request.
                this.isFirstReqTaskList = true;
                this.HandleTaskReq();
                return false;
            }
            else if(taskRes.iEno == (int)TaskErr.ERR_TIME)
            {
                return false;
            }

            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(taskRes.iEno), 2f);
            return false;
        }

        // A success reply without data is ignored, so no list changes and no refresh event fires.
        if (null == taskRes.stDataRes)
        {
            FFileLogger.Log("HandleTaskRes DataRes is null ");
            return false;
        }

        // OP_GETLIST rebuilds both lists, OP_UPDATE replaces one task and OP_GETAWARD records a
        // claim. Any other op code changes nothing.
        switch ((TaskOpType)taskRes.chOp)
        {
            case TaskOpType.OP_GETLIST:
                {
                    RefreshTaskList(taskRes.stDataRes.stGetListRes);
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSysData_Refresh, null, null);
                    break;
                }
            case TaskOpType.OP_UPDATE:
                {
                    HandleTaskUpdate(taskRes.stDataRes.stUpdateOneRes);
                    break;
                }
            case TaskOpType.OP_GETAWARD:
                {
                    HandleTaskAward(taskRes.stDataRes.stGetAwardOneRes);
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSysData_Refresh, null, null);
                    break;
                }
        }
        return false;
    }
    /// <summary>
    /// Replaces a single task by removing the old object by id and building a new one from config
    /// plus the server's data. bNotifyType 1 means daily and 2 means main. Any other type is
    /// removed from the main list by RemoveTask and not re-added. The item-update event carries
    /// curAwardTaskType as its parameter.
    /// </summary>
    void HandleTaskUpdate(OneTaskNotiy data)
    {
        if (null == data)       
            return;

        OneTask taskInfo = data.stTaskToNotify;
        if (null == taskInfo)        
            return;
		   
        // Removing first keeps one object per id. RemoveTask also fires Lobby_TaskSysData_Refresh
        // with the notify type as the mode.
        RemoveTask(data.stTaskToNotify.nID, data.bNotifyType);          
		
        if (data.bNotifyType == 1)  // DAILY task
        {            
            ResDailyTaskCfg cfg = GetDailyTaskCfg(data.stTaskToNotify.nID);
            AddDailyTaskByCfg(cfg, data.stTaskToNotify);
        }
        else if (data.bNotifyType == 2) // main task
        {            
            ResMainTaskCfg cfg = GetMainTaskCfg(data.stTaskToNotify.nID);
            AddMainTaskByCfg(cfg, data.stTaskToNotify);
        }
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskItem_Update, this.curAwardTaskType, null);
    }

    /// <summary>
    /// A task whose chGetAwardFlag is 1 is removed locally. The GetAward UI event fires only when
    /// the reply's type equals the pending type and an id is pending; both are then reset to 0. The
    /// ids are not compared, so a daily reply for any id clears a pending daily request.
    /// </summary>
    void HandleTaskAward(OneTaskNotiy data)
    {
		if (null == data)
		{
            FFileLogger.Log("[FTaskSysMgr]::HandleTaskAward OneTaskNotiy isnull ");
			return;
		}
        FFileLogger.Log("[FTaskSysMgr]::HandleTaskAward: ID = " + data.stTaskToNotify.nID + "  type=" + data.bNotifyType);
        if (data.stTaskToNotify.chGetAwardFlag == 1)
            this.RemoveTask(data.stTaskToNotify.nID, data.bNotifyType);

        // Both fields are 0 after a reset, so a second reply for the same claim falls into the
        // logging branch.
        if (this.curAwardTaskType == data.bNotifyType && this.curAwardTaskId != 0)
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskItem_GetAward, this.curAwardTaskType, data.stTaskToNotify);
            this.curAwardTaskType = 0;
            this.curAwardTaskId = 0;
        }
        else
        {
            FFileLogger.Log("HandleTaskAward() curAwardTaskType != data.bNotifyType or curAwardTaskId is 0");
            FFileLogger.Log("curAwardTaskType:" + curAwardTaskType + " data.bNotifyType:" + data.bNotifyType +" curAwardTaskId : "+ curAwardTaskId);
        }
    }

    // 新手目标 7天登陆奖励
    bool HandleNewerGoalRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSSevenTaskRes res = pkg.stSevenTaskRes;
        if (res == null || res.stDataRes == null)
        {
            FFileLogger.Log("[FTaskSysMgr]::HandleNewerGoalRes is null");
            return false;
        }

        if (res.iRetCode != 0)
        {
            if (res.iRetCode != (int)FKTaskErrorId.ERR_SEVENTASK_NONEED_UPDATE)
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(res.iRetCode), 2f);
            return false;
        }

        switch (res.chOp)
        {
            case (int)FKCSSevenTaskOpType.CS_TASK_OP_GETALL:
                {
                    this.RefreshNewerTaskList(res.stDataRes.stAll);
                    break;
                }
            case (int)FKCSSevenTaskOpType.CS_TASK_OP_UPDATE:
                {
                    this.UpdateNewerTask(res.stDataRes.stUpdate);
                    break;
                }
            case (int)FKCSSevenTaskOpType.CS_TASK_OP_GETAWARD:
                {
                    this.GetNewerAward(res.stDataRes.iDay);
                    break;
                }
        }
        return false;
    }

    /// <summary>
    /// Requires dicNewerTask and dicNewerGoal to exist, as built by RefreshNewerTaskList. The task
    /// is removed and rebuilt from config; if the config id is missing, it stays removed. Every day
    /// 1 to 7 then re-runs CheckIsFinish, so each goal's state is recomputed after the change.
    /// </summary>
    private void UpdateNewerTask(SevenTaskOne task)
    {
        if (task != null)
        {
            this.dicNewerTask.Remove(task.iSevenTaskID);
            ResNewerTaskCfg taskCfg = FTableMgr.Instance.newerTaskCfg.FindRecord(task.iSevenTaskID);
            if (taskCfg != null)
                this.AddNewerTaskByCfg(taskCfg, task);

            for (int i = 1; i < 8; i++)
            {
                if (this.dicNewerGoal.ContainsKey(i))
                {
                    this.dicNewerGoal[i].CheckIsFinish();
                }
            }
            FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_NewerTask_Refresh, null, null);
        }
    }

    /// <summary>
    /// Marks the day claimed if it exists, then fires the refresh and award events even when the
    /// day is unknown or no goals are loaded.
    /// </summary>
    private void GetNewerAward(int day)
    {
        if (null != this.dicNewerGoal && this.dicNewerGoal.ContainsKey(day))
        {
            this.dicNewerGoal[day].SetHaveGet(true);
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_NewerTask_Refresh, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_NewerTask_Award, day, null);
    }

    /// <summary>
    /// Same flow as HandleNewerGoalRes, but for sections. ERR_OLDERTASK_NONEED_UPDATE is the silent
    /// error code here.
    /// </summary>
    bool HandleOlderGoalRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSOlderTaskRes res = pkg.stOlderTaskRes;
        if (res == null || res.stDataRes == null)
        {
            FFileLogger.Log("[FTaskSysMgr]::HandleOlderGoalRes is null");
            return false;
        }

        if (res.iRetCode != 0)
        {
            if (res.iRetCode != (int)FKTaskErrorId.ERR_OLDERTASK_NONEED_UPDATE)
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(res.iRetCode), 2f);
            return false;
        }

        switch (res.chOp)
        {
            case (int)FKCSOlderTaskOpType.CS_TASK_OP_GETALL:
                {
                    this.RefreshOlderTaskList(res.stDataRes.stAll);
                    break;
                }
            case (int)FKCSOlderTaskOpType.CS_TASK_OP_UPDATE:
                {
                    this.UpdateOlderTask(res.stDataRes.stUpdate);
                    break;
                }
            case (int)FKCSOlderTaskOpType.CS_TASK_OP_GETAWARD:
                {
                    this.GetOlderAward(res.stDataRes.iSection);
                    break;
                }
        }
        return false;
    }

    /// <summary>
    /// Rebuilds from scratch in a fixed order: goals and tasks from config with no server data,
    /// then claimed sections, then per-task server progress, then goal states. ClearOlderTaskData
    /// resets curOlderSection, so the server's value has to be stored after the clear.
    /// </summary>
    private void RefreshOlderTaskList(OlderTaskAllInfo stAll)
    {
        this.ClearOlderTaskData();
        this.curOlderSection = stAll.iCurSection;
        // The clear just above leaves both dictionaries null, so these lines always allocate new
        // ones.
        if (null == this.dicOlderGoal)
            this.dicOlderGoal = new Dictionary<int, FOlderGoal>();
        this.dicOlderGoal.Clear();

        if (null == this.dicOlderTask)
            this.dicOlderTask = new Dictionary<int, FOlderTask>();
        this.dicOlderTask.Clear();

        ResOlderGoalCfg goalCfg = null;
        ResOlderTaskCfg taskCfg = null;
        // Section ids are probed from OlderTaskSectionStart up to, but not including,
        // OlderTaskSectionYear times OlderTaskSectionFactor. Ids with no config record are
        // skipped. Dictionary.Add throws on a repeated section or task id, so config ids must be
        // unique across sections.
        for(int i=(int)FKOlderTaskSection.OlderTaskSectionStart; i<(int)FKOlderTaskSection.OlderTaskSectionYear*(int)FKOlderTaskSection.OlderTaskSectionFactor; i++)
        {
            goalCfg = FTableMgr.Instance.olderGoldCfg.FindRecord(i);
            if (null != goalCfg)
            {
                this.dicOlderGoal.Add(goalCfg.iSection, new FOlderGoal(goalCfg));
                for (int j = 0; j < goalCfg.iTaskCnt; j++)
                {
                    // Only the first iTaskCnt entries of astTasks are read. Tasks start with null
                    // server data, which is filled in by the loop further down.
                    taskCfg = FTableMgr.Instance.olderTaskCfg.FindRecord(goalCfg.astTasks[j].iID);
                    if (null != taskCfg)
                        this.AddOlderTaskByCfg(taskCfg, null);
                }
            }
        }

        // HaveGets holds claimed section ids. Only the first chHaveGetCount entries are read, and
        // ids with no goal are ignored.
        for (int i = 0; i < stAll.chHaveGetCount; i++)
        {
            if (this.dicOlderGoal.ContainsKey(stAll.HaveGets[i]))
            {
                this.dicOlderGoal[stAll.HaveGets[i]].SetHaveGet(true);
            }
        }

        OlderTaskOne taskNet = null;
        // Server progress attaches only to tasks that config created; a task id missing from
        // config is dropped.
        for (int j = 0; j < stAll.chTaskCount; j++)
        {
            taskNet = stAll.astOlderTasks[j];
            if (this.dicOlderTask.ContainsKey(taskNet.iOlderTaskID))
            {
                this.dicOlderTask[taskNet.iOlderTaskID].SetNetData(taskNet);
            }
        }

        // Sections below the current one become claimable outright, the current section checks its
        // own tasks, and later sections keep their initial state. With current section 3, existing
        // sections below 3 get SetEnableGet and section 3 gets CheckIsFinish. If curOlderSection
        // is below the start, nothing runs.
        for (int i = (int)FKOlderTaskSection.OlderTaskSectionStart; i <= this.curOlderSection; i++)
        {
            if (this.dicOlderGoal.ContainsKey(i))
            {
                if (i < this.curOlderSection)
                {
                    this.dicOlderGoal[i].SetEnableGet();
                }
                else
                {
                    this.dicOlderGoal[i].CheckIsFinish();
                }
            }
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_OlderTask_Refresh, null, null);
    }

    /// <summary>
    /// Requires the older dictionaries built by RefreshOlderTaskList. The task is removed and
    /// rebuilt from config, then every section in the full range re-runs CheckIsFinish, including
    /// sections after the current one.
    /// </summary>
    private void UpdateOlderTask(OlderTaskOne task)
    {
        if (task != null)
        {
            this.dicOlderTask.Remove(task.iOlderTaskID);
            ResOlderTaskCfg taskCfg = FTableMgr.Instance.olderTaskCfg.FindRecord(task.iOlderTaskID);
            if (taskCfg != null)
                this.AddOlderTaskByCfg(taskCfg, task);

            for (int i = (int)FKOlderTaskSection.OlderTaskSectionStart; i < (int)FKOlderTaskSection.OlderTaskSectionYear*(int)FKOlderTaskSection.OlderTaskSectionFactor; i++)
            {
                if (this.dicOlderGoal.ContainsKey(i))
                {
                    this.dicOlderGoal[i].CheckIsFinish();
                }
            }
            FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_OlderTask_Refresh, null, null);
        }
    }

    /// <summary>
    /// Marks the section claimed if it exists, then fires the refresh and award events in every
    /// case.
    /// </summary>
    private void GetOlderAward(int section)
    {
        if (null != this.dicOlderGoal && this.dicOlderGoal.ContainsKey(section))
        {
            this.dicOlderGoal[section].SetHaveGet(true);
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_OlderTask_Refresh, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_OlderTask_Award, section, null);
    }

    /// <summary>
    /// True when the server has a section and it differs from the one saved in PlayerPrefs as
    /// CurSectionStart. A missing key reads as 0, so with section 2 loaded and nothing saved, this
    /// stays true until the caller stores 2.
    /// </summary>
    public bool CheckIsNewStartOlderGoal()
    {
        if (this.curOlderSection != 0 && this.CurSectionStart != this.curOlderSection)
            return true;
        return false;
    }

    /// <summary>
    /// Returns true at the first goal in EnableGet state. It probes section keys from
    /// OlderTaskSectionStart up to and including the number of goals held; with 5 goals, keys from
    /// start through 5 are checked and higher keys are not.
    /// </summary>
    public bool CheckIsOlderGoalAward()
    {
        if (null == this.dicOlderGoal)
            return false;

        for (int i = this.dicOlderGoal.Count, j = (int)FKOlderTaskSection.OlderTaskSectionStart; j <= i; j++)
        {
            if (this.dicOlderGoal.ContainsKey(j))
            {
                if (this.dicOlderGoal[j].state == FOlderGoal.EGoalState.EnableGet)
                {
                    return true;
                }
            }
        }

        return false;
    }
    #endregion
    #region task update timer
    /// <summary>
    /// InvokeRepeating calls this every 60 seconds. Once no update handler remains, it cancels its
    /// own repetition.
    /// </summary>
    void OnUpdateTask()
    {
        if (this.updateHandler != null)
        {
            this.updateHandler();
        }
        else
        {
            this.CancelInvoke("OnUpdateTask");
        }
    }
    #endregion
    #region task handle
    /// <summary>
    /// mode must be 1 or 2, because it indexes eventHandler[mode-1] with no range check. A type id
    /// of 0 or a null handler is ignored. A missing key is seeded with null so += creates the
    /// delegate, and registering the same handler twice makes it run twice.
    /// </summary>
    public void RegisterEventHandler(int mode, int taskTpyeID, TaskEventHandler onHandle)
    {
        if (taskTpyeID == 0 || onHandle == null)
            return;
        Dictionary<int, TaskEventHandler> mapHandle = this.eventHandler[mode - 1];
        if (mapHandle != null)
        {
            if (!mapHandle.ContainsKey(taskTpyeID))
            {
                mapHandle.Add(taskTpyeID, null);
            }
            mapHandle[taskTpyeID] += onHandle;
        }
    }
    /// <summary>
    /// Removes one occurrence of the handler. The key stays even when its delegate becomes null.
    /// </summary>
    public void UnRegisterEventHandler(int mode, int taskTpyeID, TaskEventHandler onHandle)
    {
        if (taskTpyeID == 0 || onHandle == null)
            return;
        Dictionary<int, TaskEventHandler> mapHandle = this.eventHandler[mode - 1];
        if (mapHandle != null && mapHandle.ContainsKey(taskTpyeID))
        {
            mapHandle[taskTpyeID] -= onHandle;
        }
    }
    /// <summary>
    /// Unlike registration, this checks the mode range. It returns null for modes outside 1..Count
    /// and for unknown type ids.
    /// </summary>
    TaskEventHandler GetEventHandler(int mode, int taskTpyeID)
    {
        if (mode > 0 && mode <= this.eventHandler.Count)
        {
            Dictionary<int, TaskEventHandler> mapHandle = this.eventHandler[mode - 1];
            if (mapHandle != null && mapHandle.ContainsKey(taskTpyeID))
            {
                return mapHandle[taskTpyeID];
            }
        }
        return null;
    }

    /// <summary>
    /// taskTpyeID only gates registration, with 0 rejected; all handlers share one multicast
    /// delegate. Registering alone does not start the timer; RefreshTaskList starts it when
    /// handlers exist.
    /// </summary>
    public void RegisterUpdateHandler(int taskTpyeID, TaskUpdateHandler onHandle)
    {
        if (taskTpyeID == 0 || onHandle == null)
            return;
        this.updateHandler += onHandle;
    }
    public void UnRegisterUpdateHandler(int taskTpyeID, TaskUpdateHandler onHandle)
    {
        if (taskTpyeID == 0 || onHandle == null)
            return;
        this.updateHandler -= onHandle;
    }

    /// <summary>
    /// Mode 1 searches the daily list and any other value searches the main list. Only the first
    /// task with a matching net.nID is destroyed and removed. The refresh event fires with the mode
    /// even when nothing matched.
    /// </summary>
    public void RemoveTask(int Id, int mode)
    {
        if (mode == 1)
        {
            for (int i = 0; i < this.listDTask.Count; i++)
            {
                if (this.listDTask[i].net.nID == Id)
                {
                    this.listDTask[i].OnDestroy();
                    this.listDTask.RemoveAt(i);
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < this.listMTask.Count; i++)
            {
                if (this.listMTask[i].net.nID == Id)
                {
                    this.listMTask[i].OnDestroy();
                    this.listMTask.RemoveAt(i);
                    break;
                }
            }
        }
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_TaskSysData_Refresh, mode, null);
    }

    /// <summary>
    /// Moves a task to index 0 by removing and then inserting it, which also adds it if it was
    /// absent. For a daily task, the front position lasts only until the next AddDailyTaskByCfg
    /// re-sort.
    /// </summary>
    public void AddToTopInList(FDailyTask dailyTask, FMainTask mainTask = null)
    {
        if (dailyTask != null)
        {
            this.listDTask.Remove(dailyTask);
            this.listDTask.Insert(0, dailyTask);
        }

        if (mainTask != null)
        {
            this.listMTask.Remove(mainTask);
            this.listMTask.Insert(0, mainTask);
        }

        if (this.listIsRefreshed)
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_Task_Complete, null, null);
    }

    /// 根据 一局游戏结束后的 关卡结算数据 和 挑战模式结算数据 内容来更新任务条件
    public void NotifyTaskEvent(FTaskSysEvent e)
    {
        if (e == null)
        {
            return;
        }
        TaskEventHandler handle = this.GetEventHandler((int)e.mode, e.taskTypeId);
        if (handle != null)
        {
            handle(e);
        }
    }
    /// <summary>
    /// Reads the counters of FGameRoot.Instance.taskSysMgr, which are current only after
    /// RefreshCompleteCount has run. Returns true when the two counts sum above 0.
    /// </summary>
    public bool CheckTaskComplete()
    {        
        return FGameRoot.Instance.taskSysMgr.complete[0] + FGameRoot.Instance.taskSysMgr.complete[1] > 0 ? true : false;
    }

    /// <summary>
    /// True as soon as one daily task has chIsComplete 0; an empty list gives false.
    /// </summary>
    public bool CheckHaveNoCompleteDaliyTask()
    {      
        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].net.chIsComplete == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Recounts from scratch. With daily states {true, false, true} and main states {false},
    /// complete becomes {2, 0}.
    /// </summary>
    public void RefreshCompleteCount()
    {
        this.complete[0] = 0;
        this.complete[1] = 0;

        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].state)
            {
                this.complete[0]++;
            }
        }
        for (int i = 0; i < this.listMTask.Count; i++)
        {
            if (this.listMTask[i].state)
            {
                this.complete[1]++;
            }
        }
    }
    /// <summary>
    /// Returns null for ids the table lacks; AddDailyTaskByCfg logs that case and adds nothing.
    /// </summary>
    private ResDailyTaskCfg GetDailyTaskCfg(int taskID)
    {
        if (FTableMgr.Instance.dailyTaskCfg.ContainsKey(taskID))
            return FTableMgr.Instance.dailyTaskCfg.FindRecord(taskID);
        return null;
    }
    private ResMainTaskCfg GetMainTaskCfg(int taskID)
    {
        if (FTableMgr.Instance.mainTaskCfg.ContainsKey(taskID))
            return FTableMgr.Instance.mainTaskCfg.FindRecord(taskID);
        return null;
    }

    //新手
    private void RefreshNewerTaskList(SevenTaskAllInfo stAll)
    {
        this.ClearNewerTaskData();

        // 七天冲级活动 是否结束
        if (stAll.dwStartTime + (uint)FKCommonHugeTime.FKCHT_7DAY < FGlobalPlayerData.Instance.NowServerTime)
            return;

        // Counts whole days since dwStartTime, plus one. With 200000 seconds elapsed, 200000 /
        // 86400 = 2, giving day 3; any result above 7 falls back to 1.
        FTaskSysMgr.Instance.curNewerDay = (int)((FGlobalPlayerData.Instance.NowServerTime - stAll.dwStartTime) / 86400) + 1;
        if (FTaskSysMgr.Instance.curNewerDay > 7)
        {
            FTaskSysMgr.Instance.curNewerDay = 1;//玩家每七天，首次登入时记录一次新手目标
        }

        // ClearNewerTaskData above always leaves this null, so a fresh dictionary is created here.
        if (null == this.dicNewerGoal)
        {
            this.dicNewerGoal = new Dictionary<int, FNewerGoal>();
            this.dicNewerGoal.Clear();
        }
            

        if (null == this.dicNewerTask)
        {
            this.dicNewerTask = new Dictionary<int, FNewerTask>();
            this.dicNewerTask.Clear();
        }
            

        ResNewerGoalCfg goalCfg = null;
        ResNewerTaskCfg taskCfg = null;
        // Day goals 1 to 7 come from config, and days without a record are skipped. Dictionary.Add
        // requires each iDay, and each task id listed across all days, to be unique.
        for (int i = 1; i < 8; i++)
        {
            goalCfg = FTableMgr.Instance.newerGoalCfg.FindRecord(i);
            if (null != goalCfg)
            {
                this.dicNewerGoal.Add(goalCfg.iDay, new FNewerGoal(goalCfg, stAll.dwStartTime));
                for (int j = 0; j < goalCfg.iTaskCnt; j++)
                {
                    taskCfg = FTableMgr.Instance.newerTaskCfg.FindRecord(goalCfg.astTasks[j].iID);
                    if(null != taskCfg)
                        this.AddNewerTaskByCfg(taskCfg, null);
                }
            }
        }

        // Marks claimed days. Only the first chHaveGetCount entries are read, and unknown days are
        // ignored.
        for (int i = 0; i < stAll.chHaveGetCount; i++)
        {
            if (this.dicNewerGoal.ContainsKey(stAll.HaveGets[i]))
            {
                this.dicNewerGoal[stAll.HaveGets[i]].SetHaveGet(true);
            }
        }

        SevenTaskOne taskNet = null;
        // Server progress attaches only to tasks built from config; other ids are dropped.
        for (int j = 0; j < stAll.chSevenTaskCount; j++)
        {
            taskNet = stAll.astSevenTaskAll[j];
            if (this.dicNewerTask.ContainsKey(taskNet.iSevenTaskID))
            {
                this.dicNewerTask[taskNet.iSevenTaskID].SetNetData(taskNet); 
            }
        }

        // Runs after all progress has been applied, so each goal is checked against its tasks'
        // server data.
        for (int i = 1; i < 8; i++)
        {
            if (this.dicNewerGoal.ContainsKey(i))
            {
                this.dicNewerGoal[i].CheckIsFinish();
            }
        }

        // The bottom-button show event fires only after a successful rebuild inside the window.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_NewerTaskBtm_Show, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_NewerTask_Refresh, null, null);
    }

   /// <summary>
   /// True when any goal for days 1 to 7 is in EnableGet state; false while no goals are loaded.
   /// </summary>
   public bool CheckNewerAwardTask()
    {
        if (null == this.dicNewerGoal)
            return false;

        for (int i = 1; i < 8; i++)
        {
            if (this.dicNewerGoal.ContainsKey(i))
            {
                if (this.dicNewerGoal[i].state == FNewerGoal.EGoalState.EnableGet)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //任务完成之后，任务面板下方按钮灰掉 and 未完成任务check
   public bool CheckNewerUnfinishTask()
    {
        if (null == this.dicNewerGoal)
            return false;

        for (int i = 1; i < 8; i++)
        {
            if (this.dicNewerGoal.ContainsKey(i))
            {
                if (this.dicNewerGoal[i].state == FNewerGoal.EGoalState.Unfinish)
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 第几天七天冲级活动开始
    public int CurDayStart
    {
        // Stored in PlayerPrefs so it survives restarts; reads 0 when never set.
        get { return PlayerPrefs.HasKey("NewerCurDayStart") ? PlayerPrefs.GetInt("NewerCurDayStart") : 0; }
        set { PlayerPrefs.SetInt("NewerCurDayStart", value); }
    }

    // 第几天长线任务开始
    public int CurSectionStart
    {
        // Stored in PlayerPrefs and compared with curOlderSection by CheckIsNewStartOlderGoal;
        // reads 0 when never set.
        get { return PlayerPrefs.HasKey("OlderCurSectionStart") ? PlayerPrefs.GetInt("OlderCurSectionStart") : 0; }
        set { PlayerPrefs.SetInt("OlderCurSectionStart", value); }
    }

    //refresh data from protocol
    private void RefreshTaskList(RoleTask listNetTask)
    {
        if (listNetTask == null)
        {
            FDebug.Log("listNetTask is null");
            return;
        }

        FFileLogger.Log("get task success" + listNetTask.chDailyTaskNum + " listNetTask.chMainTaskNum: " + listNetTask.chMainTaskNum + " serverTime:" + FGlobalPlayerData.Instance.NowServerTime);

        // Cleared even when the lists come back empty; HandleTaskReq then still sends 0 because a
        // list is empty.
        this.isFirstReqTaskList = false;
        this.ClearAllData();
        
        if (listNetTask.chDailyTaskNum <= 0 || listNetTask.chMainTaskNum <= 0)
            FFileLogger.Log("daily task or main task is null, dailyTaskNum:" + listNetTask.chDailyTaskNum + " listNetTask.chMainTaskNum: " + listNetTask.chMainTaskNum);

        OneTask task = null;
        this.listIsRefreshed = false;
        for (int i = 0; i < listNetTask.chDailyTaskNum; i++)
        {
            task = listNetTask.astDailyTasks[i];
            if (null == task)
                continue;
            ResDailyTaskCfg cfg = this.GetDailyTaskCfg(task.nID);
            this.AddDailyTaskByCfg(cfg, task);                             
        }
        for (int i = 0; i < listNetTask.chMainTaskNum; i++)
        {
            task = listNetTask.astMainLineTasks[i];
            if (null == task)
                continue;
            ResMainTaskCfg cfg = this.GetMainTaskCfg(task.nID);
            this.AddMainTaskByCfg(cfg, task);          
        }

        if (this.updateHandler != null)
        {
            // The first call happens at once (delay 0), then repeats every 60 seconds until
            // OnUpdateTask or ClearAllData cancels it.
            this.InvokeRepeating("OnUpdateTask", 0, 60f);
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Task_Complete, null, null);
        listIsRefreshed = true;
    }

    // add and init task
    private void AddDailyTaskByCfg(ResDailyTaskCfg cfg, OneTask net)
    {
        if (null == cfg)
        {
            FFileLogger.LogError("FTaskSysMgr::AddDailyTaskByCfg() cfg is null, task Id : " + net.nID);
            return;
        }
        switch ((FKDailyTaskType)cfg.iDailyTypeID)
        {
            case FKDailyTaskType.DailyTaskTypeBuyGold:
                {
                    this.AddDailyTask(cfg, net, new FTaskBuyGlod());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeLottery:
                {
                    this.AddDailyTask(cfg, net, new FTaskLottery());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeShop:
                {
                    this.AddDailyTask(cfg, net, new FTaskShop());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeRecruitement:
                {
                    this.AddDailyTask(cfg, net, new FTaskHireFirend());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeWXHaoyouSongti:
                {
                    this.AddDailyTask(cfg, net, new FTaskGivePower());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeWXHaoyouXinfu:
                {
                    this.AddDailyTask(cfg, net, new FTaskBless());
                    break;
                }            
            case FKDailyTaskType.DailyTaskTypeMainWeaponUpgrade:
                {
                    this.AddDailyTask(cfg, net, new FTaskUpgradeMainRoleEq());
                    break;
                }            
            case FKDailyTaskType.DailyTaskTypeLansquenetUpgrade:
                {
                    this.AddDailyTask(cfg, net, new FTaskUpgradeLansquenet());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeLansquenetEQUpgrade:
                {
                    this.AddDailyTask(cfg, net, new FTaskUpgradeLansquenetEq());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeWeaponUpgrade:
                {
                    this.AddDailyTask(cfg, net, new FTaskUpgradeWeapon());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeWeaponModUpgrade:
                {
                    this.AddDailyTask(cfg, net, new FTaskUpgradeWeaponParts());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeFastChallenge:
                {
                    this.AddDailyTask(cfg, net, new FTaskSaoDang());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeMCard:
                {                       
                    // Monthly and weekly card tasks are left out while FGlobalMiscData's review
                    // flag is set, so GetMonthDailyTask and GetWeekDailyTask then return null.
                    if (!FGlobalMiscData.Instance.isAppleReview)
                        this.AddDailyTask(cfg, net, new FTaskMCard());                   
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeWCard:
                {                    
                    if (!FGlobalMiscData.Instance.isAppleReview)
                        this.AddDailyTask(cfg, net, new FTaskWCard());                    
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeGetVigorNoon:
                {
                    this.AddDailyTask(cfg, net, new FTaskGivePowerNoon());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeGetVigorNight:
                {
                    this.AddDailyTask(cfg, net, new FTaskGivePowerNight());
                    break;
                }
            // These four challenge type ids share the base challenge task class.
            case FKDailyTaskType.TaskTypeMulTiKillKingReward:
            case FKDailyTaskType.TaskTypeAboveOnceWithoutDie:
            case FKDailyTaskType.TaskTypeNoTimeAboveScore:
            case FKDailyTaskType.TaskTypeNoTimeContinueWithoutPowerUp:
                {
                    this.AddDailyTask(cfg, net, new FTaskChlgBase());
                    break;
                }
            case FKDailyTaskType.TaskTypeHeadshot:
                {
                    this.AddDailyTask(cfg, net, new FTaskChlgMultiKill());
                    break;
                }
            case FKDailyTaskType.TaskTypeAccumuHeadshot:
                {
                    this.AddDailyTask(cfg, net, new FTaskChlgKill());
                    break;
                }
            case FKDailyTaskType.TaskTypeAccumuTotalKill:
                {
                    this.AddDailyTask(cfg, net, new FTaskChlgHeadShot());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypePVP1V1Victory:
            case FKDailyTaskType.DailyTaskTypePVP2V2Victory:
            case FKDailyTaskType.DailyTaskTypePVP1V1USCount:
            case FKDailyTaskType.DailyTaskTypePVP2V2USCount:
            case FKDailyTaskType.DailyTaskTypePVP4V4USCount:
                {
                    // PVP tasks are not added for guest logins, so GetPVPTask can return null for
                    // guests.
                    if (!FGlobalMiscData.Instance.IsGuestLogin)                  
                        this.AddDailyTask(cfg, net, new FTaskPVPBase());                   
                    break;
                }
            
            case FKDailyTaskType.DailyTaskTypeTeamAccumulate:
                {
                    this.AddDailyTask(cfg, net, new FTaskTeamPveBase());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypePassLevel:
                {
                    this.AddDailyTask(cfg, net, new FTaskPassLevel());
                    break;
                }
            case FKDailyTaskType.TaskTypeNormalLevelPass:
                {
                    this.AddDailyTask(cfg, net, new FTaskPassNrLevel());
                    break;
                }
            case FKDailyTaskType.TaskTypeHardLevelPass:
                {
                    this.AddDailyTask(cfg, net, new FTaskPassHaLevel());
                    break;
                }
            case FKDailyTaskType.TaskTypeNightMareLevelPass:
                {
                    this.AddDailyTask(cfg, net, new FTaskPassNmLevel());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeCarrierUpgrade:
                {
                    this.AddDailyTask(cfg, net, new FTaskUpgradeCarrier());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeCarrierWeaponUpgrade:
                {
                    this.AddDailyTask(cfg, net, new FTaskUpgradeCarrierWeapon());
                    break;
                }
            case FKDailyTaskType.DailyTaskTypeVIP:
                {
                    this.AddDailyTask(cfg, net, new FTaskVIP());
                    break;
                }
            case FKDailyTaskType.TaskTypeKOF:
                {
                    this.AddDailyTask(cfg, net, new FTaskKOF());
                    break;
                }
        }
        this.listDTask.Sort(SortDailyTask);        
    }

    /// <summary>
    /// Type ids 1 to 13 each map to one class; any other id, or a missing config, adds nothing. The
    /// main list is not re-sorted.
    /// </summary>
    private void AddMainTaskByCfg(ResMainTaskCfg cfg, OneTask net)
    {
        if (null == cfg)
            return;
        switch (cfg.iMainTypeID)
        {
            case 1:
                {
                    this.AddMainTask(cfg, net, new FTaskFirstPassNrLevel());
                    break;
                }
            case 2:
                {
                    this.AddMainTask(cfg, net, new FTaskFirstPassHaLevel());
                    break;
                }
            case 3:
                {
                    this.AddMainTask(cfg, net, new FTaskFirstPassNmLevel());
                    break;
                }
            case 4:
                {
                    this.AddMainTask(cfg, net, new FTaskCollectLansquenet());
                    break;
                }
            case 5:
                {
                    this.AddMainTask(cfg, net, new FTaskCollectWeapon());
                    break;
                }
            case 6:
                {
                    this.AddMainTask(cfg, net, new FTaskMainRoleLv());
                    break;
                }
            case 7:
                {
                    this.AddMainTask(cfg, net, new FTaskMaxLansquenetAtt());
                    break;
                }
            case 8:
                {
                    this.AddMainTask(cfg, net, new FTaskMaxWeaponAtt());
                    break;
                }
            case 9:
                {
                    this.AddMainTask(cfg, net, new FTaskMaxLansquenetLv());
                    break;
                }
            case 10:
                {
                    this.AddMainTask(cfg, net, new FTaskMaxWeaponLv());
                    break;
                }
            case 11:
                {
                    this.AddMainTask(cfg, net, new FTaskCollectNrLevelStar());
                    break;
                }
            case 12:
                {
                    this.AddMainTask(cfg, net, new FTaskCollectHaLevelStar());
                    break;
                }
            case 13:
                {
                    this.AddMainTask(cfg, net, new FTaskCollectNmLevelStar());
                    break;
                }
        }
    }

    /// <summary>
    /// Type ids 1 to 9 each map to one class; other ids create no task, so their server progress is
    /// dropped later.
    /// </summary>
    private void AddNewerTaskByCfg(ResNewerTaskCfg cfg, SevenTaskOne net)
    {
        if (null == cfg)
            return;
        switch (cfg.iNewerTypeID)
        {
            case 1:
                {
                    this.AddNewerTask(cfg, net, new FTaskRoleLevelUp());
                    break;
                }
            case 2:
                {
                    this.AddNewerTask(cfg, net, new FTaskLoginCnt());
                    break;
                }
            case 3:
                {
                    this.AddNewerTask(cfg, net, new FTaskFinishNormalLevel());
                    break;
                }
            case 4:
                {
                    this.AddNewerTask(cfg, net, new FTaskFinishPVP1V1());
                    break;
                }
            case 5:
                {
                    this.AddNewerTask(cfg, net, new FTaskFinishPVP2V2());
                    break;
                }
            case 6:
                {
                    this.AddNewerTask(cfg, net, new FTaskFinishCHLG());
                    break;
                }
            case 7:
                {
                    this.AddNewerTask(cfg, net, new FTaskLevelStarTotal());
                    break;
                }
            case 8:
                {
                    this.AddNewerTask(cfg, net, new FTaskChlgScoreTotal());
                    break;
                }
            case 9:
                {
                    this.AddNewerTask(cfg, net, new FTaskThreeStarNormalLevel());
                    break;
                }
        }
    }

    /// <summary>
    /// Type ids are sparse. Ids with no case, such as 9 or 15, create no task, and
    /// RefreshOlderTaskList then finds no task to receive their server data.
    /// </summary>
    private void AddOlderTaskByCfg(ResOlderTaskCfg cfg, OlderTaskOne net)
    {
        if (null == cfg)
            return;
        switch (cfg.iOlderTypeID)
        {
            case 1:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderReport());
                    break;
                }
            case 2:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderLoginAccu());
                    break;
                }
            case 3:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderHireFriend());
                    break;
                }
            case 4:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderPurcaseMoney());
                    break;
                }
            case 5:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderFinishLevel());
                    break;
                }
            case 6:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderThreeStarNormalLevel());
                    break;
                }
            case 7:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderLevelStarTotal());
                    break;
                }
            case 8:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderFinishAnyLevel());
                    break;
                }
            case 10:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderFinishChlg());
                    break;
                }
            case 11:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderChlgScoreTotal());
                    break;
                }
            case 12:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderChlgOneHeadShot());
                    break;
                }
            case 13:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderChlgOneKillCount());
                    break;
                }
            case 14:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderChlgAccuHeadShot());
                    break;
                }
            case 20:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderFinishPVP1V1());
                    break;
                }
            case 21:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderFinishPVP2V2());
                    break;
                }
            case 22:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderFinishPVP4V4());
                    break;
                }
            case 30:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderPVPOneKillCount());
                    break;
                }
            case 31:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderPVPKillCount());
                    break;
                }
            case 32:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderPKWin());
                    break;
                }
            case 33:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderPKOneHeadShot());
                    break;
                }
            case 34:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderPKHeadShot());
                    break;
                }
            case 35:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderStand4V4OneHeadShot());
                    break;
                }
            case 40:
                {
                    this.AddOlderTask(cfg, net, new FTaskOlderPVETeam());
                    break;
                }
        }
    }

    /// <summary>
    /// OnCreate runs first so state reflects the config and server data. The task is kept only when
    /// state is false afterwards.
    /// </summary>
    private void AddDailyTask(object cfg, OneTask net, FDailyTask task)
    {
        if (task == null)
            return;
        task.OnCreate(cfg, net);
        if (!task.state)
            this.listDTask.Add(task);
    }

    /// <summary>
    /// Same rule as AddDailyTask, for the main list.
    /// </summary>
    private void AddMainTask(object cfg, OneTask net, FMainTask task)
    {
        if (task == null)
            return;
        task.OnCreate(cfg, net);
        if (!task.state)
            this.listMTask.Add(task);
    }

    /// <summary>
    /// Skips when the dictionary is null. Add throws if cfg.iNewerTaskID is already present.
    /// </summary>
    private void AddNewerTask(ResNewerTaskCfg cfg, SevenTaskOne net, FNewerTask task)
    {
        if (task == null || this.dicNewerTask == null)
            return;
        task.OnCreate(cfg, net);
        this.dicNewerTask.Add(cfg.iNewerTaskID, task);
    }

    /// <summary>
    /// Skips when the dictionary is null. Add throws if cfg.iOlderTaskID is already present.
    /// </summary>
    private void AddOlderTask(ResOlderTaskCfg cfg, OlderTaskOne net, FOlderTask task)
    {
        if (task == null || this.dicOlderTask == null)
            return;
        task.OnCreate(cfg, net);
        this.dicOlderTask.Add(cfg.iOlderTaskID, task);
    }

    /// <summary>
    /// Returns the first series-1 task in list order. Because the list sorts state-true tasks
    /// first, such a task wins over an unfinished one in the same series.
    /// </summary>
    public FDailyTask GetChlgTask()
    {
        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].cfg.iSeries == 1)
                return this.listDTask[i];
        }
        return null;
    }

    /// <summary>
    /// Uses the same first-match rule as GetChlgTask, for series SERIES_ID_EVERYDAY.
    /// </summary>
    public FDailyTask GetPVPTask()
    {
        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].cfg.iSeries == SERIES_ID_EVERYDAY)
                return this.listDTask[i];
        }
        return null;
    }

    /// <summary>
    /// Uses the same first-match rule, for series 14.
    /// </summary>
    public FDailyTask GetHappyModeTask()
    {
        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].cfg.iSeries == 14)
                return this.listDTask[i];
        }
        return null;
    }

    /// <summary>
    /// Tasks with state true sort first, then lower iSeries. Items equal on both keys compare
    /// as 0.
    /// </summary>
    public static int SortDailyTask(FDailyTask dTaskA, FDailyTask dTaskB)
    {
        // For example, a state-true task of series 5 sorts before a state-false task of series 1.
        if (dTaskA.state != dTaskB.state)
            return dTaskA.state ? -1 : 1;
        if (dTaskA.cfg.iSeries < dTaskB.cfg.iSeries)
            return -1;
        return dTaskA.cfg.iSeries > dTaskB.cfg.iSeries ? 1 : 0;
    }

    /// <summary>
    /// Prunes listDTask in place: SUN and TEAM series tasks that are past dwEndTime on the server
    /// clock, or already claimed, are removed. The i-- makes sure the element that slides into slot
    /// i is still checked. When a TEAM task remains, a new list without SUN tasks is returned;
    /// otherwise the live listDTask itself is returned, so caller changes affect this manager.
    /// </summary>
    public List<FDailyTask> GetOpenDailyTask()
    {     
        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].cfg.iSeries == (int)taskSeriesType.TASK_SERIES_SUN || this.listDTask[i].cfg.iSeries == (int)taskSeriesType.TASK_SERIES_TEAM)
            {
                if ((FGlobalPlayerData.Instance.NowServerTime > this.listDTask[i].net.dwEndTime) || (this.listDTask[i].net.chGetAwardFlag == 1))
                {
                    this.listDTask.RemoveAt(i);
                    i--;
                }
            }
        }

        FDailyTask lanuchTask = GetGiveVigourLanuchTask();
        if (null == lanuchTask)
            return this.listDTask;

        List<FDailyTask> ret = new List<FDailyTask>();
        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].cfg.iSeries != (int)taskSeriesType.TASK_SERIES_SUN)
                ret.Add(this.listDTask[i]);
        }
        return ret;
    }

    /// <summary>
    /// First TEAM-series daily task, or null.
    /// </summary>
    private FDailyTask GetGiveVigourLanuchTask()
    {
        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].cfg.iSeries == (int)taskSeriesType.TASK_SERIES_TEAM)
                return this.listDTask[i];
        }
        return null;
    }

    /// <summary>
    /// First daily task of the WCard type, or null when none was added.
    /// </summary>
    public FDailyTask GetWeekDailyTask()
    {
        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].cfg.iDailyTypeID == (int)FKDailyTaskType.DailyTaskTypeWCard)
                return this.listDTask[i];
        }
        return null;
    }

    /// <summary>
    /// First daily task of the MCard type, or null when none was added.
    /// </summary>
    public FDailyTask GetMonthDailyTask()
    {
        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].cfg.iDailyTypeID == (int)FKDailyTaskType.DailyTaskTypeMCard)
                return this.listDTask[i];
        }
        return null;
    }

    /// <summary>
    /// True only when the weekly task is complete, its progress is at least 0, and it is not the
    /// combination of zero progress with a claimed award. Progress 0 and unclaimed gives true;
    /// progress 0 and claimed gives false; progress 3 and claimed gives true.
    /// </summary>
    public bool IsCurWeekCard()
    {
        FDailyTask task = GetWeekDailyTask();
        if (task == null)
            return false;
        if (task.net == null)
            return false;
        if (task.net.chIsComplete <= 0)
            return false;
        if (task.net.iProgresssNum < 0)
            return false;
        if (task.net.iProgresssNum == 0 && task.net.chGetAwardFlag > 0)
            return false;
        return true;
    }

    /// <summary>
    /// True when the weekly task is complete, its progress is at least 0 and its award is
    /// unclaimed. Progress 0 and unclaimed gives true, while any claimed state gives false.
    /// </summary>
    public bool IsCanGetWeekCard()
    {
        FDailyTask task = GetWeekDailyTask();
        if (task == null)
            return false;
        if (task.net == null)
            return false;
        if (task.net.chIsComplete <= 0)
            return false;
        if (task.net.iProgresssNum >= 0 && task.net.chGetAwardFlag == 0)
            return true;
        return false;
    }

    /// <summary>
    /// Uses the same rules as IsCurWeekCard, applied to the monthly task.
    /// </summary>
    public bool IsCurMonthCard()
    {
        FDailyTask task = GetMonthDailyTask();
        if (task == null)
            return false;
        if (task.net == null)
            return false;
        if (task.net.chIsComplete <= 0)
            return false;
        if (task.net.iProgresssNum < 0)
            return false;
        if (task.net.iProgresssNum == 0 && task.net.chGetAwardFlag > 0)
            return false;
        return true;
    }

    /// <summary>
    /// Uses the same rules as IsCanGetWeekCard, applied to the monthly task.
    /// </summary>
    public bool IsCanGetMonthCard()
    {     
        FDailyTask task = GetMonthDailyTask();
        if (task == null)
            return false;
        if (task.net == null)
            return false;
        if (task.net.chIsComplete <= 0)
            return false;
        if (task.net.iProgresssNum >= 0 && task.net.chGetAwardFlag == 0)
            return true;
        return false;
    }

    /// <summary>
    /// Style 0 picks the weekly task and any other value picks the monthly one. Returns the first
    /// award entry with item id 1001 or 1000 and a positive amount, formatted as that amount
    /// followed by pop message 111 or 546 respectively. Returns empty when no entry qualifies.
    /// </summary>
    public string GetCardMoneyStr(int style = 0/*0 : 周卡  1 月卡*/)
    {
        FDailyTask task = null;
        if (style == 0)
        {
            task = GetWeekDailyTask();
        }
        else
        {
            task = GetMonthDailyTask();
        }
        if (task == null)
            return string.Empty;
        if (task.net == null)
            return string.Empty;
        if (task.net.astAwardForTask == null)
            return string.Empty;
        if (task.net.astAwardForTask.Length > 0)
        {
            for (int i = 0; i < task.net.astAwardForTask.Length; i++)
            {
                if (task.net.astAwardForTask[i] == null)
                    continue;
                if (task.net.astAwardForTask[i].iAwardItemID == 1001 && task.net.astAwardForTask[i].iAwardNum > 0)
                {
                    return task.net.astAwardForTask[i].iAwardNum.ToString() + FTableMgr.Instance.GetPopMsgStr(111);
                }
                else if (task.net.astAwardForTask[i].iAwardItemID == 1000 && task.net.astAwardForTask[i].iAwardNum > 0)
                {
                    return task.net.astAwardForTask[i].iAwardNum.ToString() + FTableMgr.Instance.GetPopMsgStr(546);
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Joins the remaining awards as name, "X", then amount, separated by "、". An entry is skipped
    /// when it is null, when both its id and amount are at most 0, when its id is DIAMON or COIN,
    /// or when the item table lacks it. Items named Sword and Shield with amounts 2 and 5 give
    /// "SwordX2、ShieldX5".
    /// </summary>
    public string GetCardItemStr(int style = 0/*0 : 周卡  1 月卡*/)
    {
        FDailyTask task = null;
        if (style == 0)
        {
            task = GetWeekDailyTask();
        }
        else
        {
            task = GetMonthDailyTask();
        }
        if (task == null)
            return string.Empty;
        if (task.net == null)
            return string.Empty;
        if (task.net.astAwardForTask == null)
            return string.Empty;
        string retstr = string.Empty;
        int count = 0;
        if (task.net.astAwardForTask.Length > 0)
        {
            for (int i = 0; i < task.net.astAwardForTask.Length; i++)
            {
                if (task.net.astAwardForTask[i] == null)
                    continue;
                if (task.net.astAwardForTask[i].iAwardItemID <= 0 && task.net.astAwardForTask[i].iAwardNum <= 0)
                    continue;                
                if (task.net.astAwardForTask[i].iAwardItemID == (int)ObleRoConst.DIAMON || task.net.astAwardForTask[i].iAwardItemID == (int)ObleRoConst.COIN)
                    continue;
                ResItemInfo item = FTableMgr.Instance.itemDescTable.FindRecord(task.net.astAwardForTask[i].iAwardItemID);
                if (item == null)
                    continue;
                if (count > 0)
                {
                    retstr += "、";
                }
                retstr += FTableMgr.BytesToString(ref item.szItemName) + "X" + task.net.astAwardForTask[i].iAwardNum;
                count++;
            }
        }
        return retstr;
    }
    void DelayRankExpand()
    {
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(LobbyUIEventDefs.Lobby_MainPage_RankExpand, null, null);
    }
    #endregion
    #endregion


    //新手引导专用
    public bool HasTaskDoneBySeries(int taskSeries)
    {
        for (int i = 0; i < this.listDTask.Count; i++)
        {
            if (this.listDTask[i].cfg.iSeries == taskSeries && this.listDTask[i].net.chIsComplete == 1 && this.listDTask[i].net.chGetAwardFlag == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Does nothing unless the main-weapon check passes. levelId 0 opens the level-select state
    /// focused on the highest passed level. Otherwise the level opens only when its required
    /// sub-level has a score record, and a tip is shown if not. An unknown levelId is logged and
    /// ignored.
    /// </summary>
    public void OnGotoLevel(int levelId = 0)
    {
		if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())		
				return;
			
        if (levelId == 0)
        {
            FGameRoot.Instance.levelMgr.SetFocus2MaxPassedLevel();
            FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), null, null);
            return;
        }

        FSubLevel subLevel = FGameRoot.Instance.sectionMgr.GetSublevel(levelId);
        if (subLevel == null)
        {
            FDebug.LogError("FTaskSysMgr::FTaskFirstPassHaLevel::OnGoto level is null, subLevel:" + levelId);
            return;
        }
        if (FGameRoot.Instance.levelMgr.HasScoreRecord(subLevel.requiredSubLevelID))
        {
            FGameRoot.Instance.levelMgr.GoToLevel(subLevel.chapterId, subLevel.subLevelId);
            FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), subLevel.levelDiffulty, null);
        }
        else
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(209), 2f);
        }
    }

    /// <summary>
    /// Does nothing unless the main-weapon check passes, and stops with a tip when challenge access
    /// is disabled. It then enters FFEChallengeState when the challenge function is locked or
    /// forbidden, and FFEChallengeNewState otherwise.
    /// </summary>
    public void OnGotoChlg()
    {
		if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())		
				return;
			
		if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Challenge) == FSysAccessController.AccessState.FSAS_DISABLE)
		{
			  FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int)MESSAGE_ID.MSG_ID_GLOBAL_NO_YOU_OPERATION), 2f);
			return;
		}
		
        if (FGlobalMiscData.Instance.CheckFuncLock((int)eRoleFuncType.ROLE_FUNC_OPEN_CHALLENGE_GAME)
            || FGlobalMiscData.Instance.CheckFuncForbid((int)eRoleFuncType.ROLE_FUNC_OPEN_CHALLENGE_GAME))
            FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeState), null, null);
        else
            FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeNewState), null, null);
    }

    /// <summary>
    /// Does nothing unless the main-weapon check passes, and shows a tip instead when PVP access is
    /// disabled. Otherwise it replaces the current state with the PVP entrance state.
    /// </summary>
    public void OnGotoPVP()
    {
		if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())		
				return;
			
		if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) == FSysAccessController.AccessState.FSAS_DISABLE)
		{
			  FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400028), 2f);
			return;
		}
		
        FFEStateManager.Instance.ReplaceState(typeof(FFEPVPEntranceState), null, null);
    }
}
