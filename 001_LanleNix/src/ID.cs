/// <summary>
/// Item ids the shop treats apart.
/// </summary>
public enum ID
{
    ID_3182 = 3182,
    ID_3183 = 3183,
}
