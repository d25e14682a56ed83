/// <summary>Which notices to read.</summary>
public enum NoticeType
{
    All = 0,
}
