/// <summary>
/// Told how a sent message's wait for its answer ended: answered, cancelled or timed out.
/// </summary>
public delegate void HandleTimeOut(FTimeOutType timeOutType, ushort msgID);
