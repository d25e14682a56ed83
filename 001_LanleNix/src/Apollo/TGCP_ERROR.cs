// Stands in for Apollo's TGCP_ERROR: the codes TGCPAPI returns; 0 is success, errors are negative (callers name -51..0).
public enum TGCP_ERROR
{
    TGCP_SUCCESS = 0,
    TGCP_ERR_INVALID_ARGUMENT = -1,
    TGCP_ERR_NOT_INITED = -2,
    TGCP_ERR_NOT_CONNECTED = -3,
    TGCP_ERR_CONNECT_FAILED = -4,
    TGCP_ERR_NETWORK_EXCEPTION = -5,
    TGCP_ERR_PEER_CLOSED_CONNECTION = -6,
    TGCP_ERR_SHORT_BUF_FOR_READ = -7,
    /// <summary>
    /// The send buffer cannot take the packet now; it is not queued.
    /// </summary>
    TGCP_ERR_SEND_FAILTURE = -24,
    /// <summary>
    /// The packet is queued but not all written yet (-25 is the code GCPConnection and
    /// FMatchGCPConnection flush on); Flush and Update write the rest.
    /// </summary>
    TGCP_ERR_SEND_UNCOMPLETED = -25,
}
