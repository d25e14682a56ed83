/*
 * Mirrors one GLOBALFUNC_SWITCH_MODDEF value, keeping the two numbers in step.
 */
namespace tdrStruct
{
    public enum SWITCHTYPE
    {
        SWT_NEW_ARMOR = (int)tdrStruct.GLOBALFUNC_SWITCH_MODDEF.GLOBALFUNC_SWITCH_ARMER,
    }
}
