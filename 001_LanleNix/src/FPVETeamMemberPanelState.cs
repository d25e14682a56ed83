/*
 * Front-end state for the team PvE member screen. OnEnter caches the HUD, sets the game mode to
 * TeamPVE, shows the left-top and member panels, and clears pending invite data and invite popups.
 * OnExit hides the same two panels and re-fetches the HUD if none was cached.
 */
using UnityEngine;

public class FPVETeamMemberPanelState : FFEStateBase
{
    FFrontEndHUD hud;

    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        // The game mode is set before the HUD null check, so it changes even when entering fails
        // and OnEnter returns false.
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;
        if (hud == null)
        {
            FDebug.Log("this.hud == null");
            return false;
        }

        hud.leftTopPanel.SetActiveState(true);
        hud.PVETeamMemberPanel.Show();

        FTeamPVEMgr.Instance.ClearInviteData();
        hud.PVPBeInviteTips.gameObject.SetActive(false);
        hud.PVPbeInviteFriendPanel.gameObject.SetActive(false);
        FPVPManger.Instance.InviteMgr.HideBeInviteTips();

        return true;
    }

    public override void OnExit()
    {
        if (hud == null)
        {
            hud = FFrontEndHUD.Instance;
        }
        if (hud == null)
        {
            FDebug.Log("this.hud == null || this.hud.pvpEntrancePanel == null");
            return;
        }
        if (hud._leftTopPanel)
        {
            hud._leftTopPanel.SetActiveState(false);
        }
        if (hud._pveTeamMemberPanel)
        {
            hud._pveTeamMemberPanel.Hide();
        }
        
    }
}
