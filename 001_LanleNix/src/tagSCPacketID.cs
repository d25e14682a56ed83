/// <summary>
/// Guild test names for the guild lobby answers (protocol.MsgID).
/// </summary>
public enum tagSCPacketID
{
    /// <summary>
    /// Each value equals the protocol.MsgID answer id, so a lobby answer's id converts straight to
    /// these names.
    /// </summary>
    S_QueryGuildListRsp = protocol.MsgID.MSGID_QUERY_GUILD_LIST_RSP,
    S_NewCreateGuildRsp = protocol.MsgID.MSGID_NEW_CREATE_GUILD_RSP,
    S_ManagementGuildRsp = protocol.MsgID.MSGID_MANAGEMENT_GUILD_RSP,
    S_QueryGuildDetailRsp = protocol.MsgID.MSGID_QUERY_GUILD_DETAIL_RSP,
    S_GuildHRRsp = protocol.MsgID.MSGID_GUILD_HR_RSP,
    S_QueryGuildRankListRsp = protocol.MsgID.MSGID_QUERY_GUILD_RANK_LIST_RSP,
    S_QueryGuildLogRsp = protocol.MsgID.MSGID_QUERY_GUILD_LOG_RSP,
    /// <summary>
    /// The Rsq spelling stands as it is; its value is still the guild member answer id
    /// MSGID_QUERY_GUILD_MEMBER_RSP.
    /// </summary>
    S_QueryGuildMemberRsq = protocol.MsgID.MSGID_QUERY_GUILD_MEMBER_RSP,
}
