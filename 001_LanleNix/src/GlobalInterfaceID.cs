/// <summary>
/// Global config ids the mercenary pawn reads.
/// </summary>
public enum GlobalInterfaceID
{
    GLOBAL_LANSQUENET_MAXDECREASEHP = 2007,
}
