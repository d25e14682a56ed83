/// <summary>
/// The icon the lock-on warning shows for what is coming at the player, in the order of
/// LanleNix.ThrowType.
/// </summary>
public enum LockedWarningType
{
    LOCKED_WARNING_TYPE_Missile = 0,
    LOCKED_WARNING_TYPE_Grenade = 1,
    LOCKED_WARNING_TYPE_HighDamage = 2,
    LOCKED_WARNING_TYPE_move = 3,
    LOCKED_WARNING_TYPE_fire = 4,
}
