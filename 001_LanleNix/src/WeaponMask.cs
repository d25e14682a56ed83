/// <summary>
/// Bits of a shot's mask byte.
/// </summary>
public enum WeaponMask
{
    WEAPONMASK_IS_CRIT = 1,
    WEAPONMASK_PIERCE_THROUGH = 2,
}
