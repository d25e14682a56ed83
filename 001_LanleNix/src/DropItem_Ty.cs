/// <summary>
/// Special drop kinds of the drop activity.
/// </summary>
public enum DropItem_Ty
{
    DropItemChallenge = 1,
    DropItemCO_OP = 2,
}
