/// <summary>
/// Recharge-manager names for the payment and VIP lobby messages (protocol.MsgID).
/// </summary>
public enum YSMsgType
{
    YS_MSG_PAY_RELATED_REQ = (int)protocol.MsgID.MSGID_PAY_RELATED_REQ,
    YS_MSG_PAY_RELATED_RSP = (int)protocol.MsgID.MSGID_PAY_RELATED_RES,
    YS_MSG_RSP_NTF = (int)protocol.MsgID.MSGID_RES_NOTIFY,
    YS_MSG_VIP_INFO_CHANGE_RES = (int)protocol.MsgID.MSGID_VIP_INFO_CHANGE,
    YS_MSG_UPDATE_PLATFORM_VIP_REQ = (int)protocol.MsgID.MSGID_UPDATE_QQPLAT_VIP,
    YS_MSG_USR_VIP_GIFT_FLAG_REQ = (int)protocol.MsgID.MSGID_USER_VIP_LEVEL_GIFTFLAG_REQ,
    YS_MSG_USR_VIP_GIFT_FLAG_RSP = (int)protocol.MsgID.MSGID_USER_VIP_LEVEL_GIFTFLAG_RSP,
    YS_MSG_USR_VIP_GIFT_GET_REQ = (int)protocol.MsgID.MSGID_USER_VIP_LEVEL_GET_GIFT_REQ,
    YS_MSG_USR_VIP_GIFT_GET_RSP = (int)protocol.MsgID.MSGID_USER_VIP_LEVEL_GET_GIFT_RSP,
}
