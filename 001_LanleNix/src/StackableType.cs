/// <summary>
/// How a buff applied again on the same target behaves (ResBuffCfg.iStackType): independent
/// buffs start over, stacking buffs gain a layer up to their maximum, unique buffs keep one layer.
/// </summary>
public enum StackableType
{
    Type_Independent = 0,
    Type_Stack = 1,
    Type_Unique = 2,
}
