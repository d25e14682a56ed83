/// <summary>
/// The operations of the league (LM) request (protocol LmOpType_*).
/// </summary>
public enum LmPlayType
{
    /// <summary>
    /// Each value is a protocol LmOpType constant, so casts to and from it need no mapping.
    /// </summary>
    LM_REQ_LMCONFIG = protocol.protocolMacros.LmOpType_Cfg,
    LM_REQ_LMDETAIL = protocol.protocolMacros.LmOpType_Detail,
    LM_REQ_APPLY = protocol.protocolMacros.LmOpType_Apply,
    LM_REQ_MATCH = protocol.protocolMacros.LmOpType_Match,
    /// <summary>
    /// Spelled CANCLE here; its value is the protocol's CancelMatch operation.
    /// </summary>
    LM_REQ_CANCLE_MATCH = protocol.protocolMacros.LmOpType_CancelMatch,
    LM_REQ_AREA_RANK = protocol.protocolMacros.LmOpType_AreaRankTop,
    LM_REQ_SL_RANK = protocol.protocolMacros.LmOpType_SelfRankTop,
    LM_REQ_SETTL_RES = protocol.protocolMacros.LmOpType_Settlement,
    LM_REQ_AWARD_CFG = protocol.protocolMacros.LmOpType_AwardCfg,
    LM_REQ_TEST = protocol.protocolMacros.LmOpType_TestInfo,
    LM_REQ_BROADCAST = protocol.protocolMacros.LmOpType_Broadcast,
    /// <summary>
    /// Named for showing grades, yet its value is the protocol's set-shield-grade operation.
    /// </summary>
    LM_REQ_GRADE_SHOW = protocol.protocolMacros.LmOpType_SetShieldGrade,
    /// <summary>
    /// Named as a config request, but the value is the protocol's history operation.
    /// </summary>
    LM_REQ_HISTORY_CFG = protocol.protocolMacros.LmOpType_History,
}
