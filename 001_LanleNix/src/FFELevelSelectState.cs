using UnityEngine;

/// <summary>
/// Front-end state for the level-select screen. OnEnter sets the level game mode and remembers the
/// current level. It restores the saved chapter and level unless an exit-game type is pending, and
/// shows the level panel at the requested depth. It then acts on the exit-game type, which may
/// replace this state with a fight-prepare, weapon, team or vehicle state. While attached, it
/// routes level-load, download-progress and mop-up events to the level, download and mop-up panels.
/// OnExit hides those panels and saves the current chapter and level.
/// </summary>
public class FFELevelSelectState : FFEStateBase
{
    /// <summary>
    /// Current level id captured at entry, before LoadData runs; PlayLevelAgain uses it to look up
    /// the sublevel, its remaining times and its power cost.
    /// </summary>
    private int lastLevelId;

    /// <summary>
    /// Saved at exit and read back by LoadData to return to the same chapter and level.
    /// </summary>
    public class FStateData
    {
        public int chapterId;
        public int levelId;
    }

    /// <summary>
    /// Each key attached here is detached in DetachEvent.
    /// </summary>
    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CONSEQUENCE_ON_LEVEL_LOAD_COMPLETE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.DOWNLOAD_FILE_PROGRESS);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.DATE_ON_RESPONSE_MOPUP);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.DATE_ON_MOPUP_RESPONSE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.DATE_ON_MOPUP_CHANGE_RESPONSE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.MOPUP_UPDATE_TICKET_UI);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UIEVENT_MOPUP_REFRESH_TICKET);
    }
    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CONSEQUENCE_ON_LEVEL_LOAD_COMPLETE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.DOWNLOAD_FILE_PROGRESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.DATE_ON_RESPONSE_MOPUP);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.DATE_ON_MOPUP_RESPONSE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.DATE_ON_MOPUP_CHANGE_RESPONSE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.MOPUP_UPDATE_TICKET_UI);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UIEVENT_MOPUP_REFRESH_TICKET);
    }
    
    public override bool OnEnter()
    {
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Level;

        FGlobalMiscData.Instance.isFreeMoveMode = false;
        
        lastLevelId = FGlobalMiscData.ProgressInfo.CurLevelID;
        
        // Panel depth defaults to 1; a non-null enter parameter must be a boxed int, since the
        // unboxing cast throws for other types.
        int Depth = 1;
        
        if (this.paramEnter != null )
        {
            Depth = (int)this.paramEnter;
        }

        // Runs before the panel is shown and before HandleLevelEnterProcess clears ExitGameType,
        // because LoadData checks that value.
        LoadData();

        FFrontEndHUD.Instance.levelPanel.Show(Depth);
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        FGameRoot.Instance.levelMgr.isGoTo = false;
        
        HandleLevelEnterProcess();

        return true;
    }

    public override void OnExit()
    {
        //隐藏扫荡对话框
        if (FFrontEndHUD.Instance._mopUpPanel != null)
        {
            FFrontEndHUD.Instance.mopUpPanel.Hide();
        }

        if (FFrontEndHUD.Instance._levelPanel != null)
        {
            FFrontEndHUD.Instance.levelPanel.Hide();
        }

        if (FFrontEndHUD.Instance._leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }

        // Saves after hiding, storing whatever chapter and level ProgressInfo holds at that
        // moment.
        SaveData();
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.CONSEQUENCE_ON_LEVEL_LOAD_COMPLETE:
                if (FFrontEndHUD.Instance._levelPanel)
                {
                    FFrontEndHUD.Instance.levelPanel.CheckLockAndDownLoad();
                }
                break;

            case FEventDefine.DOWNLOAD_FILE_PROGRESS:
                FDownloadTask downloadtask = param1 as FDownloadTask;
                if (downloadtask != null && FFrontEndHUD.Instance._levelDownload != null)
                {
                    // Adds the bytes of finished tasks to the current task's progress and compares
                    // them with the total; for example, 300 + 50 of 1000 gives 350/1000.
                    FFrontEndHUD.Instance.LevelDownload.SetProgress(downloadtask.doneSize + downloadtask.curTaskDoneSize, downloadtask.sumSize);
                }
                break;
            case FEventDefine.DATE_ON_RESPONSE_MOPUP:
                if (FFrontEndHUD.Instance._levelPanel)
                {
                    FFrontEndHUD.Instance.levelPanel.RefreshLevelIDIP();
                }
                break;
            //游戏服务器返回请求扫荡
            case FEventDefine.DATE_ON_MOPUP_RESPONSE:
                // param1 is unboxed as an int, and the update is dropped unless the mop-up panel
                // exists and is active.
                if (FFrontEndHUD.Instance._mopUpPanel != null && FFrontEndHUD.Instance.mopUpPanel.gameObject.activeSelf && param1 != null)
                {
                    FFrontEndHUD.Instance.mopUpPanel.StartMopUp((int)param1);
                }
                break;
            //游戏服务器返回扫荡信息
            case FEventDefine.DATE_ON_MOPUP_CHANGE_RESPONSE:
                //body的真实类型是 int
                if (FFrontEndHUD.Instance._mopUpPanel != null && FFrontEndHUD.Instance.mopUpPanel.gameObject.activeSelf && param1 != null)
                {
                    FFrontEndHUD.Instance.mopUpPanel.RefreshMopUpInfo((int)param1);
                }
                break;
            // Refreshes the level info when the level panel is active and the mop-up info when the
            // mop-up panel is active; each check is independent.
            case FEventDefine.MOPUP_UPDATE_TICKET_UI:
                if (FFrontEndHUD.Instance._levelPanel != null && FFrontEndHUD.Instance.levelPanel.gameObject.activeSelf)
                    FFrontEndHUD.Instance.levelPanel.levelInfo.ShowLevelInfo();
                
                if (FFrontEndHUD.Instance._mopUpPanel != null && FFrontEndHUD.Instance.mopUpPanel.gameObject.activeSelf && param1 != null)
                {
                    FFrontEndHUD.Instance.mopUpPanel.RefreshMopUpInfo((int)param1);
                }
                break;
            //游戏服务器返回扫荡券信息 刷新界面
            case FEventDefine.UIEVENT_MOPUP_REFRESH_TICKET:
                if (FFrontEndHUD.Instance._mopUpPanel != null && FFrontEndHUD.Instance.mopUpPanel.gameObject.activeSelf)
                {
                    FFrontEndHUD.Instance.mopUpPanel.RefreshMopUpTicket();
                }
                break;
        }
        // Returns false for every key.
        return false;
    }

    /// <summary>
    /// Acts on the exit-game type left by the previous game and then clears it, so re-entering this
    /// state does not repeat the action.
    /// </summary>
    private void HandleLevelEnterProcess()
    {
        switch( FGlobalMiscData.Instance.ExitGameType)
        {
            case EExitGameType.PlayLevelAgain:
            {
                FSubLevel level = FSectionMgr.Instance.GetSublevel(lastLevelId);
                
                // With no remaining plays for that level, a tip is shown for 2 seconds and no
                // state change happens.
                if (FGameRoot.Instance.levelMgr.GetSuplusLevelTimes(lastLevelId) <= 0)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(205), 2.0f);
                }
                else //关卡次数还有
                {
                    if (LoginControl.NET_TOGGLE)
                    {
                        FGlobalMiscData.Instance.BeaconUploadVigorType = "PlayLevelAgain";
                        // && binds tighter than ||, so this breaks when the top-left panel is
                        // missing, or when the sublevel is known and its power cost is not
                        // covered; the power check runs only with NET_TOGGLE on.
                        if (FFrontEndHUD.Instance.leftTopPanel == null
                            || level != null && !FFrontEndHUD.Instance.leftTopPanel.CheckIsEnoughPower(level.power))
                        {
                            break;
                        }
                    }

                    FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));
                    // CurLevelID is set back to the remembered level only when its sublevel was
                    // found.
                    if(level != null)
                    {
                        FGlobalMiscData.ProgressInfo.CurLevelID = lastLevelId;
                    }
                }
                break;
            }
            
            
            case EExitGameType.UpgradeWeapon:
            {
                // Leaves the state unchanged when weapon upgrade access is disabled.
                if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
                    break;

                int playerGID = StorageModule.Instance.GetMainRoleGID();
                protocol.PlayListDetail playerInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(playerGID);
                if (playerInfo != null)
                {
                    FFEWeaponUpState.targetWeaponGID = playerInfo.iMainHandID;
                    // Same mapping as the expedition state: 0 starts at the level stage, 1 at
                    // quality, anything else at level.
                    int ret = FWeaponUtil.Instance.IsCanUpLevelQuality(playerInfo.iMainHandID);
                    if (ret == 0)
                    {
                        //Can Level up
                        FFEWeaponUpState.startType = UpgradeStage.STAGE_UPGRADE_LEV;
                    }
                    else if (ret == 1)
                    {
                        //Can Quality up
                        FFEWeaponUpState.startType = UpgradeStage.STAGE_UPGRADE_QUALITY;
                    }
                    else
                    {
                        FFEWeaponUpState.startType = UpgradeStage.STAGE_UPGRADE_LEV;
                    }

                    FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpState));
                }
                break;
            }
            
            case EExitGameType.UpgradeLansquenet:
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFETeamState));
                // isPop is set only when the team panel's backing member already exists after the
                // replace.
                if (FFrontEndHUD.Instance._teamPanel)
                {
                    FFrontEndHUD.Instance.teamPanel.isPop = true;
                }
                break;
            }
            case EExitGameType.UpgradeBazooka:
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEVehicleWeaponUpState));
                break;
            }
            case EExitGameType.UpgradeCarrier:
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFEVehicleUpgradeState));
                break;
            }
        }
        // Runs after every case, including each break, so the exit type is consumed once.
        FGlobalMiscData.Instance.ExitGameType = EExitGameType.None;
    }

    private void SaveData()
    {
        FStateData data = new FStateData();
        data.chapterId = FGlobalMiscData.ProgressInfo.CurChapterID;
        data.levelId = FGlobalMiscData.ProgressInfo.CurLevelID;
        FFEStateManager.Instance.SaveCurStateData(data);
    }

    private void LoadData()
    {
        // A pending exit type wins over the saved chapter and level, which are then not restored.
        if (FGlobalMiscData.Instance.ExitGameType != EExitGameType.None)
        {
            return;
        }

        object data = FFEStateManager.Instance.LoadCurStateData();
        // Data of another type, or null, leaves the level manager where it is.
        if (data != null && data is FStateData)
        {
            FStateData state = data as FStateData;
            FGameRoot.Instance.levelMgr.GoToLevel(state.chapterId, state.levelId);
        }
    }
}
