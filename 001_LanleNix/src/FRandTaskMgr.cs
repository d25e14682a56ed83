/*
 * Static helpers for random tasks. AddTaskByCfg picks the task subclass from the config's sub-type
 * and initialises it, and HandleRandTaskAwardReq sends the claim-reward request to the server. The
 * OnGoto methods take the player to the mode a task needs. Each OnGoto method first requires
 * FUIActorUtil's main-weapon check to pass and returns silently otherwise. The PVP, challenge and
 * team PVE paths then ask the system access controller and show a tip when the mode is disabled.
 * Navigation works by replacing the front-end state.
 */
using tsf4g_tdr_csharp;

public class FRandTaskMgr
{
    /// <summary>
    /// Returns null when cfg or net is null, or when iTaskSubType matches no case. Otherwise
    /// OnCreate has already run on the new task, so its state and award flags are set.
    /// </summary>
    public static FRandTask AddTaskByCfg(tdrStruct.ResRandTaskCfg cfg, protocol.OneTask net)
    {
        if (cfg == null || net == null)
        {
            return null;
        }

        FRandTask task = null;
        // Each sub-type maps to exactly one subclass. A new sub-type needs both a subclass and a
        // case here, or the default branch leaves the result null.
        switch (cfg.iTaskSubType)
        {
            case (int)tdrStruct.RandTaskSubType.RTST_PVE_KILL_ALL:
                task = new FRandTaskPveKillAll();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVE_KILL_GOAL:
                task = new FRandTaskPveKillGoal();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVE_TIME_LIMIT:
                task = new FRandTaskPveTimeLimit();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVE_HEAD_SHOOT:
                task = new FRandTaskPveHeadShoot();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVE_MULTI_KILL:
                task = new FRandTaskPveMultiKill();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVE_VEHICLE_EXPLOSION:
                task = new FRandTaskPveVehicleExplosion();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVE_JUST_USE_WEAPON:
                task = new FRandTaskPveJustUseWeapon();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVE_BOLLD_RATIO_LIMIT:
                task = new FRandTaskPveBolldRatioLimit();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVE_USE_ITEMS:
                task = new FRandTaskPveUseItems();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVE_WITHOUT_LANS:
                task = new FRandTaskPveWithoutLans();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_CHLG_LEVEL_PASS:
                task = new FRandTaskChlgLevelPass();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_CHLG_TIME_LIMIT:
                task = new FRandTaskChlgTimeLimit();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_CHLG_KILL_GOAL:
                task = new FRandTaskChlgKillGoal();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_CHLG_USE_ITEMS:
                task = new FRandTaskChlgUseItems();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_CHLG_MULTI_KILL:
                task = new FRandTaskChlgMultiKill();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_CHLG_HEAD_SHOOT:
                task = new FRandTaskChlgHeadShoot();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_CHLG_WITHOUT_LANS:
                task = new FRandTaskChlgWithoutLans();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_CHLG_SCORE:
                task = new FRandTaskChlgScore();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_WIN_COUNT:
                task = new FRandTaskPvpWinCount();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_ONE_HEAD_SHOOT:
                task = new FRandTaskPveOneHeadShoot();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_ONE_USE_ITEMS:
                task = new FRandTaskPvpOneUseItems();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_ONE_KILL_TIMES:
                task = new FRandTaskPvpOneKillTimes();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_HEAD_SHOOT:
                task = new FRandTaskPvpHeadShoot();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_USE_ITEMS:
                task = new FRandTaskPvpUseItems();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_KILL_TIMES:
                task = new FRandTaskPvpKillTimes();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_PLAY_TIMES:
                task = new FRandTaskPvpPlayTimes();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_ONE_KDRATIO:
                task = new FRandTaskPvpOneKdratio();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_TIME_LIMIT:
                task = new FRandTaskPvpTimeLimit();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_WIN_USE_WEAPON:
                task = new FRandTaskPvpWinUseWeapon();
                break;
            case(int)tdrStruct.RandTaskSubType.RTST_PVP_KILL_TIMES_USE_WEAPON:
                task = new FRandTaskPvpKillTimesUseWeapon();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_PVP_HEAD_SHOOT_USE_WEAPON:
                task = new FRandTaskPvpHeadShootUseWeapon();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_MPVE_KILL_GOAL:
                task = new FRandTaskMPveKillGoal();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_MPVE_FINISH_MAP:
                task = new FRandTaskMPveFinishMap();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_MPVE_DEMAGE:
                task = new FRandTaskMPveDemage();
                break;
            case (int)tdrStruct.RandTaskSubType.RTST_MPVE_SCORE:
                task = new FRandTaskMPveScore();
                break;
            default:
                break;
        }

        // Unknown sub-types skip initialisation and fall through to return null.
        if (task != null)
        {
            task.OnCreate(cfg, net);
        }

        return task;
    }

    /// <summary>
    /// These casts narrow the values: setType goes into an sbyte and taskId into a short. An id
    /// above 32767 wraps in the default unchecked context, so 40000 is sent as -25536.
    /// </summary>
    public static void HandleRandTaskAwardReq(int taskId, protocol.RandTaskSetType setType)
    {
        protocol.CSRandTaskGetAwardReq Req = new protocol.CSRandTaskGetAwardReq();
        Req.chTaskSetType = (sbyte)setType;
        Req.nTaskID = (short)taskId;
        // The method returns right after sending; it neither waits for nor processes a reply.
        FNetMsgManager.Instance.SendMsgToServer((ushort)FNetMsgDef.EProtoType.CSRandTaskGetAwardReq, Req, null, false, false);
    }

