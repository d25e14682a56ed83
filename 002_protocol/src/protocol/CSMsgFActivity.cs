/*
 * Maps two festival challenge message names onto their MsgID values.
 */
namespace protocol
{
    public enum CSMsgFActivity
    {
        msgIDFestivalStartChlgReq = (int)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_REQ,
        msgIDFestivalStartChlgRsp = (int)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_RSP,
    }
}
