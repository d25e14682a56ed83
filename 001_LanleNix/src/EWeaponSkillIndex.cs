/// <summary>
/// Slots of a weapon manager's skills.
/// </summary>
public enum EWeaponSkillIndex
{
    EWeaponSkillIndex_0 = 0,
}
