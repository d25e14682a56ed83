/// <summary>
/// Front-end panels whose closing is announced to the tutorial.
/// </summary>
public enum FEUIClosePanelEnumType
{
    FEPET_Weapon_UpgradeMenu = 1,
}
