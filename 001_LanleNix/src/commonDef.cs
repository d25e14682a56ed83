/// <summary>
/// Buff table values the weapons check: the halo buff type and the buff sub types (BuffSubType's
/// numbering) that add to a weapon's final damage or spawn an enemy.
/// </summary>
public static class commonDef
{
    public const int BUFF_TYPE_HALO = 2;
    public const int BUFF_ADD_DAMAGE_FINAL = 30;
    public const int BUFF_ADD_CRIT_DAMAGE_FINAL = 31;
    public const int BUFF_ADD_VEHICLE_DAMAGE_FINAL = 32;
    public const int BUFF_ADD_WEAPON_SUNDER_FINAL = 33;
    public const int BUFF_SPAWM_ENEMY = 34;
}
