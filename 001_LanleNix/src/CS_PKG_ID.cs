/// <summary>Message numbers of the seven-day and returning-player task messages.</summary>
public enum CS_PKG_ID
{
    CS_PKG_ID_SEVENTASKREQ = protocol.MsgID.MSGID_SEVEN_TASK_REQ,
    CS_PKG_ID_SEVENTASKRES = protocol.MsgID.MSGID_SEVEN_TASK_RES,
    CS_PKG_ID_OLDERTASKREQ = protocol.MsgID.MSGID_OLDER_TASK_REQ,
    CS_PKG_ID_OLDERTASKRES = protocol.MsgID.MSGID_OLDER_TASK_RES,
}
