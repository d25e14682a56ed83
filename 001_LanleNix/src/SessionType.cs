/// <summary>Chat sessions.</summary>
public enum SessionType
{
    SESSION_ROOM_MEMBER = 2,
}
