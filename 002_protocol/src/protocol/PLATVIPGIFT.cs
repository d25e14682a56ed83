/*
 * The platform VIP gift kinds are distinct powers of two, so several can share one integer, e.g.
 * 1|4 = 5.
 */
namespace protocol
{
    public enum PLATVIPGIFT
    {
        QQ_NEWER_VIP_GIFT = 1,			/// 新手VIP礼包
        QQ_VIP_GIFT = 2,				/// VIP礼包
        QQ_SUPER_NEWER_VIP_GIFT = 4,	/// 厅皇新手VIP礼包
        QQ_SUPER_VIP_GIFT = 8,			/// 厅皇VIP礼包
    }

}
