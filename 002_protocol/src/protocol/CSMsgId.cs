/*
 * Names the request and response MsgID values for equip schemes.
 */
namespace protocol
{
    public enum CSMsgId
    {
        CS_MSGID_CSEQUIPSCHEMEGAME_REQ = (int)MsgID.MSGID_EQUIP_SCHEME_REQ,
        CS_MSGID_CSEQUIPSCHEMEGAME_RSP = (int)MsgID.MSGID_EQUIP_SCHEME_RSP,
    }
}
