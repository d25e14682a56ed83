/*
 * Raid request kinds, numbered 1 through 4.
 */
namespace protocol
{
    public enum RaidsClientReq
    {
        ONCE_ASK = 1,
        QUICK_ASK = 2,
        MULT_ONCE_ASK = 3,
        MULT_QUICK_ASK = 4,
    }
}
