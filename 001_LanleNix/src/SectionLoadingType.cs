/// <summary>
/// Which side a section loading picture comes in from.
/// </summary>
public enum SectionLoadingType
{
    Left = 0,
    Right = 1,
}
