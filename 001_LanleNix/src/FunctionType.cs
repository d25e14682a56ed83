/// <summary>
/// Function ids of the nearby invitation lock.
/// </summary>
public enum FunctionType
{
    FT_OpenNearPersonInvite = 612,
}
