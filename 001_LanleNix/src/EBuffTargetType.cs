/// <summary>What a match buff applies to (the buff table's target type).</summary>
public enum EBuffTargetType
{
    EBTargetType_Self = 1,
    BUFF_TARGET_PAWN = 1,
    BUFF_TARGET_WEAPON = 2,
}
