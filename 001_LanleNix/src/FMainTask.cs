/*
 * Main-line tasks follow the daily task pattern. OnHandleTask is registered under key 2 and the
 * main type ID on creation, and unregistered with the same pair on destroy. The reward request
 * goes out only when no reward item's storage is full, and completion is read from the net record.
 * Unlike daily tasks, completing one fires no task-count event.
 */
using UnityEngine;
using tdrStruct;
using protocol;

public class FMainTask : FTaskBase
{
    public tdrStruct.ResMainTaskCfg cfg;

    public override void OnCreate(object cf, object ne)
    {
        base.OnCreate(cf, ne);
        cfg = cf as ResMainTaskCfg;
        FTaskSysMgr.Instance.RegisterEventHandler(2, cfg.iMainTypeID, OnHandleTask);
		
    }

    public override void OnDestroy()
    {
        if (null != cfg)
        {
            FTaskSysMgr.Instance.UnRegisterEventHandler(2, cfg.iMainTypeID, OnHandleTask);
        }
        cfg = null;
        net = null;
    }

    public override void OnGetAward()
    {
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

        // This is reached only when the loop found no full storage for any positive item ID, and
        // the request is tagged as a main task.
        FTaskSysMgr.Instance.HandleTaskRewardReq(net.nID, FKTaskType.IDX_TASK_TYPE_MAIN);

    }

    protected override void CheckIsComplete()
    {
        if (net.chGetAwardFlag > 0)
        {
            // 已经领取奖励
            state = true;
        }
        else if (net.iProgresssNum >= net.iTotalNum || net.chIsComplete > 0) 
        {
            state = true;
            // Main tasks use complete[1] and go into the second slot of AddToTopInList, with null
            // in the daily slot.
            FTaskSysMgr.Instance.complete[1]++;
            FTaskSysMgr.Instance.AddToTopInList(null, this);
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
            // A false answer from the full-storage prompt switches to the storage state in normal
            // mode.
            StorageStatePare stat = new StorageStatePare();
            stat.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), stat, null);
        }
    }
}
