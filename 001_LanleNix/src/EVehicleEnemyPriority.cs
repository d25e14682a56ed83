/// <summary>
/// Whom a vehicle picks as its enemy: anyone at random, or a mercenary first when one is alive.
/// </summary>
public enum EVehicleEnemyPriority
{
    VEP_Random = 0,
    VEP_Lansquenet = 1,
}
