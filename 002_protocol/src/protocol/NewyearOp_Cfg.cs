/*
 * Renames three NewyearOp values; the login entry uses the NewyearOp member that shares this
 * enum's name.
 */
namespace protocol
{
    public enum NewyearOp_Cfg
    {
        NEWYEAR_OP_LOGIN = (int)NewyearOp.NewyearOp_Cfg,
        NEWYEAR_OP_GET_GIFT = (int)NewyearOp.NewyearOp_GetGift,
        NEWYEAR_OP_GET_GIFTPACK = (int)NewyearOp.NewyearOp_GetGiftpack,
    }
}
