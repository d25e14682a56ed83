/// <summary>Unit ability flags (bits).</summary>
public static class FUnitFlag
{
    /// <summary>
    /// Distinct powers of two, so abilities combine into one int with OR and are tested with AND.
    /// </summary>
    public const int AssaultFlag = 1;
    public const int CureFlag = 2;
    public const int FiretmgFlag = 4;
    public const int ThrowGrenadeFlag = 8;
    public const int LaunchRocketFlag = 16;
    public const int ThrowGrenadePoisonFlag = 32;
}
