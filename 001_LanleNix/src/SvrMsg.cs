/// <summary>Message numbers of the activity messages.</summary>
public enum SvrMsg
{
    SVRMSG_ACTIVITYREQ = (int)protocol.MsgID.MSGID_ACTIVITY_REQ,
    SVRMSG_ACTIVITYRES = (int)protocol.MsgID.MSGID_ACTIVITY_RES,
    SVRMSG_ACTIVITYUDREQ = (int)protocol.MsgID.MSGID_UD_ACTIVITY_REQ,
    SVRMSG_ACTIVITYUDRES = (int)protocol.MsgID.MSGID_UD_ACTIVITY_RES,
}
