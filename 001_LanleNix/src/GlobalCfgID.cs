/// <summary>
/// Global config ids the login manager reads.
/// </summary>
public enum GlobalCfgID
{
    GLOBAL_CFG_PLAY_RULE = 2002,
    GLOBAL_CFG_FOLLOW_UI = 2003,
}
