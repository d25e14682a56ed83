/// <summary>
/// Whom FMatchMsgDispatcher.FindEnemey collects.
/// </summary>
public enum FindEnemeyType
{
    NPC = 1,
}
