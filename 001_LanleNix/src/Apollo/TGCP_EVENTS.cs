// Stands in for Apollo's TGCP_EVENTS: the bit number of each event in TGCPEvent.events (1 << n), matching the flags of eTGCPEvent.
public enum TGCP_EVENTS
{
    TGCP_EVENT_STOPED_BY_SVR = 0,
    TGCP_EVENT_ENTER_QUEUE = 1,
    TGCP_EVENT_IS_RECVABLE = 2,
    TGCP_EVENT_IS_SEND_READY = 3,
    TGCP_EVENT_ACCESS_TOEKN_EXPIRED = 4,
    TGCP_EVENT_SVR_ISFULL = 5,
}
