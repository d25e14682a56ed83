/// <summary>
/// States of the 5v5 activity.
/// </summary>
public enum ORIGINACT_STATE
{
    FIVE_VS_FIVE_OPEN = 1,
}
