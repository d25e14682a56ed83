/*
 * Shows the about panel. OnEnter caches the HUD, moves the panel to its parent's origin and turns
 * it and the top-left panel on. OnExit turns both off; either method only logs an error when the
 * HUD or panel is missing.
 */
using UnityEngine;

public class FFEAboutState : FFEStateBase
{
    private FFrontEndHUD hud;

    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (hud == null || hud.aboutPanel == null)
        {
            FDebug.LogError("FFEAboutState OnEnter");
            return false;
        }

        hud.aboutPanel.transform.localPosition = Vector3.zero;
        hud.aboutPanel.gameObject.SetActive(true);
        hud.leftTopPanel.SetActiveState(true);
        return true;
    }

    public override void OnExit()
    {
        if (hud == null || hud.aboutPanel == null)
        {
            FDebug.LogError("FFEAboutState OnExit");
            return;
        }

        hud.aboutPanel.gameObject.SetActive(false);
        hud.leftTopPanel.SetActiveState(false);
    }
}
