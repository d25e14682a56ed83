/// <summary>
/// Kinds of buff (ResBuffCfg.iType). A permanent buff never runs out.
/// </summary>
public enum BuffType
{
    TIMED_BUFF = 0,
    PERMANENT_BUFF = 1,
}
