/// <summary>
/// Listener priorities of the outer layers of the game (below the panels and managers).
/// </summary>
public enum EventPriorityOuter
{
    /// <summary>
    /// The first-person stand states: below the common priority 0, so they only take what no other
    /// listener consumed.
    /// </summary>
    EEventPriority_FPSCOMPONENT = -100,
}
