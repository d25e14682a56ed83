/*
 * Negative error codes for the anniversary wish feature, from -126001 down to -126004.
 */
namespace protocol
{
    public enum AnniversaryErrCode : int
    {
        
        ANNIVERSARY_WISH_ONCE_A_DAY=-126004,
        
        ANNIVERSARY_WISH_UNSERVICE=-126003,
        
        ANNIVERSARY_WISH_CONFIG_ERROR=-126002,
        
        ANNIVERSARY_WISH_LOGIC_ERROR=-126001,
    }

}
