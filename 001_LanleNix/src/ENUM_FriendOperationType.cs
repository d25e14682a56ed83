/// <summary>
/// Friend request operations as the settings panel names them (protocol.FriendOpType).
/// </summary>
public enum ENUM_FriendOperationType
{
    ReceiveSpur = protocol.FriendOpType.FriendOpType_SetRefuseVigorStatus,
}
