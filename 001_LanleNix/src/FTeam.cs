/// <summary>
/// Team numbers of pawns (FPawn.teamNum); 255 is no team.
/// </summary>
public class FTeam
{
    public static class ETeam
    {
        public const int Player = 0;
    }
}
