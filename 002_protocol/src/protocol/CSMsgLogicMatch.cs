/*
 * Gives the match request its MsgID value under a local name.
 */
namespace protocol
{
    public enum CSMsgLogicMatch
    {
        msgIDCSMatchReq = (int)MsgID.MSGID_MATCH_REQ,
    }
}
