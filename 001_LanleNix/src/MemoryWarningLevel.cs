/// <summary>
/// Memory warning levels as the platform sends them (the number in the level string that
/// MemoryWarningHandler.OnReceiveMemoryWarning parses).
/// </summary>
public enum MemoryWarningLevel
{
    MemoryWarningLevelAny = -1,
    MemoryWarningLevelNormal = 0,
    MemoryWarningLevelWarning = 1,
    MemoryWarningLevelUrgent = 2,
    MemoryWarningLevelCritical = 3,
}
