/// <summary>
/// The tabs of the friend panel; QQ friends first.
/// </summary>
public enum FriendTabType
{
    QQ_FRIEND = 0,
    GAME_FRIEND,
    NEAR_FRIEND,
    PERSONEL_STATE,
    INVITE_PLAYER,
}
