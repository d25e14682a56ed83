/// <summary>
/// Whether the player takes (0) or refuses (1) stamina gifts, sent with FRIEND_OP_REQ_POWER.
/// </summary>
public enum FRIEND_REQ_GPOWER_FLAG
{
    REQ_POWER_PLYAERID = 0,
    REQ_POWER_PLYAERID_REJECT = 1,
}
