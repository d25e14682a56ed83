/// <summary>
/// Whether the player takes (Success) or refuses (Reject) stamina gifts.
/// </summary>
public enum ENUM_ReceiveError
{
    Success = 0,
    Reject = 1,
}
