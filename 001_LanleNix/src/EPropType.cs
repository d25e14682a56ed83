/// <summary>Item kinds the GM commands add.</summary>
public enum EPropType
{
    EPT_CONSUM = 1,
    EPT_FRAGMENT = 2,
    EPT_EXTRACT = 3,
}
