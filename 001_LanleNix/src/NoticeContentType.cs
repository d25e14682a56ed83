/// <summary>What a notice holds.</summary>
public enum NoticeContentType
{
    Text = 0,
    Image = 1,
    Web = 2,
}
