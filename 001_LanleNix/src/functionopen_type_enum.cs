/// <summary>
/// Function ids of the practice mode lock.
/// </summary>
public enum functionopen_type_enum
{
    FUNCTIONOPEN_PRACTICEPLAY = 616,
}
