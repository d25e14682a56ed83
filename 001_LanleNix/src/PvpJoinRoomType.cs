/// <summary>
/// How a player joins a PVP room: to play or to watch.
/// </summary>
public enum PvpJoinRoomType
{
    PVPJOINROOMTYPE_NORMAL = 0,
    PVPJOINROOMTYPE_LOOKER = 1,
}
