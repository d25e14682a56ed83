/// <summary>
/// Buff states, numbered 0 to 3 in declaration order; the default value is BUFF_STATE_INI.
/// </summary>
public enum BuffState
{
    BUFF_STATE_INI,
    BUFF_STATE_ENABLE,
    BUFF_STATE_DISABLE,
    E_BS_WAITING_SERVER_MSG,
}
