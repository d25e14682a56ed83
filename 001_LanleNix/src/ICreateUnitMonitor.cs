/// <summary>
/// Whatever asks the unit or aircraft managers for units: it counts the units made for it and
/// hears when each one dies.
/// </summary>
public interface ICreateUnitMonitor
{
    int CreatedUnitNum { get; set; }
    void OnUnitDied(FPawn createdPawn);
}
