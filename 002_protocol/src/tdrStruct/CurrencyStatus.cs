/*
 * A single currency status code, CS_LESS, numbered 1.
 */
namespace tdrStruct
{
    public enum CurrencyStatus
    {
        CS_LESS = 1,
    }
}
