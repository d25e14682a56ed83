/// <summary>
/// The server regions of the server list. XinMo is where the free-move areas begin, after the
/// three standing ones (FPVPRoomManager.InitServerData).
/// </summary>
public enum ServerLocalType
{
    ServerLocalType_XinMo = 3,
}
