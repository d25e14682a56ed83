/// <summary>
/// The sockets on a pawn that hold a weapon or an object (FWeaponSocket.HoldType); NA means the
/// socket is found by its socket ID instead.
/// </summary>
public enum HoldWeaponType
{
    HOLE_WEAPON_TYPE_NA = 0,
    HOLD_WEAPON_TYPE_RIGHT_HAND = 1,
    HOLD_WEAPON_TYPE_LEFT_HAND = 2,
    HOLD_WEAPON_TYPE_HEAD = 3,
    HOLD_WEAPON_TYPE_CHEST = 4,
    HOLD_WEAPON_TYPE_MOUTH = 5,
    HOLD_WEAPON_TYPE_LEFT = 6,
    HOLD_WEAPON_TYPE_RIGHT = 7,
    HWT_RIGHTHAND = HOLD_WEAPON_TYPE_RIGHT_HAND,
}
