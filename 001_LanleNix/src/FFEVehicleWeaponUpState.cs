
/// <summary>
/// Shows the vehicle weapon upgrade panel on entry with the top-left panel on and the bottom-left
/// panel off. On exit it turns the top-left panel off and hides the upgrade panel. The side panels
/// are touched only when present, but a missing HUD or upgrade panel makes either method log and
/// stop.
/// </summary>
public class FFEVehicleWeaponUpState : FFEStateBase
{
    public static int targetWeaponGID = 0;
    private FFrontEndHUD mHud;

    public FFEVehicleWeaponUpState() { }
    public override bool OnEnter()
    {
        mHud = FFrontEndHUD.Instance;
        if (mHud == null || mHud.vehicleWeaponUpgradePanel == null)
        {
            FDebug.Log("this.mHud == null || mHud.vehicleWeaponUpgradePanel == null");
            return false;
        }
        mHud.vehicleWeaponUpgradePanel.gameObject.SetActive(true);
        if (mHud.leftTopPanel != null)
        {
            mHud.leftTopPanel.SetActiveState(true);
        }
        if (mHud.leftBottomPanel != null)
        {
            mHud.leftBottomPanel.SetActiveState(false);
        }
        return true;
    }

    public override void OnExit()
    {
        if (mHud == null || mHud.vehicleWeaponUpgradePanel == null)
        {
            FDebug.Log("this.mHud == null || this.mHud.vehicleWeaponUpgradePanel == null");
            return;
        }
        if (mHud.leftTopPanel != null)
        {
            mHud.leftTopPanel.SetActiveState(false);
        }
        mHud.vehicleWeaponUpgradePanel.gameObject.SetActive(false);
    }
}
