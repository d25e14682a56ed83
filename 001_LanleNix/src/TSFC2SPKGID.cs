/// <summary>Message numbers of the task messages.</summary>
public enum TSFC2SPKGID
{
    WCMDID_TSF4G_TASKREQ = protocol.MsgID.MSGID_TASK_REQ,
    WCMDID_TSF4G_TASKRES = protocol.MsgID.MSGID_TASK_RES,
}
