/*
 * Title operation types; equip, with value 1, is the only one.
 */
namespace protocol
{
    public enum TitleOpType
    {
        _TITLE_OP_TYPE_EQUIP = 1,
    }
}
