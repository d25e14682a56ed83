using protocol;

/// <summary>
/// Where a buff came from: the kind of source, its ID (weapon parallel, skill ...) and the pawn
/// that cast it. Sent with the buff when it is reported to the server.
/// </summary>
public class FBuffSrcInfo
{
    public BuffSrcType buffSrcType;
    public int buffSrcId;
    public ushort casterId;

    public FBuffSrcInfo(BuffSrcType srcType, int srcId = 0, int caster = 0)
    {
        buffSrcType = srcType;
        buffSrcId = srcId;
        casterId = (ushort)caster;
    }
}
