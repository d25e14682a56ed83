/// <summary>
/// Custom settings saved by number.
/// </summary>
public enum CustomSettingOption
{
    ENUM_CUSTOM_SETTING_QUICK_RUN = 1,
    ENUM_CUSTOM_SETTING_HIGH_FRAME,
    ENUM_CUSTOM_SETTING_MULIT_TALK_SWITCH,
}
