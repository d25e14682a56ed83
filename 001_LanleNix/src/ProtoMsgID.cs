/// <summary>
/// Level-manager names for the new challenge and level lock lobby messages (protocol.MsgID).
/// </summary>
public enum ProtoMsgID
{
    INFO_REQ_SVR_FRONTED = protocol.MsgID.MSGID_NEW_CHLG_REQ,
    TEAM_PVE_MAP_LOCK_REQ = protocol.MsgID.MSGID_QUERY_LEVELID_FORBIDDEN_REQ,
    TEAM_PVE_MAP_LOCK_RSP = protocol.MsgID.MSGID_QUERY_LEVELID_FORBIDDEN_RSP,
}
