/// <summary>Values of the buff table.</summary>
public class FBuffConsts
{
    /// <summary>Whom a buff is given to: the player, or all the player's guns.</summary>
    public enum BuffTargetType
    {
        Player = 1,
        AllGun = 2,
    }
}
