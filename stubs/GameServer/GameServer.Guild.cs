// Stands in for the game's server: the server-wide side of a guild's life once it is made (its member and applicant lists, its log, its rank by liveness from ResGuildRankCfg, a leader's new name).
using System;
using System.Collections.Generic;
using System.Text;
using protocol;
using tdrStruct;

public partial class GameServer
{
    /// <summary>
    /// The members a new guild has room for, below the config's limit (GUILD_MEMBER_LIMIT) that
    /// expansion cards raise it to, GUILD_MEMBERS_PER_CARD a card.
    /// </summary>
    public const int GUILD_START_MEMBERS = 10;
    public const int GUILD_MEMBERS_PER_CARD = 1;

    /// <summary>
    /// Guards every guild and each role's guild fields (GuestAccount.Guild); taken after a
    /// session's own account lock and before the accounts' lock, never the other way.
    /// </summary>
    internal object GuildLock
    {
        get { return guilds; }
    }

    /// <summary>The guilds, the most lively first, then by id (the caller holds GuildLock).</summary>
    internal List<GuildDetail> Guilds()
    {
        List<GuildDetail> all = new List<GuildDetail>(guilds.Values);
        all.Sort(delegate(GuildDetail a, GuildDetail b) { return a.dwLiveness != b.dwLiveness ? b.dwLiveness.CompareTo(a.dwLiveness) : a.ullID.CompareTo(b.ullID); });
        return all;
    }

    /// <summary>A guild its last member left is no more; its applicants' applications go with it.</summary>
    internal void RemoveGuild(GuildDetail guild)
    {
        guilds.Remove(guild.ullID);
        for (int i = 0; i < guild.wApplyMemberCount; i++)
        {
            GuestAccount applicant = AccountOfRole(guild.ApplyMemberList[i]);
            if (applicant != null)
            {
                applicant.GuildApplications.RemoveAll(delegate(GuildApplyInfo a) { return a.ullGuildID == guild.ullID; });
            }
        }
        Log("guild " + guild.ullID + " is no more");
    }

    /// <summary>The members' role ids (the caller holds GuildLock).</summary>
    internal static List<ulong> Members(GuildDetail guild)
    {
        List<ulong> ids = new List<ulong>();
        for (int i = 0; i < guild.wMemberCount; i++)
        {
            ids.Add(guild.MemberList[i]);
        }
        return ids;
    }

    internal static bool Holds(ulong[] list, ushort count, ulong id)
    {
        return Array.IndexOf(list, id, 0, count) >= 0;
    }

    /// <summary>Adds an id to a counted list (member or applicant ids); false when it is full.</summary>
    internal static bool AddID(ulong[] list, ref ushort count, ulong id)
    {
        if (count >= list.Length)
        {
            return false;
        }
        list[count++] = id;
        return true;
    }

    /// <summary>Takes an id out of a counted list, closing the gap; false when it was not there.</summary>
    internal static bool RemoveID(ulong[] list, ref ushort count, ulong id)
    {
        int at = Array.IndexOf(list, id, 0, count);
        if (at < 0)
        {
            return false;
        }
        Array.Copy(list, at + 1, list, at, count - at - 1);
        list[--count] = 0;
        return true;
    }

    /// <summary>Puts a line at the head of the guild's log, the oldest falling off a full one.</summary>
    internal static void AddGuildLog(GuildDetail guild, int type, string name)
    {
        GuildLogNode[] log = guild.astGuildLogList;
        GuildLogNode node = log[log.Length - 1];
        Array.Copy(log, 0, log, 1, log.Length - 1);
        node.ullTime = Now();
        node.chType = (sbyte)type;
        node.szName = new byte[GuildLogNode.LENGTH_szName];
        byte[] utf8 = Encoding.UTF8.GetBytes(name);
        Array.Copy(utf8, node.szName, Math.Min(utf8.Length, node.szName.Length - 1));
        log[0] = node;
        guild.wGuildLogCount = (ushort)Math.Min(guild.wGuildLogCount + 1, log.Length);
    }

    /// <summary>
    /// The ResGuildRankCfg row a guild of the liveness stands at: the highest whose iMinLiveness
    /// it reaches. It sets the guild's rank, what a sign gives and the daily liveness limits.
    /// </summary>
    internal static ResGuildRankCfg GuildRank(uint liveness)
    {
        ResGuildRankCfg rank = null;
        foreach (ResGuildRankCfg row in Table<ResGuildRankCfg>("ResGuildRankCfg"))
        {
            if (row.iMinLiveness <= liveness && (rank == null || row.iMinLiveness > rank.iMinLiveness))
            {
                rank = row;
            }
        }
        return rank;
    }

    /// <summary>A new day starts the guild's daily liveness afresh (the caller holds GuildLock).</summary>
    internal static void RollGuildDay(GuildDetail guild)
    {
        uint today = TimeOf(Today());
        if (guild.dwDailyLivenessCleanDate != today)
        {
            guild.dwDailyLiveness = 0;
            guild.dwDailyLivenessCleanDate = today;
        }
    }

    /// <summary>The guild detail's daily liveness limits, the guild's and a member's, from its rank.</summary>
    internal void WriteGuildLimits(CSQueryGuildDetailRsp detail)
    {
        lock (guilds)
        {
            RollGuildDay(detail.stDetail);
            ResGuildRankCfg rank = GuildRank(detail.stDetail.dwLiveness);
            detail.iDailyLivenessLimit = rank.iMaxGuildLivenessDaily;
            detail.iMemberDailyLivenessLimit = rank.iMaxMemberLivenessDaily;
        }
    }

    /// <summary>A member's place, liveness, sign and PVP ladder as the member list shows them.</summary>
    internal void WriteGuildMember(GuildMemberDetail member, GuestAccount one, GuildDetail guild)
    {
        lock (guilds)
        {
            one.RollGuildDay();
            member.chPosition = one.GuildPositionIn(guild);
            member.dwLiveness = (uint)one.GuildLiveness;
            member.dwWeeklyLiveness = (uint)one.GuildWeeklyLiveness;
            member.dwDailyLiveness = (uint)one.GuildDailyLiveness;
            member.dwSignDate = one.GuildSignDate;
            member.dwSignTimes = (uint)one.GuildSignTimes;
            member.ullJoinTime = one.GuildJoinTime;
            member.iPvpLadderExp = one.Pvp.iPVPLadderExp;
            member.iFreeMovePvpLadderExp = one.Pvp.iFreeMoveLadderExp;
        }
    }

    /// <summary>A role that renamed: the guilds it leads keep its new name.</summary>
    internal void CaptainRenamed(GuestAccount account)
    {
        lock (guilds)
        {
            foreach (GuildDetail guild in guilds.Values)
            {
                if (guild.ullCaptainRoleID == account.RoleGID)
                {
                    guild.szCaptainName = Encoding.UTF8.GetBytes(account.RoleName);
                }
            }
        }
    }
}
