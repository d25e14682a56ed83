/// <summary>
/// A guild member's position as the guild test names it (protocol GUILD_POSITION_*).
/// </summary>
public enum GuildMemberPosition
{
    GuildMemberPosition_Member = protocol.protocolMacros.GUILD_POSITION_MEMBERS,
    GuildMemberPosition_Admin = protocol.protocolMacros.GUILD_POSITION_ADMIN,
    GuildMemberPosition_Leader = protocol.protocolMacros.GUILD_POSITION_CAPTAIN,
}
