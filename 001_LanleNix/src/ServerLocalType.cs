/// <summary>
/// The server regions of the server list.
/// </summary>
public enum ServerLocalType
{
    ServerLocalType_XinMo = 0,
}
