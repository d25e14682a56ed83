// Stands in for the game's server: what PVP and team PVE keep across connections -- the teams, and the match-server stand-in started with this server, whose url the rooms and matches hand out.
using System.Collections.Generic;
using protocol;

/// <summary>
/// A team: what its members see of it, its members (the leader first) and the roles it invited.
/// </summary>
public class PvpTeam
{
    public readonly TmpTeamInfo Info = new TmpTeamInfo();
    public readonly List<TmpTeamMember> Members = new List<TmpTeamMember>();
    public readonly List<ulong> Invited = new List<ulong>();
}

public partial class GameServer
{
    private MatchServer matchServer;
    internal readonly Dictionary<ulong, PvpTeam> Teams = new Dictionary<ulong, PvpTeam>();
    internal ulong NextTeamID = 1;

    internal MatchServer Match
    {
        get { return matchServer; }
    }

    private void StartMatchServer()
    {
        matchServer = new MatchServer(this);
        matchServer.Start();
    }

    private void StopMatchServer()
    {
        matchServer.Stop();
    }
}
