/// <summary>
/// What a friend detail request asks for.
/// </summary>
public enum FRIEND_QUERY_INFO_TYPE
{
    QUERY_FRIEND_COMMON_PLAYINFO = 0,
}
