/// <summary>Priorities.</summary>
public enum FPriorityType
{
    /// <summary>
    /// The only priority, and as 0 also the default of any unset FPriorityType.
    /// </summary>
    PriorityType_NORMAL = 0,
}
