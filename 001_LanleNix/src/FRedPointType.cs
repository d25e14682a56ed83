/// <summary>Red point marks of the nearby-players tabs.</summary>
public enum FRedPointType
{
    LBS_SHOW = 1,
    SHAKE_SHOW = 2,
}
