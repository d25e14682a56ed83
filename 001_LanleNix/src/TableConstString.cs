/// <summary>
/// Pop message IDs of the string table used by name.
/// </summary>
public enum TableConstString
{
    ID_700498 = 700498,
    ID_700499 = 700499,
}
