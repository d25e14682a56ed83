/// <summary>
/// The kinds of login gift.
/// </summary>
public enum CLIENT_ITEM_OBJECT_TYPE
{
    OBJECT_TYPE_WEAPON = 1,
    OBJECT_TYPE_ITEM_WEAPON_PIECE,
    OBJECT_TYPE_ITEM_PIECE,
}
