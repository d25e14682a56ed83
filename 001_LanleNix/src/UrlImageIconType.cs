/// <summary>
/// Which list asked for player head images, handed back with the image event.
/// </summary>
public enum UrlImageIconType
{
    AreaRank = 0,
    GuildRank,
}
