/// <summary>
/// Guild HR request operations (protocol CS_GUILD_HR_OP_TYPE_*).
/// </summary>
public enum GuildHROperation
{
    /// <summary>
    /// Each value is the protocol constant itself, so casting between this enum and the protocol
    /// number needs no mapping table.
    /// </summary>
    GUILD_HR_OPT_JOIN = protocol.protocolMacros.CS_GUILD_HR_OP_TYPE_JOIN,
    GUILD_HR_OPT_APPLY_JOIN_GUILD = protocol.protocolMacros.CS_GUILD_HR_OP_TYPE_JOIN_APPLY,
    /// <summary>
    /// Named for agreeing, yet it is the confirm-apply operation; GuildConfirmType holds the agree
    /// and reject answers.
    /// </summary>
    GUILD_HR_OPT_AGREE_APPLY = protocol.protocolMacros.CS_GUILD_HR_OP_TYPE_CONFIRM_APPLY,
    GUILD_HR_OPT_LEAVE_GUILD = protocol.protocolMacros.CS_GUILD_HR_OP_TYPE_LEAVE,
    GUILD_HR_OPT_APPOINTMENT = protocol.protocolMacros.CS_GUILD_HR_OP_TYPE_APPOINTMENT,
    GUILD_HR_OPT_FIRE_ROLE = protocol.protocolMacros.CS_GUILD_HR_OP_TYPE_FIRED,
    GUILD_HR_OPT_QUERY_APPLY_LIST = protocol.protocolMacros.CS_GUILD_HR_OP_TYPE_QUERY_APPLY_LIST,
    GUILD_HR_OPT_QUERY_APPLY_GUILD_LIST = protocol.protocolMacros.CS_GUILD_HR_OP_TYPE_APPLY_GUILD_LIST,
}
