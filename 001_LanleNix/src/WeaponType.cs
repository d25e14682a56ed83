/// <summary>Weapon types of the weapon table (one-based).</summary>
public enum WeaponType
{
    WEAPONTYPE_RIFLE = 1,
    WEAPON_TYPE_RIFLE = 1,
    WEAPONTYPE_SNIPER = 2,
    WEAPONTYPE_SHOTGUN = 3,
    WEAPONTYPE_HEAVY = 4,
    WEAPON_TYPE_LIGHT = 5,
    WEAPON_TYPE_PISTOL = 6,
    WEAPON_TYPE_EXCLUSIVE = 7,
}
