/// <summary>
/// Function ids of the nearby-friend lock.
/// </summary>
public enum LockFuncType
{
    Lf_NearbyFriend = 611,
}
