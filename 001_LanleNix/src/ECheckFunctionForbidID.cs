/// <summary>
/// Function ids the mercenary HP bar checks for a ban.
/// </summary>
public enum ECheckFunctionForbidID
{
    ckLansquentSubTime = 601,
}
