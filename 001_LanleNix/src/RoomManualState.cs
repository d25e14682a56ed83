/// <summary>The state of a manual room.</summary>
public enum RoomManualState
{
    ROOM_MANUAL_STATE_STARTED = 2,
}
