/// <summary>
/// Friend request operations as the friend list names them (protocol.FriendOpType).
/// </summary>
public enum FriendOperation
{
    EView = (int)protocol.FriendOpType.FriendOpType_FriendDetail,
}
