/// <summary>Connection errors.</summary>
public enum GLOBALERR
{
    /// <summary>
    /// Both codes are negative, counting down from -1001.
    /// </summary>
    GATESVR_CONNECT_FAILED = -1001,
    KEYEXCHANGE_FAILED = -1002,
}
