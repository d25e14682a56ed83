/// <summary>
/// Global config ids of the mop-up panel.
/// </summary>
public enum SpecialGlobalCfgId
{
    GLOBAL_QUICK_MIPU = 2004,
    GLOBAL_SWEEP_ONETICKE_TIMES = 2005,
    GLOBAL_RAIDS_VIP = 2006,
}