    public static void OnGotoLevel(int levelId = 0)
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        // With levelId 0, level select opens focused on the highest passed level, with no
        // difficulty argument.
        if (levelId == 0)
        {
            FGameRoot.Instance.levelMgr.SetFocus2MaxPassedLevel(0);
            FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState));
        }
        else
        {
            FSubLevel sub = FGameRoot.Instance.sectionMgr.GetSublevel(levelId);
            // An unknown id is only logged, and the player gets no tip.
            if (sub == null)
            {
                FDebug.LogError("FTaskSysMgr::FTaskFirstPassHaLevel::OnGoto level is null, subLevel:" + levelId);
                return;
            }

            // The prerequisite sub-level must have a score record before the level is focused and
            // level select opens at that sub-level's difficulty. Otherwise a tip shows for two
            // seconds.
            if (FGameRoot.Instance.levelMgr.HasScoreRecord(sub.requiredSubLevelID))
            {
                FGameRoot.Instance.levelMgr.GoToLevel(sub.chapterId, sub.subLevelId);
                FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState), sub.levelDiffulty);
            }
            else
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(209), 2f);
            }
        }
    }
    
    public static void OnGotoChlg()
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        // A disabled challenge mode stops here with a two-second tip.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Challenge) ==
            FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400027), 2f);
            return;
        }

        // If the CHALLENGE_START function is either locked or forbidden, FFEChallengeState is
        // used; either check alone is enough. Otherwise FFEChallengeNewState is used.
        if (FGlobalMiscData.Instance.CheckFuncLock((int)FGlobalSetting.FUNCLOCK_VALUE.CHALLENGE_START) ||
            FGlobalMiscData.Instance.CheckFuncForbid((int)FGlobalSetting.FUNCLOCK_VALUE.CHALLENGE_START))
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeState));
        }
        else
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeNewState));
        }
    }

    /// <summary>
    /// Both parameters default to their unspecified values. Only the two event pairs below change
    /// behaviour; any other pair just opens the PVP entrance.
    /// </summary>
    public static void OnGotoPVP(protocol.RoomType roomType =  protocol.RoomType.ROOM_TYPE_NOT_SPECIFY,protocol.PVPMatchSubType matchSubType = protocol.PVPMatchSubType.PVP_MATCH_NONE)
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }

        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) ==
            FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400028), 2f);
            return;
        }

        //七夕活动模式入口特殊处理
        if ((roomType == protocol.RoomType.ROOM_TYPE_TDM && matchSubType == protocol.PVPMatchSubType.PVP_MATCH_QIXI) ||  (roomType == protocol.RoomType.ROOM_TYPE_SNATCH && matchSubType == protocol.PVPMatchSubType.PVP_MATCH_QIXI_EVIL))
        {
            // The event pairs, TDM with QIXI and SNATCH with QIXI_EVIL, also need isUpFirstClass
            // to be true. Otherwise a tip shows and the state is left unchanged.
            if (FPVPManger.Instance.isUpFirstClass() == false)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700243), 2f);
                return;
            }
        }
        FFEStateManager.Instance.ReplaceState(typeof(FFEPVPEntranceState));
        // The same pair is tested again after the state switch, so HappyPvpEntrancePanel opens
        // only once the entrance state has replaced the current one.
        if ((roomType == protocol.RoomType.ROOM_TYPE_TDM && matchSubType == protocol.PVPMatchSubType.PVP_MATCH_QIXI) ||
            (roomType == protocol.RoomType.ROOM_TYPE_SNATCH && matchSubType == protocol.PVPMatchSubType.PVP_MATCH_QIXI_EVIL))
        {
            FFrontEndHUD.Instance.HappyPvpEntrancePanel.Show();
        }
    }

    /// <summary>
    /// levelId and diffcult both default to 0; with both at 0, the team entrance opens with no
    /// level selected.
    /// </summary>
    public static void OnGotoPVETeam(int levelId = 0, int diffcult = 0)
    {
        if (!FUIActorUtil.Instance.CheckMainWeaponIsOn())
        {
            return;
        }
        
        // When TYPE_PVE_UILock is disabled, a tip shows and the call stops.
        if(FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PVE_UILock) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(401003), 2f);
            return;
        }

        // 根据难度选择关卡
        if (levelId == 0 && diffcult > 0)
        {
            // Difficulty is 1-based against record 0 of pveTeamLevelCfg, so diffcult 2 reads
            // astDifficults[1]. A difficulty above iDifficultCnt, or a missing record, leaves
            // levelId at 0, and the entrance then opens without a level.
            tdrStruct.ResPVETeamLevelCfg levelCfg = FTableMgr.Instance.pveTeamLevelCfg.GetRecord(0);
            if (levelCfg != null && diffcult <= levelCfg.iDifficultCnt)
            {
                levelId = levelCfg.astDifficults[diffcult - 1].iLevelId;
            }
        }

        // Only a concrete level id is validated. The checks run in order (sub-level exists,
        // prerequisite has a score record, level not forbidden), and any failure ends the call.
        if (levelId != 0)
        {
            FSubLevel sub = FSectionMgr.Instance.GetSublevel(levelId);
            // A missing sub-level is only logged, and the player sees no tip.
            if (sub == null)
            {
                FDebug.LogError("FTaskSysMgr::FTaskFirstPassHaLevel::OnGoto level is null, subLevel:" + levelId);
                return;
            }

            // 判断前置关卡否被通关
            if (!FGameRoot.Instance.levelMgr.HasScoreRecord(sub.requiredSubLevelID))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(553), 2f);
                return;
            }

            //关卡禁用
            if (FGameRoot.Instance.levelMgr.CheckLevelForbid(levelId))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700232), 2f);
                return;
            }
        }

        // levelId is passed even when it is 0, so the entrance state receives either the validated
        // id or 0.
        FFEStateManager.Instance.ReplaceState(typeof(FPVETeamEntrancePanelState), levelId);
    }
}
