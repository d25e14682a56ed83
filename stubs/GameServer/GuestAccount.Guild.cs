// Stands in for the game server's guild store on a role: its place in its guild (position, liveness, daily sign), the guilds it applied to, and the liveness gifts it took today.
using System;
using System.Collections.Generic;
using protocol;

public partial class GuestAccount
{
    /// <summary>
    /// Admin or member; the leader is whoever its guild names captain. This and the other guild
    /// fields below but the gifts are guarded by the server's guild lock (GameServer.GuildLock).
    /// </summary>
    public sbyte GuildPosition;
    public ulong GuildJoinTime;
    /// <summary>Liveness given to the guild in all, this week and today (GuildLivenessDay).</summary>
    public int GuildLiveness;
    public int GuildWeeklyLiveness;
    public int GuildDailyLiveness;
    public DateTime GuildLivenessDay;
    public uint GuildSignDate;
    public int GuildSignTimes;
    /// <summary>The guilds the role applied to, one entry each, with the answer (GuildApplyState).</summary>
    public List<GuildApplyInfo> GuildApplications = new List<GuildApplyInfo>();
    /// <summary>The liveness gift grades taken on GuildGiftDay (guarded by the account's lock).</summary>
    public List<int> GuildGiftsTaken = new List<int>();
    public DateTime GuildGiftDay;

    /// <summary>Zeroes the day's liveness on a new day and the week's on a new week (from Monday).</summary>
    public void RollGuildDay()
    {
        DateTime today = GameServer.Today();
        if (GuildLivenessDay == today)
        {
            return;
        }
        if (today.AddDays(-(((int)today.DayOfWeek + 6) % 7)) > GuildLivenessDay)
        {
            GuildWeeklyLiveness = 0;
        }
        GuildDailyLiveness = 0;
        GuildLivenessDay = today;
    }

    /// <summary>The role's place in a guild: captain for its leader, else what it was appointed.</summary>
    public sbyte GuildPositionIn(GuildDetail guild)
    {
        return guild.ullCaptainRoleID == RoleGID ? (sbyte)protocolMacros.GUILD_POSITION_CAPTAIN : GuildPosition;
    }

    /// <summary>A role that joins or leaves a guild starts its place there afresh.</summary>
    public void SetGuild(ulong guildID)
    {
        GuildID = guildID;
        GuildPosition = protocolMacros.GUILD_POSITION_MEMBERS;
        GuildJoinTime = guildID != 0 ? GameServer.Now() : 0;
        GuildLiveness = GuildWeeklyLiveness = GuildDailyLiveness = 0;
        GuildSignDate = 0;
        GuildSignTimes = 0;
    }

    /// <summary>The gift grades taken today (the caller holds the account's lock).</summary>
    public List<int> GuildGiftsToday()
    {
        if (GuildGiftDay != GameServer.Today())
        {
            GuildGiftsTaken.Clear();
            GuildGiftDay = GameServer.Today();
        }
        return GuildGiftsTaken;
    }

    /// <summary>The login's role data: which liveness gift grades were taken today (2, as the record counts them).</summary>
    public void WriteGuildEnterData(CSRoleEnterData data)
    {
        GuildLivenessGiftData gifts = data.stGuildLivenessGiftData;
        gifts.iNum = gifts.szState.Length;
        foreach (int grade in GuildGiftsToday())
        {
            if (grade >= 1 && grade <= gifts.iNum)
            {
                gifts.szState[grade - 1] = 2;
            }
        }
    }
}
