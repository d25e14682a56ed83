/// <summary>
/// Whom FMatchMsgDispatcher.FindEnemey collects.
/// </summary>
public enum FindEnemeyType
{
    ALL = 0,
    NPC = 1,
}
