/*
 * Pairs an activity type with its argument info, both set in the constructor.
 */
using protocol;

public class PVPIDIP
{
    public WFActivityType type;
    public ActivityArgInfo argInfo;

    public PVPIDIP(WFActivityType actType, ActivityArgInfo arg)
    {
        type = actType;
        argInfo = arg;
    }
}
