/// <summary>
/// Difficulty lines of a level item (FLevelItem.SetData's difficulty).
/// </summary>
public static class LINE_TYPE
{
    public const int NORMAL = 1;
}
