namespace tdrStruct
{
    public enum ItemType
    {
        EIT_WEAPON = 1,
        EIT_WWARRIOR = 2,
        ITEM_TYPE_GEM = 3,
    }
}
