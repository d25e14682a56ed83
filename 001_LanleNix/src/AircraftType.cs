/// <summary>
/// Which side a called aircraft fights for: the player's (ROLE) or the enemy's.
/// </summary>
public enum AircraftType
{
    ROLE = 0,
    ENEMY = 1,
}
