/// <summary>
/// How a spawn wave releases its units: a whole squad at once, or one by one while the scene has
/// room.
/// </summary>
public enum SpawnQueueMode
{
    SQM_Squad = 0,
    SQM_OneByOne = 1,
}
