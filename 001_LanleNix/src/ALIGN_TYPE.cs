/// <summary>
/// How the pop message box aligns its text.
/// </summary>
public enum ALIGN_TYPE
{
    CENTER = 0,
    LEFT,
    RIGHT,
}
