/*
 * One member, value 1; the enum default 0 is unnamed.
 */
namespace protocol
{
    public enum MatchReConnectStateType
    {
        MATCH_RE_CONNECT_STATE_ERROR = 1,
    }
}
