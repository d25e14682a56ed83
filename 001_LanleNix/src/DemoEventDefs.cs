
/// <summary>
/// Holds a single uint constant, 3000, usable as a GameEvent key.
/// </summary>
public class DemoEventDefs
{
    public const uint BUTTON1_CLICKED = 3000;
}
