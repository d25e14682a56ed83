/// <summary>Which notices to read.</summary>
public enum NoticeType
{
    All = 0,
    Alert = 1,
    Scroll = 2,
}
