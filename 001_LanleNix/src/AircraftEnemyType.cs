/// <summary>
/// Which pawns an aircraft's AI takes as enemies: a player's aircraft attacks bots but not enemy
/// aircraft; a bot's aircraft attacks mercenaries and the player.
/// </summary>
public enum AircraftEnemyType
{
    BOT_EXCLUDE_AIRCRAFT = 0,
    MERCENARY_AND_PLAYER = 1,
}
