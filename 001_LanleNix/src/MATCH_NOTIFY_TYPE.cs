/// <summary>Match notification message numbers.</summary>
public enum MATCH_NOTIFY_TYPE
{
    MATCH_NOTIFY_SPAWN = protocol.MsgID.MSGID_MATCH_NOTIFY,
}
