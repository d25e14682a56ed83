/// <summary>Message numbers of the nearby-players (LBS) messages.</summary>
public enum cs_cmdkey
{
    /// <summary>
    /// Each member takes its protocol.MsgID value, so casting a received message id to this enum
    /// gives the matching name.
    /// </summary>
    CS_CMDKEY_LBSREQ = protocol.MsgID.MSGID_LBS_REQ,
    CS_CMDKEY_LBSRSP = protocol.MsgID.MSGID_LBS_RES,
    CS_CMDKEY_LBSDAILYTIMEREQ = protocol.MsgID.MSGID_SHAKE_DAILYTIMES_REQ,
    CS_CMDKEY_LBSDAILYTIMERSP = protocol.MsgID.MSGID_SHAKE_DAILYTIMES_RSP,
    CS_CMDKEY_LBSSHAKENOTIFY = protocol.MsgID.MSGID_LBS_SKIPSVC_NOTIFY,
}
