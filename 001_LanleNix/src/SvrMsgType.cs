/// <summary>Message numbers of the match and online-list messages.</summary>
public enum SvrMsgType
{
    SVR_MSG_TYPE_MATCH_REQ = 501,
    MSGTYPE_C_CS_MATCH_REP = 502,
    MSGTYPE_C_CS_GETFRIENDONLINE_REQ = 217,
    MSGTYPE_C_CS_GETFRIENDONLINE_REP = 218,
    MSGTYPE_C_CS_GET_GUILD_MEMBERONLINE_REQ = 221,
    MSGTYPE_C_CS_GET_GUILD_MEMBERONLINE_REP = 222,
}
