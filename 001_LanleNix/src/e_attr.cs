/// <summary>
/// Weapon part attributes that carry an extra effect.
/// </summary>
public enum e_attr
{
    SHARP_BACK = 1,
    TOTEM_SURROUND = 2,
}
