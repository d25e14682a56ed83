/// <summary>
/// Whether the player has signed up for a league.
/// </summary>
public enum LmState
{
    NotSign = 0,
    Signed = 1,
}
