/*
 * Gives this reply name the same number as its MsgID counterpart.
 */
namespace protocol
{
    public enum sc_msg_def
    {
        ID_MSG_SC_IDIP_TIPS_CFG = (int)MsgID.MSGID_IDIP_SHOP_TIPS_CFG_RSP,
    }
}
