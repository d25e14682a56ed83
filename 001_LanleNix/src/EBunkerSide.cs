/// <summary>The side of a cover the player leans out of.</summary>
public enum EBunkerSide
{
    Left = 0,
    Right = 1,
}
