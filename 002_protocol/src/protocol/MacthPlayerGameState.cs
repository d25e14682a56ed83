/*
 * Gives value 1 the disconnected name; the enum's default, 0, has no member.
 */
namespace protocol
{
    public enum MacthPlayerGameState
    {
        MATCH_PLAYER_NET_DISCONNECTED = 1,
    }
}
