/// <summary>Item kinds of the item table (its iType).</summary>
public static class TableDefine
{
    public const int ITEM_TYPE_WEAPON = 1;
    public const int ITEM_TYPE_ACTOR_EQUIPEMENT = 2;
    public const int ITEM_TYPE_ITEM = 3;
}
