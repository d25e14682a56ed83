/// <summary>What a team PVE blessing raises, as the war blessing ids (tdrStruct.WarBlessingType) number it.</summary>
public static class BLESSING_TYPE
{
    public const int BLESSING_FEAT = (int)tdrStruct.WarBlessingType.BLESSING_TYPE_SCORE_BONUS;
    public const int BLESSING_EXP = (int)tdrStruct.WarBlessingType.BLESSING_TYPE_EXPIERENCE_BONUS;
}
