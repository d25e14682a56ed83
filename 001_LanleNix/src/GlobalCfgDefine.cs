/// <summary>
/// Global config ids the alarm manager reads.
/// </summary>
public enum GlobalCfgDefine
{
    GCI_ALARM_UNLOCK_LEVEL = 2001,
}
