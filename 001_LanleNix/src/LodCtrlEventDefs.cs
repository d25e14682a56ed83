/// <summary>
/// Declares a single uint event identifier, 4900, for LOD level changes.
/// </summary>
public class LodCtrlEventDefs
{
    public const uint LOD_LEVEL_CHANGED = 4900u;
}
