/// <summary>
/// Whether a friend request went to a recommended player.
/// </summary>
public enum RecommendFriendType
{
    noneSend = 0,
    alreadySend,
    notSend,
    notAddSend,
}
