/// <summary>
/// The recommended-friend lists, one per mode.
/// </summary>
public enum RecommendFriendListType
{
    PK = 0,
    FREEPK,
    CHLG,
    MULTPVE,
    HIRE,
}
