/*
 * Shows the PVP create-room panel with the left top bar, setting PVP mode and closing any
 * be-invite tip and friend panel on entry. Exit hides the panel, plus the change-map pop-up and
 * chat panel when those exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPVPUICreateRoomPanelState : FFEStateBase
{
    private FFrontEndHUD hud;

    public override bool OnEnter()
    {
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;

        this.hud = FFrontEndHUD.Instance;

        if (this.hud == null)
        {
            FDebug.Log("this.hud == null");
            return false;
        }

        if (this.hud.PvpCreateRoomPanel == null)
        {
            FDebug.Log("this.hud.pvpEntrancePanel == null");
            return false;
        }

        this.hud.leftTopPanel.SetActiveState(true);
		this.hud.leftBottomPanel.SetActiveState(false);
		this.hud.PvpCreateRoomPanel.gameObject.SetActive(true);
		// Both invite UI pieces are hidden and the invite manager's tips are cleared, so no invite
		// prompt stays over the room being created.
		this.hud.PVPBeInviteTips.gameObject.SetActive(false);
		this.hud.PVPbeInviteFriendPanel.gameObject.SetActive(false);
        FPVPManger.Instance.InviteMgr.HideBeInviteTips();
        return true;
    }

    public override void OnExit()
    {
        if (this.hud == null)
        {
            this.hud = FFrontEndHUD.Instance;
        }

        if (this.hud == null || this.hud.PvpCreateRoomPanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.pvpEntrancePanel == null");
            return;
        }

        this.hud.PvpCreateRoomPanel.gameObject.SetActive(false);
        // These two panels may be absent, so each is hidden only if the HUD holds it.
        if (this.hud.PvpUIRoomChangeMapPopPanel != null)
        {
            this.hud.PvpUIRoomChangeMapPopPanel.gameObject.SetActive(false);
        }
        if (this.hud.ChatPanel != null)
        {
            this.hud.ChatPanel.gameObject.SetActive(false);
        }
    }
}
