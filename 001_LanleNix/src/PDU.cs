/// <summary>Message numbers of the KOF mercenary messages.</summary>
public static class PDU
{
    public const ushort PVP_LANS_OPT_KOF_CHG_REQ = (ushort)protocol.MsgID.MSGID_CHANGE_PVPLANS_OPT_REQ;
}
