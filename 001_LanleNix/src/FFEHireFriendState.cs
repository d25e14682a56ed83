/*
 * Front-end state for the friend-hiring screen. OnEnter turns on the top-left panel and shows the
 * hire-friend panel. It shows the equipped avatar moved to the right, or the default avatar when
 * no equipped info exists, and then decides the panel's tutorial tips. OnExit hides the same
 * panels and the character.
 */
using UnityEngine;

public class FFEHireFriendState : FFEStateBase
{
    public override bool OnEnter()
    {
        // Only the HUD singleton is checked; when it is missing nothing is shown and false is
        // returned.
        if (FFrontEndHUD.Instance == null)
        {
            FDebug.Log("this.hud == null || this.hud.hireFriendPanel == null");
            return false;
        }
        
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        
        FFrontEndHUD.Instance.hireFriendPanel.Show();
        
        //show character
        if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
        {
            var info = StorageModule.Instance.GetEquipAvatarInfo();
            if (info != null)
            {
                FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Right, info.iAvatarID);
            }
            else
            {
                FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Right, FGlobalPlayerData.DEFAULT_AVATAR_ID);
            }
        }
        
        //监测新手引导是否显示雇佣好友引导提示
        if (!FGlobalMiscData.Instance.IsPVPMode() && !FChallengeManager.IsChlging)
        {
            // Outside PVP and challenges, with the tips flag on, tips show only while the current
            // level equals the tutorial level and are hidden otherwise. With the flag off they are
            // destroyed.
            if (FGlobalMiscData.Instance.IsShowUITutorialTips)
            {
                if (
                    FGlobalMiscData.ProgressInfo.CurLevelID == FGlobalMiscData.Instance.ShowUITutorialLevelID)
                {
                    FFrontEndHUD.Instance.hireFriendPanel.ShowTutorialTips();
                }
                else
                {
                    FFrontEndHUD.Instance.hireFriendPanel.HideTutoiralTips();
                }
            }
            else
            {
                FFrontEndHUD.Instance.hireFriendPanel.DestroyTutorialTips();
            }
        }
        else
        {
            FFrontEndHUD.Instance.hireFriendPanel.HideTutoiralTips();
        }
        
        return true;
    }
    
    public override void OnExit()
    {
        // Each step checks its own member, so a missing panel skips only that step.
        if (FFrontEndHUD.Instance._leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }
        
        if (FFrontEndHUD.Instance._hireFriendPanel != null)
        {
            FFrontEndHUD.Instance.hireFriendPanel.Hide();
        }
        
        if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
        {
            FFrontEndHUD.Instance.uiShowCharacterCtrl.HideCharacter();
        }
    }
}
