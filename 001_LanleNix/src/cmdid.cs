/// <summary>Team-mate panel name for the match request message (protocol.MsgID).</summary>
public enum cmdid
{
    CS_CMD_MATCH = protocol.MsgID.MSGID_MATCH_REQ,
}
