/// <summary>Consumable sub types.</summary>
public enum MISC_ITEM_SUBTYPE
{
    MISC_VEHICLE_EXP = 8,
}
