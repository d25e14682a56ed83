/// <summary>QQ share tags, in the order QQMsgTagHelper names them.</summary>
public enum QQMsgTag
{
    Invite = 0,
    FriendExceed = 1,
    SendHeart = 2,
    ShareFriendPVP = 3,
}
