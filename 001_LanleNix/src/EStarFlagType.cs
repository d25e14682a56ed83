/// <summary>
/// The star, moon and sun marks of a weapon's quality.
/// </summary>
public enum EStarFlagType
{
    ESTAR = 1,
    EMOON,
    ESUN,
}
