/// <summary>A move key state: Non, the four directions (1-4), the four diagonals, then each direction released (its move + 8), then stopped. The touch control builds a state from the index of its key list ("1", "1_3", ...).</summary>
public enum MoveState
{
    Non = 0,
    ForwardMove = 1,
    BackMove = 2,
    LeftMove = 3,
    RightMove = 4,
    LeftForwardMove = 5,
    RightForwardMove = 6,
    LeftBackMove = 7,
    RightBackMove = 8,
    ForwardNon = 9,
    BackNon = 10,
    LeftNon = 11,
    RightNon = 12,
    Stoped = 13,
}
