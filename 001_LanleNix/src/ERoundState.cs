/// <summary>The state of a tournament round.</summary>
public enum ERoundState
{
    EN_ROUND_STATE_NOT_START = 0,
}
