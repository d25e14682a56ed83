/// <summary>Room player operations.</summary>
public enum SvrPlayerOp
{
    PLAYER_OP_LIST_ROOM = 1,
}
