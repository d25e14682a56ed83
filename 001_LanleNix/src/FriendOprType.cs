/// <summary>Friend operations.</summary>
public enum FriendOprType
{
    FRIEND_OPR_VIEW_DETAIL_INFO = 6,
}
