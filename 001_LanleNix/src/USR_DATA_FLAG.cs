/// <summary>
/// Keys of the lists kept in the player's server data.
/// </summary>
public enum USR_DATA_FLAG
{
    USR_DATA_FLAG_WELFARE_ACT_LIST = 103,
}
