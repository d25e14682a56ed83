/// <summary>
/// Weapon types (the weapon type table's iWeaponType, FWeapon.weaponType), in the order of the
/// storage weapon tabs: 2 is the sniper rifle.
/// </summary>
public enum EWeaponType
{
    WEAPON_SNIPER = 2,
    EWeaponType_Launcher = 5,
    Sniper = WEAPON_SNIPER,
}
