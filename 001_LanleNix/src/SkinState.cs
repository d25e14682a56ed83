/// <summary>
/// An avatar skin's state (protocol SKIN_STATE_*): in use, or equipped but broken.
/// </summary>
public enum SkinState
{
    UseSkinState_Use = protocol.protocolMacros.SKIN_STATE_ON,
    UseSkinState_EquipDmg = protocol.protocolMacros.SKIN_STATE_DEL,
}
