// Stands in for the game's match server (pvpsvr), started with the game server stand-in, which hands out its url: listens on this machine and keeps the rooms the game server puts its roles in; each room's players join and leave on their own match connection (MatchSession). No opponent is played: a room waits for real players.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using protocol;

/// <summary>
/// A match: its roles by team side (1 or 2; a team PVE room holds one team on side 1), the
/// players who joined on their match connection and who of them left. It starts once every place
/// is taken and all have joined; it ends when a side has nobody left.
/// </summary>
public class MatchRoom
{
    public ulong RoomID;
    public int RoomType;
    public int MatchSubType;
    public int MapID;
    public int Capacity;
    public uint StartTime;
    public ushort NextCharacterID = 1;
    public readonly Dictionary<ulong, int> Sides = new Dictionary<ulong, int>();
    public readonly Dictionary<ulong, MatchSession> Joined = new Dictionary<ulong, MatchSession>();
    public readonly List<ulong> Left = new List<ulong>();
    public bool Started;
    public bool Ended;

    public bool IsTeamPVE
    {
        get { return RoomType == (int)protocol.RoomType.RoomType_TeamPVE; }
    }
}

public partial class MatchServer
{
    /// <summary>
    /// Seconds a match lasts, as the join answer tells the client.
    /// </summary>
    public const int MATCH_DURATION = 300;

    private readonly GameServer server;
    private TcpListener listener;
    private Thread acceptThread;
    private readonly List<MatchSession> sessions = new List<MatchSession>();
    private readonly Dictionary<ulong, MatchRoom> roomOfRole = new Dictionary<ulong, MatchRoom>();
    private ulong nextRoomID = 1;

    public MatchServer(GameServer server)
    {
        this.server = server;
    }

