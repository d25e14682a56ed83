/// <summary>Art resource kinds of a trait attachment.</summary>
public enum TResType
{
    ART_EFF = 1,
    ART_SOUND = 2,
    ART_SCRIPT = 3,
    ART_PARTICLE = 4,
}
