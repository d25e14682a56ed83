/*
 * Two item type codes, numbered 1 and 2.
 */
namespace tdrStruct
{
    public enum ItemType
    {
        EIT_WEAPON = 1,
        EIT_WWARRIOR = 2,
    }
}
