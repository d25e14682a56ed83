/*
 * Front-end state for the expedition screen. OnEnter sets the expedition game mode and asks the
 * expedition manager for its state. It then either follows the pending exit-game type into another
 * state or shows the expedition panel with the top-left panel. While attached, it refreshes the
 * expedition list whenever the expedition info response event fires.
 */
using UnityEngine;

public class FFELevelExpeditionState : FFEStateBase
{
    public override bool OnEnter()
    {
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Expedition;
        
        //Request expedition state.

        FGameRoot.Instance.expeditionMgr.HandleCrusadeGetStateReq();
        
        // A true result means another state has already replaced this one, so the expedition panel
        // is not shown.
        if (!HandleExitGameType())
        {
            FFriendSysManager.Instance.RoleDetailReqType = 0;

            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
            FFrontEndHUD.Instance.levelExpedition.Show();
        }
        
        return true;
    }

    public override void OnExit()
    {
        // Returns early when the HUD singleton is gone; the panels are then checked one by one
        // before hiding.
        if (!FFrontEndHUD.Instance)
            return;
        if (FFrontEndHUD.Instance._levelExpedition)
        {
            FFrontEndHUD.Instance._levelExpedition.Hide();
        }
        if (FFrontEndHUD.Instance._leftTopPanel)
        {
            FFrontEndHUD.Instance._leftTopPanel.SetActiveState(false);
        }
    }

    public override void AttachEvent()
    {
        // Attached and detached as a pair on the same event key.
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.DATE_ON_RESPONSE_PLAYER_EXPEDITION_INFO);
    }
    
    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.DATE_ON_RESPONSE_PLAYER_EXPEDITION_INFO);
    }
    
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.DATE_ON_RESPONSE_PLAYER_EXPEDITION_INFO:
                if (FFrontEndHUD.Instance._levelExpedition)
                {
                    FFrontEndHUD.Instance._levelExpedition.RefreshListLevelExpedition();
                }
                break;
        }

        // Returns false for every key, including the handled one.
        return false;
    }
    
    /// <summary>
    /// Process enter game because of ExitGameType
    /// Because the exitgametype have some global access
    /// so they are processed herein this function
    /// </summary>
    /// <returns></returns>
    private bool HandleExitGameType()
    {
        // Returns true when a branch reaches its return, which skips the panel in OnEnter; a break
        // or an unmatched type returns false so OnEnter shows the panel.
        switch (FGlobalMiscData.Instance.ExitGameType)
        {
            case EExitGameType.UpgradeWeaponExpt:
                {
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
                        break;

                    int playerGID = StorageModule.Instance.GetMainRoleGID();
                    protocol.PlayListDetail playerInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(playerGID);
                    if (playerInfo != null)
                    {
                        FFEWeaponUpState.targetWeaponGID = playerInfo.iMainHandID;
                        // A result of 0 starts the weapon screen at the level stage, 1 at the
                        // quality stage, and any other value falls back to the level stage.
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
                    // Reached also when no weapon info is found; then no state is replaced, but
                    // OnEnter still skips the panel.
                    return true;
                }
            case EExitGameType.UpgradeLansquenetExpt:
                {
                    // The team panel's isPop flag is set after the replace, and only if its
                    // backing member already exists.
                    FFEStateManager.Instance.ReplaceState(typeof(FFETeamState));
                    if (FFrontEndHUD.Instance._teamPanel)
                    {
                        FFrontEndHUD.Instance.teamPanel.isPop = true;
                    }
                    return true;
                }
            case EExitGameType.PlayExpeditionAgain:
                {
                    FExpeditionMgr mgr = FGameRoot.Instance.expeditionMgr;
                    if (mgr == null)
                        break;

                    // An index below the level count picks the level id at that index; a
                    // non-positive id falls through to break and false.
                    if (mgr.curExpeditionIdx < mgr.levelsInfo.bLevelCnt) //The expedition not abandon
                    {
                        FGlobalMiscData.ProgressInfo.CurLevelID = mgr.levelsInfo.Levels[mgr.curExpeditionIdx];
                        if (FGlobalMiscData.ProgressInfo.CurLevelID > 0)
                        {
                            FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState));
                            
                            if (mgr.hireFriend.gid > 0)//有好友会去请求 因为战况界面需要用到该数据
                            {
                                FFriendSysManager.Instance.RoleDetailReqType = 1;
                                FFriendSysManager.Instance.nowViewFriendId = mgr.hireFriend.gid;
                                // Records the friend gid in nowViewFriendId and passes it to the
                                // friend operation request.
                                FFriendSysManager.Instance.ReqFriendOperation("", FFriendSysManager.Instance.nowViewFriendId, 7, 0);
                            }

                            return true;
                        }
                    }


                    break;
                }
        }
        return false;
    }
}
