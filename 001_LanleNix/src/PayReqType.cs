/// <summary>
/// Kinds of payment request.
/// </summary>
public enum PayReqType
{
    E_PRT_QUERY_BALANCE = 1,
    E_PRT_AD_PLAYER = 2,
}
