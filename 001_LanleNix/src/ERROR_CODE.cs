/// <summary>
/// Answer codes of the level challenge and shop requests; success is 0.
/// </summary>
public enum ERROR_CODE
{
    ERROR_SUCCESSED = 0,
    BUY_ITEM_SUCCESS = 0,
    LEVEL_CHALLENGE_RES_NOT_FIT_ERR = -61301,
    LEVEL_CHALLENGE_NOT_IN_OPEN_TIME_ERR = -61302,
    LEVEL_CHALLENGE_MONTHCARD_RES_LESS_ERR = -61303,
    LEVEL_CHALLENGE_MONTHCARD_RES_NOT_ENOUGH_ERR = -61304,
}
