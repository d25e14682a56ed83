/// <summary>
/// A PVP room's manual state.
/// </summary>
public enum RoomState
{
    ROOMSTATE_PREPARED = 1,
}
