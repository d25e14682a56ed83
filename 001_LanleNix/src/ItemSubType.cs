/// <summary>
/// Item sub-kinds of the item table; skills are the grenade lesson's items.
/// </summary>
public enum ItemSubType
{
    EItemSubType_SKILL = 1,
}
