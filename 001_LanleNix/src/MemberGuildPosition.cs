/// <summary>
/// A guild member's title as the member list names it (protocol GUILD_POSITION_*): the leader first, then the admins.
/// </summary>
public enum MemberGuildPosition
{
    CareerChairman = protocol.protocolMacros.GUILD_POSITION_ADMIN,
    Assistant = protocol.protocolMacros.GUILD_POSITION_ADMIN,
    HR = protocol.protocolMacros.GUILD_POSITION_CAPTAIN,
    FirstAssistant = protocol.protocolMacros.GUILD_POSITION_CAPTAIN,
}
