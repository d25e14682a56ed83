/*
 * General function identifiers; only the value 1 is defined here.
 */
namespace protocol
{
    public enum GeneralFunID
    {
        GENERAL_FUN_X_MONTHTASKSCORE_PER = 1,
    }
}
