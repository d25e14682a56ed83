/// <summary>
/// Challenge-state names for the challenge lobby messages (protocol.MsgID).
/// </summary>
public enum ProtocolID
{
    CS_MSG_CHLG_REQ = (int)protocol.MsgID.MSGID_CHLG_REQ,
    CS_MSG_CHLG = (int)protocol.MsgID.MSGID_CHLG_RES,
}
