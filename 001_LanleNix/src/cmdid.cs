/// <summary>Team-mate panel name for the match request message (protocol.MsgID).</summary>
public enum cmdid
{
    CS_CMD_MATCH = (int)protocol.MsgID.MSGID_MATCH_REQ,
}
