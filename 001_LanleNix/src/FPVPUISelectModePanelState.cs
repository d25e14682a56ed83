/*
 * Shows the PVP select-mode panel with the left top bar and hides the left bottom bar. Exit hides
 * only the mode panel and leaves both bars as they are. Entry does not change the game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPVPUISelectModePanelState : FFEStateBase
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

        if (this.hud.PvpSelectModePanel == null)
        {
            FDebug.Log("this.hud.PvpSelectModePanel == null");
            return false;
        }

        this.hud.leftTopPanel.SetActiveState(true);
		this.hud.leftBottomPanel.SetActiveState(false);
		this.hud.PvpSelectModePanel.gameObject.SetActive(true);
        return true;
    }

    public override void OnExit()
    {
        // If OnEnter never stored a HUD, the current instance is looked up here.
        if (this.hud == null)
        {
            this.hud = FFrontEndHUD.Instance;
        }

        if (this.hud == null || this.hud.PvpSelectModePanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.PvpSelectModePanel == null");
            return;
        }

        this.hud.PvpSelectModePanel.gameObject.SetActive(false);
    }
}
