/// <summary>What a team PVE blessing raises.</summary>
public enum BLESSING_TYPE
{
    BLESSING_FEAT = 1,
    BLESSING_EXP = 2,
}
