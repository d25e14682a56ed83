/// <summary>What a QQ share does when it is opened.</summary>
public enum QQShareMsgOper
{
    WakeupGame = 1,
}
