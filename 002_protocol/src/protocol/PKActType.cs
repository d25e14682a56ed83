/*
 * Names the PK activity modes; the PK_ACT_ members are partly new values from 8 to 13 and partly
 * aliases, so PK_ACT_ALL and PKActType_Any are both 0.
 */
namespace protocol
{
    public enum PKActType
    {
        PKActType_Any = 0,			/// 任意模式
        PKActType_1V1 = 1,          /// 1v1
        PKActType_2V2 = 2,          /// 2v2
        PKActType_FreeMove = 3,     /// 空降霸主10人
        PKActType_4V4 = 4,          /// 4v4
        PKActType_FreeMove5V5 = 5,  /// 空降霸主5V5
        PKActType_LansKOF = 6,		/// 佣兵眼模式
        PKActType_HeadMode = 7,		/// 大头模式
        PK_ACT_1V1 = PKActType_1V1,
        PK_ACT_1V1_PVE = 8,
        PK_ACT_3V3 = 9,
        PK_ACT_ALL = PKActType_Any,
        PK_ACT_COMPETITION = 10,
        PK_ACT_KINGCOMPETITION = 11,
        PK_ACT_TOPCOMPETITION = 12,
        PK_ACT_ZONE = 13,
    }
}
