/*
 * Gives the bet-solo request and response ids from MsgID their NM_ names as int constants, in
 * request/response pairs. Being const, the values are copied into calling code when that code is
 * compiled.
 */
namespace protocol
{
    public class NetMessageDef
    {
        public const int NM_BETSOLOCFG_REQ = (int)MsgID.MSGID_BET_SOLO_CFG_REQ;
        public const int NM_BETSOLOCFG_RSP = (int)MsgID.MSGID_BET_SOLO_CFG_RSP;
        public const int NM_BETSOLODETAIL_REQ = (int)MsgID.MSGID_BET_SOLO_DETAIL_REQ;
        public const int NM_BETSOLODETAIL_RSP = (int)MsgID.MSGID_BET_SOLO_DETAIL_RSP;
        public const int NM_BETSOLOMATCH_REQ = (int)MsgID.MSGID_BET_SOLO_MATCH_REQ;
        public const int NM_BETSOLOMATCH_RSP = (int)MsgID.MSGID_BET_SOLO_MATCH_RSP;
        /// <summary>
        /// Spelled SETTLE here, although the MsgID members say SETTL.
        /// </summary>
        public const int NM_BETSOLOSETTLE_REQ = (int)MsgID.MSGID_BET_SOLO_SETTL_REQ;
        public const int NM_BETSOLOSETTLE_RSP = (int)MsgID.MSGID_BET_SOLO_SETTL_RSP;
        /// <summary>
        /// Only this pair carries a CS prefix in its name.
        /// </summary>
        public const int NM_CSBETSOLOCANCELMATCH_REQ = (int)MsgID.MSGID_BET_SOLO_CANCEL_MATCH_REQ;
        public const int NM_CSBETSOLOCANCELMATCH_RSP = (int)MsgID.MSGID_BET_SOLO_CANCEL_MATCH_RSP;
        public const int NM_BETSOLOTESTINFO_REQ = (int)MsgID.MSGID_BET_SOLO_TEST_INFO_REQ;
        public const int NM_BETSOLOTESTINFO_RSP = (int)MsgID.MSGID_BET_SOLO_TEST_INFO_RSP;
    }
}
