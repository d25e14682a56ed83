/// <summary>
/// Challenge-fight names for the challenge and PVP data lobby messages (protocol.MsgID).
/// </summary>
public enum CS_CMD_ID
{
    _CS_CMD_CHLGREQ = protocol.MsgID.MSGID_CHLG_REQ,
    CS_CMD_CHLG = protocol.MsgID.MSGID_CHLG_RES,
    CS_CMD_PVP_DATA_REQ = protocol.MsgID.MSGID_PVP_DATA_REQ,
    CS_CMD_PVP_DATA_RES = protocol.MsgID.MSGID_PVP_DATA_RSP,
}
