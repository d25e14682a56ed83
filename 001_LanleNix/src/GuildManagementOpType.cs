/// <summary>
/// Guild management operations as the guild test names them (protocol CS_MANAGEMENT_GUILD_OP_TYPE_*).
/// </summary>
public enum GuildManagementOpType
{
    /// <summary>
    /// Each member takes its number from the matching protocol.protocolMacros constant, so a cast
    /// between this enum and those constants keeps the same value.
    /// </summary>
    GuildManagementOpType_ModifyGuildJoinState = protocol.protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_JOIN_STATE,
    GuildManagementOpType_ModifyGuildAnnouncement = protocol.protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_ANNOUNCEMENT,
    GuildManagementOpType_ModifyGuildBadge = protocol.protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_BADGE,
    GuildManagementOpType_ModifyGuildSlogon = protocol.protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_SLOGON,
    /// <summary>
    /// The level limit is the last operation named here, but the enum is not a closed range.
    /// </summary>
    GuildManagementOpType_ModifyGuildLevelLimit = protocol.protocolMacros.CS_MANAGEMENT_GUILD_OP_TYPE_LEVEL_LIMIT,
}
