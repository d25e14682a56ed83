/// <summary>Pop-up message ids of description captions.</summary>
public enum DescType
{
    DESC_SHOP_COMM = 700651,
}
