/// <summary>Message numbers of the nearby-players (LBS) messages.</summary>
public enum cs_cmdkey
{
    CS_CMDKEY_LBSREQ = 687,
    CS_CMDKEY_LBSRSP = 688,
    CS_CMDKEY_LBSDAILYTIMEREQ = 693,
    CS_CMDKEY_LBSDAILYTIMERSP = 694,
    CS_CMDKEY_LBSSHAKENOTIFY = 697,
}
