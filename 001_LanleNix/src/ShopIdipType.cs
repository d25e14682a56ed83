/// <summary>How a weapon good is limited.</summary>
public enum ShopIdipType
{
    limitAll = 1,
    limitCity = 2,
    personalLimitCity = 3,
}
