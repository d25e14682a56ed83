/// <summary>
/// Declares two uint identifiers, 3700 and 3701, for mute and music-volume changes.
/// </summary>
public class OptionSettingEventDefs {
    public const uint SOUND_MUTE_CHANGE = 3700u;
    public const uint MUSIC_VOLUME_CHANGE = 3701u;
}
