/// <summary>
/// Push message config ids of the world events.
/// </summary>
public enum ENUM_PUSH_MSG
{
    eEPM_HUANGYE = 1,
    eEPM_SHOUHUTING,
    eEPM_WORLD_BOX,
}
