/// <summary>
/// What earns a shop entry's gift: its worth, its count, or both.
/// </summary>
public enum EShopMarkGiveCondition
{
    TYPE_WORTH = 1,
    TYPE_COUNT,
    TYPE_WORTH_COUNT,
}
