/// <summary>The state of a tournament round.</summary>
public enum ERoundState
{
    EN_ROUND_STATE_NOT_START = 0,
    EN_ROUND_STATE_START = 1,
    EN_ROUND_STATE_END = 2,
}
