/// <summary>The state of a tournament session.</summary>
public enum MttRoundState
{
    STATE_SIGN_UP = 0,
    STATE_SIGNED_UP = 1,
    STATE_START = 2,
    STATE_PAUSE = 3,
    STATE_FINISH = 4,
    STATE_RESULT = 5,
    STATE_TAKEN_AWARD = 6,
    STATE_CANCEL = 7,
}
