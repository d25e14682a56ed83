/// <summary>
/// The attachment slots of a weapon that an upgrade can change.
/// </summary>
public enum WeaponWidgetType
{
    WEAPON_WIDGET_TYPE_HANDLE = 1,
    WEAPON_WIDGET_TYPE_WIDGET_RESIDUAL = 2,
    WEAPON_WIDGET_TYPE_4_SIGHT = 3,
    WEAPON_WIDGET_TYPE_BARREL = 4,
    WEAPON_WIDGET_TYPE_REAR_HANDLE = 5,
    WIEAPON_WIDGET_TYPE_BARREL_BOTTOM = 6,
}
