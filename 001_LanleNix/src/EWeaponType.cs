/// <summary>
/// Weapon types (the weapon type table's iWeaponType, FWeapon.weaponType), in the order of the
/// storage weapon tabs: 2 is the sniper rifle.
/// </summary>
public enum EWeaponType
{
    WEAPON_SUBMACHINE = 1,
    WEAPON_SNIPER = 2,
    WEAPON_SHOTGUN = 3,
    WEAPON_MACHINEGUN = 4,
    EWeaponType_Launcher = 5,
    Sniper = WEAPON_SNIPER,
}
