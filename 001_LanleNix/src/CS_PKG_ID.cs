/// <summary>Message numbers of the seven-day and returning-player task messages.</summary>
public enum CS_PKG_ID
{
    CS_PKG_ID_SEVENTASKREQ = (int)protocol.MsgID.MSGID_SEVEN_TASK_REQ,
    CS_PKG_ID_SEVENTASKRES = (int)protocol.MsgID.MSGID_SEVEN_TASK_RES,
    CS_PKG_ID_OLDERTASKREQ = (int)protocol.MsgID.MSGID_OLDER_TASK_REQ,
    CS_PKG_ID_OLDERTASKRES = (int)protocol.MsgID.MSGID_OLDER_TASK_RES,
}
