/// <summary>Message numbers of the activity messages.</summary>
public enum SvrMsg
{
    /// <summary>
    /// Each member takes its number from protocol.MsgID, so casting through int between the two
    /// enums keeps the message id.
    /// </summary>
    SVRMSG_ACTIVITYREQ = protocol.MsgID.MSGID_ACTIVITY_REQ,
    SVRMSG_ACTIVITYRES = protocol.MsgID.MSGID_ACTIVITY_RES,
    SVRMSG_ACTIVITYUDREQ = protocol.MsgID.MSGID_UD_ACTIVITY_REQ,
    SVRMSG_ACTIVITYUDRES = protocol.MsgID.MSGID_UD_ACTIVITY_RES,
}
