/// <summary>
/// The answer to a guild application (protocol GUILD_CONFIRM_APPLY_*).
/// </summary>
public enum GuildConfirmType
{
    REJECT = protocol.protocolMacros.GUILD_CONFIRM_APPLY_DISAGREE,
    AGREE = protocol.protocolMacros.GUILD_CONFIRM_APPLY_AGREE,
}
