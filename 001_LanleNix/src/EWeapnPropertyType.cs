/// <summary>
/// Weapon attributes the mercenary pawn reads.
/// </summary>
public enum EWeapnPropertyType
{
    EWeapnPropertyType_WeaponLevel = 1,
}
