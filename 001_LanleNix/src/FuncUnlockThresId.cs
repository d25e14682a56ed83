/// <summary>
/// Function ids of the solo bet lock.
/// </summary>
public enum FuncUnlockThresId
{
    SOLOBET = 619,
}
