/// <summary>
/// The region build of the platform SDK.
/// </summary>
public enum CalsariaLocale
{
    Taiwan = 0,
    Thailand = 1,
}
