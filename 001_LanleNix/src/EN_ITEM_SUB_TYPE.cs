/// <summary>Prop sub types of the KOF preparation.</summary>
public enum EN_ITEM_SUB_TYPE
{
    EN_SUBTYPE_LONG_MA = 10,
    EN_SUBTYPE_BOOKCARD = 11,
    EN_SUBTYPE_YL = 12,
    EN_SUBTYPE_HJT = 13,
    EN_SUBTYPE_SKINLING = 14,
}
