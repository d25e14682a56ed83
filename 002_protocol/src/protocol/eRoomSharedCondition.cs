/*
 * Defines a single room shared-condition code, numbered 1.
 */
namespace protocol
{
    public enum eRoomSharedCondition
    {
        eRSC_Func_LockPVP = 1,
    }
}
