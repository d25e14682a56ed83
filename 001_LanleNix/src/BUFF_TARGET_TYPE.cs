/// <summary>What a buff applies to (the buff table's target type).</summary>
public enum BUFF_TARGET_TYPE
{
    BUFF_TARGET_SELF = 1,
    BUFF_TARGET_WEAPON = 2,
}
