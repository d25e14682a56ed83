/*
 * Gives three CS_CHLG names the integer values of ChlgOp members.
 */
namespace protocol
{
    public enum CSChlgEnum
    {
        CS_CHLG_REBORN = (int)ChlgOp.ChlgOp_Reborn,
        CS_CHLG_REPORT = (int)ChlgOp.ChlgOp_Report,
        CS_CHLG_END = (int)ChlgOp.ChlgOp_End,
    }
}
