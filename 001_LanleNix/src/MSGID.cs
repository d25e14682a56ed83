/// <summary>
/// Handbook name for its lobby notice (protocol.MsgID).
/// </summary>
public enum MSGID
{
    MSG_HANDBOOK = protocol.MsgID.MSGID_HANDBOOK_NOTIFY,
}
