/*
 * Concrete daily and main task types, mostly defining OnGoto, the jump taken when the player acts
 * on a task. Most of them replace the front-end state with a level select, shop, storage, recharge
 * or PVP state, often after a main-weapon or system-access gate that returns early or shows a tip.
 * The two power-support tasks register with FTaskSysMgr when created, drop out once past their end
 * time and recheck completion after their start time. The card tasks recompute the completion and
 * go flags from the server task record, and the level-star tasks format progress as a count over a
 * total.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using tdrStruct;

//支援充值
public class FTaskGivePowerNoon : FDailyTask
{
    public override void OnGoto()
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(500016), 2 ,0,0);
    }

    /// <summary>
    /// Reads the server record first, so an expired task is flagged through state and skipped
    /// before cfg is set or any handler is registered. Example: dwEndTime 1000 with server time
    /// 1001 sets state and returns. A dwEndTime of 0 skips the end check entirely.
    /// </summary>
    public override void OnCreate(object cf, object ne)
    {
        net = ne as OneTask;

        //如果到期了没有领取，删除任务
        if (0 < net.dwEndTime && FGlobalPlayerData.Instance.NowServerTime > net.dwEndTime)
        {
            state = true;
            return;
        }
        cfg = cf as ResDailyTaskCfg;

        FTaskSysMgr.Instance.RegisterEventHandler(FTaskSysMgr.TASK_TYPE.DAILY, cfg.iDailyTypeID, OnHandleTask);

        // Completion is only checked once the start time has passed; a start time of 0 skips the
        // check here.
        if (0 < net.dwStartTime&& FGlobalPlayerData.Instance.NowServerTime > net.dwStartTime)
        {
            CheckIsComplete();
        }

		// The update handler lets OnUpdateTask repeat the time checks later, and OnDestroy removes
		// it under the same type id.
		FTaskSysMgr.Instance.RegisterUpdateHandler(cfg.iDailyTypeID, new FTaskSysMgr.TaskUpdateHandler(OnUpdateTask));
    }

    public override void OnDestroy()
    {
        FTaskSysMgr.Instance.UnRegisterUpdateHandler(cfg.iDailyTypeID, OnUpdateTask);
        base.OnDestroy();
    }

    /// <summary>
    /// Unlike OnCreate, an expired task found here is logged and removed from the manager rather
    /// than flagged.
    /// </summary>
    public override void OnUpdateTask()
    {
        //如果到期了没有领取，删除任务
        if (0 < net.dwEndTime && FGlobalPlayerData.Instance.NowServerTime > net.dwEndTime)
        {
            FFileLogger.Log("FTaskSysMgr::OnUpdateTask() task is end,remove task");
            FTaskSysMgr.Instance.RemoveTask(net.nID, FTaskSysMgr.TASK_TYPE.DAILY);
            return;
        }

        if (0 < net.dwStartTime&& FGlobalPlayerData.Instance.NowServerTime > net.dwStartTime)
        {
            CheckIsComplete();
        }
    }

	public override string GetStateDesc()
	{
        return FTableMgr.Instance.GetPopMsgStr(207);
	}
}

//支援充值晚
public class FTaskGivePowerNight : FDailyTask
{
    public override void OnGoto()
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(500016), 2, 0, 0);
    }

    /// <summary>
    /// Follows the same time rules as the noon task.
    /// </summary>
    public override void OnCreate(object cf, object ne)
    {
        net = ne as OneTask;

        //如果到期了没有领取，删除任务
        if (0 < net.dwEndTime && FGlobalPlayerData.Instance.NowServerTime > net.dwEndTime)
        {
            state = true;
            return;
        }
        cfg = cf as ResDailyTaskCfg;

        FTaskSysMgr.Instance.RegisterEventHandler(FTaskSysMgr.TASK_TYPE.DAILY, cfg.iDailyTypeID, OnHandleTask);

        if (0 < net.dwStartTime && FGlobalPlayerData.Instance.NowServerTime > net.dwStartTime)
        {
            CheckIsComplete();
        }

        FTaskSysMgr.Instance.RegisterUpdateHandler(cfg.iDailyTypeID, new FTaskSysMgr.TaskUpdateHandler(OnUpdateTask));
    }

    public override void OnDestroy()
    {
        FTaskSysMgr.Instance.UnRegisterUpdateHandler(cfg.iDailyTypeID, OnUpdateTask);
        base.OnDestroy();
    }

    /// <summary>
    /// Like the noon task, this removes an expired task, but without writing a log line.
    /// </summary>
    public override void OnUpdateTask()
    {
        //如果到期了没有领取，删除任务
        if (0 < net.dwEndTime && FGlobalPlayerData.Instance.NowServerTime > net.dwEndTime)
        {
            FTaskSysMgr.Instance.RemoveTask(net.nID, FTaskSysMgr.TASK_TYPE.DAILY);
            return;
        }

        if (0 < net.dwStartTime && FGlobalPlayerData.Instance.NowServerTime > net.dwStartTime)
        {
            CheckIsComplete();
        }
    }

    public override string GetStateDesc()
    {
        return FTableMgr.Instance.GetPopMsgStr(207);
    }
}

//充值
public class FTaskMCard : FDailyTask
{
    /// <summary>
    /// Derives state and goFlag from the server record. Not completed: go stays enabled. Completed
    /// but unclaimed: state is set, the daily completion count is bumped and the task moves to the
    /// top of the list. Completed and claimed: go is enabled again only while progress is 3 or
    /// less. Example: claimed with progress 2 gives state false and goFlag true.
    /// </summary>
    protected override void CheckIsComplete()
    {
        state = false;
        goFlag = true;
        if (net.chIsComplete > 0)
        {
            goFlag = false;
            if (0 == net.chGetAwardFlag)
            {
                state = true;
                // The increment happens on every call that reaches this branch.
                FTaskSysMgr.Instance.complete[FTaskSysMgr.TASK_TYPE.DAILY]++;
                FTaskSysMgr.Instance.AddToTopInList(this);
            }
            else
            {
                if (net.iProgresssNum <= 3)
                {
                    goFlag = true;
                }
            }
        }
    }

    public override void OnGoto()
    {
        FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), "TaskMCard");
    }

    /// <summary>
    /// A completed card formats the progress number into message 210; otherwise message 207 is
    /// shown.
    /// </summary>
    public override string GetStateDesc()
    {
        if (0 != net.chIsComplete)
        {
            return string.Format(FTableMgr.Instance.GetPopMsgStr(210), net.iProgresssNum);
        }
        else
        {
            return FTableMgr.Instance.GetPopMsgStr(207);
        }
    }

    /// <summary>
    /// Adds a suffix only for completed cards. Message 211 is used while progress is 3 or less, and
    /// message 212 when progress is exactly 30 and the award flag is set. Example: progress 30 and
    /// claimed gives the 212 suffix, while progress 15 gives an empty string.
    /// </summary>
    public override string GetExDesc()
    {
        if (0 != net.chIsComplete)
        {
            if (net.iProgresssNum <= 3)
            {
                return "，" + FTableMgr.Instance.GetPopMsgStr(211);
            }
            else if (30 == net.iProgresssNum && 0 != net.chGetAwardFlag)
            {
                return "，" + FTableMgr.Instance.GetPopMsgStr(212);
            }
        }
        return string.Empty;
    }
}


//周期月卡
public class FTaskWCard : FTaskMCard
{
    /// <summary>
    /// Same rules as FTaskMCard with a threshold of 1 instead of 3, so after a claim go is
    /// re-enabled only while progress is 0 or 1.
    /// </summary>
    protected override void CheckIsComplete()
    {
        state = false;
        goFlag = true;
        if (net.chIsComplete > 0)
        {
            goFlag = false;
            if (0 == net.chGetAwardFlag)
            {
                state = true;
                FTaskSysMgr.Instance.complete[FTaskSysMgr.TASK_TYPE.DAILY]++;
                FTaskSysMgr.Instance.AddToTopInList(this);
            }
            else
            {
                if (net.iProgresssNum <= 1)
                {
                    goFlag = true;
                }
            }
        }
    }

    /// <summary>
    /// Uses a threshold of progress 1 or less for the 211 suffix, and exactly 7 with the award flag
    /// set for the 212 suffix.
    /// </summary>
    public override string GetExDesc()
    {
        if (0 != net.chIsComplete)
        {
            if (net.iProgresssNum <= 1)
            {
                return "，" + FTableMgr.Instance.GetPopMsgStr(211);
            }
            else if (7 == net.iProgresssNum && 0 != net.chGetAwardFlag)
            {
                return "，" + FTableMgr.Instance.GetPopMsgStr(212);
            }
        }
        return string.Empty;
    }
}


public class FTaskKOF : FDailyTask
{
    public override void OnGoto()
    {
        // we will open bunker guide when exist a main character-weapon, so dont open right now
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }


        // When the weapon check passes but the free-move mode is disabled, a tip is shown instead
        // of opening the PVP entrance.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Freemove) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400044), 2);
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FFEPVPEntranceState));
    }

}


//第一次通关nr关卡
public class FTaskFirstPassNrLevel : FMainTask
{
    public override void OnGoto()
    {
        // we will open bunker guide when exist a main character-weapon, so dont open right now
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        // cfg.iParam1 holds the sub-level id; if that sub-level is missing, the error is logged
        // and the state is left unchanged.
        FSubLevel level = FGameRoot.Instance.sectionMgr.GetSublevel(cfg.iParam1);
        if (null == level)
        {
            FDebug.LogError("FTaskSysMgr::FTaskFirstPassNrLevel::OnGoto level is null, subLevel:" + cfg.iParam1);
            return;
        }

        // The level manager is pointed at the chapter and sub-level before the level select state
        // is entered with the Normal type.
        FGameRoot.Instance.levelMgr.GoToLevel(level.chapterId, level.subLevelId);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), ECommonLevelType.Normal);
    }
}

//通关ha关卡
public class FTaskFirstPassHaLevel : FMainTask
{
    public override void OnGoto()
    {
        // we will open bunker guide when exist a main character-weapon, so dont open right now
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        FSubLevel level = FGameRoot.Instance.sectionMgr.GetSublevel(cfg.iParam1);
        if (null == level)
        {
            FDebug.LogError("FTaskSysMgr::FTaskFirstPassHaLevel::OnGoto level is null, subLevel:" + cfg.iParam1);
            return;
        }
        FGameRoot.Instance.levelMgr.GoToLevel(level.chapterId, level.subLevelId);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), ECommonLevelType.Hard);
    }
}


//第一次通关nm关卡
public class FTaskFirstPassNmLevel : FMainTask
{
    public override void OnGoto()
    {
        // we will open bunker guide when exist a main character-weapon, so dont open right now
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        FSubLevel level = FGameRoot.Instance.sectionMgr.GetSublevel(cfg.iParam1);
        if (null == level)
        {
            FDebug.LogError("FTaskSysMgr::FTaskFirstPassNmLevel::OnGoto level is null, subLevel:" + cfg.iParam1);
            return;
        }
        // Unlike the normal and hard variants, this calls SetChapLevelFocus rather than GoToLevel.
        FGameRoot.Instance.levelMgr.SetChapLevelFocus(level.chapterId, level.subLevelId);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), ECommonLevelType.Nightmare);
    }
}

//收集雇佣兵
public class FTaskCollectLansquenet : FMainTask
{
    public override void OnGoto()
    {
        // When the shop system is disabled a tip is shown; otherwise the shop opens on the Prop
        // tab, as it does for the weapon collection task.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2);
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.Prop);
    }
}

//收集主角武器
public class FTaskCollectWeapon : FMainTask
{
    public override void OnGoto()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2);
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.Prop);
    }
}

//英雄等级
public class FTaskMainRoleLv : FMainTask
{
    public override void OnGoto()
    {
        // we will open bunker guide when exist a main character-weapon, so dont open right now
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        // Focuses the highest passed level with argument 0, then opens level select without a
        // difficulty argument.
        FGameRoot.Instance.levelMgr.SetFocus2MaxPassedLevel(0);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState));
    }
}

//雇佣兵满级天赋
public class FTaskMaxLansquenetAtt : FMainTask
{
    public override void OnGoto()
    {
        // With owned entries, the first gid is shown in the level-up state. An empty list opens
        // the shop on the PropLansquent tab, and a null list does nothing.
        List<int> gids = StorageModule.Instance.GetOwnLansquenetList();
        if (null != gids)
        {
            if (gids.Count > 0)
            {
                FUIActorUtil.Instance.NowShowGid = gids[0];
                FFEStateManager.Instance.ReplaceState(typeof(FFELansquenetLevelUpState));
            }
            else
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropLansquent);
            }
        }
    }
}

//武器最大天赋
public class FTaskMaxWeaponAtt : FMainTask
{
    public override void OnGoto()
    {
        // Both weapon tasks open storage in the normal state with major select mode and 0 as the
        // second value.
        StorageStatePare param = new StorageStatePare();
        param.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);

        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), param);
    }
}

//雇佣兵满级
public class FTaskMaxLansquenetLv : FMainTask
{
    public override void OnGoto()
    {
        // Unlike the talent task, an empty or null list shows tip 213 instead of opening the shop.
        List<int> gids = StorageModule.Instance.GetOwnLansquenetList();
        if (null != gids && gids.Count > 0)
        {
            FUIActorUtil.Instance.NowShowGid = gids[0];
            FFEStateManager.Instance.ReplaceState(typeof(FFELansquenetLevelUpState));
        }
        else
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(213), 2);
        }
    }
}

//武器满级
public class FTaskMaxWeaponLv : FMainTask
{
    public override void OnGoto()
    {
        StorageStatePare param = new StorageStatePare();
        param.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL, 0, SelectMode.SelectModeMajor);

        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), param);
    }
}


//收集某章节nr关卡评价
public class FTaskCollectNrLevelStar : FMainTask
{
    public override void OnGoto()
    {
        // we will open bunker guide when exist a main character-weapon, so dont open right now
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        // cfg.iParam1 is used as the chapter id to focus.
        FGameRoot.Instance.levelMgr.SetChapFocus(cfg.iParam1);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), ECommonLevelType.Normal);
    }

    /// <summary>
    /// Formats progress over total and wraps the progress count in the bracketed tags only when it
    /// is above 0. Example: 2 of 9 gives [b5ff00]2[-]/9, while 0 of 9 gives 0/9.
    /// </summary>
    public override string GetStateDesc()
    {
        if (net.iProgresssNum > 0)
        {
            return "[b5ff00]" + net.iProgresssNum.ToString() + "[-]/" + net.iTotalNum.ToString();
        }
        else
        {
            return net.iProgresssNum.ToString() + "/" + net.iTotalNum.ToString();
        }
    }

}

//收集某章节ha关卡评价
public class FTaskCollectHaLevelStar : FMainTask
{
    public override void OnGoto()
    {
        // we will open bunker guide when exist a main character-weapon, so dont open right now
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        // Same as the normal star task, but level select opens with the Hard type.
        FGameRoot.Instance.levelMgr.SetChapFocus(cfg.iParam1);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), ECommonLevelType.Hard);
    }

    public override string GetStateDesc()
    {
        if (net.iProgresssNum > 0)
        {
            return "[b5ff00]" + net.iProgresssNum.ToString() + "[-]/" + net.iTotalNum.ToString();
        }
        else
        {
            return net.iProgresssNum.ToString() + "/" + net.iTotalNum.ToString();
        }
    }
}

//收集某章节nm关卡评价
public class FTaskCollectNmLevelStar : FMainTask
{
    public override void OnGoto()
    {
        // we will open bunker guide when exist a main character-weapon, so dont open right now
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        // Same as the normal star task, but level select opens with the Nightmare type.
        FGameRoot.Instance.levelMgr.SetChapFocus(cfg.iParam1);
        FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), ECommonLevelType.Nightmare);
    }

    public override string GetStateDesc()
    {
        if (net.iProgresssNum > 0)
        {
            return "[b5ff00]" + net.iProgresssNum.ToString() + "[-]/" + net.iTotalNum.ToString();
        }
        else
        {
            return net.iProgresssNum.ToString() + "/" + net.iTotalNum.ToString();
        }
    }

}
