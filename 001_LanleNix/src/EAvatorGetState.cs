/// <summary>
/// How an avatar was obtained (its chState); either means the player owns it.
/// </summary>
public enum EAvatorGetState
{
    EAES_BUY = 1,
    EAES_GIVE = 2,
}
