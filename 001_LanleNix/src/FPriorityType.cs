/// <summary>Priorities.</summary>
public enum FPriorityType
{
    PriorityType_NORMAL = 0,
    PriorityType_HIGH = 1,
}
