/// <summary>
/// Kinds of buff (ResBuffCfg.iType). A permanent buff never runs out.
/// </summary>
public enum BuffType
{
    PERMANENT_BUFF = 1,
}
