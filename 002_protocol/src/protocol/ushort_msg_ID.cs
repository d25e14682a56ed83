/*
 * Exposes two MsgID values as ushort constants, cast at compile time.
 */
namespace protocol
{
    public class ushort_msg_ID
    {
        public const ushort ID_M2C_MATCH_REQ = (ushort)MsgID.MSGID_MATCH_REQ;
        public const ushort ID_C2M_MATCH_NOTIFY = (ushort)MsgID.MSGID_MATCH_NOTIFY;
    }
}
