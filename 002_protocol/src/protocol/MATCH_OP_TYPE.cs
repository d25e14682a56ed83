/*
 * Exposes MatchOpType's leave-match value as an sbyte constant; a value outside -128 to 127 would
 * fail to compile.
 */
namespace protocol
{
    public class MATCH_OP_TYPE
    {
        public const sbyte MATCH_OP_LEAVE_MATCH = (sbyte)MatchOpType.MATCH_OP_LEAVE_MATCH;
    }
}
