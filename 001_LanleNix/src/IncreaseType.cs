/// <summary>
/// What a batch sale raises on a weapon.
/// </summary>
public enum IncreaseType : uint
{
    INCREASETYPE_UPQUALITY = 1,
}
