/// <summary>Ids of the global config table.</summary>
public enum EMGlobalCfgID
{
    GLOBAL_CFG_PLAYER_MAX_LEVEL = tdrStruct.tdrStructMacros.GLOBALCFG_ROLE_MAX_LEVEL,
}
