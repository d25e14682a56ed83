/// <summary>Protocol answer names the guild test builds its fake answers with.</summary>
public class AllProtocol
{
    /// <summary>Answer codes; OK is 0.</summary>
    public enum ErrorCodeEnum
    {
        OK = 0,
    }
}
