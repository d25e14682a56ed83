/// <summary>
/// Match request operations (CSMatchReq.chOperation, the CSMatchDataReq selector) sent from the
/// pause panel.
/// </summary>
public enum EMatchOpType
{
    EMT_VOIP_IN_GAME_ACTIVE_REQ = 124,
}
