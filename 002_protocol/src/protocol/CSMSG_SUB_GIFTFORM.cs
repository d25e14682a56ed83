/*
 * Numbers result codes for gift sending, in the range 201 to 206.
 */
namespace protocol
{
    public enum CSMSG_SUB_GIFTFORM
    {
        SEND_GIFT_FORM_UNLIMIT = 201,
        SEND_GIFT_NOT_EXIST = 202,
        SEND_GIFT_POOR = 203,
        SEND_GIFT_DIYNAME_ILLEGAL = 204,
        SEND_GIFT_HOT_DIY = 205,
        SEND_GIFT_USE_ONCE = 206,
    }
}
