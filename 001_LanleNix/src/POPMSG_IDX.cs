/// <summary>
/// Pop message ids of the challenge manager.
/// </summary>
public enum POPMSG_IDX
{
    UIMSG_OK = 800201,
    UIMSG_WEAPON,
    UIMSG_CHLG_WEAPON_EXPIRED,
    UIMSG_TIMEOUT_REQ,
    UIMGS_RETRY,
    UIMGS_RETRY_CONNECT,
}
