/*
 * Three shop amount categories, numbered 1 to 3; no member has value 0.
 */
namespace protocol
{
    public enum ShopAmountCategory
    {
        SAC_ALLACCOUNT = 1,
        SAC_FIXEDAWARD = 2,
        SAC_RANDOMAWARD = 3,
    }
}
