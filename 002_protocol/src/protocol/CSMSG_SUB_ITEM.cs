/*
 * Numbers result codes for item use, from 101 to 106.
 */
namespace protocol
{
    public enum CSMSG_SUB_ITEM
    {
        USE_ITEM_OBTAIN = 101,
        USE_ITEM_NOT_EXIST = 102,
        USE_ITEM_NOT_ENOUGH = 103,
        USE_ITEM_NOT_VALID = 104,
        USE_ITEM_SKILL_EFFECT = 105,
        USE_ITEM_ADDBUFF_ERR = 106,
    }
}
