/// <summary>
/// The kinds of pop-up FPopMsgMgr shows. NONE (0) is also the pop-up type of an error code that
/// shows nothing (FTableMgr.GetPopMsgType).
/// </summary>
public enum POPMSG_TYPE
{
    NONE = 0,
    OK,
    OK_NO,
    OK_NO_CLOSE,
    TIPS,
    WAIT,
    POWER_GIVE,
    POWER_REJECT,
    TOP_TIPS,
}
