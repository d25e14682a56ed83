/// <summary>
/// Friend request operations as the ranking list names them (protocol.FriendOpType).
/// </summary>
public enum FRIEND_OPERATION_TYPE
{
    FRIEND_OP_SEND_POWER = protocol.FriendOpType.FriendOpType_GiveFriendVigor,
    FRIEND_OP_REQ_POWER = protocol.FriendOpType.FriendOpType_SetRefuseVigorStatus,
    FRIEND_OP_QUE_IND_INFO = protocol.FriendOpType.FriendOpType_FriendDetail,
}
