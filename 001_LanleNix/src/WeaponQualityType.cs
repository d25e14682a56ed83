/// <summary>
/// The star, moon and sun grades of a weapon's quality level, counted from 0 as
/// FWeaponUtil.GetWeaponQualtiyFlagInfo gives them.
/// </summary>
public enum WeaponQualityType
{
    WEAPON_STAR = 0,
    WEAPON_MOON,
    WEAPON_SUN,
}
