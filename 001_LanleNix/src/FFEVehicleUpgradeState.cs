
/// <summary>
/// Activates the vehicle upgrade panel on entry, with the top-left panel on and the bottom-left
/// panel off, and deactivates it on exit. Both methods log and stop if the HUD or the panel is
/// missing.
/// </summary>
public class FFEVehicleUpgradeState : FFEStateBase
{
    FFrontEndHUD hud;
    public FFEVehicleUpgradeState() { }
    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (hud == null || hud.vehicleUpgradePanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.vehicleUpgradePanel == null");
            return false;
        }
        hud.vehicleUpgradePanel.gameObject.SetActive(true);
        //`隐藏其他面板
        hud.leftTopPanel.SetActiveState(true);
        hud.leftBottomPanel.SetActiveState(false);
        return true;
    }
    public override void OnExit()
    {
        if (hud == null || hud.vehicleUpgradePanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.vehicleUpgradePanel == null");
            return;
        }
        hud.vehicleUpgradePanel.gameObject.SetActive(false);
    }
}
