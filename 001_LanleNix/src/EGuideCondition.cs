/// <summary>Function lock ids the access controller checks.</summary>
public enum EGuideCondition
{
    FUNC_JUMP_CHLG_NORMAL = 47,
}
