/// <summary>
/// Play modes whose entry a punishment can block; each value is the punish rule id that
/// FZeroIncomeMgr.ShowPunishPopMsg looks up.
/// </summary>
public enum PlayMode
{
    PlayModeLevel = protocol.protocolMacros.PUNISH_RULE_BAN_CHLG,
    PlayModePVP = protocol.protocolMacros.PUNISH_RULE_BAN_PVP,
    PlayModePVE = protocol.protocolMacros.PUNISH_RULE_BAN_PVE,
}
