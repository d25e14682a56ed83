/*
 * Gives a promotion outcome; 0 is PromotReult_Null and the default value, then 1 success and 2
 * failure.
 */
namespace protocol
{
    public enum PromotReult
    {
        PromotReult_Null = 0,
        PromotReult_Succ = 1,
        PromotReult_Fail = 2,
    }
}
