/// <summary>Friend request names used by the guild member list.</summary>
public class FriendData
{
    /// <summary>Friend request operations (protocol.FriendOpType).</summary>
    public enum EOperationType
    {
        FRIEND_OPT_LOOKFOR_DETAILINFO = protocol.FriendOpType.FriendOpType_FriendDetail,
    }
}
