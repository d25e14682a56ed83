/// <summary>
/// Team-PVE names for the team lobby messages (protocol.MsgID): request, answer and notice.
/// </summary>
public enum STYPE
{
    STYPE_TEAM = protocol.MsgID.MSGID_TEAM_OP_REQ,
    STYPE_TEAM_RSP = protocol.MsgID.MSGID_TEAM_OP_RSP,
    STYPE_TEAM_NTF = protocol.MsgID.MSGID_TEAM_OP_NOTIFY,
}
