/// <summary>
/// The bits of the player's QQ platform VIP level.
/// </summary>
public enum QQVIPType
{
    VIP = 1,
    CJVIP = 2,
}
