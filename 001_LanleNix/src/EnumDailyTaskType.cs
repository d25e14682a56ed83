/// <summary>
/// Kinds of free move daily task.
/// </summary>
public enum EnumDailyTaskType
{
    Collect = 1,
    DamageCount = 2,
    TouchToKind = 3,
    CollectOrb = 4,
    KillByCountine = 5,
}
