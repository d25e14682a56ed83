/// <summary>Names the storage slots and the guild data read.</summary>
public class define
{
    public const int MAX_GUILD_LIVENESS_GIFT_CFG = protocol.protocolMacros.MAX_GUILD_LIVENESS_GIFT_GRADE_COUNT;

    /// <summary>Kinds of part a parts slot shows.</summary>
    public enum Propstype
    {
        fragile = 1,
    }

    /// <summary>A skin's state (protocol SKIN_STATE_*): bought and unused, equipped, or given up.</summary>
    public enum SKIN_STATE
    {
        ununsed = protocol.protocolMacros.SKIN_STATE_HAVE_BUY,
        equip = protocol.protocolMacros.SKIN_STATE_ON,
        unchsoft = protocol.protocolMacros.SKIN_STATE_DEL,
    }
}
