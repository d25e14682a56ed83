/*
 * Names the integer result 0 Succ as a compile-time constant.
 */
namespace protocol
{
    public class MSDKRet
    {
        public const int Succ = 0;
    }
}
