/// <summary>
/// Keys of the free move PVP settings kept on the server.
/// </summary>
public enum EFreeMovePVPUserSvrData
{
    FREE_MOVE_PVP_USER_SETTING = 34,
}
