/// <summary>
/// Function switch IDs (the server's function lock and forbid table) the level panel checks.
/// </summary>
public static class FFuncId
{
    public const int Hard = 1;
    public const int Nightmare = 2;
}
