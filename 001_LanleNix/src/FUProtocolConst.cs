/// <summary>Protocol ids the welfare awards read.</summary>
public class FUProtocolConst
{
    /// <summary>Function ids of the lock and ban checks.</summary>
    public enum FUNCFORBIT_TYPE
    {
        FUNCTION_BOSS_GOLD_CHALLENGE = 620,
    }
}
