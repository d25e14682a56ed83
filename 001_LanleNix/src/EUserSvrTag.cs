/// <summary>
/// Keys of the user settings kept on the server that the camera reads.
/// </summary>
public enum EUserSvrTag
{
    ESTAuto_AIM = 31,
}
