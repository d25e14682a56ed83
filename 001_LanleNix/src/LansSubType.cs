/// <summary>
/// Mercenary substitute scheme operations.
/// </summary>
public enum LansSubType
{
    LANS_SUB_OPERA_EXIT = 1,
}
