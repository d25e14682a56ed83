/// <summary>
/// Shows the equipment upgrade UI on entry and selects its current EquipmentIndex widget through
/// the click handler, passing 0 as the second argument; exit hides the UI again. If the HUD or the
/// upgrade UI is missing, entry logs this and returns false, and exit only logs.
/// </summary>
public class FFEEquipmentUpgradeState : FFEStateBase
{
    FFrontEndHUD hud;
    public FFEEquipmentUpgradeState()
	{
	}
    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (this.hud == null || this.hud.equipmentUpgradeUI == null)
        {
            FDebug.Log("this.hud == null || this.hud.equipmentUpgradeUI == null");
            return false;
        }

        this.hud.equipmentUpgradeUI.gameObject.SetActive(true);
        this.hud.equipmentUpgradeUI.OnEquipmentWidgetClicked(this.hud.equipmentUpgradeUI.EquipmentIndex, 0);
        return true;
    }
    public override void OnExit()
    {
        if (this.hud == null || this.hud.equipmentUpgradeUI == null)
        {
            FDebug.Log("this.hud == null || this.hud.equipmentUpgradeUI == null");
            return;
        }
        this.hud.equipmentUpgradeUI.gameObject.SetActive(false);
    }
}
