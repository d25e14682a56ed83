/// <summary>
/// The state of the player's second (lock) password: none set (NULL, which the settings panel calls
/// NullCode and the new-feature mark calls Input), set, or being cancelled.
/// </summary>
public enum SecondCodeState
{
    NULL = 0,
    NullCode = NULL,
    Input = NULL,
    SettingCode = 1,
    CancelingCode = 2,
}
