/// <summary>
/// The quality colours of materials.
/// </summary>
public enum FQualityColorDefine
{
    Green = 1,
    Sapp,
    Purple,
    Gold,
}
