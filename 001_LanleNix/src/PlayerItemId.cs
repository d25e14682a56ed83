/// <summary>
/// Item ids team PVE counts.
/// </summary>
public enum PlayerItemId
{
    InfieldCoin = 3002,
}
