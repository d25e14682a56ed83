/// <summary>
/// Pop message ids of the PVP mode panel.
/// </summary>
public enum ErrorID
{
    FriendMode_Loading = 800701,
}
