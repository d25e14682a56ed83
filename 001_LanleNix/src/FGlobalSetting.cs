/// <summary>Function lock ids of the global settings.</summary>
public class FGlobalSetting
{
    public enum FUNCLOCK_VALUE
    {
        CHALLENGE_START = 49,
    }
}
