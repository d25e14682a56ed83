/// <summary>
/// Match reconnect answer codes; a timed-out room no longer exists.
/// </summary>
public enum MATCH_ERROR_CODE
{
    MATCH_ERR_ROOM_TIMEOUT = -11402,
}
