/// <summary>
/// Kinds of server broadcast.
/// </summary>
public enum BroadcastType
{
    LOGIN_NOTICE = 1,
}
