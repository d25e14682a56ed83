/// <summary>
/// The bits of the login answer's bFlag (protocol CS_LOGIN_FLAG_*) the client reads.
/// </summary>
public enum LOGIN_RSP_FLAG
{
    PAY_ENV = protocol.protocolMacros.CS_LOGIN_FLAG_SANDBOX_PAYENV,
    DISABLE_ACTIVE_WEB = protocol.protocolMacros.CS_LOGIN_FLAG_DISABLE_AMS,
    ANTI_DATA_UP = protocol.protocolMacros.CS_LOGIN_FLAG_ANTI_L1,
    GM_ENABLED = protocol.protocolMacros.CS_LOGIN_FLAG_GM_SWITCH,
    ALLOW_SHARE = protocol.protocolMacros.CS_LOGIN_FLAG_PLATFORM_SHARE,
}
