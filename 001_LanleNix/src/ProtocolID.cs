/// <summary>
/// Challenge-state names for the challenge lobby messages (protocol.MsgID).
/// </summary>
public enum ProtocolID
{
    CS_MSG_CHLG_REQ = protocol.MsgID.MSGID_CHLG_REQ,
    CS_MSG_CHLG = protocol.MsgID.MSGID_CHLG_RES,
}
