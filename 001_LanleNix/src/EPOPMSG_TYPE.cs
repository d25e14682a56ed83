/// <summary>
/// Pop message ids of the mop-up panel.
/// </summary>
public enum EPOPMSG_TYPE
{
    MsgBoxTipIsRecharge = 800501,
    MsgBoxSweepTick,
    MsgBoxTipStorageFull,
}
