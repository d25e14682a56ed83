/// <summary>
/// Guild management request operations (protocol CS_MANAGEMENT_GUILD_OP_TYPE_*).
/// </summary>
public enum GuildManagementOperate
{
    /// <summary>
    /// Values are the protocol's management operation constants, so casting to or from the protocol
    /// number needs no lookup.
    /// </summary>
    GUILD_MANAGEMENT_OPT_JOIN_STATE = protocol.protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_JOIN_STATE,
    GUILD_MANAGEMENT_OPT_ANNOUNCEMENT = protocol.protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_ANNOUNCEMENT,
    GUILD_MANAGEMENT_OPT_BADGE = protocol.protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_BADGE,
    GUILD_MANAGEMENT_OPT_SLOGON = protocol.protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_SLOGON,
    /// <summary>
    /// Named for modifying, but its value is the protocol's level-limit operation.
    /// </summary>
    GUILD_MANAGEMENT_OPT_MODIFY_LEVELLIMIT = protocol.protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_LEVEL_LIMIT,
}
