/*
 * Activates the weapon plan panel with the top-left panel on, and deactivates both on exit. Either
 * method logs an error and stops if the HUD or the panel is missing.
 */
using UnityEngine;

public class FFEWeaponPlanState : FFEStateBase
{
    FFrontEndHUD hud;
    public FFEWeaponPlanState() { }
    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (hud == null || hud.weaponPlanPanel == null)
        {
            FDebug.LogError("FFEWeaponPlanState OnEnter");
            return false;
        }

        // The local position is reset before activation, so the panel opens at its parent's origin
        // wherever it was left.
        hud.weaponPlanPanel.transform.localPosition = Vector3.zero;
        hud.weaponPlanPanel.gameObject.SetActive(true);
        hud.leftTopPanel.SetActiveState(true);
        return true;
    }
    public override void OnExit()
    {
        if (hud == null || hud.weaponPlanPanel == null)
        {
            FDebug.LogError("FFEWeaponPlanState OnExit");
            return;
        }

        hud.weaponPlanPanel.gameObject.SetActive(false);
        hud.leftTopPanel.SetActiveState(false);
    }
}
