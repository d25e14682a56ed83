/// <summary>
/// The kinds of buff the buff list shows; negative ones are drawn apart.
/// </summary>
public enum BufflOverlyingRule
{
    Negative = 1,
}
