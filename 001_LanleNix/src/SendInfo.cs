using protocol;

/// <summary>
/// A message on its way to a server: its id and body, the sequence number it goes with, and how
/// its wait for an answer is handled. A value: each queue and wait keeps its own copy.
/// </summary>
public struct SendInfo
{
    public ushort msgID;
    public tsf4g_csharp_interface pkg;
    public uint seq;
    public HandleTimeOut timeOutCallBack;
    /// <summary>Sent again after a reconnect.</summary>
    public bool isResend;
    /// <summary>Its wait shows no waiting box.</summary>
    public bool isSilent;
    /// <summary>Sent without waiting for its answer.</summary>
    public bool forceNoWait;
}
