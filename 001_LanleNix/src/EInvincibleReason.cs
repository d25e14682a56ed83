/// <summary>
/// Invincibility reasons, numbered 0 to 3 in declaration order.
/// </summary>
public enum EInvincibleReason
{
    INVINCIBLE_REASON_GAME,
    INVINCIBLE_REASON_CUT_SENCE,
    INVINCIBLE_REASON_WAIT_REBORN,
    INVINCIBLE_REASON_PLAYER_PATH_MOVE,
}
