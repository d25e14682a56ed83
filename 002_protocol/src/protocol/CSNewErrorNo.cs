namespace protocol
{
    /// <summary>
    /// Error codes here reuse GuildLivenessGiftErrCode numbers rather than defining new ones.
    /// </summary>
    public enum CSNewErrorNo
    {
        ERR_GUILD_LIVENESS_GIFT_GOTTEN = (int)GuildLivenessGiftErrCode.GUILD_LIVENESS_GIFT_ALREADY_GOT,
    }
}
