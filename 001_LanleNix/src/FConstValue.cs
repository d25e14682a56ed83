/// <summary>Colour divisors: 255 for a byte channel, 1 for full alpha.</summary>
public static class FConstValue
{
    public const float PER_255 = 255f;
    public const float PER_1 = 1f;
}
