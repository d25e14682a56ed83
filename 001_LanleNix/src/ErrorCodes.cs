/// <summary>
/// Answer codes of the league requests; 0 is success.
/// </summary>
public enum ErrorCodes
{
    /// <summary>
    /// The members set from protocol.protocolMacros carry the numbers the protocol defines; the
    /// negative numbers are fixed here and are compared with league answer codes as they arrive.
    /// </summary>
    ERROR_SUCCESS = 0,
    ERR_LM_DETAIL_NOT_SIGN = protocol.protocolMacros.LM_ERROR_NO_APPAY,
    ERR_LM_DETAIL_BEFORE_SIGN = protocol.protocolMacros.LM_ERROR_NO_APPLY_TIME,
    ERR_LM_APPLY_RANK_UN_FIT = protocol.protocolMacros.LM_ERROR_MILITARYRANK_LOW,
    ERR_LM_BATTLE_PUNISHMENT = -95101,
    ERR_BATTLE_PUNISHMENT = -95102,
    ERROR_OTHER_PLAYER_CANCELING = protocol.protocolMacros.LM_ERROR_MATCHING,
    ERR_COMPETITION_SLOT_WEAPON_EXPIRED = -95104,
    ERR_COMPETITION_SLOT_IS_EXPIRED = -95105,
}
