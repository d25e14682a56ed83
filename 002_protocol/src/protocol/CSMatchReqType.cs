/*
 * Gives one request-type name the same integer value as a MatchOpType member.
 */
namespace protocol
{
    public enum CSMatchReqType
    {
        CS_MATCH_OP_TYPE_MASK_VOICE_REQ = (int)MatchOpType.MATCH_VOIP_MASK_REQ,
    }
}
