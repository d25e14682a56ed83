/// <summary>What has locked on to the player: a grenade, a missile, a heavy hit, or a moving or firing enemy.</summary>
public enum LockedWarningType
{
    LOCKED_WARNING_TYPE_Grenade = 0,
    LOCKED_WARNING_TYPE_Missile = 1,
    LOCKED_WARNING_TYPE_HighDamage = 2,
    LOCKED_WARNING_TYPE_move = 3,
    LOCKED_WARNING_TYPE_fire = 4,
}
