/// <summary>
/// Pop message ids of common client errors.
/// </summary>
public enum CommonClientErrorCode
{
    UNFINISHCONDITION = 800801,
}
