/// <summary>
/// Declares two uint identifiers, 5400 and 5401, for connection success or failure.
/// </summary>
public class NetEventDefs
{
    public const uint Connect_Success = 5400u;
    public const uint Connect_Failed = 5401u;
}
