/// <summary>
/// The answer to a room or team invitation: 0 accepts, anything else refuses.
/// </summary>
public enum ReqFriendCode
{
    EREQFRIEND_ACCEPT = 0,
    EREQFRIEND_REJECT_PVP = 1,
}
