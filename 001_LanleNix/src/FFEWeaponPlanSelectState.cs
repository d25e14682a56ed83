
/// <summary>
/// Shows the weapon plan selection pane with the top-left panel on, the bottom-left panel off and
/// the displayed character hidden. On exit it closes the pane, turns the top-left panel off and
/// hides the weapon compare panel.
/// </summary>
public class FFEWeaponPlanSelectState : FFEStateBase
{

    public FFEWeaponPlanSelectState()
    {
    }

    public override bool OnEnter()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        }
        if (FFrontEndHUD.Instance.leftBottomPanel != null)
        {
            FFrontEndHUD.Instance.leftBottomPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
        {
            FFrontEndHUD.Instance.uiShowCharacterCtrl.HideCharacter();
        }

        if (FFrontEndHUD.Instance.uiWeaponPlanSelectPane != null)
        {
            FFrontEndHUD.Instance.uiWeaponPlanSelectPane.ShowPanel();
        }

        return true;
    }

    public override void OnExit()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance.uiWeaponPlanSelectPane != null)
        {
            FFrontEndHUD.Instance.uiWeaponPlanSelectPane.ClosePanel();
        }

        // The compare panel is hidden on exit even though OnEnter never opens it, so a compare
        // view shown while this state is current closes with it.
        if (FFrontEndHUD.Instance.weaponCompare)
        {
            FFrontEndHUD.Instance.weaponCompare.HideWeaponCompare();
        }
    }
}
