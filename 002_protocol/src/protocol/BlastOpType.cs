/*
 * Blast operation codes 1 to 4: BMB start, BMB clear, activate, deactivate.
 */
namespace protocol
{
    public enum BlastOpType
    {
        BLAST_OP_TYPE_BMB_START = 1,
        BLAST_OP_TYPE_BMB_CLEAR = 2,
        BLAST_OP_ACTIVATE = 3,
        BLAST_OP_DEACTIVATE = 4,
    }
}
