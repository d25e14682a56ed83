/// <summary>
/// Declares four uint identifiers, 5200 to 5203, for voice begin and end and for volume changes.
/// </summary>
public class SoundEventDefs
{
    public const uint Voice_Begin = 5200u;
    public const uint Voice_End = 5201u;

    //声音设置
    public const uint GameSound_BotVolume_Change = 5202u;
    public const uint GameSound_WeaponVolume_Change = 5203u;
}
