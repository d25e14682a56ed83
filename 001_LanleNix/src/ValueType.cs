/// <summary>
/// How an attribute value is shown and applied, from the coarsest to the finest: a whole number,
/// one or two decimals, or a ratio (shown as a percentage; a buff of this type scales).
/// </summary>
public enum ValueType
{
    VALUE_TYPE_INT = 0,
    VALUE_TYPE_FLOAT1 = 1,
    VALUE_TYPE_FLOAT2 = 2,
    VALUE_TYPE_RATIO = 3,
    VT_Percent = VALUE_TYPE_RATIO,
}
