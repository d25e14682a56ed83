/*
 * Three commodity status codes, numbered 1 to 3.
 */
namespace tdrStruct
{
    public enum CommodityStatus
    {
        CS_SELL = 1,
        CS_EQUIP = 2,
        CS_LIMIT = 3,
    }
}
