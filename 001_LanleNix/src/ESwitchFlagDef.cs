/// <summary>
/// The switch bits of the player's switch notice above the five low ones (1 free-move tutorial, 2
/// PVE tutorial, 4 hide VIP, 8 share position, 16 chat), which FLoginMgr tests by number.
/// </summary>
public enum ESwitchFlagDef : ulong
{
    ESF_FIRSTROOM_TUTORIAL = 32,
    ESF_ARMOREQUIP_TUTORIAL = 64,
    ESF_VOICE_TUTORIAL = 128,
    ESF_INGAME_VOICE_TUTORIAL = 256,
    ESF_VIEW_PLAYER = 512,
    ESF_WATCH_TUTORIAL = 1024,
    ESF_PLAY_AGAIN_ACT_TUTORIAL = 2048,
}
