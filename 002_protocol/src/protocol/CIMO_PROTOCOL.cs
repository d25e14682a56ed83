/*
 * Gives the pay-related request its message id from protocol.MsgID.
 */
namespace protocol
{
    public enum CIMO_PROTOCOL
    {
        CSID_PAY_RELATED_REQ = (int)MsgID.MSGID_PAY_RELATED_REQ,
    }
}
