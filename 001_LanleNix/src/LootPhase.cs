/// <summary>
/// The two rounds of the level win loot display.
/// </summary>
public enum LootPhase
{
    FIRST = 0,
    SECOND = 1,
}
