/// <summary>The state of a connection to a server.</summary>
public enum NetState
{
    Disconnected = 0,
    Connecting,
    Connected,
    Disconnect = Disconnected,
    DisConnected = Disconnected,
}
