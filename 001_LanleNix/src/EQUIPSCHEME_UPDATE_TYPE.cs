/// <summary>
/// Which hand a weapon plan update changes.
/// </summary>
public enum EQUIPSCHEME_UPDATE_TYPE
{
    EQUIPSCHEME_UPDATE_MAINHAND = 1,
    EQUIPSCHEME_UPDATE_OFFHAND = 2,
}
