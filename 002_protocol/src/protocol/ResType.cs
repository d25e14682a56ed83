/*
 * Resource types whose values are taken from the matching RES_DEFINE members.
 */
namespace protocol
{
    public enum ResType
    {
        RES_TYPE_GOLD = (int)RES_DEFINE.RES_GOLD,
        RES_TYPE_CRYSTAL = (int)RES_DEFINE.RES_GEM,
    }
}
