/// <summary>
/// Friend request operations as the friend list names them (protocol.FriendOpType).
/// </summary>
public enum FriendOperation
{
    EView = protocol.FriendOpType.FriendOpType_FriendDetail,
}
