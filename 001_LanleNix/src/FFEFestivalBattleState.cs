/*
 * Holds two festival screen states. FFEFestivalBattleNewState first acts on the stored exit reason
 * from the last game: FestivalUpgradeWeapon or FestivalUpgradeLansquenet redirects to the weapon
 * upgrade or team state instead of showing anything. Otherwise it goes back to the main page when
 * festivals are disabled or no festival battle is running, and if neither holds it sets
 * FFestivalManager.IsFestivaling and shows the battle panel. FFEFestivalChestState shows the chest
 * panel and sends data and award events to it. Both states also run the base class event methods.
 */
using System;
using UnityEngine;

//节庆活动后期主界面,也就是主界面挑战关卡那里的UI状态管理
public class FFEFestivalBattleNewState : FFEStateBase
{
    public FFEFestivalBattleNewState()
    {
    }

    void Start()
    {
    }

    /// <summary>
    /// OnEnter returns true even when it redirects, because the redirect itself already replaced or
    /// reset the state.
    /// </summary>
    public override bool OnEnter()
    {
        if (this.HandleLevelEnterProcess())
        {
            return true;
        }
        if (FGlobalMiscData.Instance.IsDisableFestival || !FFestivalManager.Instance.IsFestivalBattle)
        {
            FFEStateManager.Instance.ResetState(typeof(FFEMainPageState));
            return true;
        }

        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

        if (FFrontEndHUD.Instance.festivalBattleNewPanel != null)
        {
            FFestivalManager.IsFestivaling = true;
            FFrontEndHUD.Instance.festivalBattleNewPanel.Show();
        }

        return true;
    }


    /// <summary>
    /// Returns true only when it replaced the state. ExitGameType is cleared on every path, so an
    /// exit reason is acted on at most once, including when no weapon info is found or weapon
    /// upgrade access is FSAS_DISABLE.
    /// </summary>
    private bool HandleLevelEnterProcess()
    {
        if (FGlobalMiscData.Instance.ExitGameType == EExitGameType.FestivalUpgradeWeapon && FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_WeaponUpgrade) !=
            FSysAccessController.AccessState.FSAS_DISABLE)
        {
            int myGID = StorageModule.Instance.GetMainRoleGID();
            var targetWeapon = StorageModule.Instance.GetPlayerWeaponTakenInfo(myGID);
            if (targetWeapon != null)
            {
                FFEWeaponUpState.targetWeaponGID = targetWeapon.iMainHandID;
                // A result of 1 opens the quality upgrade stage; 0 and any other value open the
                // level upgrade stage. The static fields on FFEWeaponUpState are set before
                // ReplaceState so the new state can read them when it is entered.
                int can = FWeaponUtil.Instance.IsCanUpLevelQuality(targetWeapon.iMainHandID);
                if (can == 0)
                {
                    FFEWeaponUpState.startType = UpgradeStage.STAGE_UPGRADE_LEV;
                }
                else if (can == 1)
                {
                    FFEWeaponUpState.startType = UpgradeStage.STAGE_UPGRADE_QUALITY;
                }
                else
                {
                    FFEWeaponUpState.startType = UpgradeStage.STAGE_UPGRADE_LEV;
                }

                FFEStateManager.Instance.ReplaceState(typeof(FFEWeaponUpState));
                FGlobalMiscData.Instance.ExitGameType = EExitGameType.None;
                return true;
            }
        }
        else if (FGlobalMiscData.Instance.ExitGameType == EExitGameType.FestivalUpgradeLansquenet)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFETeamState));
            // isPop is set after the team state has been entered, and only if the _teamPanel field
            // exists.
            if (FFrontEndHUD.Instance._teamPanel)
                FFrontEndHUD.Instance.teamPanel.isPop = true;
            FGlobalMiscData.Instance.ExitGameType = EExitGameType.None;
            return true;
        }

        FGlobalMiscData.Instance.ExitGameType = EExitGameType.None;
        return false;
    }


    public override void OnExit()
    {
        if (FPopMsgMgr.Instance != null)
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.TIPS);
        if (FFrontEndHUD.Instance.leftTopPanel != null)
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        if (FFrontEndHUD.Instance.festivalBattleNewPanel != null)
            FFrontEndHUD.Instance.festivalBattleNewPanel.Hide();
    }

    /// <summary>
    /// The base AttachEvent and DetachEvent are called after this class's own listeners, so the
    /// base class can attach and detach its own as well.
    /// </summary>
    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FEVENT_FESTIVAL_BATTLE_REFRESH_SHOW);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FEVENT_FESTIVAL_REFRESH_ALL_DOT);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEVENT_FESTIVAL_NEW_FREE_COUNT);
        base.AttachEvent();
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_FESTIVAL_BATTLE_REFRESH_SHOW);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_FESTIVAL_REFRESH_ALL_DOT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_FESTIVAL_NEW_FREE_COUNT);
        base.DetachEvent();
    }

    /// <summary>
    /// The refresh-show and free-count events both call RefreshShow, while the all-dot event
    /// refreshes only the chest dots. The result comes from the base class instead of a fixed
    /// false.
    /// </summary>
    public override bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case FEventDefine.FEVENT_FESTIVAL_BATTLE_REFRESH_SHOW:
                if (FFrontEndHUD.Instance.festivalBattleNewPanel != null)
                {
                    FFrontEndHUD.Instance.festivalBattleNewPanel.RefreshShow();
                }
                break;
            case FEventDefine.FEVENT_FESTIVAL_REFRESH_ALL_DOT:
                if (FFrontEndHUD.Instance.festivalBattleNewPanel != null)
                {
                    FFrontEndHUD.Instance.festivalBattleNewPanel.RefreshChestDot();
                }
                break;
            case FEventDefine.FEVENT_FESTIVAL_NEW_FREE_COUNT:
                if (FFrontEndHUD.Instance.festivalBattleNewPanel != null)
                {
                    FFrontEndHUD.Instance.festivalBattleNewPanel.RefreshShow();
                }
                break;

        }
        return base.OnFireEvent(key, param1, param2);
    }
}

