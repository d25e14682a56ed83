/// <summary>Events of the weapon chassis.</summary>
public class FChassisConst
{
    public enum FChassisEvent
    {
        WEAPON_RELOAD_FINISH = 6201,
    }
}
