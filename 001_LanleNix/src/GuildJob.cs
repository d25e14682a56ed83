/// <summary>
/// A guild member's position (protocol GUILD_POSITION_*).
/// </summary>
public enum GuildJob
{
    GUILD_JOB_Normal = protocol.protocolMacros.GUILD_POSITION_MEMBERS,
    GUILD_JOB_Admin = protocol.protocolMacros.GUILD_POSITION_ADMIN,
    GUILD_JOB_Leader = protocol.protocolMacros.GUILD_POSITION_CAPTAIN,
}
