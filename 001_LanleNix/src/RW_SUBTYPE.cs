/// <summary>
/// Weapon sub types (FWeapon.weaponSubType) of the machine guns.
/// </summary>
public enum RW_SUBTYPE
{
    RWSUB_LMG = 4,
    RWSUB_HMG = 5,
}