    public string Url
    {
        get { return "tcp://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; }
    }

    internal GameServer Server
    {
        get { return server; }
    }

    public void Start()
    {
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        listener.Start();
        acceptThread = new Thread(AcceptLoop);
        acceptThread.IsBackground = true;
        acceptThread.Name = "MatchServer";
        acceptThread.Start(listener);
        server.Log("match server on " + Url);
    }

    public void Stop()
    {
        listener.Stop();
        acceptThread.Join();
        MatchSession[] open;
        lock (sessions)
        {
            open = sessions.ToArray();
            sessions.Clear();
        }
        foreach (MatchSession session in open)
        {
            session.Close();
        }
        lock (roomOfRole)
        {
            roomOfRole.Clear();
        }
    }

    /// <summary>
    /// Places the roles on one side of a match of the room type: a room of that kind still waiting
    /// with room for them, else a new one. A team PVE room is the team's own.
    /// </summary>
    public MatchRoom Place(List<ulong> roles, int roomType, int matchSubType, int mapID)
    {
        lock (roomOfRole)
        {
            int perSide = PlayersPerSide(roomType);
            MatchRoom room = null;
            foreach (MatchRoom open in roomOfRole.Values)
            {
                if (perSide > 0 && !open.Started && !open.Ended && open.RoomType == roomType && open.MatchSubType == matchSubType
                    && SideFor(open, roles.Count, perSide) > 0)
                {
                    room = open;
                    break;
                }
            }
            if (room == null)
            {
                room = new MatchRoom();
                room.RoomID = nextRoomID++;
                room.RoomType = roomType;
                room.MatchSubType = matchSubType;
                room.MapID = mapID;
                room.Capacity = perSide > 0 ? perSide * 2 : roles.Count;
            }
            int side = perSide > 0 ? SideFor(room, roles.Count, perSide) : 1;
            foreach (ulong role in roles)
            {
                room.Sides[role] = side;
                roomOfRole[role] = room;
            }
            return room;
        }
    }

    /// <summary>
    /// The side with room for so many more players, the first where both have: 0 for neither.
    /// </summary>
    private static int SideFor(MatchRoom room, int count, int perSide)
    {
        int[] taken = new int[3];
        foreach (int side in room.Sides.Values)
        {
            taken[side]++;
        }
        return taken[1] + count <= perSide ? 1 : taken[2] + count <= perSide ? 2 : 0;
    }

    /// <summary>
    /// Places in a room: one side's players in the room types that have two sides, 0 where the
    /// room is one team.
    /// </summary>
    private static int PlayersPerSide(int roomType)
    {
        switch ((RoomType)roomType)
        {
            case RoomType.RoomType_1V1:
            case RoomType.RoomType_FreeMove_1V1:
                return 1;
            case RoomType.RoomType_2V2:
            case RoomType.RoomType_FreeMove_2V2:
                return 2;
            case RoomType.RoomType_FreeMove_3V3:
                return 3;
            case RoomType.RoomType_4V4:
                return 4;
            case RoomType.RoomType_FreeMove_5V5:
                return 5;
        }
        return 0;
    }

    internal MatchRoom RoomOf(ulong role)
    {
        lock (roomOfRole)
        {
            MatchRoom room;
            return roomOfRole.TryGetValue(role, out room) ? room : null;
        }
    }

    /// <summary>
    /// The role's player joins its room; the character id it plays as, or 0 when the role has no
    /// place in that room. The match starts once every place is taken and all have joined.
    /// </summary>
    internal ushort Join(MatchRoom room, ulong role, MatchSession session)
    {
        lock (roomOfRole)
        {
            if (room.Ended || !room.Sides.ContainsKey(role) || room.Left.Contains(role))
            {
                return 0;
            }
            room.Joined[role] = session;
            return room.NextCharacterID++;
        }
    }

    internal bool ReadyToStart(MatchRoom room)
    {
        lock (roomOfRole)
        {
            if (room.Started || room.Sides.Count < room.Capacity || room.Joined.Count < room.Sides.Count)
            {
                return false;
            }
            room.Started = true;
            room.StartTime = GameServer.Now();
            return true;
        }
    }

    /// <summary>
    /// Whether the role still plays in its room's match under way, though its connection may be
    /// down: it can come back to it.
    /// </summary>
    internal bool Playing(MatchRoom room, ulong role)
    {
        lock (roomOfRole)
        {
            return room.Started && !room.Ended && room.Joined.ContainsKey(role) && !room.Left.Contains(role);
        }
    }

    /// <summary>
    /// The role's player comes back to its match under way on a new connection: the connection it
    /// played on before, or null when it plays there no longer.
    /// </summary>
    internal MatchSession Rejoin(MatchRoom room, ulong role, MatchSession session)
    {
        lock (roomOfRole)
        {
            if (!Playing(room, role))
            {
                return null;
            }
            MatchSession before = room.Joined[role];
            room.Joined[role] = session;
            return before;
        }
    }

    /// <summary>
    /// The role leaves its room (the player quit or its connection dropped): a forfeit. From a
    /// match still waiting for players it alone loses and its place is free again; a match under
    /// way ends when a side has nobody left in it, and the side still in wins. The players who
    /// joined and now have a result, with whether they won; none while the match goes on.
    /// </summary>
    internal List<KeyValuePair<MatchSession, bool>> Leave(MatchRoom room, ulong role)
    {
        List<KeyValuePair<MatchSession, bool>> results = new List<KeyValuePair<MatchSession, bool>>();
        lock (roomOfRole)
        {
            MatchSession player;
            if (room.Ended || !room.Sides.ContainsKey(role) || room.Left.Contains(role))
            {
                return results;
            }
            if (!room.Started)
            {
                if (room.Joined.TryGetValue(role, out player))
                {
                    results.Add(new KeyValuePair<MatchSession, bool>(player, false));
                }
                room.Sides.Remove(role);
                room.Joined.Remove(role);
                roomOfRole.Remove(role);
                room.Ended = room.Sides.Count == 0;
                return results;
            }
            room.Left.Add(role);
            bool[] present = new bool[3];
            foreach (KeyValuePair<ulong, int> place in room.Sides)
            {
                if (!room.Left.Contains(place.Key))
                {
                    present[place.Value] = true;
                }
            }
            int sides = PlayersPerSide(room.RoomType) > 0 ? 2 : 1;
            for (int side = 1; side <= sides; side++)
            {
                if (!present[side])
                {
                    int winner = sides == 2 && present[3 - side] ? 3 - side : 0;
                    room.Ended = true;
                    foreach (KeyValuePair<ulong, MatchSession> joined in room.Joined)
                    {
                        results.Add(new KeyValuePair<MatchSession, bool>(joined.Value, room.Sides[joined.Key] == winner));
                    }
                    foreach (ulong placed in room.Sides.Keys)
                    {
                        roomOfRole.Remove(placed);
                    }
                    break;
                }
            }
            return results;
        }
    }

    /// <summary>
    /// The players of the room who joined and have not left, other than the one given.
    /// </summary>
    internal List<MatchSession> Others(MatchRoom room, ulong role)
    {
        lock (roomOfRole)
        {
            List<MatchSession> others = new List<MatchSession>();
            foreach (KeyValuePair<ulong, MatchSession> player in room.Joined)
            {
                if (player.Key != role && !room.Left.Contains(player.Key))
                {
                    others.Add(player.Value);
                }
            }
            return others;
        }
    }

    internal void Closed(MatchSession session)
    {
        lock (sessions)
        {
            sessions.Remove(session);
        }
    }

    private void AcceptLoop(object state)
    {
        TcpListener listening = (TcpListener)state;
        while (true)
        {
            Socket socket;
            try
            {
                socket = listening.AcceptSocket();
            }
            catch (SocketException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            MatchSession session = new MatchSession(this, socket);
            lock (sessions)
            {
                sessions.Add(session);
            }
            session.Start();
        }
    }
}
