/// <summary>
/// Declares three uint event identifiers, 5300 to 5302, for login-stage completions.
/// </summary>
public class LoginEventDefs
{
    public const uint Download_Over = 5300u;
    public const uint MSDK_Over = 5301u;

    public const uint LoginInfo_Over = 5302u;
}
