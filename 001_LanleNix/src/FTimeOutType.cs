/// <summary>
/// How a sent message's wait for its answer ended: answered in time, timed out, cancelled when
/// another answer settled it, failed on the network, or ended by the client itself.
/// </summary>
public enum FTimeOutType
{
    NotTimeOut = 0,
    NoTimeOut = NotTimeOut,
    TimeOut,
    AutoCancel,
    NetError,
    FrontEnd,
}
