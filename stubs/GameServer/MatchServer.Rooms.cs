// Stands in for the game's match server (pvpsvr): the custom rooms its players make, list, join and leave on their match connections (MatchSession.Rooms), which the game server's search and invitations look up; a room's start places its players in a match as the match server's other rooms are.
using System.Collections.Generic;
using protocol;

/// <summary>
/// A custom room: the room as its players are sent it, its players (team 0 blue, 1 red, 2
/// onlookers; robots among them, with no connection), the match connections of the roles in it and
/// the roles invited into it.
/// </summary>
public class CustomRoom
{
    /// <summary>
    /// The room's states as the room screens read them: waiting for its players, its match played.
    /// </summary>
    public const sbyte STATE_WAITING = 1, STATE_PLAYING = 2;

    public readonly RoomInfo Info = new RoomInfo();
    public readonly List<CSRoomPlayerData> Players = new List<CSRoomPlayerData>();
    public readonly Dictionary<ulong, MatchSession> Sessions = new Dictionary<ulong, MatchSession>();
    public readonly List<ulong> Invited = new List<ulong>();
    public int PerTeam;
    public uint MadeAt;
    public ushort NextCharacterID = 1;

    public CSRoomPlayerData Player(ulong role)
    {
        return Players.Find(p => p.ullRoleID == role);
    }

    public int Count(int team)
    {
        return Players.FindAll(p => p.iTeamID == team).Count;
    }

    public bool Playing
    {
        get { return Info.chManualRoomState == STATE_PLAYING; }
    }

    public bool HasPassword
    {
        get { return Info.stJoinCond.szPasswd != null && Info.stJoinCond.szPasswd.Length > 0 && Info.stJoinCond.szPasswd[0] != 0; }
    }

    /// <summary>
    /// The room as the list shows it, its seconds left and players counted as they stand now.
    /// </summary>
    public CSSimpleRoomInfo Simple()
    {
        CSSimpleRoomInfo simple = new CSSimpleRoomInfo();
        simple.iMapId = Info.iMapId;
        simple.szRoomName = Info.szRoomName;
        simple.ullRoomId = Info.ullRoomId;
        simple.chRoomType = Info.chRoomType;
        simple.chPlayerNum = (sbyte)(Count(0) + Count(1));
        simple.chHasPassword = (sbyte)(HasPassword ? 1 : 0);
        simple.chManualRoomState = Info.chManualRoomState;
        simple.chMatchSubType = Info.chMatchSubType;
        return simple;
    }

    public void Refresh()
    {
        Info.bPlayerNum = (byte)(Count(0) + Count(1));
        uint age = GameServer.Now() - MadeAt;
        Info.dwRoomLeftTime = age < MatchServer.ROOM_LIFETIME ? MatchServer.ROOM_LIFETIME - age : 0;
    }
}

public partial class MatchServer
{
    /// <summary>
    /// Seconds a custom room stays open from its making, as its players are told; onlookers a room
    /// takes.
    /// </summary>
    public const uint ROOM_LIFETIME = 1800;
    public const int MAX_ONLOOKERS = 5;
    /// <summary>
    /// Robots' ids start here, clear of the roles' ids.
    /// </summary>
    private const ulong ROBOT_ID_BASE = 1UL << 40;

    private readonly Dictionary<ulong, CustomRoom> customRooms = new Dictionary<ulong, CustomRoom>();
    private ulong nextRobotID = ROBOT_ID_BASE;

    /// <summary>
    /// The custom rooms by id; who reads or changes them holds this dictionary's lock.
    /// </summary>
    internal Dictionary<ulong, CustomRoom> CustomRooms
    {
        get { return customRooms; }
    }

    /// <summary>
    /// The custom room the role plays or looks on in, or null (the caller holds the rooms' lock).
    /// </summary>
    internal CustomRoom CustomRoomOf(ulong role)
    {
        foreach (CustomRoom room in customRooms.Values)
        {
            if (room.Player(role) != null)
            {
                return room;
            }
        }
        return null;
    }

    /// <summary>
    /// A new custom room of the type, with an id no match room has (the caller holds the rooms'
    /// lock); null when the type is not one of two teams.
    /// </summary>
    internal CustomRoom MakeRoom(int roomType)
    {
        if (PlayersPerSide(roomType) == 0)
        {
            return null;
        }
        CustomRoom room = new CustomRoom();
        room.PerTeam = PlayersPerSide(roomType);
        lock (roomOfRole)
        {
            room.Info.ullRoomId = nextRoomID++;
        }
        room.Info.iSearchRoomID = (int)room.Info.ullRoomId;
        room.Info.chRoomType = (sbyte)roomType;
        room.MadeAt = GameServer.Now();
        customRooms.Add(room.Info.ullRoomId, room);
        return room;
    }

    internal ulong NewRobotID()
    {
        return nextRobotID++;
    }

    /// <summary>
    /// Places the room's players (its robots and onlookers aside) in a match of the room's id, each
    /// on the side of its team, as the game server places the roles of a match it found.
    /// </summary>
    internal MatchRoom PlaceRoom(CustomRoom custom)
    {
        lock (roomOfRole)
        {
            MatchRoom room = new MatchRoom();
            room.RoomID = custom.Info.ullRoomId;
            room.RoomType = custom.Info.chRoomType;
            room.MatchSubType = custom.Info.chMatchSubType;
            room.MapID = custom.Info.iMapId;
            foreach (CSRoomPlayerData player in custom.Players)
            {
                if (player.bIsAI == 0 && player.iTeamID < 2)
                {
                    room.Sides[player.ullRoleID] = player.iTeamID + 1;
                    roomOfRole[player.ullRoleID] = room;
                }
            }
            room.Capacity = room.Sides.Count;
            return room;
        }
    }
}
