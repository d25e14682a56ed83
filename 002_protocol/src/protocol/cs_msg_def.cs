/*
 * Gives this message name the same number as its MsgID counterpart.
 */
namespace protocol
{
    public enum cs_msg_def
    {
        ID_MSG_CS_IDIP_TIPS_CFG_REQ = (int)MsgID.MSGID_IDIP_SHOP_TIPS_CFG_REQ,
    }
}
