/// <summary>
/// The money a new guild is paid with.
/// </summary>
public enum GuildCreateCoinType
{
    Gold = 0,
    Diamond = 1,
}
