/// <summary>Function lock ids of friend and welfare functions.</summary>
public static class FUNCTION_TYPE
{
    public const int FRIEND_BLACK = 40;
    public const int FUNCTION_TYPE_WMCARD = 41;
    public const int FUNCTION_TYPE_OLD_PLAYERS_BACK = 42;
    public const int FUNCTION_TYPE_OLD_PLAYERS_INVITE = 43;
    public const int FUNCTION_TYPE_OLD_PLAYERS_BACK_LIMIT = 44;
}
