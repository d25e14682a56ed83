/// <summary>Red point marks of the nearby-players tabs.</summary>
public enum FRedPointType
{
    NONE = 0,
    LBS_SHOW = 1,
    SHAKE_SHOW = 2,
}
