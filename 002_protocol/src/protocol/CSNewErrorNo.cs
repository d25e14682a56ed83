namespace protocol
{
    public enum CSNewErrorNo
    {
        ERR_GUILD_LIVENESS_GIFT_GOTTEN = -88069,
    }
}
