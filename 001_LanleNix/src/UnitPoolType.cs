/// <summary>Inactive instances kept in a unit pool.</summary>
public static class UnitPoolType
{
    public const int kForPVPSummonUnit = 4;
}
