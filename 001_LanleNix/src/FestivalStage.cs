/// <summary>
/// The stage of the anniversary festival now open; None (0) when no stage is open.
/// </summary>
public enum FestivalStage
{
    None = 0,
    InvalidOrEnd = None,
    One = 1,
    Two = 2,
    Three = 3,
}
