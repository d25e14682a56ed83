/// <summary>
/// Function ids of the shake ban.
/// </summary>
public enum eFuncForbidType
{
    ShakeLbs = 615,
}
