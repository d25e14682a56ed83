/// <summary>Chat sessions.</summary>
public enum SessionType
{
    SESSION_PRIVATE = 1,
    SESSION_ROOM_MEMBER = 2,
}
