/// <summary>
/// The money a shop entry costs.
/// </summary>
public enum SHOPGOLD_TYPE
{
    ESG_GOLD = 1,
}
