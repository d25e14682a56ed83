/// <summary>Size limits of the guild data.</summary>
public static class Define
{
    public const int MAX_GUILD_LIVENESS_GIFT_CFG = protocol.protocolMacros.MAX_GUILD_LIVENESS_GIFT_GRADE_COUNT;
}
