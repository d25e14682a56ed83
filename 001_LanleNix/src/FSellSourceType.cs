/// <summary>
/// The shop lists the business manager serves by buy type (protocol BUY_TYPE_*).
/// </summary>
public enum FSellSourceType
{
    BUY_GOLD = protocol.protocolMacros.BUY_TYPE_GOLD,
}
