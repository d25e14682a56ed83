// Stands in for the game's server: the server-wide side of friends, chat, guilds and ranks (the roles it holds, the guilds made on it).
using System.Collections.Generic;
using System.Text;
using protocol;
using tsf4g_tdr_csharp;

public partial class GameServer
{
    // The guild rules this server keeps: the client's own defaults until it is told them, but for
    // the member limit, which a member list answer (32 at most) and the applicant list (30) hold.
    public const int GUILD_CREATE_GOLD = 200;
    public const int GUILD_CREATE_GEM = 200;
    public const int GUILD_MEMBER_LIMIT = 30;
    public const int GUILD_NAME_LENGTH = 6;

    /// <summary>
    /// The guilds made on this server, by id; each kept as the detail the client is sent. A guild
    /// keeps the members it was made with.
    /// </summary>
    private readonly Dictionary<ulong, GuildDetail> guilds = new Dictionary<ulong, GuildDetail>();
    private ulong nextGuildID = 1;

    /// <summary>The account that plays a role, or null when no account does.</summary>
    internal GuestAccount AccountOfRole(ulong roleGID)
    {
        lock (accounts)
        {
            foreach (GuestAccount account in accounts.Values)
            {
                if (account.HasRole && account.RoleGID == roleGID)
                {
                    return account;
                }
            }
        }
        return null;
    }

    /// <summary>Every account that has a role, by role id.</summary>
    internal List<GuestAccount> Roles()
    {
        List<GuestAccount> roles = new List<GuestAccount>();
        lock (accounts)
        {
            foreach (GuestAccount account in accounts.Values)
            {
                if (account.HasRole)
                {
                    roles.Add(account);
                }
            }
        }
        roles.Sort(delegate(GuestAccount a, GuestAccount b) { return a.RoleGID.CompareTo(b.RoleGID); });
        return roles;
    }

    /// <summary>The signed-in connections other than the given one.</summary>
    internal List<GameSession> OtherSessions(GameSession self)
    {
        List<GameSession> others = new List<GameSession>();
        lock (sessions)
        {
            foreach (GameSession session in sessions)
            {
                if (session != self && session.Account != null && session.Account.HasRole)
                {
                    others.Add(session);
                }
            }
        }
        return others;
    }

    /// <summary>Whether a guild has the name (the caller holds the guilds' lock).</summary>
    private bool GuildNameTaken(string name)
    {
        foreach (GuildDetail other in guilds.Values)
        {
            if (Encoding.UTF8.GetString(other.szName, 0, TdrTypeUtil.cstrlen(other.szName)) == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Makes a guild led by the role, under a name no other guild has; returns 0, or the guild
    /// error that refuses it.
    /// </summary>
    internal int CreateGuild(GuestAccount leader, string name, CSNewCreateGuildReq req, out GuildDetail guild)
    {
        guild = null;
        lock (guilds)
        {
            if (GuildNameTaken(name))
            {
                return (int)GuildErrCode.GUILD_ERR_CREATE_GUILD_NAME_EXIST;
            }
            guild = new GuildDetail();
            guild.ullID = nextGuildID++;
            guild.szName = Encoding.UTF8.GetBytes(name);
            guild.szSlogon = req.szSlogon;
            guild.bBadge = req.bBadge;
            guild.bJoinState = req.bJoinState;
            guild.wLevel = 1;
            guild.dwMaxMemberNum = GUILD_START_MEMBERS;
            guild.dwRank = (uint)GuildRank(0).iRank;
            guild.ullCaptainRoleID = leader.RoleGID;
            guild.szCaptainName = Encoding.UTF8.GetBytes(leader.RoleName);
            guild.wMemberCount = 1;
            guild.MemberList[0] = leader.RoleGID;
            guilds.Add(guild.ullID, guild);
        }
        Log("guild " + guild.ullID + " \"" + name + "\" made by role " + leader.RoleGID);
        return 0;
    }

    internal GuildDetail GuildOf(ulong guildID)
    {
        lock (guilds)
        {
            GuildDetail guild;
            return guilds.TryGetValue(guildID, out guild) ? guild : null;
        }
    }
}
