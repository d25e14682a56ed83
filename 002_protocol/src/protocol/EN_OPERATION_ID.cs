/*
 * Gives one MatchOpType value a second name under this enum.
 */
namespace protocol
{
    public enum EN_OPERATION_ID
    {
        EN_OPERATION_ID_MULTI_PVE_SUB_DROP_SHOW = (int)MatchOpType.MATCH_DROP_LEVEL_DETAIL,
    }
}
