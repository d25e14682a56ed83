/// <summary>
/// Item kinds of the item table as the challenge loading screen reads them.
/// </summary>
public enum EItemType
{
    EIT_PROP = 1,
    EIT_CARD,
    EIT_MATRIX,
}
