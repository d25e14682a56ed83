/// <summary>
/// Common PVP answer codes.
/// </summary>
public enum ECommErrCode
{
    PVP_ERRORCODE_PUNSLIH = -11401,
}
