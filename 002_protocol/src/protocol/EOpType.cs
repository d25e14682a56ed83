/*
 * Names challenge operations by the ChlgOp value they carry. Each REQ and RES pair shares one
 * number, so the number alone cannot tell a request from a response.
 */
namespace protocol
{
    public enum EOpType
    {
        /// <summary>
        /// CHLG_START_RES is the only entry here with no REQ partner; the start pair is
        /// CHLG_START_REQ2 and CHLG_START_RES2.
        /// </summary>
        CHLG_START_RES = (int)ChlgOp.ChlgOp_Start,
        CHLG_ONCEONLIFE_REVIVE_REQ = (int)ChlgOp.ChlgOp_Reborn,
        CHLG_ONCEONLIFE_REVIVE_RES = (int)ChlgOp.ChlgOp_Reborn,
        CHLG_REPORT_REQ = (int)ChlgOp.ChlgOp_Report,
        CHLG_REPORT_RES = (int)ChlgOp.ChlgOp_Report,
        CHLG_SUCC_END_REQ = (int)ChlgOp.ChlgOp_End,
        CHLG_SUCC_END_RES = (int)ChlgOp.ChlgOp_End,
        CHLG_LEVEL_LIST_REQ = (int)ChlgOp.ChlgOp_GetLevelList,
        CHLG_LEVEL_LIST_RES = (int)ChlgOp.ChlgOp_GetLevelList,
        CHLG_START_REQ2 = (int)ChlgOp.ChlgOp_Start2,
        CHLG_START_RES2 = (int)ChlgOp.ChlgOp_Start2,
        CHLG_ENTER_EX_REQ = (int)ChlgOp.ChlgOp_GetEx,
        CHLG_ENTER_EX_RES = (int)ChlgOp.ChlgOp_GetEx,
        CHLG_IS_SKIPCHLG_OPEN_REQ = (int)ChlgOp.ChlgOp_GetDisableItemsFlag,
        CHLG_IS_SKIPCHLG_OPEN_RES = (int)ChlgOp.ChlgOp_GetDisableItemsFlag,
    }
}
