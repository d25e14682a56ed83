/// <summary>
/// Places of the mercenaries in the PK panel's list.
/// </summary>
public enum LansInd
{
    Second = 1,
    Fourth = 3,
}
