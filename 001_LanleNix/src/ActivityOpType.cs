/// <summary>
/// Share types (see FShareManager.SHAREPANELSTATE) of the achievement screen.
/// </summary>
public enum ActivityOpType
{
    Share_Achievement = 11,
}
