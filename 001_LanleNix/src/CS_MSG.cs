/// <summary>Message numbers by their old names. The login-process and rate-limit lists also name messages this client never sends; those are numbered past the protocol's range, so they match none of its messages.</summary>
public enum CS_MSG
{
    LOGIN_REQ = protocol.MsgID.MSGID_LOGIN_REQ,
    CS_CODE_RES = protocol.MsgID.MSGID_CSCODE_RES,
    CS_MSG_COMPETITION_OP_REQ = protocol.MsgID.MSGID_LM_REQ,
    CS_MSG_COMPETITION_OP_RSP = protocol.MsgID.MSGID_LM_RSP,
    SFX_REQ = 901,
    TALK_REQ = 902,
    PAY_OPENBALANCE_REQ = 903,
    REWARD_REQ = 904,
    LOGX5_STEP_REQ = 905,
    FETCH_CLASSLIST_REQ = 906,
    ROLE_LIST_REQ = 907,
    FETCH_EQUIPMENT_REQ = 908,
    FETCH_CROUPIER_INFO_REQ = 909,
    TIMELIMIT_REQ = 910,
}
