/// <summary>
/// Config keys of the welfare gift activity.
/// </summary>
public enum FIdip
{
    GLOD_COUNT = 1,
    DIAMOND_COUNT = 2,
}
