/// <summary>
/// How a new guild admits members; the create dialog cycles through these by number.
/// </summary>
public enum GuildReviewType
{
    GUILD_TYPE_NODEED = 0,
    GUILD_TYPE_NEED_REVIEW = 1,
    GUILD_TYPE_FORBIDDEN = 2,
}
