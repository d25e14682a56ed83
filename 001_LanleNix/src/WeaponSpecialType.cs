/// <summary>
/// Weapon types (FWeapon.weaponType) with special handling.
/// </summary>
public static class WeaponSpecialType
{
    public const int WeaponSpecialType_Shuriken = 100;
}
