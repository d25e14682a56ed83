/// <summary>
/// Operations of the weapon plan (equip scheme) request, as the protocol's EquipSchemeOpType numbers them.
/// </summary>
public enum EQUIPSCHEME_OP_TYPE
{
    EQUIPSCHEME_OP_QUERY = protocol.EquipSchemeOpType.EquipSchemeOpType_Query,
    EQUIPSCHEME_OP_UPDATE = protocol.EquipSchemeOpType.EquipSchemeOpType_Update,
    EQUIPSCHEME_OP_SET = protocol.EquipSchemeOpType.EquipSchemeOpType_Set,
    EQUIPSCHEME_OP_UNLOCK = protocol.EquipSchemeOpType.EquipSchemeOpType_Unlock,
}
