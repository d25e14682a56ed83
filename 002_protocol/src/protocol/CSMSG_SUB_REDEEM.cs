/*
 * Numbers redeem-code result codes, from 301 to 303.
 */
namespace protocol
{
    public enum CSMSG_SUB_REDEEM
    {
        REEEM_CODE_INVALID = 301,
        REEEM_CODE_FETCHED = 302,
        REEEM_CODE_FETCH_OUT = 303,
    }
}
