/// <summary>
/// A title's state in the title answers (protocol TITLE_STATE_*).
/// </summary>
public enum TITLE_STATE
{
    TITLE_STATE_TITLE_HAVE = protocol.protocolMacros.TITLE_STATE_HAVE_GOT,
    TITLE_STATE_TITLE_EQUIP = protocol.protocolMacros.TITLE_STATE_ON,
    TITLE_STATE_HAVE_EXPIRE = protocol.protocolMacros.TITLE_STATE_DEL,
}
