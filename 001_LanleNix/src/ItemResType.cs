/// <summary>
/// The kinds of item a lottery award shows.
/// </summary>
public enum ItemResType
{
    Item_Gun = 1,
    Item_AR_Gun,
    Item_Lansquenet,
    Item_Weapon_Skin_Chip,
}
