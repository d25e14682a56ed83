/// <summary>
/// Places of the mercenaries in the PK panel's list.
/// </summary>
public enum LansInd
{
    First = 0,
    Second = 1,
    Third = 2,
    Fourth = 3,
}
