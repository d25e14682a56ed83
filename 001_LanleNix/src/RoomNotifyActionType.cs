/// <summary>What a room notification asks the client to do.</summary>
public enum RoomNotifyActionType
{
    ROOM_NOTIFY_ACTION_EXIT = 1,
    ROOM_NOTIFY_ACTION_RESET = 2,
    ROOM_NOTIFY_ACTION_SYNC = 3,
}
