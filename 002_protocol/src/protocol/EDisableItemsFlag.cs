/*
 * Powers of two, so each flag takes its own bit and flags can be OR-ed together.
 */
namespace protocol
{
    public enum EDisableItemsFlag
    {
        DIF_DISABLE_CHLG_TIMES = 1,
        DIF_DISABLE_CHLG_LOCK = 2,
        DIF_DISABLE_TODAY_DNA_LEVEL = 4,
    }
}
