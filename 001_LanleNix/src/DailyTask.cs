/*
 * Daily tasks, plus a variant that tracks its own displayed progress. On creation each task
 * registers OnHandleTask under key 1 and its daily type ID, and on destroy it unregisters with the
 * same pair. Completion is judged from the net record, and the progress label is built from the
 * same record. The reward is requested only when no reward item's storage is full. The subclass
 * keeps a separate display count that task events move.
 */
using UnityEngine;
using tdrStruct;
using protocol;

public class FDailyTask : FTaskBase
{
    public tdrStruct.ResDailyTaskCfg cfg;

    public override void OnCreate(object cf, object ne)
    {
        base.OnCreate(cf, ne);
        cfg = cf as ResDailyTaskCfg;
        FTaskSysMgr.Instance.RegisterEventHandler(1, cfg.iDailyTypeID, OnHandleTask);
    }

    public override void OnDestroy()
    {
        // OnDestroy unregisters with the same key pair that OnCreate used, and skips this when cfg
        // is null.
        if (null != cfg)
        {
            FTaskSysMgr.Instance.UnRegisterEventHandler(1, cfg.iDailyTypeID, OnHandleTask);
        }
        cfg = null;
        net = null;
    }

    public override void OnGetAward()
    {        
        // The first award with a positive item ID whose storage is full shows a prompt and
        // returns, so the request below is sent only when every listed award fits.
        for (int i = 0; i < net.iAwardTypeNum; i++)
        {
            if (net.astAwardForTask[i].iAwardItemID > 0 && StorageModule.Instance.IsFullByItemResID(net.astAwardForTask[i].iAwardItemID))
            {
                int type = StorageModule.Instance.GetItemTypeByResID(net.astAwardForTask[i].iAwardItemID);
                int subType = StorageModule.Instance.GetItemSubTypeByResID(net.astAwardForTask[i].iAwardItemID);
                string vContent =  StorageModule.Instance.GetTypeNameByType(type,subType);
                string sContent = string.Format(FTableMgr.Instance.GetPopMsgStr(500018), vContent);

                FPopMsgMgr.Instance.Show(sContent,
                    POPMSG_TYPE.OK_NO, FTableMgr.Instance.GetPopMsgStr(102),
                    OnCheckIsStorageFullCall,
                    FTableMgr.Instance.GetPopMsgStr(101), FTableMgr.Instance.GetPopMsgStr(208));
                return;
            } 
        }

        FTaskSysMgr.Instance.HandleTaskRewardReq(net.nID, FKTaskType.IDX_TASK_TYPE_DAILY);
    }

    public override string GetStateDesc()
    {
        // For example, 0 of 5 gives "0/5", while 3 of 5 gives "[b5ff00]3[-]/5", so only the
        // progress number is wrapped in the tag.
        if (net.iProgresssNum <= 0)
        {
            return net.iProgresssNum + "/" + net.iTotalNum;
        }
        else
        {
            return "[b5ff00]" + net.iProgresssNum + "[-]/" + net.iTotalNum;
        }
    }

    protected override void CheckIsComplete()
    {
        // When the award flag is set, the task counts as done without touching the complete
        // counter, the list or the event.
        if (net.chGetAwardFlag > 0)
        {
            state = true;
        }
        else if (net.iProgresssNum >= net.iTotalNum || net.chIsComplete > 0)
        {
            // Every call that reaches this branch increments complete[0], moves the task to the
            // top of the list and queues the count-change event.
            state = true;
            FTaskSysMgr.Instance.complete[0]++;
            FTaskSysMgr.Instance.AddToTopInList(this, null);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.ENGINE_TASK_NUM_CHANGE, null, null);
        }
        else
        {
            state = false;
        }
    }

    private void OnCheckIsStorageFullCall(bool isTrue)
    {
        if (isTrue)
        {
        }
        else
        {
            // When the prompt's callback gets false, the storage state replaces the current one,
            // opened in normal state with major select mode.
            StorageStatePare stat = new StorageStatePare();
            stat.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), stat, null);
        }
    }

}

public class FTaskNeedShowInGame : FDailyTask
{
    /// <summary>
    /// This is the displayed progress, kept apart from net.iProgresssNum so events can change it
    /// without touching the net record.
    /// </summary>
    public int showProcessNum;

    public override string GetStateDesc()
    {
        // A progress type of 0 shows a fixed table string instead of a count.
        if (cfg.iProgressType == 0)
        {
            return FTableMgr.Instance.GetPopMsgStr(207);
        }

        if (net.iProgresssNum <= 0)
        {
            return net.iProgresssNum + "/" + net.iTotalNum;
        }
        else
        {
            return "[b5ff00]" + net.iProgresssNum + "[-]/" + net.iTotalNum;
        }
    }

    public override void OnCreate(object cf, object ne)
    {
        base.OnCreate(cf, ne);
        // It is seeded after base.OnCreate, so it starts equal to the net progress.
        showProcessNum = net.iProgresssNum;
    }

    public override void OnHandleTask(FTaskSysEvent e)
    {
        if (e.param1 != null)
        {
            UpdateTaskShowProgress(e.param1);
        }

        // This is checked after param1, so when both are set the display ends equal to the net
        // progress.
        if (e.param3 != null)
        {
            showProcessNum = net.iProgresssNum;
        }
    }

    private void UpdateTaskShowProgress(object param)
    {
        // The display moves only when the config series matches the active mode: 1 with a
        // challenge or challenge-new mode, 2 with PVP, 13 with team PVE.
        if ( (cfg.iSeries == 1 && (FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode())) ||
            (cfg.iSeries == 2 && FGlobalMiscData.Instance.IsPVPMode()) ||
            (cfg.iSeries == 13 && FGlobalMiscData.Instance.IsTeamPVEMode()))
        {
            // An int param sets the display to net progress plus that value, so 4 plus 2 gives 6;
            // any other param adds one to the current display.
            if (param is int)
            {
                showProcessNum = net.iProgresssNum + (int)param;
            }
            else
            {
                showProcessNum++;
            }
        }

    }
}
