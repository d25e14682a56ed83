/// <summary>Whether others may watch the player's games.</summary>
public enum COMMON_OB_FLAG
{
    COMMON_OB_FLAG_NO = 0,
    COMMON_OB_FLAG_YES = 1,
}
