/// <summary>
/// Month-sign names for the sign-in lobby messages (protocol.MsgID).
/// </summary>
public enum enMsgID_CS_ProtocolID
{
    CS_PRO_ROLE_SIGING_REQ = protocol.MsgID.MSGID_ROLE_SIGING_REQ,
    CS_PRO_ROLE_SIGING_RES = protocol.MsgID.MSGID_ROLE_SIGING_RSP,
    CS_PRO_ROLE_ADD_MONTH_SIGING_AWARD_REQ = protocol.MsgID.MSGID_ROLE_ADDMONTHSIGING_REQ,
    CS_PRO_ROLE_ADD_MONTH_SIGING_AWARD_RES = protocol.MsgID.MSGID_ROLE_ADDMONTHSIGING_RSP,
    CS_PRO_MONTH_SIGN_CFG_RSP = protocol.MsgID.MSGID_USER_MONTH_SIGN_CFG_RSP,
}
