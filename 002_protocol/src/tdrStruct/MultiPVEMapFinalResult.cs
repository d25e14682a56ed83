/*
 * A single map result code; success is numbered 1.
 */
namespace tdrStruct
{
    public enum MultiPVEMapFinalResult
    {
        MULTI_PVE_MAP_SUCCESS = 1,
    }
}
