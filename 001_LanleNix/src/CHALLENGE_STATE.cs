/// <summary>
/// A challenge round's state, in the order a round passes through; SETTLED last.
/// </summary>
public enum CHALLENGE_STATE
{
    CHALLENGE_STATE_IDLE = 0,
    CHALLENGE_STATE_WAIT_MATCH,
    CHALLENGE_STATE_MATCH_SUCC,
    CHALLENGE_STATE_MATCH_FAILED,
    CHALLENGE_STATE_SIGNOUT_SUCC,
    CHALLENGE_STATE_SIGNOUT_FAILED,
    CHALLENGE_STATE_SETTLED,
}
