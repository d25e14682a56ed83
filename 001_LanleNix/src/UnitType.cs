/// <summary>
/// Identifies a level unit in the unit spawn and death events, so bosses can react to their own
/// summons dying or appearing.
/// </summary>
public enum UnitType
{
    None = 0,
    Ball = 1,
    Jug = 2,
    ExplosionDog = 3,
    Aircraft = 4,
    EatenZombie = 5,
}
