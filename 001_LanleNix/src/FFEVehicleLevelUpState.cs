
/// <summary>
/// Shows the vehicle level-up panel with the top-left panel on and the bottom-left panel off, and
/// deactivates the panel on exit. The static resetLevelUpInfo is a one-shot switch: OnEnter passes
/// it to the panel and then sets it back to true, and OnExit resets the manager's level-up info
/// only while it is true.
/// </summary>
public class FFEVehicleLevelUpState : FFEStateBase
{
    public static bool resetLevelUpInfo = true;
    FFrontEndHUD hud;
    public FFEVehicleLevelUpState() { }
    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (hud == null || hud.vehicleLevelUpPanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.vehicleLevelUpPanel == null");
            return false;
        }
        hud.vehicleLevelUpPanel.ShowVehiclePanel(resetLevelUpInfo);
        hud.leftTopPanel.SetActiveState(true);
        hud.leftBottomPanel.SetActiveState(false);
        resetLevelUpInfo = true;
        return true;
    }
    public override void OnExit()
    {
        if (hud == null || hud.vehicleLevelUpPanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.vehicleLevelUpPanel == null");
            return;
        }

        if (resetLevelUpInfo)
        {
            FVehicleManager.Instance.OnResetLevelUpInfo();
        }

        hud.vehicleLevelUpPanel.gameObject.SetActive(false);
    }
}
