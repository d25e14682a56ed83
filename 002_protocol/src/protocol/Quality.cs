/*
 * Quality grades; only EQUALITY_SSR, value 5, is defined.
 */
namespace protocol
{
    public enum Quality
    {
        EQUALITY_SSR = 5,
    }
}
