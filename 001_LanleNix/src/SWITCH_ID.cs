/// <summary>
/// The switch bits the nearby-friends settings send: 8 share position, 16 chat (see FLoginMgr's switch notice).
/// </summary>
public enum SWITCH_ID : uint
{
    SHARE_POSI_ID = 8,
    ALLOW_SHOW = 16,
}
