/// <summary>
/// Pop message IDs of the client logic, also the error numbers (iEno) the level and challenge
/// answers carry.
/// </summary>
public static class ClientMsgLogic
{
    /// <summary>
    /// The ids run one by one from 1001 to 1015. Answers carry these same numbers as iEno, so a new
    /// entry should take 1016 onward to stay distinct from every existing one.
    /// </summary>
    public const int POP_MSG_PVE_ENERGY_NOT_ENOUGH = 1001;
    public const int POP_MSG_WEAPON = 1002;
    public const int POP_MSG_WEAPON_EXPIRED = 1003;
    public const int POP_MSG_PROP_EXPIRED = 1004;
    public const int POP_MSG_HERO_SOUL_WEAPON_EXPIRED = 1005;
    public const int POP_MSG_SCENE_HAS_CLOSED = 1006;
    public const int POP_MSG_CHALLENGE_CILENT_DISCONNECT = 1007;
    public const int POP_MSG_CHALLENGE_START_GAME_PARA_EMPTY = 1008;
    public const int POP_MSG_CHALLENGE_GET_FRI_SERVER_ERROR = 1009;
    public const int POP_MSG_CHALLENGE_JUMP_IS_CARRIED_NOT_EXIST = 1010;
    public const int POP_MSG_CHALLENGE_JUMP_NUM_NOT_ENOUGH = 1011;
    public const int POP_MSG_CHALLENGER_JUMP_SERVER_EXIST_FALSE = 1012;
    public const int POP_MSG_CHALLENGER_ACTIVITY_IS_SHUTDOWN = 1013;
    public const int POP_MSG_CITY_JUMP_ON_CHLG_IS_DISABLE = 1014;
    /// <summary>
    /// This is the highest id here. An iEno below 1001 or above 1015 matches none of these
    /// constants.
    /// </summary>
    public const int POP_MSG_CITY_JUMP_ON_FESTIVAL_IS_DISABLE = 1015;
}
