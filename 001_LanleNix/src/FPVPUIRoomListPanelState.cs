/*
 * Shows the PVP room list panel with the left top bar and hides the left bottom bar. On exit it
 * hides the list and also the server select panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPVPUIRoomListPanelState : FFEStateBase
{
    private FFrontEndHUD hud;

    public override bool OnEnter()
    {

        this.hud = FFrontEndHUD.Instance;

        if (this.hud == null)
        {
            FDebug.Log("this.hud == null");
            return false;
        }

		if (this.hud.PvpRoomListPanel == null)
        {
            FDebug.Log("this.hud.pvpEntrancePanel == null");
            return false;
        }

        this.hud.leftTopPanel.SetActiveState(true);
		this.hud.leftBottomPanel.SetActiveState(false);
		this.hud.PvpRoomListPanel.gameObject.SetActive(true);
        // PVP mode is set only after both checks pass, so a failed entry leaves the game mode
        // unchanged.
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        return true;
    }

    public override void OnExit()
    {
        if (this.hud == null)
        {
            this.hud = FFrontEndHUD.Instance;
        }

        if (this.hud == null || this.hud.PvpRoomListPanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.pvpEntrancePanel == null");
            return;
        }

        this.hud.PvpRoomListPanel.gameObject.SetActive(false);
        // The server select panel is read from the HUD singleton again, with its own null checks.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PvpSelectServerPanel != null)
        {
            FFrontEndHUD.Instance.PvpSelectServerPanel.gameObject.SetActive(false);
        }
    }
}
