/// <summary>
/// A title's state as the title view reads it (protocol TITLE_STATE_*).
/// </summary>
public enum ENUM_TITLE_STATE
{
    TS_HOLD = protocol.protocolMacros.TITLE_STATE_HAVE_GOT,
    TS_EQUIP = protocol.protocolMacros.TITLE_STATE_ON,
}
