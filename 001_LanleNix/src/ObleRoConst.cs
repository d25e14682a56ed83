/// <summary>Item ids of the currencies.</summary>
public enum ObleRoConst
{
    DIAMON = 1,
    COIN = 2,
}
