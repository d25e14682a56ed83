/// <summary>
/// Value IDs of a pawn buff's modifications (BuffModification.iValueID): what each one changes on
/// the pawn. They share one numbering with EBaseAttributeValueId, the weapon ones.
/// </summary>
public static class BUFF_DATA
{
    public const int TYPE_HEALTH = 1010;
    public const int TYPE_SPEED = 1011;
    public const int TYPE_MAXHEALTH = 1012;
    public const int TYPE_CRIT = 1013;
    public const int TYPE_AIHITPERCENT = 1014;
    public const int TYPE_BLEED = 1015;
    public const int TYPE_AMOR_DIS = 1016;
    public const int TYPE_ARMOR_MOD = 1017;
    public const int TYPE_AGILITY = 1018;
    public const int TYPE_TAUNT = 1019;
    public const int TYPE_WEAPON_CRITDAMAGE = 1020;
    public const int TYPE_WEAPON_PIERCING = 1021;
    public const int TYPE_PAWN_EXPLOSION = 1022;
    public const int TYPE_AIRCRAFT_INCOMING = 1023;
}
