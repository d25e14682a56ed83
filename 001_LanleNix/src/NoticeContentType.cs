/// <summary>What a notice holds.</summary>
public enum NoticeContentType
{
    Text = 0,
}
