/// <summary>
/// The kinds of buff the buff list shows; negative ones are drawn apart.
/// </summary>
public enum BufflOverlyingRule
{
    Positive = 0,
    Negative = 1,
}
