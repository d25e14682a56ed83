/*
 * Online status codes; only the offline state, value 0, is defined.
 */
namespace protocol
{
    public enum OnlineStatusType
    {
        OnlineStatusType_OFFLINE = 0,
    }
}
