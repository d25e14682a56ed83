/// <summary>
/// Drop kinds of the gold-up activity.
/// </summary>
public enum EDropItemType
{
    LevelDropItem = 1,
    ChalllengeDropItem = 2,
}
