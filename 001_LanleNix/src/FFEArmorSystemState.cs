/*
 * Shows the armor panel. Entry is refused when the server disallows armor or the HUD is missing.
 * Otherwise entry shows the armor and top-left panels, and exit hides both.
 */
using UnityEngine;

public class FFEArmorSystemState : FFEStateBase
{
    public override bool OnEnter()
    {
        if (!FGlobalMiscData.Instance.IsServerAllowArmor())
        {
            return false;
        }

        FFrontEndHUD hud = FFrontEndHUD.Instance;
        if (hud == null)
        {
            FDebug.Log("this.hud == null");
            return false;
        }

        hud.leftTopPanel.SetActiveState(true);
        hud.ArmorPanel.Show();

        return true;
    }

    public override void OnExit()
    {
        FFrontEndHUD hud = FFrontEndHUD.Instance;
        hud.leftTopPanel.SetActiveState(false);
        hud.ArmorPanel.Hide();
    }
}
