/*
 * Gives a PVP result as 0 for a loss and 1 for a win, so a zeroed value reads as a loss.
 */
namespace protocol
{
    public enum PvPResult
    {
        PVP_RESULT_PVP_LOSE = 0,
        PVP_RESULT_PVP_WIN = 1,
    }
}
