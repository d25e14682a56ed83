/// <summary>
/// The phases of a weapon switch: none, putting the old weapon down, equipping the new one.
/// </summary>
public enum SwitchWeaponPhase
{
    SWITCH_WEAPON_PHASE_NONE = 0,
    SWTICH_WEAPON_PHASE_PUTDOWN,
    SWITCH_WEAPON_PHASE_EQUIP,
}
