/*
 * One store type copies a StoreType value; the other is fixed at 9.
 */
namespace tdrStruct
{
    public enum eShopStoreType
    {
        STORE_TYPE_CHALLENGE = (int)protocol.StoreType.STORE_TYPE_CHLG,
        STORE_TYPE_COMMON_DAY_LIMIT = 9,
    }
}