//节庆活动后期主界面,新的宝箱展示界面
public class FFEFestivalChestState : FFEStateBase
{
    public FFEFestivalChestState()
    {
    }

    void Start()
    {
    }

    /// <summary>
    /// Unlike the battle state, entry does not check whether festivals are disabled.
    /// </summary>
    public override bool OnEnter()
    {
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

        if (FFrontEndHUD.Instance.festivalChestPanel != null)
        {
            FFrontEndHUD.Instance.festivalChestPanel.Show();
        }

        return true;
    }


    public override void OnExit()
    {
        if (FPopMsgMgr.Instance != null)
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.TIPS);
        if (FFrontEndHUD.Instance.leftTopPanel != null)
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        if (FFrontEndHUD.Instance.festivalChestPanel != null)
            FFrontEndHUD.Instance.festivalChestPanel.Hide();
    }

    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FEVENT_FESTIVAL_CHEST_PANEL_REFRESH_DATA);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FEVENT_FESTIVAL_CHEST_PANEL_CLOSE_AWARD);

        base.AttachEvent();
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_FESTIVAL_CHEST_PANEL_REFRESH_DATA);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_FESTIVAL_CHEST_PANEL_CLOSE_AWARD);
        base.DetachEvent();
    }

    public override bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case FEventDefine.FEVENT_FESTIVAL_CHEST_PANEL_REFRESH_DATA:
                {
                    if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.festivalChestPanel != null)
                    {
                        FFrontEndHUD.Instance.festivalChestPanel.RefreshPanel();
                    }
                    break;
                }
            case FEventDefine.FEVENT_FESTIVAL_CHEST_PANEL_CLOSE_AWARD:
                if(FFrontEndHUD.Instance!=null && FFrontEndHUD.Instance.festivalChestAwardView!=null)
                {
                    // param1 is cast directly to LotteryResult, so any other non-null type throws
                    // here.
                    FFrontEndHUD.Instance.festivalChestAwardView.Show( (protocol.LotteryResult)param1);
                }
                break;
        }
        return base.OnFireEvent(key, param1, param2);
    }
}
