/*
 * Shows the PVP server select panel with the left top bar and hides the left bottom bar. Exit
 * hides only that panel. The room list state's exit also hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPVPUISelectServerPanelState : FFEStateBase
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

        // Entry returns false when the HUD or the server panel is missing, before any bar is
        // changed.
        if (this.hud.PvpSelectServerPanel == null)
        {
            FDebug.Log("this.hud.pvpEntrancePanel == null");
            return false;
        }

        this.hud.leftTopPanel.SetActiveState(true);
		this.hud.leftBottomPanel.SetActiveState(false);
		this.hud.PvpSelectServerPanel.gameObject.SetActive(true);

        return true;
    }

    public override void OnExit()
    {
        if (this.hud == null)
        {
            this.hud = FFrontEndHUD.Instance;
        }

        if (this.hud == null || this.hud.PvpSelectServerPanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.pvpEntrancePanel == null");
            return;
        }

        this.hud.PvpSelectServerPanel.gameObject.SetActive(false);
    }
}
