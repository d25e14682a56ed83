/// <summary>
/// Global config ids the challenge lesson reads.
/// </summary>
public enum CGloablID_Enum
{
    LV_GLOABLID_THREE_STAR_REWARE = 2010,
}
