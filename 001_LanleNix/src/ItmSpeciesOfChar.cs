/// <summary>Prop sub types of the fight preparation.</summary>
public enum ItmSpeciesOfChar
{
    _ITEM_LUCKYEGG_ = 20,
    _ITEM_UVA_ = 21,
    _ITEM_SHIELD_ = 22,
    _ITEM_BANANA_ = 23,
    _ITEM_BABA_ = 24,
}
