/// <summary>
/// Team-PVE names for the team lobby messages (protocol.MsgID): request, answer and notice.
/// </summary>
public enum STYPE
{
    STYPE_TEAM = (int)protocol.MsgID.MSGID_TEAM_OP_REQ,
    STYPE_TEAM_RSP = (int)protocol.MsgID.MSGID_TEAM_OP_RSP,
    STYPE_TEAM_NTF = (int)protocol.MsgID.MSGID_TEAM_OP_NOTIFY,
}
