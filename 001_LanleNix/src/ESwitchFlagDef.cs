/// <summary>
/// The switch bits of the player's switch notice above the five low ones (1 free-move tutorial, 2
/// PVE tutorial, 4 hide VIP, 8 share position, 16 chat), which FLoginMgr tests by number: the
/// protocol's CS_SWITCH_* bits of the same switches.
/// </summary>
public enum ESwitchFlagDef : ulong
{
    ESF_FIRSTROOM_TUTORIAL = protocol.protocolMacros.CS_SWITCH_ROOM_GUIDE,
    ESF_ARMOREQUIP_TUTORIAL = protocol.protocolMacros.CS_SWITCH_ARMER_GUIDE,
    ESF_VOICE_TUTORIAL = protocol.protocolMacros.CS_SWITCH_VOIP_GUIDE_1,
    ESF_INGAME_VOICE_TUTORIAL = protocol.protocolMacros.CS_SWITCH_VOIP_GUIDE_2,
    ESF_VIEW_PLAYER = protocol.protocolMacros.CS_SWITCH_FORBID_OB,
    ESF_WATCH_TUTORIAL = protocol.protocolMacros.CS_SWITCH_PK_WATCH_GUIDE,
    ESF_PLAY_AGAIN_ACT_TUTORIAL = protocol.protocolMacros.CS_SWITCH_NEW_CHLG_COURSE,
}
