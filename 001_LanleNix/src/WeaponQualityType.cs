/// <summary>
/// The star, moon and sun grades of a weapon's quality level.
/// </summary>
public enum WeaponQualityType
{
    WEAPON_STAR = 1,
    WEAPON_MOON,
    WEAPON_SUN,
}
